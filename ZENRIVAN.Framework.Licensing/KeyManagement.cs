using System;
using static ZENRIVAN.Framework.Base.Enums;
using ZENRIVAN.Framework.Base.Exceptions.Licensing;

namespace ZENRIVAN.Framework.Licensing
{
	/// <summary>
	/// This class deals with license keys for the products.
	/// License keys have characteristics such as:
	/// <UL>
	/// <LI>Trial Period</LI>
	/// <LI>Seat Limit</LI>
	/// </UL>
	/// Creating a license key for an application is straight foward. To verify the key, a given application 
	/// needs to access this class.
	/// </summary>
	public sealed class KeyManagement
	{
		private KeyManagement() {}

		// XOR mask used to hide dates in license codes.
		private static int ms_DateXOR = 0x01010101;


		#region License Key Creation


		public static string CreateDemoLicense(e_ProductNames eProduct, string sCompanyName, int iTrialPeriodInDays)
		{
			return CreateLicense(eProduct, sCompanyName, true, iTrialPeriodInDays, 0);
		}



		public static string CreateFreeWareLicense(e_ProductNames eProduct, string sCompanyName, int iNumberOfSeats)
		{
			return CreateLicense(eProduct, sCompanyName, false, 0, iNumberOfSeats);
		}

		public static string CreateFullLicense(e_ProductNames eProduct, string sCompanyName, int iNumberOfSeats)
		{
			return CreateLicense(eProduct, sCompanyName, false, 1, iNumberOfSeats);
		}

		private static string CreateLicense(e_ProductNames eProduct, string sCompanyName, bool bDemo,
			int iTrialPeriodInDays, int iNumberOfSeats)
		{
			//Convert product enum into a 4 Character String (we need to use a string to mix it into the key)
			string sProductCode = KeyManagement.GetProductCode(eProduct);

			// Get an 8 Hexidecimal character string based off the product name and the company name
			string sCompanyHash = KeyManagement.GetCompanyStringHash(sCompanyName, eProduct.ToString());

			// Get a 5 Hex character string based on the demoflag, demo length, and the number of seats
			string sFeatures = KeyManagement.GetFeaturesString(bDemo, iTrialPeriodInDays, iNumberOfSeats);

			// Get an 8 Hexidecimal Character string based on today's date
			string sCreationDate = KeyManagement.GetCreationDateHash(System.DateTime.Now);

			// String the key strings together
			string sKeyString = sProductCode + sCompanyHash + sFeatures + sCreationDate;

			// Split the 25 character key string into groups separated by dashes.
			string sKeyString2;
			sKeyString2 = sKeyString.Substring(0, 5) + "-" +
				sKeyString.Substring(5, 5) + "-" +
				sKeyString.Substring(10, 5) + "-" +
				sKeyString.Substring(15, 5) + "-" +
				sKeyString.Substring(20, 5);

			// Return the key
			return sKeyString2;
		}


		// Note! this MUST be public!
		/// <summary>
		/// Sees if a given license key is valid for a given product and company name.
		/// </summary>
		/// <exception cref="LicenseInvalidException">If the License is not valid for the given Product and Company Name,
		/// a LicenseInvalidException is issued.</exception>
		/// <param name="sLicenseKey">License key to be validated.</param>
		/// <param name="sProductName">Product Name</param>
		/// <param name="sCompanyName">Company Name</param>
		public static void ValidateLicense(string sLicenseKey, string sProductName, string sCompanyName)
		{
			//If the key decrypts with no errors, its a valid key.
			// Verifys the product Name and
			if(!ValidateProductName(sProductName, sLicenseKey))
				throw new InvalidProductNameException();
				
			//Verify that the key created for this product at this company.
			if(!ValidateCompanyName(sProductName, sCompanyName, sLicenseKey))
				throw new InvalidCompanyNameException();
			
			//See if it is a demo key and its trial period is expired.
			if(IsLicenseDemo(sLicenseKey) && IsLicenseExpired(sLicenseKey))
				throw new LicenseExpiredException();
		}


		/// <summary>
		/// Test to see if the License and the Given Product Name, are for the same product.
		/// </summary>
		/// <param name="sProductName">Product Name as given by e_ProductName, with ToString() applied.</param>
		/// <param name="sLicenseKey">License Key</param>
		/// <returns></returns>
		private static bool ValidateProductName(string sProductName, string sLicenseKey)
		{
			if(sLicenseKey.Substring(0, 4) != sProductName.Substring(0, 4))
				return false;

			return true;
		}

