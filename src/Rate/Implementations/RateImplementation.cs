using ElmeMex.Rate.ManagerDelegate;

namespace ElmeMex.Rate.Implementations
{
	public interface RateImplementation
	{
		void StartWithDelegate(RateManagerDeleagate managerDelegate);
		bool CanShowRatePopup();
		bool ShowRatePopup();
		bool ShowRatePopupWithId(string identifier);
		bool RequestIgnoreAppOnBackgroundOnce();
	}
}
