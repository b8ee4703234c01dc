using System;

namespace setuppos.constants
{
	/// <summary>
	/// Summary description for SetupPOSConst.
	/// </summary>
	public abstract class SetupPOSConst
	{
		/// <summary>
	    /// Version No.3* constant
	    /// </summary>
	    public const string ASSEMBLY_VERSION = "1.14.37";
	    /// <summary>
	    /// Version No.4* constant
	    /// </summary>
	    public const string ASSEMBLY_TITLE_VERSION = "1.14.37";
	    /// <summary>
	    /// Release copyright year
	    /// </summary>
	    public const string RELEASE_COPYRIGHT_YEAR = "2025";
	}
}
