/*
 * Names the four calls a company-info page provider must offer.
 */
namespace ElmeMex.CompanyInfo.Implementations
{
	public interface CompanyInfoImplementation
	{
		void Initialize();
		void DisplayCustomerSupportPage();
		void DisplayMoreGamesPage();
		void DisplayCorporateInfo();
	}
}
