using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// LineDisplayクラス
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D210(v1_14_0001T1)", "MIVOLIX DM-D210 Display", 1, 14)]
	public class DMD210Service : CommonDMD200Service
	{
		/// <summary>
		/// Inherits the DM-D200 behaviour, including 20 descriptors and an empty initialize
		/// sequence.
		/// </summary>
		public DMD210Service()
		{
			// PropertyのServiceObjectDescription設定値
			CommonProperties.ServiceObjectDescription = "DM-D210 LineDisplay Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2000-2023";
			// PropertyのDeviceDescription設定値
			CommonProperties.DeviceDescription = "MIVOLIX DM-D210 LineDisplay";
			// PropertyのDeviceName設定値
			CommonProperties.DeviceName = "DM-D210";
		}

		#region プロパティ初期化
		/// <summary>
		/// Propertyデフォルト値設定
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// Replaces only the character set list after the DM-D200 defaults.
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
			// 95 custom glyphs for font A, the size of the space-to-tilde range.
			int[] aryCount = new int[m_iSupportFontCount];
			aryCount[DisplayServiceConst.FONT_TYPE_A] = 95;
			return aryCount;
		}
		
	}
}
