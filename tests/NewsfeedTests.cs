/*
 * Checks the newsfeed manager against a Game fed with three messages. It covers start-up callbacks
 * that arrive only on frames, message counts, and showing and dismissing the full and urgent
 * boards, with the callback order and screen lines that result. It also covers settings round
 * trips, native logging to stderr, and reset.
 */
using Xunit;

namespace ElmeMex.Tests
{
	public class NewsfeedTests
	{
		/// <summary>
		/// The leading ! marks a message urgent: the tests expect 3 messages, 1 of them urgent,
		/// shown as "[urgent] Server down tonight".
		/// </summary>
		private static readonly string[] News = { "Welcome", "!Server down tonight", "New levels" };

		private static GameNewsfeed Start(Game game)
		{
			GameNewsfeed newsfeed = game.gameObject.AddComponent<GameNewsfeed>();
			// Running frames here lets the start-up callbacks arrive before the test clears or
			// checks them.
			game.Frames();
			return newsfeed;
		}

		[Fact]
		public void StartSendsSettingsAndDeliversChangesOnNextFrames()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = game.gameObject.AddComponent<GameNewsfeed>();
			// Adding the component alone delivers nothing; callbacks wait for frames.
			Assert.Empty(newsfeed.Calls);
			game.Frames();
			Assert.Equal(new[] { "available 1", "unread 3" }, newsfeed.Calls);
			// 5 comes from GameNewsfeed.Settings, given at start.
			Assert.Equal(5, newsfeed.GetMinimumSessionDuration());
			Assert.True(newsfeed.IsRunning());
		}

		[Fact]
		public void CountsAreTheLoadedMessages()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = Start(game);
			Assert.Equal(new[] { 3, 3, 1 }, new[] { newsfeed.TotalNews, newsfeed.UnreadNews, newsfeed.UnreadUrgents });
			Assert.Equal(new[] { 3, 3, 1 }, new[] { newsfeed.GetMessagesCount(), newsfeed.GetUnreadMessagesCount(), newsfeed.GetUnreadUrgentMessagesCount() });
		}

		[Fact]
		public void ShowAndDismissBoardReadsTheMessages()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = Start(game);
			newsfeed.Calls.Clear();
			Assert.True(newsfeed.ShowBoard());
			// A second show while the first board is up is refused.
			Assert.False(newsfeed.ShowBoard());
			game.Frames();
			Assert.True(newsfeed.IsShowingNewsfeed);
			// One screen line per message, and showing marks all three read, so UnreadNews falls
			// from 3 to 0.
			Assert.Equal(3, game.Screen.Length);
			Assert.Equal(0, newsfeed.UnreadNews);
			newsfeed.DismissBoard();
			game.Frames();
			Assert.False(newsfeed.IsShowingNewsfeed);
			// "unread 0" arrives between did appear and will disappear.
			Assert.Equal(new[] { "will appear", "did appear", "unread 0", "will disappear", "did disappear" }, newsfeed.Calls);
		}

		[Fact]
		public void DismissWithNoBoardShowingDoesNothing()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = Start(game);
			newsfeed.Calls.Clear();
			newsfeed.DismissBoard();
			game.Frames();
			Assert.Empty(newsfeed.Calls);
		}

		[Fact]
		public void UrgentBoardShowsUnreadUrgentsOnlyAfterTheDelay()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = Start(game);
			// A delay of 3600 holds the urgent board back for a freshly started feed, while a
			// delay of 0 lets it show at once.
			newsfeed.SetUrgentMessagesDelay(3600);
			Assert.False(newsfeed.CanShowUrgentBoard());
			Assert.False(newsfeed.ShowUrgentBoard());
			newsfeed.SetUrgentMessagesDelay(0);
			Assert.True(newsfeed.CanShowUrgentBoard());
			Assert.True(newsfeed.ShowUrgentBoard());
			newsfeed.DismissBoard();
			// Only the urgent message is shown, and no frame is needed for its screen line.
			// Afterwards the urgent message is read, the other two stay unread, and with no unread
			// urgent left the board can't show again.
			Assert.Equal(new[] { "newsfeed: [urgent] Server down tonight" }, game.Screen);
			Assert.Equal(new[] { 0, 2 }, new[] { newsfeed.UnreadUrgents, newsfeed.UnreadNews });
			Assert.False(newsfeed.CanShowUrgentBoard());
		}

		[Fact]
		public void SettingsRoundTripAndLogsGoToStderr()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = Start(game);
			newsfeed.SetMinimumSessionDuration(42);
			newsfeed.SetUrgentMessagesDelay(7);
			newsfeed.SetSandBox(1);
			newsfeed.SetShowBadge(1);
			Assert.Equal(new[] { 42, 7 }, new[] { newsfeed.GetMinimumSessionDuration(), newsfeed.GetUrgentMessagesDelay() });
			string log = Game.Stderr(() => { newsfeed.SetNativeLogsEnabled(true); newsfeed.IsRunning(); newsfeed.SetNativeLogsEnabled(false); });
			// mc_newsfeed_isRunning is expected in the text captured while logging was on around
			// IsRunning.
			Assert.Contains("mc_newsfeed_isRunning", log);
		}

		[Fact]
		public void ResetStopsAndForgetsTheMessages()
		{
			using Game game = new Game(News);
			GameNewsfeed newsfeed = Start(game);
			// After Reset the feed is stopped, holds no messages and refuses to show the board.
			newsfeed.Reset();
			Assert.False(newsfeed.IsRunning());
			Assert.Equal(0, newsfeed.TotalNews);
			Assert.False(newsfeed.ShowBoard());
		}
	}
}
