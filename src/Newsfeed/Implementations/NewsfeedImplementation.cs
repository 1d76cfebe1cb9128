/*
 * Declares the operations a newsfeed back end offers: starting with a delegate that receives its
 * callbacks, showing and dismissing the board, reading message counts, getting and setting timing
 * and display options, and reset.
 */
using ElmeMex.Newsfeed.ManagerDelegate;

namespace ElmeMex.Newsfeed.Implementations
{
	public interface NewsfeedImplementation
	{
		void StartNewsfeed(NewsfeedManagerDelegate managerDelegate);
		bool ShowBoard();
		bool ShowUrgentBoard();
		void DismissBoard();
		int GetUnreadMessagesCount();
		int GetUnreadUrgentMessagesCount();
		int GetMessagesCount();
		int GetMinimumSessionDuration();
		void SetMinimumSessionDuration(int duration);
		int GetUrgentMessagesDelay();
		void SetUrgentMessagesDelay(int duration);
		void SetSandBox(uint sandBoxMode);
		void SetLogsEnabled(bool isEnabled);
		void SetShowBadge(uint showBadge);
		bool CanShowUrgentBoard();
		bool IsRunning();
		void Reset();
	}
}
