// Stand-in for the BBS.License licence-key library, which can't be had here.
// It checks no key: every key string is refused, so no licence is ever valid.
using System;

namespace BBS.License
{
    public enum LicErr
    {
        NoError = 0,
        InvalidKey = 1
    }

    public class BBSLic
    {
        public LicErr LoadKeyString(string keyString)
        {
            return LicErr.InvalidKey;
        }

        public int ProductID { get { return 0; } }
        public bool IsExpired { get { return true; } }
        public bool IsTrial { get { return false; } }
        public bool IsPermanent { get { return false; } }
        public int Limit1 { get { return 0; } }
        public int DaysToExpiration { get { return 0; } }
        public DateTime ExpirationDate { get { return DateTime.MinValue; } }
    }
}
