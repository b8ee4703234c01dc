/*
 * Simple-device MICR service that never reports validation capability and turns one waiting error
 * into a cancelled read. CheckWaitingError records that error in m_bAllSensorOut; EndMICRProcess
 * then reads the flag to choose between cancelling and the base end, and clears it.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
// The unversioned core's CommonMICRService is not in yet (see README): core v1_14_0001m's simple MICR base and properties.
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.micr
{
	[ServiceObject(DeviceType.Micr, "TM-U675", "MIVOLIX TM-U675 MICR", 1, 14)]
	public class U675Service : AbstractSimpleDevice
	{
		public U675Service() : base()
		{
			CommonProperties.ServiceObjectDescription =
				"TM-U675 MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-U675 MICR";
			CommonProperties.DeviceName = "TM-U675";
		}
		
		/// <summary>
		/// デバイス固有設定の処理を行います.
		/// </summary>
		protected override void ExtendDeviceSetting()
		{
			((MICRProperties) m_objProperties).SetCapValidationDevice(false);
		}

		/// <summary>
		/// コマンドの初期化を行います.
		/// </summary>
		protected override void InitializeCommand()
		{
			base.InitializeCommand();

			// Replaces only the end-read command the base built; the bytes are the same ones
			// J7000Service uses when its slip bit is clear.
			m_abyEndMICRRead = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x04};
		}
		/// <summary>
		/// デバイスプロパティを初期化します.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();

			((MICRProperties) m_objProperties).SetCapValidationDevice(false);
		}
		/// <summary>
		/// 読み取り終了処理を行います。
		/// </summary>
		protected override void EndMICRProcess()
		{
			if( m_bAllSensorOut)
			{
				CancelMICRProcess();
			}
			else
			{
				base.EndMICRProcess();
			}
			// Clearing the flag here keeps one error from cancelling the next read as well.
			m_bAllSensorOut = false;
		}

		/// <summary>
		/// プリンターからの待機中のエラーの判定を行います.
		/// </summary>
		protected override void CheckWaitingError()
		{
			try
			{
				// Any error the condition check raises is queued as an error event rather than
				// rethrown.
				CheckPrinterCondition(6);
			}
			catch (PosControlException e)
			{
				int iErrorCode = (int) e.ErrorCode;
				int iErrorCodeExtended = e.ErrorCodeExtended;
				// Only Illegal with extended code 1005 sets the flag; any other error leaves it
				// false, so EndMICRProcess takes the base path.
				if( (iErrorCode == (int) ErrorCode.Illegal) && (iErrorCodeExtended == 1005) )
				{
					m_bAllSensorOut = true;
				}
				m_bMICRDataReceived = true;
				QueueErrorEvent(iErrorCode, iErrorCodeExtended);
			}
		}
		protected bool m_bAllSensorOut = false;
	}
}
