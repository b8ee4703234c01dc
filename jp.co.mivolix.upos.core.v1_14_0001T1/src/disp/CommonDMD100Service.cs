/*
 * Sets up the line display properties and the start-up command bytes for a 20-column, 2-row
 * display with 5x7 glyphs, on top of CommonDisplayService. Both overrides run the base version
 * first and then overwrite or extend its result, so the base defaults are always in place
 * underneath these values. CommonDMD200Service and model services derive from this class and
 * follow the same call-base-then-adjust pattern.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using System.Windows.Forms;
using Microsoft.PointOfService;
using System.Diagnostics.CodeAnalysis;

using System.Linq;
using System.Text;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// Shared base for the models that keep these capability defaults; subclasses call into it and
	/// then change descriptor settings, character set lists or glyph counts.
	/// </summary>
	public class CommonDMD100Service : CommonDisplayService
	{
		#region プロパティ初期化
		/// <summary>
		/// Propertyデフォルト値設定
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// Base values come first so that every setter below overwrites them; each cast assumes
			// m_objProperties is a LineDisplayProperties and throws InvalidCastException
			// otherwise.
			base.InitializePropertyValue();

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
			// The range runs from space (32) to tilde (126) inclusive, which is 95 codes, the same
			// count the derived GetMaxGlyphCount overrides report for font A.
			RangeOfCharacters objRange = new RangeOfCharacters(' ', '~');
			((LineDisplayProperties)m_objProperties).SetCustomGlyphList(new RangeOfCharacters[] { objRange });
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
			((LineDisplayProperties)m_objProperties).SetGlyphHeight(7);
			((LineDisplayProperties)m_objProperties).SetGlyphWidth(5);
			// Uses the same 2 and 20 as the row and column counts set above, and is the only entry
			// in the screen mode list.
			DisplayScreenMode objDisplayScreenMode = new DisplayScreenMode(2, 20);	// Default ScreenModeの値を設定
			((LineDisplayProperties)m_objProperties).SetScreenModeList(new DisplayScreenMode[] { objDisplayScreenMode });
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(new int[] { 437, 850, 860, 863, 865, 932 });
		}
		#endregion
		#region コマンド定義

		/// <summary>
		/// 各モデルで必要初期化コマンドのみを返す。
		/// </summary>
		/// <returns>初期化コマンド</returns>
		protected override byte[] GetInitializeCommand()
		{
			// Starts empty so the result is exactly the base bytes followed by this model's
			// additions.
			ByteArray objInitialize = new ByteArray(new byte[0]);
			// Common初期化コマンド
			objInitialize.Append(base.GetInitializeCommand());
			// Cursor-off goes after the common sequence, so it comes last in the returned bytes.
			objInitialize.Append(m_objCommand.GetCursorOffCommand());
			return objInitialize.GetBytes();
		}
		#endregion
	}
}
