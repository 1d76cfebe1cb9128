using UnityEngine;
using ElmeMex.Rate.Implementations;
using System;
using ElmeMex.Rate.Settings;
using System.Diagnostics;

namespace ElmeMex.Rate
{
	public abstract class RateManager : MonoBehaviour, ElmeMex.Rate.ManagerDelegate.RateManagerDelegate
	{
		protected const bool LOGS_ARE_ENABLED = false;

		private const string keyNumShownInVersion = "rate_num_shown_version_";

		protected static RateManager instance;

		private RateImplementation implementation;
		protected int numPopupsShownInCurrentVersion;
		private bool isShowingPopup;
		public bool IsShowingPopup { get { return isShowingPopup; } }

		public abstract RateSettings GetSettings();

		protected abstract void CustomRatePopupBehaviour(Action rateBehaviour, Action cancelBehaviour);
		protected abstract bool RateIsEnabled();
		protected abstract bool ConditionsAreMet();
		protected abstract string GetVersionString();
		protected abstract void OnPopupShown();
		protected abstract void OnPopupDismissed ();

        protected void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
			
			isShowingPopup = false;

			SetImplementation();

			numPopupsShownInCurrentVersion = PlayerPrefs.GetInt(keyNumShownInVersion + GetVersionString(), 0);
        }
		
		protected void OnDestroy ()
		{
			instance = null;
		}

		private void SetImplementation()
		{
		#if !UNITY_EDITOR  ||  MC_DEBUG
			implementation = gameObject.AddComponent<CApiRateImplementation>();
		#else
			implementation = gameObject.AddComponent<FakeRateImplementation>();
		#endif
		}

		public void Initialize()
		{
            implementation.StartWithDelegate(this);
		}

		public void ShowPopupOnConditions()
		{
			if(RateIsEnabled() && ConditionsAreMet())
			{
				isShowingPopup = implementation.CanShowRatePopup();
				implementation.ShowRatePopup();
			}
		}
		
		public void ShowPopupOnConditions(string identifier)
		{
			if(RateIsEnabled() && ConditionsAreMet())
			{
				isShowingPopup = implementation.CanShowRatePopup();
				implementation.ShowRatePopupWithId(identifier);
			}
		}

		public bool RequestIgnoreAppOnBackgroundOnce()
		{
			return implementation.RequestIgnoreAppOnBackgroundOnce();
		}

		#region ManagerDelegate implementation
		void ManagerDelegate.RateManagerDelegate.PopupWillAppearBehaviour()
		{
			isShowingPopup = true;
		}
		
		void ManagerDelegate.RateManagerDelegate.PopupDidAppearBehaviour()
		{
			isShowingPopup = true;
			numPopupsShownInCurrentVersion++;
			
			PlayerPrefs.SetInt(keyNumShownInVersion + GetVersionString(), numPopupsShownInCurrentVersion);
			OnPopupShown();
		}
		
		void ManagerDelegate.RateManagerDelegate.PopupWillDisappearBehaviour()
		{
		}
		
		void ManagerDelegate.RateManagerDelegate.PopupDidDisappearBehaviour()
		{
			isShowingPopup = false;
			OnPopupDismissed();
		}
		
		void ManagerDelegate.RateManagerDelegate.ShowRatePopupBehaviour(Action rateBehaviour, Action cancelBehaviour)
		{
			CustomRatePopupBehaviour(rateBehaviour, cancelBehaviour);
		}
		#endregion

		[Conditional("UNITY_EDITOR"), Conditional("MC_DEBUG")]
		private static void Log(string logStr)
		{
		}
	}
}
