/*
 * Lists what a newsfeed back end asks its host for: settings at start, board appearance events,
 * and availability and unread-count changes.
 */
using ElmeMex.Newsfeed.Settings;

namespace ElmeMex.Newsfeed.ManagerDelegate
{
	public interface NewsfeedManagerDelegate
	{
		NewsfeedSettings GetSettings();
		void OnBoardWillAppear();
		void OnBoardDidAppear();
		void OnBoardWillDisappear();
		void OnBoardDidDisappear();
		void OnAvailabilityChanged(uint availability);
		void OnUnreadMessagesCountChanged(uint currentUnreadMessagesCount);
	}
}
