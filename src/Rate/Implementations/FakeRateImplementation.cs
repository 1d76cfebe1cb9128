/*
 * RateManager adds this backend in the editor when MC_DEBUG is not defined. StartWithDelegate
 * ignores the manager and every query returns false, so no popup is ever shown and no popup
 * callbacks fire.
 */
using UnityEngine;
using ElmeMex.Rate.ManagerDelegate;

namespace ElmeMex.Rate.Implementations
{
	public class FakeRateImplementation : MonoBehaviour, RateImplementation
	{
		void RateImplementation.StartWithDelegate(RateManagerDelegate managerDelegate)
		{
		}
		
		bool RateImplementation.CanShowRatePopup()
		{
			return false;
		}
		
		bool RateImplementation.ShowRatePopup()
		{
			return false;
		}
		
		bool RateImplementation.ShowRatePopupWithId(string identifier)
		{
			return false;
		}
		
		bool RateImplementation.RequestIgnoreAppOnBackgroundOnce()
		{
			return false;
		}
	}
}
