/*
 * Exposes the Msr property and method set by forwarding each call to m_objInnerService and
 * recording it through m_objHelper. Most members follow one sequence: take a call index, log the
 * entry with CallGetProperty, CallSetProperty or CallMethod, call the inner service, log the
 * outcome with ReturnFunction, and on an exception log it with ThrowException and rethrow the same
 * exception object. Getters and value-returning methods pass true plus the value to
 * ReturnFunction, while setters and void methods pass false and null. Open reads the trace
 * settings from configuration and starts the trace before forwarding, and Close ends the trace
 * only after the inner Close succeeds, so tracing spans from Open to a successful Close.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.msr
{
    public abstract partial class CommonMsrTraceService : Msr
    {
        #region 公開プロパティ
        /// <summary>
        /// AutoDisable プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
                // The index is taken outside the try so the catch block can log a failure under
                // the same index as the entry record.
                long lCallIndex = GetCallIndex();
                try
                {
                    // The entry is logged before the inner read, so a read that throws still has a
                    // matching entry for its ThrowException record.
                    m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
                    bool bValue = m_objInnerService.AutoDisable;
                    // true marks a call that has a result; the value read is logged and then
                    // returned unchanged.
                    m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    // Any exception lands here, including one thrown by the helper's own logging;
                    // it is recorded and the same object is rethrown, so the caller sees the
                    // original failure.
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The requested value is logged before the assignment, so a value the inner
                    // service rejects still appears in the trace ahead of the ThrowException
                    // record.
                    m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
                    m_objInnerService.AutoDisable = value;
                    // A setter has no result, so ReturnFunction receives false and null, the same
                    // shape used by the void methods below.
                    m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapIso プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool CapIso
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapIso");
                    // Only the getter is overridden for capability values; the read is forwarded
                    // and logged with no caching, so each access reaches the inner service.
                    bool bValue = m_objInnerService.CapIso;
                    m_objHelper.ReturnFunction(lCallIndex, "CapIso", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapJisOne プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool CapJisOne
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJisOne");
                    // Same read-and-log sequence as CapIso, for CapJisOne.
                    bool bValue = m_objInnerService.CapJisOne;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJisOne", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapJisTwo プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool CapJisTwo
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJisTwo");
                    // Same read-and-log sequence as CapIso, for CapJisTwo.
                    bool bValue = m_objInnerService.CapJisTwo;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJisTwo", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapTransmitSentinels プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool CapTransmitSentinels
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapTransmitSentinels");
                    // The TransmitSentinels setter further down forwards its value without
                    // consulting this capability; any check on that combination is left to the
                    // inner service.
                    bool bValue = m_objInnerService.CapTransmitSentinels;
                    m_objHelper.ReturnFunction(lCallIndex, "CapTransmitSentinels", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// AccountNumber プロパティを取得します。<BR></BR>
        /// </summary>
        public override string AccountNumber
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "AccountNumber");
                    // The string is logged and returned exactly as the inner service gives it,
                    // null included; the wrapper adds no formatting of its own.
                    string strValue = m_objInnerService.AccountNumber;
                    m_objHelper.ReturnFunction(lCallIndex, "AccountNumber", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// DecodeData プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool DecodeData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DecodeData");
                    // Reads the current decode setting; ParseDecodeData below is a separate
                    // property forwarded the same way.
                    bool bValue = m_objInnerService.DecodeData;
                    m_objHelper.ReturnFunction(lCallIndex, "DecodeData", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // No validation happens here; the inner service alone decides whether the new
                    // value is accepted, and its exception is what the caller receives.
                    m_objHelper.CallSetProperty(lCallIndex, "DecodeData", value);
                    m_objInnerService.DecodeData = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DecodeData", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// ErrorReportingType プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override MsrErrorReporting ErrorReportingType
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ErrorReportingType");
                    // The enum value is boxed when handed to ReturnFunction, so the trace sees the
                    // MsrErrorReporting value rather than a string.
                    MsrErrorReporting eValue = m_objInnerService.ErrorReportingType;
                    m_objHelper.ReturnFunction(lCallIndex, "ErrorReportingType", true, eValue);
                    return eValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The enum value is forwarded as given, even one outside the defined members;
                    // rejecting it is up to the inner service.
                    m_objHelper.CallSetProperty(lCallIndex, "ErrorReportingType", value);
                    m_objInnerService.ErrorReportingType = value;
                    m_objHelper.ReturnFunction(lCallIndex, "ErrorReportingType", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// ExpirationDate プロパティを取得します。<BR></BR>
        /// </summary>
        public override string ExpirationDate
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ExpirationDate");
                    // Returned as the inner service's string, with no parsing or reformatting in
                    // this wrapper.
                    string strValue = m_objInnerService.ExpirationDate;
                    m_objHelper.ReturnFunction(lCallIndex, "ExpirationDate", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// FirstName プロパティを取得します。<BR></BR>
        /// </summary>
        public override string FirstName
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FirstName");
                    // Forwarded and logged like the other decoded card fields; a null value passes
                    // straight through.
                    string strValue = m_objInnerService.FirstName;
                    m_objHelper.ReturnFunction(lCallIndex, "FirstName", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// MiddleInitial プロパティを取得します。<BR></BR>
        /// </summary>
        public override string MiddleInitial
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "MiddleInitial");
                    // Same pass-through as FirstName.
                    string strValue = m_objInnerService.MiddleInitial;
                    m_objHelper.ReturnFunction(lCallIndex, "MiddleInitial", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// ParseDecodeData プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool ParseDecodeData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ParseDecodeData");
                    // Getter and setter below mirror DecodeData, with their own property name in
                    // the records.
                    bool bValue = m_objInnerService.ParseDecodeData;
                    m_objHelper.ReturnFunction(lCallIndex, "ParseDecodeData", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "ParseDecodeData", value);
                    // Assigned on the inner service only after the entry record is written.
                    m_objInnerService.ParseDecodeData = value;
                    m_objHelper.ReturnFunction(lCallIndex, "ParseDecodeData", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// ServiceCode プロパティを取得します。<BR></BR>
        /// </summary>
        public override string ServiceCode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceCode");
                    // Same pass-through as the other decoded string fields.
                    string strValue = m_objInnerService.ServiceCode;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceCode", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Suffix プロパティを取得します。<BR></BR>
        /// </summary>
        public override string Suffix
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Suffix");
                    // Same pass-through as the other decoded string fields.
                    string strValue = m_objInnerService.Suffix;
                    m_objHelper.ReturnFunction(lCallIndex, "Suffix", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Surname プロパティを取得します。<BR></BR>
        /// </summary>
        public override string Surname
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Surname");
                    // Same pass-through as the other decoded string fields.
                    string strValue = m_objInnerService.Surname;
                    m_objHelper.ReturnFunction(lCallIndex, "Surname", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Title プロパティを取得します。<BR></BR>
        /// </summary>
        public override string Title
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Title");
                    // Same pass-through as the other decoded string fields.
                    string strValue = m_objInnerService.Title;
                    m_objHelper.ReturnFunction(lCallIndex, "Title", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Track1Data プロパティを取得します。<BR></BR>
        /// </summary>
        public override byte[] Track1Data
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Track1Data");
                    // The array object read from the inner service is both the one handed to
                    // ReturnFunction and the one returned; this getter makes no copy of its own.
                    byte[] arrValue = m_objInnerService.Track1Data;
                    m_objHelper.ReturnFunction(lCallIndex, "Track1Data", true, arrValue);
                    return arrValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Track1DiscretionaryData プロパティを取得します。<BR></BR>
        /// </summary>
        public override byte[] Track1DiscretionaryData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Track1DiscretionaryData");
                    // Same array pass-through as Track1Data.
                    byte[] arrValue = m_objInnerService.Track1DiscretionaryData;
                    m_objHelper.ReturnFunction(lCallIndex, "Track1DiscretionaryData", true, arrValue);
                    return arrValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
		/// Track2Data プロパティを取得します。<BR></BR>
        /// </summary>
        public override byte[] Track2Data
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Track2Data");
                    // Same array pass-through as Track1Data.
                    byte[] arrValue = m_objInnerService.Track2Data;
                    m_objHelper.ReturnFunction(lCallIndex, "Track2Data", true, arrValue);
                    return arrValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
		/// Track2DiscretionaryData プロパティを取得します。<BR></BR>
        /// </summary>
        public override byte[] Track2DiscretionaryData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Track2DiscretionaryData");
                    // Same array pass-through as Track1Data.
                    byte[] arrValue = m_objInnerService.Track2DiscretionaryData;
                    m_objHelper.ReturnFunction(lCallIndex, "Track2DiscretionaryData", true, arrValue);
                    return arrValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Track3Data プロパティを取得します。<BR></BR>
        /// </summary>
        public override byte[] Track3Data
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Track3Data");
                    // Same array pass-through as Track1Data.
                    byte[] arrValue = m_objInnerService.Track3Data;
                    m_objHelper.ReturnFunction(lCallIndex, "Track3Data", true, arrValue);
                    return arrValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Track4Data プロパティを取得します。<BR></BR>
        /// </summary>
        public override byte[] Track4Data
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Track4Data");
                    // Same array pass-through as Track1Data.
                    byte[] arrValue = m_objInnerService.Track4Data;
                    m_objHelper.ReturnFunction(lCallIndex, "Track4Data", true, arrValue);
                    return arrValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// TracksToRead プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override MsrTracks TracksToRead
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "TracksToRead");
                    // The track selection is read and logged as the MsrTracks value itself.
                    MsrTracks objValue = m_objInnerService.TracksToRead;
                    m_objHelper.ReturnFunction(lCallIndex, "TracksToRead", true, objValue);
                    return objValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "TracksToRead", value);
                    // The new selection goes to the inner service unchanged; which combinations
                    // are allowed is decided there.
                    m_objInnerService.TracksToRead = value;
                    m_objHelper.ReturnFunction(lCallIndex, "TracksToRead", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// TransmitSentinels プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool TransmitSentinels
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "TransmitSentinels");
                    // Reads the current sentinel setting from the inner service.
                    bool bValue = m_objInnerService.TransmitSentinels;
                    m_objHelper.ReturnFunction(lCallIndex, "TransmitSentinels", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "TransmitSentinels", value);
                    // Forwarded without checking CapTransmitSentinels here.
                    m_objInnerService.TransmitSentinels = value;
                    m_objHelper.ReturnFunction(lCallIndex, "TransmitSentinels", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// DataCount プロパティを取得します。<BR></BR>
        /// </summary>
        public override int DataCount
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DataCount");
                    // The count is read fresh on each access, so two reads can differ if the inner
                    // service queues or delivers data in between.
                    int lValue = m_objInnerService.DataCount;
                    m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, lValue);
                    return lValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// DataEventEnabled プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool DataEventEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
                    // Reads whether data events are enabled on the inner service; this wrapper
                    // keeps no copy of the flag.
                    bool bValue = m_objInnerService.DataEventEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DataEventEnabled", value);
                    // Any DataEvent the inner service raises afterwards reaches subscribers here
                    // only through the forwarder attached by the DataEvent accessor, and is traced
                    // under a call index of its own.
                    m_objInnerService.DataEventEnabled = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapPowerReporting プロパティを取得します。<BR></BR>
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
                    // The enum is boxed for ReturnFunction, like the other enum-typed getters.
                    PowerReporting eValue = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, eValue);
                    return eValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapStatisticsReporting プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    // Same read-and-log sequence as the other capability getters.
                    bool bValue = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CapUpdateStatistics プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    // Same read-and-log sequence as the other capability getters.
                    bool bValue = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// CheckHealthText プロパティを取得します。<BR></BR>
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    // Returns the inner service's text as is.
                    string strValue = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Claimed プロパティを取得します。<BR></BR>
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    // Claim state lives in the inner service; Claim and Release below change it
                    // only by forwarding.
                    bool bValue = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// DeviceDescription プロパティを取得します。<BR></BR>
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    // Same pass-through string getter.
                    string strValue = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// DeviceEnabled プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    // Enable state lives in the inner service; this wrapper keeps no copy.
                    bool bValue = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
                    // The value is logged before the inner service acts on it, so a failed enable
                    // or disable is traced with the value that was asked for.
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// DeviceName プロパティを取得します。<BR></BR>
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    // Same pass-through string getter.
                    string strValue = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// FreezeEvents プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    // Freeze state lives in the inner service.
                    bool bValue = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, bValue);
                    return bValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
                    // Freezing is handled by the inner service; the event forwarders relay
                    // whatever events it goes on raising.
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// PowerNotify プロパティを取得または設定します。<BR></BR>
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
                    // The enum is boxed for ReturnFunction, like the other enum-typed getters.
                    PowerNotification eValue = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, eValue);
                    return eValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
                    // Forwarded unchanged; the inner service decides whether the notification mode
                    // can change in its current state.
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// PowerState プロパティを取得します。<BR></BR>
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");
                    // Same enum read-and-log sequence.
                    PowerState eValue = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, eValue);
                    return eValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// ServiceObjectDescription プロパティを取得します。<BR></BR>
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    // Describes the inner service, not this wrapper, since the value is read from
                    // m_objInnerService.
                    string strValue = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, strValue);
                    return strValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// ServiceObjectVersion プロパティを取得します。<BR></BR>
        /// </summary>
        public override System.Version ServiceObjectVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    // The Version object is logged and returned by reference, as read from the
                    // inner service.
                    System.Version verValue = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, verValue);
                    return verValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// State プロパティを取得します。<BR></BR>
        /// </summary>
        public override ControlState State
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");
                    // The state comes from the inner service, so it changes with Open, Claim,
                    // Release and Close as they are forwarded.
                    ControlState eValue = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCallIndex, "State", true, eValue);
                    return eValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion


        #region 公開メソッド


        /// <summary>
        /// ClearInput メソッドです。<BR></BR>
        /// </summary>
        public override void ClearInput()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // null stands in the entry record for a call with no arguments.
                m_objHelper.CallMethod(lCallIndex, "ClearInput", null);
                m_objInnerService.ClearInput();
                m_objHelper.ReturnFunction(lCallIndex, "ClearInput", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// ClearInputProperties メソッドです。<BR></BR>
        /// </summary>
        public override void ClearInputProperties()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Same no-argument forwarding as ClearInput.
                m_objHelper.CallMethod(lCallIndex, "ClearInputProperties", null);
                m_objInnerService.ClearInputProperties();
                m_objHelper.ReturnFunction(lCallIndex, "ClearInputProperties", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// UpdateStatistics メソッドです。<BR></BR>
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The category and the value are logged as two separate arguments before the inner
                // update runs.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// UpdateStatistics メソッドです。<BR></BR>
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The cast makes the whole array one logged argument instead of letting it be
                // taken as the object array of a parameter list.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", (object)statistics);
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// UpdateStatistic メソッドです。<BR></BR>
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The name and value are logged as two arguments, then forwarded unchanged.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// RetrieveStatistic メソッドです。<BR></BR>
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The returned string is logged with true and handed back unchanged.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
                String strRet = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, strRet);
                return strRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// RetrieveStatistics メソッドです。<BR></BR>
        /// </summary>
        public override string RetrieveStatistics(String[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Cast to object for the same reason as in UpdateStatistics, so the name array is
                // logged as one argument.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", (object)statistics);
                String strRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRet);
                return strRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// RetrieveStatistics メソッドです。<BR></BR>
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The category overload needs no cast, since an enum value is already a single
                // argument.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
                String strRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRet);
                return strRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// RetrieveStatistics メソッドです。<BR></BR>
        /// </summary>
        public override string RetrieveStatistics()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The no-argument overload logs null as its argument list, like ClearInput.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                String strRet = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRet);
                return strRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// ResetStatistic メソッドです。<BR></BR>
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Single-name reset, forwarded as given.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// ResetStatistics メソッドです。<BR></BR>
        /// </summary>
        public override void ResetStatistics(String[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The array is cast to object so it is logged as one argument.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", (object)statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// ResetStatistics メソッドです。<BR></BR>
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Category overload, forwarded as given.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// ResetStatistics メソッドです。<BR></BR>
        /// </summary>
        public override void ResetStatistics()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // No-argument overload, logged with null like the other no-argument calls.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// Release メソッドです。<BR></BR>
        /// </summary>
        public override void Release()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Release is forwarded like any void method; claim state stays in the inner
                // service.
                m_objHelper.CallMethod(lCallIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// DirectIO メソッドです。<BR></BR>
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // All three arguments go into the entry record; the DirectIOData returned by the
                // inner service is logged with true and then returned.
                m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
                DirectIOData objRet = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, objRet);
                return objRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// Open メソッドです。<BR></BR>
        /// </summary>
        public override void Open()
        {
            /*--------------------------------------*/
            /* トレースに必要な設定値を取得する     */
            /*--------------------------------------*/
            var strLoggingFileName = base.GetConfigurationProperty("mivolix.trace.file");
            // Each configuration value is read through the base class, so a missing entry arrives
            // here as null.
            var strMaxFileSize = base.GetConfigurationProperty("mivolix.trace.max.size");
            var strTracing = base.GetConfigurationProperty("mivolix.tracing");

            // These defaults stand when any of the three settings is missing: tracing off and a
            // size of 0 go to StartTrace.
            int iMaxFileSize = 0;
            bool bTracing = false;
            // All three values must be present before either is parsed; one null is enough to skip
            // parsing and keep tracing off.
            if ((strLoggingFileName != null)
                && (strMaxFileSize != null)
                && (strTracing != null))
            {
                // For example a stored size of "512" becomes 524288; a size outside the Int32
                // range or a non-numeric value makes Parse throw and lands in the catch.
                try
                {
                    //ファイルは、KBで入力されているため。
                    iMaxFileSize = Int32.Parse(strMaxFileSize) * 1024;
                    // Runs after the size is set, so if only this parse fails the computed size is
                    // kept while tracing is switched off.
                    bTracing = Boolean.Parse(strTracing);
                }
                catch
                {
                    // Any parse failure turns tracing off instead of letting Open fail.
                    bTracing = false;
                }
            }


            String strLogicalName = null;
            // The logical name is fetched even when tracing is off, since device information is
            // initialised on every Open.
            strLogicalName = base.GetConfigurationProperty("LogicalName");
            // m_strDeviceCategory comes from the constructor; the three strings are given to the
            // helper before StartTrace.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

            /*--------------------------------------*/
            /* トレース開始                         */
            /*--------------------------------------*/
            m_objHelper.StartTrace(bTracing, strLoggingFileName, iMaxFileSize);

            // Taken after StartTrace, so the trace-mode check inside GetCallIndex sees the state
            // StartTrace left and the Open entry can get a real index.
            long lCallIndex = GetCallIndex();
            try
            {
                // Logged before the inner Open, so a failing Open still has its entry in the trace
                // just started.
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                // The failure is recorded while the trace is still running.
                m_objHelper.ThrowException(lCallIndex, ex);

                // A failed Open ends the trace it started, so Close is not needed to stop it.
                m_objHelper.EndTrace();

                // The same exception object reaches the caller after the trace has ended.
                throw ex;
            }
        }


        /// <summary>
        /// Close メソッドです。<BR></BR>
        /// </summary>
        public override void Close()
        {
            // The index is drawn while tracing is still active, so Close's own records are written
            // before the trace ends.
            long lCallIndex = GetCallIndex();
            try
            {
                // The return record is written before EndTrace, keeping it inside the trace.
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);

                /*--------------------------------------*/
                /* トレース終了                         */
                /*--------------------------------------*/
                m_objHelper.EndTrace();

            }
            catch (Exception ex)
            {
                // EndTrace is skipped on this path, so after a failed Close the trace stays active
                // and later calls are still indexed.
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// Claim メソッドです。<BR></BR>
        /// </summary>
        public override void Claim(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The timeout is logged and forwarded as given; this wrapper does not interpret
                // it.
                m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }


        /// <summary>
        /// CheckHealth メソッドです。<BR></BR>
        /// </summary>
        public override String CheckHealth(HealthCheckLevel level)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The level is logged, and the result text is returned as the inner service
                // produced it.
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
                String strRet = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, strRet);
                return strRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }




        /// <summary>
        /// CapCompareFirmwareVersion プロパティを取得します。<BR></BR>
        /// </summary>
        public override Boolean CapCompareFirmwareVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
                    Boolean blnValue = m_objInnerService.CapCompareFirmwareVersion ;
                    // Unlike the other getters, the value is logged as its ToString text, for
                    // example "True", while the bool itself is returned.
                    string strLog = blnValue.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strLog);
                    return blnValue ;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ファームウェアファイルに記述されたバージョンと、装置のバージョンを比較します。<br />
        /// </summary>
        /// <param name="firmwareFileName">ファームウェアファイル</param>
        /// <returns>比較結果</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult eRet = m_objInnerService.CompareFirmwareVersion( firmwareFileName );
                // The outcome goes through CallEndMethod with the file name and the result, not
                // through ReturnFunction.
                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, eRet);
                return eRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }



        /// <summary>
        /// CapUpdateFirmware プロパティです。<BR></BR>
        /// </summary>
        public override Boolean CapUpdateFirmware
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
                    Boolean blnValue = m_objInnerService.CapUpdateFirmware ;
                    // As in CapCompareFirmwareVersion, the trace receives the text form of the
                    // bool.
                    string strLog = blnValue.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strLog);
                    return blnValue ;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        /// <summary>
        /// UpdateFirmware メソッドです。<BR></BR>
        /// </summary>
        /// <param name="firmwareFileName">ファームウェアファイル</param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
                // Forwarded with the file name as given; any failure reaches the catch and is
                // rethrown.
                m_objInnerService.UpdateFirmware( firmwareFileName );
                // The completion record goes through CallEndMethod with the file name and no
                // result value.
                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

    }
}
