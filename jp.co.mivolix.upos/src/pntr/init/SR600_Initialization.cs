/*
 * Supplies one printer model's initialization settings by overriding the base initialization
 * hooks: it adds function flags and an ASB command when objects are initialized, resets the
 * default memory switch, leaves firmware analysis empty, and sets its own ASB status masks after
 * the base ones.
 */
using Microsoft.PointOfService;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.pntr.init
{
	public class SR600_Initialization : AbstractPrinterInitialization
	{
		public SR600_Initialization() : base()
		{
		}

		/// <summary>
		/// Object initialization
		/// </summary>
		protected override void InitializeObject(int iPortType)
		{
			// The bitwise OR keeps any function flags already in m_iOtherFunction and adds these
			// three.
			m_iOtherFunction |= 524288;
			m_iOtherFunction |= 1048576;
			m_iOtherFunction |= 16384;
			m_abyASBCommand = new byte[] { (byte)0x1D, (byte)'(', (byte)'B',
										(byte)0x03, (byte)0x00, (byte)'F', (byte)'=',
										(byte)0x1D, (byte)'a', (byte)0x01 };
			m_iReceiptPaperSize = -1;
			m_abyOfflineResponseSetting = new byte[0];
		}

		/// <summary>
		/// Setting of memory switch
		/// </summary>
		/// <remarks>
		/// Set value is retained.
		/// </remarks>
		/// <param name="iSetting">Setting value</param>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = 0;
		}

		protected override void AnalyzeFirmwareVersionByID()
		{
			//There is no specified work
		}

		/// <summary>
		/// Initialization of ASB information
		/// </summary>
		protected override void InitializeASBInformation()
		{
			// The base values are set first, so the assignments below replace them.
			base.InitializeASBInformation();

			// If any setter throws IllegalParameterException, the setters after it in this block
			// are not applied.
			try
			{
				m_PrinterStateCapStruct.SetASB_Offline(134217728);
				m_PrinterStateCapStruct.SetASB_PaperFeed(1073741824);
				m_PrinterStateCapStruct.SetASB_Cover(536870912);
				m_PrinterStateCapStruct.SetASB_Offline(134217728);
				m_PrinterStateCapStruct.SetASB_Automatically(4194304);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(2097152);
				m_PrinterStateCapStruct.SetASB_Autocutter(524288);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(768);
				m_PrinterStateCapStruct.SetASB_RecEnd(3072);
			}
			catch (IllegalParameterException)
			{
				//Ignore
			}
		}
	}
}
