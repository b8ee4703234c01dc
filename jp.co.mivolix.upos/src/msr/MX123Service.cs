/*
 * Service object for a second MSR model, laid out like the other MSR service but with JIS-II
 * reading switched off and sentinels defined for track 3 as well ('+' to start, '?' to end). It
 * also overrides hook-driver setup. The hook driver is created from its class name and assembly
 * name, and the service's card-data listener is attached to it so that reads flow back into the
 * common MSR service. The identity strings are set in the constructor.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.msr.io;

namespace jp.co.mivolix.upos.msr
{
    [ServiceObject(DeviceType.Msr, "DM-MX123", "MIVOLIX DM-MX123 MSR", 1, 12)]
    public class MX123Service : CommonMSRService
	{
		protected long m_lThreadStopTimeout = 5000;

		protected short m_sCharIntervalTimeout = 100;

		public MX123Service()
		{
			// serviceObject DeviceDescription
			CommonProperties.DeviceDescription = "MIVOLIX DM-MX123 MSR";
			// serviceObject DeviceName
			CommonProperties.DeviceName = "DM-MX123";
			// serviceDescription
			CommonProperties.ServiceObjectDescription = "DM-MX123 MSR Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2005-2017";
			// Standpoint startpoint
			m_objServiceHelper.m_iDevelopmentStart = 2005;
		}

		protected override void InitializeDeviceConfig() {
		}



		/// <summary>
		/// Same values as the other MSR model, except that JIS-II reading is reported as
		/// unsupported.
		/// </summary>
		protected override void InitializeDeviceProperties() {
			// DeviceSpe	
			((MSRProperties)m_objProperties).SetCapISO(true);
			((MSRProperties)m_objProperties).SetCapJISOne(true);
            ((MSRProperties)m_objProperties).SetCapJISTwo(false);
			((MSRProperties)m_objProperties).SetCapTransmitSentinels(true);
			((MSRProperties)m_objProperties).SetCapWritableTracks(0);
			((MSRProperties)m_objProperties).SetEncodingMaxLength(0);
			((MSRProperties)m_objProperties).SetTracksToWrite(0);
			((MSRProperties)m_objProperties).SetDecodeData(true);
			((MSRProperties)m_objProperties).SetErrorReportingType(0);
			((MSRProperties)m_objProperties).SetParseDecodeData(true);
			((MSRProperties)m_objProperties).SetTracksToRead(7);
			((MSRProperties)m_objProperties).SetDataCount(0);
		}


		protected override char[] GetTransmitStartSentinels() {
            // Track1=%, Track2=;, Track3=+
            return new char[]{
                '%',
                ';',
                '+',
                MSRIOConst.NO_SENTINEL,// for not set
            };
		}


		protected override char[] GetTransmitEndSentinels() {
			// Track1=?, Track2=?, Track3=?
			return new char[]{
				'?',
				'?',
				'?',
				MSRIOConst.NO_SENTINEL,// for not set
			};
		}


		protected override long GetThreadStopTimeout() {
			return m_lThreadStopTimeout;
		}


		protected override short GetCharIntervalTimeout() {
			return m_sCharIntervalTimeout;
		}


		protected override void InitializeHookDriver() {
			try {
                // The cast sits inside the try, so a failed creation and an object of the wrong
                // type both end as null.
                m_objMSRHook = (BaseMSRHookDriver)CreateInstance(m_strHookDriverName, m_strHookDriverNameAssem);
			}
			catch(Exception) {
				m_objMSRHook = null;
			}

			// Any failure surfaces as NoService, and the listener below is attached only to a
			// driver that was created successfully.
			if( m_objMSRHook == null) {
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService, null);
			}
			m_objMSRHook.AddCardDataListener(m_objCardDataEvent);
		}
	}
}
