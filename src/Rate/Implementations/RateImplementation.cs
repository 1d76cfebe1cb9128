/*
 * Declares a rate-popup back end that is started with a delegate and then asked whether, and how,
 * to show the popup.
 */
using ElmeMex.Rate.ManagerDelegate;

namespace ElmeMex.Rate.Implementations
{
	public interface RateImplementation
	{
		void StartWithDelegate(RateManagerDelegate managerDelegate);
		bool CanShowRatePopup();
		bool ShowRatePopup();
		bool ShowRatePopupWithId(string identifier);
		bool RequestIgnoreAppOnBackgroundOnce();
	}
}
