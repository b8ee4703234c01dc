/*
 * Configures a magnetic stripe reader service that reads through a keyboard hook. It fixes the
 * capability and decode properties and supplies per-track start and end sentinels and two timeouts
 * to the common MSR service. It then creates the hook driver named in configuration and registers
 * the card data listener on it.
 */
using System; 
using System.Diagnostics.CodeAnalysis; 
using Microsoft.PointOfService; 
using jp.co.mivolix.pos.comm; 
using jp.co.mivolix.uposcommon; 
using jp.co.mivolix.upos.msr; 
using jp.co.mivolix.upos.msr.io; 
using jp.co.mivolix.uposcommon.util; 
 
namespace jp.co.mivolix.upos.msr 
{
    public class MS123Service : CommonMSRService 
    {
        /// <summary>
        /// These two values are what GetThreadStopTimeout and GetCharIntervalTimeout return. They
        /// equal the defaults in MSRSettingsStruct.
        /// </summary>
        protected long m_lThreadStopTimeout = 5000; //5000 ms = 5 sec 
        protected short m_sCharIntervalTimeout = 100; //100 ms = 0.1 sec
        public MS123Service ()  
        {
            CommonProperties.DeviceDescription = "MIVOLIX DM-MS123 MSR";
            CommonProperties.DeviceName = "DM-MS123";
            CommonProperties.ServiceObjectDescription = "DM-MS123 MSR Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2006-2017";

            m_objServiceHelper.m_iDevelopmentStart = 2006;
        }

        protected override void InitializeDeviceConfig()
        {
        }

        /// <summary>
        /// The reader is read-only, with no writable tracks. TracksToRead 7 is
        /// MSRDecoderConst.MSR_TR_1_2_3, tracks 1 to 3, and decoding and parsing are both switched
        /// on.
        /// </summary>
        protected override void InitializeDeviceProperties()
        {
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

            //Track数取得
            ((MSRProperties)m_objProperties).SetDataCount(0);
        }   
 
        /// <summary>
        /// Entry i is the start sentinel for track i+1: '%' (0x25), ';' (0x3B) and '+' (0x2B).
        /// Track 4 gets zero, and a track whose start and end sentinels are both zero is one that
        /// AbstractMSRHookDriver.CreateCardDataEvent skips.
        /// </summary>
        protected override char[] GetTransmitStartSentinels()
        {
            return new char[] { (char)0x25, (char)0x3B, (char)0x2b, (char)0x00 };
        }
        
        /// <summary>
        /// Tracks 1 to 3 all end with '?' (0x3F), and the zero for track 4 pairs with its zero
        /// start sentinel.
        /// </summary>
        protected override char[] GetTransmitEndSentinels()
        {
            return new char[] { (char)0x3F, (char)0x3F, (char)0x3F, (char)0x00 };
        }
	
        protected override Int64 GetThreadStopTimeout()
	    {
	        return m_lThreadStopTimeout;
	    }

	    protected override Int16 GetCharIntervalTimeout()
	    {
		    return m_sCharIntervalTimeout;
	    }

        /// <summary>
        /// Hook driver initialized
        /// </summary>
        protected override void InitializeHookDriver()
        {
            try {
                // Any exception, including a cast failure when the created object is not a
                // BaseMSRHookDriver, leaves the hook null and is reported as NoService.
                m_objMSRHook = (BaseMSRHookDriver)CreateInstance(m_strHookDriverName, m_strHookDriverNameAssem);
            } catch(Exception) {
                m_objMSRHook = null;
            }

            if (m_objMSRHook == null) {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            m_objMSRHook.AddCardDataListener(m_objCardDataEvent);
        }
    }
}
