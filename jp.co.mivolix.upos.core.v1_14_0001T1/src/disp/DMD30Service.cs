/*
 * Configures a display service that derives directly from CommonDisplayService: fixed capability
 * defaults, one font, a large text area, a start-up sequence, and a character set choice driven by
 * a two-byte setting. InitializePropertyValue resets the properties and fills them without calling
 * the base. InitializeTwoByte rewrites the current character set, its list and the capability
 * according to m_iXMLTwoByteChar. GetMaxGlyphCount sizes its array from m_iSupportFontCount, which
 * InitializeDisplayService sets to 1, so it relies on that initialization having run. The start-up
 * bytes combine the base sequence, cursor-off and a window mode picked from m_iXMLCharacterMode.
 */
using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// LineDisplayクラス
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D30(v1_14_0001T1)", "MIVOLIX DM-D30 Display", 1, 14)]
	public class DMD30Service : CommonDisplayService
	{
		/// <summary>
		/// DMD30Serviceコンストラクタ
		/// </summary>
		public DMD30Service()
		{
			// PropertyのServiceObjectDescription設定値
			CommonProperties.ServiceObjectDescription = "DM-D30 LineDisplay Service Driver, ";
			// PropertyのDeviceDescription設定値 
			CommonProperties.DeviceDescription = "MIVOLIX DM-D30 LineDisplay";
			// PropertyのDeviceName設定値
			CommonProperties.DeviceName = "DM-D30";
			// 開発開始時期
			m_objServiceHelper.m_iDevelopmentStart = 2015;			
		}

		#region プロパティ
		/// <summary>
		/// Propertyデフォルト値設定
		/// </summary>
		protected override void InitializePropertyValue()
		{
			((LineDisplayProperties)m_objProperties).Reset();

			//統計情報
			m_objProperties.SetCapStatisticsReporting(m_bXMLSupportStatistics);					//プロパティ(CapStatisticsReporting)
			// Update capability follows the same statistics flag as reporting, so the two are
			// either both on or both off.
			m_objProperties.SetCapUpdateStatistics(m_bXMLSupportStatistics);							//プロパティ(CapUpdateStatistics)

			//電源状態通知機能の有無
			int iPowerReport = m_objDisplayPortControl.GetCapPowerReporting();
			// The power reporting capability is read from the port control object here, so that
			// object must already exist when the properties are initialized.
			m_objProperties.SetCapPowerReporting(iPowerReport);

			// 情報プロパティ(base)
			// Capability(システム関連)
			((LineDisplayProperties)m_objProperties).SetCapBlink(1);
			((LineDisplayProperties)m_objProperties).SetCapBitmap(false);
			((LineDisplayProperties)m_objProperties).SetCapBlinkRate(true);
			((LineDisplayProperties)m_objProperties).SetCapBrightness(true);
			((LineDisplayProperties)m_objProperties).SetCapCursorType(0);
			((LineDisplayProperties)m_objProperties).SetCapCustomGlyph(true);
			((LineDisplayProperties)m_objProperties).SetCapDescriptors(false);
			((LineDisplayProperties)m_objProperties).SetCapHMarquee(true);
			((LineDisplayProperties)m_objProperties).SetCapICharWait(true);
			((LineDisplayProperties)m_objProperties).SetCapMapCharacterSet(false);
			((LineDisplayProperties)m_objProperties).SetCapReadBack(1);
			((LineDisplayProperties)m_objProperties).SetCapReverse(2);
			((LineDisplayProperties)m_objProperties).SetCapScreenMode(false);
			((LineDisplayProperties)m_objProperties).SetCapVMarquee(false);
			((LineDisplayProperties)m_objProperties).SetBlinkRate(1600);					// 100ms単位
			((LineDisplayProperties)m_objProperties).SetCharacterSet(437);
			((LineDisplayProperties)m_objProperties).SetCurrentWindow(0);
			// Space through tilde gives 95 custom glyph codes, the same 95 that GetMaxGlyphCount
			// returns for font A.
			RangeOfCharacters objRange = new RangeOfCharacters(' ', '~');
			((LineDisplayProperties)m_objProperties).SetCustomGlyphList(new RangeOfCharacters[]{objRange});
			((LineDisplayProperties)m_objProperties).SetDeviceBrightness(100);	// Default
			((LineDisplayProperties)m_objProperties).SetDeviceDescriptors(0);
			((LineDisplayProperties)m_objProperties).SetDeviceWindows(4);
			((LineDisplayProperties)m_objProperties).SetMapCharacterSet(false);
			((LineDisplayProperties)m_objProperties).SetMaximumX(0);
			((LineDisplayProperties)m_objProperties).SetMaximumY(0);
			((LineDisplayProperties)m_objProperties).SetScreenMode(0);
			((LineDisplayProperties)m_objProperties).SetDeviceColumns(20);	// Column数
			((LineDisplayProperties)m_objProperties).SetDeviceRows(2);		// Row数
			((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Kana);
			((LineDisplayProperties)m_objProperties).SetGlyphHeight(16);
			((LineDisplayProperties)m_objProperties).SetGlyphWidth(8);
			// Matches the 2 rows and 20 columns set just above; glyphs here are 8 wide and 16
			// high, not the 5x7 of CommonDMD100Service.
			DisplayScreenMode objDisplayScreenMode = new DisplayScreenMode(2, 20);	// Default ScreenModeの値を設定
			((LineDisplayProperties)m_objProperties).SetScreenModeList(new DisplayScreenMode[] { objDisplayScreenMode });
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869, 932, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 });
		}
		/// <summary>
		/// LineDisplay初期化処理オーバライド
		/// </summary>
		protected override void InitializeDisplayService()
		{
			// Must be set before the width and height arrays below, which are sized from it, and
			// before GetMaxGlyphCount, which writes index 0.
			m_iSupportFontCount = 1;
			//1行の最大文字数を表す整数	
			m_iMaxCharacterColumns = 200; 								
			//Windowを含めないで上下スクロールして表示可能な全体の行数	
			m_iMaxCharacterRows = 50;		
		
			//各Font文字Width
			m_aiCharacterWidth = new int[m_iSupportFontCount];
			//各Font文字Height
			m_aiCharacterHeight = new int[m_iSupportFontCount];
			//マルチバイト文字の対応の可否を表すbool値
			m_bSupportMultibyteCommand = true;
			// Z-order support is switched off for this model on the port control object.
			m_objDisplayPortControl.SetSupportZOder(false);
		}
		#endregion
		#region スレッド処理
		/// <summary>
		/// マーキー待ち時間の最小値を取得
		/// </summary>
		/// <param name="iWindowNumber">Window番号</param>
		/// <returns>最小待ち時間</returns>
		protected override int GetMinMarqueeWait(int iWindowNumber)
		{
			// The window number is ignored; every window gets the same minimum of 300.
			int iResult = 300;
			return iResult;
		}
		#endregion
		#region コマンド定義
		/// <summary>
		/// 各モデルで必要初期化コマンドのみを返す。
		/// </summary>
		/// <returns>初期化コマンド</returns>
		protected override byte[] GetInitializeCommand()
		{
			util.ByteArray objInitialize = new util.ByteArray(new byte[0]);
			// Common初期化コマンド
			objInitialize.Append(base.GetInitializeCommand());
			// In the byte order, cursor-off follows the common sequence and comes before the
			// window mode command.
			objInitialize.Append(m_objCommand.GetCursorOffCommand());
			// The character mode setting selects one mode byte in GetSetCurrentWindowCommand;
			// values outside 0 to 4 produce the same byte as 0.
			objInitialize.Append(m_objCommand.GetSetCurrentWindowCommand(m_iXMLCharacterMode));
			
			return objInitialize.GetBytes();
		}
		/// <summary>
		/// create all of the Character code's area of a Font, and Character should store all codes sizes                                        
		/// </summary>
		/// <returns>all Character code of a Font, and  Character store all codes sizes</returns>
		protected override int[] GetMaxGlyphCount()
		{
			// One slot per supported font; with m_iSupportFontCount at 1 this is a one-element
			// array, and a count of 0 would make the next line throw IndexOutOfRangeException.
			int[] aryCount = new int[m_iSupportFontCount];
			// 95 matches the space-to-tilde custom glyph range set in InitializePropertyValue.
			aryCount[DisplayServiceConst.FONT_TYPE_A] = 95;
			return aryCount;
		}
		
		/// <summary>
		/// 2byte文字初期化処理。
		/// </summary>
		protected override void InitializeTwoByte()
		{
			// Both placeholders are overwritten on every path, because the switch has a default
			// branch.
			int iCharacterSet = 0;
			int[] aiTemporaryValue = new int[0]; 
			// 1番目パラメータにより、サポートされている文字コード初期化
			switch (m_iXMLTwoByteChar)
			{
				//未使用
				case 0:

					// Setting 0 and any unrecognised value give the same result: character set
					// 437, a list with no double-byte set, and Ascii capability.
					iCharacterSet = 437;
					// This list has 26 entries; 932, which the InitializePropertyValue list
					// contains, is left out here.
					aiTemporaryValue = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855,
															857, 858, 860, 861, 862, 863, 865, 866, 869,
															999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 };

					((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Ascii);
					break;
				//JIS_ShiftJIS
				case 1:
					// Settings 1 to 4 differ only in the double-byte set, which becomes the
					// current set and is placed between 869 and 999 in the list; all four report
					// Kanji capability. For example, setting 3 yields current set 950 and a list
					// of 27 entries.
					iCharacterSet = 932;
					aiTemporaryValue = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855,
															857, 858, 860, 861, 862, 863, 865, 866, 869,
															932, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 };

					((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Kanji);
					break;
				//GB18030
				case 2:
					iCharacterSet = 936;
					aiTemporaryValue = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855,
															857, 858, 860, 861, 862, 863, 865, 866, 869,
															936, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 };
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Kanji);
					break;
				//BIG_5
				case 3:
					iCharacterSet = 950;
					aiTemporaryValue = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855,
															857, 858, 860, 861, 862, 863, 865, 866, 869,
															950, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 };
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Kanji);
					break;
				// Value 4 is Korean (949).
				case 4:
					iCharacterSet = 949;
					aiTemporaryValue = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855,
															857, 858, 860, 861, 862, 863, 865, 866, 869,
															949, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 };
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Kanji);
					break;
				// その他
				default:
					// Same values as case 0, so an out-of-range setting falls back to the
					// single-byte configuration.
					iCharacterSet = 437;
					aiTemporaryValue = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855,
															857, 858, 860, 861, 862, 863, 865, 866, 869,
															999, 1250, 1251, 1252, 1253, 1254, 1255, 1257 };

					((LineDisplayProperties)m_objProperties).SetCapCharacterSet((int)CharacterSetCapability.Ascii);
					break;
			}
			((LineDisplayProperties)m_objProperties).SetCharacterSet(iCharacterSet);
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(aiTemporaryValue);
		}
		#endregion
	}
}
