using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// LineDisplayクラス
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D120(v1_14_0001T1)", "MIVOLIX DM-D120 Display", 1, 14)]
	public class DMD120Service : CommonDMD100Service
	{
		/// <summary>
		/// Like DMD110 but also sets the development start year in the service helper.
		/// </summary>
		public DMD120Service()
		{
			// PropertyのServiceObjectDescription設定値
			CommonProperties.ServiceObjectDescription = "DM-D120 LineDisplay Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2005-2023";
			// PropertyのDeviceDescription設定値
			CommonProperties.DeviceDescription = "MIVOLIX DM-D120 LineDisplay";
			// PropertyのDeviceName設定値
			CommonProperties.DeviceName = "DM-D120";
			m_objServiceHelper.m_iDevelopmentStart = 2005;
		}		

		#region プロパティ初期化
		/// <summary>
		/// Propertyデフォルト値設定
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// Inherited defaults with a model-specific character set list.
			base.InitializePropertyValue();
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[] { 437, 850, 852, 858, 860, 863, 865, 866, 932, 999, 1252 });
		}
		#endregion

		/// <summary>
		/// create all of the Character code's area of a Font, and Character should store all codes sizes                                        
		/// </summary>
		/// <returns>all Character code of a Font, and  Character store all codes sizes</returns>
		protected override int[] GetMaxGlyphCount()
		{
			// 95 custom glyphs for font A, matching the CustomGlyphList range.
			int[] aryCount = new int[m_iSupportFontCount];
			aryCount[DisplayServiceConst.FONT_TYPE_A] = 95;
			return aryCount;
		}		
	}
}
