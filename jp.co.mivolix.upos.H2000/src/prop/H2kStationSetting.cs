using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;

namespace jp.co.mivolix.upos.H2000.pntr.prop
{
	/// <summary>
	/// The station setting of the TM-H2000's third station (EXTRA: the slip's reverse side). Its service only
	/// creates it in place of the common one; it keeps the common station setting's values.
	/// </summary>
	public class H2kStationSetting : CommonStationSetting
	{
	}
}
