/*
 * Wraps another CheckScanner service object and forwards its properties, methods and events to it,
 * writing a trace record around each step through a CommonTraceServiceHelper. Each member takes a
 * call index, logs the call and its arguments, runs the inner member, and logs the result. On an
 * exception it logs the exception and throws it again to the caller. Open reads the trace settings
 * from the device configuration and starts the trace before the inner Open runs; Close and a
 * failed Open end it. Call indexes come from one static counter shared by all instances and are 0
 * whenever the helper is not in trace mode.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_12_0002;
using System.Drawing;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.check
{
    /// <summary>
    /// Class to convert a parameter of a function or a return value of a function 
    /// into a string to be output as a trace log 
    /// </summary>
    public abstract class CommonCheckScannerTraceService : CheckScanner
    {
        #region Trace Common

        /// <summary>
        /// Inner service object given to constructor
        /// </summary>
        protected CheckScanner m_objInnerService;

        /// <summary>
        /// Object for tracing the parameter of a function or a return value of a function 
        /// into the string to be output as the trace log 
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Device type
        /// </summary>
        protected string m_strDeviceCategory;

        /// <summary>
        /// Device name
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// Counter for generating call index
        /// </summary>
        protected static long g_lCallIndex;

        /// <summary>
        /// Object to exclude counter from generating call index
        /// </summary>
        protected static object g_objCountLock = new object();

        /// <summary>
        /// Default constructor
        /// </summary>
        public CommonCheckScannerTraceService()
            : base()
        {
            // Each instance gets its own helper, so the device information and trace settings
            // given to it in Open belong to this instance alone. The call counter used with it is
            // shared by all instances.
            m_objHelper = new CommonTraceServiceHelper();
            
            // The category is fixed here and handed to InitializeDeviceInformation in Open,
            // together with m_strDeviceName and the logical name read from the configuration.
            m_strDeviceCategory = "CheckScanner";
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CommonCheckScannerTraceService()
        {
            // Runs on the finalizer thread and only drops the two references. It doesn't call
            // Close or EndTrace, so a trace that is still open is not ended from here.
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Method to generate call index
        /// </summary>
        /// <returns>Incremented call index count</returns>
        protected long GetCallIndex()
        {
            // Stays 0 when tracing is off, so untraced calls use up no counter values. With
            // tracing on and no other instance calling in between, three calls get 1, 2 and 3.
            // With tracing off, each call gets 0, and the next traced call carries on from the
            // last number handed out.
            long lCount = 0;

            // The helper's trace mode is checked on every call, so numbering starts or stops as
            // soon as that mode changes, without resetting the counter.
            if (m_objHelper.IsTraceMode())
            {
                lCount = GetCallIndexCount();
            }

            return lCount;
        }

        /// <summary>
        /// Method to generate call index
        /// </summary>
        /// <returns>Incremented call index count</returns>
        protected static long GetCallIndexCount()
        {
            // The counter is static and shared by every instance of every type derived from this
            // class. The increment and the read of the new value therefore happen under one lock;
            // without it, two threads could get the same number. Example: if the counter holds 41,
            // this caller gets 42 and the next caller gets 43.
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }

        #endregion

        #region Device common

        #region Property

		/// <summary>
		/// Sequence used by every traced getter: take a call index, log the read, read the inner
		/// property, log the value and return it. In this group the value is turned into text with
		/// ToString before logging, whereas later getters hand the value itself to ReturnFunction.
		/// </summary>
		public override bool CapAutoContrast
		{
			get
			{
    			long lCallIndex = GetCallIndex();
				
				try
				{
					// Logged before the inner read, so a failing read still leaves an entry for
					// the call, followed by the logged exception under the same index.
					m_objHelper.CallGetProperty(lCallIndex, "CapAutoContrast");
					bool returnData = m_objInnerService.CapAutoContrast;

					string infoLogValue = returnData.ToString();

					// The true flag marks a return that carries a value. Setters and void methods
					// pass false with null instead.
					m_objHelper.ReturnFunction(lCallIndex, "CapAutoContrast", true, infoLogValue);
						
					return returnData;
				}
				catch(Exception ex)
				{
					// The exception is recorded under the same call index as the entry above, so
					// the two can be paired in the log. It is then rethrown, so the caller still
					// sees the inner service's failure.
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only, with the same sequence as CapAutoContrast; the boolean is logged as the text
		/// bool.ToString gives, True or False.
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				long lCallIndex = GetCallIndex();
                
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					bool returnData = m_objInnerService.CapCompareFirmwareVersion;

					string infoLogValue = returnData.ToString();

					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, infoLogValue);
					
					return returnData;
				}
				catch(Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only; the inner value is returned exactly as read, and only its text form goes to
		/// the log.
		/// </summary>
		public override bool CapContrast
		{
			get
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapContrast");
					bool returnData = m_objInnerService.CapContrast;

					string infoLogValue = returnData.ToString();

					m_objHelper.ReturnFunction(lCallIndex, "CapContrast", true, infoLogValue);
						
					return returnData;
				}
				catch(Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only. The value read here is not stored or used by UpdateFirmware below, which
		/// forwards the call whatever this property reports.
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long lCallIndex = GetCallIndex();
                
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					bool returnData = m_objInnerService.CapUpdateFirmware;

					string infoLogValue = returnData.ToString();

					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, infoLogValue);
					
					return returnData;
				}
				catch(Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write. The getter logs the number as text, for example 50 becomes the text 50,
		/// and returns the int unchanged.
		/// </summary>
		public override int Contrast
		{
			get
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Contrast");
					int returnData = m_objInnerService.Contrast;

					string infoLogValue = returnData.ToString();

					m_objHelper.ReturnFunction(lCallIndex, "Contrast", true, infoLogValue);
						
					return returnData;
				}
				catch(Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
			// The new value is logged before it reaches the inner service. If the inner setter
			// rejects it, the log shows the attempted value followed by the exception, with no
			// return entry.
			set
			{
				long lCallIndex = GetCallIndex();
                
				try
				{
					string infoLogValue = value.ToString();
				
					// Unlike the setters further down, this one hands the value to the helper
					// already converted to text.
					m_objHelper.CallSetProperty(lCallIndex, "Contrast", infoLogValue);
					m_objInnerService.Contrast = value;
					m_objHelper.ReturnFunction(lCallIndex, "Contrast", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
        #endregion

        #region Method
		/// <summary>
		/// Closes with CallEndMethod rather than ReturnFunction, passing the argument and the
		/// result together. The end entry therefore holds both the file name and the comparison
		/// outcome.
		/// </summary>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", new object[]{firmwareFileName});
				CompareFirmwareResult compareFirmwareResult = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

				// The result is logged before it is returned, so a caller sees the same object
				// that was recorded.
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", new object[]{firmwareFileName, compareFirmwareResult});

				return compareFirmwareResult;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Also closes with CallEndMethod, listing only the file name because there is no result.
		/// The end entry is written once the inner call returns.
		/// </summary>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", new object[]{firmwareFileName});
				m_objInnerService.UpdateFirmware(firmwareFileName);
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", new object[]{firmwareFileName});
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}
        #endregion

        #endregion

        #region CheckScannerTrace

        #region Property

		/// <summary>
		/// From here on, getters pass the raw value to ReturnFunction instead of its ToString text,
		/// leaving the text conversion to the helper.
		/// </summary>
		public override bool CapAutoGenerateFileId
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapAutoGenerateFileId");
					bool returnData = m_objInnerService.CapAutoGenerateFileId;
					m_objHelper.ReturnFunction(lCallIndex, "CapAutoGenerateFileId", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only; the boolean from the inner service is logged and returned as is.
		/// </summary>
		public override bool CapAutoGenerateImageTagData
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapAutoGenerateImageTagData");
					bool returnData = m_objInnerService.CapAutoGenerateImageTagData;
					m_objHelper.ReturnFunction(lCallIndex, "CapAutoGenerateImageTagData", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only capability flag, forwarded and logged with no caching, so every read reaches
		/// the inner service.
		/// </summary>
		public override bool CapAutoSize
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapAutoSize");
					bool returnData = m_objInnerService.CapAutoSize;
					m_objHelper.ReturnFunction(lCallIndex, "CapAutoSize", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// The CheckColors value is handed to the helper as it is; how it shows in the log depends
		/// on the helper's formatting.
		/// </summary>
		public override CheckColors CapColor
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapColor");
					CheckColors returnData = m_objInnerService.CapColor;
					m_objHelper.ReturnFunction(lCallIndex, "CapColor", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only capability flag. ConcurrentMicr below is forwarded whether or not this reports
		/// true.
		/// </summary>
		public override bool CapConcurrentMicr
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentMicr");
					bool returnData = m_objInnerService.CapConcurrentMicr;
					m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentMicr", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only. DefineCropArea below doesn't consult it before forwarding.
		/// </summary>
		public override bool CapDefineCropArea
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapDefineCropArea");
					bool returnData = m_objInnerService.CapDefineCropArea;
					m_objHelper.ReturnFunction(lCallIndex, "CapDefineCropArea", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only enum value passed to the helper unconverted; the settable ImageFormat further
		/// down is a separate property.
		/// </summary>
		public override CheckImageFormats CapImageFormat
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapImageFormat");
					CheckImageFormats returnData = m_objInnerService.CapImageFormat;
					m_objHelper.ReturnFunction(lCallIndex, "CapImageFormat", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only flag forwarded on each read.
		/// </summary>
		public override bool CapImageTagData
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapImageTagData");
					bool returnData = m_objInnerService.CapImageTagData;
					m_objHelper.ReturnFunction(lCallIndex, "CapImageTagData", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only flag forwarded on each read; nothing is cached between calls.
		/// </summary>
		public override bool CapMicrDevice
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapMicrDevice");
					bool returnData = m_objInnerService.CapMicrDevice;
					m_objHelper.ReturnFunction(lCallIndex, "CapMicrDevice", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only PowerReporting value, logged as the enum value itself.
		/// </summary>
		public override PowerReporting CapPowerReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					PowerReporting returnData = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only flag. StoreImage below forwards regardless of its value.
		/// </summary>
		public override bool CapStoreImageFiles
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStoreImageFiles");
					bool returnData = m_objInnerService.CapStoreImageFiles;
					m_objHelper.ReturnFunction(lCallIndex, "CapStoreImageFiles", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only flag forwarded on each read.
		/// </summary>
		public override bool CapValidationDevice
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapValidationDevice");
					bool returnData = m_objInnerService.CapValidationDevice;
					m_objHelper.ReturnFunction(lCallIndex, "CapValidationDevice", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write. The setter logs the boolean before assigning it, so a rejected
		/// assignment shows in the log as a set entry followed by the exception.
		/// </summary>
		public override bool AutoDisable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
					bool returnData = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
					m_objInnerService.AutoDisable = value;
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
		/// This wrapper makes no range check: any CheckColors value, including one outside the
		/// defined members, is logged and passed through to the inner service.
		/// </summary>
		public override CheckColors Color
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Color");
					CheckColors returnData = m_objInnerService.Color;
					m_objHelper.ReturnFunction(lCallIndex, "Color", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "Color", value);
					m_objInnerService.Color = value;
					m_objHelper.ReturnFunction(lCallIndex, "Color", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write, forwarded with the same log-then-assign order as the other setters.
		/// </summary>
		public override bool ConcurrentMicr
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ConcurrentMicr");
					bool returnData = m_objInnerService.ConcurrentMicr;
					m_objHelper.ReturnFunction(lCallIndex, "ConcurrentMicr", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "ConcurrentMicr", value);
					m_objInnerService.ConcurrentMicr = value;
					m_objHelper.ReturnFunction(lCallIndex, "ConcurrentMicr", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only count taken straight from the inner service each time.
		/// </summary>
		public override int CropAreaCount
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CropAreaCount");
					int returnData = m_objInnerService.CropAreaCount;
					m_objHelper.ReturnFunction(lCallIndex, "CropAreaCount", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only. Reads are not serialised against events, so the value can differ from what a
		/// DataEvent handler saw.
		/// </summary>
		public override int DataCount
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DataCount");
					int returnData = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write. Setting it is only forwarded; the relay for DataEvent further down is
		/// attached by handler registration, not by this flag.
		/// </summary>
		public override bool DataEventEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
					bool returnData = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, returnData);
					return returnData;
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
		/// Read and write. The int is passed through without bounds checks, so zero or negative
		/// values reach the inner service as given.
		/// </summary>
		public override int DocumentHeight
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DocumentHeight");
					int returnData = m_objInnerService.DocumentHeight;
					m_objHelper.ReturnFunction(lCallIndex, "DocumentHeight", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "DocumentHeight", value);
					m_objInnerService.DocumentHeight = value;
					m_objHelper.ReturnFunction(lCallIndex, "DocumentHeight", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write with the same pass-through behaviour as DocumentHeight.
		/// </summary>
		public override int DocumentWidth
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DocumentWidth");
					int returnData = m_objInnerService.DocumentWidth;
					m_objHelper.ReturnFunction(lCallIndex, "DocumentWidth", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "DocumentWidth", value);
					m_objInnerService.DocumentWidth = value;
					m_objHelper.ReturnFunction(lCallIndex, "DocumentWidth", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// A null or empty string is logged and forwarded unchanged; nothing here substitutes a
		/// default.
		/// </summary>
		public override string FileId
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FileId");
					string returnData = m_objInnerService.FileId;
					m_objHelper.ReturnFunction(lCallIndex, "FileId", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "FileId", value);
					m_objInnerService.FileId = value;
					m_objHelper.ReturnFunction(lCallIndex, "FileId", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write. The index is logged as a boxed int and assigned without checks.
		/// </summary>
		public override int FileIndex
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FileIndex");
					int returnData = m_objInnerService.FileIndex;
					m_objHelper.ReturnFunction(lCallIndex, "FileIndex", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "FileIndex", value);
					m_objInnerService.FileIndex = value;
					m_objHelper.ReturnFunction(lCallIndex, "FileIndex", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// The Bitmap reference obtained from the inner service is the one logged and returned;
		/// this wrapper neither disposes nor replaces it.
		/// </summary>
		public override Bitmap ImageData
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ImageData");
					Bitmap returnData = m_objInnerService.ImageData;
					m_objHelper.ReturnFunction(lCallIndex, "ImageData", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write enum value, logged and forwarded with no range check here.
		/// </summary>
		public override CheckImageFormats ImageFormat
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ImageFormat");
					CheckImageFormats returnData = m_objInnerService.ImageFormat;
					m_objHelper.ReturnFunction(lCallIndex, "ImageFormat", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "ImageFormat", value);
					m_objInnerService.ImageFormat = value;
					m_objHelper.ReturnFunction(lCallIndex, "ImageFormat", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only status, read fresh from the inner service on every access.
		/// </summary>
		public override ImageMemoryStatus ImageMemoryStatus
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ImageMemoryStatus");
					ImageMemoryStatus returnData = m_objInnerService.ImageMemoryStatus;
					m_objHelper.ReturnFunction(lCallIndex, "ImageMemoryStatus", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write string; null is logged and forwarded without substitution.
		/// </summary>
		public override string ImageTagData
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ImageTagData");
					string returnData = m_objInnerService.ImageTagData;
					m_objHelper.ReturnFunction(lCallIndex, "ImageTagData", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "ImageTagData", value);
					m_objInnerService.ImageTagData = value;
					m_objHelper.ReturnFunction(lCallIndex, "ImageTagData", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write. The MapMode value is forwarded unchecked; this wrapper doesn't convert
		/// any coordinates passed to DefineCropArea.
		/// </summary>
		public override MapMode MapMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MapMode");
					MapMode returnData = m_objInnerService.MapMode;
					m_objHelper.ReturnFunction(lCallIndex, "MapMode", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "MapMode", value);
					m_objInnerService.MapMode = value;
					m_objHelper.ReturnFunction(lCallIndex, "MapMode", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only. DefineCropArea doesn't compare crop area ids against this limit before
		/// forwarding.
		/// </summary>
		public override int MaxCropAreas
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MaxCropAreas");
					int returnData = m_objInnerService.MaxCropAreas;
					m_objHelper.ReturnFunction(lCallIndex, "MaxCropAreas", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write; the PowerNotification value is logged before it is assigned to the inner
		/// service.
		/// </summary>
		public override PowerNotification PowerNotify
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					PowerNotification returnData = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, returnData);
					return returnData;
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
		/// Read-only, read fresh from the inner service on every access.
		/// </summary>
		public override PowerState PowerState
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					PowerState returnData = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read and write. The int isn't checked against QualityList here; validation, if any, is
		/// left to the inner service.
		/// </summary>
		public override int Quality
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Quality");
					int returnData = m_objInnerService.Quality;
					m_objHelper.ReturnFunction(lCallIndex, "Quality", true, returnData);
					return returnData;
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
					m_objHelper.CallSetProperty(lCallIndex, "Quality", value);
					m_objInnerService.Quality = value;
					m_objHelper.ReturnFunction(lCallIndex, "Quality", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// The whole int array is passed to the helper as a single value, and a null array passes
		/// through unchanged.
		/// </summary>
		public override int[] QualityList
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "QualityList");
					int[] returnData = m_objInnerService.QualityList;
					m_objHelper.ReturnFunction(lCallIndex, "QualityList", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// Read-only estimate, read from the inner service each time.
		/// </summary>
		public override int RemainingImagesEstimate
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "RemainingImagesEstimate");
					int returnData = m_objInnerService.RemainingImagesEstimate;
					m_objHelper.ReturnFunction(lCallIndex, "RemainingImagesEstimate", true, returnData);
					return returnData;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
        #endregion

        #region Method
		/// <summary>
		/// Void methods log their arguments as an object array, forward the call and then close
		/// with ReturnFunction using false and null. The timeout is boxed into that array and
		/// passed on unchanged, whatever its value.
		/// </summary>
		public override void BeginInsertion(int timeout)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "BeginInsertion", new object[]{timeout});
				m_objInnerService.BeginInsertion(timeout);
				m_objHelper.ReturnFunction(lCallIndex, "BeginInsertion", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Same sequence as BeginInsertion; the timeout reaches the inner service exactly as given.
		/// </summary>
		public override void BeginRemoval(int timeout)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "BeginRemoval", new object[]{timeout});
				m_objInnerService.BeginRemoval(timeout);
				m_objHelper.ReturnFunction(lCallIndex, "BeginRemoval", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The CheckImageClear value is logged as the only argument and forwarded without a range
		/// check.
		/// </summary>
		public override void ClearImage(CheckImageClear imageClear)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearImage", new object[]{imageClear});
				m_objInnerService.ClearImage(imageClear);
				m_objHelper.ReturnFunction(lCallIndex, "ClearImage", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Takes no arguments, so null is passed to CallMethod instead of an empty argument array.
		/// </summary>
		public override void ClearInput()
		{
			long lCallIndex = GetCallIndex();
			try
			{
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
		/// No arguments, so null is logged as the argument list.
		/// </summary>
		public override void ClearInputProperties()
		{
			long lCallIndex = GetCallIndex();
			try
			{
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
		/// All five values are logged in call order: id, x, y, width, height. For example,
		/// DefineCropArea(1, 0, 0, 200, 100) is logged as the array 1, 0, 0, 200, 100 before the
		/// inner call runs.
		/// </summary>
		public override void DefineCropArea(int cropAreaId, int x, int y, int width, int height)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "DefineCropArea", new object[]{cropAreaId, x, y, width, height});
				m_objInnerService.DefineCropArea(cropAreaId, x, y, width, height);
				m_objHelper.ReturnFunction(lCallIndex, "DefineCropArea", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// No arguments. The return entry is written only after the inner EndInsertion returns.
		/// </summary>
		public override void EndInsertion()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "EndInsertion", null);
				m_objInnerService.EndInsertion();
				m_objHelper.ReturnFunction(lCallIndex, "EndInsertion", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// No arguments; a failure is logged under this call's index and rethrown.
		/// </summary>
		public override void EndRemoval()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "EndRemoval", null);
				m_objInnerService.EndRemoval();
				m_objHelper.ReturnFunction(lCallIndex, "EndRemoval", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The crop area id is logged and forwarded as given; no check against CropAreaCount is
		/// made here.
		/// </summary>
		public override void RetrieveImage(int cropAreaId)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveImage", new object[]{cropAreaId});
				m_objInnerService.RetrieveImage(cropAreaId);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveImage", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The CheckImageLocate value is logged and forwarded unchanged.
		/// </summary>
		public override void RetrieveMemory(CheckImageLocate location)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveMemory", new object[]{location});
				m_objInnerService.RetrieveMemory(location);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMemory", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Same sequence as RetrieveImage, with the crop area id logged as the only argument.
		/// </summary>
		public override void StoreImage(int cropAreaId)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "StoreImage", new object[]{cropAreaId});
				m_objInnerService.StoreImage(cropAreaId);
				m_objHelper.ReturnFunction(lCallIndex, "StoreImage", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}  
        #endregion

        #endregion
        #region PosCommon
        #region Property
        /// <summary>
        /// Read-only text from the inner service, logged and returned without change.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    string returnData = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read-only, forwarded on each read with no local copy of the claim state.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    bool returnData = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read and write. The setter forwards to the inner service, and the log shows the
        /// requested value before the result.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    bool returnData = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, returnData);
                    return returnData;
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
        /// Read and write. This only forwards the flag; the event relays below don't check it
        /// themselves.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    bool returnData = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, returnData);
                    return returnData;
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
        /// Read-only ControlState, read fresh from the inner service on each access.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");
                    ControlState returnData = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCallIndex, "State", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// The timeout is logged and forwarded unchanged; a failed claim leaves a call entry
        /// followed by the exception.
        /// </summary>
        public override void Claim(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Claim", new object[] { timeout });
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
        /// Forwards Close, logs its return and then ends the trace, so the return entry is written
        /// before the trace ends.
        /// </summary>
        public override void Close()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);

                // Reached only when the inner Close succeeds. If that call throws, the exception
                // is logged and rethrown, and EndTrace is not called here.
                m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The inner service's text result is logged with the true flag and returned unchanged.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", new object[] { level });
                string healthCheckLevel = m_objInnerService.CheckHealth(level);

                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, healthCheckLevel);

                return healthCheckLevel;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Declared virtual rather than override, so it adds an overload that takes a plain int.
        /// The level is logged as text and cast to HealthCheckLevel without a range check, for
        /// example 1 is passed on as (HealthCheckLevel)1. The inner result string is discarded, and
        /// the end is written with CallEndMethod and no arguments.
        /// </summary>
        public virtual void CheckHealth(int level)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                string infoLogValue = level.ToString();

                m_objHelper.CallMethod(lCallIndex, "CheckHealth", new object[] { infoLogValue });
                m_objInnerService.CheckHealth((HealthCheckLevel)level);

                m_objHelper.CallEndMethod(lCallIndex, "CheckHealth", null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The command, data and obj arguments are logged together, and the DirectIOData the inner
        /// service returns is logged and returned as is.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "DirectIO", new object[] { command, data, obj });
                DirectIOData returnData = m_objInnerService.DirectIO(command, data, obj);

                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, returnData);

                return returnData;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The only member that sets up tracing. It reads the settings, gives them and the device
        /// information to the helper and starts the trace. Only then does it record and forward
        /// Open.
        /// </summary>
        public override void Open()
        {
            // Defaults: if any setting is missing or fails to parse, the trace is started with
            // tracing off and a size of 0.
            string fileName = null;
            string maxSize = null;
            string isTraceMode = null;
            int maxSizeInt = 0;
            bool isTraceModeBoolean = false;

            // Get information on log output
            fileName = base.GetConfigurationProperty("mivolix.trace.file");
            maxSize = base.GetConfigurationProperty("mivolix.trace.max.size");
            isTraceMode = base.GetConfigurationProperty("mivolix.tracing");

            // Parsing is tried only when all three settings exist. If any of them is null, tracing
            // stays off and the size stays 0, while a file name that was found is still passed on.
            if (!((fileName == null) || (maxSize == null) || (isTraceMode == null)))
            {
                try
                {
                    // The size setting is multiplied by 1024, so 512 gives 524288. Text that isn't
                    // a whole number, or lies outside the int range, makes int.Parse throw and
                    // lands in the catch. The size is parsed first, so a valid size with an
                    // invalid tracing flag keeps the computed size but turns tracing off.
                    maxSizeInt = int.Parse(maxSize) * 1024;
                    // bool.Parse accepts true or false in any letter case, with white space around
                    // it allowed; anything else, such as yes or 1, throws.
                    isTraceModeBoolean = bool.Parse(isTraceMode);
                }
                catch
                {
                    // A parse failure only switches tracing off; Open carries on and the device is
                    // still opened.
                    isTraceModeBoolean = false;
                }
            }

            // Define the variable to obtain the registration value of the logical device name
            String logicalDeviceName = null;

            // Obtain the registration value of the logical device name
            logicalDeviceName = base.GetConfigurationProperty("LogicalName");

            // Initialize the device information
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, logicalDeviceName);

            // Start the trace
            m_objHelper.StartTrace(isTraceModeBoolean, fileName, maxSizeInt);

            // Taken after StartTrace, so numbering and logging of the Open call follow the
            // settings just handed to the helper; moving it above would record Open before the
            // helper had any settings.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                // A failed Open ends the trace after logging the exception; Close is the other
                // place where EndTrace is called.
                m_objHelper.EndTrace();
                throw ex;
            }

        }

        /// <summary>
        /// Forwards Release with the standard log-forward-log sequence; it leaves the trace
        /// running.
        /// </summary>
        public override void Release()
        {
            long lCallIndex = GetCallIndex();
            try
            {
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
        #endregion

        #region Statistics Method
        /// <summary>
        /// Read-only capability, forwarded on each read.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    bool returnData = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read-only capability; the UpdateStatistics members below forward whatever it reports.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    bool returnData = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// The array goes into the argument list as one element, so the log gets a single string
        /// array rather than each name as a separate argument.
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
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
        /// Overload taking StatisticCategories; the category value is logged as the only argument.
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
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
        /// The no-argument overload logs null as its argument list.
        /// </summary>
        public override void ResetStatistics()
        {
            long lCallIndex = GetCallIndex();

            try
            {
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
        /// The statistics text the inner service returns is logged with the true flag and returned
        /// unchanged.
        /// </summary>
        public override String RetrieveStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                string returnData = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, returnData);
                return returnData;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// Category overload; the category is logged before the call and the result text after it.
        /// </summary>
        public override String RetrieveStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                string returnData = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, returnData);
                return returnData;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// No-argument overload; null is logged as the argument list and the result text after the
        /// call.
        /// </summary>
        public override String RetrieveStatistics()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                string returnData = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, returnData);
                return returnData;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// Both the category and the value are logged; the value is passed as an untyped object, so
        /// its logged form depends on the helper.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics, value });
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
        /// The Statistic array is logged as a single argument, in the same way as the string array
        /// in ResetStatistics.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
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
        /// The name and value are logged together and forwarded unchanged.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", new object[] { name, value });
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
        /// Read-only text, read from the inner service on each access.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    String returnData = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Reads the name from the inner service; the m_strDeviceName field handed to the helper in
        /// Open is separate and is not filled from here.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    String returnData = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read-only text forwarded from the inner service.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    String returnData = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// The Version object from the inner service is logged and returned; this wrapper reports
        /// no version of its own.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    Version returnData = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, returnData);
                    return returnData;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// The single statistic name is logged, and the text result is logged and returned.
        /// </summary>
        public override String RetrieveStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", new object[] { statistic });
                string returnData = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, returnData);
                return returnData;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// Same sequence as the other reset overloads, with one name as the argument.
        /// </summary>
        public override void ResetStatistic(String statistic)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", new object[] { statistic });
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Event


        #region DataEvent

        /// <summary>
        /// Outside handlers are kept in TraceDataEvent, and one forwarder is attached to the inner
        /// service only while that list has entries. The forwarder is added when the first handler
        /// arrives and removed when the last one leaves.
        /// </summary>
        public override event DataEventHandler DataEvent
        {
            add
            {
                // Register the event handler
                if (TraceDataEvent == null)
                {
                    // Builds a delegate for the same method and target as the one built in remove;
                    // because the two compare equal, the -= below can detach it.
                    m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }
                // Adding the same handler twice stores two entries here but still only one
                // forwarder on the inner service, so that handler runs twice per event.
                TraceDataEvent += value;
            }

            remove
            {
                // Remove the event handler
                TraceDataEvent -= value;
                // Checked after the removal, so the forwarder is detached only once no outside
                // handler is left. Removing a handler that was never added leaves the list as it
                // was.
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }

        /// <summary>
        /// Private list of outside DataEvent handlers; only the forwarder below is attached to the
        /// inner service.
        /// </summary>
        private event DataEventHandler TraceDataEvent;

        /// <summary>
        /// Runs on whatever thread the inner service raises the event on. It logs the event, calls
        /// the outside handlers with the original sender and arguments, and then logs the end. An
        /// exception from a handler is logged and rethrown into the inner service's raising code.
        /// </summary>
        private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DataEvent", e);

                // The list can be null if the last handler was removed while the inner service was
                // already raising the event.
                if (TraceDataEvent != null)
                {
                    TraceDataEvent(sender, e);
                }

                // Written after all handlers return, so the FireEvent and EndEvent entries bracket
                // the handlers' work.
                m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

        #region ErrorEvent

        /// <summary>
        /// Same relay scheme as DataEvent. The DeviceErrorEventArgs the outside handlers receive is
        /// the object the inner service raised, so any change a handler makes to it is visible to
        /// the inner service after the call and is what EndEvent logs.
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // Register the event handler
                if (TraceErrorEvent == null)
                {
                    // Attached only for the first outside handler, so the inner service raises
                    // into one forwarder however many handlers are registered.
                    m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }

            remove
            {
                // Remove the event handler
                TraceErrorEvent -= value;
                // The forwarder stays attached while any ErrorEvent handler remains.
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        /// <summary>
        /// Private list of outside ErrorEvent handlers, filled and emptied through the accessors
        /// above.
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent;

        /// <summary>
        /// Logs the error event, passes it on to the outside handlers and logs it again afterwards.
        /// A handler's exception is logged under the same index and rethrown.
        /// </summary>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);

                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

        #region DirectIOEvent

        /// <summary>
        /// Same relay scheme as DataEvent, with one forwarder on the inner service while any
        /// outside handler is registered.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // Register the event handler
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                // Duplicates are kept, so a handler added twice runs twice for each DirectIOEvent.
                TraceDirectIOEvent += value;
            }

            remove
            {
                // Remove the event handler
                TraceDirectIOEvent -= value;
                // Once the last handler is gone, the forwarder is detached and the inner service's
                // DirectIOEvent no longer reaches this wrapper.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// Private list of outside DirectIOEvent handlers.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// The DirectIOEventArgs object is passed to the handlers unchanged, and EndEvent logs it
        /// after they have run, so values a handler changes show up in the end entry.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);

                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }

        }

        #endregion

        #region StatusUpdateEvent

        /// <summary>
        /// Same relay scheme as DataEvent: one forwarder on the inner service while any outside
        /// handler is registered.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // Register the event handler
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                // Added after the check above, so the first handler sees the forwarder already
                // attached when it is stored.
                TraceStatusUpdateEvent += value;
            }

            remove
            {
                // Remove the event handler
                TraceStatusUpdateEvent -= value;
                // Detaches the forwarder only when the last status handler has been removed.
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// Private list of outside StatusUpdateEvent handlers.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Logs the status event, relays it with the original sender and arguments, and logs the
        /// end. If a handler throws, EndEvent is skipped and the exception is logged and rethrown
        /// to the raising code.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);

                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
