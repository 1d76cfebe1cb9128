/*
 * Forwards company-info requests straight to native libraries: Initialize calls the connection
 * helper from mcprime, and each display method calls its matching mcservices export, with no
 * arguments or results.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace ElmeMex.CompanyInfo.Implementations
{
	public class CApiCompanyInfoImplementation : MonoBehaviour, CompanyInfoImplementation
	{
	#region LinkingToDll
		/// <summary>
		/// Each extern is bound by its exact method name to an export of the named library, so
		/// renaming one breaks the lookup when it is first called.
		/// </summary>
		[DllImport("mcprime")]
		public static extern void mc_connection_load_helper();

		[DllImport("mcservices")]
		public static extern void mc_displayCustomerSupportPage();

		[DllImport("mcservices")]
		public static extern void mc_displayMoreGamesPage();

		[DllImport("mcservices")]
		public static extern void mc_displayCorporateInfo();
	#endregion

		public void Initialize()
		{
			mc_connection_load_helper ();
		}

		public void DisplayCustomerSupportPage()
		{
			mc_displayCustomerSupportPage ();
		}

		public void DisplayMoreGamesPage()
		{
			mc_displayMoreGamesPage ();
		}

		public void DisplayCorporateInfo()
		{
			mc_displayCorporateInfo ();
		}
	}
}
