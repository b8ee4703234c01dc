using System;
using System.Collections;
using System.Drawing;
using jp.co.mivolix.upos.stat;
using jp.co.mivolix.upos.pntr.barcode;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
namespace jp.co.mivolix.upos.pntr.cmd
{
	/// <summary> <p>CommonPageModeManager control class for page mode.</p>
	/// 
	/// <p>Control the BasePageModeArea class to edit page mode print data.<br />
	/// Provide it as the function of outside.<br />
	/// Manage to indispensable information collection and setting to edit data.</p>
	/// 
	/// </summary>
	public class CommonPageModeManager:BasePageMode
	{
		/// <summary>Device specifications structure</summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct = null;
		
		/// <summary>Command creation instance</summary>
		protected BaseCommandCreator m_objCommandCreator = null;
		
		/// <summary>Image setting instance</summary>
		protected BaseSetBitmap m_objSetBitmap = null;
		
		/// <summary>Printer common control instance</summary>
		protected CommonPrinterService m_objCommonPrinterService = null;
		
		/// <summary>Statistics collection structure</summary>
		protected StatisticsPrintStruct m_objPrintStruct = null;
		
		/// <summary>Start printer setting</summary>
		protected BasePrinterSetting m_objStartPrinterSetting = null;
		
		/// <summary>End printer setting</summary>
		protected BasePrinterSetting m_objEndPrinterSetting = null;
		
		/// <summary>The latest printer setting using created command</summary>
		protected BasePrinterSetting m_objCurrentPrinterSetting = null;
		
		/// <summary>Page mode setting</summary>
		protected bool m_bPageMode = false;
		
		/// <summary>Target station index</summary>
		protected int m_iTargetStationIndex;
		
		/// <summary>Print area manage table</summary>
		protected Hashtable m_objPrintAreaTable = null;
		
		/// <summary>Maximum area of page mode</summary>
		protected Size m_objMaxPageModeSize = new Size(0, 0);
		
		/// <summary>Page mode direction</summary>
		protected int m_iPageModeDescriptor;
		
		/// <summary>Page mode density</summary>
		protected int m_iPageModeDensity;
		
		/// <summary>Command buffer</summary>
		protected ByteArray m_objCommandBuffer;
		
		/// <summary>Area during the command creation</summary>
		protected System.Drawing.Rectangle m_objCreateCommandArea;
		
		/// <summary>Emphasis</summary>
		protected int m_iEmphasis = 0;
		
		/// <summary>Constructor</summary>
		public CommonPageModeManager()
		{
			m_objCommandBuffer = new ByteArray();
			m_objCreateCommandArea = new System.Drawing.Rectangle();
			m_iEmphasis = 0;
		}
		
		/// <summary>Acquisition of print density</summary>
		/// <returns> Print density</returns>
		public virtual int GetDensity()
		{
			return m_iPageModeDensity;
		}
		
		/// <summary>Configuration of print density</summary>
		/// <param name="iPageModeDensity">Page mode density</param>
		/// <exception cref=""> PrinterCommandException </exception>
		public virtual void  SetDensity(int iPageModeDensity)
		{
			lock (this)
			{
				// Density cannot change inside page mode. Every area is created with the density
				// in effect at that time, and the begin command uses the same value.
				if (m_bPageMode == true)
				{
					throw new PrinterCommandException(- 1, "setDensity function called in PageMode");
				}
				m_iPageModeDensity = iPageModeDensity;
			}
		}
		
		/// <summary>Acquisition of target station setting</summary>
		/// <returns></returns>
		public virtual int GetStation()
		{
			return m_iTargetStationIndex;
		}
		
		/// <summary>Configuration of BaseSetBitmap instance</summary>
		/// <param name="objSetBitmap">BaseSetBitmapinstance</param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			lock (this)
			{
				if (objSetBitmap == null)
				{
					// A null instance is rejected with code 1004 and the parameter name, and the
					// previous instance stays in place.
					throw new IllegalParameterException(1004, "objSetBitmap");
				}
				m_objSetBitmap = objSetBitmap;
			}
		}
		
