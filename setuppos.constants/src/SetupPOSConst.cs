namespace setuppos.constants
{
    /// <summary>
    /// Constants used throughout the SETUPPOS application.
    /// </summary>
    public abstract class SetupPOSConst
    {
        /// <summary>
        /// Kept equal to ASSEMBLY_TITLE_VERSION; change both together when releasing.
        /// </summary>
        public const string ASSEMBLY_VERSION = "1.14.37";
        public const string ASSEMBLY_TITLE_VERSION = "1.14.37";

        public const string RELEASE_COPYRIGHT_YEAR = "2025";
    }
}
