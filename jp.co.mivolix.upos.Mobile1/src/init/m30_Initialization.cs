/*
 * Sets up the serial printer's status-bit layout: once the base class's setup has run, each
 * status-condition setter receives its own single-bit mask constant. An IllegalParameterException
 * from any of these calls is caught, and the method returns normally.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.Mobile1.pntr.prop;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.Mobile1.pntr.init
{
	/// <summary>
	/// 説明　：シリアル Mobile1 初期化クラスです。
	/// </summary>
	public class m30_Initialization : Mobile1_Initialization
	{
		//====================================================
		protected override void InitializeASBInformation()
		{
			try
			{
				base.InitializeASBInformation();

				// If any setter in this list throws, control jumps to the catch below, so the
				// setters after it are not called.
				this.m_PrinterStateCapStruct.SetASB_Offline(Mobile1CommonConst.BIT0x08000000);
				this.m_PrinterStateCapStruct.SetASB_Cover(Mobile1CommonConst.BIT0x20000000);
				this.m_PrinterStateCapStruct.SetASB_PaperFeed(Mobile1CommonConst.BIT0x40000000);
				this.m_PrinterStateCapStruct.SetASB_Autocutter(Mobile1CommonConst.BIT0x00080000);
				this.m_PrinterStateCapStruct.SetASB_UnRecoverable(Mobile1CommonConst.BIT0x00200000);
				this.m_PrinterStateCapStruct.SetASB_Automatically(Mobile1CommonConst.BIT0x00400000);
				this.m_PrinterStateCapStruct.SetASB_RecNearEnd(Mobile1CommonConst.BIT0x00000200);
				this.m_PrinterStateCapStruct.SetASB_RecEnd(Mobile1CommonConst.BIT0x00000800);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
		}
		//====================================================
	}
	//########################################################
}
