/*
 * Adapts the common line display service to a 20-column, 2-row device. It overrides the initial
 * property values after the base class has set its own, and it extends the initialize command sent
 * to the device with a cursor-off command.
 */
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;
namespace jp.co.mivolix.upos.core.v1_11_0002.disp
{
	public class CommonDMD100Service : CommonDisplayService
	{
		
		
		/// <summary>
		/// Runs the base initialization first, so each value set below replaces the base default.
		/// </summary>
		protected override void  InitializePropertyValue()
		{
			// 親クラスのプロパティ値設定処理ーー
			base.InitializePropertyValue();

			// プロパティ値の初期化
			((LineDisplayProperties) m_objProperties).SetCapBlink(1);
			((LineDisplayProperties) m_objProperties).SetCapBitmap((false));
			((LineDisplayProperties) m_objProperties).SetCapBlinkRate((true));
			((LineDisplayProperties) m_objProperties).SetCapBrightness((true));
			((LineDisplayProperties) m_objProperties).SetCapCursorType(DisplayCursorType.None);
			((LineDisplayProperties) m_objProperties).SetCapCustomGlyph((true));
			((LineDisplayProperties) m_objProperties).SetCapDescriptors((false));
			((LineDisplayProperties) m_objProperties).SetCapHMarquee((true));
			((LineDisplayProperties) m_objProperties).SetCapICharWait((true));
			((LineDisplayProperties) m_objProperties).SetCapMapCharacterSet((false));
			((LineDisplayProperties) m_objProperties).SetCapReadBack(1);
			((LineDisplayProperties) m_objProperties).SetCapReverse(2);
			((LineDisplayProperties) m_objProperties).SetCapScreenMode((false));
			((LineDisplayProperties) m_objProperties).SetCapVMarquee((false));
			((LineDisplayProperties) m_objProperties).SetBlinkRate(1600);
			((LineDisplayProperties) m_objProperties).SetCharacterSet(437);
			((LineDisplayProperties) m_objProperties).SetCurrentWindow(0);
			// A single custom glyph range covering the printable ASCII characters from space
			// (0x20) to tilde (0x7E), which is 95 codes.
			RangeOfCharacters x = new RangeOfCharacters(' ','~');
			((LineDisplayProperties) m_objProperties).SetCustomGlyphList(new RangeOfCharacters[] { x });
			((LineDisplayProperties) m_objProperties).SetDeviceBrightness(100);
			((LineDisplayProperties) m_objProperties).SetDeviceDescriptors(0);
			((LineDisplayProperties) m_objProperties).SetDeviceWindows(4);
			((LineDisplayProperties) m_objProperties).SetMapCharacterSet(false);
			((LineDisplayProperties) m_objProperties).SetMaximumX(0);
			((LineDisplayProperties) m_objProperties).SetMaximumY(0);
			((LineDisplayProperties) m_objProperties).SetScreenMode(0);
			((LineDisplayProperties) m_objProperties).SetDeviceColumns(20);
			((LineDisplayProperties) m_objProperties).SetDeviceRows(2);
			((LineDisplayProperties) m_objProperties).SetCapCharacterSet(10);
			((LineDisplayProperties) m_objProperties).SetGlyphHeight(7);
			((LineDisplayProperties) m_objProperties).SetGlyphWidth(5);			
			//screenMode初期化情報
			DisplayScreenMode objScreenModeList;
			// The only screen mode, built from the same 2 and 20 used for DeviceRows and
			// DeviceColumns; the character set list that follows includes 437, the CharacterSet
			// set above.
			objScreenModeList = new DisplayScreenMode(2, 20);
			((LineDisplayProperties) m_objProperties).SetScreenModeList(new DisplayScreenMode[] { objScreenModeList });
			((LineDisplayProperties) m_objProperties).SetCharacterSetList(new int[] { 437,
			                                                               850,
			                                                               860,
			                                                               863,
			                                                               865,
			                                                               932      });
			return;
		}
		
		protected override byte[] GetInitializeCommand()
		{
			// Starts from an empty buffer, so the result is exactly the base sequence followed by
			// the cursor-off command, in line with CapCursorType None above.
			ByteArray objBuffer = new ByteArray(new byte[0]);
			objBuffer.Append(base.GetInitializeCommand());
			// Appended after the base bytes, so the device receives the cursor-off command only
			// once the whole base initialize sequence has been sent.
			objBuffer.Append(m_objCommand.GetCursorOffCommand());
			return objBuffer.GetBytes();
		}
	}
}
