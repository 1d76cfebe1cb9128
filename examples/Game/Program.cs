// Example game: does the host's part (a GameObject, Awake, frames) and plays through each feature of the plug-in.
// dotnet run --project examples/Game -- rate|later   (the player's answer to the rate popup)
using System;
using ElmeMex.CompanyInfo.Implementations;
using ElmeMex.Newsfeed;
using ElmeMex.Newsfeed.Settings;
using ElmeMex.Rate;
using ElmeMex.Rate.Settings;
using UnityEngine;

GameRate.Choice = args.Length > 0 ? args[0] : "later";
GameObject host = new GameObject("Game");
void Frames()
{
	for(int i = 0; i < 3; i++)
		host.SendMessage("Update");
}

Console.WriteLine("== Start the newsfeed");
GameNewsfeed newsfeed = host.AddComponent<GameNewsfeed>();
Frames();
Console.WriteLine($"== Message counts: total {newsfeed.TotalNews}, unread {newsfeed.UnreadNews}, unread urgent {newsfeed.UnreadUrgents}");

Console.WriteLine("== Urgent board");
newsfeed.SetUrgentMessagesDelay(0);
Console.WriteLine($"can show: {newsfeed.CanShowUrgentBoard()}, shown: {newsfeed.ShowUrgentBoard()}");
Frames();
newsfeed.DismissBoard();
Frames();

Console.WriteLine("== Show and dismiss the board");
Console.WriteLine($"shown: {newsfeed.ShowBoard()}");
Frames();
Console.WriteLine($"showing: {newsfeed.IsShowingNewsfeed}, unread: {newsfeed.GetUnreadMessagesCount()}, unread urgent: {newsfeed.GetUnreadUrgentMessagesCount()}");
newsfeed.DismissBoard();
Frames();
Console.WriteLine($"showing: {newsfeed.IsShowingNewsfeed}");

Console.WriteLine("== Newsfeed settings");
newsfeed.SetMinimumSessionDuration(30);
newsfeed.SetUrgentMessagesDelay(600);
newsfeed.SetSandBox(1);
newsfeed.SetShowBadge(0);
Console.WriteLine($"minimum session duration: {newsfeed.GetMinimumSessionDuration()}, urgent messages delay: {newsfeed.GetUrgentMessagesDelay()}");
newsfeed.SetNativeLogsEnabled(true);
Console.WriteLine($"messages (with native logs on): {newsfeed.GetMessagesCount()}");
newsfeed.SetNativeLogsEnabled(false);

Console.WriteLine("== Running state");
Console.WriteLine($"running: {newsfeed.IsRunning()}");
newsfeed.Reset();
Console.WriteLine($"after reset running: {newsfeed.IsRunning()}, total: {newsfeed.TotalNews}");

Console.WriteLine("== Rate popup on conditions");
GameRate rate = host.AddComponent<GameRate>();
rate.Initialize();
for(int attempt = 1; attempt <= 2; attempt++)
{
	rate.ShowPopupOnConditions("attempt " + attempt);
	Console.WriteLine($"attempt {attempt}: showing: {rate.IsShowingPopup}");
	Frames();
}
Console.WriteLine($"popups counted for version 1.0: {PlayerPrefs.GetInt("rate_num_shown_version_1.0", 0)}");
Console.WriteLine($"ignore app on background once: {rate.RequestIgnoreAppOnBackgroundOnce()}");

Console.WriteLine("== Company pages");
#if !UNITY_EDITOR || MC_DEBUG
CompanyInfoImplementation pages = host.AddComponent<CApiCompanyInfoImplementation>();
#else
CompanyInfoImplementation pages = host.AddComponent<FakeCompanyInfoImplementation>();
#endif
pages.Initialize();
pages.DisplayCustomerSupportPage();
pages.DisplayMoreGamesPage();
pages.DisplayCorporateInfo();
Console.WriteLine("== Done");

class GameNewsfeed : NewsfeedManager
{
	public override NewsfeedSettings Game_GetSettings()
	{
		NewsfeedSettings settings = new NewsfeedSettings { ApplicationId = "example-game", DeviceId = "device-1", IsSandbox = true, HasToShowBadge = true, MinimumSessionDuration = 60 };
		Console.WriteLine($"settings given: application {settings.ApplicationId}, device {settings.DeviceId}, sandbox {settings.IsSandbox}, badge {settings.HasToShowBadge}, minimum session {settings.MinimumSessionDuration}");
		return settings;
	}

	public override void Game_OnBoardWillAppear() { Console.WriteLine("board will appear"); }
	public override void Game_OnBoardDidAppear() { Console.WriteLine("board did appear"); }
	public override void Game_OnBoardWillDisappear() { Console.WriteLine("board will disappear"); }
	public override void Game_OnBoardDidDisappear() { Console.WriteLine("board did disappear"); }
	public override void Game_OnAvailabilityChanged(uint availability) { Console.WriteLine($"availability: {availability}"); }
	public override void Game_OnUnreadMessagesCountChanged(uint currentUnreadMessagesCount) { Console.WriteLine($"unread messages: {currentUnreadMessagesCount}"); }
}

class GameRate : RateManager
{
	public static string Choice;

	public override RateSettings GetSettings()
	{
		return new RateSettings { QuestionLimitPerVersion = 2, MinimumActiveTimePerSession = 0, WillUseNativePopup = false,
			Texts = new RateTextsConfig { Title = "Enjoying the game?", Message = "Rate it!", OkButton = "Rate", LaterButton = "Later" } };
	}

	protected override void CustomRatePopupBehaviour(Action rateBehaviour, Action cancelBehaviour)
	{
		Console.WriteLine($"custom rate popup: the player answers {Choice}");
		(Choice == "rate" ? rateBehaviour : cancelBehaviour)();
	}

	protected override bool RateIsEnabled() { return true; }
	protected override bool ConditionsAreMet() { return true; }
	protected override string GetVersionString() { return "1.0"; }
	protected override void OnPopupShown() { Console.WriteLine("rate popup shown"); }
	protected override void OnPopupDismissed() { Console.WriteLine("rate popup dismissed"); }
}
