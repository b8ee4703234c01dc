using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;

namespace jp.co.mivolix.upos.T81.pntr.init
{
	/// <summary>
	/// Initialization of the TM-T81 printer that the Standard(TM-T81_203) cash drawer hangs on, named by the
	/// drawer's device XML (PrinterInitialize). The part's printer service is absent; written from the core's
	/// initialization and its T81/T88 siblings (022): only what the core leaves to the model.
	/// </summary>
	public class T81_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// The model's functions (among them the real-time commands) and the DLE EOT status levels it answers,
		/// as its T88 siblings (022's T88II_Initialization, the base of T81II's) set them.
		/// </summary>
		/// <param name="iPortType">port type</param>
		protected override void InitializeObject(int iPortType)
		{
			m_iOtherFunction |= 0x00080000;
			m_iOtherFunction |= 0x00100000;
			m_iOtherFunction |= 0x00200000;
			m_iOtherFunction |= 0x00002000;
			m_iOtherFunction |= 0x00004000;
			m_iOtherFunction |= 0x00400000;

			m_abyDLEEOTSupportFunction = new byte[][]{new byte[]{1}, new byte[]{2}, new byte[]{3}, new byte[]{4}};
		}

		/// <summary>
		/// Memory switch setting value
		/// </summary>
		/// <param name="iSetting"> 0: default data, -1: currently set value </param>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = 0;		// Always set 0;
		}
	}
}
