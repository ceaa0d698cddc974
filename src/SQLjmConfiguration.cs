/*
 * Gathers shared string constants: registry paths for machine-wide and per-user settings, the
 * per-user path also without its hive prefix, plus two further strings named for an encryption key
 * and created objects.
 */
namespace SQLjm
{
    public class SQLjmConfiguration
    {
        public const string LICENSEREGKEY = @"HKEY_LOCAL_MACHINE\Software\Melretro\SQLjm";
        public const string TRIALLICENSEREGKEY = @"HKEY_LOCAL_MACHINE\Software\Microsoft\IDEBT327";
        public const string USERREGKEYNOROOT = @"Software\Melretro\SQLjm";
        public const string USERREGKEY = @"HKEY_CURRENT_USER\Software\Melretro\SQLjm";
        public const string ENCRYPTKEY = @"SqlServer.Management.Smo";
        public const string SQLCREATEDOBJECTNAME = @"SqlJmCreatedObject";
   }
}
