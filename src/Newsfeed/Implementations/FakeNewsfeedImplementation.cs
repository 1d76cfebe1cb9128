/*
 * NewsfeedManager adds this backend in the editor when MC_DEBUG is not defined. It starts nothing,
 * shows no board and reports zero for every count and setting, so callers see a newsfeed that
 * never runs and never fires board callbacks.
 */
using UnityEngine;
using ElmeMex.Newsfeed.ManagerDelegate;

namespace ElmeMex.Newsfeed.Implementations
{
	public class FakeNewsfeedImplementation : MonoBehaviour, NewsfeedImplementation
	{
		public void StartNewsfeed(NewsfeedManagerDelegate managerDelegate)
		{
		}
		
		public bool ShowBoard()
		{
			// False means no board was shown, the same result the native backend gives when its
			// call returns zero.
			return false;
		}
		
		public bool ShowUrgentBoard()
		{
			return false;
		}
		
		public void DismissBoard()
		{
		}
		
		public int GetUnreadMessagesCount()
		{
			return 0;
		}
		
		public int GetUnreadUrgentMessagesCount()
		{
			return 0;
		}
		
		public int GetMessagesCount()
		{
			return 0;
		}
		
		public int GetMinimumSessionDuration()
		{
			return 0;
		}
		
		public void SetMinimumSessionDuration(int duration)
		{
		}
		
		public int GetUrgentMessagesDelay()
		{
			return 0;
		}
		
		public void SetUrgentMessagesDelay(int duration)
		{
		}

		public void SetSandBox(uint sandBoxMode)
		{
		}

		public void SetLogsEnabled(bool isEnabled)
		{
		}

		public void SetShowBadge(uint showBadge)
		{
		}

		public bool CanShowUrgentBoard()
		{
			return false;
		}

		public bool IsRunning()
		{
			return false;
		}

		public void Reset()
		{
		}
	}
}
