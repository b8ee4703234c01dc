namespace jp.co.mivolix.upos.T20.disp
{
	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.disp;
	using Microsoft.PointOfService;

	/// <summary>
	/// This is a service class of "DM-D110".<br></br>
	/// It is configured as final class because it is the bottom end Service Class.
	/// </summary>
	[ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D110(TM-T20)", "MIVOLIX DM-D110 Display", 1, 11)]	
	public class DMD110Service : CommonDMD100Service
	{
		/// <summary>
		///  Constructor Function <br></br>
		/// It executes processing which sets Device Information.<br></br>
		/// </summary>
		public DMD110Service() : base() 
		{
			// ---------------------------------------------------------
			// Please Set ServiceObjectDescription
			// ---------------------------------------------------------
			this.CommonProperties.ServiceObjectDescription = "DM-D110 LineDisplay Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2000-2011";
			
			// ---------------------------------------------------------
			// Please Set DeviceDescription
			// ---------------------------------------------------------
			this.CommonProperties.DeviceDescription = "MIVOLIX DM-D110 LineDisplay";
			
			// ---------------------------------------------------------
			// Please Set DeviceName
			// ---------------------------------------------------------
			this.CommonProperties.DeviceName = "DM-D110";
		}

		/// <summary>
		/// Initialize Property Value. <br></br>
		/// Property value is defined with Device Property Definition File.<br></br>
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// ---------------------------------------------------------
			// Please add Code to update Value of Device Property.
			// ---------------------------------------------------------
			base.InitializePropertyValue();

			// ---------------------------------------------------------
			// Please Set Character Set List. 
			// ---------------------------------------------------------
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[]{437, 850, 852, 858, 860, 863, 865, 866, 932, 999, 1252});
		}

		/// <summary>
		/// Get max glyph count.
		/// The max glyph count is defined with definition data.
		/// </summary>
		/// <returns>max glyph count array</returns>
		protected override int[] GetMaxGlyphCount()
		{
			// ---------------------------------------------------------
			// Please add Code to update Value of Device Property.
			// ---------------------------------------------------------
			int[] aiMaxGlyphRows = new int[m_iSupportFontCount];

			// Font A
			aiMaxGlyphRows[CommonLineDisplayConst.LDSP_FONT_A_INDEX]  = 95;
	
			// Only the Font A slot is set here. The array length comes from m_iSupportFontCount,
			// which the base class sets. If the base class reports more than one font, every other
			// slot stays 0, so that font has no custom glyphs. The value 95 is the count of
			// characters from ' ' to '~' inclusive (0x7E - 0x20 + 1 = 95).
			return aiMaxGlyphRows;
		}
	}
}
