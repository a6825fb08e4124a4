using System;
using System.Windows.Forms;
using System.ComponentModel;

using ZENRIVAN.Framework.Base.Exceptions.Licensing;

namespace ZENRIVAN.Framework.Licensing
{
	/// <summary>
	/// License read from the application's configuration file.
	/// </summary>
	public class RuntimeAppConfigLicense : License
	{
		#region private vars

		private string m_LicenseKey;
		private string m_CompanyName;
		private DateTime m_ExpirationDate = DateTime.MinValue;

		#endregion

		#region constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="oInfo"></param>
		/// <remarks>
		/// Called with the context.ApplicationType, and oInfo that is passed to the license provider, should have the name of the 
		/// product.
		///
		/// </remarks>
		public RuntimeAppConfigLicense(Type oType, object oInfo)
		{
			if(oType == null || oInfo == null)
			{
				throw new NullReferenceException(@"The application type reference may not be null.");
			}

			// oInfo must be the product name as a string. Any other type throws
			// InvalidCastException here.
			string sProductName = (string) oInfo;

			string sLicenseKey = ZENRIVAN.Framework.Utils.AppConfig.LicenseKey;
			// Only null counts as missing. An empty key still goes on to validation.
			if (sLicenseKey == null)
			{
				//Product is running in an unlicensed, uninitialized state
				throw new LicenseKeyNotFoundException();
			}

			string sCompanyName = ZENRIVAN.Framework.Utils.AppConfig.CompanyName;
			if (sCompanyName == null)
			{
				//Product is running in an unlicensed, uninitialized state
				throw new CompanyNameNotFoundException();
			}

			// This will throw an exception if the license is not valid.
			KeyManagement.ValidateLicense(sLicenseKey, sProductName, sCompanyName);
			// The fields are set only after ValidateLicense returns without throwing, so a
			// constructed instance never holds a key that failed that call.
			m_LicenseKey = sLicenseKey;
			m_CompanyName = sCompanyName;

			// Also gets the Expiration Date...
			m_ExpirationDate = KeyManagement.GetExpirationDateFromLicense(sLicenseKey);
		}


		#endregion

		#region overriden methods & properties

		/// <summary>
		/// License Key.
		/// </summary>
		public override string LicenseKey 
		{
			get
			{
				return m_LicenseKey;
			}
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public override void Dispose()
		{

		}

		#endregion
	}
}
