/*
 * Provides a LineDisplay service object on top of CommonDisplayService. It sets the display's
 * capabilities and default properties, builds the initialise sequence, and sends DirectIO commands
 * to handlers for layout, window size, colours, registered and NV images, QR codes, font priority
 * and slide shows. ReadServiceSetting reads three XML values: the code page, the layout mode and
 * the text area. InitializeDisplayService and InitializeProperties then use them to choose the
 * port mode, order the font priority list and decide whether UTF-8 mode starts on. The shared flag
 * m_bUTF8 selects the plain or _UTF8 window methods for text, clear, scroll, refresh, marquee and
 * readback, and m_iLTextArea both allows and bounds the graphic commands. Most handlers validate
 * their input, build bytes through m_objCommand, send them through m_objDisplayPortControl and
 * turn port or parameter errors into POS exceptions.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
    /// <summary>
    /// Registers this class with POS for .NET as a LineDisplay service object reporting UnifiedPOS
    /// version 1.14; the two strings are the device name and description that applications see when
    /// enumerating devices.
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D70(v1_14_0001T1)", "MIVOLIX DM-D70 Display", 1, 14)]
    public class DMD70Service : CommonDisplayService
    {
        
        /// <summary>
        /// Font priority order, with the highest priority first. Only the values 0, 11, 21, 31 and
        /// 41 are ever inserted. UTF-8 handling moves 0 and then 11 to the front, and
        /// SetFontPriority moves the chosen value to the front.
        /// </summary>
        protected ArrayList m_vPriorityFontList;
        /// <summary>
        /// When true, text, scroll, refresh, clear and readback calls go through the _UTF8 variants
        /// of the window methods. It is set from the code page by InitializeProperties and by the
        /// CharacterSet setter.
        /// </summary>
        protected bool m_bUTF8;
        /// <summary>
        /// Current text area or layout number. It starts from the XML TextArea value and
        /// SetLayoutMode replaces it. Values 20 to 31 allow image, barcode and row/column commands;
        /// any other value makes them fail with the illegal-mode error.
        /// </summary>
        protected int m_iLTextArea;
        /// <summary>
        /// Holds the QR data saved by SetBarcodeData. DisplayBarcodeData refuses to run while this
        /// is empty, so the data must be set before the barcode is shown.
        /// </summary>
        protected string m_strQRCodeData = "";
        
        /// <summary>
        /// Layout mode read from XML. 0 selects the non-standard port mode and blocks most graphic
        /// DirectIO commands; 1 selects the standard mode and sends window output to 999 instead of
        /// the current window.
        /// </summary>
        protected int m_iXMLLayoutMode;
        /// <summary>
        /// Keeps the text area exactly as it was read from XML. ReadServiceSetting also copies it
        /// into m_iLTextArea, and only that copy changes later, when SetLayoutMode runs.
        /// </summary>
        protected int m_iXMLTextArea;
        /// <summary>
        /// The default of 997 stands for UTF-8 throughout this class, so if XML gives no code page
        /// the service starts in UTF-8 mode.
        /// </summary>
        protected int m_iXMLDefaultCodePage = 997;

        /// <summary>
        /// Number of images registered this session. Image numbers must be registered in sequence
        /// (1, 2, 3, ...), and DisplayImage rejects any number above this count.
        /// </summary>
        protected int m_iRegistaterImageCount;
       #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DMD70Service()
            : base()
        {
            // The base class presumably appends version text to this description, which is why it
            // ends with a comma and a space.
            this.CommonProperties.ServiceObjectDescription = "DM-D70 LineDisplay Service Driver, ";
            // Description and name reported through the common properties. The name here is
            // shorter than the device name in the ServiceObject attribute, which also carries a
            // version in parentheses.
            this.CommonProperties.DeviceDescription = "MIVOLIX DM-D70 LineDisplay";
            this.CommonProperties.DeviceName = "DM-D70";
            //開発開始日の更新
            m_objServiceHelper.m_iDevelopmentStart = 2020;
        }

        #endregion

        #region オーバーライドメソッド

        /// <summary>
        /// プロパティ値の初期化（各プロパティの初期化値はサービスインスタンスの仕様書を参照すること）
        /// </summary>
        protected override void InitializePropertyValue()
        {
	        // Clears every LineDisplay property and then sets the device defaults for this
	        // display: 2 rows by 20 columns, 4 windows, Unicode character set capability, and no
	        // bitmap or glyph support.
	        LineDisplayProperties objProperties = (LineDisplayProperties)m_objProperties;
	
	        // 初期化
	        objProperties.Reset();

            // 各プロパティの積込み
            // 統計に関する情報
            m_objProperties.SetCapStatisticsReporting(m_bXMLSupportStatistics);	// CapStatisticsReporting プロパティを設定
            // Statistics support depends only on the XML setting.
            m_objProperties.SetCapUpdateStatistics(m_bXMLSupportStatistics);	// CapUpdateStatistics プロパティを設定

            //デバイスに依存するプロパティの取得
            // 電源管理状態の通知機能
            int iCapPowerReporting = m_objDisplayPortControl.GetCapPowerReporting();	// サポート状態
            // Power reporting capability is read from the port control instead of being fixed
            // here.
            m_objProperties.SetCapPowerReporting(iCapPowerReporting);

            // 属性に関する情報
            objProperties.SetCapBlink(0);		// CapBlink プロパティを設定
            // The standard LineDisplay calls offer no bitmaps. In this class, images go through
            // the DirectIO image handlers, which work with image files and registered image
            // numbers.
            objProperties.SetCapBitmap(false);						// CapBitmap プロパティを設定
            objProperties.SetCapBlinkRate(false);						// CapBlinkRate プロパティを設定 
            // Brightness is reported as adjustable, and DeviceBrightness starts at 100 further
            // down.
            objProperties.SetCapBrightness(true);						// CapBrightness プロパティを設定 
            objProperties.SetCapCursorType(LineDisplayConst.DISP_CCT_NONE);			// CapCursorType プロパティを設定
            objProperties.SetCapCustomGlyph(false);		// CapCustomGlyph プロパティを設定
            objProperties.SetCapDescriptors(false);						// CapDescriptors プロパティを設定
            // Horizontal marquee is reported as supported while CapVMarquee below is false, so
            // horizontal is the only marquee direction offered.
            objProperties.SetCapHMarquee(true);					// CapHMarquee プロパティを設定
            // Inter-character wait is supported; RestoreDisableProperties puts back the per-window
            // wait that was saved while the device was disabled.
            objProperties.SetCapICharWait(true);				// CapICharWait プロパティを設定
            objProperties.SetCapMapCharacterSet(false);					// CapMapCharacterSet プロパティを設定
            // ReadCharacterAtCursor checks this value against DISP_CRB_NONE before it reads
            // anything back.
            objProperties.SetCapReadBack(1);		// CapReadBack プロパティを設定
            objProperties.SetCapReverse(0);	// CapReverse プロパティを設定
            // No screen mode switching through the standard property. In this class the window
            // size changes only through the SetRowColumn and SetLayoutMode DirectIO handlers, and
            // each of them rewrites ScreenModeList itself.
            objProperties.SetCapScreenMode(false);						// CapScreenMode プロパティを設定
            objProperties.SetCapVMarquee(false);							// CapVMarquee プロパティを設定

            // A blink rate of 0 goes with CapBlinkRate being false and CapBlink being 0 above.
            objProperties.SetBlinkRate(0);			// BlinkRate プロパティを設定					
            // The initial character set follows the XML code page, which is 997 (UTF-8) when
            // nothing is configured.
            objProperties.SetCharacterSet(m_iXMLDefaultCodePage);					// CharacterSet プロパティを設定の初期値

            // Window 0 is the base window, which CreateBaseWindow builds at the full device size,
            // so the service starts with the base window as the current window.
            objProperties.SetCurrentWindow(0);			// CurrentWindow プロパティを設定
            // An empty glyph list goes with CapCustomGlyph being false and with GetMaxGlyphCount
            // reporting no glyph slots.
            objProperties.SetCustomGlyphList(new RangeOfCharacters[0]);			// CustomGlyphList プロパティを設定
            objProperties.SetDeviceBrightness(100);		// DeviceBrightness プロパティを設定
            // Descriptors start off. GetRefreshCommand emits descriptor commands only for entries
            // of m_aiDescriptors that are not 0.
            objProperties.SetDeviceDescriptors(0);						// DeviceDescriptors プロパティを設定
            // The window index checks in RefreshWindow use this count of 4.
            objProperties.SetDeviceWindows(4);	// DeviceWindows プロパティを設定
            objProperties.SetMapCharacterSet(false);					// MapCharacterSet プロパティを設定
            // Both pixel maxima stay at 0 because CapBitmap is false.
            objProperties.SetMaximumX(0);						// MaximumX プロパティを設定
            objProperties.SetMaximumY(0);						// MaximumY プロパティを設定
            objProperties.SetScreenMode(0);			// ScreenMode プロパティを設定

            // These 2 by 20 values are only the starting size. InitializeCharacterMode and
            // SetRowColumn overwrite rows, columns and ScreenModeList to match the active layout.
            objProperties.SetDeviceColumns(20);	// DeviceColumn プロパティを設定
            objProperties.SetDeviceRows(2);	// DeviceRows プロパティを設定

            // Unicode is reported as the character set capability. The code page actually used is
            // the CharacterSet value, and a value of 997 there switches the text path to the UTF-8
            // window methods.
            objProperties.SetCapCharacterSet(LineDisplayConst.DISP_CCS_UNICODE);		// CapCharacterSet プロパティを設定
            // Glyph sizes are 0 because no custom glyphs can be defined.
            objProperties.SetGlyphHeight(0);						// GlyphHeight プロパティを設定
            objProperties.SetGlyphWidth(0);						// GlyphWidth プロパティを設定
            // The single screen mode must match DeviceRows and DeviceColumns (2 by 20).
            DisplayScreenMode objMode = new DisplayScreenMode(2, 20);
            objProperties.SetScreenModeList(new DisplayScreenMode[]{ objMode });		// ScreenModeList プロパティを設定
            // CheckCharacterSetParam presumably checks the CharacterSet setter against this list.
            // It includes 997, the value this class treats as UTF-8.
            objProperties.SetCharacterSetList(new int[]{
                150
                ,151
                ,152
                ,437
                ,737
                ,775
                ,850
                ,852
                ,855
                ,857
                ,858
                ,860
                ,861
                ,862
                ,863
                ,865
                ,866
                ,869
                ,932
                ,997
                ,999
                ,1098
                ,1250
                ,1251
                ,1252
                ,1253
                ,1254
                ,1255
                ,1257
                });
        }

        /// <summary>
        /// ディスプレイデバイスサービスに関するプロパティの初期化
        /// </summary>
        protected override void InitializeDisplayService()
        {
            // This service supports one font, so the glyph and width arrays below have exactly one
            // entry each.
            m_iSupportFontCount = 1;
            // Internal limits of 200 columns by 50 rows for character buffers, which are larger
            // than any layout's row or column count.
            m_iMaxCharacterColumns = 200;
            // The buffers allow 50 rows. The most rows any layout gets in InitializeCharacterMode
            // is 16 (layout 21), SetRowColumn accepts at most 19 rows, and no table allows more
            // than 44 columns.
            m_iMaxCharacterRows = 50;

            // Both arrays have one slot per supported font. This class only allocates them, so
            // each slot starts at 0.
            m_aiCharacterWidth = new int[m_iSupportFontCount];
            m_aiCharacterHeight = new int[m_iSupportFontCount];
	
            // Tells the base service that commands may carry multibyte characters.
            m_bSupportMultibyteCommand = true;
	         //zOrder(TextとNVの描画順、NVをTextの手前に描画する場合にtrueを設定)
	        m_objDisplayPortControl.SetSupportZOder(false);
	
            // Default priority order is 0, 11, 21, 31, 41. InitializeProperties may reorder it
            // later for UTF-8.
            m_vPriorityFontList = new ArrayList();
            // Index 0 holds the highest priority. GetFontPriority reads indexes 0 and 1, so the
            // list needs at least two entries. The five values added here, together with the
            // remove-then-insert updates elsewhere, keep it at five distinct entries.
            m_vPriorityFontList.Add(0);
            m_vPriorityFontList.Add(11);
            m_vPriorityFontList.Add(21);
            m_vPriorityFontList.Add(31);
            m_vPriorityFontList.Add(41);
	
            // Restarts image numbering, so the next SetRegisterImage call must use number 1.
            m_iRegistaterImageCount = 0;
	    
            // Layout mode 0 selects non-standard port handling; any other value selects standard
            // mode.
            if(m_iXMLLayoutMode == 0)
            {
                // Mode 0 turns standard mode off in the port control. The same value also blocks
                // the colour, barcode, slide show, NV image and clear-image DirectIO handlers.
                m_objDisplayPortControl.setStandardMode(false);
            }
            else
            {
                // Any value other than 0 turns standard mode on, including values above 1.
                // SendInitializeCommand, however, sends to the current window only when the mode
                // is exactly 1.
                m_objDisplayPortControl.setStandardMode(true);
            }
        }

        /// <summary>
        /// 文字表示をする時の最低待機時間を取得します。
        /// </summary>
        /// <param name="iWindowNumber">windowNumber</param>
        /// <returns>戻り値（文字表示の最低待機時間)</returns>
        protected override int GetMinMarqueeWait(int iWindowNumber)
        {
            // Fixed lower bound of 300 on marquee waits for every window.
            return 300;
        }

        /// <summary>
        /// 初期化コマンドを取得します。
        /// </summary>
        /// <returns>送信データ</returns>
        protected override byte[] GetInitializeCommand()
        {
	
            // The order matters here: base initialisation first, then cursor off, then optional
            // UTF-8 enable, then the layout command. This means the layout is applied after the
            // base reset has run.
            ByteArray baCommand = new ByteArray(new byte[0]);
	        // Starts from an empty ByteArray and appends each piece in turn. The returned bytes
	        // are the base command followed by the pieces below, in the order they are appended.
	        baCommand.Append( base.GetInitializeCommand() );    
	
	        // Hides the caret, which matches CapCursorType being set to DISP_CCT_NONE.
	        baCommand.Append(m_objCommand.GetCursorOffCommand());
       //キャレットタイプを CCT_NONE（キャレットを表示しない）に変更
	
            if(m_bUTF8)
            {
                // UTF-8 mode must be enabled again after every initialisation, because the base
                // initialise command comes before it.
                baCommand.Append(GetEnabledUTF8Command());
            }
	
	        // The layout command uses m_iLTextArea, so a layout chosen by DirectIO is sent again
	        // whenever the device is initialised.
	        baCommand.Append(GetLayoutModeCommand());
	
            // SendInitializeCommand places these bytes first, ahead of the setting and refresh
            // commands.
            return baCommand.GetBytes();
        }

        /// <summary>
        /// 追加グリフ数毎の最大文字登録数の取得
        /// </summary>
        /// <returns>- 追加グリフ数毎の最大文字登録数</returns>
        protected override int[] GetMaxGlyphCount()
        {
            // There is no custom glyph capacity: the one font's slot is 0, which matches
            // CapCustomGlyph being false.
            int[] iMaxGlyphCount = new int[m_iSupportFontCount];
            // Index 0 is the only slot because m_iSupportFontCount is 1; the value 0 leaves no
            // room for custom glyphs.
            iMaxGlyphCount[0] = 0;
            return iMaxGlyphCount;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected override void InitializeProperties()
        {
            // XMLの設定値にUTF-8が設定されていたら、内部フォント優先リストの順番を変更し、UTF-8対応処理を行う。
            if(m_iXMLDefaultCodePage == 997)
            {
                // Removes and reinserts so that 0 ends up first and 11 second, with no duplicates.
                // Example: [0,11,21,31,41] stays the same, and [21,0,11,31,41] becomes
                // [0,11,21,31,41].
                if(m_vPriorityFontList.Contains(0))
                {
                    // Removing a value before inserting it keeps each value in the list once, so
                    // the list stays at five entries.
                    m_vPriorityFontList.Remove(0);
                }
                if(m_vPriorityFontList.Contains(11))
                {
                    m_vPriorityFontList.Remove(11);
                }
                // Inserting 11 at index 0 and then 0 at index 0 pushes 11 to index 1, which leaves
                // 0 and then 11 at the head.
                m_vPriorityFontList.Insert(0, 11);
                m_vPriorityFontList.Insert(0, 0);
                // This is the only place outside the CharacterSet setter that sets the flag, and
                // it does so only when the XML code page is 997. Otherwise the flag keeps its
                // default of false.
                m_bUTF8 = true;
            }
            	
            // The font list and m_bUTF8 must be set before the base initialisation, because it
            // builds the initialise command that reads m_bUTF8.
            base.InitializeProperties();
        }

        /// <summary>
        /// Takes the escape sequence capabilities from the base class and changes only the reverse
        /// flag; every other setting stays as the base returned it.
        /// </summary>
        protected override jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.CapEscapeSequenceStruct CreateCapEscapeStruct()
        {
            // Turns off the reverse-video escape sequence, which matches CapReverse being set to
            // 0.
            CapEscapeSequenceStruct objSeq = base.CreateCapEscapeStruct();
            objSeq.SetESCReverse(false); // 反転属性の有無
            return objSeq;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 文字コード体系
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                // Reads the value held by the base. The setter below stores a new value only after
                // the matching UTF-8 command has been sent.
                return base.CharacterSet;
            }
            set
            {
                // Holds the service lock so that the UTF-8 flag, the font list and the property
                // can only change together.
                lock (this)
                {
                    // The state check runs before the parameter check, so a state failure is
                    // reported even for a valid code page.
                    CheckOpenClaimEnable();												// デバイス状態の正当性をチェック
                    // The value is checked before any command is built or sent.
                    CheckCharacterSetParam(value);										// パラメタの妥当性をチェック

                    // Both branches send their command to the current window, which is read once
                    // here for either branch.
                    int iCurrentWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
                    // Only 997 turns on UTF-8. Every other accepted code page turns it off.
                    if (value == 997)
                    {
                        // UTF-8 を有効にし、内部フォント優先リストの順番を変更
                        try
                        {
                            // The device command is sent before any local state changes. If the
                            // output throws, the font list, the flag and the CharacterSet property
                            // all keep their old values.
                            m_objDisplayPortControl.OutputToDisplay(GetEnabledUTF8Command(), iCurrentWindow);
                            if (m_vPriorityFontList.Contains(0))
                            {
                                m_vPriorityFontList.Remove(0);
                            }
                            if (m_vPriorityFontList.Contains(11))
                            {
                                m_vPriorityFontList.Remove(11);
                            }
                            // 0 and then 11 move to the front, as in InitializeProperties.
                            m_vPriorityFontList.Insert(0, 11);
                            m_vPriorityFontList.Insert(0, 0);
                            // The flag is set before the property, and both happen after the send.
                            // The next text call then uses the _UTF8 window methods with the
                            // reordered list.
                            m_bUTF8 = true;
                            ((LineDisplayProperties)m_objProperties).SetCharacterSet(value);	// プロパティ値の更新
                        }
                        catch (DisplayIOException e)
                        {
                            // A port failure goes to CreateException. An internal parameter error
                            // goes to CreateExceptionProgramError, tagged "setCharacterSet".
                            CreateException(e);
                        }
                        catch (IllegalParameterException e)
                        {
                            CreateExceptionProgramError("setCharacterSet", e);
                        }
                    }
                    else
                    {
                        // UTF-8 を無効にする
                        try
                        {
                            // Disabling also sends its command first, so a failed send leaves the
                            // UTF-8 state unchanged.
                            m_objDisplayPortControl.OutputToDisplay(GetDisabledUTF8Command(), iCurrentWindow);
                            // Only 0 is moved to the front here, and 11 keeps its position.
                            // Example: [0,11,21,31,41] stays the same, and [21,0,11,31,41] becomes
                            // [0,21,11,31,41].
                            if (m_vPriorityFontList.Contains(0))
                            {
                                m_vPriorityFontList.Remove(0);
                            }
                            m_vPriorityFontList.Insert(0, 0);
                            // Clearing the flag sends later text, clear, scroll, refresh, marquee
                            // and readback calls through the plain window methods.
                            m_bUTF8 = false;
                            ((LineDisplayProperties)m_objProperties).SetCharacterSet(value);	// プロパティ値の更新
                        }
                        catch (DisplayIOException e)
                        {
                            CreateException(e);
                        }
                        catch (IllegalParameterException e)
                        {
                            CreateExceptionProgramError("setCharacterSet", e);
                        }
                    }
                }
            }
        }
        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// XMLの記述より設定された各情報を読み込む。
	    /// </summary>
        protected override void ReadServiceSetting()
	    {
            // 出荷時デフォルトテーブル
            try
            {
                // If XML cannot be read, each setting keeps its field default: code page 997,
                // layout mode 0 and text area 0. A text area of 0 blocks image, barcode and
                // row/column commands until SetLayoutMode is called.
                m_iXMLDefaultCodePage = m_objEntry.GetIntValue(DMD70ConstData.XML_CODEPAGE);
            }
            catch (Exception)
            {
            }
            // レイアウトモード
            try
            {
                // Each setting is read in its own try block, so a missing code page does not stop
                // the layout mode or the text area from being read.
                m_iXMLLayoutMode = m_objEntry.GetIntValue(DMD70ConstData.XML_LAYOUT_MODE);
            }
            catch (Exception)
            {
            }
            // テキストエリアモード
            try
            {
                // The copy into m_iLTextArea below happens only when this read succeeds.
                m_iXMLTextArea = m_objEntry.GetIntValue(DMD70ConstData.XML_TEXTAREA_MODE);
                // The configured text area becomes the starting current layout.
                m_iLTextArea = m_iXMLTextArea;
            }
            catch (Exception)
            {
            }

            // This runs after the DMD70 keys have been read, so base settings cannot overwrite
            // them.
            base.ReadServiceSetting();
	    }
        #endregion

        #region directIO
        /// <summary>
        /// デバイスの拡張機能や特別な機能を実行する
        /// （各引数の意味など詳細に関しては、サービスインスタンスの仕様書を参照すること）。
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="data">数値データ</param>
        /// <param name="obj">オブジェクト</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // DirectIO checks the device state and requires a non-null object for every command,
            // including commands that do not use the object.
            lock (this)
            {
                // Holds the service lock for the whole command, so a DirectIO call never overlaps
                // the other lock-holding setters and methods of this class.
                CheckOpenClaimEnable();
                // The ref data is copied into a one-element array. Handlers only read this copy,
                // so none of them write back to the caller's data.
                int[] iData = new int[1];
                iData[0]  = data;
                if (obj == null)
                {
                    CreateExceptionBadParam(3, "object", null);
                }
                // Command numbers not handled here go to base.DirectIO with the caller's own data
                // and obj references. That path is the only one through which the caller's data
                // can change.
                switch(command)
                {
                    case CommandConstData.COMMAND_NUMBER_SLIDE_SHOW:
                        // Uses data only: 1 starts the slide show and 0 stops it. obj is ignored
                        // apart from the null check above.
                        SetSlideShow(iData);
                        break;
                    case CommandConstData.COMMAND_NUMBER_SET_FONT_PRIORITY:
                        // Uses data only, which must be one of the five font numbers; obj is
                        // ignored.
                        SetFontPriority(iData);
                        break;
                    case CommandConstData.COMMAND_NUMBER_GET_FONT_PRIORITY:
                        // The only handler here that returns something: it writes the priority
                        // into the caller's one-element string array.
                        GetFontPriority(iData, obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_CREAR_BARCODE:
                        // Uses neither data nor obj. In layout mode 1 it sends the clear-barcode
                        // command.
                        ClearBarcode();
                        break;
                    case CommandConstData.COMMAND_NUMBER_SET_BARCODE_DATA:
                        // Stores obj[0] as the QR text for a later DisplayBarcodeData call; data
                        // must be 1 or 2.
                        SetBarcodeData(iData, obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_DISPLAY_BARCODE:
                        // Needs QR text stored beforehand. data selects 1 or 2, and obj[0] holds
                        // the position and size.
                        DisplayBarcodeData(iData, obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_SET_LAYOUT_MODE:
                        // Uses data only, as the new layout number; the windows are rebuilt
                        // afterwards.
                        SetLayoutMode(iData);
                        break;
                    case CommandConstData.COMMAND_NUMBER_BASE_WINDOW_SIZE:
                        // Uses obj only, as "rows,columns" for the base window; data is ignored.
                        SetRowColumn(obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_SET_BACKGROUND_COLOR:
                        // Uses obj only: a string array whose first entry lists the colour values.
                        SetBackGroundColor(obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_SET_TEXT_COLOR:
                        // Uses obj only: a boxed long colour value.
                        SetTextColor(obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_SET_REGISTER_IMAGE:
                        // data is the image number and obj[0] the file path. The number must
                        // follow on from the count of registered images.
                        SetRegisterImage(iData, obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_DISPLAY_IMAGE:
                        // data is a registered image number, and obj[0] holds the position and
                        // size.
                        DisplayImage(iData, obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_DISPLAY_NV_IMAGE:
                        // Uses obj only, with six values in obj[0]; data is ignored.
                        DisplayNVImage(obj);
                        break;
                    case CommandConstData.COMMAND_NUMBER_CLEAR_DISPLAY_IMAGE:
                        // Uses neither data nor obj, and is refused in layout mode 0.
                        ClearDisplayImage();
                        break;
                    default:
                        // Any command number not listed here is passed to the base service.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears images shown by the image commands. Only allowed in layout mode 1, and sent to
        /// window 999.
        /// </summary>
        protected virtual void ClearDisplayImage()
        {

            // Layout mode 0 is refused before the command is built. Unlike DisplayImage, this
            // method does not look at the text area.
            if (this.m_iXMLLayoutMode == 0)
            {
                // Every mode refusal in this class uses ErrorCode.Illegal with extended code 1005,
                // and each is thrown directly rather than through a helper.
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            
            // The clear command takes no arguments and goes to window 999, as the other image
            // commands do.
            byte[] baClearCommand = m_objCommand.GetClearDisplayImageCommand();
            try
            {
                m_objDisplayPortControl.OutputToDisplay(baClearCommand, 999);
            }
            catch (DisplayIOException e)
            {
                // Port failures go to CreateException, and internal parameter errors go to
                // CreateExceptionProgramError with this handler's tag.
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOClearDisplayImage", e);
            }
        }
        /// <summary>
        /// Shows a stored NV image. obj[0] must be six comma-separated integers: two key codes,
        /// then x and y, then two values from 0 to 1440. Example: "65,49,0,0,100,100".
        /// </summary>
        protected virtual void DisplayNVImage(Object obj)
        {
            // Checks run in this order: object type, empty array, layout mode, value count,
            // parsing, key codes, position for the text area, and then the last two values.
            if (!(obj is String[]))
            {
                CreateExceptionBadParam(3, "object", null);
            }
            if (((String[])obj).Length == 0)
            {
                CreateExceptionBadParam(3, "objObject", null);
            }
            if (this.m_iXMLLayoutMode == 0)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // Only the first string in the array is used; the others are ignored.
            String[] strData = ((String[])obj)[0].Split(new Char[] { ',' });
            // Six slots, matching the count checked next.
            int[] iData = new int[6];
            if (strData.Length != 6)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            try
            {
                // Loops over the split parts; with exactly six parts, each slot of iData is filled
                // once.
                for (int i = 0; i < strData.Length; i++)
                {
                    iData[i] = int.Parse(strData[i]);
                }
            }
            catch (Exception)
            {
                // Any parse failure, such as a letter or an overflow, is reported as a bad third
                // parameter.
                CreateExceptionBadParam(3, "object", null);
            }
            
            // Each key code must be an ASCII digit or letter: 48-57, 65-90 or 97-122.
            if(iData[0] < 48 || iData[0] > 122 )
            {
                CreateExceptionBadParam(3, "object", null);
            }
            else if(iData[0] > 57 && iData[0] < 65)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            else if(iData[0] > 90 && iData[0] < 97)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            // The second key code uses the same ranges. Example: 65 and 49 pass; 58 fails because
            // it lies between 57 and 65, and 123 fails because it is above 122.
            if(iData[1] < 48 || iData[1] > 122 )
            {
                CreateExceptionBadParam(3, "object", null);
            }
            else if(iData[1] > 57 && iData[1] < 65)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            else if(iData[1] > 90 && iData[1] < 97)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            // Valid x and y depend on the text area. x must be below the first limit and y below
            // the second. Example: area 20 allows x from 0 to 799 and y from 0 to 479, and area 21
            // swaps these limits.
            if(m_iLTextArea == 20)
            {
                // Layout 20 requires x below 800 and y below 480. Example: 799,479 passes and
                // 800,0 fails.
                if(iData[2] < 0 || iData[2] >= 800 || iData[3] < 0 || iData[3] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 21)
            {
                // Layout 21 swaps the limits to x below 480 and y below 800, which matches
                // IsVerticalSetting treating 21 as vertical.
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 800)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 22)
            {
                // Layouts 22 and 23 share the limits x below 400 and y below 480.
                if(iData[2] < 0 || iData[2] >= 400 || iData[3] < 0 || iData[3] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 23)
            {
                if(iData[2] < 0 || iData[2] >= 400 || iData[3] < 0 || iData[3] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 24)
            {
                // Layouts 24 and 25 share the limits x below 800 and y below 240.
                if(iData[2] < 0 || iData[2] >= 800 || iData[3] < 0 || iData[3] >= 240)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 25)
            {
                if(iData[2] < 0 || iData[2] >= 800 || iData[3] < 0 || iData[3] >= 240)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 26)
            {
                // Layouts 26 and 27 share the limits x below 480 and y below 400.
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 400)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 27)
            {
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 400)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 28)
            {
                // Layouts 28 and 29 share the limits x below 480 and y below 267.
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 267)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 29)
            {
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 267)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 30)
            {
                // Layouts 30 and 31 share the limits x below 480 and y below 533.
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 533)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 31)
            {
                if(iData[2] < 0 || iData[2] >= 480 || iData[3] < 0 || iData[3] >= 533)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else
            {
                // A layout outside 20-31 cannot show NV images.
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // The last two values must be in the range 0 to 1440, inclusive.
            if(iData[4] < 0 || iData[4] > 1440  || iData[5] < 0 || iData[5] > 1440)
            {
                // Example: 0 and 1440 both pass; -1 or 1441 in either position is reported here.
                CreateExceptionBadParam(3, "Object", null);
            }
            
            byte[] baCommand = new Byte[0];
            // The command builder receives all six parsed values in their input order.
            baCommand = m_objCommand.GetDisplayNVImageCommand(iData);
            try
            {
                // Image output always goes to window 999, not to the current window.
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOdisplayNVImage", e);
            }     
        }	
        /// <summary>
        /// Shows a registered image. aiData[0] selects the image (1-255, and no higher than the
        /// number already registered). obj[0] must be four integers: x, y and two values from 0 to
        /// 1440.
        /// </summary>
        protected virtual void DisplayImage(int[] aiData, Object obj)
        {
            // Requires exactly one element. DirectIO always builds a one-element array, so this
            // check passes on that path.
            if(aiData ==null || aiData.Length != 1)
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            // Image numbers outside 1 to 255 are refused before the object is examined.
            if ( aiData[0] < 1 || aiData[0] > 255 )
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            if(!(obj is String[]))
            {
                CreateExceptionBadParam(3, "object", null);
            }
            if (((String[])obj).Length == 0)
            {
                CreateExceptionBadParam(3, "objObject", null);
            }
            // Here the text area allows the command, not the XML layout mode: layouts 20 to 31 are
            // accepted whatever the layout mode is.
            if(m_iLTextArea < 20 || m_iLTextArea > 31)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            //登録されていない画像番号を指定した場合
            if(aiData[0] > m_iRegistaterImageCount)
            {
                // Example: with 2 images registered, numbers 1 and 2 can be shown and 3 is
                // refused. With none registered, every number is refused.
                CreateExceptionBadParam(3, "object", null);
            }
 			 
            // Only obj[0] is read, and it must hold four comma-separated integers.
            String[] strData = ((String[])obj)[0].Split(new Char[]{','});
            int[] iData = new int[4];
            if(strData.Length != 4)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            try
            {
                // The loop runs over exactly four parts, the count checked just above.
                for(int ii = 0; ii<4; ii++)
                {
                    iData[ii] =int.Parse(strData[ii]);
                }
            }
            catch(Exception)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            // Position limits per text area are the same as for NV images and barcodes.
            if(m_iLTextArea == 20)
            {
                // Uses the same per-layout position table as DisplayNVImage. Example in layout 20:
                // 0,0 passes and 0,480 fails.
                if(iData[0] < 0 || iData[0] >= 800 || iData[1] < 0 || iData[1] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 21)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 800)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 22)
            {
                if(iData[0] < 0 || iData[0] >= 400 || iData[1] < 0 || iData[1] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 23)
            {
                if(iData[0] < 0 || iData[0] >= 400 || iData[1] < 0 || iData[1] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 24)
            {
                if(iData[0] < 0 || iData[0] >= 800 || iData[1] < 0 || iData[1] >= 240)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 25)
            {
                if(iData[0] < 0 || iData[0] >= 800 || iData[1] < 0 || iData[1] >= 240)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 26)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 400)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 27)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 400)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 28)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 267)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 29)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 267)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 30)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 533)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 31)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 533)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // The last two values share the 0 to 1440 range that DisplayNVImage uses.
            if( iData[2] < 0 || iData[2] > 1440  || iData[3] < 0 || iData[3] > 1440 )
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            
            byte[] baCommand = new Byte[0];
            // The image number is passed as its own argument, ahead of the four parsed values.
            baCommand = m_objCommand.GetDisplayImageCommand(aiData[0], iData);
            try
            {
                // Sent to window 999, not to the current window.
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIODisplayImage", e);
            }
        }
        /// <summary>
        /// Reads a JPEG or PNG file and re-encodes it within the size limits for the current
        /// layout. It throws IllegalParameterException for an empty path and PosControlException
        /// for a wrong extension, a missing file or unreadable image data.
        /// </summary>
        protected virtual byte[] GetBytesFromImage(String strFilePath)
	    {
            // Null and empty paths are the only inputs that raise IllegalParameterException in
            // this method, and SetRegisterImage turns that into a bad-parameter error.
            if (strFilePath == null || strFilePath.Equals(""))
	        {
                throw new IllegalParameterException(1004, "strFilePath");
	        }
	        
            // The format is chosen by file extension only, compared without case. A file whose
            // content is some other format fails when the Bitmap is loaded.
            String lowerPath = strFilePath.ToLower();
	        // The format codes follow GetImageFormat: 2 for JPEG and 4 for PNG. The 0 here only
	        // remains until the extension is matched.
	        int iImageFormat = 0;   // 取得したファイル拡張子により画像情報ファイルのフォーマットを判別
	        // Example: "logo.JPG" becomes "logo.jpg" and matches; "logo.bmp" falls through to the
	        // else branch.
	        if (lowerPath.EndsWith(".jpg") || lowerPath.EndsWith(".jpeg")) 
	        {
	            iImageFormat = 2;
	        }
	        else if (lowerPath.EndsWith(".png")) 
	        {
	            iImageFormat = 4;
	        }
	        else 
	        {
                throw new PosControlException("The file format is illegal.", ErrorCode.Extended, 202);
	        }
	
	        // The existence check happens after the extension check, so a missing .gif file
	        // reports "format illegal" and not "not found".
	        if (!File.Exists(strFilePath)) 
	        {
                // NoExist is raised without an extended code, unlike the format errors, which
                // carry 202.
                throw new PosControlException("The file was not found.", ErrorCode.NoExist);
	        }
	
            Bitmap bmp = null;
	        try 
	        {
	            // Any failure to load the file as a bitmap becomes the format error, including
	            // content that is not an image.
	            bmp = new Bitmap(strFilePath);
        	}
	        catch (Exception) 
	        {
                throw new PosControlException("The file format is illegal.", ErrorCode.Extended, 202);
	        }
	        
	        // 取得したビットマップの画像サイズ情報を取得
	        int iImageWidth = bmp.Width;
	        int iImageHeight = bmp.Height;
	        // テキストエリアの情報により、画像情報の登録と表示の際の画像サイズを補正する
	        int iMaxWidth = 800;   // 横幅の最大値
        	// The landscape limits of 800 by 480 match the position range of layout 20.
        	int iMaxHeight = 480; // 縦幅の最大値
	        // Vertical layouts swap the limits to 480 wide by 800 high.
	        if (IsVerticalSetting())
	        {
	            iMaxWidth = 480;
	            iMaxHeight = 800;
	        }
        	// Set when any of the three corrections below changes the size; it decides whether a
        	// cropped copy is made.
        	bool blAdjustment = false;  // 画像の補正を行ったか
	        // JPEGの場合は横幅補正
	        if (iImageFormat == 2 && iImageWidth % 2 != 0)
	        {
	            // JPEG widths are made even by dropping the last column. Example: 801 becomes 800,
	            // while a width of 1 becomes 0 and is refused as a format error.
	            iImageWidth--;
	            if (iImageWidth == 0)
	            {
                    throw new PosControlException("The file format is illegal.", ErrorCode.Extended, 202);
	            }
	            blAdjustment = true;
	        }
	        // 横幅が最大値を超えている場合は補正
	        if (iImageWidth > iMaxWidth)
	        {
	            // Example: a 1024 by 768 image in a landscape layout becomes 800 wide here and 480
	            // high below.
	            iImageWidth = iMaxWidth;
	            blAdjustment = true;
	        }
	        // 縦幅が最大値を超えている場合は補正
	        if (iImageHeight > iMaxHeight)
	        {
	            // In a vertical layout, the same 1024 by 768 image becomes 480 wide here and keeps
	            // its height of 768, because that is under 800.
	            iImageHeight = iMaxHeight;
	            blAdjustment = true;
	        }
	        Bitmap bmpCheckSize = null;
	        // Only cropped images are cloned. Otherwise the loaded bitmap itself is saved.
	        if (blAdjustment)
	        {
                // Crops from the top-left corner, so the right and bottom edges are cut off; the
                // image is not scaled.
                Rectangle rect = new Rectangle(0, 0, iImageWidth, iImageHeight);
	            // The clone keeps the source pixel format.
	            bmpCheckSize = bmp.Clone(rect, bmp.PixelFormat);
	        }
	        else 
	        {
	            // With no correction, the loaded bitmap is encoded as it is.
	            bmpCheckSize = bmp;
	        }
	
            // The encoded result is built in memory; nothing is written back to the file.
            MemoryStream ms = new MemoryStream();
	        if (iImageFormat == 2)
	        {
        	    // JPEG is always re-encoded at quality 90, using the system JPEG encoder.
        	    EncoderParameter parms = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
	            // One encoder parameter slot holds the quality setting.
	            EncoderParameters param = new EncoderParameters(1);
        	    
	            param.Param[0] = parms;
        	      
	            ImageCodecInfo codec = null;
        	    
	            // Scans the installed GDI+ encoders for the one whose format ID is JPEG.
	            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
	            
	            foreach (ImageCodecInfo ice in encoders) 
	            {
	                if (ice.FormatID == ImageFormat.Jpeg.Guid) 
	                {
	                    codec = ice;
	                    break;
	                }
	            }
	            // Saves into the stream through the found codec at quality 90.
	            bmpCheckSize.Save(ms, codec, param);
	        }
	        else 
	        {
	            // PNG goes through the format overload, using GetImageFormat(4), which gives
	            // ImageFormat.Png.
	            bmpCheckSize.Save(ms, GetImageFormat(iImageFormat));
	        }
	            	        
	        // An empty encode result is reported as "file not found".
	        byte[] baImageData = ms.ToArray();
	        if(baImageData.Length == 0)
	        {
                throw new PosControlException("The file was not found.", ErrorCode.NoExist);
	        }
	        // Returns the re-encoded bytes, not the original file contents, even when no
	        // correction was needed.
	        return baImageData;
	    }	
	    /// <summary>
	    /// Maps the internal format codes 1-4 to BMP, JPEG, GIF and PNG. Any other code gives
	    /// MemoryBmp.
	    /// </summary>
	    protected virtual ImageFormat GetImageFormat (int iImageFormat)
	    {
            // MemoryBmp is the fallback for any code outside 1 to 4.
            ImageFormat decideFormat = ImageFormat.MemoryBmp;
	        // GetBytesFromImage calls this only with 4; JPEG is saved through an explicit codec
	        // instead.
	        switch (iImageFormat)
	        {
	            case 1:
	                decideFormat = ImageFormat.Bmp;
	                break;
	            case 2:
	                decideFormat = ImageFormat.Jpeg;
	                break;
	            case 3:
	                decideFormat = ImageFormat.Gif;
	                break;
	            case 4:
	                decideFormat = ImageFormat.Png;
	                break;
	        }
	        return decideFormat;
	    }
	    /// <summary>
	    /// Registers the image file given in obj[0] as image number aiData[0]. The number must be
	    /// exactly one more than the current count: the first image is 1, the second is 2, and so
	    /// on.
	    /// </summary>
	    protected virtual void SetRegisterImage(int[] aiData,  Object obj)
	    {
            // Same one-element and 1 to 255 checks as DisplayImage.
            if(aiData ==null || aiData.Length != 1)
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            if ( aiData[0] < 1 || aiData[0] > 255 )
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            if(!(obj is String[]))
            {
                CreateExceptionBadParam(3, "object", null);
            }
            if (((String[])obj).Length == 0)
            {
                CreateExceptionBadParam(3, "objObject", null);
            } 	
            // As in DisplayImage, the text area, not the layout mode, decides whether registration
            // is allowed.
            if(m_iLTextArea < 20 || m_iLTextArea > 31)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // This is the sequential-numbering rule. Example: after 3 images are registered, only
            // 4 is accepted.
            if(aiData[0] - m_iRegistaterImageCount != 1 )
            {
                // Example: with 0 registered, 1 is accepted and 2 is refused. Once 1 has
                // succeeded, registering 1 again is refused too.
                CreateExceptionBadParam(2, "aiData", null);
            }
             
            // 画像ファイルパスから画像データ配列作成
            byte[] baImageData = null;
            try
            {
                // Loads, crops and re-encodes the file named in obj[0] before any command is
                // built.
                baImageData = GetBytesFromImage(((String[])obj)[0]);
            }
            catch (IllegalParameterException)
            {
                // A null or empty path comes back as IllegalParameterException and is reported as
                // a bad third parameter.
                CreateExceptionBadParam(3, "object", null);
            }
            catch (PosControlException e)
            {
                // Other PosControlExceptions from loading, such as wrong format or file not found,
                // are passed on unchanged.
                throw e; 
            }
            if (baImageData == null)
            {
                CreateExceptionBadParam(3, "object", null);
            }
            byte[] baCommand = new Byte[0];
            // The command carries the image number and the encoded bytes together.
            baCommand = m_objCommand.GetRegisterImageCommand(aiData[0], baImageData);
            if(baCommand == null)
            {
                    CreateExceptionBadParam(3, "object", null);
                    
            }
            try
            {
                // Sent to window 999, as the other image commands are.
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
                // The count only increases after a successful send, so a failed registration can
                // be retried with the same number.
                m_iRegistaterImageCount++;
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOSetRegisterImage", e);
            }            
        }
        /// <summary>
        /// Sets the text colour of the current window. obj must be a boxed long; an int is
        /// rejected. Only allowed in layout mode 1.
        /// </summary>
        protected virtual void SetTextColor(Object obj)
	    {
            // An int such as 0xFF boxed as int fails this test; the caller has to pass 0xFFL or a
            // long variable.
            if(!(obj is long))
            {
                CreateExceptionBadParam(3, "object", null);
            }
	        // The type check comes before the layout mode check, so a wrong type is reported even
	        // in mode 0.
	        if (this.m_iXMLLayoutMode == 0)
	        {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
	        }
	        
  	
            // Unboxing as long is valid because of the type check above.
            byte[] baCommand = m_objCommand.GetTextColorCommand((long)obj);
            try
            {
                // Unlike the image and barcode commands, the colour goes to the current window.
                m_objDisplayPortControl.OutputToDisplay(baCommand, ((LineDisplayProperties)m_objProperties).GetCurrentWindow());
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOSetTextColor", e);
            }            
        }
        /// <summary>
        /// Sets the background colour. obj[0] is a comma-separated list of longs, and a value
        /// missing from position 1 is filled in as 0.
        /// </summary>
        protected virtual void SetBackGroundColor(Object obj)
	    {
            // Object type, empty array and layout mode are checked in that order, before any
            // parsing.
            if(!(obj is String[]) )
            {
                CreateExceptionBadParam(3, "object", null);
            }
            if (((String[])obj).Length == 0)
            {
                CreateExceptionBadParam(3, "objObject", null);
            }
            if (this.m_iXMLLayoutMode == 0)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // Only obj[0] is read, and each comma-separated part must parse as a long.
            String[] strData = ((String[])obj)[0].Split(new Char[] { ',' });
            // The array has one extra slot so that lData[1] exists even when only one value was
            // given.
            long[] lData = new long[strData.Length+1];
            try
            {
                for (int i = 0; i < strData.Length; i++)
                {
                    // This loop never fills the extra last slot, so it stays 0. Example: "3,1"
                    // gives {3, 1, 0}.
                    lData[i] = long.Parse(strData[i]);
                }
            }
            catch (Exception)
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            // With one value, the second becomes 0. With two or more values, every value after the
            // first must be between 0 and 0x101 (257). The first value has no range check.
            if (strData.Length < 2)
            {
                // Example: "5" gives {5, 0}, and the single value is not range-checked.
                if(strData.Length == 1)
                {
                    lData[1] = 0;
                }
                else
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else
            {
                // Example: "5,257" passes and "5,258" fails; the first value may be any long.
                for (int ii = 1; ii < strData.Length; ii++)
                {
                    if (lData[ii] < 0 || lData[ii] > 0x101)
                    {
                        CreateExceptionBadParam(3, "Object", null);
                    }
                }
            }  
            
            // The whole array, including the trailing 0 slot, goes to the command builder.
            byte[] baCommand = m_objCommand.GetBackGroundColorCommand(lData);
            try
            {
                // Sent to the current window, as in SetTextColor.
                m_objDisplayPortControl.OutputToDisplay(baCommand, ((LineDisplayProperties)m_objProperties).GetCurrentWindow());
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOGetBackGroundColorCommand", e);
            }
        }
        /// <summary>
        /// Sets the base window size. obj[0] holds "rows,columns". Each layout has its own maximum
        /// rows and columns, and a minimum column count that grows with the row count. Example:
        /// layout 20 with 2 rows needs 7 to 44 columns.
        /// </summary>
        protected virtual void SetRowColumn(Object objObject)
	    {
            // Only the first string of the array is used.
            if(!(objObject is String[]) )
            {
                CreateExceptionBadParam(3, "objObject", null);
            }
            if (((String[])objObject).Length == 0)
            {
                CreateExceptionBadParam(3, "objObject", null);
            }
            // Only the first two values are read. Fewer than two values makes the parse loop fail
            // with an index error, which is reported as bad parameter.
            String[] strData = ((String[])objObject)[0].Split(new Char[]{','});
            // Exactly two values are read, and any parts after the second are ignored. Example:
            // "2,20,9" is read as 2 rows and 20 columns.
            int[] iData = new int[2];
            try
            {
                for(int i=0; i<2; i++)
                {
                    iData[i] = int.Parse(strData[i]);
                }
            }
            catch(Exception)
            {
                CreateExceptionBadParam(3, "objObject", null);
            }
            // Each text area has its own table. For every layout from 20 to 31, the default size
            // set by InitializeCharacterMode passes its table. For layout 20 that default is 10
            // rows by 33 columns, and 10 rows need 33 to 44 columns.
            if(m_iLTextArea == 20)
            {
                // Layout 20 allows 1 to 13 rows and up to 44 columns, and the minimum column count
                // below rises with each extra row.
                if( iData[0] < 1 || iData[0] > 13 
                    || iData[1] < 1 || iData[1] > 44 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    // Example: 1 row needs at least 4 columns, so "1,3" fails and "1,4" passes.
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 4 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 7 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 10 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 14 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 17 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 20 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 23 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 26 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 30 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 10)
                    {
                        if(iData[1] < 33 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 11)
                    {
                        if(iData[1] < 37 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 12)
                    {
                        if(iData[1] < 39 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    // At 13 rows, only 43 or 44 columns pass.
                    if(iData[0] == 13)
                    {
                        if(iData[1] < 43 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 21)
            {
                // Layout 21 allows up to 19 rows and 22 columns.
                if( iData[0] < 1 || iData[0] > 19 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 2 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 3 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 5 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 6 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 9 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 10 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 11 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 10)
                    {
                        if(iData[1] < 12 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 11)
                    {
                        if(iData[1] < 13 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 12)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 13)
                    {
                        if(iData[1] < 16 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 14)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 15)
                    {
                        if(iData[1] < 18 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 16)
                    {
                        if(iData[1] < 19 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 17)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 18)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    // At 19 rows, 22 is the only accepted column count.
                    if(iData[0] == 19)
                    {
                        if(iData[1] !=  22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 22)
            {
                // Layouts 22 and 23 use the same table: up to 13 rows and 22 columns, with exactly
                // 22 columns at 13 rows.
                if( iData[0] < 1 || iData[0] > 13 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 2 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 5 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 7 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 9 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 10 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 12 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 13 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 10)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 11)
                    {
                        if(iData[1] < 19 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 12)
                    {
                        if(iData[1] < 20 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 13)
                    {
                        if(iData[1] !=  22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 23)
            {
                // Same limits as layout 22.
                if( iData[0] < 1 || iData[0] > 13 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 2 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 5 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 7 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 9 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 10 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 12 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 13 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 10)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 11)
                    {
                        if(iData[1] < 19 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 12)
                    {
                        if(iData[1] < 20 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 13)
                    {
                        if(iData[1] !=  22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 24)
            {
                // Layouts 24 and 25 share this table: at most 6 rows and 44 columns. Example: 3
                // rows need at least 20 columns.
                if( iData[0] < 1 || iData[0] > 6 
                    || iData[1] < 1 || iData[1] > 44 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 7 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 14 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 20 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 26 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 33 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 39 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 25)
            {
                // Same limits as layout 24.
                if( iData[0] < 1 || iData[0] > 6 
                    || iData[1] < 1 || iData[1] > 44 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 7 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 14 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 20 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 26 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 33 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 39 || iData[1] > 44)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 26)
            {
                // Layouts 26 and 27 allow up to 9 rows and 22 columns, and 9 rows need 21 or 22
                // columns.
                if( iData[0] < 1 || iData[0] > 9 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 3 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 5 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 10 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 12 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 19 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 27)
            {
                // Same limits as layout 26.
                if( iData[0] < 1 || iData[0] > 9 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 3 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 5 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 10 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 12 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 19 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 28)
            {
                // Layouts 28 and 29 allow up to 6 rows and 22 columns, and 6 rows need 21 or 22
                // columns.
                if( iData[0] < 1 || iData[0] > 6 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 11 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 18 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 29)
            {
                // Same limits as layout 28.
                if( iData[0] < 1 || iData[0] > 6 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 11 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 18 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 30)
            {
                // Layouts 30 and 31 allow up to 12 rows and 22 columns. Example: 5 rows need 9 to
                // 22 columns.
                if( iData[0] < 1 || iData[0] > 12 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 2 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 6 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 9 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 11 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 13 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 10)
                    {
                        if(iData[1] < 18 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 11)
                    {
                        if(iData[1] < 20 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 12)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else if(m_iLTextArea == 31)
            {
                // Same limits as layout 30.
                if( iData[0] < 1 || iData[0] > 12 
                    || iData[1] < 1 || iData[1] > 22 )
                {
                    CreateExceptionBadParam(3, "objObject", null);
                }
                else
                {
                    if(iData[0] == 1)
                    {
                        if(iData[1] < 2 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 2)
                    {
                        if(iData[1] < 4 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 3)
                    {
                        if(iData[1] < 6 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 4)
                    {
                        if(iData[1] < 8 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 5)
                    {
                        if(iData[1] < 9 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 6)
                    {
                        if(iData[1] < 11 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 7)
                    {
                        if(iData[1] < 13 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 8)
                    {
                        if(iData[1] < 15 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 9)
                    {
                        if(iData[1] < 17 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 10)
                    {
                        if(iData[1] < 18 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 11)
                    {
                        if(iData[1] < 20 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                    if(iData[0] == 12)
                    {
                        if(iData[1] < 21 || iData[1] > 22)
                        {
                            CreateExceptionBadParam(3, "objObject", null);
                        }
                    }
                }
            }
            else
            {
                // Text areas outside 20 to 31 are refused before anything is sent.
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // The command is sent before the window is rebuilt. The base window is then finalised,
            // the rows, columns and screen mode are set to the new size, and the window is rebuilt
            // at that size.
            byte[] baCommand = m_objCommand.GetRowColumnCommand(iData);
            try
            {
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOsetRowColumn", e);
            }
            
            // The old windows are torn down before DeviceRows and DeviceColumns change, and
            // InitializeDisplayWindow uses the new values to create the base window.
            FinalizeDisplayWindow();
            
            ((LineDisplayProperties)m_objProperties).SetDeviceRows(iData[0]);
            ((LineDisplayProperties)m_objProperties).SetDeviceColumns(iData[1]);
            
            // ScreenModeList is replaced by a single entry that matches the new size, as
            // InitializeCharacterMode does for layouts.
            DisplayScreenMode objMode = new DisplayScreenMode(iData[0], iData[1]);
            ((LineDisplayProperties)m_objProperties).SetScreenModeList(new DisplayScreenMode[]{ objMode });		// ScreenModeList プロパティを設定
            
            
            // Rebuilds the windows from the DeviceRows and DeviceColumns just set;
            // CreateBaseWindow reads those values for the base window.
            InitializeDisplayWindow();
        }
        /// <summary>
        /// Switches layout. Valid values are 1-14 and 19-31. Mode 1 accepts only 20 or above, and
        /// mode 0 rejects anything above 15. Example: in mode 0, 15 is accepted but 19 is refused.
        /// </summary>
        protected virtual void SetLayoutMode(int[] data)
	    {
            // Same one-element check as the other handlers that use only data.
            if(data ==null || data.Length != 1)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            // Example: 0, 15 to 18 and 32 are refused here as bad parameters, whatever the layout
            // mode is.
            if ( (data[0] < 1 || data[0] > 31 )
                || (data[0] > 14 && data[0] < 19) )
            {
                CreateExceptionBadParam(2, "data", null);
            }
	        // In layout mode 1, layouts 1 to 14 and 19 are refused as bad parameters. Example: 19
	        // fails and 20 passes.
	        if (data[0] < 20 && m_iXMLLayoutMode == 1)
	        {
                CreateExceptionBadParam(2, "data", null); 
	        }
	        // In layout mode 0, layouts 19 to 31 are refused with the illegal-mode error, and 1 to
	        // 14 pass. A layout mode other than 0 or 1 skips both of these checks.
	        if (data[0] > 15 && m_iXMLLayoutMode == 0)
	        {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
	        }
        	
            // The command is built from the requested number before m_iLTextArea changes.
            byte[] baCommand = m_objCommand.GetLayoutModeCommand(data[0]);
            try
            {
                // Sent to window 999.
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOSetLayoutMode", e);
            }
            // The new layout number is stored before the windows are rebuilt, because
            // InitializeCharacterMode chooses rows and columns from it.
            m_iLTextArea = data[0];
            // The old windows are finalised first. InitializeCharacterMode then sets rows, columns
            // and ScreenModeList for the new layout, and InitializeDisplayWindow rebuilds the
            // windows from those values.
            FinalizeDisplayWindow();
            InitializeCharacterMode();
            InitializeDisplayWindow();
        }
        /// <summary>
        /// Encodes barcode text in the code page for the given character set. If that code page is
        /// unknown or cannot be loaded, the system default ANSI encoding is used instead.
        /// </summary>
        protected virtual byte[] ConvertBarCodeData(String strData, int iCharcterSet)
	    {
            // Starts empty; each path below replaces it with the encoded bytes.
            byte[] bData = new Byte [0];
            // Looks the character set number up in ByteArray's code page table; -1 is the
            // not-found result tested next.
            int iCodePageIndex = jp.co.mivolix.uposcommon.util.ByteArray.GetCodePageIndex(iCharcterSet); 
            Char[] data = strData.ToCharArray();
            if(iCodePageIndex == -1)
            {
                System.Text.Encoder conv;
                // Uses the default encoding when the character set has no table entry.
                conv = Encoding.Default.GetEncoder();
                bData = new Byte[conv.GetByteCount(data, 0, data.Length, false)];
                conv.GetBytes(data, 0, data.Length, bData, 0, false);
            }
            else
            {
                try
                {
                    System.Text.Encoder conv;
                    // Gets the .NET encoding by the name the table gives for that index.
                    conv = Encoding.GetEncoding(jp.co.mivolix.uposcommon.util.ByteArray.GetCodePageString(iCodePageIndex)).GetEncoder();
                    // GetByteCount sizes the array to the count the encoder reports, and GetBytes
                    // then writes into it from position 0.
                    bData = new Byte[conv.GetByteCount(data, 0, data.Length, false)];
                    conv.GetBytes(data, 0, data.Length, bData, 0, false);
                }
                catch (Exception)
                {
                    // Any failure to get or use that encoding falls back to the default encoding.
                    System.Text.Encoder conv;
                    conv = Encoding.Default.GetEncoder();
                    bData = new Byte[conv.GetByteCount(data, 0, data.Length, false)];
                    conv.GetBytes(data, 0, data.Length, bData, 0, false);
                }
            }
            return bData;
        }
        /// <summary>
        /// Shows the stored QR data. aiData[0] must be 1 or 2, and obj[0] must hold "x,y,size" with
        /// size from 1 to 16. SetBarcodeData must have been called first.
        /// </summary>
        protected virtual void DisplayBarcodeData(int[] aiData, Object obj)
	    {
	        // Checks run in this order: data, object type, empty array, layout mode, stored QR
	        // text, parsing, position and size.
	        if(aiData ==null || aiData.Length !=1)
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            // Only 1 and 2 are accepted, and the value is passed to the command builder unchanged.
            if( aiData[0] != 1 && aiData[0] != 2)
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            if(!(obj is String[]))
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            if (((String[])obj).Length == 0)
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            if (this.m_iXMLLayoutMode == 0)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // When no QR text has been stored, this is reported with the illegal-mode error rather
            // than as a bad parameter.
            if(m_strQRCodeData == "" || m_strQRCodeData == null)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // Only obj[0] is read, as "x,y,size". Parts after the third are ignored, and fewer
            // than three parts fail the parse loop as a bad parameter.
            String[] strData = ((String[])obj)[0].Split(new Char[]{','});
            int[] iData = new int[3];
            try
            {
                for(int i=0; i<3; i++)
                {
                    iData[i] = int.Parse(strData[i]);
                }
            }
            catch(Exception)
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            // Uses the same position table as DisplayNVImage and DisplayImage. Example in layout
            // 24: "100,239,4" passes and "100,240,4" fails.
            if(m_iLTextArea == 20)
            {
                if(iData[0] < 0 || iData[0] >= 800 || iData[1] < 0 || iData[1] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 21)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 800)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 22)
            {
                if(iData[0] < 0 || iData[0] >= 400 || iData[1] < 0 || iData[1] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 23)
            {
                if(iData[0] < 0 || iData[0] >= 400 || iData[1] < 0 || iData[1] >= 480)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 24)
            {
                if(iData[0] < 0 || iData[0] >= 800 || iData[1] < 0 || iData[1] >= 240)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 25)
            {
                if(iData[0] < 0 || iData[0] >= 800 || iData[1] < 0 || iData[1] >= 240)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 26)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 400)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 27)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 400)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 28)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 267)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 29)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 267)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 30)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 533)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else if(m_iLTextArea == 31)
            {
                if(iData[0] < 0 || iData[0] >= 480 || iData[1] < 0 || iData[1] >= 533)
                {
                    CreateExceptionBadParam(3, "Object", null);
                }
            }
            else
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // The size must be 1 to 16, so 0 fails.
            if(iData[2] <= 0 || iData[2] > 16)
            {
                CreateExceptionBadParam(3, "Object", null);
            }
	        // The data is encoded with the CharacterSet in effect at display time, not at the time
	        // it was set.
	        byte[] bQRCodeData = ConvertBarCodeData(m_strQRCodeData, this.CharacterSet);
            // The argument order is x, y and size, then the 1 or 2 from data, then the encoded
            // text.
            byte[] baCommand = m_objCommand.GetBacodeDataCommand(iData[0], iData[1], iData[2], aiData[0], bQRCodeData);
            try
            {
                // Sent to window 999.
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOGetBarcodeData", e);
            }
        }
        /// <summary>
        /// Only stores the QR text locally; nothing is sent to the device. aiData[0] must be 1 or
        /// 2, but it is not stored.
        /// </summary>
        protected virtual void SetBarcodeData(int[] aiData, Object obj)
	    {
            // Unlike the other data checks, this one accepts arrays longer than one element and
            // reads only the first.
            if(aiData ==null ||aiData.Length == 0 || ( aiData[0] != 1 && aiData[0] != 2))
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            if(!(obj is String[]))
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            if (((String[])obj).Length == 0)
            {
                CreateExceptionBadParam(3, "Object", null);
            }
            // Nothing is stored in layout mode 0.
            if (this.m_iXMLLayoutMode == 0)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            // Replaces any earlier text; only the first string is kept.
            m_strQRCodeData = ((String[])obj)[0];
        }
        /// <summary>
        /// Clears a shown barcode in layout mode 1 by sending the clear command to window 999. It
        /// does not reset m_strQRCodeData, so DisplayBarcodeData can show the same text again
        /// without another SetBarcodeData call.
        /// </summary>
        protected virtual void ClearBarcode()
	    {
            if (this.m_iXMLLayoutMode == 0)
            {
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
            }
            byte[] baClearBarcode = m_objCommand.GetClearBarcodeCommand();
            try
            {
                m_objDisplayPortControl.OutputToDisplay(baClearBarcode, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOClearBarcode", e);
            }	
        }
        /// <summary>
        /// Writes the first (aiData 1) or second (aiData 2) entry of the priority list into obj[0]
        /// as text. obj must be a string array of exactly one element.
        /// </summary>
        protected virtual void GetFontPriority(int[] aiData, Object obj)
	    {
            // As in SetBarcodeData, longer arrays pass and only the first element is read.
            if(aiData ==null || aiData.Length == 0 ||(aiData[0] != 1 && aiData[0] != 2))
            {
                CreateExceptionBadParam(2, "aiData", null);
            }
            // Requires exactly one string slot, which receives the answer.
            if (obj == null || !(obj is String[]) || ((String[])obj).Length != 1)
            {
                CreateExceptionBadParam(3, "Object", null);
            }
	        // Example: with the list 0, 11, 21, 31, 41, a request for 1 writes "0" and a request
	        // for 2 writes "11".
	        if(aiData[0] == 1)
	        {
	            ((String[])obj)[0] = ((Int32)m_vPriorityFontList[0]).ToString();
	        }
	        else
	        {
	            ((String[])obj)[0] = ((Int32)m_vPriorityFontList[1]).ToString();
	        }
	    }	
        /// <summary>
        /// Accepts the values 0, 11, 21, 31 and 41. Once the device command has been sent, the
        /// value moves to the front of the local list with no duplicates.
        /// </summary>
        protected virtual void SetFontPriority(int[] data)
	    {
	        // Unlike most graphic commands, this one has no layout mode or text area check.
	        if(data ==null || data.Length != 1)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            // The five accepted numbers are the same ones the list was built from, so the list
            // keeps five distinct entries.
            if( data[0] != 0 && data[0] != 11
                && data[0] != 21 && data[0] != 31 && data[0] != 41 )
            {
                CreateExceptionBadParam(2, "data", null);
            }
            byte[] baCommand = m_objCommand.GetFontPriorityCommand(data[0]);
            try
            {
                // Sent to window 999; the local list is updated after this send.
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOSetFontPriority", e);
            }
            if(m_vPriorityFontList.Contains(data[0]))
            {
                m_vPriorityFontList.Remove(data[0]);
            }
            // Example: setting 31 on 0, 11, 21, 31, 41 gives 31, 0, 11, 21, 41. A later switch to
            // CharacterSet 997 then gives 0, 11, 31, 21, 41.
            m_vPriorityFontList.Insert(0, data[0]);
        }
        /// <summary>
        /// Turns the slide show on (1) or off (0). Only allowed in layout mode 1.
        /// </summary>
        protected virtual void SetSlideShow(int[] data)
	    {
	        // Same one-element check as SetLayoutMode.
	        if(data ==null || data.Length != 1)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            if(data[0] != 0 && data[0] != 1)
            {
                CreateExceptionBadParam(2, "data", null);
            }
	        // The value is checked before the layout mode, so a bad value is reported even in mode
	        // 0.
	        if (this.m_iXMLLayoutMode == 0)
	        {                
                throw new PosControlException("The mode is illegal.", ErrorCode.Illegal, 1005);
	        }
            // Sent to window 999.
            byte[] baCommand = m_objCommand.GetSlideShowCommand(data[0]);
            try
            {
                m_objDisplayPortControl.OutputToDisplay(baCommand, 999);
            }
            catch (DisplayIOException e)
            {
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                CreateExceptionProgramError("doDirectIOSlideShow", e);
            }
        }	
        /// <summary>
        /// Sets DeviceRows, DeviceColumns and ScreenModeList from the current layout. Layouts 16-19
        /// and any other unknown number fall back to 2 by 20.
        /// </summary>
        protected override void InitializeCharacterMode()
        {
            // Rows and columns start at 0, but every case below, the default included, sets both
            // of them.
            int iMaxRows = 0;
            int iMaxColumns = 0;
            DisplayScreenMode objScreenMode = null;
            // Layouts 1 to 15 come in groups of three and layouts 20 to 31 in pairs, and each
            // group or pair shares one size.
            switch(m_iLTextArea)
            {
                // Layouts 1 to 3 are 2 rows by 20 columns, the same size as the initial
                // properties.
                case 1:
                    iMaxRows = 2;
                    iMaxColumns = 20;
                    break;
                case 2:
                    iMaxRows = 2;
                    iMaxColumns = 20;
                    break;
                case 3:
                    iMaxRows = 2;
                    iMaxColumns = 20;
                    break;
                // Layouts 4 to 6 are 4 rows by 32 columns.
                case 4:
                    iMaxRows = 4;
                    iMaxColumns = 32;
                    break;
                case 5:
                    iMaxRows = 4;
                    iMaxColumns = 32;
                    break;
                case 6:
                    iMaxRows = 4;
                    iMaxColumns = 32;
                    break;
                // Layouts 7 to 9 are 8 rows by 42 columns.
                case 7:
                    iMaxRows = 8;
                    iMaxColumns = 42;
                    break;
                case 8:
                    iMaxRows = 8;
                    iMaxColumns = 42;
                    break;
                case 9:
                    iMaxRows = 8;
                    iMaxColumns = 42;
                    break;
                // Layouts 10 to 12 are 3 rows by 32 columns.
                case 10:
                    iMaxRows = 3;
                    iMaxColumns = 32;
                    break;
                case 11:
                    iMaxRows = 3;
                    iMaxColumns = 32;
                    break;
                case 12:
                    iMaxRows = 3;
                    iMaxColumns = 32;
                    break;
                // Layouts 13 to 15 are 2 rows by 32 columns.
                case 13:
                    iMaxRows = 2;
                    iMaxColumns = 32;
                    break;
                case 14:
                    iMaxRows = 2;
                    iMaxColumns = 32;
                    break;
                case 15:
                    iMaxRows = 2;
                    iMaxColumns = 32;
                    break;
                // Layout 20 is 10 rows by 33 columns.
                case 20:
                    iMaxRows = 10;
                    iMaxColumns = 33;
                    break;
                // Layout 21, which IsVerticalSetting treats as vertical, is 16 rows by 20 columns.
                case 21:
                    iMaxRows = 16;
                    iMaxColumns = 20;
                    break;
                // Layouts 22 and 23 are 9 rows by 16 columns.
                case 22:
                    iMaxRows = 9;
                    iMaxColumns = 16;
                    break;
                case 23:
                    iMaxRows = 9;
                    iMaxColumns = 16;
                    break;
                // Layouts 24 and 25 are 5 rows by 33 columns.
                case 24:
                    iMaxRows = 5;
                    iMaxColumns = 33;
                    break;
                case 25:
                    iMaxRows = 5;
                    iMaxColumns = 33;
                    break;
                // Layouts 26 and 27 are 8 rows by 20 columns.
                case 26:
                    iMaxRows = 8;
                    iMaxColumns = 20;
                    break;
                case 27:
                    iMaxRows = 8;
                    iMaxColumns = 20;
                    break;
                // Layouts 28 and 29 are 5 rows by 20 columns.
                case 28:
                    iMaxRows = 5;
                    iMaxColumns = 20;
                    break;
                case 29:
                    iMaxRows = 5;
                    iMaxColumns = 20;
                    break;
                // Layouts 30 and 31 are 11 rows by 20 columns.
                case 30:
                    iMaxRows = 11;
                    iMaxColumns = 20;
                    break;
                case 31:
                    iMaxRows = 11;
                    iMaxColumns = 20;
                    break;
                // Covers 0, which is what m_iLTextArea holds when the XML text area could not be
                // read.
                default:
                    iMaxRows = 2;
                    iMaxColumns = 20;
                    break;
            }
            ((LineDisplayProperties)m_objProperties).SetDeviceColumns(iMaxColumns);
            ((LineDisplayProperties)m_objProperties).SetDeviceRows(iMaxRows);
            
            // The single screen mode equals the rows and columns just set.
            objScreenMode = new DisplayScreenMode(iMaxRows, iMaxColumns);
            ((LineDisplayProperties)m_objProperties).SetScreenModeList(new DisplayScreenMode[]{ objScreenMode });		// ScreenModeList プロパティを設定
        }
        
        /// <summary>
        /// Layouts 21 and 26-31 are treated as vertical (portrait). This swaps the image size
        /// limits used in GetBytesFromImage.
        /// </summary>
        protected virtual bool IsVerticalSetting()
	    {
	        // Starts false; only the vertical layouts set it to true.
	        bool blIsVertical = false;
	        switch(m_iLTextArea)
            {
                case 1:
                    blIsVertical = false;
                    break;
                case 2:
                    blIsVertical = false;
                    break;
                case 3:
                    blIsVertical = false;
                    break;
                case 4:
                    blIsVertical = false;
                    break;
                case 5:
                    blIsVertical = false;
                    break;
                case 6:
                    blIsVertical = false;
                    break;
                case 7:
                    blIsVertical = false;
                    break;
                case 8:
                    blIsVertical = false;
                    break;
                case 9:
                    blIsVertical = false;
                    break;
                case 10:
                    blIsVertical = false;
                    break;
                case 11:
                    blIsVertical = false;
                    break;
                case 12:
                    blIsVertical = false;
                    break;
                case 13:
                    blIsVertical = false;
                    break;
                case 14:
                    blIsVertical = false;
                    break;
                case 15:
                    blIsVertical = false;
                    break;
                case 20:
                    blIsVertical = false;
                    break;
                // Layout 21 is the only vertical layout among 20 to 25, and its position limits
                // are 480 by 800.
                case 21:
                    blIsVertical = true;
                    break;
                case 22:
                    blIsVertical = false;
                    break;
                case 23:
                    blIsVertical = false;
                    break;
                case 24:
                    blIsVertical = false;
                    break;
                case 25:
                    blIsVertical = false;
                    break;
                // Layouts 26 to 31 are all vertical, and in the image handlers every one of them
                // limits x to below 480.
                case 26:
                    blIsVertical = true;
                    break;
                case 27:
                    blIsVertical = true;
                    break;
                case 28:
                    blIsVertical = true;
                    break;
                case 29:
                    blIsVertical = true;
                    break;
                case 30:
                    blIsVertical = true;
                    break;
                case 31:
                    blIsVertical = true;
                    break;
                default:
                    blIsVertical = false;
                    break;
            }
            return blIsVertical;
        }
        
        /// <summary>
        /// Builds the layout command for the current m_iLTextArea, which comes from XML at start
        /// and from SetLayoutMode later; GetInitializeCommand appends it last.
        /// </summary>
        protected byte[] GetLayoutModeCommand()
        {
            ByteArray baCommand = new ByteArray(new Byte[0]);
            baCommand.Append(m_objCommand.GetLayoutModeCommand(m_iLTextArea));
            return baCommand.GetBytes();
        }

        /// <summary>
        /// Wraps the enable-UTF-8 command. The CharacterSet setter sends it when 997 is chosen, and
        /// GetInitializeCommand includes it while m_bUTF8 is set.
        /// </summary>
        protected virtual byte[] GetEnabledUTF8Command()
        {
            ByteArray baCommand = new ByteArray(new Byte[0]);
            baCommand.Append(m_objCommand.GetEnabledUTF8Command());
            return baCommand.GetBytes();
        }

        /// <summary>
        /// Wraps the disable-UTF-8 command, which the CharacterSet setter sends for every accepted
        /// code page other than 997.
        /// </summary>
        protected virtual byte[] GetDisabledUTF8Command()
        {
            ByteArray baCommand = new ByteArray(new Byte[0]);
            baCommand.Append(m_objCommand.GetDisabledUTF8Command());
            return baCommand.GetBytes();
        }
        
        /// <summary>
        /// 文字列を表示します。
        /// </summary>
        /// <param name="iRow">行番号</param>
        /// <param name="iColumn">列番号</param>
        /// <param name="strData">文字列</param>
        /// <param name="iAttribute">文字属性</param>
        protected override void SubDisplayTextAt(int iRow, int iColumn, String strData, int iAttribute)
        {
            // Unlike the public overrides below, this method does not take the service lock
            // itself.
            CheckOpenClaimEnable();									// デバイス状態の正当性をチェック
            // Parameters are checked before the current window is fetched.
            CheckDisplayTextAtParam(iRow, iColumn, strData, iAttribute);			// パラメタの妥当性をチェック

            // 処理を実行
            BaseDisplayWindow objBaseDisplayWindow = GetCurrentDisplayWindow();		// BaseDisplayWindowインスタンスを取得
            // The marquee state is checked before the text is buffered.
            CheckMarquee(objBaseDisplayWindow, false);
            // The numeric character set is passed on both paths. The UTF-8 path also receives the
            // layout mode and a copy of the priority list.
            int iCurrentCharacterSet = ((LineDisplayProperties)m_objProperties).GetCharacterSet();
            // UTF-8 output gets a copy of the priority list, so the window never holds a reference
            // to the live list.
            try {
                if (m_bUTF8)
                {
                    objBaseDisplayWindow.DisplayTextAt_UTF8(iRow, iColumn, strData, iAttribute, iCurrentCharacterSet, m_iXMLLayoutMode, (ArrayList)m_vPriorityFontList.Clone());
                }
                else
                {
                    // Buffers the text in the window; SendCommandAndSaveData sends the bytes
                    // below.
                    objBaseDisplayWindow.DisplayTextAt(iRow, iColumn, strData, iAttribute, iCurrentCharacterSet);	// 文字列をバッファに保存
                }
            }
            // ドライバの内部処理異常
            catch (IllegalParameterException e) {
                // A parameter error from the window is reported as an internal program error
                // tagged "subDisplayTextAt".
                CreateExceptionProgramError("subDisplayTextAt", e);
            }
            // 上記処理での障害
            catch (DisplayWindowException e) {
                int iErrorCode = e.GetErrorCode();					// エラーコード

                String message = e.GetMessage();					// メッセージ

                int rethrowErrorCode = 0;						// 再度生成する例外オブジェクトのエラーコード
                int rethrowExtendedErrorCode = 0;					// 再生成するExceptionEXインスタンスの拡張エラーコード
                // Window error codes 41 and 42 are reported as bad parameter. Any other code is
                // raised again as an extended error carrying the same code.
                switch (iErrorCode) {
                    case 41:
                        CreateExceptionBadParam(-1, "data", e);
                        break;

                    case 42:
                        CreateExceptionBadParam(-1, "data", e);
                        break;

                    // その他の場合
                    default:
                        rethrowErrorCode = -1;
                        rethrowExtendedErrorCode = iErrorCode;
                        break;
                }
                // The original window exception is kept as the inner exception.
                throw new PosControlException(message, (ErrorCode)rethrowErrorCode, rethrowExtendedErrorCode, e);
            }
            
            // Nothing is sent while the marquee type is DISP_MT_INIT. The text stays buffered
            // until the marquee type changes.
            if (((LineDisplayProperties)m_objProperties).GetMarqueeType() != LineDisplayConst.DISP_MT_INIT) {
                // After buffering, the attribute is taken from the window and replaces the
                // caller's value for the send.
                iAttribute = objBaseDisplayWindow.GetAttribute();
                SendCommandAndSaveData(true, true, iAttribute);							// 送信データをファイルに保存
            }
            // Adds one to statistic 5001 once the text has been buffered, and sent unless the
            // marquee type is INIT.
            m_objServiceHelper.CountData(5001, 1);
        }

        /// <summary>
        /// 現在のキャレット位置の文字が読み戻されます。
        /// </summary>
        /// <param name="charcter">文字</param>
        protected override void ReadCharacterAtCursor(ref int charcter)
        {
            // Holds the service lock while the cursor character is read.
            lock (this)
            {
                CheckOpenClaimEnable();									// デバイス状態の正当性をチェック
                if (((LineDisplayProperties)m_objProperties).GetCapReadBack() == LineDisplayConst.DISP_CRB_NONE) {
                    CreateExceptionCapability(null);					// CapReadBack が未サポートなので、例外を発生させる
                }

                // 処理を実行
                if (m_bUTF8)
                {
                    // The UTF-8 path returns the character's bytes as an array, which
                    // ConvertArrayToInt packs into one int; the plain path returns the character
                    // code directly.
                    int[] iCharcterArr = GetCurrentDisplayWindow().GetCursorCharacter_UTF8();
                    // The UTF-8 bytes at the cursor are packed into an int with the first byte
                    // lowest. Example: {0xE3,0x81,0x82} gives 0x8281E3.
                    charcter = ConvertArrayToInt(iCharcterArr, true);
                }
                else
                {
                    charcter = GetCurrentDisplayWindow().GetCursorCharacter();
                }
                
            }
        }

        /// <summary>
        /// テキスト文字列を消去します。
        /// </summary>
        public override void ClearText()
        {
            // Holds the service lock for the clear, the send and the teletype cleanup.
            lock (this)
            {
                CheckOpenClaimEnable();									// デバイス状態の正当性をチェック

                // 処理を実行
                // BaseDisplayWindowインスタンスを取得
                BaseDisplayWindow objBaseDisplayWindow = GetCurrentDisplayWindow();
                CheckMarquee(objBaseDisplayWindow, false);			// startMarquee()の状態に関するエラーチェック
                try {
                    // Clears the window buffer; the clear reaches the display through
                    // SendCommandAndSaveData below.
                    if (m_bUTF8)
                    {
                        objBaseDisplayWindow.ClearText_UTF8();						// テキスト文字をクリア
                    }
                    else
                    {
                        objBaseDisplayWindow.ClearText();						// テキスト文字をクリア
                    }
                }
                // ドライバの内部処理異常
                catch (DisplayWindowException e) {
                    // A window error while clearing is reported as an internal program error
                    // tagged "clearText".
                    CreateExceptionProgramError("clearText", e);
                }
                try {
                    SendCommandAndSaveData(false, false, 0);		// 送信データをファイルに保存
                }
                // プリンタ障害発生
                catch (PosControlException e) {
                    // When sending fails, the teletype thread is resumed before rethrowing so that
                    // it does not stay suspended.
                    if (objBaseDisplayWindow.IsTeletypeMode()) {
                        try {
                            objBaseDisplayWindow.SetDisplayThreadSuspend(false);
                        }
                        catch (DisplayWindowException) {
                        }
                    }
                    throw e;
                }

                // After a successful send, a window in teletype mode also drops its pending
                // teletype data.
                if (objBaseDisplayWindow.IsTeletypeMode()) {
                    objBaseDisplayWindow.ClearTeletypeData();
                }
            }
        }

        /// <summary>
        /// 指定した方向にテキストウィンドウの内容をスクロールさせます。
        /// </summary>
        /// <param name="direction">スクロール方向</param>
        /// <param name="units">スクロールさせるディスプレイの単位数</param>
        public override void ScrollText(DisplayScrollText direction, int units)
        {
            lock (this)
            {
                // The device state is checked before the parameters and the window.
                CheckOpenClaimEnable();
                
                int iDirection = (int)direction;
                // Direction and unit count are validated as ints before the window is fetched.
                CheckScrollTextParam(iDirection, units);
                BaseDisplayWindow objBaseDisplayWindow = GetCurrentDisplayWindow();
                // CheckMarquee gets true here, while the text, clear and refresh calls pass false.
                CheckMarquee(objBaseDisplayWindow, true);
                // Scrolling also goes through CheckTeletype, which no other text call in this
                // class uses.
                CheckTeletype(objBaseDisplayWindow);
                try {
                    if(m_bUTF8)
                    {
                        objBaseDisplayWindow.ScrollText_UTF8(iDirection, units);		// テキストをスクロール
                    }
                    else
                    {
                        objBaseDisplayWindow.ScrollText(iDirection, units);		// テキストをスクロール
                    }
                }
                catch (Exception e) {
                    // Any exception from scrolling, not just window errors, is reported as an
                    // internal program error tagged "scrollText".
                    CreateExceptionProgramError("scrollText", e);
                }
                // The scrolled buffer is sent after the scroll, and exceptions from
                // SendCommandAndSaveData are not caught here.
                SendCommandAndSaveData(false, false, 0);					// 送信データをファイルに保存
            }
        }

        /// <summary>
        /// ディスプレイの指定したウィンドウをリフレッシュ（更新）します。
        /// </summary>
        /// <param name="window">ウィンドウ番号</param>
        public override void RefreshWindow(int window)
        {
            lock (this)
            {
                CheckOpenClaimEnable();										// デバイス状態の正当性をチェック
                // Window numbers are bounded by DeviceWindows, which InitializePropertyValue sets
                // to 4.
                int deviceWindows = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
                // window equal to DeviceWindows passes this range check. The null-window check
                // below rejects such empty slots.
                if (window < 0 || window > deviceWindows) {
                    CreateExceptionBadParam(0, "window", null);
                }

                // 処理を実行
                BaseDisplayWindow objBaseDisplayWindow = m_aobjBaseDisplayWindow[window];  // BaseDisplayWindowインスタンスを取得
                if (objBaseDisplayWindow == null) {
                    CreateExceptionBadParam(0, "window", null);
                }
                // The marquee state is checked before the ticker thread is suspended.
                CheckMarquee(objBaseDisplayWindow, false);				// startMarquee()の状態に関するエラーチェック

                // setDisplayThreadSuspendメソッドでの異常は他のメソッドの処理時にも異常がもれるので、
                // 例外発生時に使用者にthrowしない
                try {
                    // Suspending the ticker thread keeps it from writing while the refresh command
                    // is built and sent. A suspend failure is ignored.
                    objBaseDisplayWindow.SetDisplayThreadSuspend(true);			// ティッカテープスレッド停止
                }
                catch (DisplayWindowException) {
                }
                // Starts empty and is replaced by the window's output command after the refresh.
                byte[] baRefreshCommand = new byte[0];					// 送信データ：リフレッシュコマンド
                // refreshWindowメソッドを行い、送信データ（コマンド）を生成
                try {
                    if(m_bUTF8)
                    {
                        objBaseDisplayWindow.RefreshWindow_UTF8();				// BaseDisplayWindowインスタンスのウィンドウをリフレッシュ
                    }
                    else
                    {
                        objBaseDisplayWindow.RefreshWindow();				// BaseDisplayWindowインスタンスのウィンドウをリフレッシュ
                    }
                }
                // 上記処理での障害
                catch (DisplayWindowException e) {
                    if (objBaseDisplayWindow.IsTeletypeMode()) {
                        try {
                            objBaseDisplayWindow.SetDisplayThreadSuspend(false);
                        }
                        catch (DisplayWindowException) {
                        }
                    }
                    CreateExceptionProgramError("refreshWindow", e);
                }
                // The refresh leaves its bytes in the window, and they are read back here.
                baRefreshCommand = objBaseDisplayWindow.GetOutputCommand();
                // リフレッシュコマンドを送信
                try {
                    // Sent to the refreshed window's own number rather than to 999.
                    SendCommand(baRefreshCommand, window);
                }
                catch (PosControlException e) {
                    throw e;
                }
                finally {
                    // Resumes the thread whether or not the send fails, but only for a window in
                    // teletype mode.
                    if (objBaseDisplayWindow.IsTeletypeMode()) {
                        try {
                            objBaseDisplayWindow.SetDisplayThreadSuspend(false);
                        }
                        catch (DisplayWindowException) {
                            // setDisplayThreadSuspendメソッドでの異常は他のメソッドの処理時にも異常がもれるので、
            	            // 例外発生時に使用者にthrowしない
                        }
                    }
                }
                // The refreshed window becomes the current and active window.
                ChangeWindowNumber(window);						// デバイスサービスが制御しているウィンドウ番号を変更
                UpdateWindowNumber(window, true);							// 指定したウィンドウがアクティブであるとする
            }
        }

        // ディスプレイデバイスサービスに関するプロパティを再設定
	    protected override void RestoreDisableProperties()
	    {
            // Walks every window slot and reapplies the marquee format, type and wait saved while
            // the device was disabled.
            BaseDisplayWindow a_objBaseDisplayWindow = null;			// 処理対象のBaseDisplayWindowインスタンスが格納
            int iMarqueeFormat = 0;						// 処理対象のBaseDisplayWindowインスタンスのスクロールの表示方法
            int iMarqueeType = 0;							// 処理対象のBaseDisplayWindowインスタンスのスクロール方向
            int iICharWait = 0;								// 処理対象のBaseDisplayWindowインスタンスの1文字送り時のウェイト値
            int iMarqueeRate = 0;							// 処理対象のBaseDisplayWindowインスタンスのウィンドウプロパティのウェイト値
            int iAttribute = 0;							// 処理対象のBaseDisplayWindowインスタンスの文字属性
            byte[] baMarqueeCommand = null;							// スクロール処理開始に送信するコマンド
            //**********************************************************************
            // 対象ウィンドウごとに処理を行い、送信データを生成
            //**********************************************************************
            for (int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++) {
                a_objBaseDisplayWindow = m_aobjBaseDisplayWindow[iCounter];	// BaseDisplayWindowインスタンスを取得
                if (a_objBaseDisplayWindow != null) {
                	// The three m_aiDisable arrays are indexed by window number, the same way the
                	// MarqueeType setter writes them.
                	iMarqueeFormat = m_aiDisableMarqueeFormat[iCounter];
                	iMarqueeType = m_aiDisableMarqueeType[iCounter];
                	iICharWait = m_aiDisableIChar[iCounter];
                	// This is the window's own wait value, which is compared below against the
                	// wait that was saved when the device was disabled.
                	iMarqueeRate = a_objBaseDisplayWindow.GetWindowProperties().GetInterCharacterWait();
                	
                	try {
                        // The format is restored first, then the type, then the wait.
                        a_objBaseDisplayWindow.SetMarqueeFormat(iMarqueeFormat);			// 停止前の状態を復帰
                        if(m_bUTF8)
                        {
                            a_objBaseDisplayWindow.SetMarqueeType_UTF8(iMarqueeType);			// 停止前の状態を復帰
                        }
                        else
                        {
                            a_objBaseDisplayWindow.SetMarqueeType(iMarqueeType);			// 停止前の状態を復帰
                        }
                        
                        // SetMarqueeType is also called after the UTF-8 branch, so in UTF-8 mode
                        // both setters run.
                        a_objBaseDisplayWindow.SetMarqueeType(iMarqueeType);			// 停止前の状態を復帰
                        a_objBaseDisplayWindow.SetInterCharacterWait(iICharWait);	// 停止前の状態を復帰
                    }
                    // ドライバの内部処理異常
                    catch (Exception e) {
                        // Any exception while restoring is reported as an internal program error.
                        CreateExceptionProgramError("restoreDisableProperties", e);
                    }
                    
                    // 停止前のウェイト値が0で、ウィンドウのウェイト値に設定がある場合は、表示データを送信
                    if(iICharWait == 0 && iMarqueeRate != 0)
                    {
                        // Example: a window whose own wait is 50 and whose saved wait is 0 has its
                        // buffered output sent here, while a window with a saved wait of 30 is
                        // only reconfigured.
                        iAttribute = a_objBaseDisplayWindow.GetAttribute();
                        baMarqueeCommand = a_objBaseDisplayWindow.GetOutputCommand();

                        try {
                            // Sent to the window's own number with its attribute.
                            SendCommand(baMarqueeCommand, iCounter, iAttribute);
                        }
                        catch (PosControlException e) {
                            throw e;
                        }
                        // Teletype data is cleared only after the send has succeeded.
                        a_objBaseDisplayWindow.ClearTeletypeData();
                    }
                }
            }
	    }	

        /// <summary>
        /// スクロールのタイプ（即時、横方向、垂直方向）を取得・設定します。
        /// </summary>
        public override DisplayMarqueeType MarqueeType
        {
            get
            {
                // Reads the value held by the base.
                return base.MarqueeType;
            }
            set
            {
                lock (this)
                {
                    // Only an open check, so the type can be set while the device is disabled; in
                    // that case the value is stored for later.
                    CheckOpen();								// デバイスがオープンされているかの確認を行う
                    int a_iType = (int)value;
                    CheckBaseWindowNumber();
                    CheckMarqueeTypeParam(a_iType);
                    // While disabled, the type is only recorded for the current window, and
                    // RestoreDisableProperties applies it later. The online check still runs
                    // either way.
                    bool bStatus = base.DeviceEnabled;					// deviceEnabledの状態を確認
                    // Read before the window changes, so that the change away from INIT can be
                    // detected below.
                    int iBeforeType = ((LineDisplayProperties)m_objProperties).GetMarqueeType();	// 設定値の反映前のこのプロパティの値を取得・保持
                    // プリンタ（ハードウェア）の電源状態確認も行う
                    try {
                        // The online check runs even while the device is disabled, and a port
                        // error here goes to CreateException.
                        m_objDisplayPortControl.CheckPrinterOnline();
                    }
                    catch (DisplayIOException e) {
                        CreateException(e);
                    }

                    // 処理を実行
                    if (bStatus) {														// deviceEnabledがtrueの場合
                        // Any exception from setting the type on the window is reported as an
                        // internal program error.
                        try {
                            if(m_bUTF8)
                            {
                                GetCurrentDisplayWindow().SetMarqueeType_UTF8(a_iType);					// ディスプレイの送り出し方法を設定
                            }
                            else
                            {
                                GetCurrentDisplayWindow().SetMarqueeType(a_iType);					// ディスプレイの送り出し方法を設定
                            }
                        } 
                        catch (Exception e) {
                            CreateExceptionProgramError("setMarqueeType", e);
                        }
                                
                        // 停止状態から他のスクロール状態への変更を行っている場合は、送信データを生成しコマンドを送信
                        if (iBeforeType == LineDisplayConst.DISP_MT_INIT && a_iType == LineDisplayConst.DISP_MT_NONE) {
                            // Switching from INIT to NONE sends the text that SubDisplayTextAt
                            // buffered but held back while the type was INIT.
                            byte[] ac = GetCurrentDisplayWindow().GetOutputCommand();
                            int iCurrentWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
                            int iAttribute = GetCurrentDisplayWindow().GetAttribute();
                            // A port error on this send is not passed on to the caller; the window
                            // already holds the new type.
                            try {
                                // An attribute of -1 selects the overload without an attribute.
                                if (iAttribute == -1) {
                                    m_objDisplayPortControl.OutputToDisplay(ac, iCurrentWindow);
                                }
                                else {
                                    m_objDisplayPortControl.OutputToDisplay(ac, iCurrentWindow, iAttribute);
                                }
                            } catch (DisplayIOException) {
                            }
                            catch (IllegalParameterException e4) {

                                // パラメタ異常
                                CreateExceptionProgramError("setMarqueeType", e4);
                            }
                        }
                    }
                    // deviceEnabledがfalseの場合は送信しない
                    else {
                        // サービスオブジェクトが保持している値を設定
                        int iWindowNumber = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
                        // Stored per window and applied by RestoreDisableProperties when the
                        // device is enabled again.
                        m_aiDisableMarqueeType[iWindowNumber] = a_iType;
                    }
                }
            }
        }
        /// <summary>
        /// 4BYTE配列をINTに変換する
        /// </summary>
        /// <param name="aiInput">4Byte単位で構成する配列</param>
        /// <param name="bIsLittleEndian">int型へのエンコードが、リトルエンディアンで行うか否か</param>
        /// <returns>戻り値</returns>
        protected virtual int ConvertArrayToInt(int[] aiInput, bool bIsLittleEndian) 
        {
            // At most 4 values are used, and only the low byte of each counts.
            int iDataLength;
            // Example: an array of five values is cut to its first four.
            if ((iDataLength = aiInput.Length) > 4) {
                iDataLength = 4;
            }
            int iResult = 0;
            if (bIsLittleEndian) {
                // LITTLE_ENDIAN版
                for (int i = 0; i < iDataLength; i++) {
                    // Little-endian places element i in bits 8i to 8i+7, so {0x41, 0x42} gives
                    // 0x4241.
                    iResult |= ((aiInput[i] & 0xFF)<< 8 * i);
                }
            }
            else {
                // BIG_ENDIAN版
                for (int i = 0; i < iDataLength; i++) {
                    // Big-endian places the last element lowest, so {0xE3, 0x81, 0x82} gives
                    // 0xE38182.
                    iResult |= ((aiInput[(iDataLength - 1 - i)] & 0xFF)<< 8 * i);
                }
            }
            // With four elements, the result is negative when the byte placed highest is 0x80 or
            // above. An empty array gives 0.
            return iResult;
        }
 	    /// <summary>
        /// ディスプレイ固有実装
        /// </summary>
        /// <param name="objCapWindow">送り出し方法ストラクチャ</param>
        /// <returns>送信コマンド</returns>
        protected override byte[] SubCreateWindow(CapWindowStruct objCapWindow)
	    {
            // Creates a graphic window when m_bNextCreateGraphic is set and a text window
            // otherwise. The class is chosen by the names given in XML.
            BaseDisplayWindow objBaseDisplayWindow = null;					// BaseDisplayWindowの格納先
            // The names start empty and are filled from the XML settings for the chosen kind of
            // window.
            string strCreateClassName = "";
            string strCreateAssemName = "";
            int iWindowNumber = objCapWindow.GetWindowNumber();				// ウィンドウ番号を取得
            
            // Graphic or text is chosen by the flag set before CreateWindow, and CreateWindow
            // resets that flag in its finally block.
            if(m_bNextCreateGraphic)
            {
                strCreateClassName = m_strXMLGraphicWindowClassName;
                strCreateAssemName = m_strXMLGraphicWindowAssemName;
            }
            else
            {
                strCreateClassName = m_strXMLTextWindowClassName;
                strCreateAssemName = m_strXMLTextWindowAssemName;
            }
            
            // ウィンドウを制御するインスタンスを生成
            try {
                // The window object is created from the class and assembly names chosen above.
                objBaseDisplayWindow = (BaseDisplayWindow) CreateInstance(strCreateClassName, strCreateAssemName);	// インスタンスを生成
            }
            // BaseDisplayWindowインスタンスの生成に失敗
            catch (PosControlException e) {
                // 基本ウィンドウ（ウィンドウ番号が0）であるならば、例外をそのままthrowする
                // 基本ウィンドウでないならば、ドライバ内部例外とする
                if (iWindowNumber == 0) {
                    // For the base window, the original exception is thrown again.
                    throw e;
                }
                // For any other window number, a creation failure is reported as an internal
                // program error.
                CreateExceptionProgramError("subCreateWindow", e);
            }

            // ウィンドウ生成処理
            CreateWindowSetting(objBaseDisplayWindow);						//Window制御クラス(BaseDisplayWindow)への設定情報の引き渡し
            try {
                // The settings are handed over first. The window is then created from the
                // capability structure, the XML device information and the shared port control.
                objBaseDisplayWindow.CreateWindow(objCapWindow, m_objXMLDeviceInfo, m_objDisplayPortControl);		// ウィンドウを生成
            }
            // ドライバの内部処理異常
            catch (Exception e) {
                CreateExceptionProgramError("subCreateWindow", e);
            }

            // ウィンドウ番号ごとのWindow制御クラス(BaseDisplayWindow)に格納
            m_aobjBaseDisplayWindow[iWindowNumber] = objBaseDisplayWindow;
            // The window is stored in its slot before its creation bytes are returned.
            return objBaseDisplayWindow.GetOutputCommand();						// ウィンドウ生成の送信コマンド文字列を返却
	    }	
	
	    /// <summary>
        /// 基本ウインドウを生成する。
        /// </summary>
        /// <returns>送信データ</returns>
        protected override byte[] CreateBaseWindow()
	    {
            // The base window uses the full device size, with the logical size equal to the
            // viewport.
            int iBaseRows = ((LineDisplayProperties)m_objProperties).GetDeviceRows();		// 行数、列数を取得
            // Rows and columns come from the current properties, so the base window follows
            // InitializeCharacterMode or SetRowColumn.
            int iBaseColumns = ((LineDisplayProperties)m_objProperties).GetDeviceColumns();

            //------------------------------------------------------------
            // ウィンドウ情報を生成（展開する前の情報を設定する）
            // 基本ウィンドウ
            //------------------------------------------------------------
            CapWindowStruct a_objCapWindow = new CapWindowStruct();			// ウィンドウ情報
            a_objCapWindow.SetStartRow(0);
            a_objCapWindow.SetStartColumn(0);
            a_objCapWindow.SetViewportRows(iBaseRows);
            a_objCapWindow.SetViewportColumns(iBaseColumns);
            a_objCapWindow.SetLogicalRows(iBaseRows);
            a_objCapWindow.SetLogicalColumns(iBaseColumns);
            a_objCapWindow.SetCapBlinkAttribute(((LineDisplayProperties)m_objProperties).GetCapBlink());
            a_objCapWindow.SetCapReverseAttribute(((LineDisplayProperties)m_objProperties).GetCapReverse());
            // Window 0 is also the number DestroyWindow returns to after removing another window.
            a_objCapWindow.SetWindowNumber(0);
            // The XML layout mode is passed into the window structure, as CreateWindow also does.
            a_objCapWindow.SetStandardMode(m_iXMLLayoutMode);
            return  SubCreateWindow(a_objCapWindow);						// プロトコル固有実装をコールする
        }

        /// <summary>
        /// 初期化コマンドを送信する
        /// </summary>
        internal override void SendInitializeCommand()
	    {
            // Initialise, settings and refresh commands are sent as one block, in that order.
            ByteArray baInitcommand = new ByteArray(new byte[0]);
            // Each part is built by its own method, and the refresh part walks the open windows.
            baInitcommand.Append(GetInitializeCommand());
            baInitcommand.Append(GetSettingCommand());
            baInitcommand.Append(GetRefreshCommand());
            try
            {
    			// Both flags are combined into one value, which the port control receives together
    			// with 0 as the third argument.
    			int iFlag = 0;
			    // Flags 0x100 and 0x20000 are combined and passed to the port control.
			    iFlag = iFlag | 0x100;
                iFlag = iFlag | 0x20000;
                // Mode 1 sends to the current window; mode 0 sends to 999.
                if (m_iXMLLayoutMode == 1) {
                    m_objDisplayPortControl.OutputToDisplay(baInitcommand.GetBytes() , ((LineDisplayProperties)m_objProperties).GetCurrentWindow(), 0, iFlag);
                } else {
                    m_objDisplayPortControl.OutputToDisplay(baInitcommand.GetBytes() , 999 , 0, iFlag);
                }
            }
            catch (DisplayIOException e)
            {
                // Each send failure increases the claim error count.
                m_iClaimErrorCount++;
                // The error count is raised before the exception is created.
                CreateException(e);
            }
            catch (IllegalParameterException e)
            {
                // ドライバの内部処理異常
                CreateExceptionProgramError("sendInitializeCommand", e);
            }
            // The image registry number is updated after every initialisation.
            if(m_objBaseSetImage != null)
            {
                // Runs after the send attempt; when no image setter is present, nothing is
                // updated.
                m_objBaseSetImage.UpdateNumber();
            }
        }
        
        /// <summary>
        /// カレントウィンドウを破棄する。
        /// </summary>
        public override void DestroyWindow()
        {
            lock (this)
            {
                // Holds the lock for the whole teardown.
                CheckOpenClaimEnable();
                // The window number is read before anything changes, because the slot is cleared
                // by this number at the end.
                int window = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
                // The base window is expected to be refused here, so only windows created later
                // can be destroyed.
                CheckBaseWindowNumber();
            		
                BaseDisplayWindow objBaseDisplayWindow = GetCurrentDisplayWindow();
                // The window type is read before destruction, because the type is needed after the
                // window has been deleted.
                int iDestroyWindowType = objBaseDisplayWindow.GetCurrentWindowType();
                byte[] ac;
                try {
                    // The window builds its destroy bytes, which are read back next.
                    objBaseDisplayWindow.DestroyWindow();					// ウィンドウ破棄処理を実行
                }
                // 上記処理での障害
                catch (DisplayWindowException e) {
                    CreateExceptionProgramError("destroyWindow", e);
                }
                ac = objBaseDisplayWindow.GetOutputCommand();
                try {
                    // Mode 0 sends to the destroyed window's own number, and other modes send to
                    // 999.
                    if (m_iXMLLayoutMode == 0) {
                        SendCommand(ac, window);
                    }
                    else {
                        SendCommand(ac, 999);
                    }
                }
                catch (PosControlException e) {
                    // sendCommandで異常が発生した場合でも、スレッドの再開を行う
                    try {
                        // On this path the thread is resumed only when the send fails, and the
                        // exception is then thrown again.
                        objBaseDisplayWindow.SetDisplayThreadSuspend(false);
                    }
                    catch (DisplayWindowException) {
                    }
                    throw e;
                }
                // 保持するインスタンスを削除
                try {
                    // A failure to delete the window's instance is ignored, and the slot is
                    // cleared anyway.
                    objBaseDisplayWindow.DeleteBaseDisplayWindow();
                } catch (DisplayWindowException) {
                }
                // The slot is freed, and the base window (0) becomes current again.
                m_aobjBaseDisplayWindow[window] = null;

                // The window is marked inactive before the current window moves back to 0.
                UpdateWindowNumber(window, false);						// 指定したウィンドウを非アクティブとする
                // ウィンドウ番号を初期値に戻す
                window = 0;
                ChangeWindowNumber(window);						// デバイスサービスが制御しているウィンドウ番号を変更
                
                // Destroying a graphic window (type 2) clears the port's graphic window
                // information.
                if(iDestroyWindowType == 2)
                {
                    m_objDisplayPortControl.SetGraphicWindowInfo(-1,false);
                }   
                
                //TransparentWindow用最小wait値を算出する
                SetMinimumWaitValue();
            }
        }

        /// <summary>
        /// リフレッシュ送信データ取得
        /// </summary>
        /// <returns>送信データ</returns>
	    protected override byte[] GetRefreshCommand()
	    {
            ByteArray cByteArray = new ByteArray(new byte[0]);

            // With no window array, no window commands are built, but the descriptors below are
            // still added.
            if (m_aobjBaseDisplayWindow != null && m_aobjBaseDisplayWindow.Length != 0) {
                BaseDisplayWindow objBaseDisplayWindow = null;
                byte[] ac = null;
                byte[] ab = null;
                int iWindowNumber = 0;

                // Walks the ordered window numbers, not the slots.
                for(int i = 0; i < m_iMaxWindowCount; i++) {
                    // m_aiWindowNumber lists windows in order, and the first -1 marks the end of
                    // the list.
                    iWindowNumber = m_aiWindowNumber[i];					// サービスが格納している値
        	  		  
                    // ウィンドウを削除してウィンドウ番号の並び途中に-1があった場合、そこで処理を終える
                    if (iWindowNumber == -1) {
                        break;
                    }
                    // A window number whose slot is empty is skipped.
                    objBaseDisplayWindow = m_aobjBaseDisplayWindow[iWindowNumber];		// BaseDisplayWindowインスタンスを取得
                    // BaseDisplayWindowインスタンスが制御しているウィンドウをリフレッシュ（機種依存）
                    if(objBaseDisplayWindow != null)
                    {
	                    // When the create command is empty, neither it nor the glyph setting is
	                    // added for this window, but the refresh bytes still are.
	                    ab = objBaseDisplayWindow.GetCreateWindowCommand();
	                    // ウィンドウ作成コマンドが空文字の場合は、ウィンドウ作成コマンドと文字コード設定コマンドの送信を行わない
	                    if(ab.Length != 0)
	                    {
	                        cByteArray.Append(ab);
	                        cByteArray.Append( GetGlyphSettingCommand() ); 
	                    }
                        try {
                            // ウィンドウを初期化
                            if(m_bUTF8)
                            {
                                objBaseDisplayWindow.RefreshWindow_UTF8();
                            }
                            else
                            {
                                objBaseDisplayWindow.RefreshWindow();
                            }
                            // ウィンドウの初期化コマンドを取得
                            ac = objBaseDisplayWindow.GetOutputCommand(); 
                            // 送信データ結合
                            cByteArray.Append(ac);
                        }
                        catch (DisplayWindowException e) {
                            // A window error during refresh is reported as an internal program
                            // error.
                            CreateExceptionProgramError("getRefreshCommand", e);
                        }
                    }
                }
            }
            // 前回保持しているディスクリプタ値が0以外の場合
            if (m_aiDescriptors != null && m_aiDescriptors.Length != 0) {
                // Descriptor commands are collected separately and appended after all the window
                // bytes.
                ByteArray bcByteArray = new ByteArray(new byte[0]);
                int iCustomDescriptor = 0;
                for (int i = 0; i < m_aiDescriptors.Length; i++) {
                    // ディスクリプタの状態が0以外の場合、ディスプレイディスクリプタ制御コマンドを送信
                    if (m_aiDescriptors[i] != 0) {
                        iCustomDescriptor = m_aiDescriptors[i];
                        // Each descriptor whose value is not 0 gets a command built from its index
                        // and value.
                        bcByteArray.Append(m_objCommand.CreateDescriptorCommand(i, iCustomDescriptor));
                    }
                }
                cByteArray.Append(bcByteArray.GetBytes());
            }
            // Returns the window creation and refresh bytes in window order, followed by any
            // descriptor commands.
            return cByteArray.GetBytes();
	    }	

        /// <summary>
        /// 指定した領域にウィンドウを新しく作成する。
        /// </summary>
        /// <param name="viewportRow">ビューポートの先頭行</param>
        /// <param name="viewportColumn">ビューポートの先頭列</param>
        /// <param name="viewportHeight">ビューポートの高さ</param>
        /// <param name="viewportWidth">ビューポートの幅</param>
        /// <param name="windowHeight">ウィンドウの高さ</param>
        /// <param name="windowWidth">ウィンドウの幅</param>
        public override void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth, int windowHeight, int windowWidth)
	    {
            lock (this)
            {
                // Starts at -1 so that the failure handler knows whether a window slot was
                // assigned.
                int iWindowNumber = -1;	// 各値を初期化：エラー時にディスプレイデバイスサービスの状態に戻すため

                // ディスプレイ制御に対して処理が失敗した場合は、ディスプレイデバイスサービスとしても状態を復元する
                try {
                    // The state and parameter checks run inside the try. A PosControlException
                    // from them reaches the cleanup with iWindowNumber still at -1, so nothing is
                    // deleted.
                    CheckOpenClaimEnable();
                    CheckCreateWindowParam(viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight,
                            windowWidth);
                    // 指定したウィンドウを生成する
                    iWindowNumber = SearchCreateWindowNumber();	// ウィンドウ番号を取得

                    // ウィンドウ情報を生成（展開する前の情報を設定する）
                    CapWindowStruct objCapWindow = new CapWindowStruct();			// ウィンドウ情報
                    // The structure holds the requested viewport and logical sizes, plus the
                    // transparency flag and the layout mode.
                    objCapWindow.SetStartRow(viewportRow);
                    objCapWindow.SetStartColumn(viewportColumn);
                    objCapWindow.SetViewportRows(viewportHeight);
                    objCapWindow.SetViewportColumns(viewportWidth);
                    objCapWindow.SetLogicalRows(windowHeight);
                    objCapWindow.SetLogicalColumns(windowWidth);
                    objCapWindow.SetCapBlinkAttribute(((LineDisplayProperties)m_objProperties).GetCapBlink());
                    objCapWindow.SetCapReverseAttribute(((LineDisplayProperties)m_objProperties).GetCapReverse());
                    objCapWindow.SetWindowNumber(iWindowNumber);
                    objCapWindow.SetTransparent(m_bTransparent);				// 透過属性を指定する
                    objCapWindow.SetStandardMode(m_iXMLLayoutMode);				// レイアウトモードを指定する
	        
                    ByteArray baCommand = new ByteArray(new byte[0]);
                    //グラフィックウィンドウを生成する場合
                    if(m_bNextCreateGraphic && m_bChangeImageRegistry)
                    {
                        // The image setting command is added first, and only for a graphic window
                        // while the image registry has changed.
                        baCommand.Append(GetImageSettingCommand());
                    }
                    // SubCreateWindow stores the window in its slot, and the cleanup below relies
                    // on that.
                    baCommand.Append(SubCreateWindow(objCapWindow));		// プロトコル固有実装を行う
                    // The glyph setting bytes follow the window creation bytes.
                    baCommand.Append( GetGlyphSettingCommand() ); 
                    byte[] ac = baCommand.GetBytes();
                    // ウィンドウ作成コマンド送信
                    SendCommand(ac, 999);
                    // For a graphic window, the port control records its number and transparency
                    // after the send.
                    if(m_bNextCreateGraphic)
                    {
                        m_objDisplayPortControl.SetGraphicWindowInfo(iWindowNumber,m_bTransparent);
                        if(m_bChangeImageRegistry)
                        {
                            if(m_objBaseSetImage!=null)
                            {
                                m_objBaseSetImage.UpdateNumber();
                            }
                            // The registry change is consumed once a graphic window has been
                            // created with it.
                            m_bChangeImageRegistry = false;
                        }
                    }
                    // The new window becomes current and active only after a successful send.
                    ChangeWindowNumber(iWindowNumber);						// デバイスサービスが制御しているウィンドウ番号を変更
                    UpdateWindowNumber(iWindowNumber, true);				// 指定したウィンドウをアクティブとする

                    //TransparentWindow用最小wait値を算出する
                    SetMinimumWaitValue();
                    return;
                }
                // 失敗時は生成したウィンドウを破棄する
                catch (PosControlException e) {
                    // The cleanup runs only when a slot was both assigned and filled.
                    if(iWindowNumber != -1 && m_aobjBaseDisplayWindow[iWindowNumber] != null)
                    {
                        try {
                            m_aobjBaseDisplayWindow[iWindowNumber].DeleteBaseDisplayWindow();
                        } catch (DisplayWindowException) {
                        }
                        // The slot is freed so that its number can be used again.
                        m_aobjBaseDisplayWindow[iWindowNumber] = null;
                    }
                    throw e;
                }
                finally {
                    // The graphic flag is reset whether creation succeeds or fails, so each
                    // graphic window needs the flag set again.
                    m_bNextCreateGraphic = false;
                }
            }
        }
        #endregion
    }
}
