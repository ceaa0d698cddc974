/*
 * A new license fails both validity checks, and an invented key is rejected by TestLicense and by
 * ApplyLicense, which neither makes it the running license nor changes the key stored in the
 * registry.
 */
using Microsoft.Win32;
using SQLjm;
using Xunit;

namespace SQLjm.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void NoKeyIsAccepted()
        {
            object before = Registry.GetValue(SQLjmConfiguration.LICENSEREGKEY, "LicenseKey", null);
            SQLjmLicense license = new SQLjmLicense();

            Assert.False(license.IsLicenseValid());
            Assert.False(license.IsLicenseValidWithLimitCheck(1));

            string madeUp = "ABCD-EFGH-IJKL-MNOP";
            int machines = 5;
            bool isTrial = false, hasExpired = false;
            Assert.False(license.TestLicense(madeUp, ref machines, ref isTrial, ref hasExpired));
            // A rejected key also resets the ref machine count, from the 5 passed in to 0.
            Assert.Equal(0, machines);

            Assert.False(license.ApplyLicense(madeUp));
            Assert.NotEqual(madeUp, license.GetRunningLicense());
            Assert.Equal(before, Registry.GetValue(SQLjmConfiguration.LICENSEREGKEY, "LicenseKey", null));
        }
    }
}
