using UnityEngine;
using ElmeMex.Newsfeed.Implementations;
using ElmeMex.Newsfeed.Settings;
using System.Diagnostics;

namespace ElmeMex.Newsfeed
{
	public abstract class NewsfeedManager : MonoBehaviour, ManagerDelegate.NewsfeedManagerDelegate
	{
		private const bool LOGS_ARE_ENABLED = false;

		protected static NewsfeedManager instance;

		private NewsfeedImplementation implementation;
		private bool isShowingNewsfeed = false;

		public int UnreadNews
		{
			get
			{
				return implementation.GetUnreadMessagesCount();
			}
		}

		public int UnreadUrgents
		{
			get
			{
				return implementation.GetUnreadUrgentMessagesCount();
			}
		}

		public int TotalNews
		{
			get
			{
				return implementation.GetMessagesCount();
			}
		}
		
		public bool IsShowingNewsfeed
		{
			get
			{
				return isShowingNewsfeed;
			}
		}
		
		protected void Awake()
		{
            instance = this;
            DontDestroyOnLoad(gameObject);

			SetImplementation();
			implementation.StartNewsfeed(this);

		}
		
		protected void OnDestroy ()
		{
			instance = null;
		}

		private void SetImplementation()
		{
		#if !UNITY_EDITOR ||  MC_DEBUG
			implementation = gameObject.AddComponent<CApiNewsfeedImplementation>();
		#else
			implementation = gameObject.AddComponent<FakeNewsfeedImplementation> ();
		#endif
		}

		public abstract NewsfeedSettings Game_GetSettings();
		public abstract void Game_OnBoardWillAppear();
		public abstract void Game_OnBoardDidAppear();
		public abstract void Game_OnBoardWillDisappear ();
		public abstract void Game_OnBoardDidDisappear();
		public abstract void Game_OnAvailabilityChanged(uint availability);
		public abstract void Game_OnUnreadMessagesCountChanged (uint currentUnreadMessagesCount);

		public bool ShowBoard()
		{
			return implementation.ShowBoard();
		}

		public bool ShowUrgentBoard()
		{
			return implementation.ShowUrgentBoard();
		}

		public void DismissBoard()
		{
			implementation.DismissBoard();
		}
		
		public int GetUnreadMessagesCount()
		{
			return implementation.GetUnreadMessagesCount();
		}
		
		public int GetUnreadUrgentMessagesCount()
		{
			return implementation.GetUnreadUrgentMessagesCount();
		}

		public int GetMessagesCount()
		{
			return implementation.GetMessagesCount();
		}
		
		public int GetMinimumSessionDuration()
		{
			return implementation.GetMinimumSessionDuration();
		}
		
		public void SetMinimumSessionDuration(int duration)
		{
			implementation.SetMinimumSessionDuration(duration);
		}
		
		public int GetUrgentMessagesDelay()
		{
			return implementation.GetUrgentMessagesDelay();
		}
		
		public void SetUrgentMessagesDelay(int duration)
		{
			implementation.SetUrgentMessagesDelay(duration);
		}

		public void SetSandBox(uint sandBoxMode)
		{
			implementation.SetSandBox(sandBoxMode);
		}

		public void SetNativeLogsEnabled(bool isEnabled)
		{
			implementation.SetLogsEnabled(isEnabled);
		}

		public void SetShowBadge(uint showBadge)
		{
			implementation.SetShowBadge(showBadge);
		}

		public bool CanShowUrgentBoard()
		{
			return implementation.CanShowUrgentBoard();
		}

		public bool IsRunning()
		{
			return implementation.IsRunning();
		}

		public void Reset()
		{
			implementation.Reset();
		}

		#region ManagerDelegate implementation
		public NewsfeedSettings GetSettings ()
		{
			return Game_GetSettings();
		}

		public void OnBoardWillAppear ()
		{
			Game_OnBoardWillAppear();
		}
		
		public void OnBoardDidAppear ()
		{
			isShowingNewsfeed = true;
			Game_OnBoardDidAppear();
		}
		
		public void OnBoardWillDisappear ()
		{
			Game_OnBoardWillDisappear();
		}
		
		public void OnBoardDidDisappear ()
		{
			isShowingNewsfeed = false;
			Game_OnBoardDidDisappear ();
		}
		
		public void OnAvailabilityChanged (uint availability)
		{
			Game_OnAvailabilityChanged (availability);
		}
		
		public void OnUnreadMessagesCountChanged (uint currentUnreadMessagesCount)
		{
			Game_OnUnreadMessagesCountChanged (currentUnreadMessagesCount);
		}
		#endregion

		[Conditional("UNITY_EDITOR"), Conditional("MC_DEBUG")]
		private static void Log(string logStr)
		{

		}
	}
}
