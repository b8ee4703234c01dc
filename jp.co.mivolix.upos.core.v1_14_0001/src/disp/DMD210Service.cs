/*
 * Registers a LineDisplay service object built on CommonDMD200Service, so it inherits descriptor
 * support and the empty start-up command. The constructor sets the description and name strings.
 * InitializePropertyValue runs the whole base chain and then replaces the character set list with
 * eleven code pages. GetMaxGlyphCount reports the custom glyph capacity for each supported font.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

using jp.co.mivolix.upos.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.core.v1_14_0001.disp
{
	/// <summary>
	/// DM－D210用サービスクラスです。
	/// </summary>
	// LineDisplayのUPOS登録具現クラス、PropIniファイルに登録してある
	[ServiceObject(DeviceType.LineDisplay, "DM-D210(v1_14_0001)", "MIVOLIX DM-D210 Display", 1, 14)]
	public class DMD210Service : CommonDMD200Service
	{
		#region 初期化処理
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DMD210Service()
		{
			CommonProperties.ServiceObjectDescription = "DM-D210 LineDisplay Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2000-2023";
			CommonProperties.DeviceDescription = "MIVOLIX DM-D210 LineDisplay";
			CommonProperties.DeviceName = "DM-D210";
		}
		/// <summary>
		/// プロパティの初期化を行います。
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// DM-D100で初期化したプロパティの値にボタン情報を追加する
			base.InitializePropertyValue();

			// エリア分モデルと初期化値が違うもの以下のみ

			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[] { 
												437,
												850,
												852,
												858,
												860,
												863,
												865,
												866,
												932,
												999,
												1252,
											});
		}
		#endregion

		#region オーバーライドメソッド
		
		/// <summary>
		/// サポートフォント数分のフォント名最大文字数を取得します。
		/// </summary>
		/// <returns></returns>
		protected override int[] GetMaxGlyphCount()
		{
			int[] aiMaxGlyphCount = new int[m_iSupportFontCount];

			// Slot 0 holds 95, matching the space-to-tilde custom glyph range, and further slots
			// stay 0. This index throws if m_iSupportFontCount is 0.
			aiMaxGlyphCount[DisplayServiceConst.PARAM_SINGLE] = 95;

			return aiMaxGlyphCount;
		}
		#endregion
	}
}
