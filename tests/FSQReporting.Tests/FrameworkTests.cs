/*
 * Checks framework services that need neither a database nor a user: licence key validation and
 * its distinct exceptions, licence lookup from a config that has no key, localized resource
 * strings with their fallback text, and the localized name of a database type.
 */
using System;
using NUnit.Framework;
using ZENRIVAN.Framework.Base;
using ZENRIVAN.Framework.Base.Exceptions.Licensing;
using ZENRIVAN.Framework.Licensing;
using ZENRIVAN.Framework.Localization;

namespace FSQReporting.Tests
{
	public class FrameworkTests
	{
		[Test]
		public void ValidateLicenseRefusesKeysNotMadeForThisProductAndCompany()
		{
			// Each call fails at a different check: the first key is refused on product name, the
			// second on company name, and the short key with ArgumentOutOfRangeException.
			Assert.Throws<InvalidProductNameException>(() => KeyManagement.ValidateLicense("CEDP0-12345-67890-ABCDE-F0123", "FSQReports", "Acme"));
			Assert.Throws<InvalidCompanyNameException>(() => KeyManagement.ValidateLicense("FSQR0-00000-00000-00000-00000", "FSQReports", "Acme"));
			Assert.Throws<ArgumentOutOfRangeException>(() => KeyManagement.ValidateLicense("FSQR-1", "FSQReports", "Acme"));
		}

		[Test]
		public void ConfigWithoutLicenseKeyGivesNoLicense()
		{
			Assert.Throws<LicenseKeyNotFoundException>(() => new RuntimeAppConfigLicense(typeof(FrameworkTests), "FSQReports"));
		}

		[Test]
		public void ResourceHandlerLocalizesKnownKeysAndNamesUnknownOnes()
		{
			Assert.AreEqual("The query returned no records.", ResourceHandler.GetLocalizedString("SID_QueryReturnedNoRecordsException"));
			Assert.AreEqual("Error executing {0}.", ResourceHandler.GetLoggingLocalizedString("SID_ErrorExecuting_FORMAT"));
			// A key with no resource comes back as the fixed "String not localized:" text followed
			// by the key itself.
			Assert.AreEqual("String not localized: SID_NoSuchKey", ResourceHandler.GetClientLocalizedString("SID_NoSuchKey"));
		}

		[Test]
		public void DatabaseTypeHasLocalizedName()
		{
			Assert.AreEqual("Microsoft SQL Server", Enums.GetLocalizedDescription(Enums.e_DbType.MSSql));
		}
	}
}