		private static bool ValidateCompanyName(string sProductName, string sCompanyName, string sLicenseKey)
		{
			string sLicenseKeyCompanyHash;
			string sCompanyHash;

			// Get embedded company String Hash
			// First, remove hyphens from key
			sLicenseKeyCompanyHash = sLicenseKey.Replace("-", "");
			// Second, extract a substring with the company hash code
			sLicenseKeyCompanyHash = sLicenseKeyCompanyHash.Substring(4, 8);

			// Get company code
			sCompanyHash = KeyManagement.GetCompanyStringHash(sCompanyName, sProductName);

			if(sLicenseKeyCompanyHash != sCompanyHash)
				return false;

			return true;
		}

		private static bool IsLicenseExpired(string sLicenseKey)
		{
			System.DateTime dToday;

			dToday = System.DateTime.Now;

			if(GetExpirationDateFromLicense(sLicenseKey).AddDays(Convert.ToDouble(GetTrialLengthInDaysFromLicense(sLicenseKey))) < dToday)
				return true;

			return false;
		}

		public static bool IsLicenseClient(string sLicenseKey)
		{
			//We don't really look at licenses for the Clients
			if(sLicenseKey == null)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Tests to see if a license key is for a demo version of the product.
		/// </summary>
		/// <param name="sLicenseKey"></param>
		/// <returns></returns>
		public static bool IsLicenseDemo(string sLicenseKey)
		{
			string sDemoToken;

			sDemoToken = sLicenseKey.Replace("-", "").Substring(12, 1);
			if(sDemoToken == "1")
				return true;

			return false;

		}

		#endregion

		#region Encryption / encoding helpers

		/// <summary>
		/// ProductCode converts an e_ProductNames enumeration into a 4 character string,
		/// which is used latter in the CreateLicense function when "baking" the product code into
		/// the key.
		/// </summary>
		public static string GetProductCode(e_ProductNames eProduct)
		{
			return eProduct.ToString().ToUpper().Substring(0, 4);
		}

		/// <summary>
		/// Internal routine to get the embedded product string-hash value.
		/// </summary>
		/// <param name="sCompanyName"></param>
		private static string GetCompanyStringHash(string sCompanyName, string sProductName)
		{
			int iProductHash;
			int iCompanyHash;
			int iCompanyStringHash;
			string sCompanyStringHash;

			// Create Company Hash Code.
			iCompanyHash = sCompanyName.GetHashCode();

			// Create Product Hash Code.
			iProductHash = sProductName.GetHashCode();

			// Add both product and company to string to create company string.
			sCompanyStringHash = "00000000" + (iProductHash + iCompanyHash).ToString("X");
			sCompanyStringHash = sCompanyStringHash.Substring(sCompanyStringHash.Length - 8);

			return sCompanyStringHash;
		}


		/// <summary>
		/// GetFeaturesString returns a 5 character hex string with the options selected. The string
		/// offers 1,048,576 possible combinations.
		/// </summary>
		/// <param name="bDemo">Is the key a demo license?</param>
		/// <param name="iTrialPeriodInDays">Number of Days for the trial license.</param>
		/// <param name="iNumberOfSeats">Number of Devices the client can be registered on.</param>
		private static string GetFeaturesString(bool bDemo, int iTrialPeriodInDays, int iNumberOfSeats)
		{
			int iTempNumber;
			string sFeaturesString;

			// Put in demo full into the features string...
			// 1 - Demo, 0 - Full
			if(bDemo)
				iTempNumber = 0x10000;
			else
				iTempNumber = 0;

			// Put Trial Values into the Features String.
			iTempNumber += iTrialPeriodInDays;

			// Put Number of Seats into the features string.
			iTempNumber += (iNumberOfSeats * 0x100);

			// Get a 5 digit hex string of the features back.
			sFeaturesString = "00000" + iTempNumber.ToString("X");
			sFeaturesString = sFeaturesString.Substring(sFeaturesString.Length - 5);

			return sFeaturesString;
		}

		/// <summary>
		/// Private routine to generate a 8 digit creation date hash string from today's date.
		/// </summary>
		/// <param name="dDate"></param>
		/// <returns></returns>
		private static string GetCreationDateHash(DateTime dDate)
		{
			int iTempDate;
			string sCreationDate;

			// Convert Date into an integer - 20010501
			iTempDate = dDate.Year * 10000 + dDate.Month * 100 + dDate.Day;

			// Encrypt the Day
			iTempDate = iTempDate ^ ms_DateXOR;

			// Convert the Day into a hex string
			sCreationDate = "00000" + iTempDate.ToString("X");
			sCreationDate = sCreationDate.Substring(sCreationDate.Length - 8);

			return sCreationDate;
		}



		#endregion

		#region Retrieval of license information

		public static string GetProductNameFromLicense(string sLicenseKey)
		{
			string sProductCode;
			
			sProductCode = GetProductCodeFromLicense(sLicenseKey);
			if(sProductCode == s_ProductCode.FSQReports)
			{
				return e_ProductNames.FSQReports.ToString();
			}
			else if(sProductCode == s_ProductCode.CEDPServer)
			{
				return e_ProductNames.CEDPServer.ToString();
			}
			else
				return null;
		}

		
		public static e_ProductNames GetProductFromProductName(string sProduct)
		{
			e_ProductNames eProduct = e_ProductNames.FSQReports;

			if(sProduct == e_ProductNames.FSQReports.ToString())
				eProduct = e_ProductNames.FSQReports;
			else if(sProduct == e_ProductNames.CEDPServer.ToString())
				eProduct = e_ProductNames.CEDPServer;

			return eProduct;
		}
		/// <summary>
		/// Reads what product a license is for.
		/// </summary>
		/// <param name="sLicenseKey"></param>
		/// <returns></returns>
		public static string GetProductCodeFromLicense(string sLicenseKey)
		{
			return sLicenseKey.Substring(0, 4);
		}

		/// <summary>
		/// Reads what product a license is for.
		/// </summary>
		/// <param name="sLicenseKey"></param>
		/// <returns></returns>
		public static e_ProductNames GetProductFromLicense(string sLicenseKey)
		{
			string sProductCode;
			
			sProductCode = GetProductCodeFromLicense(sLicenseKey);
			if(sProductCode == s_ProductCode.FSQReports)
			{
				return e_ProductNames.FSQReports;
			}
			else if(sProductCode == s_ProductCode.CEDPServer)
			{
				return e_ProductNames.CEDPServer;
			}
			else
				return e_ProductNames.FSQReports;

		}


		/// <summary>
		/// Returns an 8 digit hex string which is the hash of the company Name.
		/// </summary>
		/// <param name="sLicenseKey">License string</param>
		/// <returns></returns>
		public static string GetCompanyHashFromLicense(string sLicenseKey)
		{
			string sLicenseKeyCompanyHash;

			// Get embedded company String Hash
			// First, remove hyphens from key
			sLicenseKeyCompanyHash = sLicenseKey.Replace("-", "");
			// Second, extract a substring with the company hash code
			sLicenseKeyCompanyHash = sLicenseKeyCompanyHash.Substring(4, 8);

			return sLicenseKeyCompanyHash;

		}

		/// <summary>
		/// Gets the Expiration Date encoded in the License String. Along with the TrialLengthInDays (if the license
		/// is a demo license), the license can tell if it has expired or not.
		/// </summary>
		/// <param name="sLicenseKey">License Key.</param>
		/// <returns></returns>
		public static DateTime GetExpirationDateFromLicense(string sLicenseKey)
		{
			string sDate;
			int iTempInt;
			DateTime dDate;

			sDate = sLicenseKey.Replace("-", "").Substring(17, 8);

			iTempInt = Convert.ToInt32(sDate, 16) ^ ms_DateXOR; 
			sDate = iTempInt.ToString();

			dDate = new DateTime(Convert.ToInt32(sDate.Substring(0, 4)), Convert.ToInt32(sDate.Substring(4, 2)),
				Convert.ToInt32(sDate.Substring(6, 2)));

			if(IsLicenseDemo(sLicenseKey))
				dDate = dDate.AddDays(Convert.ToDouble(GetTrialLengthInDaysFromLicense(sLicenseKey)));
			else //is a full license
				dDate = dDate.AddYears(100);  //A full license effectively never expires


			return dDate;

		}


		/// <summary>
		/// Reads the trial length encoded in the license string.
		/// </summary>
		/// <param name="sLicenseKey"></param>
		/// <returns>Length (as int) in Days</returns>
		public static int GetTrialLengthInDaysFromLicense(string sLicenseKey)
		{
			string sFeatures;
			int iTempInt;

			sFeatures = sLicenseKey.Replace("-", "").Substring(13, 4);

			iTempInt = Convert.ToInt32(sFeatures.Substring(2, 2), 16);

			return iTempInt;

		}

		/// <summary>
		/// reads the number of seats it is allowed.
		/// </summary>
		/// <param name="sLicenseKey">License to check</param>
		/// <returns></returns>
		public static int GetFeaturesFromLicense(string sLicenseKey)
		{
			string sFeatures;
			int iTempInt;

			sFeatures = sLicenseKey.Replace("-", "").Substring(13, 4);

			iTempInt = Convert.ToInt32(sFeatures.Substring(0, 2), 16);

			return iTempInt;
		}

		public static bool IsLicenseFull(string sLicenseKey)
		{
			if(IsLicenseDemo(sLicenseKey) == true)
				return false;

			//Get Features
			string sFeatures;
			int iTempInt;

			sFeatures = sLicenseKey.Replace("-", "").Substring(13, 4);

			iTempInt = Convert.ToInt32(sFeatures.Substring(2, 2), 16);

			return (iTempInt != 0x00);
		}

		#endregion
	}

	
}
