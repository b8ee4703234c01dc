namespace jp.co.mivolix.upos.T20.disp
{
	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.disp;
	using Microsoft.PointOfService;

	/// <summary>
	/// This is a service class of "DM-D120".
	/// It is configured as final class because it is the bottom end Service Class.
	/// </summary>
	[ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D120(TM-T20)", "MIVOLIX DM-D120 Display", 1, 11)]	
	public class DMD120Service : CommonDMD100Service
	{
		/// <summary>
		///  Constructor Function
		/// It executes processing which sets Device Information.
		/// </summary>
		public DMD120Service() : base() 
		{
			// ---------------------------------------------------------
			// Please Set ServiceObjectDescription
			// ---------------------------------------------------------
			this.CommonProperties.ServiceObjectDescription = "DM-D120 LineDisplay Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2005-2011";
			
			// ---------------------------------------------------------
			// Please Set DeviceDescription
			// ---------------------------------------------------------
			this.CommonProperties.DeviceDescription = "MIVOLIX DM-D120 LineDisplay";
			
			// ---------------------------------------------------------
			// Please Set DeviceName
			// ---------------------------------------------------------
			this.CommonProperties.DeviceName = "DM-D120";
			
			// ---------------------------------------------------------
			// Set the beginning date of development in a four-figure number(2005)
			// ---------------------------------------------------------
			m_objServiceHelper.m_iDevelopmentStart = 2005;
		}
		
		/// <summary>
		/// Initialize Property Value. 
		/// Property value is defined with Device Property Definition File.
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
		/// <returns>max glyph count aray</returns>
		protected override int[] GetMaxGlyphCount()
		{
			// ---------------------------------------------------------
			// Please add Code to update Value of Device Property.
			// ---------------------------------------------------------
			int[] aiMaxGlyphRows = new int[m_iSupportFontCount];

			// Font A
			aiMaxGlyphRows[CommonLineDisplayConst.LDSP_FONT_A_INDEX]  = 95;
	
			// Only the Font A slot is set here. The array length comes from m_iSupportFontCount,
			// which the base class sets, so if that count is above 1 the other fonts keep 0
			// glyphs. The value 95 equals the number of characters from ' ' to '~' inclusive (0x7E
			// - 0x20 + 1). The character set list set in InitializePropertyValue replaces the list
			// from the base class, because base.InitializePropertyValue runs first there.
			return aiMaxGlyphRows;
		}
	}
}
