/*
 * Simple-device MICR service with validation capability whose read command carries the check type.
 * AnalyzeMICRDataResponse validates a response with CheckMICRResponse and turns the bytes after a
 * two-byte header, minus the final byte, into a string. It hands that string to SetMICRData, or
 * queues extended error 204 when the span is empty.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using System;
// The unversioned core's CommonMICRService is not in yet (see README): core v1_14_0001m's simple MICR base and properties.
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.micr
{
	[ServiceObject(DeviceType.Micr, "TM-U950", "MIVOLIX TM-U950 MICR", 1, 14)]
	public class U950Service : AbstractSimpleDevice
	{
		public U950Service() : base()
		{
			CommonProperties.ServiceObjectDescription =
				"TM-U950 MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-U950 MICR";
			CommonProperties.DeviceName = "TM-U950";
		}

		/// <summary>
		/// デバイスプロパティを初期化します.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();

			((MICRProperties) m_objProperties).SetCapValidationDevice(true);
		}

		/// <summary>
		/// コマンドの初期化を行います.
		/// </summary>
		protected override void InitializeCommand()
		{
			base.InitializeCommand();

			byte byEndOp = 0x30;
			// The low byte of m_iCheckType is ORed into 0x30 to form the last command byte, e.g. 1
			// gives 0x31; the command only changes when InitializeCommand runs again.
			byEndOp |= (byte) (m_iCheckType & 0xFF);
            m_abyMICRRead = new byte[] {0x1B, 0x4A, 0x00, 0x1C, 0x61, 0x30, byEndOp};
			m_abyCancelMICR = new byte[] {0x10, 0x05, 0x03};
		}

		/// <summary>
		/// MICRデータ読み取り中のレスポンス解析を行います.
		/// </summary>
		/// <returns>【true】正常 【false】異常</returns>
		protected override bool CheckMICRResponse(byte[] abyResponse)
		{
			if (abyResponse == null)
			{
				return false;
			}

			// Requires at least three bytes with 0x5F first; shorter or null input gives false and
			// makes AnalyzeMICRDataResponse return 0 without an event.
			if ((abyResponse.Length - 1) < 2)
			{
				return false;
			}

			if (abyResponse[0] != 0x5F)
			{
				return false;
			}

			return true;
		}

		protected override int AnalyzeMICRDataResponse(byte[] abyResponse)
		{
			int iRet = 0;

			if (!CheckMICRResponse(abyResponse))
			{
				return iRet;
			}

			// Example: a 6-byte response gives iLen = 5 - 2 = 3 and takes bytes 2 to 4; a 3-byte
			// response gives no string and error 204.
			int iMaxDataCount = abyResponse.Length - 1;
			int iIndex = 0;

			string strData = null;
			int iStartOffset = 2;

			if (iMaxDataCount > iStartOffset)
			{
				int iLen = iMaxDataCount - iStartOffset;
				char[] achResponse = new char[abyResponse.Length];
				abyResponse.CopyTo(achResponse, 0);
				strData = new string(achResponse, iStartOffset, iLen);
			}

			//データの格納
			if (strData != null)
			{
				SetMICRData(strData, iIndex);
			}
			else
			{
				QueueErrorEvent((int) ErrorCode.Extended, 204);
				iRet = 204;
			}

			return iRet;
		}
	}
}
