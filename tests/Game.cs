/*
 * Gives each test a game host: a GameObject that the test adds managers to, a Frames call that
 * sends Update to it, and two temp files whose paths go into environment variables. One file holds
 * the news messages given to the constructor, and the other is read back as Screen. GameNewsfeed
 * and GameRate answer the managers' callbacks from static fields that the tests set, and they
 * record each callback in Calls so tests can check the order. Stderr redirects file descriptor 2
 * while an action runs and returns what was written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ElmeMex.Newsfeed;
using ElmeMex.Newsfeed.Settings;
using ElmeMex.Rate;
using ElmeMex.Rate.Settings;
using UnityEngine;
using Xunit;

// The native library and the CApi implementations keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElmeMex.Tests
{
	// What a game does: its own managers on a GameObject, frames run by the host, the native screen and news server in temp files.
	public class Game : IDisposable
	{
		[DllImport("libc")]
		private static extern int setenv(string name, string value, int overwrite);
		[DllImport("libc")]
		private static extern int dup(int fd);
		[DllImport("libc")]
		private static extern int dup2(int fd, int fd2);
		[DllImport("libc")]
		private static extern int close(int fd);

		public readonly GameObject gameObject = new GameObject("game");
		/// <summary>
		/// Empty temp file that tests read back through Screen, one line per item shown.
		/// </summary>
		public readonly string screen = Path.GetTempFileName();
		private readonly string news = Path.GetTempFileName();

		public Game(params string[] messages)
		{
			// One message per line; an empty array leaves the file empty.
			File.WriteAllLines(news, messages);
			// libc setenv writes the C process environment itself, and overwrite 1 replaces the
			// paths set by an earlier Game.
			setenv("MCSERVICES_NEWS", news, 1);
			setenv("MCSERVICES_SCREEN", screen, 1);
		}

		/// <summary>
		/// Rereads the file on every get, so it reflects everything written up to that moment.
		/// </summary>
		public string[] Screen { get { return File.ReadAllLines(screen); } }

		/// <summary>
		/// Each Update message is one frame; the default of 3 is what the tests use to let queued
		/// callbacks arrive.
		/// </summary>
		public void Frames(int count = 3)
		{
			for(int i = 0; i < count; i++)
				gameObject.SendMessage("Update");
		}

		// What the native library writes to stderr while the action runs.
		public static string Stderr(Action action)
		{
			string path = Path.GetTempFileName();
			using(FileStream file = File.OpenWrite(path))
			{
				// Keeps a copy of the real stderr so it can be put back after the action.
				int saved = dup(2);
				// Points descriptor 2 at the temp file, so anything in the process that writes to
				// stderr, managed or native, lands there.
				dup2((int)file.SafeFileHandle.DangerousGetHandle(), 2);
				action();
				dup2(saved, 2);
				// The copy is no longer needed once stderr is restored.
				close(saved);
			}
			// Read only after the using block has closed the stream.
			string text = File.ReadAllText(path);
			File.Delete(path);
			return text;
		}

		public void Dispose()
		{
			// The environment variables still name these paths after deletion; the next Game sets
			// new ones.
			File.Delete(news);
			File.Delete(screen);
		}
	}

	public class GameNewsfeed : NewsfeedManager
	{
		/// <summary>
		/// Static so tests can replace it before the component is added; every instance shares it.
		/// </summary>
		public static NewsfeedSettings Settings = new NewsfeedSettings { ApplicationId = "app", DeviceId = "device", MinimumSessionDuration = 5 };
		public readonly List<string> Calls = new List<string>();

		public override NewsfeedSettings Game_GetSettings() { return Settings; }
		public override void Game_OnBoardWillAppear() { Calls.Add("will appear"); }
		public override void Game_OnBoardDidAppear() { Calls.Add("did appear"); }
		public override void Game_OnBoardWillDisappear() { Calls.Add("will disappear"); }
		public override void Game_OnBoardDidDisappear() { Calls.Add("did disappear"); }
		public override void Game_OnAvailabilityChanged(uint availability) { Calls.Add("available " + availability); }
		public override void Game_OnUnreadMessagesCountChanged(uint currentUnreadMessagesCount) { Calls.Add("unread " + currentUnreadMessagesCount); }
	}

	public class GameRate : RateManager
	{
		/// <summary>
		/// Null until Use runs, so each rate test calls Use first.
		/// </summary>
		public static RateSettings Settings;
		public static bool Enabled = true, Conditions = true;
		public static string Version = "1.0";
		public readonly List<string> Calls = new List<string>();
		/// <summary>
		/// Set by CustomRatePopupBehaviour so a test can answer the custom popup later, as the
		/// player would.
		/// </summary>
		public Action Rate, Cancel;

		/// <summary>
		/// Exposes the protected per-version count to tests.
		/// </summary>
		public int PopupsShownInVersion { get { return numPopupsShownInCurrentVersion; } }

		public static void Use(bool nativePopup, int limit = 3, double minimumActiveTime = 0)
		{
			Enabled = Conditions = true;
			// A fresh random version for each test gives a PlayerPrefs counting key that no
			// earlier test used, so the limit starts from zero.
			Version = Guid.NewGuid().ToString();
			Settings = new RateSettings { QuestionLimitPerVersion = limit, MinimumActiveTimePerSession = minimumActiveTime, WillUseNativePopup = nativePopup,
				Texts = new RateTextsConfig { Title = "Enjoying?", Message = "Rate us", OkButton = "Rate", LaterButton = "Later" } };
		}

		public override RateSettings GetSettings() { return Settings; }
		protected override void CustomRatePopupBehaviour(Action rateBehaviour, Action cancelBehaviour) { Calls.Add("custom popup"); Rate = rateBehaviour; Cancel = cancelBehaviour; }
		protected override bool RateIsEnabled() { return Enabled; }
		protected override bool ConditionsAreMet() { return Conditions; }
		protected override string GetVersionString() { return Version; }
		protected override void OnPopupShown() { Calls.Add("shown"); }
		protected override void OnPopupDismissed() { Calls.Add("dismissed"); }
	}
}
