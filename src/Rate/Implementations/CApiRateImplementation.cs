/*
 * Binds the rate popup to native functions. StartWithDelegate stores the manager, loads the
 * connection helper, reads the settings and registers four popup-stage callbacks, plus an optional
 * custom-popup hook, with the native side. Each callback only passes a call on the manager to the
 * shared static CallbackEvents through AddEvent. Update calls TryInvokeEvents on it every frame.
 * The query methods return the native booleans unchanged.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Diagnostics;
using ElmeMex.Rate.ManagerDelegate;
using GalraFen;

namespace ElmeMex.Rate.Implementations
{
	public class CApiRateImplementation : MonoBehaviour, RateImplementation
	{
		private const bool LOGS_ARE_ENABLED = false;
	#region LinkingToDll
		[DllImport("mcprime")]
		public static extern void mc_connection_load_helper();
		
		public delegate void RateItPopupFlowDelegate();
		/// <summary>
		/// The native side calls this hook when the game draws its own popup, passing the native
		/// actions to run when the player rates or cancels.
		/// </summary>
		public delegate void RateItPopupBehaviour(RateItPopupFlowDelegate rateBehaviour, RateItPopupFlowDelegate cancelBehaviour);
		
		/// <summary>
		/// cancelText comes before rateText, so StartWithDelegate passes LaterButton first and
		/// OkButton second.
		/// </summary>
		[DllImport("mcservices")]
		public static extern void mc_rate_startWithDelegate(uint questionLimitPerVersion, 
		                                                    double minimumActiveTimePerSession, 
		                                                    string titleText, 
		                                                    string messageText, 
		                                                    string cancelText, 
		                                                    string rateText, 
		                                                    RateItPopupFlowDelegate ratePopupWillAppearBehaviour, 
		                                                    RateItPopupFlowDelegate ratePopupDidAppearBehaviour, 
		                                                    RateItPopupFlowDelegate ratePopupWillDisappearBehaviour, 
		                                                    RateItPopupFlowDelegate ratePopupDidDisappearBehaviour, 
		                                                    RateItPopupBehaviour showRatePopupBehaviour
		                                                    );
		
		[DllImport("mcservices")]
		public static extern bool mc_rate_canShowRatePopup();
		
		[DllImport("mcservices")]
		public static extern bool mc_rate_showRatePopup();
		
		[DllImport("mcservices")]
		public static extern bool mc_rate_showRatePopupWithId(string identifier);
		
		[DllImport("mcservices")]
		public static extern bool mc_rate_requestIgnoreAppOnBackgroundOnce();
	#endregion
		
		/// <summary>
		/// These fields are static because the static callbacks run without an instance. manager is
		/// set only by StartWithDelegate, and the null checks drop any callback that arrives before
		/// that.
		/// </summary>
		private static RateManagerDelegate manager;
		private static CallbackEvents  callbackEvents = new CallbackEvents();
		
		void RateImplementation.StartWithDelegate(RateManagerDelegate managerDelegate)
		{
			manager = managerDelegate;
			
			mc_connection_load_helper();

			ElmeMex.Rate.Settings.RateSettings settings = manager.GetSettings();

			RateItPopupBehaviour showRatePopupBehaviour = null;

			// A native popup gets a null hook. Otherwise the native side calls
			// RateItPopupBehaviourCallback, and the game shows its own popup.
			if(!settings.WillUseNativePopup)
			{
				showRatePopupBehaviour = RateItPopupBehaviourCallback;
			}

			// The limit is cast from int to uint, so a negative value wraps: -1 becomes
			// 4294967295.
			mc_rate_startWithDelegate(
				(uint)settings.QuestionLimitPerVersion,
				settings.MinimumActiveTimePerSession,
				settings.Texts.Title, 
				settings.Texts.Message, 
				settings.Texts.LaterButton, 
				settings.Texts.OkButton, 
				RateItPopupWillAppearCallback, 
				RateItPopupDidAppearCallback, 
				RateItPopupWillDisappearCallback, 
				RateItPopupDidDisappearCallback, 
				showRatePopupBehaviour
				);
		}
		
		bool RateImplementation.CanShowRatePopup()
		{
			return mc_rate_canShowRatePopup();
		}
		
		bool RateImplementation.ShowRatePopup()
		{
			return mc_rate_showRatePopup();
		}
		
		bool RateImplementation.ShowRatePopupWithId(string identifier)
		{
			return mc_rate_showRatePopupWithId(identifier);
		}
		
		bool RateImplementation.RequestIgnoreAppOnBackgroundOnce()
		{
			return mc_rate_requestIgnoreAppOnBackgroundOnce();
		}

		/// <summary>
		/// MonoPInvokeCallback lets native code call this static method on ahead-of-time platforms.
		/// Its type argument must match the delegate that the native side invokes.
		/// </summary>
		[AOT.MonoPInvokeCallback(typeof(RateItPopupFlowDelegate))]
		private static void RateItPopupWillAppearCallback()
		{
			if(callbackEvents != null && manager != null)
				callbackEvents.AddEvent(manager.PopupWillAppearBehaviour);
		}
		
		[AOT.MonoPInvokeCallback(typeof(RateItPopupFlowDelegate))]
		private static void RateItPopupDidAppearCallback()
		{
			if(callbackEvents != null && manager != null)
				callbackEvents.AddEvent(manager.PopupDidAppearBehaviour);
		}
		
		[AOT.MonoPInvokeCallback(typeof(RateItPopupFlowDelegate))]
		private static void RateItPopupWillDisappearCallback()
		{
			if(callbackEvents != null && manager != null)
				callbackEvents.AddEvent(manager.PopupWillDisappearBehaviour);
		}
		
		[AOT.MonoPInvokeCallback(typeof(RateItPopupFlowDelegate))]
		private static void RateItPopupDidDisappearCallback()
		{
			if(callbackEvents != null && manager != null)
				callbackEvents.AddEvent(manager.PopupDidDisappearBehaviour);
		}
		
		[AOT.MonoPInvokeCallback(typeof(RateItPopupBehaviour))]
		private static void RateItPopupBehaviourCallback(RateItPopupFlowDelegate rateBehaviour, RateItPopupFlowDelegate cancelBehaviour)
		{
			if(callbackEvents != null && manager != null)
			{
				// The native rate and cancel delegates are wrapped in lambdas so that the manager
				// receives plain Actions. Running one of those Actions calls back into native
				// code.
				callbackEvents.AddEvent(() => manager.ShowRatePopupBehaviour(() => rateBehaviour(), () => cancelBehaviour()));
			}
		}
		
		private void Update()
		{
			if(callbackEvents != null)
				callbackEvents.TryInvokeEvents();
		}

		[Conditional("UNITY_EDITOR"), Conditional("MC_DEBUG")]
		private static void Log(string logStr)
		{
		}
	}
}
