/*
 * Stands in for the native company-info calls. Every method, the constructor included, only passes
 * a fixed message to Log. Calls to Log are dropped unless UNITY_EDITOR or MC_DEBUG is defined, and
 * its body is empty.
 */
using UnityEngine;
using System.Diagnostics;

namespace ElmeMex.CompanyInfo.Implementations
{
	public class FakeCompanyInfoImplementation : MonoBehaviour, CompanyInfoImplementation
	{
		protected const bool LOGS_ARE_ENABLED = false;

		[Conditional("UNITY_EDITOR"), Conditional("MC_DEBUG")]
		private static void Log(string logStr)
		{
		}

		public FakeCompanyInfoImplementation()
		{
			Log ("FakeCompanyInfo Constructor");
		}

		public void Initialize()
		{
			Log ("FakeCompanyInfo Initialize");
		}

		public void DisplayCustomerSupportPage()
		{
			Log ("DisplayCustomerSupportPage");
		}
		
		public void DisplayMoreGamesPage()
		{
			Log  ("DisplayMoreGamesPage");
		}
		
		public void DisplayCorporateInfo()
		{
			Log  ("DisplayCorporateInfo");
		}
	}
}
