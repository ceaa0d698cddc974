/*
 * Checks product license keys through BBSLic objects and reports their state. The running key is
 * read from the machine-wide registry at construction, falling back to GenerateTrialLicense's text
 * when absent or blank; SetRunningLicense replaces it in memory, and ApplyLicense also persists it
 * after validation. Each public check parses the key afresh, then the private IsLicenseValid
 * checks product ID and expiry. Limit1 carries the server limit, where -1 means unlimited.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Text;
using Microsoft.Win32;

namespace SQLjm
{
    public class SQLjmLicense
    {
        /// <summary>
        /// Outcomes of the private validation; the code here only ever produces Valid, InvalidKey,
        /// InvalidProductID and InvalidExpired.
        /// </summary>
        private enum LicenseState
        {
            Valid = 0,
            InvalidKey,
            InvalidProductID,
            InvalidScope,
            InvalidExpired,
            InvalidMixedTypes,
            InvalidDuplicateLicense,
            InvalidProductVersion
        }

        /// <summary>
        /// Key used by the parameterless checks; set by the constructor, SetRunningLicense and
        /// ApplyLicense.
        /// </summary>
        private String m_licenseString;

        public SQLjmLicense()
        {
          // GetValue yields null when the key path is missing and the empty default when only the
          // value is missing, so both cases are caught below.
          m_licenseString = (string)Registry.GetValue(SQLjmConfiguration.LICENSEREGKEY, "LicenseKey", "");

          if(m_licenseString == null ||
              m_licenseString.Trim().Length == 0)
          {
            m_licenseString = GenerateTrialLicense();
          }
        }

        /// <summary>
        /// True only when the string is non-empty, parses without error, passes validation and
        /// marks itself as a trial; an expired trial therefore reports false.
        /// </summary>
        public bool IsTrialLicense(String licenseStr)
        {
            bool isTrial = false;
            LicenseState validState = LicenseState.InvalidKey;
            if (!String.IsNullOrEmpty(licenseStr))
            {
                BBS.License.BBSLic lic = new BBS.License.BBSLic();

                BBS.License.LicErr errState = lic.LoadKeyString(licenseStr);
                if (errState == BBS.License.LicErr.NoError)
                {
                    validState = IsLicenseValid(lic);
                    if (validState == LicenseState.Valid)
                    {
                        isTrial = lic.IsTrial;
                    }
                }
            }
            return isTrial;
        }

        /// <summary>
        /// Checks null, then product ID, then expiry, returning the first failure, so a key for
        /// another product reports InvalidProductID even if it has also expired.
        /// </summary>
        private LicenseState IsLicenseValid(BBS.License.BBSLic lic)
        {
            if (lic == null)
                return(LicenseState.InvalidKey);

            if (lic.ProductID != 0x8ec)
                return (LicenseState.InvalidProductID);
            
            if (lic.IsExpired)
                return (LicenseState.InvalidExpired);

            return (LicenseState.Valid);
        }

        /// <summary>
        /// The ref flags are written only when the key parses; on a parse error the caller's values
        /// stay as they were and false is returned.
        /// </summary>
        public bool IsLicenseValid(String licenseStr, ref Boolean hasExpired, ref Boolean bIsTrial)
        {
          BBS.License.BBSLic lic = new BBS.License.BBSLic();

          BBS.License.LicErr errState = lic.LoadKeyString(licenseStr);
          if (errState == BBS.License.LicErr.NoError)
          {
              LicenseState state = IsLicenseValid(lic);
              if (state == LicenseState.InvalidExpired)
                  hasExpired = true;
              else
                  hasExpired = false;
              bIsTrial = lic.IsTrial;
              return (IsLicenseValid(lic) == LicenseState.Valid);
          }

          return (false);
        }

        /// <summary>
        /// Validates the running key without any side outputs.
        /// </summary>
        public bool IsLicenseValid()
        {
            BBS.License.BBSLic lic = new BBS.License.BBSLic();
            
            BBS.License.LicErr errState = lic.LoadKeyString(m_licenseString);
            return ((errState == BBS.License.LicErr.NoError)
                    && (IsLicenseValid(lic) == LicenseState.Valid));
        }

        /// <summary>
        /// Adds the server-count limit to the validity check. Example: with Limit1 3, a count of 3
        /// passes and 4 fails; with Limit1 -1 any count passes.
        /// </summary>
        public Boolean IsLicenseValidWithLimitCheck(int count)
        {
            BBS.License.BBSLic lic = new BBS.License.BBSLic();

            BBS.License.LicErr errState = lic.LoadKeyString(m_licenseString);
            if (errState != BBS.License.LicErr.NoError)
                return false;

            if (LicenseState.Valid != IsLicenseValid(lic))
                return false;

            if (lic.Limit1 == -1)
                return true;

            if (count <= lic.Limit1)
                return true;

            return false;
        }

        /// <summary>
        /// Returns Limit1 without checking the parse result or validity.
        /// </summary>
        public int GetLicenseLimit()
        {
            BBS.License.BBSLic lic = new BBS.License.BBSLic();

            lic.LoadKeyString(m_licenseString);

            return lic.Limit1;
        }

        /// <summary>
        /// noOfMachines is zeroed first, so a failed test reports 0; the expiry and trial flags
        /// come from the validity check.
        /// </summary>
        public bool TestLicense(String licenseStr, ref Int32 noOfMachines, ref bool bIsTrial, ref Boolean bHasExpired)
        {
            noOfMachines = 0;
            if (IsLicenseValid(licenseStr, ref bHasExpired, ref bIsTrial))
            {
                noOfMachines = GetLicenseLimit(licenseStr);
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Works like TestLicense on the running key; on success the trial flag is read again
        /// through IsTrialLicense, which gives the same value for a valid key.
        /// </summary>
        public bool CurrentLicense(ref Int32 noOfMachines, ref bool bIsTrial, ref Boolean bHasExpired)
        {
            noOfMachines = 0;
            String CurLicenseStr = GetRunningLicense();
            if (IsLicenseValid(CurLicenseStr, ref bHasExpired, ref bIsTrial))
            {
                noOfMachines = GetLicenseLimit(CurLicenseStr);
                bIsTrial = IsTrialLicense(CurLicenseStr);
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Returns -1 for a permanent license, otherwise the days to expiry from the license
        /// object; the parse result is not checked.
        /// </summary>
        public Int32 DaysLeftInLicense()
        {
            BBS.License.BBSLic lic = new BBS.License.BBSLic();

            lic.LoadKeyString(m_licenseString);
            if (lic.IsPermanent)
            {
                return -1;
            }
            return lic.DaysToExpiration;
        }

        public bool IsTrialLicense()
        {
            return IsTrialLicense(m_licenseString);
        }

        public int GetLicenseLimit(String licenseString)
        {
            BBS.License.BBSLic lic = new BBS.License.BBSLic();

            lic.LoadKeyString(licenseString);

            return lic.Limit1;
        }

        /// <summary>
        /// Helper method to compute hash of machine name + process id
        /// </summary>
        /// <returns></returns>
        private static byte[] PW()
        {
            Process p = Process.GetCurrentProcess();
            string passWord = p.MachineName + p.Id;
            SHA1 sha1 = new SHA1Managed();
            UnicodeEncoding encoding = new UnicodeEncoding();
            return sha1.ComputeHash(encoding.GetBytes(passWord));
        }


        public String GenerateTrialLicense()
        {
            return ("no license in this version!");
        }

        public void SetRunningLicense(String licenseKey)
        {
            m_licenseString = licenseKey;
        }

        /// <summary>
        /// Only a key that validates becomes the running key and is written under
        /// HKEY_LOCAL_MACHINE, which usually needs elevated rights; an invalid key leaves both
        /// untouched.
        /// </summary>
        public bool ApplyLicense(String licenseKey)
        {
            bool hasExpired = false;
            bool isTrial = false;
            if (IsLicenseValid(licenseKey, ref hasExpired, ref isTrial) == false)
            {
                return (false);
            }

            SetRunningLicense(licenseKey);
            Registry.SetValue(SQLjmConfiguration.LICENSEREGKEY, "LicenseKey", m_licenseString);
            return (true);
        }

        public String GetLicenseDetails()
        {
            return (GetLicenseDetails(m_licenseString));
        }

        public String GetRunningLicense()
        {
          return (m_licenseString);
        }
        /// <summary>
        /// Builds a one-line summary without checking validity: trials show only the expiry date;
        /// other keys show the server limit, or "unlimited" for -1, plus the expiry date unless
        /// permanent. Example: Limit1 5 and not permanent gives "License valid to manage 5 SQL
        /// servers expiring" followed by the short date.
        /// </summary>
        public String GetLicenseDetails(String licenseStr)
        {
          BBS.License.BBSLic lic = new BBS.License.BBSLic();
            
            lic.LoadKeyString(licenseStr);
            if(lic.IsTrial == true)
            {
              return ("Trial license expiring " + lic.ExpirationDate.ToShortDateString());
            }
            else
            {
              int licValue = lic.Limit1;
              String machines;
              if(licValue == -1)
                machines = "unlimited";
              else
                machines = lic.Limit1.ToString();

              if (lic.IsPermanent == true)
                return ("License valid to manage " + machines + " SQL servers.");
              else
                return ("License valid to manage " + machines + " SQL servers expiring " + lic.ExpirationDate.ToShortDateString());
            }
        }
    }
}
