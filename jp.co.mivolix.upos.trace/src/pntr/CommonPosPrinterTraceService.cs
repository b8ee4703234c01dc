using System;
using System.Drawing;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.pntr
{
	/// <summary>
	/// This class is printer service for tracing.
	/// This class becomes the parent class of the Printer service class by COMMON(ESC/POS) specification.
	/// </summary>
	public abstract class CommonPosPrinterTraceService : PosPrinter
	{
		#region Class variable
		// The having device object
		protected PosPrinter m_objInnerService;
		// The object for tracing
		protected CommonTraceServiceHelper m_objHelper;
		// The device category
		protected string m_strDeviceCategory;
		// The device name
		protected string m_strDeviceName;

		// The number of calling
		protected static long g_lCallIndex;
		/// <summary>
		/// Guards g_lCallIndex, which is static and so shared by every trace service instance in
		/// the process, not just this one.
		/// </summary>
		protected static object g_objCountLock = new object();

		/// <summary>
		/// Increments and reads under one lock so two threads tracing at once never get the same
		/// call number; numbering is process-wide, so numbers within one device's trace can have
		/// gaps where other devices took the numbers between.
		/// </summary>
		protected static long GetCallIndexCount()
		{
			lock(g_objCountLock)
			{
				g_lCallIndex++;
				return g_lCallIndex;
			}
		}
		#endregion

		#region Constructor, Destructor
		/// <summary>
		/// The constructor of printer service class 
		/// </summary>
		public CommonPosPrinterTraceService()
		{
			// Every member uses the helper straight away, so it must exist before any call,
			// including GetCallIndex, which asks it whether tracing is on.
			m_objHelper = new CommonTraceServiceHelper();
			// The category is always "PosPrinter" for this class; m_strDeviceName is not set here,
			// so a derived class has to set it before Open passes it to the helper.
			m_strDeviceCategory = "PosPrinter";
		}

		/// <summary>
		/// The destructor
		/// </summary>
		~CommonPosPrinterTraceService()
		{
			// Only drops the references; the finalizer neither closes the wrapped service nor ends
			// the trace.
			m_objInnerService = null;
			m_objHelper = null;
		}
		#endregion

		/// <summary>
		/// Get the number of call.
		/// </summary>
		/// <returns>
		/// It becomes the number of call of the method and property by increasing the number of call of the method and property when this object is tracing.
		/// <br/>
		/// 0 is returned if this object is not tracing.
		/// </returns>
		protected long GetCallIndex()
		{
			// 0 marks a call made while tracing is off, so untraced calls never advance the shared
			// counter.
			long nResult = 0;
				
			if (m_objHelper.IsTraceMode())
			{
				nResult = GetCallIndexCount();
			}
			return nResult;
		}

		#region *** Trace code ***
		/// <summary>
		/// This property specifies whether the printer compares the version of the specified firmware and the current version printer device.<br/>
		/// True if it compares the firmware version, or false if it does not.
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				// The number is taken before the try so the catch can log the failure under the
				// same index as the call entry.
				long nIndex = GetCallIndex();
				try
				{
					// The call is logged before forwarding, so if the wrapped driver hangs or
					// throws, the trace still shows the entry.
					m_objHelper.CallGetProperty(nIndex, "CapCompareFirmwareVersion");
					// m_objInnerService is never assigned in this class; a derived class must set
					// it before any member is used.
					bool bValue = m_objInnerService.CapCompareFirmwareVersion;
					string strParam = bValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "CapCompareFirmwareVersion", true, strParam);
					return bValue;
				}
				catch (Exception posE)
				{
					// The failure is logged under the call's index and then rethrown, so the
					// caller gets the same exception object it would get without tracing.
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device supports the concurrent page mode functionality.<br/>
		/// True if the concurrent page mode is supported, or false if the concurrent page mode is not supported.
		/// </summary>
		public override bool CapConcurrentPageMode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapConcurrentPageMode");
					bool bValue = m_objInnerService.CapConcurrentPageMode;
					string strParam = bValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "CapConcurrentPageMode", true, strParam);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer can be called in page-mode.<br/>
		/// True if the printer can be called in page mode, or false if it cannot.
		/// </summary>
		public override bool CapRecPageMode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecPageMode");
					bool bValue = m_objInnerService.CapRecPageMode;
					string strParam = bValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "CapRecPageMode", true, strParam);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printer can be called in page-mode.<br/>
		/// True if the printer can call in page mode, or false if it cannot.
		/// </summary>
		public override bool CapSlpPageMode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpPageMode");
					bool bValue = m_objInnerService.CapSlpPageMode;
					string strParam = bValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "CapSlpPageMode", true, strParam);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This function specifies whether POS for .NET can update the printer firmware.<br/>
		/// True if the printer firmware can be updated, or false if it cannot.
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapUpdateFirmware");
					bool bValue = m_objInnerService.CapUpdateFirmware;
					string strParam = bValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "CapUpdateFirmware", true, strParam);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the size of the printing area of page mode is being valid.
		/// </summary>
		public override Point PageModeArea
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModeArea");
					Point point = m_objInnerService.PageModeArea;
					// Point is passed as an object, not as a string, so the helper decides how to
					// format it.
					m_objHelper.ReturnFunction(nIndex, "PageModeArea", true, point);
					return point;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies an area description of page mode is being valid.
		/// </summary>
		public override PageModeDescriptors PageModeDescriptor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModeDescriptor");
					PageModeDescriptors enumVal = m_objInnerService.PageModeDescriptor;
					string strParam = enumVal.ToString();
					m_objHelper.ReturnFunction(nIndex, "PageModeDescriptor", true, strParam);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the horizontal start position of the printing area of page mode.
		/// </summary>
		public override int PageModeHorizontalPosition
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModeHorizontalPosition");
					int nValue = m_objInnerService.PageModeHorizontalPosition;
					string strParam = nValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "PageModeHorizontalPosition", true, strParam);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					// Some setters log value.ToString() and others pass value itself; which form
					// reaches the helper changes only the trace text, not the value set on the
					// wrapped driver.
					m_objHelper.CallSetProperty(nIndex, "PageModeHorizontalPosition", value.ToString());
					m_objInnerService.PageModeHorizontalPosition = value;
					// A setter has nothing to return, so the flag is false and the value is null.
					m_objHelper.ReturnFunction(nIndex, "PageModeHorizontalPosition", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the printing area in page-mode.
		/// </summary>
		public override Rectangle PageModePrintArea
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModePrintArea");
					Rectangle rect = m_objInnerService.PageModePrintArea;
					m_objHelper.ReturnFunction(nIndex, "PageModePrintArea", true, rect);
					return rect;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					// Rectangle is passed whole so the helper formats its position and size.
					m_objHelper.CallSetProperty(nIndex, "PageModePrintArea", value);
					m_objInnerService.PageModePrintArea = value;
					m_objHelper.ReturnFunction(nIndex, "PageModePrintArea", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the page mode printing direction.
		/// </summary>
		public override PageModePrintDirection PageModePrintDirection
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModePrintDirection");
					PageModePrintDirection direction = m_objInnerService.PageModePrintDirection;
					string strParam = direction.ToString();
					m_objHelper.ReturnFunction(nIndex, "PageModePrintDirection", true, strParam);
					return direction;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "PageModePrintDirection", value.ToString());
					m_objInnerService.PageModePrintDirection = value;
					m_objHelper.ReturnFunction(nIndex, "PageModePrintDirection", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the station used in page-mode.
		/// </summary>
		public override PrinterStation PageModeStation
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModeStation");
					PrinterStation station = m_objInnerService.PageModeStation;
					string strParam = station.ToString();
					m_objHelper.ReturnFunction(nIndex, "PageModeStation", true, strParam);
					return station;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "PageModeStation", value.ToString());
					m_objInnerService.PageModeStation = value;
					m_objHelper.ReturnFunction(nIndex, "PageModeStation", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the page mode vertical start position.
		/// </summary>
		public override int PageModeVerticalPosition
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PageModeVerticalPosition");
					int nValue = m_objInnerService.PageModeVerticalPosition;
					string strParam = nValue.ToString();
					m_objHelper.ReturnFunction(nIndex, "PageModeVerticalPosition", true, strParam);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "PageModeVerticalPosition", value.ToString());
					m_objInnerService.PageModeVerticalPosition = value;
					m_objHelper.ReturnFunction(nIndex, "PageModeVerticalPosition", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}
		/// <summary>
		/// This method clears the print area.
		/// </summary>
		public override void ClearPrintArea()
		{
			long nIndex = GetCallIndex();
			try
			{
				// The cast picks the params overload with a null argument array, so the call is
				// logged with no arguments rather than with one null argument.
				m_objHelper.CallMethod(nIndex, "ClearPrintArea", null);
				m_objInnerService.ClearPrintArea();
				m_objHelper.CallEndMethod(nIndex, "ClearPrintArea", null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method acquires the version information of the firmware.<br/>
		/// The result of the comparison of the version is returned by a printer CompareFirmwareResult device enumerator.
		/// </summary>
		/// <param name="firmwareFileName">
		/// Specifies the serial port name if the name does not begin with "\".<br/>
		/// Specifies the file path if it begins with "\".</param>
		/// <returns>
		/// The result of the comparison between the version of the specified firmware and the current version</returns>
		public override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "CompareFirmwareVersion", firmwareFileName);
				CompareFirmwareResult enumVal = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// The end record repeats the argument alongside the result so the completion line
				// stands on its own in the trace.
				m_objHelper.CallEndMethod(nIndex, "CompareFirmwareVersion", firmwareFileName, enumVal);
				return enumVal;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This function prints the contents of the print buffer to the printer and initiates the print.
		/// </summary>
		/// <param name="control"></param>
		public override void PageModePrint(PageModePrintControl control)
		{
			long nIndex = GetCallIndex();
			try
			{
				// The control value is logged both on entry and on completion.
				m_objHelper.CallMethod(nIndex, "PageModePrint", control.ToString());
				m_objInnerService.PageModePrint(control);
				m_objHelper.CallEndMethod(nIndex, "PageModePrint", control.ToString());
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method updates the firmware of the printer device.<br/>
		/// </summary>
		/// <param name="firmwareFileName">
		/// Specifies the serial port name if the name does not begin with "\".<br/>
		/// Specifies the file path if it begins with "\".</param>
		public override void UpdateFirmware(String firmwareFileName)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "UpdateFirmware", firmwareFileName);
				m_objInnerService.UpdateFirmware(firmwareFileName);
				m_objHelper.CallEndMethod(nIndex, "UpdateFirmware", firmwareFileName);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This property specifies whether the device has capability to print using the character set specified by the KanjiCode in JIS standard character code instead of the character set of Shift JIS.
		/// </summary>
		public override CharacterSetCapability CapCharacterSet
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapCharacterSet");
					CharacterSetCapability enumVal = m_objInnerService.CapCharacterSet;
					// From here on, enum and bool results are passed as objects instead of
					// strings; the helper turns them into text.
					m_objHelper.ReturnFunction(nIndex, "CapCharacterSet", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device supports reception and journal printing in parallel and whether the journal and receipt stations can be accessed at the same time.
		/// </summary>
		public override bool CapConcurrentJrnRec
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapConcurrentJrnRec");
					bool bValue = m_objInnerService.CapConcurrentJrnRec;
					m_objHelper.ReturnFunction(nIndex, "CapConcurrentJrnRec", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device supports the printing operation at the journal station and the printing operation at the slip station in parallel and whether the journal and receipt station can be accessed at the same time.
		/// </summary>
		public override bool CapConcurrentJrnSlp
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapConcurrentJrnSlp");
					bool bValue = m_objInnerService.CapConcurrentJrnSlp;
					m_objHelper.ReturnFunction(nIndex, "CapConcurrentJrnSlp", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device supports the receipt printing operation at the receipt station and the slip printing operation at the slip station in parallel.
		/// </summary>
		public override bool CapConcurrentRecSlp
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapConcurrentRecSlp");
					bool bValue = m_objInnerService.CapConcurrentRecSlp;
					m_objHelper.ReturnFunction(nIndex, "CapConcurrentRecSlp", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device can tell the application whether the cover is open or closed.
		/// </summary>
		public override bool CapCoverSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapCoverSensor");
					bool bValue = m_objInnerService.CapCoverSensor;
					m_objHelper.ReturnFunction(nIndex, "CapCoverSensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device uses the character set specified by KanjiCode in JIS standard character mode instead of Shift JIS character mode.
		/// </summary>
		public override bool CapMapCharacterSet
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapMapCharacterSet");
					bool bValue = m_objInnerService.CapMapCharacterSet;
					m_objHelper.ReturnFunction(nIndex, "CapMapCharacterSet", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device provides services by transactions in order to collectively output multiple stations.
		/// It also specifies whether the printing outputs of multiple stations are grouped and then output to the printer by GROUP PRINT method.
		/// </summary>
		public override bool CapTransaction
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapTransaction");
					bool bValue = m_objInnerService.CapTransaction;
					m_objHelper.ReturnFunction(nIndex, "CapTransaction", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer hardware exists.
		/// </summary>
		public override bool CapJrnPresent
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnPresent");
					bool bValue = m_objInnerService.CapJrnPresent;
					m_objHelper.ReturnFunction(nIndex, "CapJrnPresent", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability to switch the color of printing.
		/// </summary>
		public override bool CapJrn2Color
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrn2Color");
					bool bValue = m_objInnerService.CapJrn2Color;
					m_objHelper.ReturnFunction(nIndex, "CapJrn2Color", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer supports the character of double strike.
		/// </summary>
		public override bool CapJrnBold
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnBold");
					bool bValue = m_objInnerService.CapJrnBold;
					m_objHelper.ReturnFunction(nIndex, "CapJrnBold", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of the double-high (double height) character printing.
		/// </summary>
		public override bool CapJrnDHigh
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnDHigh");
					bool bValue = m_objInnerService.CapJrnDHigh;
					m_objHelper.ReturnFunction(nIndex, "CapJrnDHigh", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of the double-wide (double width) character printing.
		/// </summary>
		public override bool CapJrnDWide
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnDWide");
					bool bValue = m_objInnerService.CapJrnDWide;
					m_objHelper.ReturnFunction(nIndex, "CapJrnDWide", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of the Double-wide (double width) and Double-high (double height) character printing.
		/// </summary>
		public override bool CapJrnDWideDHigh
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnDWideDHigh");
					bool bValue = m_objInnerService.CapJrnDWideDHigh;
					m_objHelper.ReturnFunction(nIndex, "CapJrnDWideDHigh", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of the paper-out detection.
		/// </summary>
		public override bool CapJrnEmptySensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnEmptySensor");
					bool bValue = m_objInnerService.CapJrnEmptySensor;
					m_objHelper.ReturnFunction(nIndex, "CapJrnEmptySensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of Italic printing.
		/// </summary>
		public override bool CapJrnItalic
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnItalic");
					bool bValue = m_objInnerService.CapJrnItalic;
					m_objHelper.ReturnFunction(nIndex, "CapJrnItalic", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of the near-end detection.
		/// </summary>
		public override bool CapJrnNearEndSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnNearEndSensor");
					bool bValue = m_objInnerService.CapJrnNearEndSensor;
					m_objHelper.ReturnFunction(nIndex, "CapJrnNearEndSensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal printer has the capability of Underline printing.
		/// </summary>
		public override bool CapJrnUnderline
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnUnderline");
					bool bValue = m_objInnerService.CapJrnUnderline;
					m_objHelper.ReturnFunction(nIndex, "CapJrnUnderline", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the cartridge sensor capability of the Journal printer.
		/// </summary>
		public override PrinterCartridgeSensors CapJrnCartridgeSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnCartridgeSensor");
					PrinterCartridgeSensors enumVal = m_objInnerService.CapJrnCartridgeSensor;
					m_objHelper.ReturnFunction(nIndex, "CapJrnCartridgeSensor", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the journal printing color capability of the printer.
		/// </summary>
		public override PrinterColors CapJrnColor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapJrnColor");
					PrinterColors enumVal = m_objInnerService.CapJrnColor;
					m_objHelper.ReturnFunction(nIndex, "CapJrnColor", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer hardware exists.
		/// </summary>
		public override bool CapRecPresent
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecPresent");
					bool bValue = m_objInnerService.CapRecPresent;
					m_objHelper.ReturnFunction(nIndex, "CapRecPresent", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer supports the print by split into two colors.
		/// </summary>
		public override bool CapRec2Color
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRec2Color");
					bool bValue = m_objInnerService.CapRec2Color;
					m_objHelper.ReturnFunction(nIndex, "CapRec2Color", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer can print bar codes.
		/// </summary>
		public override bool CapRecBarCode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecBarCode");
					bool bValue = m_objInnerService.CapRecBarCode;
					m_objHelper.ReturnFunction(nIndex, "CapRecBarCode", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer can print bitmaps.
		/// </summary>
		public override bool CapRecBitmap
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecBitmap");
					bool bValue = m_objInnerService.CapRecBitmap;
					m_objHelper.ReturnFunction(nIndex, "CapRecBitmap", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether bolded characters can be printed.
		/// </summary>
		public override bool CapRecBold
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecBold");
					bool bValue = m_objInnerService.CapRecBold;
					m_objHelper.ReturnFunction(nIndex, "CapRecBold", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of doubling the height of characters.
		/// </summary>
		public override bool CapRecDHigh
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecDHigh");
					bool bValue = m_objInnerService.CapRecDHigh;
					m_objHelper.ReturnFunction(nIndex, "CapRecDHigh", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of doubling the width of characters.
		/// </summary>
		public override bool CapRecDWide
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecDWide");
					bool bValue = m_objInnerService.CapRecDWide;
					m_objHelper.ReturnFunction(nIndex, "CapRecDWide", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of doubling the width and height of characters.
		/// </summary>
		public override bool CapRecDWideDHigh
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecDWideDHigh");
					bool bValue = m_objInnerService.CapRecDWideDHigh;
					m_objHelper.ReturnFunction(nIndex, "CapRecDWideDHigh", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether a paper-empty sensor is available.
		/// </summary>
		public override bool CapRecEmptySensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecEmptySensor");
					bool bValue = m_objInnerService.CapRecEmptySensor;
					m_objHelper.ReturnFunction(nIndex, "CapRecEmptySensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of printing characters tilted to the right.
		/// </summary>
		public override bool CapRecItalic
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecItalic");
					bool bValue = m_objInnerService.CapRecItalic;
					m_objHelper.ReturnFunction(nIndex, "CapRecItalic", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether or not the printer station can rotate printing 90 degrees left during transaction printing.
		/// </summary>
		public override bool CapRecLeft90
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecLeft90");
					bool bValue = m_objInnerService.CapRecLeft90;
					m_objHelper.ReturnFunction(nIndex, "CapRecLeft90", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer can sense a paper near end.
		/// </summary>
		public override bool CapRecNearEndSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecNearEndSensor");
					bool bValue = m_objInnerService.CapRecNearEndSensor;
					m_objHelper.ReturnFunction(nIndex, "CapRecNearEndSensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of paper cutting.
		/// </summary>
		public override bool CapRecPaperCut
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecPaperCut");
					bool bValue = m_objInnerService.CapRecPaperCut;
					m_objHelper.ReturnFunction(nIndex, "CapRecPaperCut", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of rotating printing 90 degrees to the right during transaction printing.
		/// </summary>
		public override bool CapRecRight90
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecRight90");
					bool bValue = m_objInnerService.CapRecRight90;
					m_objHelper.ReturnFunction(nIndex, "CapRecRight90", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer supports rotation of printing by 180 degrees.
		/// </summary>
		public override bool CapRecRotate180
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecRotate180");
					bool bValue = m_objInnerService.CapRecRotate180;
					m_objHelper.ReturnFunction(nIndex, "CapRecRotate180", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer is capable of Stamp paper cutting.
		/// </summary>
		public override bool CapRecStamp
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecStamp");
					bool bValue = m_objInnerService.CapRecStamp;
					m_objHelper.ReturnFunction(nIndex, "CapRecStamp", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether a receipt printer is capable of underlining.
		/// </summary>
		public override bool CapRecUnderline
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecUnderline");
					bool bValue = m_objInnerService.CapRecUnderline;
					m_objHelper.ReturnFunction(nIndex, "CapRecUnderline", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer can sense an ink cartridge.
		/// </summary>
		public override PrinterCartridgeSensors CapRecCartridgeSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecCartridgeSensor");
					PrinterCartridgeSensors enumVal = m_objInnerService.CapRecCartridgeSensor;
					m_objHelper.ReturnFunction(nIndex, "CapRecCartridgeSensor", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the color of printing ink can be switched (or types of colors).
		/// </summary>
		public override PrinterColors CapRecColor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecColor");
					PrinterColors enumVal = m_objInnerService.CapRecColor;
					m_objHelper.ReturnFunction(nIndex, "CapRecColor", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt printer supports the mark-sensing function.
		/// </summary>
		public override PrinterMarkFeeds CapRecMarkFeed
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecMarkFeed");
					PrinterMarkFeeds enumVal = m_objInnerService.CapRecMarkFeed;
					m_objHelper.ReturnFunction(nIndex, "CapRecMarkFeed", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}
		
		/// <summary>
		/// This property specifies whether the receipt printer supports printing ruled lines.
		/// </summary>
		public override LineDirection CapRecRuledLine
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapRecRuledLine");
					LineDirection enumVal = m_objInnerService.CapRecRuledLine;
					m_objHelper.ReturnFunction(nIndex, "CapRecRuledLine", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer is physically present.
		/// </summary>
		public override bool CapSlpPresent
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpPresent");
					bool bValue = m_objInnerService.CapSlpPresent;
					m_objHelper.ReturnFunction(nIndex, "CapSlpPresent", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer is a full slip station.
		/// </summary>
		public override bool CapSlpFullSlip
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpFullSlip");
					bool bValue = m_objInnerService.CapSlpFullSlip;
					m_objHelper.ReturnFunction(nIndex, "CapSlpFullSlip", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports the print by split into two colors.
		/// </summary>
		public override bool CapSlp2Color
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlp2Color");
					bool bValue = m_objInnerService.CapSlp2Color;
					m_objHelper.ReturnFunction(nIndex, "CapSlp2Color", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer can print bar codes.
		/// </summary>
		public override bool CapSlpBarCode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpBarCode");
					bool bValue = m_objInnerService.CapSlpBarCode;
					m_objHelper.ReturnFunction(nIndex, "CapSlpBarCode", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer can print bitmaps.
		/// </summary>
		public override bool CapSlpBitmap
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpBitmap");
					bool bValue = m_objInnerService.CapSlpBitmap;
					m_objHelper.ReturnFunction(nIndex, "CapSlpBitmap", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether bolded characters can be printed.
		/// </summary>
		public override bool CapSlpBold
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpBold");
					bool bValue = m_objInnerService.CapSlpBold;
					m_objHelper.ReturnFunction(nIndex, "CapSlpBold", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports the printing of Double-high (double height) characters.
		/// </summary>
		public override bool CapSlpDHigh
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpDHigh");
					bool bValue = m_objInnerService.CapSlpDHigh;
					m_objHelper.ReturnFunction(nIndex, "CapSlpDHigh", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports the printing of Double-wide (double width) characters.
		/// </summary>
		public override bool CapSlpDWide
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpDWide");
					bool bValue = m_objInnerService.CapSlpDWide;
					m_objHelper.ReturnFunction(nIndex, "CapSlpDWide", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports the printing of Double-wide (double width) and Double-high (double height) characters.
		/// </summary>
		public override bool CapSlpDWideDHigh
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpDWideDHigh");
					bool bValue = m_objInnerService.CapSlpDWideDHigh;
					m_objHelper.ReturnFunction(nIndex, "CapSlpDWideDHigh", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip station can detect the paper-empty level.
		/// </summary>
		public override bool CapSlpEmptySensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpEmptySensor");
					bool bValue = m_objInnerService.CapSlpEmptySensor;
					m_objHelper.ReturnFunction(nIndex, "CapSlpEmptySensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports the Italic printing.
		/// </summary>
		public override bool CapSlpItalic
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpItalic");
					bool bValue = m_objInnerService.CapSlpItalic;
					m_objHelper.ReturnFunction(nIndex, "CapSlpItalic", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports the Left 90-degree rotation printing.
		/// </summary>
		public override bool CapSlpLeft90
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpLeft90");
					bool bValue = m_objInnerService.CapSlpLeft90;
					m_objHelper.ReturnFunction(nIndex, "CapSlpLeft90", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip station can detect near end.
		/// </summary>
		public override bool CapSlpNearEndSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpNearEndSensor");
					bool bValue = m_objInnerService.CapSlpNearEndSensor;
					m_objHelper.ReturnFunction(nIndex, "CapSlpNearEndSensor", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports Right 90-degree rotation printing.
		/// </summary>
		public override bool CapSlpRight90
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpRight90");
					bool bValue = m_objInnerService.CapSlpRight90;
					m_objHelper.ReturnFunction(nIndex, "CapSlpRight90", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer supports Rotation 180-degree printing.
		/// </summary>
		public override bool CapSlpRotate180
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpRotate180");
					bool bValue = m_objInnerService.CapSlpRotate180;
					m_objHelper.ReturnFunction(nIndex, "CapSlpRotate180", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether a slip printer supports underline printing.
		/// </summary>
		public override bool CapSlpUnderline
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpUnderline");
					bool bValue = m_objInnerService.CapSlpUnderline;
					m_objHelper.ReturnFunction(nIndex, "CapSlpUnderline", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the slip printer can print on both sides of the form.
		/// </summary>
		public override bool CapSlpBothSidesPrint
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpBothSidesPrint");
					bool bValue = m_objInnerService.CapSlpBothSidesPrint;
					m_objHelper.ReturnFunction(nIndex, "CapSlpBothSidesPrint", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the cartridge sensor capability of the Slip printer.
		/// </summary>
		public override PrinterCartridgeSensors CapSlpCartridgeSensor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpCartridgeSensor");
					PrinterCartridgeSensors enumVal = m_objInnerService.CapSlpCartridgeSensor;
					m_objHelper.ReturnFunction(nIndex, "CapSlpCartridgeSensor", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the slip colors which is supported by the printer.
		/// </summary>
		public override PrinterColors CapSlpColor
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpColor");
					PrinterColors enumVal = m_objInnerService.CapSlpColor;
					m_objHelper.ReturnFunction(nIndex, "CapSlpColor", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}
		
		/// <summary>
		/// This property specifies whether the slip printer supports printing ruled lines.
		/// </summary>
		public override LineDirection CapSlpRuledLine
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapSlpRuledLine");
					LineDirection enumVal = m_objInnerService.CapSlpRuledLine;
					m_objHelper.ReturnFunction(nIndex, "CapSlpRuledLine", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether to complete printing and other start printing at the same time.
		/// </summary>
		public override bool AsyncMode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "AsyncMode");
					bool bValue = m_objInnerService.AsyncMode;
					m_objHelper.ReturnFunction(nIndex, "AsyncMode", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set  
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "AsyncMode", value);
					m_objInnerService.AsyncMode = value;
					m_objHelper.ReturnFunction(nIndex, "AsyncMode", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property enables or disables the cartridge notification function.
		/// </summary>
		public override PrinterCartridgeNotify CartridgeNotify
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CartridgeNotify");
					PrinterCartridgeNotify enumVal = m_objInnerService.CartridgeNotify;
					m_objHelper.ReturnFunction(nIndex, "CartridgeNotify", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "CartridgeNotify", value);
					m_objInnerService.CartridgeNotify = value;
					m_objHelper.ReturnFunction(nIndex, "CartridgeNotify", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies which character set should be the initial value.
		/// </summary>
		public override int CharacterSet
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CharacterSet");
					int nValue = m_objInnerService.CharacterSet;
					m_objHelper.ReturnFunction(nIndex, "CharacterSet", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "CharacterSet", value);
					m_objInnerService.CharacterSet = value;
					m_objHelper.ReturnFunction(nIndex, "CharacterSet", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the character sets supported by the printer.
		/// </summary>
		public override int[] CharacterSetList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CharacterSetList");
					int[] nValue = m_objInnerService.CharacterSetList;
					// Arrays are passed as objects, so how the elements appear depends on the
					// helper.
					m_objHelper.ReturnFunction(nIndex, "CharacterSetList", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the cover is open or close.
		/// </summary>
		public override bool CoverOpen
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CoverOpen");
					bool bValue = m_objInnerService.CoverOpen;
					m_objHelper.ReturnFunction(nIndex, "CoverOpen", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the error level of printer.
		/// </summary>
		public override PrinterErrorLevel ErrorLevel
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "ErrorLevel");
					PrinterErrorLevel enumVal = m_objInnerService.ErrorLevel;
					m_objHelper.ReturnFunction(nIndex, "ErrorLevel", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the printer station where an asynchronous printing error is occurring.
		/// </summary>
		public override PrinterStation ErrorStation
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "ErrorStation");
					PrinterStation enumVal = m_objInnerService.ErrorStation;
					m_objHelper.ReturnFunction(nIndex, "ErrorStation", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the character string of the information regarding asynchronous output errors about the printer.
		/// </summary>
		public override string ErrorString
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "ErrorString");
					string strValue = m_objInnerService.ErrorString;
					m_objHelper.ReturnFunction(nIndex, "ErrorString", true, strValue);
					return strValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the fonts supported by the printer.
		/// </summary>
		public override string[] FontTypefaceList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "FontTypefaceList");
					string[] strValue = m_objInnerService.FontTypefaceList;
					m_objHelper.ReturnFunction(nIndex, "FontTypefaceList", true, strValue);
					return strValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the buffers are flushed at the end of method in non-transaction mode.
		/// </summary>
		public override bool FlagWhenIdle
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "FlagWhenIdle");
					bool bValue = m_objInnerService.FlagWhenIdle;
					m_objHelper.ReturnFunction(nIndex, "FlagWhenIdle", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set  
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "FlagWhenIdle", value);
					m_objInnerService.FlagWhenIdle = value;
					m_objHelper.ReturnFunction(nIndex, "FlagWhenIdle", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property enables or disables mapping the character set specified by the KanjiCode in JIS standard code instead of Shift JIS.
		/// </summary>
		public override bool MapCharacterSet
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "MapCharacterSet");
					bool bValue = m_objInnerService.MapCharacterSet;
					m_objHelper.ReturnFunction(nIndex, "MapCharacterSet", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "MapCharacterSet", value);
					m_objInnerService.MapCharacterSet = value;
					m_objHelper.ReturnFunction(nIndex, "MapCharacterSet", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the map mode.
		/// </summary>
		public override MapMode MapMode
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "MapMode");
					MapMode enumVal = m_objInnerService.MapMode;
					m_objHelper.ReturnFunction(nIndex, "MapMode", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "MapMode", value);
					m_objInnerService.MapMode = value;
					m_objHelper.ReturnFunction(nIndex, "MapMode", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the rotate special character option is available.
		/// </summary>
		public override Rotation RotateSpecial
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RotateSpecial");
					Rotation enumVal = m_objInnerService.RotateSpecial;
					m_objHelper.ReturnFunction(nIndex, "RotateSpecial", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "RotateSpecial", value);
					m_objInnerService.RotateSpecial = value;
					m_objHelper.ReturnFunction(nIndex, "RotateSpecial", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the number of characters that will fit in the width of the journal paper.
		/// </summary>
		public override int JrnLineChars
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnLineChars");
					int nValue = m_objInnerService.JrnLineChars;
					m_objHelper.ReturnFunction(nIndex, "JrnLineChars", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "JrnLineChars", value);
					m_objInnerService.JrnLineChars = value;
					m_objHelper.ReturnFunction(nIndex, "JrnLineChars", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the number of characters in each of the fonts supported by the journal printer.
		/// </summary>
		public override int[] JrnLineCharsList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnLineCharsList");
					int[] nValue = m_objInnerService.JrnLineCharsList;
					m_objHelper.ReturnFunction(nIndex, "JrnLineCharsList", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the actual height from bottom to top of the line currently being printed, in dots.
		/// </summary>
		public override int JrnLineHeight
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnLineHeight");
					int nValue = m_objInnerService.JrnLineHeight;
					m_objHelper.ReturnFunction(nIndex, "JrnLineHeight", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "JrnLineHeight", value);
					m_objInnerService.JrnLineHeight = value;
					m_objHelper.ReturnFunction(nIndex, "JrnLineHeight", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the height of the blank space to be inserted between lines printed on the journal, in dots.
		/// </summary>
		public override int JrnLineSpacing
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnLineSpacing");
					int nValue = m_objInnerService.JrnLineSpacing;
					m_objHelper.ReturnFunction(nIndex, "JrnLineSpacing", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "JrnLineSpacing", value);
					m_objInnerService.JrnLineSpacing = value;
					m_objHelper.ReturnFunction(nIndex, "JrnLineSpacing", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the width in dots of the journal printing area.
		/// </summary>
		public override int JrnLineWidth
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnLineWidth");
					int nValue = m_objInnerService.JrnLineWidth;
					m_objHelper.ReturnFunction(nIndex, "JrnLineWidth", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printing quality of letters printed on the journal is NLQ (Near Letter Quality) or Draft.
		/// </summary>
		public override bool JrnLetterQuality
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnLetterQuality");
					bool bValue = m_objInnerService.JrnLetterQuality;
					m_objHelper.ReturnFunction(nIndex, "JrnLetterQuality", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "JrnLetterQuality", value);
					m_objInnerService.JrnLetterQuality = value;
					m_objHelper.ReturnFunction(nIndex, "JrnLetterQuality", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the journal paper is empty.
		/// </summary>
		public override bool JrnEmpty
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnEmpty");
					bool bValue = m_objInnerService.JrnEmpty;
					m_objHelper.ReturnFunction(nIndex, "JrnEmpty", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printer has detected that the end of the journal station's paper roll is near.
		/// </summary>
		public override bool JrnNearEnd
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnNearEnd");
					bool bValue = m_objInnerService.JrnNearEnd;
					m_objHelper.ReturnFunction(nIndex, "JrnNearEnd", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the state of the journal ink cartridge.
		/// </summary>
		public override PrinterCartridgeStates JrnCartridgeState
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnCartridgeState");
					PrinterCartridgeStates enumVal = m_objInnerService.JrnCartridgeState;
					m_objHelper.ReturnFunction(nIndex, "JrnCartridgeState", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies current cartridge.
		/// </summary>
		public override PrinterColors JrnCurrentCartridge
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "JrnCurrentCartridge");
					PrinterColors enumVal = m_objInnerService.JrnCurrentCartridge;
					m_objHelper.ReturnFunction(nIndex, "JrnCurrentCartridge", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "JrnCurrentCartridge", value);
					m_objInnerService.JrnCurrentCartridge = value;
					m_objHelper.ReturnFunction(nIndex, "JrnCurrentCartridge", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the number of characters that will fit on a receipt line at the current character size.
		/// </summary>
		public override int RecLineChars
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLineChars");
					int nValue = m_objInnerService.RecLineChars;
					m_objHelper.ReturnFunction(nIndex, "RecLineChars", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "RecLineChars", value);
					m_objInnerService.RecLineChars = value;
					m_objHelper.ReturnFunction(nIndex, "RecLineChars", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the number of characters in each of the fonts supported by the printer.
		/// </summary>
		public override int[] RecLineCharsList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLineCharsList");
					int[] nValue = m_objInnerService.RecLineCharsList;
					m_objHelper.ReturnFunction(nIndex, "RecLineCharsList", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the actual height of the line currently being printed, in dots.
		/// </summary>
		public override int RecLineHeight
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLineHeight");
					int nValue = m_objInnerService.RecLineHeight;
					m_objHelper.ReturnFunction(nIndex, "RecLineHeight", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "RecLineHeight", value);
					m_objInnerService.RecLineHeight = value;
					m_objHelper.ReturnFunction(nIndex, "RecLineHeight", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the height of the blank space to be inserted between lines printed by the printer, in dots.
		/// </summary>
		public override int RecLineSpacing
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLineSpacing");
					int nValue = m_objInnerService.RecLineSpacing;
					m_objHelper.ReturnFunction(nIndex, "RecLineSpacing", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "RecLineSpacing", value);
					m_objInnerService.RecLineSpacing = value;
					m_objHelper.ReturnFunction(nIndex, "RecLineSpacing", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the width in dots of the receipt printing area.
		/// </summary>
		public override int RecLineWidth
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLineWidth");
					int nValue = m_objInnerService.RecLineWidth;
					m_objHelper.ReturnFunction(nIndex, "RecLineWidth", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printing quality of letters printed on the receipt is NLQ (Near Letter Quality) or Draft.
		/// </summary>
		public override bool RecLetterQuality
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLetterQuality");
					bool bValue = m_objInnerService.RecLetterQuality;
					m_objHelper.ReturnFunction(nIndex, "RecLetterQuality", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "RecLetterQuality", value);
					m_objInnerService.RecLetterQuality = value;
					m_objHelper.ReturnFunction(nIndex, "RecLetterQuality", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the receipt paper is empty.
		/// </summary>
		public override bool RecEmpty
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecEmpty");
					bool bValue = m_objInnerService.RecEmpty;
					m_objHelper.ReturnFunction(nIndex, "RecEmpty", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printer has detected that the end of the receipt roll is near.
		/// </summary>
		public override bool RecNearEnd
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecNearEnd");
					bool bValue = m_objInnerService.RecNearEnd;
					m_objHelper.ReturnFunction(nIndex, "RecNearEnd", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the maximum number of printable lines in a 90 degree rotated receipt.
		/// </summary>
		public override int RecSidewaysMaxLines
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecSidewaysMaxLines");
					int nValue = m_objInnerService.RecSidewaysMaxLines;
					m_objHelper.ReturnFunction(nIndex, "RecSidewaysMaxLines", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the maximum number of characters that can be printed on each line of a 90 degree rotated receipt.
		/// </summary>
		public override int RecSidewaysMaxChars
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecSidewaysMaxChars");
					int nValue = m_objInnerService.RecSidewaysMaxChars;
					m_objHelper.ReturnFunction(nIndex, "RecSidewaysMaxChars", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the number of lines between the printing position and the paper cutter.
		/// </summary>
		public override int RecLinesToPaperCut
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecLinesToPaperCut");
					int nValue = m_objInnerService.RecLinesToPaperCut;
					m_objHelper.ReturnFunction(nIndex, "RecLinesToPaperCut", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the orientation that may be selected when rotating bar code prints.
		/// </summary>
		public override Rotation[] RecBarCodeRotationList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecBarCodeRotationList");					
					Rotation[] enumVal = m_objInnerService.RecBarCodeRotationList;
					m_objHelper.ReturnFunction(nIndex, "RecBarCodeRotationList", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the orientation that may be selected when rotating bitmap prints.
		/// </summary>
		public override Rotation[] RecBitmapRotationList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecBitmapRotationList");
					Rotation[] enumVal = m_objInnerService.RecBitmapRotationList;
					m_objHelper.ReturnFunction(nIndex, "RecBitmapRotationList", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the state of the receipt ink cartridge.
		/// </summary>
		public override PrinterCartridgeStates RecCartridgeState
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecCartridgeState");
					PrinterCartridgeStates enumVal = m_objInnerService.RecCartridgeState;
					m_objHelper.ReturnFunction(nIndex, "RecCartridgeState", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies current cartridge.
		/// </summary>
		public override PrinterColors RecCurrentCartridge
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "RecCurrentCartridge");
					PrinterColors enumVal = m_objInnerService.RecCurrentCartridge;
					m_objHelper.ReturnFunction(nIndex, "RecCurrentCartridge", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "RecCurrentCartridge", value);
					m_objInnerService.RecCurrentCartridge = value;
					m_objHelper.ReturnFunction(nIndex, "RecCurrentCartridge", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the number of characters that will fit on a slip line at the current character size.
		/// </summary>
		public override int SlpLineChars
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLineChars");
					int nValue = m_objInnerService.SlpLineChars;
					m_objHelper.ReturnFunction(nIndex, "SlpLineChars", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "SlpLineChars", value);
					m_objInnerService.SlpLineChars = value;
					m_objHelper.ReturnFunction(nIndex, "SlpLineChars", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the number of characters in each of the fonts supported by the slip printer.
		/// </summary>
		public override int[] SlpLineCharsList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLineCharsList");
					int[] nValue = m_objInnerService.SlpLineCharsList;
					m_objHelper.ReturnFunction(nIndex, "SlpLineCharsList", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the actual height of the line currently being printed, in dots.
		/// </summary>
		public override int SlpLineHeight
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLineHeight");
					int nValue = m_objInnerService.SlpLineHeight;
					m_objHelper.ReturnFunction(nIndex, "SlpLineHeight", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "SlpLineHeight", value);
					m_objInnerService.SlpLineHeight = value;
					m_objHelper.ReturnFunction(nIndex, "SlpLineHeight", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the height of the blank space to be inserted between lines printed on slip, in dots.
		/// </summary>
		public override int SlpLineSpacing
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLineSpacing");
					int nValue = m_objInnerService.SlpLineSpacing;
					m_objHelper.ReturnFunction(nIndex, "SlpLineSpacing", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "SlpLineSpacing", value);
					m_objInnerService.SlpLineSpacing = value;
					m_objHelper.ReturnFunction(nIndex, "SlpLineSpacing", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property shows the width in dots of the slip printing area.
		/// </summary>
		public override int SlpLineWidth
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLineWidth");
					int nValue = m_objInnerService.SlpLineWidth;
					m_objHelper.ReturnFunction(nIndex, "SlpLineWidth", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printing quality of letters printed on the slip is NLQ (Near Letter Quality) or Draft.
		/// </summary>
		public override bool SlpLetterQuality
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLetterQuality");
					bool bValue = m_objInnerService.SlpLetterQuality;
					m_objHelper.ReturnFunction(nIndex, "SlpLetterQuality", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "SlpLetterQuality", value);
					m_objInnerService.SlpLetterQuality = value;
					m_objHelper.ReturnFunction(nIndex, "SlpLetterQuality", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether there is no slip form in the printing position.
		/// </summary>
		public override bool SlpEmpty
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpEmpty");
					bool bValue = m_objInnerService.SlpEmpty;
					m_objHelper.ReturnFunction(nIndex, "SlpEmpty", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the printer has detected that there is insufficient remaining slip form.
		/// </summary>
		public override bool SlpNearEnd
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpNearEnd");
					bool bValue = m_objInnerService.SlpNearEnd;
					m_objHelper.ReturnFunction(nIndex, "SlpNearEnd", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the maximum number of printable lines in a 90 degree rotated slip.
		/// </summary>
		public override int SlpSidewaysMaxLines
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpSidewaysMaxLines");
					int nValue = m_objInnerService.SlpSidewaysMaxLines;
					m_objHelper.ReturnFunction(nIndex, "SlpSidewaysMaxLines", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		///	 This property specifies the maximum number of characters that can be printed on each line of a 90 degree rotated slip.
		/// </summary>
		public override int SlpSidewaysMaxChars
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpSidewaysMaxChars");
					int nValue = m_objInnerService.SlpSidewaysMaxChars;
					m_objHelper.ReturnFunction(nIndex, "SlpSidewaysMaxChars", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the maximum number of lines that can fit in the slip printing area in the direction of paper feed.
		/// </summary>
		public override int SlpMaxLines
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpMaxLines");
					int nValue = m_objInnerService.SlpMaxLines;
					m_objHelper.ReturnFunction(nIndex, "SlpMaxLines", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the number of lines that can be printed from the near end level to the printing end position of the slip station.
		/// </summary>
		public override int SlpLinesNearEndToEnd
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpLinesNearEndToEnd");
					int nValue = m_objInnerService.SlpLinesNearEndToEnd;
					m_objHelper.ReturnFunction(nIndex, "SlpLinesNearEndToEnd", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the orientation that may be selected when rotating bar code prints.
		/// </summary>
		public override Rotation[] SlpBarCodeRotationList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpBarCodeRotationList");
					Rotation[] enumVal = m_objInnerService.SlpBarCodeRotationList;
					m_objHelper.ReturnFunction(nIndex, "SlpBarCodeRotationList", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property lists the orientation that may be selected when rotating bitmap prints.
		/// </summary>
		public override Rotation[] SlpBitmapRotationList
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpBitmapRotationList");
					Rotation[] enumVal = m_objInnerService.SlpBitmapRotationList;
					m_objHelper.ReturnFunction(nIndex, "SlpBitmapRotationList", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies which printing area (top or bottom) of the slip is ready to print.
		/// </summary>
		public override PrinterSide SlpPrintSide
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpPrintSide");
					PrinterSide enumVal = m_objInnerService.SlpPrintSide;
					m_objHelper.ReturnFunction(nIndex, "SlpPrintSide", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the state of the slip ink cartridge.
		/// </summary>
		public override PrinterCartridgeStates SlpCartridgeState
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpCartridgeState");
					PrinterCartridgeStates enumVal = m_objInnerService.SlpCartridgeState;
					m_objHelper.ReturnFunction(nIndex, "SlpCartridgeState", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies current cartridge.
		/// </summary>
		public override PrinterColors SlpCurrentCartridge
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "SlpCurrentCartridge");
					PrinterColors enumVal = m_objInnerService.SlpCurrentCartridge;
					m_objHelper.ReturnFunction(nIndex, "SlpCurrentCartridge", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "SlpCurrentCartridge", value);
					m_objInnerService.SlpCurrentCartridge = value;
					m_objHelper.ReturnFunction(nIndex, "SlpCurrentCartridge", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the output ID of the most recent asynchronous output request.
		/// </summary>
		public override int OutputId
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "OutputId");
					int nValue = m_objInnerService.OutputId;
					m_objHelper.ReturnFunction(nIndex, "OutputId", true, nValue);
					return nValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether or not the Device Service supports Power management.
		/// </summary>
		public override PowerReporting CapPowerReporting
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapPowerReporting");
					PowerReporting enumVal = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(nIndex, "CapPowerReporting", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether or not the Device Service supports statistics.
		/// </summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapStatisticsReporting");
					bool bValue = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction(nIndex, "CapStatisticsReporting", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether or not the Device Service supports statistics updating.
		/// </summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CapUpdateStatistics");
					bool bValue = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(nIndex, "CapUpdateStatistics", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies a text description of item information that is provided as a result of the CheckHealth method being called.
		/// </summary>
		public override string CheckHealthText
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "CheckHealthText");
					string strValue = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(nIndex, "CheckHealthText", true, strValue);
					return strValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the application has exclusive control of the device and device functionality.
		/// </summary>
		public override bool Claimed
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "Claimed");
					bool bValue = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(nIndex, "Claimed", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the description string for the instance of the device.
		/// </summary>
		public override string DeviceDescription
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "DeviceDescription");
					string strValue = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(nIndex, "DeviceDescription", true, strValue);
					return strValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device is able to begin event delivery.
		/// </summary>
		public override bool DeviceEnabled
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "DeviceEnabled");
					bool bValue = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(nIndex, "DeviceEnabled", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set  
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "DeviceEnabled", value);
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction(nIndex, "DeviceEnabled", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the device name currently associated with the object instance.
		/// </summary>
		public override string DeviceName
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "DeviceName");
					string strValue = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(nIndex, "DeviceName", true, strValue);
					return strValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether a device is currently allowed to enable and fire events.
		/// </summary>
		public override bool FreezeEvents
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "FreezeEvents");
					bool bValue = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(nIndex, "FreezeEvents", true, bValue);
					return bValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set  
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "FreezeEvents", value);
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction(nIndex, "FreezeEvents", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies whether the device does power management notifications to the application.
		/// </summary>
		public override PowerNotification PowerNotify
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PowerNotify");
					PowerNotification enumVal = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(nIndex, "PowerNotify", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
			set  
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(nIndex, "PowerNotify", value);
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction(nIndex, "PowerNotify", false, null);
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the power state of the device.
		/// </summary>
		public override PowerState PowerState
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "PowerState");
					PowerState enumVal = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(nIndex, "PowerState", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies a text description of the device obtained from the Device Service object.
		/// </summary>
		public override string ServiceObjectDescription
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "ServiceObjectDescription");
					string strValue = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(nIndex, "ServiceObjectDescription", true, strValue);
					return strValue;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the release/build version of the Device Service.
		/// </summary>
		public override Version ServiceObjectVersion
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "ServiceObjectVersion");
					Version ver = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(nIndex, "ServiceObjectVersion", true, ver);
					return ver;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This property specifies the internal state of the control.
		/// </summary>
		public override ControlState State
		{
			get
			{
				long nIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(nIndex, "State");
					ControlState enumVal = m_objInnerService.State;
					m_objHelper.ReturnFunction(nIndex, "State", true, enumVal);
					return enumVal;
				}
				catch (Exception posE)
				{
					m_objHelper.ThrowException(nIndex, posE);
					throw posE;
				}
			}
		}

		/// <summary>
		/// This method validates a string of printable data.
		/// </summary>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_JOURNAL<br/>
		/// PTR_S_RECEIPT<br/>
		/// PTR_S_SLIP</param>
		/// <param name="data">A printable string</param>
		public override void ValidateData(PrinterStation station, String data)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ValidateData", station, data);
				m_objInnerService.ValidateData(station, data);
				// Methods in this part close with ReturnFunction rather than CallEndMethod, as the
				// methods above do; both mark the end of the call under the same index.
				m_objHelper.ReturnFunction(nIndex, "ValidateData", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method starts or ends transaction mode on the specified station.
		/// </summary>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_JOURNAL<br/>
		/// PTR_S_RECEIPT<br/>
		/// PTR_S_SLIP</param>
		/// <param name="control">Specifies operations to perform on the accumulated print buffer, which can be one of the following values:<br/>
		/// PTR_TP_TRANSACTION<br/>
		/// PTR_TP_NORMAL</param>
		public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "TransactionPrint", station, control);
				m_objInnerService.TransactionPrint(station, control);
				m_objHelper.ReturnFunction(nIndex, "TransactionPrint", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method assigns logos to a printer.
		/// </summary>
		/// <param name="location">Specifies the location of the logo being set.<br/>
		/// PTR_L_NONE, PTR_L_TOP, PTR_L_BOTTOM, PTR_L_TOP_BOTTOM</param>
		/// <param name="data">A printable string or the full path name of a graphics file</param>
		public override void SetLogo(PrinterLogoLocation location, String data)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "SetLogo", location, data);
				m_objInnerService.SetLogo(location, data);
				m_objHelper.ReturnFunction(nIndex, "SetLogo", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method sets the receipt and slip printer bitmaps.
		/// </summary>
		/// <param name="bitmapNumber">Number of the bitmap to set</param>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_JOURNAL<br/>
		/// PTR_S_RECEIPT<br/>
		/// PTR_S_SLIP</param>
		/// <param name="fileName">FileName of bitmap</param>
		/// <param name="width">Width of bitmap (pixel)</param>
		/// <param name="alignment">Specifies bitmap alignment value for a value greater than 0.<br/>
		/// PTR_BM_LEFT, PTR_BM_CENTER, PTR_BM_RIGHT<br/>
		/// For receipt station, this value can also be the distance in dots from the left edge of the collection area.</param>
		public override void SetBitmap(int bitmapNumber, PrinterStation station, String fileName, int width, int alignment)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "SetBitmap", bitmapNumber, station, fileName, width, alignment);
				m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);				
				m_objHelper.ReturnFunction(nIndex, "SetBitmap", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method starts or ends rotated printing on the specified station.
		/// </summary>
		/// <param name="station">PTR_S_RECEIPT, PTR_S_SLIP, PTR_S_JOURNAL, PTR_S_RECEIPT_JOURNAL</param>
		/// <param name="rotation">PTR_RP_NORMAL, PTR_RP_RIGHT90, PTR_RP_ROTATE180, PTR_RP_LEFT90</param>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "RotatePrint", station, rotation);
				m_objInnerService.RotatePrint(station, rotation);
				m_objHelper.ReturnFunction(nIndex, "RotatePrint", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method prints two normal control strings on one or more stations.
		/// </summary>
		/// <param name="stations">PTR_S_JOURNAL, PTR_S_RECEIPT, PTR_S_SLIP, PTR_S_JOURNAL_RECEIPT</param>
		/// <param name="data1">A printable string</param>
		/// <param name="data2">A printable string</param>
		public override void PrintTwoNormal(PrinterStation stations, String data1, String data2)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "PrintTwoNormal", stations, data1, data2);
				m_objInnerService.PrintTwoNormal(stations, data1, data2);
				m_objHelper.ReturnFunction(nIndex, "PrintTwoNormal", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method prints a normal control string on the specified station.
		/// </summary>
		/// <param name="station">PTR_S_RECEIPT, PTR_S_SLIP, PTR_S_JOURNAL, PTR_S_RECEIPT_JOURNAL</param>
		/// <param name="data">Normal control string</param>
		public override void PrintNormal(PrinterStation station, String data)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "PrintNormal", station, data);
				m_objInnerService.PrintNormal(station, data);
				m_objHelper.ReturnFunction(nIndex, "PrintNormal", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method prints immediate data to the printer without altering any buffers.
		/// </summary>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_RECEIPT, PTR_S_SLIP, PTR_S_JOURNAL</param>
		/// <param name="data">A printable string</param>
		public override void PrintImmediate(PrinterStation station, String data)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "PrintImmediate", station, data);
				m_objInnerService.PrintImmediate(station, data);
				m_objHelper.ReturnFunction(nIndex, "PrintImmediate", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method prints a .NET Framework Bitmap class object.
		/// </summary>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_JOURNAL<br/>
		/// PTR_S_RECEIPT<br/>
		/// PTR_S_SLIP</param>
		/// <param name="objData">Bitmap object</param>
		/// <param name="width">Width of bitmap (pixel)</param>
		/// <param name="alignment">Specifies bitmap alignment value for a value greater than 0.<br/>
		/// PTR_BM_LEFT, PTR_BM_CENTER, PTR_BM_RIGHT<br/>
		/// For receipt station, this value can also be the distance in dots from the left edge of the collection area</param>
		public override void PrintMemoryBitmap(PrinterStation station, Bitmap objData, int width, int alignment)
		{
			long nIndex = GetCallIndex();
			try
			{
				// The Bitmap is passed as an object reference; the trace holds only whatever the
				// helper writes for it, not the image.
				m_objHelper.CallMethod(nIndex, "PrintMemoryBitmap", station, objData, width, alignment);
				m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);
				m_objHelper.ReturnFunction(nIndex, "PrintMemoryBitmap", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method prints a bitmap.
		/// </summary>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_JOURNAL<br/>
		/// PTR_S_RECEIPT<br/>
		/// PTR_S_SLIP</param>
		/// <param name="fileName">FileName of bitmap</param>
		/// <param name="width">Width of bitmap (pixel)</param>
		/// <param name="alignment">Specifies bitmap alignment value for a value greater than 0.<br/>
		/// PTR_BM_LEFT, PTR_BM_CENTER, PTR_BM_RIGHT<br/>
		/// For receipt station, this value can also be the distance in dots from the left edge of the collection area.</param>
		public override void PrintBitmap(PrinterStation station, String fileName, int width, int alignment)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "PrintBitmap", station, fileName, width, alignment);
				m_objInnerService.PrintBitmap(station, fileName, width, alignment);
				m_objHelper.ReturnFunction(nIndex, "PrintBitmap", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method prints a bar code.
		/// </summary>
		/// <param name="station">Specifies the printer station, which can be one of the following values:<br/>
		/// PTR_S_RECEIPT<br/>
		/// PTR_S_SLIP</param>
		/// <param name="data">The bar code</param>
		/// <param name="symbology">The bar code type</param>
		/// <param name="height">Specifies the height of the bar code. The unit is dot.</param>
		/// <param name="width">Specifies the width of the bar code. The unit is dot.</param>
		/// <param name="alignment">Specifies the position alignment value or the distance in dots from the left edge of the printing area.<br/>
		/// PTR_BC_LEFT, PTR_BC_CENTER, PTR_BC_RIGHT</param>
		/// <param name="textPosition">Where the text of the bar code is printed<br/>
		/// PTR_BC_TEXT_NONE, PTR_BC_TEXT_ABOVE, PTR_BC_TEXT_BELOW</param>
		public override void PrintBarCode(PrinterStation station, String data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "PrintBarCode", station, data, symbology, height, width, alignment, textPosition);
				m_objInnerService.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
				m_objHelper.ReturnFunction(nIndex, "PrintBarCode", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method moves media to the next mark position.
		/// </summary>
		/// <param name="type">Specifies the direction of the printer paper movement when the mark is detected.<br/>
		/// PTR_MF_TAKEUP, PTR_MF_NEXT_TAKEUP, or PTR_MF_FEED</param>
		public override void MarkFeed(PrinterMarkFeeds type)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "MarkFeed", type);
				m_objInnerService.MarkFeed(type);
				m_objHelper.ReturnFunction(nIndex, "MarkFeed", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method ends the slip removal mode.
		/// </summary>
		public override void EndRemoval()
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "EndRemoval", null);
				m_objInnerService.EndRemoval();
				m_objHelper.ReturnFunction(nIndex, "EndRemoval", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method ends the slip insertion mode.
		/// </summary>
		public override void EndInsertion()
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "EndInsertion", null);
				m_objInnerService.EndInsertion();
				m_objHelper.ReturnFunction(nIndex, "EndInsertion", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method cuts the paper.
		/// </summary>
		/// <param name="percentage">The percentage of total paper width cut.<br/>
		/// This value determines the amount of the cut.<br/>
		/// For values between 1 and 99, the receipt is partially cut.<br/>
		/// For values of 100 or more, the receipt is fully cut.</param>
		public override void CutPaper(int percentage)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "CutPaper", percentage);
				m_objInnerService.CutPaper(percentage);
				m_objHelper.ReturnFunction(nIndex, "CutPaper", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method specifies which printing area (top or bottom) of the slip is ready to print.
		/// </summary>
		/// <param name="side">Printing area. PTR_PS_UPPER or PTR_PS_LOWER</param>
		public override void ChangePrintSide(PrinterSide side)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ChangePrintSide", side);
				m_objInnerService.ChangePrintSide(side);
				m_objHelper.ReturnFunction(nIndex, "ChangePrintSide", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}
		
		/// <summary>
		/// This method tells the printer to wait for removal of the current slip form.
		/// </summary>
		/// <param name="timeout">The maximum amount of time, in milliseconds, to wait for removal of the slip form:<br/>
		/// A time of 0 causes the BeginRemoval method to return immediately.<br/>
		/// A value of PosPrinter.PTR_FOREVER causes the method to return only when the form is removed</param>
		public override void BeginRemoval(int timeout)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "BeginRemoval", timeout);
				m_objInnerService.BeginRemoval(timeout);
				m_objHelper.ReturnFunction(nIndex, "BeginRemoval", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method tells the printer to wait for insertion of the slip form.
		/// </summary>
		/// <param name="timeout">The maximum time, in milliseconds, to wait for slip form insertion.<br/>
		/// A time of 0 causes the BeginInsertion method to return immediately.<br/>
		/// A value of PosPrinter.PTR_FOREVER (-1) causes the method to return only when the slip form is inserted.</param>
		public override void BeginInsertion(int timeout)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "BeginInsertion", timeout);
				m_objInnerService.BeginInsertion(timeout);
				m_objHelper.ReturnFunction(nIndex, "BeginInsertion", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method clears asynchronous printing outputs remaining in the printer driver.
		/// </summary>
		public override void ClearOutput()
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ClearOutput", null);
				m_objInnerService.ClearOutput();
				m_objHelper.ReturnFunction(nIndex, "ClearOutput", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method sets the statistics of the specified category to the given value.
		/// </summary>
		/// <param name="statistics">Specifies a statistic category</param>
		/// <param name="value">The value to be assigned to the statistics.</param>
		public override void UpdateStatistics(StatisticCategories statistics, Object value)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "UpdateStatistics", statistics, value);
				m_objInnerService.UpdateStatistics(statistics, value);
				m_objHelper.ReturnFunction(nIndex, "UpdateStatistics", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// The UpdateStatistics method sets the specified statistics to the given values.
		/// </summary>
		/// <param name="statistics">Array of statistic names and values</param>
		public override void UpdateStatistics(Statistic[] statistics)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "UpdateStatistics", statistics);
				m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction(nIndex, "UpdateStatistics", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method sets the specified statistic to the given value.
		/// </summary>
		/// <param name="name">Name of a statistic</param>
		/// <param name="value">The value to be assigned to the statistic</param>
		public override void UpdateStatistic(String name, Object value)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "UpdateStatistic", name, value);
				m_objInnerService.UpdateStatistic(name, value);
				m_objHelper.ReturnFunction(nIndex, "UpdateStatistic", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method retrieves the specified statistic.
		/// </summary>
		/// <param name="statistic">Name of statistic to retrieve.</param>
		/// <returns>Statistics retrieved</returns>
		public override String RetrieveStatistic(String statistic)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "RetrieveStatistic", statistic);
				String strRet = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(nIndex, "RetrieveStatistic", true, strRet);
				return strRet;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method retrieves the specified statistics.
		/// </summary>
		/// <param name="statistics">Array of statistic names</param>
		/// <returns>Statistics retrieved</returns>
		public override String RetrieveStatistics(String[] statistics)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "RetrieveStatistics", statistics);
				String strRet = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(nIndex, "RetrieveStatistics", true, strRet);
				return strRet;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method retrieves the specified statistics.
		/// </summary>
		/// <param name="statistics">List of statistics to retrieve</param>
		/// <returns>Statistics retrieved</returns>
		public override String RetrieveStatistics(StatisticCategories statistics)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "RetrieveStatistics", statistics);
				String strRet = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(nIndex, "RetrieveStatistics", true,strRet);
				return strRet;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method retrieves all of the statistics that are supported by the Device Service.
		/// </summary>
		/// <returns>Statistics retrieved</returns>
		public override String RetrieveStatistics()
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "RetrieveStatistics", null);
				String strRet = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(nIndex, "RetrieveStatistics", true, strRet);
				return strRet;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method resets the specified statistic.
		/// </summary>
		/// <param name="statistic">Name of the statistic to reset</param>
		public override void ResetStatistic(String statistic)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ResetStatistic", statistic);
				m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(nIndex, "ResetStatistic", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method resets the specified statistics.
		/// </summary>
		/// <param name="statistics">Array of statistic names to reset</param>
		public override void ResetStatistics(String[] statistics)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(nIndex, "ResetStatistics", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method resets the specified statistics.
		/// </summary>
		/// <param name="statistics">List of statistics to reset</param>
		public override void ResetStatistics(StatisticCategories statistics)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(nIndex, "ResetStatistics", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method resets all statistics.
		/// </summary>
		public override void ResetStatistics()
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "ResetStatistics", null);
				m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction(nIndex, "ResetStatistics", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method releases a device.
		/// </summary>
		public override void Release()
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "Release", null);
				m_objInnerService.Release();
				m_objHelper.ReturnFunction(nIndex, "Release", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method is used to communicate directly with a printer device.
		/// </summary>
		/// <param name="command">The command code</param>
		/// <param name="data">Integer or character data</param>
		/// <param name="obj">String or byte array</param>
		/// <returns>DirectIOData: Object that contains data that can be used to retrieve the result of this DirectIO call</returns>
		public override DirectIOData DirectIO(int command, int data, Object obj)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "DirectIO", command, data, obj);
				DirectIOData did = m_objInnerService.DirectIO(command, data, obj);
				// The DirectIOData result is logged as an object before it goes back to the
				// caller.
				m_objHelper.ReturnFunction(nIndex, "DirectIO", true, did);
				return did;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method opens the communication with the basic device and starts tracing.
		/// </summary>
		public override void Open()
		{
			//The definition of appSetting
			string strFileName = GetConfigurationProperty("mivolix.trace.file");
			// Each of the three settings returns null when absent; tracing is enabled only when
			// all three are present and parse.
			string strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
			string strTracingFlag = GetConfigurationProperty("mivolix.tracing");
			// Stays 0 when any setting is missing or a parse fails, so StartTrace always receives
			// a size even with tracing off.
			int nMaxSize = 0;
			bool nTracing = false;
			// If any one of the three is missing, parsing is skipped and tracing stays off.
			if ((strFileName != null) && (strMaxSize != null) && (strTracingFlag != null))
			{
				try
				{
					// The setting is in kilobytes; "512" gives 512 * 1024 = 524288 bytes.
					nMaxSize = Int32.Parse(strMaxSize) * 1024;
					// Boolean.Parse accepts only "true" or "false" in any case, with surrounding
					// spaces; anything else throws and turns tracing off.
					nTracing = Boolean.Parse(strTracingFlag);
				}
				catch (Exception)
				{
					// A bad size or flag turns tracing off instead of making Open fail, so a wrong
					// setting never stops the device from opening.
					nTracing = false;
				}
			}

			//The device name is assumed to be the registered logical device name
			string strDeviceName = null;
			// The registered logical name is handed to the helper together with the category and
			// the name set by a derived class.
			strDeviceName = GetConfigurationProperty("LogicalName");
			// Device information is set before StartTrace so the trace can be labelled from its
			// first record.
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strDeviceName);
			//Setting of off line tracing
			m_objHelper.StartTrace(nTracing, strFileName, nMaxSize);

			// The index is taken after StartTrace, so Open itself is numbered and logged when
			// tracing has just been switched on.
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "Open", null);
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(nIndex, "Open", false, null);
			}
			catch (Exception posE)
			{
				// The failure is recorded before EndTrace so it is part of what the trace holds
				// when it ends.
				m_objHelper.ThrowException(nIndex, posE);
				//The trace info is discarded when the state is not changed
				m_objHelper.EndTrace();
				// Open failed, so the trace begun above is ended before the exception goes to the
				// caller.
				throw posE;
			}
		}

		/// <summary>
		/// This method closes a device and releases all of its resources.<br/>
		/// When this method is called, the DeviceEnabled property is set to "False".
		/// </summary>
		public override void Close()
		{
			// Close is numbered and logged while tracing is still active; EndTrace runs only after
			// the wrapped Close succeeds.
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "Close", null);
				m_objInnerService.Close();
				// The return is logged before EndTrace, so the trace ends with Close's result.
				m_objHelper.ReturnFunction(nIndex, "Close", false, null);
				//Output all off line trace
				m_objHelper.EndTrace();
			}
			catch (Exception posE)
			{
				// If the wrapped Close throws, EndTrace is not reached and the trace stays active.
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}

		}

		/// <summary>
		/// This method locks the device to get exclusive access to it.
		/// </summary>
		/// <param name="timeout">The time within which to get exclusive control, in milliseconds.<br/>
		/// If this time elapses and no access has been achieved, an exception is returned.</param>
		public override void Claim(int timeout)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "Claim", timeout);
				m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction(nIndex, "Claim", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This method executes a diagnostic test on the device.
		/// </summary>
		/// <param name="level">The level of the health check.<br/>
		/// HCHK_INTERNAL, HCHK_EXTERNAL</param>
		/// <returns>The result of the health check</returns>
		public override string CheckHealth(HealthCheckLevel level)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(nIndex, "CheckHealth", level);
				String strRet = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(nIndex, "CheckHealth", true, strRet);
				return strRet;
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This event is fired upon completion of an output request.
		/// </summary>
		public override event OutputCompleteEventHandler OutputCompleteEvent
		{
			add
			{
				// The wrapped driver is subscribed only when the first application handler
				// arrives, so the driver's event is never hooked twice and is not hooked while no
				// one listens.
				if(TraceOutputCompleteEvent == null)
				{
					// The forwarder goes on the wrapped driver; the application's handler goes
					// only on the private event below.
					m_objInnerService.OutputCompleteEvent += new
						OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
				// Added after the check so the null test above still sees the state before this
				// handler.
				TraceOutputCompleteEvent += value;
			}
			remove  
			{
				// Removed first so the null test below sees whether this was the last handler.
				TraceOutputCompleteEvent -= value;
				if(TraceOutputCompleteEvent == null)
				{
					// A new delegate can unsubscribe the earlier one because delegates with the
					// same target and method compare equal.
					m_objInnerService.OutputCompleteEvent -= new
						OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
			}
		}

		/// <summary>
		/// Holds the application's handlers; the public event only adds to and removes from it.
		/// </summary>
		private event OutputCompleteEventHandler TraceOutputCompleteEvent;
		/// <summary>
		/// Runs on whatever thread the wrapped driver raises the event on; the event gets its own
		/// call number like a method call.
		/// </summary>
		private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
		{
			long nIndex = GetCallIndex();
			try
			{
				// The event is logged before the application handlers run, so a handler that
				// throws or blocks still leaves the event in the trace.
				m_objHelper.FireEvent(nIndex, "OutputCompleteEvent", e);
				// Handlers can all be removed between the driver raising the event and this line,
				// so the null check keeps an empty event from being invoked.
				if (TraceOutputCompleteEvent != null)
				{
					// sender is passed on unchanged, so handlers see the wrapped driver as sender,
					// not this object.
					TraceOutputCompleteEvent(sender, e);
				}
				// Logged only after every handler has returned, so the gap between FireEvent and
				// EndEvent is the time spent in application handlers.
				m_objHelper.EndEvent(nIndex, "OutputCompleteEvent", e);
			}
			catch (Exception posE)
			{
				// An exception from an application handler is logged and then rethrown to the
				// wrapped driver that raised the event.
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}
		
		/// <summary>
		/// This event is fired when an error occurs.
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			add
			{
				// Same first-handler hook-up as OutputCompleteEvent: the driver's ErrorEvent is
				// subscribed once, when the first handler arrives.
				if (TraceErrorEvent == null)
				{
					m_objInnerService.ErrorEvent += new
						DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
				TraceErrorEvent += value;
			}
			remove
			{
				// Removed first so the check sees whether the last handler is gone and the
				// driver's event can be released.
				TraceErrorEvent -= value;
				if (TraceErrorEvent == null)
				{
					m_objInnerService.ErrorEvent -= new
						DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
			}
		}
		private event DeviceErrorEventHandler TraceErrorEvent;
		/// <summary>
		/// Error events are logged before and after the handlers run, in the same way as
		/// output-complete events.
		/// </summary>
		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.FireEvent(nIndex, "ErrorEvent", e);
				if (TraceErrorEvent != null)
				{
					TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent(nIndex, "ErrorEvent", e);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}
		
		/// <summary>
		/// This event is fired when the device sends unsolicited data to the application.
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			add
			{
				// Same first-handler hook-up as the other events, for DirectIOEvent.
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent += new 
						DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				TraceDirectIOEvent += value;
			}
			remove  
			{
				TraceDirectIOEvent -= value;
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent -= new
						DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}
		private event DirectIOEventHandler TraceDirectIOEvent;
		/// <summary>
		/// The DirectIOEventArgs are logged before handlers run and again after them, so any change
		/// a handler makes to them shows in the end record.
		/// </summary>
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.FireEvent(nIndex, "DirectIOEvent", e);
				if (TraceDirectIOEvent != null)
				{
					TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(nIndex, "DirectIOEvent", e);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This event is fired when the status of a device changes.
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			add
			{
				// Same first-handler hook-up as the other events, for StatusUpdateEvent.
				if (TraceStatusUpdateEvent == null)
				{
					m_objInnerService.StatusUpdateEvent += new
						StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				TraceStatusUpdateEvent += value;
			}
			remove  
			{
				TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null)
				{
					m_objInnerService.StatusUpdateEvent -= new
						StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;
		/// <summary>
		/// Status updates are logged around the dispatch to the application handlers, under one
		/// call number.
		/// </summary>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
		{
			long nIndex = GetCallIndex();
			try
			{
				m_objHelper.FireEvent(nIndex, "StatusUpdateEvent", e);
				if (TraceStatusUpdateEvent != null)
				{
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(nIndex, "StatusUpdateEvent", e);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		/// <summary>
		/// This function draws ruled lines in a specified direction on the printer.
		/// </summary>
		/// <param name="station">Printer station, either PTR_S_RECEIPT or PTR_S_SLIP</param>
		/// <param name="positionList">string containing ruled line positions</param>
		/// <param name="direction">direction of ruled lines, either LineHorizontal or LineVertical</param>
		/// <param name="lineWidth">Specifies the width of the ruled line to be drawn in dots.</param>
		/// <param name="style">style of ruled lines</param>
		/// <param name="lineColor">color of line to draw</param>
		public override void DrawRuledLine(PrinterStation station, String positionList, LineDirection direction, int lineWidth, LineStyle style, int lineColor)
		{
			long nIndex = GetCallIndex();
			try
			{
				// All six arguments are logged in the order they are forwarded.
				m_objHelper.CallMethod(nIndex, "DrawRuledLine", station, positionList, direction, lineWidth, style, lineColor);
				m_objInnerService.DrawRuledLine(station, positionList, direction, lineWidth, style, lineColor);
				m_objHelper.ReturnFunction(nIndex, "DrawRuledLine", false, null);
			}
			catch (Exception posE)
			{
				m_objHelper.ThrowException(nIndex, posE);
				throw posE;
			}
		}

		#endregion

	}
}
