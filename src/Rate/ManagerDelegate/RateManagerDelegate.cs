/*
 * Callbacks a rate back end makes into its host: settings, the stages of the popup appearing and
 * disappearing, and a custom popup given rate and cancel actions.
 */
using System;
using ElmeMex.Rate.Settings;

namespace ElmeMex.Rate.ManagerDelegate
{
	public interface RateManagerDelegate
	{
		RateSettings GetSettings();
		void PopupWillAppearBehaviour();
		void PopupDidAppearBehaviour();
		void PopupWillDisappearBehaviour();
		void PopupDidDisappearBehaviour();
		void ShowRatePopupBehaviour(Action rateBehaviour, Action cancelBehaviour);
	}
}
