namespace jp.co.mivolix.uposcommon.util
{
	using System;

	public class UnitConversion
	{	
		// Named by core v1_14_0001's TM-H6000II check scanner (values: the map mode and divisor core v1_12_0001's
		// TM-H6000II check scanner uses at the same place).
		public const int MicroMeterHa300 = 4;
		public const int Scale = 100;

		/// <param name="iValue">[IN] Conversion value</param>
		/// <param name="iMapModeType">[IN] Conversion format<br>
		/// 1 (Pixel - Printer's resolution)<br>
		/// 2 (Twip - 1/1440 inch)<br>
		/// 3 (1/1000 inch)<br>
		/// 4 (1/100 millimeter)</param>
		/// <param name="iDpi">[IN] Dots Per Inch - Printer's resolution</param>
		public static int ConvertMapToDot(int iValue, int iMapModeType, int iDpi)
		{
			// Converts a length in the given map mode into printer dots, rounding the magnitude
			// up. Example: 100 in mode 4 at 203 dpi gives (100*203 + 2539) / 2540 = 8, where the
			// exact value is 7.99.
			int iDotValue = iValue;
			int iDivideConstant = 0;
			
			bool bMinus = false;
			
			// The sign is removed first so rounding is away from zero, e.g. -100 gives -8.
			// Int32.MinValue makes Math.Abs throw OverflowException.
			if(iValue < 0)
			{
				iValue = System.Math.Abs(iValue);
				bMinus = true;
			}
			
			// Any other mode leaves the divisor at 0, and the division below throws
			// DivideByZeroException.
			switch(iMapModeType)
			{
				case 1:
					//DOTS per INCH / DPI
					iDivideConstant = iDpi;
					break;
				case 2:
					//TWIPS per INCH : Windows Specific
					iDivideConstant = 1440;
					break;
				case 3:
					// 1/1000inch per INCH
					iDivideConstant = 1000;
					break;
				case 4:
					// 1/100mm per INCH
					iDivideConstant = 2540;
					break;
			}
			
			//UPOS device Dots
			int iMaxDots = System.Int32.MaxValue / iDpi;
			
			// Oveerlow check for (iValue * iDpi)
			if( iValue > iMaxDots)
			{
				// Clamping keeps iValue * iDpi within Int32, so large inputs saturate at
				// Int32.MaxValue / iDpi dots.
				iValue = iMaxDots;
			}
			
			// Change Map to device Dots
			iDotValue = (iValue * iDpi + iDivideConstant - 1) / iDivideConstant;
			
			// Oveerlow check for device Dots
			if( iDotValue >= iMaxDots)
			{
				iDotValue = iMaxDots;
			}
			
			if(bMinus)
			{
				iDotValue *= -1;
			}
			
			return iDotValue;
		}
		
		/// <param name="iValue">[IN] Conversion value</param>
		/// <param name="iMapModeType">[IN] Conversion format<br>
		/// 1 (Pixel - Printer's resolution)<br>
		/// 2 (Twip - 1/1440 inch)<br>
		/// 3 (1/1000 inch)<br>
		/// 4 (1/100 millimeter)</param>
		/// <param name="iDpi">[IN] Dots Per Inch - Printer's resolution</param>
		public static int ConvertDotToMap(int iValue, int iMapModeType, int iDpi)
		{
			// Inverse conversion, truncating toward zero. Example: 8 dots in mode 4 at 203 dpi
			// gives 8*2540/203 = 100, so the example above round-trips.
			int iMapValue = iValue;
			int iMultiConstant = 0;
			
			bool bMinus = false;
			
			if(iValue < 0)
			{
				iValue = System.Math.Abs(iValue);
				bMinus = true;
			}

			// An unknown mode leaves the multiplier at 0, and computing iMaxVal throws
			// DivideByZeroException.
			switch(iMapModeType)
			{
				case 1:
					//DOTS per INCH / DPI
					iMultiConstant = iDpi;
					break;
				case 2:
					//TWIPS per INCH : Windows Specific
					iMultiConstant = 1440;
					break;
				case 3:
					// 1/1000inch per INCH
					iMultiConstant = 1000;
					break;
				case 4:
					// 1/100mm per INCH
					iMultiConstant = 2540;
					break;
			}
			
			//UPOS MAP mode Value
			int iMaxVal = System.Int32.MaxValue / iMultiConstant;
			
			// Oveerlow check for (iValue * iDpi)
			if( iValue > iMaxVal)
			{
				iValue = iMaxVal;
			}
			
			// Change device Dots to MAP mode
			iMapValue = (iValue * iMultiConstant) / iDpi;
			
			// Oveerlow check for device Dots
			if( iMapValue >= iMaxVal)
			{
				iMapValue = iMaxVal;
			}
			
			if(bMinus)
			{
				iMapValue *= -1;
			}
			
			return iMapValue;
		}

	}
}
