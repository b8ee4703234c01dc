using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// LineDisplayクラス
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D110(v1_14_0001T1)", "MIVOLIX DM-D110 Display", 1, 14)]
	public class DMD110Service : CommonDMD100Service
	{
		/// <summary>
		/// Only the descriptive strings differ from CommonDMD100Service; the behaviour is
		/// inherited.
		/// </summary>
		public DMD110Service()
		{
			// PropertyのServiceObjectDescription設定値
			CommonProperties.ServiceObjectDescription = "DM-D110 LineDisplay Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2000-2023";
			// PropertyのDeviceDescription設定値
			CommonProperties.DeviceDescription = "MIVOLIX DM-D110 LineDisplay";
			// PropertyのDeviceName設定値
			CommonProperties.DeviceName = "DM-D110";

		}

		#region プロパティ初期化
		/// <summary>
		/// Propertyデフォルト値設定
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// Keeps the inherited defaults and replaces only the character set list.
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
			// One glyph slot per font; font A allows 95 custom glyphs, the same as the
			// space-to-tilde range.
			int[] aryCount = new int[m_iSupportFontCount];
			aryCount[DisplayServiceConst.FONT_TYPE_A] = 95;
			return aryCount;
		}		
	}
}
