using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001m.check.image;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using System;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_14_0001m.check.scan;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;

namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// H6000II Service
	/// </summary>
	[ServiceObject(DeviceType.CheckScanner, "TM-H6000II", "MIVOLIX TM-H6000II Scanner", 1, 14)]
	public class H6000IIService : CommonCheckScannerService
	{

		#region Constructor and method

		/// <summary>
		/// This is a default constructor to create a new instance.
		/// </summary>
		public H6000IIService():base()
		{
			CommonProperties.ServiceObjectDescription = "TM-H6000II CheckScanner Service Driver,Copyright(c) Ixvomex Mivolix Corporation 2003-2023";
			CommonProperties.DeviceName = "TM-H6000II";
			CommonProperties.DeviceDescription = "MIVOLIX TM-H6000II Scanner";
			DevicePath = "MIVOLIX TM-H6000II Scanner";
		}

		/// <summary>
		/// Initialize for the setting data of the trimming.
		/// </summary>
		protected override void InitializeTrimSetting()
		{
			base.InitializeTrimSetting();
			// Set the clear areas of the white included.
			int[][] aaiSkipAreas = null;
			aaiSkipAreas = new int[5][];
			// Each pair appears to be a position and a length of an area skipped during trimming.
			// This is inferred from the comment above.
			aaiSkipAreas[0] = new int[]{  3,  17};
			aaiSkipAreas[1] = new int[]{157,  17};
			aaiSkipAreas[2] = new int[]{199, 198};
			aaiSkipAreas[3] = new int[]{422,  17};
			aaiSkipAreas[4] = new int[]{540,  16};
			m_aobjTrimConfig[0].SetSkipAreas(aaiSkipAreas);

			// Set the maximum search value of the trim area. (unit : 0.01mm)
			m_aobjTrimConfig[0].SetMaxLeft(256);
			m_aobjTrimConfig[0].SetMaxBottom(40);
		}

		/// <summary>
		/// Set the device functions.
		/// </summary>
		protected override void InitializeDeviceFunction()
		{
			base.InitializeDeviceFunction();
			// Monochrome scan units add color bit 2 and format bit 8 to the station's
			// capabilities.
			if ((m_objPrinterInit.GetOtherFunction() & (int)H6000IIParam.OtherFunction.IsMonochromeScanUnit) != 0)
			{
				ScanStation objStation = GetStationInstance(0);
				StationProperties objProperties = objStation.GetStationProperties();
				int iColor = objProperties.GetCapColor();
				iColor |= 2;
				objProperties.SetCapColor(iColor);

				int iFormat = objProperties.GetCapImageFormat();
				iFormat |= 8;
				objProperties.SetCapImageFormat(iFormat);

				objStation.SetStationProperties(objProperties); 
			}
		}

		/// <summary>
		/// Adjust the designation area of the command value.
		/// </summary>
		/// <param name="objRect">Designation area.</param>
		/// <returns>Destination area of the adjusting.</returns>
		protected override Rectangle AdjustCommandRectangle(Rectangle objRect)
		{
			if(objRect.IsEmpty)
			{
				return Rectangle.Empty;
			}

			// Adjustment of the destination area.
			int iRight = objRect.X;
			int iBottom = objRect.Y;
			int iWidth = objRect.Width;
			int iHeight = objRect.Height;

			int iDocumentHeight = 0;
			iDocumentHeight = m_objProperties.GetDocumentHeight();

			int iDocumentWidth = m_objProperties.GetDocumentWidth();

			int iQuality = m_objProperties.GetQuality();

			// All values are converted from dots to map units at the current quality, then divided
			// by Scale.
			iRight   = UnitConversion.ConvertDotToMap(iRight, UnitConversion.MicroMeterHa300, iQuality) / UnitConversion.Scale;
			iBottom  = UnitConversion.ConvertDotToMap(iBottom, UnitConversion.MicroMeterHa300, iQuality) / UnitConversion.Scale;
			iWidth   = UnitConversion.ConvertDotToMap(iWidth, UnitConversion.MicroMeterHa300, iQuality) / UnitConversion.Scale;
			iHeight  = UnitConversion.ConvertDotToMap(iHeight, UnitConversion.MicroMeterHa300, iQuality) / UnitConversion.Scale;

			int iAdjDocumentWidth = UnitConversion.ConvertDotToMap(iDocumentWidth, UnitConversion.MicroMeterHa300, iQuality) / UnitConversion.Scale;
			iDocumentHeight = UnitConversion.ConvertDotToMap(iDocumentHeight, UnitConversion.MicroMeterHa300, iQuality) / UnitConversion.Scale;

			// Coordinates are measured from the document's far edges, then rotated 90 degrees. X
			// and Y swap, and width and height swap.
			int iLeft = iAdjDocumentWidth - iRight - iWidth;
			int iTop  = iDocumentHeight   - iBottom - iHeight;

			// Rotate the area.
			iRight  = iLeft;
			iLeft   = iTop;
			int iTemp = iWidth;
			iWidth  = iHeight;
			iHeight = iTemp;

			// Position is rounded down to even and size rounded up to even. For example, left 7
			// becomes 6 and width 5 becomes 6.
			const int EVEN = ~1;
			iLeft   &= EVEN;
			iRight  &= EVEN;
			iWidth   = ((iWidth  + 1) & EVEN);
			iHeight  = ((iHeight + 1) & EVEN);
			
			// Adjustment of the invalid coordinates.
			const int MAX_LEFT = 98;
			const int MAX_RIGHT = 228;
			const int MAX_WIDTH = 100;
			const int MAX_HEIGHT = 230;

			if(MAX_LEFT < iLeft)
			{
				iLeft = MAX_LEFT;
			}
			else if(iLeft < 0)
			{
				// A negative origin is clipped to 0 and the overhang is taken off the size. Note
				// that iRight's overhang reduces the height.
				iWidth += iLeft;
				iLeft = 0;
			}

			if(MAX_RIGHT < iRight)
			{
				iRight = MAX_RIGHT;
			}
			else if(iRight < 0)
			{
				iHeight += iRight;
				iRight = 0;
			}

			if(iWidth <= 0)
			{
				// Sizes that collapse to zero or below become the minimum of 2. Otherwise the size
				// is clamped so origin plus size is at most 100 across or 230 down.
				iWidth = 2;
			}
			else if(MAX_WIDTH < iLeft + iWidth)
			{
				iWidth = MAX_WIDTH - iLeft;
			}

			if(iHeight <= 0)
			{
				iHeight = 2;
			}
			else if(MAX_HEIGHT < iRight + iHeight)
			{
				iHeight = MAX_HEIGHT - iRight;
			}


			// After rotation, iRight holds the Y coordinate of the rectangle.
			return new Rectangle(iLeft, iRight, iWidth, iHeight);
		}

		/// <summary>
		/// Check the setting value of "DirectIO" method of the destination.
		/// </summary>
		/// <param name="strRectString">Destination area.</param>
		/// <returns>Destination area.</returns>
		protected override Rectangle CheckAndCreateDIORectangle(string strRectString)
		{
			/////////////////////
			// Check parameters.
			if(!strRectString.Equals(""))
			{
				// A leading or trailing comma is rejected before the base class parses the string.
				// An empty string is passed through unchanged.
				if(strRectString.StartsWith(",") ||
					strRectString.EndsWith(","))
				{
					throw new PosControlException("The 3rd parameter is illegal.",ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
				}
			}
			return base.CheckAndCreateDIORectangle(strRectString);
		}

		/// <summary>
		/// Execute the mode shift.
		/// </summary>
		/// <param name="aiData">Shift mode.</param>
		/// <param name="objData">Reserved.</param>
		protected override void DirectIO_ChangeMode(int[] aiData, Object objData)
		{
			int iChangeTo = aiData[0];
			base.DirectIO_ChangeMode(aiData, objData);
			// The current station is refreshed after the mode change, because the change can alter
			// which station is in use.
			UpdateCurrentStation();
		}


		#endregion
	}
}