		/// <summary>Configuration of CommonPrinterService instance</summary>
		/// <param name="objCommonPrinterService">CommonPrinterServiceinstance</param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			lock (this)
			{
				if (objCommonPrinterService == null)
				{
					throw new IllegalParameterException(1004, "objCommonPrinterService");
				}
				m_objCommonPrinterService = objCommonPrinterService;
			}
		}
		
		/// <summary>Configuration of DeviceCapabilityStruct structure</summary>
		/// <param name="objDeviceCapabilityStruct">       </param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  SetDeviceCapability(DeviceCapabilityStruct objDeviceCapabilityStruct)
		{
			lock (this)
			{
				if (objDeviceCapabilityStruct == null)
				{
					throw new IllegalParameterException(1004, "objDeviceCapability");
				}
				m_objDeviceCapabilityStruct = objDeviceCapabilityStruct;
			}
		}
		
		/// <summary>Configuration of BaseCommandCreator instance</summary>
		/// <param name="objCommandCreator">BaseCommandCreatorinstance</param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			lock (this)
			{
				if (objCommandCreator == null)
				{
					throw new IllegalParameterException(1004, "objCommandCreator");
				}
				m_objCommandCreator = objCommandCreator;
			}
		}
		
		/// <summary>Configuration of Emphasis property</summary>
		/// <param name="iEmphasis">Emphasis property</param>
		public virtual void  SetEmphasis(int iEmphasis)
		{
			// No lock is taken. The value reaches areas only on their next append through
			// UpdateAreaProperties, and it is read when GetPageModeData builds its output.
			m_iEmphasis = iEmphasis;
		}
		
		/// <summary>Acquisition of the latest statistics collection structure</summary>
		/// <returns></returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			lock (this)
			{
				if (m_objPrintStruct == null)
				{
					return null;
				}
				
				// The caller gets a snapshot and the live counts are reset. Each call therefore
				// returns only the counts gathered since the previous call.
				StatisticsPrintStruct objStruct = (StatisticsPrintStruct) m_objPrintStruct.Clone();
				m_objPrintStruct.ResetCountData();
				return objStruct;
			}
		}
		
		/// <summary>Acquisition of page mode setting</summary>
		/// <returns></returns>
		public virtual bool IsPageMode()
		{
			return m_bPageMode;
		}
		
		/// <summary>Acquisition of the setting at the end of the print data</summary>
		/// <returns></returns>
		public virtual BasePrinterSetting GetEndSetting()
		{
			return m_objEndPrinterSetting;
		}
		
		/// <summary>Acquisition of the starting setting of print</summary>
		/// <returns></returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}
		
		/// <summary>Configuration of the starting setting of print</summary>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  SetStartSetting(BasePrinterSetting objStartPrinterSetting)
		{
			if (objStartPrinterSetting == null)
			{
				return ;
			}
			
			// The setting is cloned so that later changes to the caller's object do not affect
			// areas created from it. A null argument is ignored and leaves the previous start
			// setting in place.
			m_objStartPrinterSetting = (BasePrinterSetting) objStartPrinterSetting.Clone();
		}
		
		/// <summary>Acquisition of command buffer</summary>
		/// <returns> Command buffer</returns>
		protected virtual ByteArray GetCommandBuffer()
		{
			// The buffer is null after ClearCommandBuffer, and it is recreated here the first time
			// it is needed again.
			if (m_objCommandBuffer == null)
			{
				m_objCommandBuffer = new ByteArray();
			}
			return m_objCommandBuffer;
		}
		
		/// <summary>Initialization</summary>
		/// <param name="iStationIndex">         </param>
		/// <param name="objPrinterCommonProperties">       </param>
		public virtual void  InitializePageModeInstance(int iStationIndex, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				m_iTargetStationIndex = iStationIndex;
				// The station index is stored first because UpdateProperties reads the area size
				// and direction for that station.
				UpdateProperties(objPrinterCommonProperties);
				// Statistics start from a fresh structure for this station each time the instance
				// is initialized.
				m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
			}
		}
		
		/// <summary>Release of instance</summary>
		public virtual void  DeleteInstance()
		{
			lock (this)
			{
				DeleteAllPrintArea();
				// Areas are deleted before the buffer is cleared, and the references are set to
				// null afterwards, while the command creator can still be reached.
				ClearCommandBuffer();
				
				m_objDeviceCapabilityStruct = null;
				m_objCommandCreator = null;
				m_objSetBitmap = null;
				m_objPrintStruct = null;
				m_objStartPrinterSetting = null;
				m_objEndPrinterSetting = null;
				m_objCurrentPrinterSetting = null;
			}
		}
		
		/// <summary>Update of property</summary>
		/// <param name="objPrinterCommonProperties">The latest printer property</param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  UpdateProperties(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				
				Size objSize = objPrinterCommonProperties.GetPageModeArea(m_iTargetStationIndex);
				// The width and height are copied into a new Size. This maximum is passed to each
				// area when it is created.
				m_objMaxPageModeSize = new Size(objSize.Width, objSize.Height);
				
				m_iPageModeDescriptor = objPrinterCommonProperties.GetPageModeDescriptor(m_iTargetStationIndex);
			}
		}
		
		/// <summary>Append of print data</summary>
		/// <param name="strData">Print data</param>
		/// <param name="objPrinterSetting">Printer setting</param>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		public virtual void  AppendPrintData(System.String strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (strData == null)
				{
					throw new IllegalParameterException(1004, "strData");
				}
				if (objPrinterSetting == null)
				{
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				if (m_bPageMode == false)
				{
					throw new PrinterCommandException(- 1, "appendPrintData not in PageMode");
				}
				
				System.Drawing.Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				// Data goes to the area matching the current print area rectangle, which is
				// created if this rectangle was not seen before.
				BasePageModeArea objPageModeArea = GetPageModeArea(objArea);
				
				// Position, direction and emphasis are refreshed on every append, so changes made
				// between appends take effect for the next data.
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);
				// The printer service is handed to the area only for text data; the barcode and
				// bitmap paths do not set it.
				objPageModeArea.SetPrinterService(m_objCommonPrinterService);
				objPageModeArea.AppendPrintData(strData, objPrinterSetting, objPrinterCommonProperties);
			}
		}
		
		/// <summary>Append of barcode</summary>
		/// <param name="objBarcodeStruct">Barcode print structure</param>
		/// <param name="objPrinterSetting">Printer setting</param>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		public virtual void  AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objBarcodeStruct == null)
				{
					throw new IllegalParameterException(1004, "objBarcodeStruct");
				}
				if (objPrinterSetting == null)
				{
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				if (m_bPageMode == false)
				{
					throw new PrinterCommandException(- 1, "appendBarcodeData not in PageMode");
				}
				
				System.Drawing.Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				BasePageModeArea objPageModeArea = GetPageModeArea(objArea);
				
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);
				objPageModeArea.AppendBarcodeData(objBarcodeStruct, objPrinterSetting, objPrinterCommonProperties);
			}
		}
		
		/// <summary>Append of bitmap image</summary>
		/// <param name="objPageModeImageStruct">bitmap image data</param>
		/// <param name="objPrinterSetting">Printer setting</param>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		public virtual void  AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPageModeImageStruct == null)
				{
					throw new IllegalParameterException(1004, "objSidewayPrintImageStruct");
				}
				if (objPrinterSetting == null)
				{
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				if (m_bPageMode == false)
				{
					throw new PrinterCommandException(- 1, "appendBitmapData not in PageMode");
				}
				
				System.Drawing.Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				BasePageModeArea objPageModeArea = GetPageModeArea(objArea);
				
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);
				objPageModeArea.AppendBitmapData(objPageModeImageStruct, objPrinterSetting, objPrinterCommonProperties);
			}
		}
		
		/// <summary>Acquisition of page mode print data corresponding to the print area of page mode</summary>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		/// <returns>Page mode print command</returns>
		public virtual byte[] GetPageModeData(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (m_bPageMode == false)
				{
					// Outside page mode there is nothing to print, so no commands are produced.
					return new byte[0];
				}
				
				// Acquisition of the application printable area
				System.Drawing.Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				
				// Secure the area of the current print area
				BasePageModeArea objLastPageModeArea = GetPageModeArea(objArea);
				
				// Start with the command already buffered
				ByteArray objBuffer = new ByteArray();
				if (m_objCommandBuffer != null)
				{
					// Commands already produced by area clearing come first, ahead of the commands
					// for the areas still buffered.
					objBuffer.Append(m_objCommandBuffer.GetBytes());
				}
				
				// Keep the setting in effect before this call. The difference commands are built
				// from it, and it is put back after the end setting is captured, so calling
				// GetPageModeData again builds the same data from the same starting point.
				BasePrinterSetting objStartSetting = m_objCurrentPrinterSetting;
				//pagemodecmd・・・Ready to create print data command. 
				//The command created by this method is the difference command.
				AppendPageModePrintCommand(objBuffer);
				// Acquisition of setting at the end of printing
				m_objEndPrinterSetting = (BasePrinterSetting) m_objCurrentPrinterSetting.Clone();
				// Resetting of setting at the end of printing and starting print
				m_objCurrentPrinterSetting = objStartSetting;
				byte[] bBuffer = objBuffer.GetBytes();
				// With nothing buffered, no page mode begin or print command is sent, and an empty
				// array is returned.
				if (bBuffer.Length == 0)
				{
					return bBuffer;
				}
				
				ByteArray objPageBuffer = new ByteArray();
				
				// Printable area setting
				//pagemodecmd・・・Obtains the command which sets the size of the printout area.
				objPageBuffer.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(objArea.Width, objArea.Height, 0, 1));
				
				// Page mode mode setting
				//pagemodecmd・・・Obtain the command to start page mode. 
				//The printer changes from standerd mode to page mode.
				objPageBuffer.Append(m_objCommandCreator.GetCommandPageModeBegin(m_iPageModeDensity));
				
				// Append print data
				//pagemodecmd・・・Attach the print data command you made before.
				objPageBuffer.Append(bBuffer);
				
				// Emphasis on
				if (m_iEmphasis == 1)
				{
					//Specification of the emphasis for return commands of ESC F
					int iFontIndex = m_objEndPrinterSetting.GetFontIndex();
					// Bold is turned on with the font of the end setting just before the page
					// print command and off again right after it. This happens only when emphasis
					// is exactly 1.
					objPageBuffer.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, m_iTargetStationIndex));
				}
				
				// print and return to standerd mode
				//pagemodecmd・・・Obtain the command to print with page mode.<br>
				//	The print data command added above is sent to the printer.
				objPageBuffer.Append(m_objCommandCreator.GetCommandPagePrint());
				
				// Emphasis on
				if (m_iEmphasis == 1)
				{
					//Specification of the emphasis for return commands of ESC F
					int iFontIndex = m_objEndPrinterSetting.GetFontIndex();
					objPageBuffer.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, m_iTargetStationIndex));
				}
				
				return objPageBuffer.GetBytes();
			}
		}
		
		/// <summary>Configuration of print control</summary>
		/// <param name="iControl">Operation</param>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  SetMode(int iControl, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				bool bPageMode = false;
				switch (iControl)
				{
					
					// Codes 1 and 2 both enter page mode, 3 and 4 both leave it, and any other
					// value throws.
					case 3: // exit
						bPageMode = false;
						break;
					
					case 1: // initialize
						bPageMode = true;
						break;
					
					case 2: // initialize and print
						bPageMode = true;
						break;
					
					case 4: // cancel
						bPageMode = false;
						break;
					
					default: 
						throw new IllegalParameterException(1004, "iControl");
					
				}
				
				// Leaving page mode, by exit or cancel, discards all buffered areas and commands.
				// Entering it makes sure an area exists for the current print area.
				if (bPageMode == false)
				{
					DeleteAllPrintArea();
					ClearCommandBuffer();
				}
				else
				{
					Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
					GetPageModeArea(objArea);
				}
				
				// The mode flag changes only after the control code is accepted, so an invalid
				// code leaves the mode unchanged.
				m_bPageMode = bPageMode;
			}
		}
		
		/// <summary>Cancel of print data at the area of specified page mode</summary>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		/// <exception cref=""> IllegalParameterException </exception>
		public virtual void  ClearPrintArea(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				
				//Acquisition of the specified range
				System.Drawing.Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				//Acquisition of the printable area
				System.Drawing.Size objModeArea = objPrinterCommonProperties.GetPageModeArea(m_iTargetStationIndex);
				//When the whole page mode area is specified, delete all and end
				if (objModeArea.Equals(objArea.Size))
				{
					//Free the command buffer
					ClearCommandBuffer();
					//Delete the print area buffered
					DeleteAllPrintArea();
					//Secure new buffer
					GetPageModeArea(objArea);
					return ;
				}
				
				// Delete the area specified
				DeletePrintArea(objArea);
				
				// Acquisition of the area of created command
				IEnumerator objEnum = new ArrayList(m_objPrintAreaTable.Keys).GetEnumerator();
				// The keys are copied into an ArrayList above because DeletePrintArea inside this
				// loop removes entries from the table, and enumerating the live key collection
				// would then fail.
				System.Drawing.Rectangle objTmpArea = new System.Drawing.Rectangle(0, 0, 0, 0);
				//Reset of the command generation area in pageArea
				System.Drawing.Rectangle objCurrentCommandArea = new System.Drawing.Rectangle(m_objCreateCommandArea.Location, m_objCreateCommandArea.Size);
				
				bool bRequiredCommand = false;
				while (objEnum.MoveNext() == true)
				{
					objTmpArea = (System.Drawing.Rectangle) objEnum.Current;
					// Empty rectangles are skipped and add nothing to the command area.
					if (objTmpArea.IsEmpty == false)
					{
						// Delete all data in the specified area, when the print area buffered is included within the specified range with the print area
						if (objArea.Contains(objTmpArea) == true)
						{
							// Areas lying completely inside the cleared range are dropped without
							// producing commands.
							DeletePrintArea(objTmpArea);
						}
						// If the print area buffered is included in the specified range with the print area only part, adjust the command again
						else if (objTmpArea.IntersectsWith(objArea) == true)
						{
							// Because of the command already created, change the creation method of the command by generation of one command for area.
							bRequiredCommand = true;
						}
						
						// Acquisition of the command creation area
						if (objCurrentCommandArea.IsEmpty == true)
						{
							objCurrentCommandArea = objTmpArea;
						}
						else
						{
							// Union gives the smallest rectangle covering both. For example,
							// (0,0,100,50) and (50,40,100,50) give (0,0,150,90).
							objCurrentCommandArea = System.Drawing.Rectangle.Union(objCurrentCommandArea, objTmpArea);
						}
					}
				}
				
				// A partial overlap cannot be removed from buffered data. Instead, all areas are
				// turned into commands, the clear command for the range is appended after them,
				// and the area objects are dropped, so the clear takes effect on the printer over
				// what was already drawn.
				if (bRequiredCommand == true)
				{
					// Add existing buffer command
					ByteArray objBuffer = GetCommandBuffer();
					AppendPageModePrintCommand(objBuffer);
					AppendClearAreaCommand(objBuffer, objArea);
					DeleteAllPrintArea();
					m_objCreateCommandArea = objCurrentCommandArea;
				}
				else
				{
					//Edit the command with only area clear, when the area overlaps the command creation area
					if (m_objCreateCommandArea.IntersectsWith(objArea))
					{
						ByteArray objBuffer = GetCommandBuffer();
						AppendClearAreaCommand(objBuffer, objArea);
					}
					else
					{
						//Secure new buffer when there is no overlap
						GetPageModeArea(objArea);
					}
				}
			}
		}
		
		/// <summary>Create a new PageModeAreainstance</summary>
		/// <param name="objArea">Print area</param>
		/// <returns> BasePageModeArea class instance</returns>
		protected virtual BasePageModeArea CreatePageModeAreaInstance(System.Drawing.Rectangle objArea)
		{
			BasePageModeArea objPageModeArea = null;
			
			// Generate CommonPageModeArea
			objPageModeArea = new CommonPageModeArea();
			// Initialization
			objPageModeArea.InitializePageMode(m_iTargetStationIndex, m_objMaxPageModeSize, m_iPageModeDensity);
			// Set each Instance
			try
			{
				// If a setter throws IllegalParameterException, the setters after it are skipped
				// without notice. The area is still returned and stored in the table.
				objPageModeArea.SetCommandCreator(m_objCommandCreator);
				objPageModeArea.SetDeviceCapability(m_objDeviceCapabilityStruct);
				objPageModeArea.SetImageInstance(m_objSetBitmap);
				// The start setting must be set before the first area is created, because Clone is
				// called on it here. Each area gets its own copy.
				objPageModeArea.SetStartSetting((BasePrinterSetting) m_objStartPrinterSetting.Clone());
				objPageModeArea.SetPageModeArea(objArea);
			}
			catch (IllegalParameterException)
			{
				// NOP
			}
			
			return objPageModeArea;
		}
		
		/// <summary>Update of area propaty</summary>
		/// <param name="objPageModeArea">PageMode area</param>
		/// <param name="objPrinterCommonProperties">       Printer property</param>
		protected virtual void  UpdateAreaProperties(BasePageModeArea objPageModeArea, PrinterCommonProperties objPrinterCommonProperties)
		{
			objPageModeArea.SetHorizontalPosition(objPrinterCommonProperties.GetPageModeHorizontalPosition(m_iTargetStationIndex));
			objPageModeArea.SetVerticalPosition(objPrinterCommonProperties.GetPageModeVerticalPosition(m_iTargetStationIndex));
			objPageModeArea.SetPrintDirection(objPrinterCommonProperties.GetPageModePrintDirection(m_iTargetStationIndex));
			objPageModeArea.SetEmphasis(m_iEmphasis);
		}
		
		/// <summary>Acquisition of CommonPageModeArea instance corresponding to the print area</summary>
		/// <param name="objArea">Print area</param>
		/// <returns> BasePageModeArea class instance</returns>
		protected BasePageModeArea GetPageModeArea(System.Drawing.Rectangle objArea)
		{
			BasePageModeArea objPageModeArea = null;
			if (m_objPrintAreaTable != null)
			{
				if (m_objPrintAreaTable.ContainsKey(objArea) == true)
				{
					objPageModeArea = (BasePageModeArea) m_objPrintAreaTable[objArea];
				}
			}
			else
			{
				m_objPrintAreaTable = new Hashtable();
			}
			
			if (objPageModeArea == null)
			{
				objPageModeArea = CreatePageModeAreaInstance(objArea);
				// Rectangle compares by value, so a later request for the same location and size
				// reuses this area instead of creating a new one.
				m_objPrintAreaTable.Add(objArea, objPageModeArea);
			}
			
			return objPageModeArea;
		}
		
		/// <summary>Delete of the print area buffered</summary>
		/// <param name="objArea">Print area</param>
		protected virtual void  DeletePrintArea(System.Drawing.Rectangle objArea)
		{
			if ((m_objPrintAreaTable != null) && (m_objPrintAreaTable.ContainsKey(objArea) == true))
			{
				// The area object is kept after its key is removed, so its area is set again and
				// its data flushed before it goes out of scope.
				BasePageModeArea objPageModeArea = (BasePageModeArea) m_objPrintAreaTable[objArea];
				m_objPrintAreaTable.Remove(objArea);
				//Edit the command for clear
				objPageModeArea.SetPageModeArea(objArea);
				//Delete the area object
				m_objPrintAreaTable.Remove(objArea);
				
				//Flush the page mode data of the area
				objPageModeArea.FlushPageModeData();
			}
		}
		
		/// <summary>Delete of all print area buffered</summary>
		protected virtual void  DeleteAllPrintArea()
		{
			if (m_objPrintAreaTable != null)
			{
				IEnumerator objEnum = m_objPrintAreaTable.Keys.GetEnumerator();
				while (objEnum.MoveNext())
				{
					DeletePrintArea((System.Drawing.Rectangle) objEnum.Current);
					
					// DeletePrintArea removes the key from the table, which invalidates this
					// enumerator, so a fresh one is taken after every removal and the loop runs
					// until the table is empty.
					objEnum = m_objPrintAreaTable.Keys.GetEnumerator();
				}
				m_objPrintAreaTable.Clear();
			}
		}
		
		/// <summary>Acquisition of the print area commands added to receive buffer</summary>
		/// <param name="objBuffer">Command receive buffer</param>
		protected virtual void  AppendPageModePrintCommand(ByteArray objBuffer)
		{
			BasePageModeArea objPageModeArea = null;
			IEnumerator objEnum = m_objPrintAreaTable.Keys.GetEnumerator();
			BasePrinterSetting objLastSetting = m_objCurrentPrinterSetting;
			BasePrinterSetting objNextSetting = null;
			BasePrinterSetting objStartSetting = null;
			System.Drawing.Rectangle objArea = new System.Drawing.Rectangle(0, 0, 0, 0);
			long lProperty = 0;
			
			//Original setting acquisition
			if (objLastSetting == null)
			{
				// When no command has been built since the last clear, the difference is taken
				// against the start setting, so SetStartSetting must have been called.
				objLastSetting = m_objStartPrinterSetting;
			}
			// The independent properties are always emitted before the first area. Differences are
			// then ORed in and sent only when some bit is set, and the accumulator is cleared once
			// they are written.
			lProperty = objLastSetting.GetIndependentProperties();
			
			while (objEnum.MoveNext() == true)
			{
				objPageModeArea = (BasePageModeArea) m_objPrintAreaTable[objEnum.Current];
				objArea = objPageModeArea.GetPageModeArea();
				//Add the command created
				if (objArea.IsEmpty == false)
				{
					objStartSetting = objPageModeArea.GetStartSetting();
					lProperty = (lProperty | objLastSetting.CompareProperties(objStartSetting));
					
					if (lProperty != 0)
					{
						//pagemodecmd・・・Specify the difference in print data command.
						//This is the command that specifies the difference with the previous setting.
						objBuffer.Append(m_objCommandCreator.GetAppendedCommand(lProperty, objStartSetting));
						// Initialization
						lProperty = 0;
					}
					// Append print data
					//pagemodecmd・・・Add print data commands for each printing sections.
					objBuffer.Append(objPageModeArea.GetPageModeData());
					
					// Update of print count
					UpdateStatisticsCount(objPageModeArea.GetStatisticsPrintStruct());
					
					// Replace the setting using
					objNextSetting = objPageModeArea.GetPrintSetting();
					// An area that reports no print setting leaves the previous setting as the
					// base for the next difference.
					if (objNextSetting != null)
					{
						objLastSetting = objNextSetting;
					}
				}
			}
			
			// A clone is stored so that later changes to the area's setting object do not alter
			// the recorded current setting.
			m_objCurrentPrinterSetting = (BasePrinterSetting) objLastSetting.Clone();
		}
		
		/// <summary>Release of command buffer</summary>
		protected virtual void  ClearCommandBuffer()
		{
			// Clearing the current setting makes the next difference start again from the start
			// setting. The buffer itself is rebuilt on demand by GetCommandBuffer.
			m_objCurrentPrinterSetting = null;
			m_objCommandBuffer = null;
			m_objCreateCommandArea = new System.Drawing.Rectangle();
		}
		
		/// <summary>Addition of print clear command</summary>
		/// <param name="objBuffer">Command receive buffer</param>
		/// <param name="objArea">Print area</param>
		protected virtual void  AppendClearAreaCommand(ByteArray objBuffer, System.Drawing.Rectangle objArea)
		{
			// Command creation (Page mode area setting)
			objBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));
			// Command creation (Clear page mode data)
			objBuffer.Append(m_objCommandCreator.GetCommandPageModeClear());
		}
		
		/// <summary>Update of the number of print data sent to the printer</summary>
		/// <param name="objStatistics">Statistics collection structure</param>
		protected virtual void  UpdateStatisticsCount(StatisticsPrintStruct objStatistics)
		{
			// Areas without statistics leave the counts unchanged.
			if (objStatistics == null)
			{
				return ;
			}
			
			// Update of each print count
			m_objPrintStruct.SetBarCodePrintedCount(objStatistics.GetBarCodePrintedCount());
			m_objPrintStruct.SetCharPrintedCount(objStatistics.GetCharPrintedCount());
			m_objPrintStruct.SetLineFeedCount(objStatistics.GetLineFeedCount());
			m_objPrintStruct.SetLinePrintedCount(objStatistics.GetLinePrintedCount());
			m_objPrintStruct.SetRecPaperCutCount(objStatistics.GetRecPaperCutCount());
			m_objPrintStruct.SetStampFireCount(objStatistics.GetStampFireCount());
		}
	}
}
