/*
 * Sets up a line display service on top of CommonDisplayService. InitializePropertyValue lets the
 * base fill its defaults first and then overwrites the capabilities and starting values with fixed
 * ones for a 20-column, 2-row display with a 5x7 glyph. GetInitializeCommand adds a cursor-off
 * command after the base start-up bytes. Subclasses call both overrides through base and then
 * replace only the values that differ, so each value set here is what they inherit unless they
 * overwrite it.
 */
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

using jp.co.mivolix.upos.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.core.v1_14_0001.disp
{
	/// <summary>
	/// DM-D100サービスクラスです。
	/// </summary>
	/// *****************************************************************************
	public class CommonDMD100Service : CommonDisplayService
	{
		/// <summary>
		/// プロパティの初期化を行います。
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// The base call must come first because every setter below overwrites a value the base
			// may already have written. Moving the call after them would put the base defaults
			// back.
			base.InitializePropertyValue();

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
			//RGB互換		コア変更
			((LineDisplayProperties)m_objProperties).SetCurrentWindow(0);
			// One range runs from space (0x20) to tilde (0x7e), which is 0x7e - 0x20 + 1 = 95
			// characters. This is the same 95 that the subclasses return from GetMaxGlyphCount for
			// the single font.
			RangeOfCharacters[] roc = new RangeOfCharacters[]
			{
				new RangeOfCharacters(' ', (char)0x7e)
			};
			((LineDisplayProperties)m_objProperties).SetCustomGlyphList(roc);
			((LineDisplayProperties)m_objProperties).SetDeviceBrightness(100);
			((LineDisplayProperties)m_objProperties).SetDeviceDescriptors(0);
			((LineDisplayProperties)m_objProperties).SetDeviceWindows(4);
			//RGB互換		コア変更
			((LineDisplayProperties)m_objProperties).SetMapCharacterSet(false);
			((LineDisplayProperties)m_objProperties).SetMaximumX(0);
			((LineDisplayProperties)m_objProperties).SetMaximumY(0);
			((LineDisplayProperties)m_objProperties).SetScreenMode(0);

			((LineDisplayProperties)m_objProperties).SetDeviceColumns(20);
			((LineDisplayProperties)m_objProperties).SetDeviceRows(2);
			((LineDisplayProperties)m_objProperties).SetCapCharacterSet(10);

			((LineDisplayProperties)m_objProperties).SetGlyphHeight(7);
			((LineDisplayProperties)m_objProperties).SetGlyphWidth(5);
			// A single screen mode built from 2 and 20, the same figures as the device row and
			// column counts set just above.
			DisplayScreenMode[] scm = new DisplayScreenMode[]
			{
				new DisplayScreenMode(2, 20)
			};
			((LineDisplayProperties)m_objProperties).SetScreenModeList(scm);
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[] { 437, 850, 860, 863, 865, 932 });
		}

		#region 初期化処理

		/// <summary>
		/// 初期化時、デバイスに送信するコマンドを取得します。
		/// </summary>
		/// <returns>取得したコマンド列</returns>
		protected override byte[] GetInitializeCommand()
		{
			// 初期化時のコマンド
			ByteArray baInitializeCommand = new ByteArray(new byte[0]);
			// The base bytes go first, so the cursor-off command is sent after the base start-up
			// sequence and is not undone by anything in it.
			baInitializeCommand.Append(base.GetInitializeCommand());

			// カーソル：なしを送信するコマンドを取得
			baInitializeCommand.Append(m_objCommand.GetCursorOffCommand());

			return baInitializeCommand.GetBytes();
		}

		#endregion
	}
}
