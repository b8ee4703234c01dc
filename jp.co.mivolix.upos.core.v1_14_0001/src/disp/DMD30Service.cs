/*
 * Registers a LineDisplay service object that derives directly from CommonDisplayService rather
 * than the CommonDMD100Service chain, so it writes every property itself. InitializePropertyValue
 * resets the property set, takes statistics support from the XML flag and power reporting from the
 * port control, then sets the capabilities, an 8-wide by 16-high glyph and a 27-entry code page
 * list. InitializeDisplayService fixes the font count and size limits, and GetInitializeCommand
 * builds the start-up bytes. InitializeTwoByte picks the character set and its list from the
 * configured two-byte language value.
 */
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using ByteArray = jp.co.mivolix.upos.core.v1_14_0001T1.disp.util.ByteArray;

using jp.co.mivolix.upos.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.core.v1_14_0001.disp
{
	/// <summary>
	/// DM－D30用サービスクラスです。
	/// </summary>
	// LineDisplayのUPOS登録具現クラス、PropIniファイルに登録してある
	[ServiceObject(DeviceType.LineDisplay, "DM-D30(v1_14_0001)", "MIVOLIX DM-D30 Display", 1, 14)]
	public class DMD30Service : CommonDisplayService
	{
		#region 初期化処理
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DMD30Service()
		{
			CommonProperties.ServiceObjectDescription = "DM-D30 LineDisplay Service Driver, ";
			CommonProperties.DeviceDescription = "MIVOLIX DM-D30 LineDisplay";
			CommonProperties.DeviceName = "DM-D30";

			m_objServiceHelper.m_iDevelopmentStart = 2015;
		}
		/// <summary>
		/// プロパティの初期化を行います。
		/// </summary>
		protected override void InitializePropertyValue()
		{
			((LineDisplayProperties)m_objProperties).Reset();

			//Statistics
			((LineDisplayProperties)m_objProperties).SetCapStatisticsReporting(m_bXMLSupportStatistics);
			((LineDisplayProperties)m_objProperties).SetCapUpdateStatistics(m_bXMLSupportStatistics);

			//Power
			int iFlag = this.m_objDisplayPortControl.GetCapPowerReporting();
			((LineDisplayProperties)m_objProperties).SetCapPowerReporting(iFlag);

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
			//RGB互換
			((LineDisplayProperties)m_objProperties).SetCapReverse(2);
			//RGB互換
			((LineDisplayProperties)m_objProperties).SetCapScreenMode(false);
			((LineDisplayProperties)m_objProperties).SetCapVMarquee(false);

			((LineDisplayProperties)m_objProperties).SetBlinkRate(1600);
			((LineDisplayProperties)m_objProperties).SetCharacterSet(437);
			((LineDisplayProperties)m_objProperties).SetCurrentWindow(0);

			// The same single custom glyph range as the other models: space to tilde, 95
			// characters, which GetMaxGlyphCount reports for slot 0.
			RangeOfCharacters[] roc = new RangeOfCharacters[]
			{
				new RangeOfCharacters(' ', (char)0x7e)
			};
			((LineDisplayProperties)m_objProperties).SetCustomGlyphList(roc);
			((LineDisplayProperties)m_objProperties).SetDeviceBrightness(100);
			((LineDisplayProperties)m_objProperties).SetDeviceDescriptors(0);
			((LineDisplayProperties)m_objProperties).SetDeviceWindows(4);
			((LineDisplayProperties)m_objProperties).SetMapCharacterSet(false);
			((LineDisplayProperties)m_objProperties).SetMaximumX(0);
			((LineDisplayProperties)m_objProperties).SetMaximumY(0);
			((LineDisplayProperties)m_objProperties).SetScreenMode(0);

			((LineDisplayProperties)m_objProperties).SetDeviceColumns(20);
			((LineDisplayProperties)m_objProperties).SetDeviceRows(2);
			((LineDisplayProperties)m_objProperties).SetCapCharacterSet(10);

			((LineDisplayProperties)m_objProperties).SetGlyphHeight(16);
			((LineDisplayProperties)m_objProperties).SetGlyphWidth(8);

			// One screen mode built from 2 and 20, the same figures as the device rows and columns
			// set above.
			DisplayScreenMode[] scm = new DisplayScreenMode[]
			{
				new DisplayScreenMode(2, 20)
			};
			((LineDisplayProperties)m_objProperties).SetScreenModeList(scm);

			//DM-D30は漢字はサポートしないのだが、他のモデルとの互換性がわからないので元に戻して
			//漢字を使わないようにする
			//漢字対応
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[] { 
												150,
												151,
												152,
												437,
												737,
                                                775,
                                                850,
                                                852,
                                                855,
                                                857,
                                                858,
                                                860,
                                                861,
                                                862,
                                                863,
                                                865,
                                                866,
                                                869,
                                                932,
                                                999,
												1250,
												1251,
                                                1252,
                                                1253,
                                                1254,
                                                1255,
                                                1257,
                                            });
		}
		#endregion

		#region オーバーライドメソッド

		/// <summary>
		/// 各デバイス情報に応じた初期化処理を行います。
		/// </summary>
		protected override void InitializeDisplayService()
		{
			// There is only one font, so the width and height arrays below and the
			// GetMaxGlyphCount result each have length 1. Only index 0 (PARAM_SINGLE) is valid.
			m_iSupportFontCount = 1;
			// Column and row limits of 200 and 50, kept separately from the 20-column, 2-row
			// device size set in InitializePropertyValue.
			m_iMaxCharacterColumns = 200;
			m_iMaxCharacterRows = 50;
			// Both arrays are created filled with zeros, and this method writes none of their
			// entries.
			m_aiCharacterWidth = new int[m_iSupportFontCount];
			m_aiCharacterHeight = new int[m_iSupportFontCount];

			m_bSupportMultibyteCommand = true;

			//ｚオーダー制御
			m_objDisplayPortControl.SetSupportZOder(false);
		}

		/// <summary>
		/// 移動速度、移動回数、待ちを実を行うかを判定、最短ウェイト取得メソッド
		/// </summary>
		/// <param name="iWindowNumber">指定ウィンドウ番号</param>
		/// <returns>最小ウェイト</returns>
		protected override int GetMinMarqueeWait(int iWindowNumber)
		{
			// Returns a fixed 300 for every window number; the argument is not read.
			return 300;
		}		

		/// <summary>
		/// 初期化時、デバイスに送信するコマンドを取得します。
		/// </summary>
		/// <returns></returns>
		protected override byte[] GetInitializeCommand()
		{
			// 初期化時のコマンド
			ByteArray baInitializeCommand = new ByteArray(new byte[0]);
			// The order is base start-up bytes, then cursor off, then the character mode, so the
			// mode command is the last one sent. DisplayServiceCommand.GetSetCurrentWindowCommand
			// maps 0 to 4 to their own mode bytes and any other value to single mode. It then
			// appends a fixed screen mode and window number.
			baInitializeCommand.Append(base.GetInitializeCommand());

			// カーソル：なしを送信するコマンドを取得
			baInitializeCommand.Append(m_objCommand.GetCursorOffCommand());

			//文字表示モードをセット（初期値はシングルモード）
			baInitializeCommand.Append(m_objCommand.GetSetCurrentWindowCommand(m_iXMLCharacterMode));
			return baInitializeCommand.GetBytes();
		}

		/// <summary>
		/// サポートフォント数分のフォント名最大文字数を取得します。
		/// </summary>
		/// <returns></returns>
		protected override int[] GetMaxGlyphCount()
		{
			int[] aiMaxGlyphCount = new int[m_iSupportFontCount];

			// Slot 0 gets 95, the size of the space-to-tilde glyph range. With m_iSupportFontCount
			// at the 1 set in InitializeDisplayService, this is the only slot.
			aiMaxGlyphCount[DisplayServiceConst.PARAM_SINGLE] = 95;

			return aiMaxGlyphCount;
		}

		/// <summary>
		/// 2byte文字初期化
		/// </summary>
		protected override void InitializeTwoByte()
		{
			// Both start values are placeholders only, because every branch of the switch below
			// assigns both before the setters run.
			int iCodePage = 0;
			int[] aiCodePageList = new int[] { };

			// The chosen page and list overwrite CharacterSet and CharacterSetList as
			// InitializePropertyValue wrote them. The list written there includes 932, while the
			// lists for 0 and the default case do not.
			switch (m_iXMLTwoByteChar)
			{
				// Value 0 gives code page 437, capability value 998 and a 26-entry list that holds
				// no double-byte page.
				case 0:
					//ASCII
					iCodePage = 437;
					aiCodePageList = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869
							, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257};
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet(998);
					break;
				// Values 1 to 4 each set capability value 11 and add one double-byte page to the
				// same 26 pages, placed between 869 and 999: 1 adds 932, 2 adds 936, 3 adds 950
				// and 4 adds 949. For example, m_iXMLTwoByteChar = 3 gives CharacterSet 950 and a
				// 27-entry list.
				case 1:
					//日本語
					iCodePage = 932;
					aiCodePageList = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869
							, 932, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257};
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet(11);
					break;
				case 2:
					//中国語簡体字
					iCodePage = 936;
					aiCodePageList = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869
							, 936, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257};
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet(11);
					break;
				case 3:
					//中国語繁体字
					iCodePage = 950;
					aiCodePageList = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869
							, 950, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257};
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet(11);
					break;
				case 4:
					//韓国語
					iCodePage = 949;
					aiCodePageList = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869
							, 949, 999, 1250, 1251, 1252, 1253, 1254, 1255, 1257};
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet(11);
					break;
				// Any value outside 0 to 4 gets exactly the case 0 result, so the character set is
				// always assigned.
				default:
					//ASCII
					iCodePage = 437;
					aiCodePageList = new int[] { 150, 151, 152, 437, 737, 775, 850, 852, 855, 857, 858, 860, 861, 862, 863, 865, 866, 869
							,  999, 1250, 1251, 1252, 1253, 1254, 1255, 1257};
					((LineDisplayProperties)m_objProperties).SetCapCharacterSet(998);
					break;

			}
			((LineDisplayProperties)m_objProperties).SetCharacterSet(iCodePage);
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(aiCodePageList);
		}

		#endregion

	}
}
