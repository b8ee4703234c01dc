/*
 * Configures the DM-M820 card reader on top of CommonMSRService. It reports read-only ISO and
 * JIS-I support with three tracks read and decoded, supplies per-track transmit sentinels, a 5000
 * ms thread stop timeout and a 100 character interval, and loads its hook driver by name. The
 * shared card-data delegate is then registered with that driver.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using System;
using jp.co.mivolix.upos.msr;
using jp.co.mivolix.upos.msr.io;
using jp.co.mivolix.upos.msr.decode;

namespace jp.co.mivolix.upos.msr
{

	public class M820Service : CommonMSRService
	{
		//ストップタイムアウト値(mS)
		protected long m_lThreadStopTimeout = 5000L;

		//キャラクタバリッドタイムアウト値
		protected short m_sCharIntervalTimeout = 100;

		public M820Service() : base()
		{
			CommonProperties.DeviceDescription = "MIVOLIX DM-M820 MSR";
			CommonProperties.DeviceName = "DM-M820";
			CommonProperties.ServiceObjectDescription = "DM-M820 MSR Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2006-2017";
			m_objServiceHelper.m_iDevelopmentStart = 2006;
		}

		protected override void InitializeDeviceConfig()
		{
		}

		/// <summary>
		/// No writable tracks and a zero encoding length make the reader read-only. Tracks 1 to 3
		/// are read, decoded and parsed, errors are reported per card, and the data count starts at
		/// 0.
		/// </summary>
		protected override void InitializeDeviceProperties()
		{
			//対応軌道情報設定
			((MSRProperties) m_objProperties).SetCapISO(true);
			((MSRProperties) m_objProperties).SetCapJISOne(true);
			((MSRProperties) m_objProperties).SetCapJISTwo(false);
			((MSRProperties) m_objProperties).SetCapTransmitSentinels(true);
			((MSRProperties) m_objProperties).SetCapWritableTracks((int) MsrTracks.None);
			((MSRProperties) m_objProperties).SetEncodingMaxLength(0);

			((MSRProperties) m_objProperties).SetTracksToWrite((int) MsrTracks.None);
			((MSRProperties) m_objProperties).SetDecodeData(true);
			((MSRProperties) m_objProperties).SetErrorReportingType((int) MsrErrorReporting.Card);
			((MSRProperties) m_objProperties).SetParseDecodeData(true);
			((MSRProperties) m_objProperties).SetTracksToRead(
				(int)(MsrTracks.Track1|MsrTracks.Track2|MsrTracks.Track3));

			//トラックデータ
			((MSRProperties) m_objProperties).SetDataCount(0);
		}

		protected override char[] GetTransmitStartSentinels()
		{
			// Entries pair by index with the end sentinels: track 1 is '%' to '?', track 2 is ';'
			// to '?', and track 3 is '+' to '?'. The '\0' in the fourth slot leaves that slot
			// unused.
			return new char[] {'%', ';', '+', '\0'};
		}

		protected override char[] GetTransmitEndSentinels()
		{
			return new char[] {'?', '?', '?', '\0'};
		}

		protected override long GetThreadStopTimeout()
		{
			return m_lThreadStopTimeout;
		}

		protected override short GetCharIntervalTimeout()
		{
			return m_sCharIntervalTimeout;
		}

		protected override void InitializeHookDriver()
		{
			try
			{
				// Any failure to create or cast the driver becomes null, so the single check below
				// reports it as NoService.
				m_objMSRHook = (BaseMSRHookDriver) CreateInstance(m_strHookDriverName, m_strHookDriverNameAssem);
			}
			catch (Exception)
			{
				m_objMSRHook = null;
			}
			if (m_objMSRHook == null)
			{
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}
			m_objMSRHook.AddCardDataListener(m_objCardDataEvent);
		}
	}

}
