// The unversioned core's TM-U210 start-up base is not in yet (see README): core v1_14_0001m's.
using U210_Initialization = jp.co.mivolix.upos.core.v1_14_0001m.pntr.init.U210_Initialization;
using Microsoft.PointOfService;

using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.pntr.init
{
	/// <summary>
    /// This class provides the device initial process and contains 
    /// the TM-U210B communication port setting.
	/// </summary>
	/// <remarks>
    /// The manual contains the communication port setting.
	/// </remarks>
	public class U210B_Initialization : U210_Initialization
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		///
		/// </remarks>
		public U210B_Initialization()
			: base()
		{
		}
	}
}
