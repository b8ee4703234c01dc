/*
 * Holds one printer's current readings and identity as plain fields with get/set pairs: three ASB
 * values (plain, extended and ink), device settings, model and firmware identifiers, descriptive
 * strings, an eight-by-eight byte memory-switch table and two function bit sets. Almost every
 * integer starts at 0x80000000, the same value PrinterInitializeConst uses for
 * PTR_INIT_NO_INFORMATION, so a caller can tell a field that was never set from a real value; the
 * image communication type starts at -1 and the strings at null instead. The ASB values, the
 * language type and the two function sets have Remove methods that clear the given bits with
 * AND-NOT, and the function sets also have Add methods that OR bits in, so callers can build them
 * flag by flag. The three ASB fields are volatile, so a value written on one thread is seen by
 * reads on another without a lock. No method checks or converts its argument.
 */
using System;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	/// <summary>
	/// Current device information owns CLASS
	/// </summary>
	public class DeviceInfo
	{
		// Constant for judging for initialization
		/// <summary>
		/// Null seat
		/// </summary>
		protected volatile int m_iCurrentASB = unchecked((int) 0x80000000);
		/// <summary>
		/// Null seat
		/// </summary>
		protected volatile int m_iCurrentExtASB = unchecked((int) 0x80000000);
		/// <summary>
		/// Null seat
		/// </summary>
		protected volatile int m_iCurrentInkASB = unchecked((int) 0x80000000);

		// implementation
		/// <summary>
		/// Color setting
		/// </summary>
		protected int m_iDeviceColorSetting = unchecked((int) 0x80000000);
		/// <summary>
		/// Language setting
		/// </summary>
		protected int m_iDeviceLanguageType = unchecked((int) 0x80000000);
		/// <summary>
		/// Receipt paper size
		/// </summary>
		protected int m_iDeviceRecPaperSize = unchecked((int) 0x80000000);
		/// <summary>
		/// Auto power-off time
		/// </summary>
		protected int m_iDeviceAutoPowerOff = unchecked((int) 0x80000000);
		/// <summary>
		/// Null seat
		/// </summary>
		protected int m_iDeviceSharpnessWith = unchecked((int) 0x80000000);
		/// <summary>
		/// Null seat
		/// </summary>
		protected int m_iDeviceImageCommType = - 1;
		/// <summary>
		/// Firmware version information
		/// </summary>
		protected int m_iFirmID = unchecked((int) 0x80000000);
		/// <summary>
		/// Model ID
		/// </summary>
		protected int m_iDeviceID = unchecked((int) 0x80000000);
		/// <summary>
		/// Type ID
		/// </summary>
		protected int m_iTypeID = unchecked((int) 0x80000000);
		/// <summary>
		/// Variable model information (models with built-in RAM)
		/// </summary>
		protected int m_iCustomID = unchecked((int) 0x80000000);
		/// <summary>
		/// Model information (security information)
		/// </summary>
		protected long m_lTypeInfo = unchecked((int) 0x80000000);

		// string (DK)
		/// <summary>
		/// Firmware version
		/// </summary>
		protected string m_strFirmVersion;
		/// <summary>
		/// Boot version
		/// </summary>
		protected string m_strBootVersion;
		/// <summary>
		/// Manufacturer
		/// </summary>
		protected string m_strManufacturerName;
		/// <summary>
		/// Model name
		/// </summary>
		protected string m_strDeviceName;
		/// <summary>
		/// Serial number
		/// </summary>
		protected string m_strSerialNo;

		/// <summary>
		/// Eight rows of eight bytes, all holding the same preset value; SetMemorySwitch replaces
		/// the whole table and GetMemorySwitch returns it as stored.
		/// </summary>
		protected byte[][] m_abyCurrentMemorySwitch = new byte[][]{new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32},
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}, 
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}, 
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}, 
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}, 
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}, 
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}, 
            new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32}};
		
		/// <summary>
		/// Judgment of slip function
		/// </summary>
		protected int m_iSlipFunction = unchecked((int) 0x80000000);
		/// <summary>
		/// Null seat
		/// </summary>
		protected int m_iOtherFunction = unchecked((int) 0x80000000);
		/// <summary>
		/// Model ID
		/// </summary>
		protected int m_iDeviceID36 = unchecked((int) 0x80000000);
		
		public virtual int GetASB()
		{
			return m_iCurrentASB;
		}
		public virtual void  SetASB(int iASB)
		{
			m_iCurrentASB = iASB;
		}
		/// <summary>
		/// Clears only the bits set in iASB and keeps the rest: from the initial 0x80000000,
		/// RemoveASB(0x80000000) gives 0, while RemoveASB(1) leaves the value unchanged.
		/// </summary>
		public virtual void  RemoveASB(int iASB)
		{
			m_iCurrentASB &= ~ (iASB);
		}
		
		public virtual int GetExtASB()
		{
			return m_iCurrentExtASB;
		}
		public virtual void  SetExtASB(int iExtASB)
		{
			m_iCurrentExtASB = iExtASB;
		}
		public virtual void  RemoveExtASB(int iExtASB)
		{
			m_iCurrentExtASB &= ~ (iExtASB);
		}
		
		public virtual int GetInkASB()
		{
			return m_iCurrentInkASB;
		}
		public virtual void  SetInkASB(int iInkASB)
		{
			m_iCurrentInkASB = iInkASB;
		}
		public virtual void  RemoveInkASB(int iInkASB)
		{
			m_iCurrentInkASB &= ~ (iInkASB);
		}

		public virtual void  SetColorSetting(int iColorSetting)
		{
			m_iDeviceColorSetting = iColorSetting;
		}
		
		public virtual int GetColorSetting()
		{
			return m_iDeviceColorSetting;
		}

		public virtual int GetLanguageType()
		{
			return m_iDeviceLanguageType;
		}
		public virtual void  SetLanguageType(int iLanguageType)
		{
			m_iDeviceLanguageType = iLanguageType;
		}
		/// <summary>
		/// SetLanguageType replaces the whole value, so a caller that wants several PTR_FONT_*
		/// flags must pass them already ORed together; this method only clears the bits given.
		/// </summary>
		public virtual void  RemoveLanguageType(int iLanguageType)
		{
			m_iDeviceLanguageType &= ~ (iLanguageType);
		}


		public virtual int GetReceiptPaperSize()
		{
			return m_iDeviceRecPaperSize;
		}
		public virtual void  SetReceiptPaperSize(int iReceiptPaperSize)
		{
			m_iDeviceRecPaperSize = iReceiptPaperSize;
		}

		public virtual void  SetAutoPowerOff(int iPowerOff)
		{
			m_iDeviceAutoPowerOff = iPowerOff;
		}
		public virtual int GetAutoPowerOff()
		{
			return m_iDeviceAutoPowerOff;
		}

		public virtual int GetSharpness()
		{
			return m_iDeviceSharpnessWith;
		}
		public virtual void  SetSharpness(int iSharpnessWith)
		{
			m_iDeviceSharpnessWith = iSharpnessWith;
		}
		/// <summary>
		/// Returns -1 until set, unlike the other integer getters here, which return 0x80000000.
		/// </summary>
		public virtual int GetImageCommType()
		{
			return m_iDeviceImageCommType;
		}
		public virtual void SetImageCommType(int iImageCommType)
		{
			m_iDeviceImageCommType = iImageCommType;
		}
		
		
		public virtual int GetFirmID()
		{
			return m_iFirmID;
		}
		public virtual void  SetFirmID(int iFirmID)
		{
			m_iFirmID = iFirmID;
		}
		
		public virtual int GetDeviceID()
		{
            return m_iDeviceID;
		}
		public virtual void  SetDeviceID(int iDeviceID)
		{
			m_iDeviceID = iDeviceID;
		}
		
		public virtual int GetTypeID()
		{
			return m_iTypeID;
		}
		public virtual void  SetTypeID(int iTypeID)
		{
			m_iTypeID = iTypeID;
		}
		
		public virtual int GetCustomID()
		{
			return m_iCustomID;
		}
		public virtual void  SetCustomID(int iCustomID)
		{
			m_iCustomID = iCustomID;
		}
		
		/// <summary>
		/// The field is a long initialized from the int 0x80000000, which sign-extends, so an unset
		/// value reads as -2147483648, the same number the int getters return when unset.
		/// </summary>
		public virtual long GetTypeInfo()
		{
			return m_lTypeInfo;
		}
		public virtual void  SetTypeInfo(long lTypeInfo)
		{
			m_lTypeInfo = lTypeInfo;
		}

		
		public virtual System.String GetFirmVersion()
		{
			return m_strFirmVersion;
		}
		public virtual void  SetFirmVersion(System.String strFirmVersion)
		{
			m_strFirmVersion = strFirmVersion;
		}
		
		public virtual System.String GetBootVersion()
		{
			return m_strBootVersion;
		}
		public virtual void  SetBootVersion(System.String strBootVersion)
		{
			m_strBootVersion = strBootVersion;
		}

		
		public virtual System.String GetManufacturerName()
		{
			return m_strManufacturerName;
		}
		public virtual void  SetManufacturerName(System.String strManufacturerName)
		{
			m_strManufacturerName = strManufacturerName;
		}
		
		public virtual System.String GetDeviceName()
		{
			return m_strDeviceName;
		}
		public virtual void  SetDeviceName(System.String strDeviceName)
		{
			m_strDeviceName = strDeviceName;
		}
		
		public virtual System.String GetSerialNo()
		{
			return m_strSerialNo;
		}
		public virtual void  SetSerialNo(System.String strSerialNo)
		{
			m_strSerialNo = strSerialNo;
		}

		/// <summary>
		/// Returns the stored table itself, not a copy, so writing into the result changes this
		/// object's switches.
		/// </summary>
		public virtual byte[][] GetMemorySwitch()
		{
			return m_abyCurrentMemorySwitch;
		}
		/// <summary>
		/// Copies the outer array and then each row, so later changes to the caller's arrays don't
		/// reach the stored table; a null argument or a null row throws NullReferenceException, and
		/// rows of any length are accepted.
		/// </summary>
		public virtual void  SetMemorySwitch(byte[][] abyCurrentMemorySwitch)
		{
			byte[][] tmp = (byte[][]) abyCurrentMemorySwitch.Clone();
			for (int i = 0; i < abyCurrentMemorySwitch.Length; i++)
			{
				tmp[i] = (byte[]) abyCurrentMemorySwitch[i].Clone();
			}
			m_abyCurrentMemorySwitch = tmp;
		}

		public virtual int GetSlipFunction()
		{
			return m_iSlipFunction;
		}
		public virtual void  SetSlipFunction(int iSlipFunction)
		{
			m_iSlipFunction = iSlipFunction;
		}
		/// <summary>
		/// ORs the bits in; while the field still holds 0x80000000 that top bit stays set unless
		/// RemoveSlipFunction(0x80000000) runs first, as PrinterPreInitialization does. E.g. 0 |
		/// PTR_FUNC_VALIDATION (2) | PTR_FUNC_MICR (8) = 10.
		/// </summary>
		public virtual void AddSlipFunction(int iSlipFunction)
		{
			m_iSlipFunction |= iSlipFunction;
		}
		public virtual void RemoveSlipFunction(int iSlipFunction)
		{
			m_iSlipFunction &= ~(iSlipFunction);
		}

		public virtual int GetOtherFunction()
		{
			return m_iOtherFunction;
		}
		public virtual void  SetOtherFunction(int iOtherFunction)
		{
			m_iOtherFunction = iOtherFunction;
		}
		/// <summary>
		/// Same OR rule as AddSlipFunction; callers pass PTR_FUNC_* bits such as PTR_FUNC_LABEL
		/// (256) or PTR_FUNC_CUTTER (4096).
		/// </summary>
		public virtual void AddOtherFunction(int iOtherFunction)
		{
			m_iOtherFunction |= iOtherFunction;
		}
		public virtual void RemoveOtherFunction(int iOtherFunction)
		{
			m_iOtherFunction &= ~(iOtherFunction);
		}

		public virtual int GetDeviceID36()
		{
			return m_iDeviceID36;
		}
		/// <summary>
		/// Kept apart from m_iDeviceID: setting one does not change the other.
		/// </summary>
		public virtual void SetDeviceID36(int iDeviceID)
		{
			m_iDeviceID36 = iDeviceID;
		}
	}
}
