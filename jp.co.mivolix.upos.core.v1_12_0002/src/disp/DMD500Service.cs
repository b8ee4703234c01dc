/*
 * Registers a line display service object, supplies its screen geometry, font metrics, capability
 * flags and character sets, and adds device-specific DirectIO commands for a graphic window. The
 * overridden Initialize methods write fixed values into fields and the LineDisplayProperties
 * object that the shared display base reads. DirectIO hands five commands to the DoDirectIO
 * handlers through a one-element array and passes every other command to the base. The
 * graphic-window handlers store line spacing, font and transparency in fields. Line spacing and
 * font are also pushed at once to a graphic window that already exists, while transparency and
 * creation are refused once such a window exists.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002.disp.win;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	/// <summary>
	/// DMD500Service
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D500(v1_12_0002)", "MIVOLIX DM-D500 Display", 1, 12)]
	public class DMD500Service : CommonDisplayService
	{


		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DMD500Service(): base()
		{
			this.CommonProperties.ServiceObjectDescription = "DM-D500 LineDisplay Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2000-2017";
			this.CommonProperties.DeviceDescription = "MIVOLIX DM-D500 LineDisplay";
			this.CommonProperties.DeviceName = "DM-D500";
		}

		#endregion

		#region DoDirectIO
		/// <summary>
		/// デバイス固有のコントロールを行います。
		/// </summary>
		/// <param name="iCommand">コマンド</param>
		/// <param name="iData">データ</param>
		/// <param name="objObject">データオブジェクト</param>
		protected override void DirectIO(int iCommand, ref int iData, ref Object objObject)
		{
			// The instance lock covers validation, the handler and the write-back of iData, so two
			// DirectIO calls on this object cannot interleave over the shared graphic settings.
			lock (this)
			{

				CheckOpenClaimEnable();

				// iData is copied into a one-element array so a handler can both read the input
				// and write a result into it, as DoDirectIOGetMode does; after the switch the
				// array value is copied back into iData.
				int[] aiData = new int[1];
				aiData[0] = iData;

				// objObject must be non-null for every command, including the five handled here,
				// which never read it, and the ones passed on to the base.
				if (objObject == null)
				{
					//不正なパラメータエラー
					CreateExceptionBadParam(3, "obj", null);
				}

				switch (iCommand)
				{
						//グラフィックモード作成
					case (int)DirectIOCommand.DIO_COMMAND_GW_CREATE:
						DoDirectIOGraphic();
						break;
						//ライン間隔設定
					case (int)DirectIOCommand.DIO_COMMAND_GW_SET_LINE_SPACE:
						DoDirectIOSetLineSpace(aiData);
						break;
						//グラフィック モードのフォント タイプを選択
					case (int)DirectIOCommand.DIO_COMMAND_GW_SET_FONT:
						DoDirectIOSetFont(aiData);
						break;
						//表示ウインドウのモードを取得
					case (int)DirectIOCommand.DIO_COMMAND_GW_GET_MODE:
						DoDirectIOGetMode(aiData);
						break;
						//グラフィックウインドウの属性を指定
					case (int)DirectIOCommand.DIO_COMMAND_GW_STYLE:
						DoDirectIOGWStyle(aiData);
						break;
					default:
						// Unknown commands get the original references, and the return skips the
						// aiData write-back, so whatever the base puts in iData is kept.
						base.DirectIO(iCommand, ref iData, ref objObject);
						return;

				}

				//要求されたコマンドに該当する要求データを戻します
				iData = aiData[0];
			}
		}
		#endregion

		#region Initialize Device Value
		/// <summary>
		/// Display初期化情報を初期化します
		/// </summary>
		protected override void InitializeDisplayService()
		{
			// Two fonts are declared: index 0 uses an 8×16 cell and index 1 uses a 6×8 cell. The
			// width and height arrays are sized from m_iSupportFontCount, so it has to be assigned
			// before they are allocated.
			m_iSupportFontCount = 2;
			m_iMaxGraphicRows = 256;
			m_iMaxGraphicColumns = 1024;
			m_iMaxCharacterColumns = 200;
			m_iMaxCharacterRows = 50;
			m_iLineSpacing = 16;
			m_aiCharacterWidth = new int[m_iSupportFontCount];
			m_aiCharacterHeight = new int[m_iSupportFontCount];
			m_aiCharacterWidth[0] = 8;
			m_aiCharacterHeight[0] = 16;
			m_aiCharacterWidth[1] = 6;
			m_aiCharacterHeight[1] = 8;
			m_iMultibyteWidth = 16;
			m_bSupportMultibyteCommand = true;
			//Zオーダーのサポート
			m_objDisplayPortControl.SetSupportZOder(true);
		}

		/// <summary>
		/// Propertyの情報を初期化をします
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// The base values are applied first, and the setters below run after it, so they
			// override whatever the base assigned for the same properties.
			base.InitializePropertyValue();

			((LineDisplayProperties)this.m_objProperties).SetCapBlink((int)BlinkType.Both);
			((LineDisplayProperties)this.m_objProperties).SetCapBitmap(true);
			((LineDisplayProperties)this.m_objProperties).SetCapBlinkRate(true);
			((LineDisplayProperties)this.m_objProperties).SetCapBrightness(true);
			((LineDisplayProperties)this.m_objProperties).SetCapCursorType((int)DisplayCursors.None);
			((LineDisplayProperties)this.m_objProperties).SetCapCustomGlyph(true);
			((LineDisplayProperties)this.m_objProperties).SetCapDescriptors(false);
			((LineDisplayProperties)this.m_objProperties).SetCapHMarquee(true);
			((LineDisplayProperties)this.m_objProperties).SetCapICharWait(true);
			((LineDisplayProperties)this.m_objProperties).SetCapMapCharacterSet(false);
			((LineDisplayProperties)this.m_objProperties).SetCapReadBack((int)ReadBackType.Both);
			((LineDisplayProperties)this.m_objProperties).SetCapReverse((int)ReverseType.Both);
			((LineDisplayProperties)this.m_objProperties).SetCapScreenMode(false);
			((LineDisplayProperties)this.m_objProperties).SetCapVMarquee(false);
			((LineDisplayProperties)this.m_objProperties).SetBlinkRate(1600);
			((LineDisplayProperties)this.m_objProperties).SetCurrentWindow(0);
			
			// ' ' to '~' is 0x20–0x7E, which is 95 characters. This matches the per-font limit of
			// 95 returned by GetMaxGlyphCount.
			RangeOfCharacters roc1 = new RangeOfCharacters(' ', '~');

			((LineDisplayProperties) this.m_objProperties).SetCustomGlyphList(new RangeOfCharacters[] {roc1} );

			((LineDisplayProperties)this.m_objProperties).SetDeviceBrightness(100);
			((LineDisplayProperties)this.m_objProperties).SetDeviceDescriptors(0);
			((LineDisplayProperties)this.m_objProperties).SetDeviceWindows(4);
			((LineDisplayProperties)this.m_objProperties).SetMapCharacterSet(false);
			((LineDisplayProperties)this.m_objProperties).SetMaximumX(256);
			((LineDisplayProperties)this.m_objProperties).SetMaximumY(64);
			((LineDisplayProperties)this.m_objProperties).SetScreenMode(0);
		}
		/// <summary>
		/// TwoByteの情報を初期化をします
		/// </summary>
		protected override void InitializeTwoByte()
		{
			int iCharacterSet = 0;
			int[] aiCharacterSetList = new int[]{};
			
			// m_iXMLTwoByteChar picks the starting character set and the list that is offered. Any
			// other value leaves the character set at 0 and the list empty.
			switch (m_iXMLTwoByteChar)
			{
				case (int)(HalfWidthType.Katakana) :
					// In Katakana mode the display starts on code page 932, which is also included
					// in the list.
					iCharacterSet = 932;
					aiCharacterSetList = new int[] { ByteCodeConverter.CODESET_CP437, ByteCodeConverter.CODESET_CP850, ByteCodeConverter.CODESET_CP852, ByteCodeConverter.CODESET_CP858, ByteCodeConverter.CODESET_CP860, ByteCodeConverter.CODESET_CP863, ByteCodeConverter.CODESET_CP865, ByteCodeConverter.CODESET_CP866, 932, 999, ByteCodeConverter.CODESET_CP1252};
					break;
				case (int)(HalfWidthType.Ankana) :
					// In Ankana mode the display starts on CP437.
					iCharacterSet = ByteCodeConverter.CODESET_CP437;
					aiCharacterSetList = new int[] { ByteCodeConverter.CODESET_CP437, ByteCodeConverter.CODESET_CP850, ByteCodeConverter.CODESET_CP852, ByteCodeConverter.CODESET_CP858, ByteCodeConverter.CODESET_CP860, ByteCodeConverter.CODESET_CP863, ByteCodeConverter.CODESET_CP865, ByteCodeConverter.CODESET_CP866, 936, 999, ByteCodeConverter.CODESET_CP1252 };
					break;
			}

			// ----- キャラクタセットの設定 -----
			((LineDisplayProperties)this.m_objProperties).SetCharacterSet(iCharacterSet);
			((LineDisplayProperties)this.m_objProperties).SetCharacterSetList(aiCharacterSetList);
		}
		/// <summary>
		/// CharacterModeの情報を初期化をします
		/// </summary>
		protected override void InitializeCharacterMode()
		{
			int iCapCharacterSet = 0;
			int iGlyphWidth = 0;
			int iGlyphHeight = 0;
			int iScreenModeRows = 0;
			int iScreenModeCols = 0;
			DisplayScreenMode objScreenMode = null;
			int iGlyphDefaultFont = 0;
			// Each character mode fixes the character-set capability, the glyph size, one screen
			// mode and the default font. For example, Gw3 gives 8 rows × 42 columns with 5×7
			// glyphs and font 1, and Control16x16_1of3 gives 3 × 32 with 8×16 glyphs. An
			// unrecognised mode gets the same values as Control16x16_1of4, which is 4 × 32.
			switch (m_iXMLCharacterMode)
			{
				case (int)CharacterModeType.Ansi:
					iCapCharacterSet = 10;
					iGlyphWidth = 8;
					iGlyphHeight = 16;
					iScreenModeRows = 2;
					iScreenModeCols = 20;
					iGlyphDefaultFont = 0;
					break;
				case (int)CharacterModeType.Gw3:
					iCapCharacterSet = 10;
					iGlyphWidth = 5;
					iGlyphHeight = 7;
					iScreenModeRows = 8;
					iScreenModeCols = 42;
					iGlyphDefaultFont = 1;
					break;
				case (int)CharacterModeType.Control20x16_1of4:
					iCapCharacterSet = 11;
					iGlyphWidth = 8;
					iGlyphHeight = 16;
					iScreenModeRows = 2;
					iScreenModeCols = 32;
					iGlyphDefaultFont = 0;
					break;
				case (int)CharacterModeType.Control16x16_1of3:
					iCapCharacterSet = 11;
					iGlyphWidth = 8;
					iGlyphHeight = 16;
					iScreenModeRows = 3;
					iScreenModeCols = 32;
					iGlyphDefaultFont = 0;
					break;
				case (int)CharacterModeType.Control16x16_1of4:
					iCapCharacterSet = 11;
					iGlyphWidth = 8;
					iGlyphHeight = 16;
					iScreenModeRows = 4;
					iScreenModeCols = 32;
					iGlyphDefaultFont = 0;
					break;
				default:
					iCapCharacterSet = 11;
					iGlyphWidth = 8;
					iGlyphHeight = 16;
					iScreenModeRows = 4;
					iScreenModeCols = 32;
					iGlyphDefaultFont = 0;
					break;
			}
			((LineDisplayProperties)this.m_objProperties).SetCapCharacterSet(iCapCharacterSet);
			((LineDisplayProperties)this.m_objProperties).SetDeviceColumns(iScreenModeCols);
			((LineDisplayProperties)this.m_objProperties).SetDeviceRows(iScreenModeRows);
			((LineDisplayProperties)this.m_objProperties).SetGlyphHeight(iGlyphHeight);
			((LineDisplayProperties)this.m_objProperties).SetGlyphWidth(iGlyphWidth);

			// Only one screen mode is listed, the one chosen above, so no other size can be
			// selected.
			objScreenMode = new DisplayScreenMode(iScreenModeRows, iScreenModeCols);
			((LineDisplayProperties)this.m_objProperties).SetScreenModeList(new DisplayScreenMode[] { objScreenMode });
			// ----- フォント情報の初期化 -----
			m_iCurrentGraphicFontType = FONT_TYPE_CHARACTER_A;
			// The graphic font is reset to A on every call whatever the mode. The mode's own
			// default font goes separately into m_iGlyphDefaultFont.
			this.m_iGlyphDefaultFont = iGlyphDefaultFont;
		}
		/// <summary>
		/// グラフィックウィンドウの文字幅の情報を取得します
		/// </summary>
		/// <returns>文字幅</returns>
		protected override int[] GetGlyphWidthSize()
		{
			// The array is sized by m_iSupportFontCount, which InitializeDisplayService sets to 2,
			// and indexed by the FONT_TYPE_CHARACTER constants. Font A is 8 wide and font B is 5
			// wide; GetGlyphHeightSize pairs these with 16 and 7.
			int[] aiGlyphWidth = new int[m_iSupportFontCount];
			aiGlyphWidth[FONT_TYPE_CHARACTER_A] = 8;
			aiGlyphWidth[FONT_TYPE_CHARACTER_B] = 5;
			return aiGlyphWidth;
		}

		/// <summary>
		/// グラフィックウィンドウの高さの情報を取得します
		/// </summary>
		/// <returns>高さ</returns>
		protected override int[] GetGlyphHeightSize()
		{
			int[] aiGlyphHeight = new int[m_iSupportFontCount];
			aiGlyphHeight[FONT_TYPE_CHARACTER_A] = 16;
			aiGlyphHeight[FONT_TYPE_CHARACTER_B] = 7;
			return aiGlyphHeight;
		}

		/// <summary>
		/// 指定したフォントで登録できる最大文字数を返します。
		/// </summary>
		/// <returns>最大文字数</returns>
		protected override int[] GetMaxGlyphCount()
		{
			// Both fonts allow 95 registered glyphs, the same count as the ' '–'~' custom glyph
			// range.
			int[] aiMaxGlyphCount = new int[m_iSupportFontCount];
			aiMaxGlyphCount[FONT_TYPE_CHARACTER_A] = 95;
			aiMaxGlyphCount[FONT_TYPE_CHARACTER_B] = 95;
			return aiMaxGlyphCount;
		}
		#endregion

		#region DeviceAccess

		/// <summary>
		/// 初期化コマンドを取得する
		/// </summary>
		/// <returns>初期化コマンド</returns>
		protected override byte[] GetInitializeCommand()
		{
			// The bytes are concatenated in this order: the base initialisation, then cursor off,
			// then selection of the window that matches m_iXMLCharacterMode. The device receives
			// them in that sequence.
			ByteArray objData = new ByteArray(new byte[]{});
			objData.Append(base.GetInitializeCommand());
			objData.Append(m_objCommand.GetCursorOffCommand());
			objData.Append(m_objCommand.GetSetCurrentWindowCommand(m_iXMLCharacterMode));
			return objData.GetBytes();
		}
		#endregion

		#region DirectIO

		// --- Epson拡張しているDirectIO処理 --- 

		/// <summary>
		/// グラフィックモードを作成する
		/// </summary>
		protected virtual void DoDirectIOGraphic()
		{
			//　すでに作成している場合、ここでエラー
			if (CheckGraphicWindow() != WINDOW_NOT_FOUND)
			{
				// A graphic window can be requested only while CheckGraphicWindow returns
				// WINDOW_NOT_FOUND. A second request fails with ErrorCode.Illegal.
				throw new PosControlException("The graphic mode window has been created already.", ErrorCode.Illegal);
			}
			// No window is built here; the method only raises the flag for a later creation step.
			m_bNextCreateGraphic = true;
		}

		/// <summary>
		/// グラフィックモードのライン間隔を設定する
		/// </summary>
		/// <param name="aiData">ライン間隔</param>
		protected virtual void DoDirectIOSetLineSpace(int[] aiData)
		{
			if (aiData == null || aiData.Length == 0)
			{
				//不正なパラメータエラー
				CreateExceptionBadParam(2, "data", null);
			}
			int value = aiData[0];
			// The accepted range is 0–64 inclusive. For example, 64 is stored, while 65 or -1
			// raise a bad-parameter error.
			if (value < 0 || value > 64)
			{
				//不正なパラメータエラー
				CreateExceptionBadParam(2, "data", null);
			}

			// The value is stored whether or not a graphic window exists. An existing one is
			// updated straight away through SetLineSpacing.
			m_iLineSpacing = value;

			// すでに作成済み
			int iWndNo = CheckGraphicWindow();
			if (iWndNo != WINDOW_NOT_FOUND)
			{
				BaseDisplayWindow objWindow = m_aobjBaseDisplayWindow[iWndNo];
				SetLineSpacing(objWindow);
			}
		}

		/// <summary>
		/// グラフィックモードのフォント情報を設定する
		/// </summary>
		/// <param name="aiData">フォント情報</param>
		protected virtual void DoDirectIOSetFont(int[] aiData)
		{
			if (aiData == null || aiData.Length == 0)
			{
				//不正なパラメータエラー
				CreateExceptionBadParam(2, "data", null);
			}

			// Only GraphicFontType A and B are accepted; each is mapped onto the internal font
			// index constant.
			switch (aiData[0])
			{
				case (int)GraphicFontType.A:
					m_iCurrentGraphicFontType = FONT_TYPE_CHARACTER_A;
					break;

				case (int)GraphicFontType.B:
					m_iCurrentGraphicFontType = FONT_TYPE_CHARACTER_B;
					break;

				default:
					//不正なパラメータエラー
					CreateExceptionBadParam(2, "data", null);
					break;
			}

			// すでに作成済み
			int iWndNo = CheckGraphicWindow();
			// As with line spacing, the new font is pushed to a graphic window that already
			// exists.
			if (iWndNo != WINDOW_NOT_FOUND)
			{
				BaseDisplayWindow objWindow = m_aobjBaseDisplayWindow[iWndNo];
				SetFontType(objWindow);
			}
		}

		/// <summary>
		/// 表示ウインドウのモードを取得する
		/// </summary>
		/// <param name="aiData">表示ウインドウ情報</param>
		protected virtual void DoDirectIOGetMode(int[] aiData)
		{
			if (aiData == null || aiData.Length == 0)
			{
				//不正なパラメータエラー
				CreateExceptionBadParam(2, "data", null);
			}

			// The mode reported is that of the current window, which need not be the graphic one.
			BaseDisplayWindow objWindow = GetCurrentDisplayWindow();

			int iType = objWindow.GetCurrentWindowType();
			int value = 0;
			// The result is 1 for a graphic window and 0 for a text window or any other type.
			switch (iType)
			{
				case DisplayWindowConst.WINDOW_TYPE_TEXT :
					value = 0;
					break;
				case DisplayWindowConst.WINDOW_TYPE_GRAPHIC :
					value = 1;
					break;
				default:
					value = 0;
					break;
			}

			// The result goes into aiData[0], which DirectIO then copies back into the caller's
			// iData.
			aiData[0] = value;
		}

		/// <summary>
		/// グラフィックウインドウの属性を指定する
		/// </summary>
		/// <param name="aiData">グラフィックウインドウ情報</param>
		protected virtual void DoDirectIOGWStyle(int[] aiData)
		{
			if (aiData == null || aiData.Length == 0)
			{
				//不正なパラメータエラー
				CreateExceptionBadParam(2, "data", null);
			}

			// すでに作成済み
			if (CheckGraphicWindow() != WINDOW_NOT_FOUND)
			{
				// Unlike line spacing and font, transparency is accepted only before a graphic
				// window exists, because nothing here applies it to an existing window.
				throw new PosControlException("The graphic mode window has been created already.", ErrorCode.Illegal);
			}

			switch (aiData[0])
			{
				case (int)TransparentType.NonTransparent:
					m_bTransparent = false;
					break;
				case (int)TransparentType.Transparent:
					m_bTransparent = true;
					break;
				default:
					//不正なパラメータエラー
					CreateExceptionBadParam(2, "data", null);
					break;
			}
		}

		// ----- エスケープシーケンスの元データを作成するメソッド -----

		/// <summary>
		/// マーキーウェイトの最小値を取得します。
		/// </summary>
		/// <param name="iWindowNumber">ウィンドウ番号</param>
		/// <returns>マーキーウェイト最小値</returns>
		protected override int GetMinMarqueeWait(int iWindowNumber)
		{
			// Text windows get a wait that scales with the viewport size; graphic windows get a
			// fixed value.
			int iRet = 0;
			BaseDisplayWindow objWindow = m_aobjBaseDisplayWindow[iWindowNumber];
			// 文字window
			if (objWindow.GetCurrentWindowType() == DisplayWindowConst.WINDOW_TYPE_TEXT)
			{
				bool blExistGraphic = false;
				// graphic Windowある？
				if (CheckGraphicWindow() != WINDOW_NOT_FOUND)
				{
					blExistGraphic = true;
				}
				
				float fTransmitTime = 0;
				if (blExistGraphic)
				{
					// Each viewport cell costs 15 when a graphic window exists and 2.5 when none
					// does.
					fTransmitTime = 0.5f * 30;
				}
				else
				{
					fTransmitTime = 0.5f * 5;
				}

				CapWindowStruct objCapWindowStruct = objWindow.GetCapWindowStruct();
				int iWindowRows = objCapWindowStruct.GetViewportRows();
				int iWindowColumns = objCapWindowStruct.GetViewportColumns();
				// For example, a 2×20 viewport with no graphic window gives 40 × 2.5 = 100, and
				// 600 when a graphic window exists. The cast truncates, so 3×7 without a graphic
				// window gives 52.5, which becomes 52.
				iRet = (int)(iWindowRows * iWindowColumns * fTransmitTime);
			}
			// graphic
			else
			{
				// Graphic windows always get 250, whatever their size.
				iRet = 250;
			}
			return iRet;
		}

		/// <summary>
		/// CapEscapeSequenceStructを作成します
		/// </summary>
		/// <returns>CapEscapeStruct</returns>
		protected override CapEscapeSequenceStruct CreateCapEscapeStruct()
		{
			// The base capabilities are kept, and bold escape support is added on top of them.
			CapEscapeSequenceStruct objStruct = base.CreateCapEscapeStruct();
			// 拡張項目
			objStruct.SetESCBold(true);
			return objStruct;
		}
		#endregion
	}
}
