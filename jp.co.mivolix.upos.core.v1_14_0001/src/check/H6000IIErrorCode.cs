// Written from its callers (the TM-H6000II/III check scanners); the values are the literals core v1_12_0001's
// TM-H6000II/III check scanners use at the same places.
namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// Extended error codes of the TM-H6000II/III check scanners.
	/// </summary>
	public enum H6000IIErrorCode
	{
		NoInsertPaper = 201,
		IllegalParameter = 1004,
		ProscanNotAllowed = 1005,
		ProcessingDeleted = 1007,
		StagingSpaceShortage = 9010
	}
}
