/*
 * Holds the shared version numbers, the release year string and the two registry subkey paths,
 * plain and Wow6432Node, under which NativeInitializer looks up the native module install folder.
 */
namespace opos.constants
{

    /// <summary>
    /// The super class for OPOS constants
    /// </summary>
    abstract public class OPOSConst
    {
        public const System.Int32 MAJOR_VERSION = 1;
        public const System.Int32 MINOR_VERSION = 14;
        public const System.Int32 MICRO_VERSION = 0;
        public const System.String VERSION = "1.14";
        public const System.String RELEASE_COPYRIGHT_YEAR = "2023";
        // Registry key
        public const System.String REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET";
        public const System.String REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = "SOFTWARE\\Wow6432Node\\POSfor.NET";
    }

}
