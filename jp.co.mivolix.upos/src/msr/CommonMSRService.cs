/*
 * Runs a magnetic stripe reader service object for the POS shim. Open reads the UPOS device entry
 * and the XML file it names, then creates a hook driver, one decoder per track and a data checker
 * by reflection. Claim opens the hook driver and sets up statistics, and enabling the device
 * starts the driver. For each swipe the driver calls CardDataOccurred, which turns hook and decode
 * status into an error pair and queues either a data event or an error event, storing the raw
 * CardData in m_hMSREventHash under the event ID. At delivery, PreFireEvent or FireErrorEvent
 * finds that entry, parses it again into the MSRProperties card fields and removes it; derived
 * classes supply sentinels, timeouts and device-specific setup through the abstract members.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using System.Text;

using Microsoft.Win32;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;

using jp.co.mivolix.upos.msr;
using jp.co.mivolix.upos.msr.decode;
using jp.co.mivolix.upos.msr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1;

using Opos.PointOfService.BasicShimServiceObjects;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.msr
{
    /// <summary>
    /// Serves the UPOS MSR control through the shim base, acts as the health-check callback (it
    /// passes itself to CommonServiceHelper.CheckHealth) and exposes configuration values through
    /// GetPropertyValue. Application-facing calls mostly take lock(this), while card-event handling
    /// locks m_hMSREventHash, so the two kinds of work serialise on different objects.
    /// </summary>
    public abstract class CommonMSRService :
                MsrShimBasic, CheckHealthCallback, BaseConfigProperties
    {
        #region Class member
        /// <summary>MSR settings</summary>
        protected MSRSettingsStruct m_objMSRSettings;

        /// <summary>HookDriver object</summary>
        protected BaseMSRHookDriver m_objMSRHook;

        /// <summary>DataDecoder object</summary>
        protected BaseMSRDataDecoder[] m_aobjDataDecoder;

        /// <summary>Card data verification class</summary>
        protected BaseCheckMSRData m_objCheckMSRData;

        /// <summary>
        /// Decoder class names for tracks 1 to 4 (index 0 is track 1), read from the MSRDecode
        /// section in InitializeConfig; an empty name leaves that track's decoder slot null in
        /// InitializeDecoder.
        /// </summary>
        protected string[] m_astrDecodeTrackName;

        /// <summary>
        /// Assembly names paired by index with m_astrDecodeTrackName; CreateInstance uses
        /// Type.GetType instead of loading an assembly when one of these is empty or null.
        /// </summary>
        protected string[] m_astrDecodeNameAssem;

        /// <summary>
        /// Class name of the hook driver, read from the MSRHookDriver section and instantiated by
        /// InitializeHookDriver during Open.
        /// </summary>
        protected string m_strHookDriverName = "";

        /// <summary>
        /// Assembly for the hook driver class, following the same empty-name rule in CreateInstance
        /// as the decoder assemblies.
        /// </summary>
        protected string m_strHookDriverNameAssem = "";

        /// <summary>
        /// Class name of the card data checker, created in InitializeDecoder after the per-track
        /// decoders.
        /// </summary>
        protected string m_strCheckerName;

        /// <summary>
        /// Assembly for the checker class, passed to CreateInstance together with m_strCheckerName.
        /// </summary>
        protected string m_strCheckerNameAssem;

        /// <summary>
        /// Track numbers 1 to 4; its length sizes every per-track array and loop in this class, and
        /// its entries are the numbers passed to GetCardStructTrackStatus and
        /// GetCardStructTrackData.
        /// </summary>
        protected int[] m_aiTrackNumber = { 1, 2, 3, 4 };

        /// <summary>
        /// MsrTracks flag for each track, indexed by track number minus one; IsCheckTrack ANDs one
        /// entry with the TracksToRead value to decide whether a track is selected.
        /// </summary>
        protected int[] m_aiTrackToRead = { (int)MsrTracks.Track1, (int)MsrTracks.Track2, (int)MsrTracks.Track3, (int)MsrTracks.Track4 };

        protected string m_strPortName = "";

        /// <summary>XML parse class</summary>
        protected XMLParser m_objXmlParser;

        /// <summary>Supports statistics get</summary>
        protected bool m_bSupportStatistics;

        /// <summary>
        /// Statistics class name from the device's Common block in the XML, handed to
        /// CreateDataStruct when a claim sets up statistics.
        /// </summary>
        protected string m_strStatisticsClassName;

        /// <summary>
        /// Assembly for the statistics class, passed together with m_strStatisticsClassName.
        /// </summary>
        protected string m_strStatisticsAssemblyName;

        /// <summary>The error count in the Claim</summary>
        protected int m_iClaimErrorCount;

        /// <summary>Controlled beyond flag of the Hook driver object</summary>
        protected bool m_bHookDriverOpenFlag;

        /// <summary>MSR event information (Key:Event ID Value:Card data)</summary>
        protected Hashtable m_hMSREventHash;

        /// <summary>
        /// Data events queued but not yet delivered: FireMSRDataEvent increments it, PreFireEvent
        /// decrements it with a floor of 0, and DoClearInput and Claim reset it. FireErrorEvent
        /// re-queues an input error while this is above 0, so the error arrives after the pending
        /// data.
        /// </summary>
        protected int m_iInternalDataCount;

        /// <summary>CCommonServiceHelper object</summary>
        protected CommonServiceHelper m_objServiceHelper;

        /// <summary>Common properties</summary>
        protected CommonProperties m_objProperties;

        /// <summary>UPOS visit</summary>
        protected UPOSEntry m_objEntry;

        /// <summary>
        /// Delegate wrapping CardDataOccurred; InitializeHookDriver registers it with the hook
        /// driver so every swipe reaches this service.
        /// </summary>
        protected CardDataListener m_objCardDataEvent;
        #endregion

        #region Common method that Immediate responds

        /// <summary>
        /// Starts or stops the hook driver and only then records the state in the base class. A
        /// driver failure on enable becomes Failure with extended code 8022 and leaves the base
        /// state unchanged; failures on disable are swallowed, so disabling always marks the device
        /// off. FireMSRDataEvent calls this directly for auto-disable, bypassing the setter's claim
        /// check.
        /// </summary>
        protected virtual void DoDeviceEnabled(bool bEnabled)
        {
            if (bEnabled)
            {
                try
                {
                    m_objMSRHook.EnableDevice();
                }
                catch (MSRIOException e)
                {
                    throw new PosControlException(e.Message, ErrorCode.Failure, 8022, e);
                }
            }
            else
            {
                try
                {
                    m_objMSRHook.DisableDevice();
                }
                catch (MSRIOException)
                {
                }
            }

            // Reached on enable only when EnableDevice returned normally, so DeviceEnabled never
            // reports true for a driver that failed to start.
            base.DeviceEnabled = bEnabled;
        }

        #endregion 

        #region Common method that Event occurs

        /// <summary>
        /// Single backing delegate shared by ServiceErrorEvent and the public ErrorEvent;
        /// FireErrorEvent invokes it directly once an error is ready for the application.
        /// </summary>
        private DeviceErrorEventHandler m_objErrorEventHandler;

        /// <summary>
        /// Protected view of the same handler list, adding and removing under lock(this).
        /// </summary>
        protected event DeviceErrorEventHandler ServiceErrorEvent
        {
            add { lock (this) m_objErrorEventHandler += value; }
            remove { lock (this) m_objErrorEventHandler -= value; }
        }

        /// <summary>
        /// Overrides the base ErrorEvent so application subscribers land on m_objErrorEventHandler;
        /// Open subscribes FireErrorEvent to base.ErrorEvent, which is how queued error events
        /// reach that handler list.
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add { m_objErrorEventHandler += value; }
            remove { m_objErrorEventHandler -= value; }
        }
        #endregion

        #region Public property
        /// <summary>Statistics supported?</summary>
        public override bool CapStatisticsReporting {
            get {
                // Every property getter here starts with CheckOpen, which throws through
                // VerifyState when the service is not open; the value itself comes from the
                // property store in m_objProperties.
                CheckOpen();

                return m_objProperties.GetCapStatisticsReporting();
            }
        }

        /// <summary>Statistics save(change) supported?</summary>
        public override bool CapUpdateStatistics {
            get {
                CheckOpen();

                return m_objProperties.GetCapUpdateStatistics();
            }
        }

        /// <summary>Device ON/OFF configuration</summary>
        public override bool DeviceEnabled {
            get {
                CheckOpen();

                return base.DeviceEnabled;
            }

            set {
                // The setter needs an open, claimed device; setting the value it already has
                // returns early, so the hook driver is never enabled or disabled twice in a row.
                lock (this)
                {
                    CheckOpenClaim();
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }
                    DoDeviceEnabled(value);
                }
            }
        }

        /// <summary>Device Health Configuration Character String</summary>
        public override string CheckHealthText {
            get {
                CheckOpen();

                return m_objProperties.GetCheckHealthText();
            }
        }

        /// <summary>ISO information display</summary>
        public override bool CapIso {
            get {
                CheckOpen();

                // m_objProperties is created as MSRProperties in the constructor, so this cast and
                // the ones in the properties below hold for every instance.
                return ((MSRProperties)m_objProperties).GetCapISO();
            }
        }

        /// <summary>JIS1 information display</summary>
        public override bool CapJisOne {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetCapJISOne();
            }
        }

        /// <summary>JIS2 information display</summary>
        public override bool CapJisTwo {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetCapJISTwo();
            }
        }

        /// <summary>SetTransmitSentinels function supported?</summary>
        public override bool CapTransmitSentinels {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetCapTransmitSentinels();
            }
        }

        /// <summary>Safe tracks of data</summary>
        public override MsrTracks CapWritableTracks {
            get {
                CheckOpen();

                // The stored int is cast straight to MsrTracks, so it carries the same track flags
                // that TracksToRead and TracksToWrite use.
                return (MsrTracks)(((MSRProperties)m_objProperties).GetCapWritableTracks());
            }
        }

        /// <summary>Writing possible byte length</summary>
        public override int EncodingMaxLength {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetEncodingMaxLength();
            }
        }

        /// <summary>PAN data indicates</summary>
        public override string AccountNumber {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetAccountNumber();
            }
        }

        /// <summary>Decoding display of card data</summary>
        public override bool DecodeData {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetDecodeData();
            }

            // Any write is refused with Illegal and extended code 1003; DecodeData only changes as
            // a side effect of setting ParseDecodeData to true.
            set {
                lock (this)
                {
                    CheckOpen();

                    //It is done as a function not supported. 
                    throw new PosControlException(
                        "The setting is not supported.",
                        ErrorCode.Illegal,
                        1003);
                }
            }
        }

        /// <summary>Setting of Error reporting method</summary>
        public override MsrErrorReporting ErrorReportingType {
            get {
                CheckOpen();

                return (MsrErrorReporting)(((MSRProperties)m_objProperties).GetErrorReportingType());
            }

            set {
                int iValue;

                lock (this)
                {
                    CheckOpen();

                    iValue = (int)value;
                    // Only 0 and 1 are stored. GetHookDriverErrorStatus and GetCardErrorStatus
                    // test for 0: with 0 they report the first failing selected track's converted
                    // code, otherwise they report Extended with per-track values packed one byte
                    // per track.
                    if (iValue != 0 &&
                        iValue != 1)
                    {
                        // It is done, as the value is beyond a range.
                        throw new PosControlException(
                            "Parameter is illegal.",
                            ErrorCode.Illegal,
                            1004);
                    }

                    ((MSRProperties)m_objProperties).SetErrorReportingType(iValue);
                }
            }
        }

        /// <summary>Expire day information</summary>
        public override string ExpirationDate {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetExpirationDate();
            }
        }

        /// <summary>Name information</summary>
        public override string FirstName {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetFirstName();
            }
        }

        /// <summary>Indication of initial of middle name</summary>
        public override string MiddleInitial {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetMiddleInitial();
            }
        }

        /// <summary>Setting of decoding method of card data</summary>
        public override bool ParseDecodeData {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetParseDecodeData();
            }

            set {
                lock (this)
                {
                    CheckOpen();

                    ((MSRProperties)m_objProperties).SetParseDecodeData(value);
                    // Turning parsing on also forces DecodeData on, while turning it off leaves
                    // DecodeData as it was. ParseCardData reads this flag on every parse to decide
                    // whether track decoders run.
                    if (value)
                    {
                        ((MSRProperties)m_objProperties).SetDecodeData(true);
                    }
                }
            }
        }

        /// <summary>Power notification</summary>
        public override PowerNotification PowerNotify {
            // The getter skips CheckOpen and returns the base value, which the setter below never
            // changes.
            get {
                return base.PowerNotify;
            }

            // Any value is refused after the open check, so PowerNotify keeps its base value.
            set {
                CheckOpen();

                //It is done as a function not supported. 
                throw new PosControlException(
                    "Function is not supported.",
                    ErrorCode.Illegal,
                    1003);
            }
        }

        /// <summary>Service Code information</summary>
        public override string ServiceCode {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetServiceCode();
            }
        }

        /// <summary>Suffix</summary>
        public override string Suffix {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetSuffix();
            }
        }

        /// <summary>Surname</summary>
        public override string Surname {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetSurname();
            }
        }

        /// <summary>Title information</summary>
        public override string Title {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTitle();
            }
        }

        /// <summary>Track1 raw data</summary>
        public override byte[] Track1Data {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTrack1Data();
            }
        }

        /// <summary>Track1 discretionary data</summary>
        public override byte[] Track1DiscretionaryData {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTrack1DiscretionaryData();
            }
        }

        /// <summary>Track2 raw data</summary>
        public override byte[] Track2Data {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTrack2Data();
            }
        }

        /// <summary>Track2 discretionary data</summary>
        public override byte[] Track2DiscretionaryData {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTrack2DiscretionaryData();
            }
        }

        /// <summary>Track3 raw data</summary>
        public override byte[] Track3Data {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTrack3Data();
            }
        }

        /// <summary>Track4 raw data</summary>
        public override byte[] Track4Data {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTrack4Data();
            }
        }

        /// <summary>Readable Tracks</summary>
        public override MsrTracks TracksToRead {
            get {
                CheckOpen();

                return (MsrTracks)(((MSRProperties)m_objProperties).GetTracksToRead());
            }

            set {
                int iValue;

                lock (this)
                {
                    CheckOpen();

                    iValue = (int)value;
                    // Accepts exactly the fifteen listed unions of the four track flags; None and
                    // anything else get Illegal 1004. For example Track1|Track3 is stored, while 0
                    // is refused.
                    if ((iValue != (int)MsrTracks.Track1) &&
                         (iValue != (int)MsrTracks.Track2) &&
                         (iValue != (int)MsrTracks.Track3) &&
                         (iValue != (int)MsrTracks.Track4) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track2)) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track3)) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track4)) &&
                         (iValue != ((int)MsrTracks.Track2 | (int)MsrTracks.Track3)) &&
                         (iValue != ((int)MsrTracks.Track2 | (int)MsrTracks.Track4)) &&
                         (iValue != ((int)MsrTracks.Track3 | (int)MsrTracks.Track4)) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track2 | (int)MsrTracks.Track3)) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track2 | (int)MsrTracks.Track4)) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track3 | (int)MsrTracks.Track4)) &&
                         (iValue != ((int)MsrTracks.Track2 | (int)MsrTracks.Track3 | (int)MsrTracks.Track4)) &&
                         (iValue != ((int)MsrTracks.Track1 | (int)MsrTracks.Track2 | (int)MsrTracks.Track3 | (int)MsrTracks.Track4)))
                    {
                        // It is done, as the value is beyond a range.
                        throw new PosControlException(
                            "Parameter is illegal.",
                            ErrorCode.Illegal,
                            1004);
                    }

                    ((MSRProperties)m_objProperties).SetTracksToRead(iValue);
                }
            }
        }

        /// <summary>Safe tracks of data</summary>
        public override MsrTracks TracksToWrite {
            get {
                CheckOpen();

                return (MsrTracks)(((MSRProperties)m_objProperties).GetTracksToWrite());
            }

            set {
                int iValue, iWriteTracks;

                lock (this)
                {
                    CheckOpen();

                    iValue = (int)value;
                    // Only whether the device can write at all is checked: when CapWritableTracks
                    // is None every value is refused with 1003, otherwise the value is stored as
                    // given.
                    iWriteTracks = ((MSRProperties)m_objProperties).GetCapWritableTracks();
                    if(iWriteTracks == (int)MsrTracks.None)
                    {
                        // Writing not is possible with it by the model.
                        throw new PosControlException(
                            "Function is not supported.",
                            ErrorCode.Illegal,
                            1003);
                    }

                    ((MSRProperties)m_objProperties).SetTracksToWrite(iValue);
                }
            }
        }

        /// <summary>SetTransmitSentinels behavior</summary>
        public override bool TransmitSentinels {
            get {
                CheckOpen();

                return ((MSRProperties)m_objProperties).GetTransmitSentinels();
            }

            set {
                bool bSupport;

                lock (this)
                {
                    CheckOpen();

                    // Without sentinel support the property can still be set to false; only true
                    // is refused with 1003.
                    bSupport = ((MSRProperties)m_objProperties).GetCapTransmitSentinels();
                    if ((!bSupport))
                    {
                        if (value)
                        {
                            // There is no property to be set.
                            throw new PosControlException(
                                "There is no function.",
                                ErrorCode.Illegal,
                                1003);
                        }
                    }

                    ((MSRProperties)m_objProperties).SetTransmitSentinels(value);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the property store, the card-data listener and the helper once per instance,
        /// using the base CommonProperties; Open later resets the property store instead of
        /// creating a new one.
        /// </summary>
        public CommonMSRService()
        {
            // Object generation of the shared property
            m_objProperties = new MSRProperties(CommonProperties);

            // Event class generation to output Card data
            m_objCardDataEvent = new CardDataListener(CardDataOccurred);

            // Helper object generation
            m_objServiceHelper = new CommonServiceHelper(CommonProperties);
        }

        #endregion

        #region Life and death Method of Service object

        /// <summary>
        /// Open the instance.
        /// </summary>
        public override void Open()
        {
            // Order matters: base open, UPOS entry lookup, property reset, health-check setup,
            // then configuration, properties, decoders and hook driver, since each step uses
            // fields the previous one filled. A PosControlException from those steps tears down
            // everything built so far and closes the base before rethrowing, leaving the service
            // closed.
            lock (this)
            {
                base.Open();

                // A null entry means no device entry for this service; the base open is undone
                // before NoService is thrown.
                m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
                if (m_objEntry == null)
                {
                    base.Close();
                    throw new PosControlException(
                        "was not found.",
                        ErrorCode.NoService);
                }

                // -----------------------------------------------
                // Property generation
                // -----------------------------------------------
                // The property is reset.
                m_objProperties.Reset();

                // Health Check correspondence setting
                m_objServiceHelper.SetSupportCheckHealth(4);

                // Health Check conversation setting.
                m_objServiceHelper.ConfigCheckHealthDialog(
                        "MSR Service",
                        "Swipe Card",
                        false,
                        "");

                // -----------------------------------------------
                // Device information
                // Decoder configuration generation
                // Hook driver configuration generation
                // -----------------------------------------------
                try
                {
                    // Device information initialization
                    InitializeConfig();

                    // Property configuration initialization
                    InitializeProperties();

                    // Decoder configuration generation
                    InitializeDecoder();

                    // Hook driver configuration generation
                    InitializeHookDriver();

                    // The event table is created last, so it exists only after every initialiser
                    // succeeded; PreFireEvent and FireErrorEvent test it for null before using it.
                    m_hMSREventHash = new Hashtable();
                }
                catch (PosControlException e)
                {
                    m_hMSREventHash = null;
                    DeleteDecoder();
                    DeleteHookDriver();
                    base.Close();
                    throw e;
                }

                // Bring down the control given to the Hook driver object flag.
                m_bHookDriverOpenFlag = false;

                // Event registration
                base.ErrorEvent += new DeviceErrorEventHandler(FireErrorEvent);
            }
        }

        /// <summary>
        /// Close the instance.
        /// </summary>
        public override void Close()
        {
            // Releases first when claimed, which disables the device, closes the hook driver and
            // saves statistics. The event table is dropped before the driver and decoders are
            // deleted, so a later PreFireEvent or FireErrorEvent finds a null table and returns.
            lock (this)
            {
                CheckOpen();

                if (Claimed)
                {
                    // Data event delivery is switched off before Release runs its teardown.
                    DataEventEnabled = false;
                    Release();
                }

                m_hMSREventHash = null;

                DeleteHookDriver();

                DeleteDecoder();

                base.Close();

                // Event release 
                base.ErrorEvent -= new DeviceErrorEventHandler(FireErrorEvent);
            }
        }

        /// <summary>
        /// Get a right to cover a device exclusively.
        /// </summary>
        /// <param name="iTimeout">Timeout time (ms)</param>
        public override void Claim(int iTimeout)
        {
            // A timeout of -1 is accepted and any other negative value is Illegal 1004. Claiming
            // again while already claimed returns without touching the hook driver.
            lock (this)
            {
                CheckOpen();

                if (iTimeout != -1 &&
                    iTimeout < 0)
                {
                    // It is done, as the value is beyond a range.
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                if (Claimed)
                {
                    return;
                }

                // The exclusive claim is taken before the hook driver opens; if opening fails it
                // is given back and m_iClaimErrorCount grows by one, to be recorded under counter
                // 1012 by the next claim that succeeds.
                base.Claim(iTimeout);

                // Cassette port connectionHook driver 
                try
                {
                    OpenHookDriver();
                }
                catch (PosControlException e)
                {
                    // The are of acquisition of exclusive is released.
                    base.Release();
                    m_iClaimErrorCount++;
                    throw e;
                }

                // Statistics are set up only after the hook driver opened, so a failed claim never
                // creates a statistics instance.
                InitializeStatistics();

                // Error count information recording
                if (m_iClaimErrorCount != 0)
                {
                    m_objServiceHelper.CountData(
                        1012, m_iClaimErrorCount);

                    m_iClaimErrorCount = 0;
                }

                // A fresh claim starts with no data events counted as pending.
                m_iInternalDataCount = 0;
            }
        }

        /// <summary>
        /// Release a right to cover a device exclusively.
        /// </summary>
        public override void Release()
        {
            lock (this)
            {
                CheckOpen();

                // Releasing without a claim throws Illegal with extended code 0, unlike Claim's
                // repeated case, which returns quietly.
                if (!Claimed)
                {
                    // It is done, as the state before Open is done.
                    throw new PosControlException(
                        "The exclusive access right had not been acquired.",
                        ErrorCode.Illegal,
                        0);
                }

                // Device does OFF.
                this.DeviceEnabled = false;

                // Close
                CloseHookDriver();

                // Queued card data is dropped; a failure in ClearInput is ignored so the base
                // release and the statistics save still run.
                try
                {
                    ClearInput();
                }
                catch (PosControlException) { }

                // The base release comes before DeleteStatistics, so statistics are saved after
                // exclusive access is already given up.
                base.Release();

                // Change of exclusive and the Statistics save.
                DeleteStatistics();
            }
        }

        /// <summary>
        /// Method to Hardware control.
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="data">Data</param>
        /// <param name="obj">Reference object</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // Needs an open, claimed and enabled device; a null object gives Illegal 1004 first,
            // and every other call then fails with Illegal 1003, so no command reaches the device.
            lock (this)
            {
                CheckOpenClaimEnable();

                if (obj == null)
                {
                    // It is done, as the value is beyond a range.
                    throw new PosControlException(
                        "The 3rd parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                // It is done as a function not supported.
                throw new PosControlException(
                    "Function is not supported.",
                    ErrorCode.Illegal,
                    1003);
            }
        }

        /// <summary>
        /// Self-diagnosis of the device.
        /// </summary>
        /// <param name="level">Inspection level</param>
        public override String CheckHealth(HealthCheckLevel level)
        {
            string strResult;

            lock (this)
            {
                CheckOpenClaimEnable();

                try
                {
                    m_objServiceHelper.CheckHealth(
                        (int)level, this, null, null);
                }
                finally
                {
                    // This runs in finally, so for the interactive level the text is copied from
                    // the helper even when the check throws; for other levels the text returned
                    // below is read from the property store without being refreshed here.
                    if (level == HealthCheckLevel.Interactive)
                    {
                        m_objProperties.SetCheckHealthText(
                            m_objServiceHelper.GetCheckHealthText());
                    }
                }

                strResult = m_objProperties.GetCheckHealthText();
            }

            return strResult;
        }

        /// <summary>
        /// Data acquisition of a series of Statistics.
        /// </summary>
        /// <param name="statistics"> Statistics</param>
        protected override void ResetStatistics(String statistics)
        {
            lock (this)
            {
                // Statistics and firmware calls all require open, claimed and enabled before
                // handing the work to CommonServiceHelper.
                CheckOpenClaimEnable();

                m_objServiceHelper.ResetStatistics(statistics);
            }
        }

        /// <summary>
        /// Statistics
        /// </summary>
        /// <param name="statistics"> Statistics</param>
        protected override void RetrieveStatistics(ref String statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // The string passed in is sent to the helper and replaced by the helper's result.
                statistics = m_objServiceHelper.RetrieveStatistics(statistics);
            }
        }

        /// <summary>
        /// Data preservation(change) of a series of Statistics
        /// </summary>
        /// <param name="statistics"> Statistics</param>
        protected override void UpdateStatistics(String statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }

        /// <summary>
        /// Download Firmware into the device.
        /// </summary>
        /// <param name="strFirmwareFilePath"> Firmware file name</param>
        public override void UpdateFirmware(String strFirmwareFilePath)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// Comparison of Firmware revision.
        /// </summary>
        /// <param name="strFirmwareFilePath"> Revision comparison file name</param>
        /// <param name="result"> result</param>
        protected override void CompareFirmwareVersion(String strFirmwareFilePath,
                                               ref int result)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // The helper's comparison result is cast to int for the shim's ref parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// Data deletion
        /// </summary>
        protected override void ClearInputImpl()
        {
            // Routes the base clear through the virtual DoClearInput so derived services can
            // extend it.
            DoClearInput();
        }

        /// <summary>
        /// Empties the table of undelivered card data and zeroes the pending count under the
        /// table's own lock, the same lock event firing and delivery take, so no delivery sees a
        /// half-cleared state.
        /// </summary>
        protected virtual void DoClearInput()
        {
            lock (m_hMSREventHash)
            {
                if (m_hMSREventHash != null)
                {
                    m_hMSREventHash.Clear();
                }
                m_iInternalDataCount = 0;
            }
        }

        /// <summary>
        /// Returns the card data properties to the cleared status.
        /// </summary>
        public override void ClearInputProperties()
        {
            // Requires open and claimed; blanks the track buffers and every parsed text field so
            // nothing from the last swipe remains visible.
            CheckOpenClaim();

            ((MSRProperties)m_objProperties).ResetTracks();
            ((MSRProperties)m_objProperties).SetAccountNumber("");
            ((MSRProperties)m_objProperties).SetExpirationDate("");
            ((MSRProperties)m_objProperties).SetFirstName("");
            ((MSRProperties)m_objProperties).SetMiddleInitial("");
            ((MSRProperties)m_objProperties).SetServiceCode("");
            ((MSRProperties)m_objProperties).SetSuffix("");
            ((MSRProperties)m_objProperties).SetSurname("");
            ((MSRProperties)m_objProperties).SetTitle("");
        }

        #endregion

        #region Event processing

        /// <summary>
        /// Called by the hook driver for each swipe. It is ignored while disabled or in the Error
        /// state, and in health-check mode the data only feeds the health dialog. Otherwise hook
        /// status is converted first; only when it shows no error is the card parsed and verified,
        /// and the verification pair then replaces the hook pair.
        /// </summary>
        public virtual void CardDataOccurred(CardDataEvent objEvent)
        {
            if (!base.DeviceEnabled)
            {
                return;
            }

            // It got out of here without anything, if State is ControlState.Error.
            if (State == ControlState.Error)
            {
                return;
            }

            int iDeviceStatus = objEvent.GetDeviceStatus();
            int[] iTrackStatus = objEvent.GetTrackStatus();
            String[] sTrackData =  objEvent.GetData();

            if (m_objServiceHelper.IsHealthMode())
            {
                // ----------------------------------------
                // Health Check mode
                // ----------------------------------------
                CheckHealthProc(iDeviceStatus, iTrackStatus, sTrackData);
                return;
            }

            CardData objCardData = new CardData(sTrackData, iTrackStatus, iDeviceStatus);

            int[] aiDeviceError = new int[2];
            aiDeviceError[0] = 0;
            aiDeviceError[1] = 0;

            // Transformation of Hook driver error value.
            aiDeviceError = GetHookDriverErrorStatus(objCardData);

            MSRCardStruct objCardStruct = new MSRCardStruct();
            // When the hook pair already holds an error, decoding is skipped and that pair decides
            // the error event.
            if (aiDeviceError[0] == 0)
            {
                // Parsing runs under the event table's lock because ParseCardData shares the
                // decoders and checker with PreFireEvent and FireErrorEvent, which parse under the
                // same lock.
                lock (m_hMSREventHash)
                {
                    objCardStruct = ParseCardData(objCardData);
                }

                aiDeviceError = GetCardErrorStatus(objCardStruct);
            }

            // The duplicate check runs after parsing, so a swipe rejected here has still been
            // counted by GetHookDriverErrorStatus.
            if (IsDobbleQueue(objCardData))
            {
                // Go back because it is repeated.
                return;
            }

            // Example: device status 0 and every selected track decoding cleanly gives {0,0} and a
            // data event; hook status 2 on track 1, with track 1 selected and reporting type 0,
            // gives {Extended, 202} and an error event carrying that card data.
            if ((iDeviceStatus == 0) &&
                 (aiDeviceError[0] == 0))
            {
                // Card data event occurrence.
                FireMSRDataEvent(objCardData);
            }
            else
            {
                // Error event occurrence.
                FireMSRErrorEvent(aiDeviceError[0], aiDeviceError[1], objCardData);
            }
        }

        /// <summary>
        /// Treats any entry still waiting in the event table as a conflict: the table is cleared, a
        /// Failure error event is queued for the new card and the caller skips its own event. Error
        /// events also leave an entry, so a pending error blocks the next swipe the same way and at
        /// most one entry is pending.
        /// </summary>
        protected virtual Boolean IsDobbleQueue(CardData objCardData)
        {
            Boolean bResult = false;

            if (m_hMSREventHash.Count >= 1)
            {
                ClearInput();

                FireMSRErrorEvent((int)ErrorCode.Failure, 0, objCardData);
                bResult = true;
            }

            return bResult;
        }

        #endregion

        #region Device information

        /// <summary>
        /// Fills m_objMSRSettings and the class-name fields from two sources: the UPOS entry
        /// (configuration path, sentinels, timeouts, keyboard type) and the XML file it names
        /// (statistics, driver, decoder and checker classes, version). A required value that is
        /// missing or unreadable becomes NoService, which makes Open fail.
        /// </summary>
        protected virtual void InitializeConfig()
        {
            m_objMSRSettings = new MSRSettingsStruct();

            //Read the XML
            BaseXMLDeviceInfo objDeviceInfo = null;

            String configPath = "";

            try
            {
                // ConfigurationFile names the XML file; any exception while reading the entry
                // becomes NoService.
                configPath = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception nex)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0, nex);
            }

            // An empty path is handled the same way as a missing one.
            if (configPath.Length == 0)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0);
            }
            
            // SupportStatistics is optional; when it cannot be read the field keeps its current
            // value, false on the first Open.
            try
            {
                m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");
            }
            catch (Exception)
            {
            }

            try
            {
                // The static ExecuteParser call on the file comes before an instance is created
                // and asked for this device's tree and info; an XMLParserException from any of the
                // three becomes NoService.
                XMLParser.ExecuteParser(configPath);
                m_objXmlParser = new XMLParser();

                // Load the tree of the device.
                m_objXmlParser.LoadDeviceTree(CommonProperties.DeviceName);

                objDeviceInfo = m_objXmlParser.GetDeviceInfo(CommonProperties.DeviceName);
            }
            catch (XMLParserException e)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0, e);
            }

            // Specification of the Statistics library specified by XML
            try
            {
                // The statistics names come from this device's own info block, whereas the driver,
                // decoder and checker names below are read from the parser's top-level sections.
                m_strStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
                m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");
            }
            catch (XMLParserException e)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0, e);
            }

            // Both arrays get one slot per track; the XML lookups below then fill all four slots.
            m_astrDecodeTrackName = new String[m_aiTrackNumber.Length];
            m_astrDecodeNameAssem = new String[m_aiTrackNumber.Length];
            Array.Clear(
                    m_astrDecodeTrackName, 0, m_astrDecodeTrackName.Length);
            Array.Clear(
                    m_astrDecodeNameAssem, 0, m_astrDecodeNameAssem.Length);

            // Specification of the library specified by the XML in the Hook driver, the Decoder and the Verify.
            try
            {
                // Any exception type in these lookups becomes NoService, not only parser
                // exceptions.
                m_strHookDriverName = m_objXmlParser.GetValue("MSRHookDriver", "MSRHookDriver");
                m_strHookDriverNameAssem = m_objXmlParser.GetValue("MSRHookDriver", "MSRHookDriverAssem");

                m_astrDecodeTrackName[0] = m_objXmlParser.GetValue("MSRDecode", "Track1Decode");
                m_astrDecodeNameAssem[0] = m_objXmlParser.GetValue("MSRDecode", "Track1DecodeAssem");
                m_astrDecodeTrackName[1] = m_objXmlParser.GetValue("MSRDecode", "Track2Decode");
                m_astrDecodeNameAssem[1] = m_objXmlParser.GetValue("MSRDecode", "Track2DecodeAssem");
                m_astrDecodeTrackName[2] = m_objXmlParser.GetValue("MSRDecode", "Track3Decode");
                m_astrDecodeNameAssem[2] = m_objXmlParser.GetValue("MSRDecode", "Track3DecodeAssem");
                m_astrDecodeTrackName[3] = m_objXmlParser.GetValue("MSRDecode", "Track4Decode");
                m_astrDecodeNameAssem[3] = m_objXmlParser.GetValue("MSRDecode", "Track4DecodeAssem");
                m_strCheckerName = m_objXmlParser.GetValue("MSRDecode", "Checker");
                m_strCheckerNameAssem = m_objXmlParser.GetValue("MSRDecode", "CheckerAssem");
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0, e);
            }

            // Parameter acquisition
            // The start sentinel and the end sentinel
            // Wait for time each character.
            char cSChar = '\0';
            long lTimeout = 0;
            int iKeyType = 0;
            try
            {
                // All nine sentinel and footer characters are required; one unreadable entry fails
                // the whole configuration.
                cSChar = m_objEntry.GetCharValue("Track1StartSentinel");
                m_objMSRSettings.SetStartSentinel1(cSChar);
                cSChar = m_objEntry.GetCharValue("Track2StartSentinel");
                m_objMSRSettings.SetStartSentinel2(cSChar);
                cSChar = m_objEntry.GetCharValue("Track3StartSentinel");
                m_objMSRSettings.SetStartSentinel3(cSChar);
                cSChar = m_objEntry.GetCharValue("Track4StartSentinel");
                m_objMSRSettings.SetStartSentinel4(cSChar);
                cSChar = m_objEntry.GetCharValue("Track1EndSentinel");
                m_objMSRSettings.SetEndSentinel1(cSChar);
                cSChar = m_objEntry.GetCharValue("Track2EndSentinel");
                m_objMSRSettings.SetEndSentinel2(cSChar);
                cSChar = m_objEntry.GetCharValue("Track3EndSentinel");
                m_objMSRSettings.SetEndSentinel3(cSChar);
                cSChar = m_objEntry.GetCharValue("Track4EndSentinel");
                m_objMSRSettings.SetEndSentinel4(cSChar);
                cSChar = m_objEntry.GetCharValue("GeneralFooter");
                m_objMSRSettings.SetGeneralFooter(cSChar);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0, e);
            }

            try
            {
                // The stop timeout is optional at this point; when absent the derived
                // GetThreadStopTimeout default is stored, and the same fallback is used for
                // CharIntervalTimeout below.
                lTimeout = m_objEntry.GetLongValue("HookThreadStopTimeout");
                m_objMSRSettings.SetThreadStopTimeout(lTimeout);
            }
            catch (Exception)
            {
                m_objMSRSettings.SetThreadStopTimeout(GetThreadStopTimeout());
            }

            short sCharTimeout = 0;

            try
            {
                sCharTimeout = m_objEntry.GetShortValue("CharIntervalTimeout");
                m_objMSRSettings.SetCharIntervalTimeout(sCharTimeout);
            }
            catch (Exception)
            {
                m_objMSRSettings.SetCharIntervalTimeout(GetCharIntervalTimeout());
            }
            
            try 
            {
                // KeyboardType is required and selects the branch below.
                iKeyType = m_objEntry.GetIntValue("KeyboardType");
                m_objMSRSettings.SetKeyboardType(iKeyType);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.",
                                ErrorCode.NoService, 0, e);
            }

            // Keyboard type judgment process.
            switch (iKeyType)
            {
                // Supported keyboard types.
                case 101:
                // Values 101 and 106 share this branch; any other keyboard type fails Open with
                // NoService before InitializeDeviceConfig runs.
                case 106:
                    try
                    {
                        lTimeout = m_objEntry.GetLongValue("HookThreadStopTimeout");
                        m_objMSRSettings.SetThreadStopTimeout(lTimeout);
                    }
                    catch (Exception)
                    {
                        lTimeout = GetThreadStopTimeout();
                        m_objMSRSettings.SetThreadStopTimeout(lTimeout);
                    }

                    // Allowed range for supported keyboards is 100 to 10000. When the entry is
                    // missing, the device-specific default is the value checked here.
                    if (lTimeout < 100L ||
                        lTimeout > 10000L)
                    {
                        // Example: a stored 50 or 20000 fails Open here, while 100 and 10000
                        // themselves pass.
                        throw new PosControlException("The information is not described in XML.",
                                        ErrorCode.NoService, 0);
                    }

                    // In this branch CharIntervalTimeout becomes mandatory: a missing entry now
                    // fails even though a default was stored by the optional read above.
                    try
                    {
                        sCharTimeout = m_objEntry.GetShortValue("CharIntervalTimeout");
                        m_objMSRSettings.SetCharIntervalTimeout(sCharTimeout);
                    }
                    catch (Exception e)
                    {
                        throw new PosControlException("The information is not described in XML.",
                                        ErrorCode.NoService, 0, e);
                    }

                    // Service object version from the XML device information.
                    String strServiceObjectVersion
                        = objDeviceInfo.GetValue("MSRVersion", "ServiceObjectVersion");
                    // The version string is split by position: one character for major, the next
                    // three for minor, the rest for build. For example "2015003" gives major 2,
                    // minor 15, build 3, since Int32.Parse drops leading zeros. A string under
                    // five characters or with non-digits throws from Substring or Int32.Parse.
                    CommonProperties.ServiceObjectVersion
                        = new Version(Int32.Parse(strServiceObjectVersion.Substring(0, 1)),
                                      Int32.Parse(strServiceObjectVersion.Substring(1, 3)),
                                      Int32.Parse(strServiceObjectVersion.Substring(4)));

                    // Service object description from the device description and the updated year.
                    String objectDeviceDesc
                        = m_objEntry.GetStringValue("DeviceDesc"); 
                    String objectUpdatedYear
                        = objDeviceInfo.GetValue("MSRVersion", "UpdatedYear");
                    // The description joins the entry's DeviceDesc and the XML UpdatedYear through
                    // the helper; the derived InitializeDeviceConfig runs after all shared
                    // settings are stored, so it can read or replace them.
                    CommonProperties.ServiceObjectDescription
                        = m_objServiceHelper.CreateDeviceDescription(
                            objectDeviceDesc,
                            objectUpdatedYear);

                    // Acquisition of the device specific configuration
                    InitializeDeviceConfig();
                    break;
                default:
                    throw new PosControlException("The information is not described in XML.",
                                    ErrorCode.NoService, 0);
            }
        }

        /// <summary>
        /// Configuration of the property for internal use
        /// It returns the device information to the status that was read in from XML.
        /// </summary>
        protected virtual void InitializeProperties()
        {
            // Initializing of the CommonProperties object
            m_objProperties.Reset();

            // It prepares for Statistics only if it supports Statistics.
            m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
            // Both statistics capabilities follow SupportStatistics; InitializeDeviceProperties
            // runs afterwards, so a derived class can still change them.
            m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);

            InitializeDeviceProperties();
        }

        /// <summary>
        /// Statistics
        /// </summary>
        protected virtual void InitializeStatistics()
        {
            // All statistics work is skipped only when both capabilities and m_bSupportStatistics
            // are false; InitializeProperties copies the flag into both capabilities, so this
            // follows SupportStatistics unless a derived class changed them.
            if (!m_objProperties.GetCapStatisticsReporting() &&
                !m_objProperties.GetCapUpdateStatistics() &&
                !m_bSupportStatistics)
            {
                return;
            }

            // Port type of the device.
            int iPortType = 0;

            try
            {
                // PortType is optional and falls back to 4 when it cannot be read.
                iPortType = m_objEntry.GetIntValue("PortType");
            }
            catch (Exception)
            {
                iPortType = 4;
            }

            // Information setting to create Statistics.
            m_objServiceHelper.SetCapability(
                m_objProperties.GetCapStatisticsReporting(),
                m_objProperties.GetCapUpdateStatistics());
            // The class and assembly names come from the XML Common block; the port type and
            // device name are passed on with two empty strings.
            m_objServiceHelper.CreateDataStruct(
                m_strStatisticsClassName,
                m_strStatisticsAssemblyName,
                "",
                "",
                iPortType, CommonProperties.DeviceName);

            // Statistics instance creation.
            m_objServiceHelper.CreateStatisticsInstance(null);

            // Control confirmation error count record.
            m_objServiceHelper.CountData(
                1012,
                m_iClaimErrorCount);

            // The claim error count is written and zeroed here. When statistics are skipped, the
            // early return leaves the count for Claim's own check after this call.
            m_iClaimErrorCount = 0;
        }

        /// <summary>
        /// Deletion of statistical information
        /// </summary>
        protected virtual void DeleteStatistics()
        {
            // Uses the same guard as InitializeStatistics, so it only saves and deletes what a
            // claim could have set up; the save runs before the instance is deleted.
            if (!m_objProperties.GetCapStatisticsReporting() &&
                !m_objProperties.GetCapUpdateStatistics() &&
                !m_bSupportStatistics)
            {
                return;
            }

            // Statistics are saved
            m_objServiceHelper.SaveStatisticsData(true);

            // Statistics instance deletion
            m_objServiceHelper.DeleteStatisticsInstance();
        }

        #endregion

        #region Hook driver control
        /// <summary>
        /// Generation of the Hook driver class
        /// </summary>
        protected virtual void InitializeHookDriver()
        {
            // Creation of Hook driver
            m_objMSRHook = (BaseMSRHookDriver)CreateInstance(m_strHookDriverName, m_strHookDriverNameAssem);
            // A null instance is reported as NoService. The listener is registered right away, so
            // the driver can reach CardDataOccurred as soon as it is opened.
            if (m_objMSRHook == null)
            {
                throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService, 0);
            }

            // Card data event registration
            m_objMSRHook.AddCardDataListener(m_objCardDataEvent);
        }

        /// <summary>
        /// The Hook driver class is eliminated.
        /// </summary>
        protected virtual void DeleteHookDriver()
        {
            // Closes the driver if still open, unregisters the listener and drops the reference;
            // it does nothing when no driver was created, which Open's failure path relies on.
            if (m_objMSRHook != null)
            {
                CloseHookDriver();

                m_objMSRHook.RemoveCardDataListener();
                m_objMSRHook = null;
            }
        }

        /// <summary>
        /// Opening of the Hook driver.
        /// </summary>
        protected virtual void OpenHookDriver()
        {
            // Builds an MSRIOControlInfo from settings and properties, hands it to the driver and
            // opens it. m_bHookDriverOpenFlag makes repeated calls return early until
            // CloseHookDriver clears it.
            if (m_objMSRHook == null)
            {
                throw new PosControlException("The information is not described in XML.",
                ErrorCode.NoService, 0);
            }

            // Nothing to do if it is already opened.
            if (m_bHookDriverOpenFlag)
            {
                return;
            }

            // Generation of an argument with Hook driver opening.
            MSRIOControlInfo objMSRInfo = new MSRIOControlInfo();
            // The sentinel arrays are indexed from 0 while GetStartSentinel and GetEndSentinel
            // take track numbers from 1, hence i + 1 in the loop.
            char[] acSentinel1  = new char[m_aiTrackNumber.Length];
            char[] acSentinel2  = new char[m_aiTrackNumber.Length];

            int i;
            int iMax;

            for (i = 0, iMax = m_aiTrackNumber.Length; i < iMax; i++)
            {
                acSentinel1[i] = m_objMSRSettings.GetStartSentinel(i + 1);
                acSentinel2[i] = m_objMSRSettings.GetEndSentinel(i + 1);
            }

            try
            {
                objMSRInfo.SetCapJIS2(((MSRProperties)m_objProperties).GetCapJISTwo());
                objMSRInfo.SetCharIntervalTimeout(m_objMSRSettings.GetCharIntervalTimeout());
                objMSRInfo.SetGeneralFooter(m_objMSRSettings.GetGeneralFooter());
                // Keyboard type 106 is passed to the driver as 32 and every other type as 0;
                // InitializeConfig only lets 101 and 106 through, so 101 becomes 0.
                if (106 ==
                    m_objMSRSettings.GetKeyboardType())
                {
                    objMSRInfo.SetKeyboardType(32);
                }
                else
                {
                    objMSRInfo.SetKeyboardType(0);
                }
                objMSRInfo.SetSentinels(acSentinel1, acSentinel2);
                objMSRInfo.SetTreeadStopTimeout(m_objMSRSettings.GetThreadStopTimeout());
                objMSRInfo.SetUseShift(m_objMSRSettings.GetUseShift());
            }
            catch (MSRIOException)
            {
                // Wrong XML file information.
                throw new PosControlException("The information is not described in XML.",
                ErrorCode.NoService, 0);
            }

            // Hook driver parameter settingss
            try
            {
                // A parameter set the driver rejects is reported as Failure with extended code
                // 8021.
                m_objMSRHook.SetMSRIOControlInfo(objMSRInfo);
            }
            catch (MSRIOException e)
            {
                // Wrong parameter exception.
                throw new PosControlException(e.Message,
                                ErrorCode.Failure,
                                8021,
                                e);
            }

            // Hook driver open
            try
            {
                m_objMSRHook.OpenDevice();
            }
            catch (MSRIOException e)
            {
                // A driver extended code of -3 becomes Illegal 8021 and anything else Failure
                // 8022; in both cases the open flag stays false, so a later claim tries again.
                if (e.GetErrorCodeExtended() == -3)
                {
                    // Exception of use person error.
                    throw new PosControlException(e.Message,
                                    ErrorCode.Illegal,
                                    8021,
                                    e);
                }
                else
                {
                    // Other exceptions
                    throw new PosControlException(e.Message,
                                    ErrorCode.Failure,
                                    8022,
                                    e);
                }
            }

            m_bHookDriverOpenFlag = true;
        }

        /// <summary>
        /// Close of the Hook driver.
        /// </summary>
        protected virtual void CloseHookDriver()
        {
            // Acts only when the open flag is set; driver close errors are swallowed and the flag
            // is cleared regardless, so afterwards the driver always counts as closed.
            if (!m_bHookDriverOpenFlag)
            {
                // It returns, as Hook driver is not opened.
                return;
            }

            if (m_objMSRHook != null)
            {
                try
                {
                    m_objMSRHook.CloseDevice();
                }
                catch (MSRIOException) { }
            }

            m_bHookDriverOpenFlag = false;
        }
        #endregion

        #region Decoder control

        /// <summary>
        /// Generation of the Decoder class.
        /// </summary>
        protected void InitializeDecoder()
        {
            // One decoder slot per track, left null when its class name is empty; ParseCardData
            // skips decoding for null slots. Any creation failure, including a failed cast,
            // becomes NoService.
            m_aobjDataDecoder = new BaseMSRDataDecoder[m_aiTrackNumber.Length];
            Array.Clear(
                m_aobjDataDecoder, 0, m_aobjDataDecoder.Length);

            // Decoder object generation.
            int i;
            int iMax;
            for (i = 0, iMax = m_aiTrackNumber.Length; i < iMax; i++)
            {
                if (m_astrDecodeTrackName[i].Length != 0)
                {
                    try
                    {
                        m_aobjDataDecoder[i] = (BaseMSRDataDecoder)CreateInstance(
                                                        m_astrDecodeTrackName[i],
                                                        m_astrDecodeNameAssem[i]);
                    }
                    catch (Exception e)
                    {
                        // It is done, as the creation of an instance was not possible.
                        throw new PosControlException(
                                    "Could not create an instance.",
                                    ErrorCode.NoService,
                                    0,
                                    e);
                    }
                }
            }

            // Verify Data class (after Generation of each track Decoder)
            try
            {
                // The checker is created after the decoders and, unlike them, without a test for
                // an empty class name.
                m_objCheckMSRData = (BaseCheckMSRData)CreateInstance(
                                                    m_strCheckerName,
                                                    m_strCheckerNameAssem);
            }
            catch (Exception e)
            {
                // It is done, as the creation of an instance was not possible.
                throw new PosControlException(
                            "Could not create an instance.",
                            ErrorCode.NoService,
                            0,
                            e);
            }
        }

        /// <summary>
        /// Deletion of the Decoder class.
        /// </summary>
        protected virtual void DeleteDecoder()
        {
            // Only drops the references; the decoders and checker get no cleanup call.
            m_aobjDataDecoder = null;
            m_objCheckMSRData = null;
        }

        #endregion

        #region Internal method

        ///<summary>
        ///  Health Check process.
        ///</summary>
        ///<param name="iDeviceStatus">Content of event</param>
        ///<param name="aiTrackStatus">Content of event</param>
        ///<param name="astrTrackData">Content of event</param>  
        protected virtual void CheckHealthProc(int iDeviceStatus,
                                      int[] aiTrackStatus,
                                      String[] astrTrackData)
        {
            // In health-check mode only the overall device status is converted. On success the
            // dialog text shows all track strings joined without a separator and counter 8001
            // grows; on failure the message carries the converted code and counter 8002 grows.
            String strMessage = "";
            String strTextField = "";

            int[] aiEResult = null;

            // Transformation of Hook driver error value.
            aiEResult = ConvertHookDriverError(iDeviceStatus);

            if (aiEResult[0] != 0)
            {
                // Example: device status 2 converts to {Extended, 202}, so the message ends with
                // the numeric ErrorCode value of Extended.
                strMessage = "MSR Data Error: Status=" + aiEResult[0];
                strTextField = "MSR Data Error";
            }
            else
            {
                // A null track string adds nothing, since string concatenation treats null as
                // empty.
                for(int i = 0 ; i < astrTrackData.Length ; i++)
                {
                    strTextField += astrTrackData[i];
                }
            }

            // Preparation of message display
            BaseCheckHealth objHealthDlg = m_objServiceHelper.GetHealthDialog();
            objHealthDlg.SetMessage(strMessage);
            objHealthDlg.SetTextField(strTextField);

            if (aiEResult[0] != 0)
            {
                // Count data accumulation
                m_objServiceHelper.CountData(
                                   8002, 1);

                // The converted pair becomes a PosControlException for the dialog, with element 0
                // as the ErrorCode and element 1 as the extended code.
                objHealthDlg.SetError(
                        new PosControlException(strMessage,
                                    (ErrorCode)(aiEResult[0]),
                                    aiEResult[1],
                                    null));
            }
            else
            {
                // Count data accumulation
                m_objServiceHelper.CountData(
                    8001, 1);
                objHealthDlg.SetComplete();
            }
        }

        /// <summary>
        /// Generation of an instance.
        /// </summary>
        /// <param name="strCreateClassName">Name of the class should generate</param>
        /// <param name="strCreateAssemName">File name of Assembly to include the class to generate</param>
        protected virtual object CreateInstance(String strCreateClassName,
                String strCreateAssemName)
        {
            // With an assembly name, Activator.CreateInstance is tried by assembly name and, if
            // that throws, CreateInstanceFrom retries with the name as a file path, letting its
            // exceptions propagate. Without one, Type.GetType finds the class and its public
            // parameterless constructor is invoked; any failure there, including an unknown type,
            // becomes NoService.
            Object objNewObject = null;

            if (strCreateAssemName != null && !strCreateAssemName.Equals(""))
            {
                ObjectHandle handle = null;
                try {
                    handle = Activator.CreateInstance(
                      strCreateAssemName,
                      strCreateClassName);
                } catch {
                    handle = Activator.CreateInstanceFrom(
                      strCreateAssemName,
                      strCreateClassName);
                }
                // Activator returns an ObjectHandle, so the object is unwrapped before it is
                // returned.
                objNewObject = handle.Unwrap();
            }
            else
            {
                try
                {
                    Type oType = Type.GetType(strCreateClassName);
                    ConstructorInfo conInfo
                        = oType.GetConstructor(Type.EmptyTypes);
                    objNewObject = conInfo.Invoke(null);
                }
                catch (Exception)
                {
                    // It is done, as the creation of an instance was not possible.
                    throw new PosControlException(
                                "Could not create an instance.",
                                ErrorCode.NoService);
                }
            }

            return objNewObject;
        }

        /// <summary>
        /// Checks whether a track is selected to be read.
        /// </summary>
        /// <param name="iTrackNumber">Track number</param>
        /// <param name="iTracksToRead">TracksToRead setting value</param>
        protected virtual Boolean IsCheckTrack(int iTrackNumber, int iTracksToRead)
        {
            // Track numbers outside 1 to 4 are never selected. Example: track 3 with TracksToRead
            // = Track1|Track3 ANDs the Track3 flag with the mask and returns true; track 2 with
            // the same mask returns false.
            if (iTrackNumber < 1 || iTrackNumber > m_aiTrackNumber.Length)
            {
                return false;
            }

            int iTrackNumberToRead = m_aiTrackToRead[iTrackNumber - 1];

            return !((iTracksToRead & iTrackNumberToRead) == 0);
        }

        /// <summary>
        /// Subroutine that writes in MSR
        /// </summary>
        /// <param name="data">Track byte array data for 4 (Write data)</param>
        /// <param name="timeout">Time-out value One</param>
        protected override void WriteTracks(byte[][] data, int timeout)
        {
            // Checks run in this order: open, claimed and enabled; timeout -1 or non-negative
            // (else Illegal 1004); a device with writable tracks and a non-zero EncodingMaxLength;
            // and TracksToWrite other than None (both else Illegal 1003).
            CheckOpenClaimEnable();

            if (timeout != -1 &&
                timeout < 0)
            {
                // It is done, as the value is beyond a range.
                throw new PosControlException(
                    "The 5th parameter is illegal.",
                    ErrorCode.Illegal,
                    1004);
            }

            // Not to support it with it to be able to write in the device.
            if (CapWritableTracks == MsrTracks.None ||
                EncodingMaxLength == 0)
            {
                throw new PosControlException(
                    "Function is not supported.",
                    ErrorCode.Illegal,
                    1003);
            }

            // There is no setting of TracksToWrite
            if (this.TracksToWrite == MsrTracks.None)
            {
                // It is done as a function not supported. 
                throw new PosControlException(
                        "Function is not supported.",
                        ErrorCode.Illegal,
                        1003);
            }
        }

        /// <summary>
        /// Card properties are not supported by the device.
        /// </summary>
        protected override void RetrieveCardProperty(string name, ref string Value)
        {
            // Card-property queries are refused with Illegal 1003 before any state check.
            throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
        }

        /// <summary>
        /// Device authentication is not supported by the device.
        /// </summary>
        protected override void RetrieveDeviceAuthenticationData(ref byte[] challenge)
        {
            // Authentication data requests are refused with Illegal 1003 before any state check.
            throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
        }

        /// <summary>
        /// Event firing
        /// </summary>
        /// <param name="objCardData">Card data</param>
        protected virtual void FireMSRDataEvent(CardData objCardData)
        {
            // Counts the event under 8001, queues it, then stores the card data under the new
            // event ID and raises the pending count, all inside the lock that PreFireEvent takes
            // before its lookup.
            lock (m_hMSREventHash)
            {
                // Card data are edited with a class.
                int iResult = 0;
                // The data event starts with status 0; PreFireEvent replaces it with the packed
                // track lengths at delivery.
                DataEventArgs objEvent = new MSRDataEventArgs(iResult);

                m_objServiceHelper.CountData(
                                8001, 1);

                // The event is entered in queue.
                QueueEvent(objEvent);

                // The gotten card data from the key value (event ID) of the event are kept and associated.
                object objEventID = objEvent.EventId;
                m_hMSREventHash.Add(objEventID, objCardData);

                m_iInternalDataCount++;
            }

            // With AutoDisable set, the device is turned off right after queueing, through
            // DoDeviceEnabled, so no claim check runs; a disable failure is ignored.
            if (m_objProperties.GetAutoDisable())
            {
                try
                {
                    DoDeviceEnabled(false);

                }
                catch (PosControlException) { }
            }

        }

        /// <summary>
        /// Error event occurrence
        /// </summary>
        /// <param name="iErrorCode">Setting value 1 of ErrorCode attribute of occurrence of *DeviceErrorEvent event</param>
        /// <param name="iErrorCodeExtends">Setting value 2 of ErrorCode attribute of the occurrence *DeviceErrorEvent event</param>
        /// <param name="objCardData">Card data</param>
        protected virtual void FireMSRErrorEvent(int iErrorCode,
                            int iErrorCodeExtends,
                            CardData objCardData)
        {
            // Always queues an Input error with a Clear response, counts it under 8002 and stores
            // the card data under the event ID so FireErrorEvent can fill the card properties at
            // delivery. The pending data count is left unchanged.
            lock (m_hMSREventHash)
            {
                // Event begins.
                DeviceErrorEventArgs objEvent = null;
                objEvent = new DeviceErrorEventArgs((ErrorCode)iErrorCode,
                                iErrorCodeExtends,
                                ErrorLocus.Input,
                                ErrorResponse.Clear);

                m_objServiceHelper.CountData(
                        8002, 1);

                // The event is entered in queue.
                QueueEvent(objEvent);

                // The gotten card data from the key value (event ID) of the event are kept and associated.
                object objEventID = objEvent.EventId;
                m_hMSREventHash.Add(objEventID, objCardData);
            }
        }

        /// <summary>
        /// Calculation of Hook driver error ID.
        /// </summary>
        /// <param name="objCardData">Card data</param>
        protected virtual int[] GetHookDriverErrorStatus(CardData objCardData)
        {
            // Works in two passes: first, counters are raised for each of the four tracks whether
            // selected or not; second, only selected tracks with a non-zero hook status become
            // error codes.
            int iDeviceStatus = objCardData.GetDeviceStatus();
            int[] aiTrackStatus = objCardData.GetTrackStatus();

            // Count information record
            if (aiTrackStatus[0] == 1)
            {
                m_objServiceHelper.CountData(
                    8006, 1);
            }
            else if (aiTrackStatus[0] == 3 ||
                        aiTrackStatus[0] == 4)
            {
                m_objServiceHelper.CountData(
                   8007, 1);
            }
            if (aiTrackStatus[1] == 1)
            {
                m_objServiceHelper.CountData(
                    8008, 1);
            }
            else if (aiTrackStatus[1] == 3 ||
                    aiTrackStatus[1] == 4)
            {
                m_objServiceHelper.CountData(
                    8009, 1);
            }
            if (aiTrackStatus[2] == 1)
            {
                m_objServiceHelper.CountData(
                    8010, 1);
            }
            else if (aiTrackStatus[2] == 3 ||
                    aiTrackStatus[2] == 4)
            {
                m_objServiceHelper.CountData(
                    8011, 1);
            }
            if (aiTrackStatus[3] == 1)
            {
                m_objServiceHelper.CountData(
                    8012, 1);
            }
            else if (aiTrackStatus[3] == 3 ||
                    aiTrackStatus[3] == 4)
            {
                m_objServiceHelper.CountData(
                    8013, 1);
            }

            String[] astrTrackData = objCardData.GetData();

            // Reporting type and track selection are read on each call, so changes apply from the
            // next swipe.
            int iErrorReportingType
                    = ((MSRProperties)m_objProperties).GetErrorReportingType();

            int iTracksToRead
                    = ((MSRProperties)m_objProperties).GetTracksToRead();

            int[] aiResult = new int[2];
            int iErrorCode = 0;
            int iErrorCodeExtended = 0;

            // The loop runs over the length of the status array rather than the fixed track count.
            int iTrackNumber = aiTrackStatus.Length;

            for (int i = 0; i < iTrackNumber; i++)
            {
                if (IsCheckTrack(i + 1, iTracksToRead)
                            && aiTrackStatus[i] != 0)
                {
                    aiResult = ConvertHookDriverError(aiTrackStatus[i]);
                    // With reporting type 0 the first failing selected track wins. Otherwise the
                    // code is Extended and track i+1's value is added shifted by 8*i; for example
                    // status 1 on track 1 and 3 on track 2 gives 201 + (203 << 8) = 52169. A value
                    // of 128 or more in track 4's byte sets the sign bit, making the result
                    // negative.
                    if (iErrorReportingType == 0)
                    {
                        iErrorCode = aiResult[0];
                        iErrorCodeExtended = aiResult[1];
                        break;
                    }
                    else
                    {
                        iErrorCode = (int)ErrorCode.Extended;
                        iErrorCodeExtended += (aiResult[1] << (i * 8));
                    }
                }
            }

            int[] aiErrorStatus = new int[2];
            aiErrorStatus[0] = iErrorCode;
            aiErrorStatus[1] = iErrorCodeExtended;

            return aiErrorStatus;
        }

        /// <summary>
        /// Calculation of verification result.
        /// </summary>
        /// <param name="objCardStruct">Card data</param>
        protected virtual int[] GetCardErrorStatus(MSRCardStruct objCardStruct)
        {
            // Turns the checker's result into an error pair. With card status 1000 the per-track
            // decode statuses of selected tracks decide; with any other status, reporting type 0
            // converts the card status itself, while type 1 only looks at selected tracks with a
            // non-zero status.
            int iErrorReportingType
                    = ((MSRProperties)m_objProperties).GetErrorReportingType();

            int iTracksToRead
                    = ((MSRProperties)m_objProperties).GetTracksToRead();

            int[] aiResult = new int[2];                            //[ErrorCode, ErrorCodeExtended*]
            int iErrorCode = 0;                                     //[ErrorCode]
            int iErrorCodeExtended = 0;                             //[ErrorCodeExtended*]
            int iCardStatus = objCardStruct.GetCardStatus();        //[CardStatus]
            int iTrackStatus = 0;                                   //[Track1Status, Track2Status, Track3Status, Track4Status]
            int iTrackNumber = m_aiTrackNumber.Length;              //[Number of tracks]

            // Checks the track status
            if(iCardStatus == 1000)
            {
                for (int i = 0; i < iTrackNumber; i++)
                {
                    if (IsCheckTrack(i + 1, iTracksToRead))
                    {
                        iTrackStatus = GetCardStructTrackStatus(objCardStruct, m_aiTrackNumber[i]);
                        if (iTrackStatus != 0)
                        {
                            // In the per-track form every failing track adds 111 in its own byte,
                            // not its converted decoder code; for example failures on tracks 1 and
                            // 2 give 111 + (111 << 8) = 28527.
                            aiResult = ConvertDecoderError(iTrackStatus);
                            if (iErrorReportingType == 0)
                            {
                               aiResult = ConvertDecoderError(iTrackStatus);
                               iErrorCode = aiResult[0];
                               iErrorCodeExtended = aiResult[1];
                               break;
                            }
                            else
                            {
                               iErrorCode = (int)(ErrorCode.Extended);
                               iErrorCodeExtended += (111 << (i * 8));
                            }
                        }
                    }
                }
            }
            else
            {
                iCardStatus = objCardStruct.GetCardStatus();
                if (iErrorReportingType == 0)
                {
                    // Card status 0 yields {0,0}, so with reporting type 0 a clean verification
                    // leaves the swipe eligible for a data event.
                    aiResult = ConvertDecoderVerifyError(iCardStatus);
                    iErrorCode = aiResult[0];
                    iErrorCodeExtended = aiResult[1];
                }
                else
                {
                    // With reporting type 1 the card status itself is not converted: if every
                    // selected track status is 0 the result is {0,0} whatever the card status was.
                    iErrorCode = 0;
                    iErrorCodeExtended = 0;
                    // Setting in Track status
                    for (int i = 0; i < m_aiTrackNumber.Length; i++)
                    {
                        if (IsCheckTrack(i + 1, iTracksToRead))
                        {
                            iTrackStatus = GetCardStructTrackStatus(objCardStruct, m_aiTrackNumber[i]);
                            if (iTrackStatus != 0)
                            {
                                iErrorCode = (int)(ErrorCode.Extended);
                                iErrorCodeExtended += (111 << (i * 8));
                            }
                        }
                    }
                }
            }

            int[] aiErrorStatus = new int[2];
            aiErrorStatus[0] = iErrorCode;
            aiErrorStatus[1] = iErrorCodeExtended;

            return aiErrorStatus;
        }

        /// <summary>
        /// Generation of MSRCardStruct.
        /// </summary>
        /// <param name="objCardData">Card data</param>
        protected virtual MSRCardStruct ParseCardData(CardData objCardData)
        {
            // Decodes each selected, cleanly read track when ParseDecodeData is on and a decoder
            // exists, otherwise builds a plain struct for it, then gives all four to the shared
            // checker, verifies and returns the checker's result. The checker is cleared at the
            // end so the next call starts empty; null input returns an empty struct.
            int i;
            MSRCardStruct objResult = new MSRCardStruct();

            // Is not stored card data event?
            if (objCardData == null)
            {
                return objResult;
            }

            int iDeviceStatus
                = objCardData.GetDeviceStatus();
            int[] aiTrackStatus
                = objCardData.GetTrackStatus();
            String[] astrTrackData
                = objCardData.GetData();

            // Decode results of each track
            MSRDecodeStruct[] aMSRDecodeStructs
                = new MSRDecodeStruct[m_aiTrackNumber.Length];

            // Buffering of the verification data.
            for (i = 0; i < aMSRDecodeStructs.Length; i++)
            {
                // Every slot gets a default struct first; the loop below replaces each one.
                aMSRDecodeStructs[i]
                    = new MSRDecodeStruct();
            }

            bool bParseFlag = false;

            // Decoding
            int iErrorReportingType
                    = ((MSRProperties)m_objProperties).GetErrorReportingType();

            int iTracksToRead
                    = ((MSRProperties)m_objProperties).GetTracksToRead();

            bool bParseDecodeData
                    = ((MSRProperties)m_objProperties).GetParseDecodeData();

            int iTrackNumber = m_aiTrackNumber.Length;

            //Is a specific track read?
            for (i = 0; i < iTrackNumber; i++)
            {
                bParseFlag = false;

                if(IsCheckTrack(i + 1, iTracksToRead)
                    && iDeviceStatus == 0
                    && aiTrackStatus[i] == 0)
                {
                    //Whether Decode
                    if (bParseDecodeData && m_aobjDataDecoder[i] != null)
                    {
                        // A decoder exception still counts as decoded, so the decoder's struct is
                        // used; only IllegalParameterException falls back to the plain struct.
                        try
                        {
                            // The Decode process is done only when the data can be read.
                            bParseFlag = true;
                            m_aobjDataDecoder[i].DecodeData(astrTrackData[i]);
                        }
                        catch (MSRDecoderException) {
                        }
                        catch (IllegalParameterException)
                        {
                            bParseFlag = false;
                        }
                    }
                }

                // Adds Track data from the decoding result.
                if (bParseFlag)
                {
                    aMSRDecodeStructs[i]
                        = m_aobjDataDecoder[i].GetMSRDecodeStruct();
                }
                else
                {
                    // The plain struct always carries the track number, a status of 0 only when
                    // the hook reported 0, and raw bytes only for selected tracks; a non-zero hook
                    // status keeps the struct's default status.
                    aMSRDecodeStructs[i]
                        = new MSRDecodeStruct();
                    aMSRDecodeStructs[i].SetTrackNumber(i + 1);
                    if (aiTrackStatus[i] == 0)
                    {
                        aMSRDecodeStructs[i].SetTrackStatus(0);
                        // Is Track read?
                        if (IsCheckTrack(i + 1, iTracksToRead))
                        {
                            // Raw bytes use Encoding.Default, the system's default code page, so
                            // the byte values follow the machine's settings.
                            aMSRDecodeStructs[i]
                                .SetTrackData(Encoding.Default.GetBytes(astrTrackData[i]));
                        }
                    }
                }
            }

            // Verify on Track data.
            try
            {
                // Sentinels come from the derived class and the flag from TransmitSentinels; a
                // rejected parameter is ignored and verification still goes ahead.
                m_objCheckMSRData.SetStartSentinels(GetTransmitStartSentinels());
                m_objCheckMSRData.SetEndSentinels(GetTransmitEndSentinels());
                m_objCheckMSRData.SetCapTransmitSentinels(
                    ((MSRProperties)m_objProperties).GetTransmitSentinels());
            }
            catch (IllegalParameterException) { }

            // Track data set.
            for (i = 0, iTrackNumber = m_aiTrackNumber.Length; i < iTrackNumber; i++)
            {
                try
                {
                    // All four track structs are added, selected or not; one rejected struct does
                    // not stop the rest.
                    m_objCheckMSRData.AddTrackData(aMSRDecodeStructs[i]);
                }
                catch (IllegalParameterException) { }
            }

            // Execution verification process.
            try
            {
                // A verification exception is ignored and the checker's card struct is still read
                // below.
                m_objCheckMSRData.CheckData();
            }
            catch (MSRDecoderException)
            {
            }

            // Acquisition of the verification result class.
            objResult = m_objCheckMSRData.GetMSRCardStruct();

            m_objCheckMSRData.ClearDatas();

            return objResult;
        }

        /// <summary>
        /// Transformation of Hook driver error value.
        /// </summary>
        ///<param name="iMSRIOConstValue">Hook error value</param><returns>Error value(Array of 2 value)[ErrorCode , ErrorCodeExtended*]</returns>
        protected virtual int[] ConvertHookDriverError(int iMSRIOConstValue)
        {
            // Hook statuses 1 to 4 map to Extended with 201 to 204 in the same order and 0 to
            // {0,0}; any other status becomes Extended 111, the same fallback the decoder
            // conversions use.
            int[] aiResult = new int[2];

            switch (iMSRIOConstValue)
            {
                case 0:
                    aiResult[0] = 0;
                    aiResult[1] = 0;
                    break;
                case 2:
                    aiResult[0] = (int)(ErrorCode.Extended);
                    aiResult[1] = 202;
                    break;
                case 4:
                    aiResult[0] = (int)(ErrorCode.Extended);
                    aiResult[1] = 204;
                    break;
                case 3:
                    aiResult[0] = (int)(ErrorCode.Extended);
                    aiResult[1] = 203;
                    break;
                case 1:
                    aiResult[0] = (int)(ErrorCode.Extended);
                    aiResult[1] = 201;
                    break;
                default:
                    aiResult[0] = (int)(ErrorCode.Extended);
                    aiResult[1] = 111;
                    break;
            }

            return aiResult;
        }

        /// <summary>
        /// Conversion of a Decoder error code.
        /// </summary>
        ///<param name="iMSRDecodeConstValue">Hook error value</param>
        ///<returns>Error value(Array of 2 value)[ErrorCode, ErrorCodeExtended*]</returns>
        protected virtual int[] ConvertDecoderError(int iMSRDecodeConstValue)
        {
                // Decoder statuses come in pairs sharing an extended code: 100/101 give 8001,
                // 102/103 give 8002, 104/105 give 8003, 106/107 give 8004; 108, 109 and 1000 map
                // singly to 8005, 8006 and 8007. All of these are Illegal, and unlisted statuses
                // become Extended 111.
                int[] aiResult = new int[2];
                switch (iMSRDecodeConstValue)
                {
                    case 0:
                        aiResult[0] = 0;
                        aiResult[1] = 0;
                        break;
                    case 100:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8001;
                        break;
                    case 101:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8001;
                        break;
                    case 105:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8003;
                        break;
                    case 104:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8003;
                        break;
                    case 102:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8002;
                        break;
                    case 103:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8002;
                        break;
                    case 108:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8005;
                        break;
                    case 107:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8004;
                        break;
                    case 106:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8004;
                        break;
                    case 109:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8006;
                        break;
                    case 1000:
                        aiResult[0] = (int)(ErrorCode.Illegal);
                        aiResult[1] = 8007;
                        break;
                    default:
                        aiResult[0] = (int)(ErrorCode.Extended);
                        aiResult[1] = 111;
                        break;
                }

            return aiResult;
        }

        /// <summary>
        /// Converts a verification result.
        /// </summary>
        ///<param name="iCardStatus">Verification result value</param>
        ///<returns>Error value(Array of 2 value)[ErrorCode, ErrorCodeExtended*]</returns>
        protected virtual int[] ConvertDecoderVerifyError(int iCardStatus)
        {
            // Card statuses 1001, 1002 and 1003 map to Illegal with 8011, 8013 and 8012
            // respectively; 0 gives {0,0} and anything else, including 1000, becomes Extended 111.
            int[] aiResult = new int[2];

            switch (iCardStatus)
            {
                case 0:
                    aiResult[0] = 0;
                    aiResult[1] = 0;
                    break;

                case 1001:
                    aiResult[0] = (int)(ErrorCode.Illegal);
                    aiResult[1] = 8011;
                    break;

                case 1002:
                    aiResult[0] = (int)(ErrorCode.Illegal);
                    aiResult[1] = 8013;
                    break;

                case 1003:
                    aiResult[0] = (int)(ErrorCode.Illegal);
                    aiResult[1] = 8012;
                    break;

                default:
                    aiResult[0] = (int)(ErrorCode.Extended);
                    aiResult[1] = 111;
                    break;
            }

            return aiResult;
        }

        /// <summary>
        /// Acquisition of various information of MSRCardStruct
        /// </summary>
        ///<param name="objMSRCardStruct">MSRCardStruct class</param>
        ///<param name="iTrackNumber">Track number</param>
        protected virtual int GetCardStructTrackStatus(MSRCardStruct objMSRCardStruct,
                                                        int iTrackNumber)
        {
            // Track numbers other than 1 to 4 return 0, which the callers read as no error.
            int iResult = 0;

            switch (iTrackNumber)
            {
                case 1:
                    iResult = objMSRCardStruct.GetTrack1Status();
                    break;
                case 2:
                    iResult = objMSRCardStruct.GetTrack2Status();
                    break;
                case 3:
                    iResult = objMSRCardStruct.GetTrack3Status();
                    break;
                case 4:
                    iResult = objMSRCardStruct.GetTrack4Status();
                    break;
            }

            return iResult;
        }

        /// <summary>
        /// Acquisition of various information of MSRCardStruct
        /// </summary>
        ///<param name="objMSRCardStruct">MSRCardStruct class</param>
        ///<param name="iTrackNumber">Track number</param>
        protected virtual byte[] GetCardStructTrackData(MSRCardStruct objMSRCardStruct,
                                                        int iTrackNumber)
        {
            // Track numbers other than 1 to 4 give an empty array.
            byte[] bResult = new byte[0];

            switch (iTrackNumber)
            {
                case 1:
                    bResult = objMSRCardStruct.GetTrack1Data();
                    break;
                case 2:
                    bResult = objMSRCardStruct.GetTrack2Data();
                    break;
                case 3:
                    bResult = objMSRCardStruct.GetTrack3Data();
                    break;
                case 4:
                    bResult = objMSRCardStruct.GetTrack4Data();
                    break;
            }

            return bResult;
        }

        /// <summary>
        /// Acquisition of various information of MSRCardStruct
        /// </summary>
        ///<param name="objMSRCardStruct">MSRCardStruct class</param>
        protected virtual int GetCardStructTrackDataLength(MSRCardStruct objMSRCardStruct)
        {
            // Packs the four track data lengths one byte each, track 1 lowest. Example: lengths
            // 76, 37, 0, 0 give 76 + (37 << 8) = 9548. A length of 256 or more spills into the
            // next track's byte, and a track 4 length of 128 or more makes the result negative.
            int iResult = 0;
            int iPosition = 0;

            for(int i = 0 , iMax = m_aiTrackNumber.Length ; i < iMax ; i ++)
            {
                iResult += (GetCardStructTrackData(
                            objMSRCardStruct, m_aiTrackNumber[i]).Length << iPosition);
                iPosition += 8;
            }

            return iResult;
        }
        #endregion

        #region Helper method

        /// <summary>
        /// Called before a data event is delivered; sets the card data
        /// of the event to the properties.
        /// </summary>
        protected override void PreFireEvent(DataEventArgs e)
        {
            // Runs as each data event is delivered; after Close the table is null and the method
            // returns before base.PreFireEvent is called.
            if (m_hMSREventHash == null)
            {
                return;
            }

            CardData m_objCardData = null;
            MSRCardStruct objCardData = new MSRCardStruct();
            lock (m_hMSREventHash)
            {
                // Event ID get from event data.
                object objEventID = e.EventId;

                // Hashtable to hold checked card data is get in Event ID in search
                m_objCardData = (CardData)(m_hMSREventHash[objEventID]);

                // The stored data is parsed again with the settings current at delivery, so
                // changing TracksToRead or ParseDecodeData between swipe and delivery changes what
                // the application sees; the entry is removed once published.
                if (m_objCardData != null)
                {
                    // Verification data is given from card data.
                    objCardData = ParseCardData(m_objCardData);
                    ((MSRProperties)m_objProperties).SetCardStruct(objCardData);

                    // Card data acquire and delete to it because it notifies it to an event successfully.
                    m_hMSREventHash.Remove(objEventID);
                }

                // The pending count drops even when no entry was found, but never below 0.
                m_iInternalDataCount--;

                if (m_iInternalDataCount < 0)
                {
                    m_iInternalDataCount = 0;
                }
            }

            int holdDataLength = 0;

            if (m_objCardData != null)
            {
                holdDataLength = GetCardStructTrackDataLength(objCardData);
            }
            ((MSRDataEventArgs)e).SetMSRDataEventStatus(holdDataLength);

            // The event status is the packed track lengths from the parsed struct, or 0 when no
            // card data was found.
            base.PreFireEvent(e);
        }

        /// <summary>
        /// Firing the ErrorEvent.
        /// </summary>
        /// <param name="owner">Event sender</param>
        /// <param name="e">Event receiving parameter</param>
        protected virtual void FireErrorEvent(object owner, DeviceErrorEventArgs e)
        {
            // Handles every error event the base raises. For Input errors the stored card data is
            // parsed into the card properties; while data events are pending the error is counted
            // again under 8002 and re-queued so it arrives after them, otherwise it goes to the
            // application's handlers. Then the entry is removed and ClearInput may run.
            if (m_hMSREventHash == null)
            {
                return;
            }

            // Card data save of this time.
            CardData m_objCardData = null;

            MSRCardStruct objMSRCardStruct = new MSRCardStruct();

            bool bParseFlag = false;

            lock (m_hMSREventHash)
            {
                // Event ID get from event data.
                object objEventID = e.EventId;

                // Hashtable to hold checked card data is get in Event ID in search
                m_objCardData = (CardData)(m_hMSREventHash[objEventID]);

                if (m_objCardData != null)
                {
                    // Verification data is given from card data.
                    objMSRCardStruct = ParseCardData(m_objCardData);
                    bParseFlag = true;
                }

                // When the error having the possibility of destroying the card data occurred,
                // the information of the card data is left also in the error attribute. 
                if (e.ErrorLocus == ErrorLocus.Input)
                {
                    if (bParseFlag)
                    {
                        ((MSRProperties)m_objProperties).SetCardStruct(objMSRCardStruct);
                    }

                    // A re-queued event returns before its entry is removed and before ClearInput,
                    // so the card data is still there when this handler sees the event again.
                    if (m_iInternalDataCount > 0)
                    {
                        // Count information record
                        m_objServiceHelper.CountData(
                                8002, 1);
                        // Queue the event again while data events are still pending.
                        QueueEvent(e);
                        return;
                    }
                    else
                    {
                        if (m_objErrorEventHandler != null)
                        {
                            m_objErrorEventHandler(owner, e);
                        }
                    }

                }

                // The entry is removed only when card data was found, whatever the error locus.
                if (bParseFlag)
                {
                    m_hMSREventHash.Remove(objEventID);
                }
            }

            // Clear the input buffer.
            if (e.ErrorLocus == ErrorLocus.Input ||
                e.ErrorResponse == ErrorResponse.Clear)
            {
                // Every error queued by FireMSRErrorEvent has ErrorLocus.Input, so delivering one
                // empties the table and resets the pending count.
                ClearInput();
            }
        }

        /// <summary>
        /// Is the Open processing state confirmed?
        /// </summary>
        protected virtual void CheckOpen()
        {
            // VerifyState's two flags add the claim and the enabled requirement: CheckOpen passes
            // neither, CheckOpenClaim the first, CheckOpenClaimEnable both.
            VerifyState(false, false);
        }
   
        /// <summary>
        /// Is the Claim/Open processing state confirmed?
        /// </summary>
        protected virtual void CheckOpenClaim()
        {
            VerifyState(true, false);
        }

        /// <summary>
        /// Were Claim/Open and DeviceEnabled confirmed?
        /// </summary>
        protected virtual void CheckOpenClaimEnable()
        {
            VerifyState(true, true);
        }

        /// <summary>
        /// Property acquisition
        /// </summary>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            // Two names are answered from the class's ServiceObjectAttribute: deviceCategory gives
            // its Type and jposVersion joins major and minor with a dot, so 1 and 14 give "1.14".
            // Every other name goes to GetConfigurationProperty.
            string strGetValue = "";

            switch (strPropertyName)
            {
                case "deviceCategory":
                    strGetValue = GetServiceObjectAttribute().Type.ToString();
                    break;
                case "jposVersion":
                    int majorVer
                       = (GetServiceObjectAttribute()).UposVersionMajor;
                    strGetValue = majorVer.ToString();
                    strGetValue += "."; strGetValue
                       += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;
                default:
                    strGetValue = GetConfigurationProperty(strPropertyName);
                    break;
            }

            return strGetValue;
        }

        /// <summary>
        /// From the class, get the attribute
        /// </summary>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // Reads attributes including inherited ones (the true argument) and returns the first
            // ServiceObjectAttribute found, or null when there is none.
            Type type = this.GetType();

            object[] objAttribute = type.GetCustomAttributes(true);

            ServiceObjectAttribute objServiceObjectAttribute = null;

            foreach (object objObj in objAttribute)
            {
                if (objObj is ServiceObjectAttribute)
                {
                    objServiceObjectAttribute = (ServiceObjectAttribute)objObj;
                    break;
                }
            }

            return objServiceObjectAttribute;
        }

        #endregion 

        #region Abstract class

        /// <summary>
        /// Start sentinels that ParseCardData hands to the checker on every parse.
        /// </summary>
        protected abstract char[] GetTransmitStartSentinels();

        /// <summary>
        /// End sentinels that ParseCardData hands to the checker on every parse.
        /// </summary>
        protected abstract char[] GetTransmitEndSentinels();

        /// <summary>
        /// Default used when HookThreadStopTimeout cannot be read; for keyboard types 101 and 106
        /// it must lie within 100 to 10000 or Open fails.
        /// </summary>
        protected abstract long GetThreadStopTimeout();

        /// <summary>
        /// Default used only by the optional CharIntervalTimeout read; the keyboard branch in
        /// InitializeConfig then requires the entry itself.
        /// </summary>
        protected abstract short GetCharIntervalTimeout();

        /// <summary>
        /// Called last in InitializeConfig, and only for keyboard types 101 and 106.
        /// </summary>
        protected abstract void InitializeDeviceConfig();

        /// <summary>
        /// Called last in InitializeProperties, after the property reset and the statistics
        /// capabilities are set.
        /// </summary>
        protected abstract void InitializeDeviceProperties();

        #endregion

        #region Internal method ( 1.12.5 corresponding to abstract class going up)

        /// <summary>
        ///  Inside device state check(There is no particular thing according to model so it is a method of the null).
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {
        }

        /// <summary>
        /// External device state check(There is no particular thing according to model so it is a method of the null).
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
        }

        /// <summary>
        /// There is no particular thing according to model so it is a method of the null To Guidance display during Device state check.
        /// </summary>
        public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
        }
        #endregion
    }
}
