/*
 * Shared constants: the 1.14 version as numeric parts and as text, and the POS for .NET registry
 * subkey with its Wow6432Node counterpart.
 */
namespace opos.constants
{
    public abstract class OPOSConst
    {
        public const int MAJOR_VERSION = 1;
        public const int MINOR_VERSION = 14;
        public const int MICRO_VERSION = 0;
        public const string VERSION = "1.14";
        public const string RELEASE_COPYRIGHT_YEAR = "2023";
        public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = @"SOFTWARE\POSfor.NET";
        public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = @"SOFTWARE\Wow6432Node\POSfor.NET";

        /// <summary>
        /// Protected, so the abstract class serves only as a base.
        /// </summary>
        protected OPOSConst()
        {
        }
    }
}
