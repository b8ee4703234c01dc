/*
 * Removes the parent's firmware-ID analysis and replaces the device check with a serial-code
 * request whose reply must start with 0x00. The check runs once: after a passing reply m_iCustomID
 * is 0, no longer the Int32.MinValue sentinel, so later calls return at once.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.pntr.init
{
	// Ｔ８８ＩＩＩ初期化クラス
	public class T88III_Initialization : T88II_Initialization
	{
		// コンストラクタ
		public T88III_Initialization() : base()
		{
		}

		protected override void AnalyzeFirmwareVersionByID()
		{
		}
		
		// ＥＰＳＯＮ製デバイスチェック
		// Guid がnull  の場合と値が入っている場合がある。
		protected override void CheckMIVOLIXDevice()
		{
			byte[] abyCheckUsbDevice = new byte[]{0x1D, 0x49, 0x04};		// Request serial code
			if (m_iCustomID != Int32.MinValue)
			{
				return;
			}

			lock(m_lockResponse)
			{
				// ステータス要求
				try
				{
					SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_GS);
					OutputData(abyCheckUsbDevice, true);
					WaitResponse(PrinterResponseConst.PTR_INPUT_RES_GS, m_lTimeout);
				}
				catch (PosControlException e)
				{
					ResetWaitResponceMode();
					throw e;
				}

				if (m_abyResponseData == null)
				{
					throw new PosControlException("No response from the device.", ErrorCode.Failure, 0);
				}

				// A first byte other than 0x00 is reported as NoExist with code 1001. m_iCustomID
				// then stays at its sentinel, so the next call asks again.
				if (m_abyResponseData[0] != 0x00)
				{
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.NoExist, 1001);
				}

				m_iCustomID = m_abyResponseData[0] & 0xff;

				// Device Serial No.
				byte[] abySerialNo = new byte[4];
				GetPHInfomation.SetDeviceInformation("", abySerialNo, 0x60040002, m_objPortControl);
			}
		}
	}
}
