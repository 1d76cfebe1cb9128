/*
 * Checks the rate manager: native popups show the configured texts and identifier and are counted
 * per version in PlayerPrefs. Popups are held back when rating is disabled, conditions fail, the
 * limit is reached or active time is short. Custom popups close through their stored actions and
 * stop after a rating. It also checks the company pages and the ordering rule of CallbackEvents.
 */
using System.Collections.Generic;
using ElmeMex.CompanyInfo.Implementations;
using GalraFen;
using Xunit;

namespace ElmeMex.Tests
{
	public class RateTests
	{
		private static GameRate Start(Game game)
		{
			GameRate rate = game.gameObject.AddComponent<GameRate>();
			rate.Initialize();
			return rate;
		}

		[Fact]
		public void NativePopupOnConditionsShowsTheTextsAndCountsUnderTheVersion()
		{
			// Use runs before the component is added, so the settings and a fresh version are in
			// place.
			GameRate.Use(nativePopup: true);
			using Game game = new Game();
			GameRate rate = Start(game);
			rate.ShowPopupOnConditions("level 3");
			Assert.True(rate.IsShowingPopup);
			// The native popup writes one screen line at once: title, message, buttons with Later
			// first, then the identifier passed in.
			Assert.Equal(new[] { "rate popup: Enjoying? | Rate us | [Later] [Rate] | level 3" }, game.Screen);
			// Frames let the native popup close and both callbacks arrive.
			game.Frames();
			Assert.False(rate.IsShowingPopup);
			Assert.Equal(new[] { "shown", "dismissed" }, rate.Calls);
			Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("rate_num_shown_version_" + GameRate.Version, 0));
			// A fresh component reads 1 for this version, so the count outlives the instance that
			// showed the popup.
			Assert.Equal(1, game.gameObject.AddComponent<GameRate>().PopupsShownInVersion);
		}

		[Fact]
		public void NoPopupUnlessEnabledConditionsMetAndUnderTheLimit()
		{
			GameRate.Use(nativePopup: true, limit: 1);
			using Game game = new Game();
			GameRate rate = Start(game);
			GameRate.Enabled = false;
			rate.ShowPopupOnConditions();
			GameRate.Enabled = true;
			GameRate.Conditions = false;
			rate.ShowPopupOnConditions();
			Assert.Empty(game.Screen);
			GameRate.Conditions = true;
			rate.ShowPopupOnConditions();
			// With a limit of 1, two calls in a row still give a single screen line and one
			// shown/dismissed pair.
			rate.ShowPopupOnConditions();
			game.Frames();
			Assert.Single(game.Screen);
			Assert.Equal(new[] { "shown", "dismissed" }, rate.Calls);
		}

		[Fact]
		public void NoPopupBeforeTheMinimumActiveTime()
		{
			// A minimum active time of 3600 is not reached by a session that has just started, so
			// nothing is shown.
			GameRate.Use(nativePopup: true, minimumActiveTime: 3600);
			using Game game = new Game();
			Start(game).ShowPopupOnConditions();
			Assert.Empty(game.Screen);
		}

		[Fact]
		public void CustomPopupClosesNativelyAndRatingEndsThePopups()
		{
			GameRate.Use(nativePopup: false);
			using Game game = new Game();
			GameRate rate = Start(game);
			rate.ShowPopupOnConditions();
			game.Frames();
			Assert.Equal(new[] { "custom popup", "shown" }, rate.Calls);
			Assert.True(rate.IsShowingPopup);
			// Cancel closes the popup after a frame but still lets it show again.
			rate.Cancel();
			game.Frames();
			Assert.False(rate.IsShowingPopup);
			rate.ShowPopupOnConditions();
			game.Frames();
			rate.Rate();
			game.Frames();
			// After Rate no further popup appears: the calls end with the second dismissed.
			rate.ShowPopupOnConditions();
			game.Frames();
			Assert.Equal(new[] { "custom popup", "shown", "dismissed", "custom popup", "shown", "dismissed" }, rate.Calls);
			// Custom popups write nothing to the screen file.
			Assert.Empty(game.Screen);
		}

		[Fact]
		public void IgnoreAppOnBackgroundOnceIsAnswered()
		{
			GameRate.Use(nativePopup: true);
			using Game game = new Game();
			Assert.True(Start(game).RequestIgnoreAppOnBackgroundOnce());
		}

		[Fact]
		public void CompanyPagesAreShown()
		{
			using Game game = new Game();
			CompanyInfoImplementation pages = game.gameObject.AddComponent<CApiCompanyInfoImplementation>();
			pages.Initialize();
			pages.DisplayCustomerSupportPage();
			pages.DisplayMoreGamesPage();
			pages.DisplayCorporateInfo();
			Assert.Equal(new[] { "page: customer support", "page: more games", "page: corporate info" }, game.Screen);
		}

		[Fact]
		public void EventQueuedWhileEventsRunWaitsForTheNextCall()
		{
			CallbackEvents events = new CallbackEvents();
			List<int> ran = new List<int>();
			// The first event queues a third while the events are running.
			events.AddEvent(() => { ran.Add(1); events.AddEvent(() => ran.Add(3)); });
			events.AddEvent(() => ran.Add(2));
			events.TryInvokeEvents();
			// 3 was queued mid-run, so it waits for the next call.
			Assert.Equal(new[] { 1, 2 }, ran);
			events.TryInvokeEvents();
			Assert.Equal(new[] { 1, 2, 3 }, ran);
		}
	}
}
