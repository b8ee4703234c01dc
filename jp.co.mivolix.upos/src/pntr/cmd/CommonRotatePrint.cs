/*
 * Collects text, barcodes and bitmaps that are to be printed turned 90 degrees, and turns them
 * into one page-mode command stream. Each Append method checks its input and queues commands for
 * setting changes through SetPrintSetting. It then moves width and height cursors bounded by the
 * page-mode area, and at each line break CRLF stores the pending byte buffer with a
 * RotateLineFeedInfo in m_listRotateData. Text is read character by character, and "ESC |"
 * sequences go to CheckESC and the Create methods. GetRotateData later walks that list, puts a
 * computed unit feed before each line's bytes, and wraps everything in page-begin, page-print and
 * margin-feed commands. SetDeviceCapability, SetCommandCreator, SetStartSetting,
 * SetPrinterService, SetImageInstance and a 90-degree SetMode must run before any Append call.
 */
using System;
using System.Collections;
using System.Text;

using jp.co.mivolix.upos.stat;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.barcode;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.pntr.cmd
{
    /// <summary>
    /// Working state lives in protected fields shared by all methods, so an instance builds one
    /// rotated block at a time. FlushRotateData empties that block, while the collaborators and the
    /// current printer setting stay in place.
    /// </summary>
    public class CommonRotatePrint : BaseRotatePrint
    {
        /// <summary>
        /// These cancel sequences are tried against the text after "ESC |" only after the plain
        /// "bC", "iC", "rvC", "tbC" and "tpC" checks have failed, and each begins with '!'. For
        /// example, "ESC |!bC" turns bold off while "ESC |bC" turns it on.
        /// </summary>
        protected const string ESC_BOLD_CANCEL = "!bC";
        protected const string ESC_ITALIC_CANCEL = "!iC";
        protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";
        protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";
        protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";

        /// <summary>
        /// SetDeviceCapability, SetCommandCreator, SetPrinterService and SetImageInstance reject
        /// null. m_objPrinterCommonProperties is taken from each Append call and
        /// m_objCurrentPrinterSetting is set by SetPrintSetting. The other methods use these
        /// objects without a null check, so they must all be set before appending.
        /// </summary>
        protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;
        protected PrinterCommonProperties m_objPrinterCommonProperties;
        protected BaseCommandCreator m_objCommandCreator;
        protected BasePrinterSetting m_objStartPrinterSetting;
        protected BasePrinterSetting m_objCurrentPrinterSetting;
        protected BaseSetBitmap m_objSetBitmap;
        protected CommonPrinterService m_objCommonPrinterService;
        protected StatisticsPrintStruct m_objPrintStruct;

        /// <summary>
        /// Page-mode limits are in the rotated frame. m_iPageModeMaxWidth, the length one rotated
        /// line may reach, comes from the device's maximum page height. m_iPageModeMaxHeight, the
        /// total depth all lines may use, comes from the station line width. Both are reloaded on
        /// every Append call.
        /// </summary>
        protected int m_iPageModeMaxWidth;
        protected int m_iPageModeMaxHeight;
        /// <summary>
        /// Width of the widest line recorded by CRLF. GetRotateData passes it as a page-mode size,
        /// and FlushRotateData leaves it unchanged.
        /// </summary>
        protected int m_iPageModeWidth;
        /// <summary>
        /// m_iWidthCursor is the dots used along the current rotated line. m_iWidthCharCursor
        /// counts characters on that line and is also cleared by feeds and the normal command.
        /// m_iHeightCursor is the depth in dots used so far, checked against m_iPageModeMaxHeight
        /// before each growth.
        /// </summary>
        protected int m_iWidthCursor;
        protected int m_iWidthCharCursor;
        protected int m_iHeightCursor;
        /// <summary>
        /// These describe the line being built, and CRLF zeroes them. They hold the tallest scaled
        /// character cell, the largest line feed accepted so far for the line (the height cursor
        /// grows only by increases to it), and the largest underline allowance, which is thickness
        /// plus one.
        /// </summary>
        protected int m_iMaxCharHeightDots;
        protected int m_iFeedValue;
        protected int m_iUnderLineDots;
        /// <summary>
        /// Character attributes recorded by the Create methods. CreateNormalCommand reads them to
        /// decide which cancel commands to emit, and ResetCharacterAttributes clears them
        /// afterwards.
        /// </summary>
        protected bool m_bBold;
        protected int m_iUnderLineThickness;
        protected bool m_bItalic;
        protected bool m_bReverseVideo;
        /// <summary>
        /// Quiet zones of the latest barcode, in dots; the right one is zeroed when it fits inside
        /// the line width. GetRotateData turns them into unit feeds before and after the page block
        /// and swaps them for left rotation. FlushRotateData zeroes both.
        /// </summary>
        protected int m_iBarCodeLeftMarginDots;
        protected int m_iBarCodeRightMarginDots;

        /// <summary>
        /// Snapshot fields written by SaveRotateData and read back by UndoRotateData.
        /// m_iCopyPageModeHeight holds m_iPageModeMaxHeight, m_iCopyPageModeWidth holds
        /// m_iPageModeWidth, and m_iCopyCursorPosition holds m_iWidthCharCursor.
        /// </summary>
        protected int m_iCopyPageModeWidth;
        protected int m_iCopyPageModeHeight;
        protected int m_iCopyFeedValue;
        protected int m_iCopyWidthCursor;
        protected int m_iCopyCursorPosition;
        protected int m_iCopyHeightCursor;
        protected int m_iCopyAboveBaseLineDots;
        protected int m_iCopyMaxCharHeightDots;
        protected int m_iCopyUnderLineDots;

        /// <summary>
        /// m_bSlipEmphasis makes GetRotateData bracket the page print with bold on and bold off.
        /// m_bESCCommandIncluded becomes true when an E sequence inserts raw bytes, and
        /// GetESCCommandIncluded reports it.
        /// </summary>
        protected bool m_bSlipEmphasis;
        protected bool m_bESCCommandIncluded;

        protected string m_strTopLogo = "";
        protected string m_strBottomLogo = "";
        /// <summary>
        /// CheckESC sets this to 1 after "tL", to 2 after "bL", and to 0 for any other sequence.
        /// AppendPrintData reads it straight after each CheckESC call to splice logo text into the
        /// string.
        /// </summary>
        protected int m_iLogoType;

        /// <summary>
        /// m_objBufferData holds the bytes of the line being built. m_listRotateData receives a
        /// ByteArray plus a RotateLineFeedInfo from each CRLF, and a lone ByteArray for bytes left
        /// at the end of an AppendPrintData call. GetRotateData handles that mix.
        /// </summary>
        protected ByteArray m_objBufferData = new ByteArray();
        protected ArrayList m_listRotateData = new ArrayList();

        /// <summary>
        /// Starts in normal mode, where IsRotate90 is false, so every Append method throws until
        /// SetMode stores a 90-degree value.
        /// </summary>
        protected int m_iRotateMode = PrinterConst.PTR_RP_NORMAL;
        /// <summary>
        /// Dots above the baseline for the current line. The value 21 applies only until both the
        /// device capability and the start setting are known; after that, the device baseline for
        /// the start station replaces it.
        /// </summary>
        protected int m_iAboveBaseLineDots = 21;
        protected int m_iColor = 1;
        /// <summary>
        /// Character size multipliers. Index 0 multiplies character width and index 1 multiplies
        /// character height, as stored by CreateFontSizeCommand and used by AppendPrintData.
        /// </summary>
        protected int[] m_aiFontSize = new int[] {1, 1};
        /// <summary>
        /// -1 is the reset value. When this differs from -1, CreateNormalCommand writes a carriage
        /// return first, provided the line already holds characters and the device's minimum line
        /// spacing is 0.
        /// </summary>
        protected int m_iAlignment = -1;

        /// <summary>
        /// Copies of the pending buffer and of the list, kept by SaveRotateData so that
        /// UndoRotateData can put them back after a failed text append.
        /// </summary>
        protected ByteArray m_objCopyBufferData = new ByteArray();
        protected ArrayList m_ListCopyRotateData = new ArrayList();

        public CommonRotatePrint()
        {

        }

        /// <summary>
        /// イメージインスタンスを設定します。
        /// </summary>
        public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
        {
            if (objSetBitmap == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSetBitmap");
            }
            this.m_objSetBitmap = objSetBitmap;
        }

        /// <summary>
        /// プリンタサービスを設定します。
        /// </summary>
        public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
        {
            if (objCommonPrinterService == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommonPrinterService");
            }
            m_objCommonPrinterService = objCommonPrinterService;
        }

        /// <summary>
        /// デバイス機能構造体を設定します。
        /// </summary>
        public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
        {
            if (objDeviceCapability == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objDeviceCapability");
            }
            m_objDeviceCapabilityStruct = objDeviceCapability;

            // Whichever of SetDeviceCapability and SetStartSetting runs second computes the
            // starting above-baseline value, so the order of these two calls does not matter for
            // it.
            if (m_objStartPrinterSetting != null)
            {
                m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
            }
        }

        /// <summary>
        /// プリンタコマンドクリエイタを設定します。
        /// </summary>
        public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
        {
            if (objCommandCreator == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommandCreator");
            }
            m_objCommandCreator = objCommandCreator;
        }

        /// <summary>
        /// バッファされたデータを送信データに変換します。
        /// 戻り値：カレントのプリンタ設定を含む回転データ
        /// </summary>
        public virtual byte[] GetRotateData()
        {
            // With nothing queued the result is empty and no state changes. Otherwise
            // m_objCurrentPrinterSetting must already have been set by an earlier Append call.
            if (m_listRotateData.Count == 0)
            {
                return new byte[0];
            }

            ByteArray objRotatePrinterSetting = new ByteArray();    //回転データ：プリンタ制御コマンド
            ByteArray objRotateData = new ByteArray();              //回転データ
            int iUnderLineDots = 0;                                 //アンダーライン調整ピクセル数
            bool bFirstLoop = true;                                 //初回LOOPフラグ
            int iStation = m_objCurrentPrinterSetting.GetStation(); //Station番号

            //回転前にSaveしたデータを回転データに反映させるためのコマンド作成
            SaveRotateData();
            // CRLF moves any still-pending bytes, with a line entry, onto the list so the last
            // partial line is included. Because this appends to m_listRotateData, GetRotateData
            // changes the queued data as well as reading it.
            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

            int iRotateMarginLeftDots = m_iBarCodeLeftMarginDots;
            int iRotateMarginRightDots = m_iBarCodeRightMarginDots;
            // For left rotation the barcode's right quiet zone is fed before the page block and
            // the left one after it, the opposite of right rotation.
            if (GetModeDirection() == PrinterConst.PTR_RP_LEFT90)
            {
                iRotateMarginLeftDots = m_iBarCodeRightMarginDots;
                iRotateMarginRightDots = m_iBarCodeLeftMarginDots;
            }

            //左マージンそろえを設定
            if (iRotateMarginLeftDots != 0)
            {
                objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandUnitFeed(iRotateMarginLeftDots));
            }
            //ページモード印字可能領域サイズ追加
            objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, 0, 1));
            //ページモードコマンド追加
            objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));

            //保存データの加工
            for (int iLoop = 0; iLoop < m_listRotateData.Count; iLoop++)
            {
                // Bytes are gathered in objRotateData until a line entry arrives. That entry
                // decides the feed written in front of them, so each line's commands follow the
                // feed that places its baseline.
                object obj = m_listRotateData[iLoop];
                if (obj is ByteArray)
                {
                    //プリンタ制御コマンドを保持（ByteArray型）
                    objRotateData.Append(((ByteArray)obj).GetBytes());
                }
                else if (obj is RotateLineFeedInfo)
                {
                    //出力するデータの回転に必要な情報を保持（RotateLineFeedInfo型）
                    RotateLineFeedInfo stcLineFeedInfo = (RotateLineFeedInfo)obj;
                    // A line entry with zero width, such as one for an empty line or for a
                    // barcode's below-line feed, writes nothing itself. Its feed is added to the
                    // running amount; for example, two empty 30-dot lines add 60 dots. That amount
                    // is then written before the next line with content.
                    if (stcLineFeedInfo.GetWidthCursor() == 0)
                    {
                        //Page modeの左マージン幅が０のとき
                        iUnderLineDots = iUnderLineDots + stcLineFeedInfo.GetLineFeedDots(); //改行ドット数加算
                        continue;   //ここで処理終了
                    }

                    //各カラム毎に最大文字セルの上のドット数が違う場合への対処
                    if (bFirstLoop == true)
                    {
                        // On the first line with content, only the excess of its above-baseline
                        // value over the device baseline is fed; for example, 30 against a
                        // baseline of 24 gives 6. When there is no excess, the running amount is
                        // left as it is.
                        if (stcLineFeedInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iStation))
                        {
                            //上のドット数が下のドット数より大きい場合、ずらし幅を加味して左マージンの幅を移動
                            iUnderLineDots = stcLineFeedInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
                        }
                        bFirstLoop = false;
                    }
                    else
                    {
                        // On later lines the feed is the below-baseline part carried from the
                        // previous line plus this line's above-baseline value. For example, 9
                        // carried plus 24 above gives 33.
                        iUnderLineDots = iUnderLineDots + stcLineFeedInfo.GetAboveBaseLineDots();
                    }

                    // The feed is written before the gathered bytes, so the printer moves to this
                    // line's baseline before its characters arrive.
                    objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandUnitFeed(iUnderLineDots));
                    objRotatePrinterSetting.Append(objRotateData.GetBytes());
                    objRotateData = new ByteArray();
                    // The part of this line below its baseline is carried into the next line's
                    // feed. If the tallest cell exceeds the line feed, it is cell height minus
                    // above-baseline (36 minus 24 gives 12), or feed minus current character
                    // height when cell height equals above-baseline. Otherwise it is feed minus
                    // above-baseline (30 minus 24 gives 6).
                    iUnderLineDots = 0;

                    //プリンタ制御コマンド追加（下線ズレ用ユニット改行量）
                    if (stcLineFeedInfo.GetMaxCharHeightDots() > stcLineFeedInfo.GetLineFeedDots())
                    {
                        //ベースライン以下のマクシマムが、印字開始からの改行量より大きかった場合
                        if (stcLineFeedInfo.GetMaxCharHeightDots() != stcLineFeedInfo.GetAboveBaseLineDots())
                        {
                            //ベースラインより下（MaxCharHeightからベースラインの値を引いた値）
                            iUnderLineDots = stcLineFeedInfo.GetMaxCharHeightDots() - stcLineFeedInfo.GetAboveBaseLineDots();
                        }
                        else
                        {
                            //改行量（マックスキャラクタの高さと等しい場合の対処）
                            iUnderLineDots = stcLineFeedInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
                        }
                    }
                    else
                    {
                        //印字開始からの改行量（ベースラインより下）
                        iUnderLineDots = stcLineFeedInfo.GetLineFeedDots() - stcLineFeedInfo.GetAboveBaseLineDots();
                    }

                    // A negative remainder counts as nothing below the baseline. The underline
                    // allowance that CRLF stored is then added on top.
                    if (iUnderLineDots < 0)
                    {
                        //ベースライン以下が０と認識した場合
                        iUnderLineDots = 0;
                    }

                    //下線FeedBaseLine換算付加値追加
                    iUnderLineDots = iUnderLineDots + stcLineFeedInfo.GetAddedBelowBaseLineDots();

                    //初回LOOPでないのでフラグをOFF
                    bFirstLoop = false;
                }
            }
            //last line process
            if (objRotateData.GetBytes().Length != 0)
            {
                // Bytes after the last line entry, such as the trailing buffer from an
                // AppendPrintData call, are written with no feed in front of them.
                objRotatePrinterSetting.Append(objRotateData.GetBytes());
            }

            //slip picture mode combination method
            if (GetSlipEmphasis())
            {
                // The bold command uses the current setting's font index and station, with zero
                // for underline and both size arguments. A matching bold-off follows the page
                // print.
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iStation));
            }

            //ページモードでプリントコマンド送信
            objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandPagePrint());

            //slip picture mode combination method
            if (GetSlipEmphasis())
            {
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, iStation));
            }

            //右マージンそろえを設定
            if (iRotateMarginRightDots != 0)
            {
                // The remaining quiet zone is fed after the page has printed, leaving space behind
                // the rotated block.
                objRotatePrinterSetting.Append(m_objCommandCreator.GetCommandUnitFeed(iRotateMarginRightDots));
            }

            return objRotatePrinterSetting.GetBytes();
        }

        /// <summary>
        /// 開始プリンタ設定を取得します。
        /// </summary>
        public virtual BasePrinterSetting GetStartSetting()
        {
            return m_objStartPrinterSetting;
        }

        /// <summary>
        /// 開始プリンタ設定を設定します。
        /// </summary>
        public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
        {
            m_objStartPrinterSetting = objPrinterSetting;

            //プリントコマンドがすでに取得されている場合、始めの設定のベースラインを制御コマンドに変換
            if (m_objDeviceCapabilityStruct != null)
            {
                m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
            }

            if (m_objStartPrinterSetting != null)
            {
                // Each call creates a new statistics struct for the start station, discarding any
                // counts that GetStatisticsPrintStruct has not collected yet.
                int iStation = m_objStartPrinterSetting.GetStation();
                //統計用クラスのインスタンスを作る
                m_objPrintStruct = new StatisticsPrintStruct(iStation);
            }
        }

        /// <summary>
        /// 90°回転モードを取得します。
        /// </summary>
        public virtual int GetMode()
        {
            return m_iRotateMode;
        }

        /// <summary>
        /// 回転印字モードを設定します。
        /// </summary>
        public virtual void SetMode(int iMode)
        {
            // Stored as given, flag bits included. IsRotate90, IsRotateBarcode, IsRotateBitmap and
            // GetModeDirection each interpret the value.
            m_iRotateMode = iMode;
        }

        /// <summary>
        /// 90°回転モードかどうかを判定します。
        /// </summary>
        public virtual bool IsRotate90()
        {
            //ノーマルの場合
            if (m_iRotateMode == PrinterConst.PTR_RP_NORMAL)
            {
                return false;
            }

            //回転が有る場合 (バーコード回転・イメージ回転のビットを除いて考えている）
            int iRotateMode = m_iRotateMode & (~0x3000);
            // The mask clears the two bits tested by IsRotateBarcode and IsRotateBitmap. A right
            // or left turn with either bit set still counts as a 90-degree mode, and any other
            // masked value gives false.
            if (iRotateMode == PrinterConst.PTR_RP_RIGHT90 || iRotateMode == PrinterConst.PTR_RP_LEFT90)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 回転して印字するバーコードかどうかを判定します。
        /// </summary>
        public virtual bool IsRotateBarcode()
        {
            if ((m_iRotateMode & 0x1000) == 0x1000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 回転して印字するビットマップかどうかを判定します。
        /// </summary>
        public virtual bool IsRotateBitmap()
        {
            if ((m_iRotateMode & 0x2000) == 0x2000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Statistics data structure is acquired.
        /// </summary>
        public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
        {
            if (m_objPrintStruct == null)
            {
                return null;
            }
            // Returns a copy and zeroes the held counts, so each call reports only what was added
            // since the previous call. Returns null before SetStartSetting or after
            // FlushRotateData.
            StatisticsPrintStruct objStruct = (StatisticsPrintStruct)m_objPrintStruct.Clone();
            //統計用のデータ値をリセットする
            m_objPrintStruct.ResetCountData();
            return objStruct;
        }

        /// <summary>
        /// 回転状態を判別し、回転印字の向きを取得します。
        /// </summary>
        protected virtual int GetModeDirection()
        {
            //回転印字の向きの初期値
            int iRotateModeDirection = PrinterConst.PTR_RP_RIGHT90;
            // Any masked value that is neither a right nor a left turn, normal mode included,
            // yields the default right turn. CreateBitmapCommand and GetRotateData rely on this
            // result.
            int iRotateMode = m_iRotateMode & (~0x3000);//バーコード回転・イメージ回転のbitを除いて考えている。

            if (iRotateMode == PrinterConst.PTR_RP_RIGHT90)
            {
                iRotateModeDirection = PrinterConst.PTR_RP_RIGHT90;
            }
            if (iRotateMode == PrinterConst.PTR_RP_LEFT90)
            {
                iRotateModeDirection = PrinterConst.PTR_RP_LEFT90;

            }
            return iRotateModeDirection;
        }

        /// <summary>
        /// 回転文字列を設定します。
        /// </summary>
        public virtual void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {
            //InvalidParameterの場合、throw
            if (strData == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strData");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
            }

            //90°回転モードでない場合、処理終了
            if (IsRotate90() == false)
            {
                // The null checks run first, so a null argument raises IllegalParameterException
                // even when the mode is not rotated.
                throw new PrinterCommandException(-1, "AppendPrintData not in Rotate 90 mode");
            }

            //印字文字がセットされていない場合、処理終了
            if (strData.Equals(""))
            {
                // Returning here skips SetPrintSetting, so an empty string queues no
                // setting-change commands and leaves the list untouched.
                return;
            }

            // Setting-change commands go into m_objBufferData ahead of the text. Because this runs
            // before SaveRotateData, those commands are part of the snapshot and survive a
            // rollback.
            SetPrintSetting(objPrinterSetting);

            int iStation = m_objCurrentPrinterSetting.GetStation();

            //ステーション番号がスリップだったら、採用されたスリップ側を見るようにする
            if (iStation == 1)
            {
                // Station 1 is replaced by the slip selection only for the page-limit lookups
                // below; the setting's own station number is unchanged.
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            m_objPrinterCommonProperties = objPrinterCommonProperties;
            // A barcode or bitmap appended earlier may have loaded these limits for another
            // station, so each call loads them again.
            m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);

            // iOffset marks the start of a run of printable characters not yet copied into the
            // buffer, or -1 when there is none. Every control character, escape sequence and wrap
            // first copies that run with AppendActualStringData, so the bytes keep input order.
            int iOffset = -1;                                           //開始位置
            int iFeedValue = m_objCurrentPrinterSetting.GetLineSpacing();
            int iCharPrinted = 0;
            int iLinePrinted = 0;

            // If anything below throws PrinterCommandException, UndoRotateData restores this
            // snapshot. The finally block discards the snapshot in every case.
            try
            {
                //回転を考慮したSave、Assembleは必ずする（回転をしないと正しく印字されないため）
                SaveRotateData();
                //印字文字列をバッファ格納用ByteArrayに格納
                m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
                //文字属性をリセットする
                ResetCharacterAttributes();

                //文字の解析
                String strTarget = strData;
                // intLength is refreshed whenever InsertLogo lengthens strTarget, so the loop also
                // walks through the inserted logo text.
                int intLength = strTarget.Length;
                int i = 0;
                for (i = 0; i < intLength; i++)
                {
                    char cTemp = strTarget[i];
                    if (cTemp == '\n')
                    {
                        // On a line break the pending run is copied first. An empty line advances
                        // the height by the line spacing here, since no character did so; a line
                        // with content already grew the height while its characters were measured.
                        iOffset = AppendActualStringData(strTarget, iOffset, i);
                        if (m_iWidthCursor == 0)
                        {
                            if (m_iHeightCursor + iFeedValue > m_iPageModeMaxHeight)
                            {
                                throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                            }

                            m_iHeightCursor += iFeedValue;
                        }

                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                        // A '\r' directly after '\n' is skipped, so "\n\r" counts as one break.
                        // iLinePrinted counts breaks for the statistics.
                        if (i < intLength - 1 && strTarget[i + 1] == '\r')
                        {
                            i++;
                        }
                        iLinePrinted++;
                    }
                    else if (cTemp == '\r')
                    {
                        //確定文字列を送信文字列バッファにセットする。
                        iOffset = AppendActualStringData(strTarget, iOffset, i);
                        // A carriage return breaks the line only when the line holds something and
                        // no '\n' follows, so "\r\n" is handled once by the '\n' branch. With zero
                        // minimum line spacing, a zero-dot line entry is stored and the height is
                        // neither advanced nor counted; otherwise it acts like a line break.
                        if (m_iWidthCursor != 0 && (i >= intLength - 1 || strTarget[i + 1] != '\n'))
                        {
                            if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0)
                            {
                                CRLF(0);
                            }
                            else
                            {
                                if (m_iHeightCursor + iFeedValue > m_iPageModeMaxHeight)
                                {
                                    throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                                }
                                m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                iLinePrinted++;
                            }
                        }
                    }
                    else if (strTarget.Substring(i).StartsWith("\u001B|"))
                    {
                        //確定文字列を送信文字列バッファにセットする。
                        iOffset = AppendActualStringData(strTarget, iOffset, i);
                        // CheckESC starts after "ESC |" and reports how many characters after ESC
                        // it used. i moves by that count and the loop's i++ steps past it. For
                        // example, "ESC |bC" at i = 0 reports 3, so i lands on 'C' and reading
                        // resumes after it.
                        int[] iNextOffset = new int[1];
                        //CheckESCメソッドは印字開始位置を引数に取る。
                        m_objBufferData.Append(CheckESC(strTarget, i + 2, iNextOffset));
                        //CheckESCでチェックした分だけ次にチェックする箇所を進める。
                        i = i + iNextOffset[0];

                        if (m_iLogoType != 0)
                        {
                            // The logo text goes directly after the sequence, so the following
                            // iterations parse it like the rest of the input.
                            strTarget = InsertLogo(strTarget, i + 1, m_iLogoType);
                            //文字列数も更新する
                            intLength = strTarget.Length;
                        }
                        // A count of 1 means only '|' was consumed: an unrecognised sequence, a
                        // bad C size or an over-long R number. The characters after it are then
                        // read as ordinary text. A larger count marks the current setting as
                        // containing escape sequences.
                        if (iNextOffset[0] > 1)
                        {
                            //追加処理を行った場合は、ESCCommandIncludedプロパティをtrueにする
                            m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
                        }
                    }
                    else if (cTemp > 31)
                    {
                        // Only printable ASCII from '!' to '~' counts toward the character
                        // statistic, so spaces are not counted. Two-byte characters are counted
                        // separately below.
                        if (cTemp >= '!' && cTemp <= '~')
                        {
                            iCharPrinted++;
                        }
                        int iFontIndex = 0;                                    //フォント番号
                        // The local names are swapped relative to use: m_aiFontSize[0] multiplies
                        // the width and m_aiFontSize[1] multiplies the height.
                        int iCurrentFontHeight = m_aiFontSize[0];              //対象ステーションの横倍率
                        int iCurrentFontWidth = m_aiFontSize[1];               //対象ステーションの縦倍率
                        int iCurrentAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine(); //対象ステーションのベースラインの値
                        int iBaseLine = 0;
                        // iBaseLine stays 0 unless the device baseline is larger than the current
                        // character's above-baseline value. Further down, only whether it is
                        // non-zero matters, in the underline-padding branch.
                        if (m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) > iCurrentAboveBaseLine)
                        {
                            iBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) - iCurrentAboveBaseLine; //対象ステーションのベースラインの値
                            m_iHeightCursor = iBaseLine;
                        }
                        int iCurrentCharWidth = m_objCurrentPrinterSetting.GetCurrentCharWidth();   //対象ステーションの文字セルの幅
                        int iCurrentCharHeight = m_objCurrentPrinterSetting.GetCurrentCharHeight(); //対象ステーションの文字セルの高さ

                        // A two-byte character is left out of width, height and statistics when
                        // the device has no two-byte font number or the setting reports a zero
                        // metric for such characters. Otherwise its own metrics replace the
                        // single-byte ones.
                        if (IsTwoByteChar(cTemp))
                        {
                            //漢字対応か
                            if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
                            {
                                continue;
                            }
                            //漢字対応の場合
                            iCurrentAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine(); //漢字のベースライン
                            iCurrentCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();             //漢字の幅
                            iCurrentCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();           //漢字の高さ
                            if (iCurrentAboveBaseLine == 0 || iCurrentCharWidth == 0 || iCurrentCharHeight == 0)
                            {
                                continue;
                            }
                            iCharPrinted++;
                        }
                        //横倍率を足すと、page modeのMaxwidthを超える場合
                        if (m_iWidthCursor + iCurrentCharWidth * iCurrentFontHeight > m_iPageModeMaxWidth)
                        {
                            //確定文字列を送信文字列バッファにセットする。
                            iOffset = AppendActualStringData(strTarget, iOffset, i);
                            // Wrap check against the rotated line length: with a limit of 512, a
                            // cursor of 500 and a 12-dot cell, the character still fits. With a
                            // 13-dot cell, the run so far is copied, a line entry stored, and this
                            // character starts the new line.
                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                            m_iWidthCursor = 0;
                        }
                        //横座標の文字数を増やす（実際の印字文字数とは違う可能性がある。）
                        m_iWidthCharCursor++;
                        // At the start of each line after the first, the above-baseline value
                        // restarts from this character. Math.Max below then keeps the largest
                        // scaled value across the line.
                        if (m_iWidthCursor == 0 && m_iHeightCursor != 0)
                        {
                            m_iAboveBaseLineDots = iCurrentAboveBaseLine;
                        }
                        //横座標幅加算
                        m_iWidthCursor += iCurrentCharWidth * iCurrentFontHeight;

                        //縦倍率にあった文字の高さに変換する
                        iFontIndex = iCurrentCharHeight * iCurrentFontWidth;

                        //縦倍率にあったベースラインの値を計算する
                        m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iCurrentAboveBaseLine * iCurrentFontWidth);

                        //ここで取っておかないと行数継続対応したときにこの計算した値でなくデフォルトのフォントを取ってきてしまい
                        //たかさを正しく取れなくなる
                        m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iFontIndex);

                        //回転する時のために、文字位置を取得しておく
                        //スタート位置
                        if (iOffset == -1)
                        {
                            iOffset = i;
                        }

                        //文字の高さ＋アンダーラインのドットで、改行した時の改行量
                        int iLineFeedDots = iFontIndex;
                        //現在のラインスペースとの差
                        int iUnderLineCheckDots = 0;

                        // An underline adds thickness plus one to the feed; for example, thickness
                        // 2 makes a 24-dot cell need 27 dots.
                        if (m_iUnderLineThickness > 0)
                        {
                            //下線の計算値がMAXのものを見る
                            m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
                            //下線の幅を印字されるフォントの高さ幅に加算
                            iLineFeedDots += m_iUnderLineDots;
                        }

                        //印字高さ＋下線
                        if (iLineFeedDots < iFeedValue)
                        {
                            //lineSpacing よりも Height(+下)が小さいときは、Height=lineSpacing
                            iUnderLineCheckDots = iFeedValue - iLineFeedDots; //余り計算
                            // A cell shorter than the line spacing is padded up to it, and the
                            // padding is remembered. For example, 27 against a spacing of 30 gives
                            // a feed of 30 with 3 dots of padding.
                            iLineFeedDots = iFeedValue;
                        }

                        //フィードバリューよりも、その文字の印字時の高さが大きいとき
                        if (m_iFeedValue < iLineFeedDots)
                        {
                            //余計に加算している部分を計算する
                            bool isUnderlineUseLineFeed = false;
                            // The height grows only when this character needs more feed than any
                            // earlier one on the line, and only by the difference. For example,
                            // going from 30 to 48 adds 18, so the height tracks the tallest
                            // character per line.
                            int iOverLineFeedDots = 0;
                            // If the growth would pass the page depth and padding exists, the
                            // padding is dropped when that makes it fit. If there is no padding,
                            // or it still overflows, PrinterCommandException is thrown and the
                            // whole append is undone.
                            if (m_iHeightCursor + iLineFeedDots > m_iPageModeMaxHeight)
                            {
                                //今の高さ＋改行量が超える場合のフィード数計算
                                if (iUnderLineCheckDots != 0)
                                {
                                    iOverLineFeedDots = iLineFeedDots;
                                    isUnderlineUseLineFeed = true;
                                    if (m_iHeightCursor + (iLineFeedDots - iUnderLineCheckDots - m_iFeedValue) <= m_iPageModeMaxHeight)
                                    {
                                        iLineFeedDots = iLineFeedDots - iUnderLineCheckDots;
                                    }
                                }
                                if (m_iHeightCursor + (iLineFeedDots - m_iFeedValue) > m_iPageModeMaxHeight)
                                {
                                    throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                                }
                            }
                            if (!isUnderlineUseLineFeed)
                            {
                                //今の高さに加算
                                m_iHeightCursor += iLineFeedDots - m_iFeedValue;
                                m_iFeedValue = iLineFeedDots;
                            }
                            else
                            {
                                // In the padding case the line's feed keeps the full padded
                                // amount. The height grows by the reduced difference, or by the
                                // current above-baseline value when iBaseLine is non-zero.
                                if (iBaseLine != 0)
                                {
                                    m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                                }
                                else
                                {
                                    //今の高さに加算
                                    m_iHeightCursor += iLineFeedDots - m_iFeedValue;
                                }
                                m_iFeedValue = iOverLineFeedDots;
                            }
                        }
                    }
                    else
                    {
                        //確定文字列を送信文字列バッファにセットする。
                        iOffset = AppendActualStringData(strTarget, iOffset, i);
                        //制御文字、エスケープを含まない文字列
                        m_objBufferData.Append(cTemp);
                    }
                }
                //最後に残り文字列を加工
                //確定文字列を送信文字列バッファにセットする。
                iOffset = AppendActualStringData(strTarget, iOffset, intLength);
                //文字属性をNormalに戻すコマンド
                m_objBufferData.Append(CreateNormalCommand());
                //文字属性をリセットする
                ResetCharacterAttributes();

                // After the loop, the remaining run and a return-to-normal command are added and
                // the attributes cleared, so every call ends in default attributes. A non-empty
                // buffer becomes a lone list entry with no line entry, which GetRotateData writes
                // out with the following line or at the end.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    m_listRotateData.Add(m_objBufferData);                              //回転データをメンバ変数のコレクションに格納
                    m_objBufferData = new ByteArray();                                  //印刷コマンド格納管理クラスのインスタンスを初期化
                    m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
                    //統計情報
                    m_objPrintStruct.SetCharPrintedCount(iCharPrinted);
                    m_objPrintStruct.SetLineFeedCount(iLinePrinted);
                    // The statistics receive the characters and breaks counted in this call, plus
                    // one printed line per call however many lines the text held.
                    m_objPrintStruct.SetLinePrintedCount(1);
                }
            }
            catch (PrinterCommandException e)
            {
                // Restores the list, buffer and cursors and zeroes the statistics counts. Other
                // exception types skip this and propagate after the finally block.
                UndoRotateData();
                throw e;
            }
            finally
            {
                FlushSavedRotateData();
            }
        }

        /// <summary>
        /// バーコードコマンドを回転データとして保存します。
        /// </summary>
        public virtual void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {

            //InvalidParameterの場合、throw
            if (objBarcodeStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBarcodeStruct");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
            }
            //90°回転モードでない場合、処理終了
            if (IsRotate90() == false)
            {
                throw new PrinterCommandException(-1, "AppendBarcode not in Rotate 90 mode");
            }

            SetPrintSetting(objPrinterSetting);

            int iStation = m_objCurrentPrinterSetting.GetStation();

            // The properties are cloned here, whereas AppendPrintData keeps a reference to the
            // caller's object.
            m_objPrinterCommonProperties = (PrinterCommonProperties)objPrinterCommonProperties.Clone();
            m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);

            int iBarCodeWidth = objBarcodeStruct.GetWidth();                    //バーコードの幅
            // The width is checked against the rotated line length, and the height against the
            // depth still left in the page.
            if (iBarCodeWidth > m_iPageModeMaxWidth)
            {
                //ページモードの幅よりバーコードが大きい場合、処理終了
                throw new PrinterCommandException(106, 1004, "The bar code width is sticking out from the valid print area.");

            }
            int iBarCodeHeight = objBarcodeStruct.GetHeight();                  //バーコードの高さ

            if (m_iHeightCursor + iBarCodeHeight > m_iPageModeMaxHeight)
            {
                //バーコードを印字しようとすると、ページモードの高さを超える場合、処理終了
                throw new PrinterCommandException(106, 1004, "The bar code height is sticking out from the valid print area.");
            }

            // A barcode always starts on a fresh line; pending content is stored as its own line
            // first.
            if (m_iWidthCursor != 0)
            {
                //横座標が０でない場合、回転用に横位置をリセットする。
                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
            }

            m_iBarCodeRightMarginDots = objBarcodeStruct.GetRightMargin();
            m_iBarCodeLeftMarginDots = objBarcodeStruct.GetLeftMargin();

            m_iWidthCursor = iBarCodeWidth;
            // The right quiet zone is folded into the line when it fits. For example, a 400-dot
            // barcode with a 50-dot zone on a 512-dot line gives width 450 and zone 0; otherwise
            // the zone stays for GetRotateData to feed. Each barcode overwrites both margins.
            if (m_iWidthCursor + m_iBarCodeRightMarginDots <= m_iPageModeMaxWidth)
            {
                m_iWidthCursor += m_iBarCodeRightMarginDots;
                m_iBarCodeRightMarginDots = 0;
            }

            //バッファにバーコードコマンド格納
            m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
            m_objBufferData.Append(objBarcodeStruct.GetCommand());

            //ベースライン設定を取得
            m_iAboveBaseLineDots = objBarcodeStruct.GetAboveLine();
            //改行量作成
            CRLF(m_iAboveBaseLineDots);
            // The first CRLF stores the barcode bytes with the above-line feed and resets the
            // width. The second therefore stores an empty, zero-width entry carrying the
            // below-line dots, which GetRotateData adds to the next line's feed.
            CRLF(objBarcodeStruct.GetBelowLine());
            //現在の位置を加算
            m_iHeightCursor += iBarCodeHeight;

            //統計情報
            m_objPrintStruct.SetCharPrintedCount(iBarCodeHeight, objBarcodeStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objCurrentPrinterSetting.GetLineSpacing());
            // The statistics receive the barcode's height and width together with the station's
            // default cell size and the line spacing, and one barcode is counted.
            m_objPrintStruct.SetBarCodePrintedCount(1);
        }

        /// <summary>
        /// イメージ印刷ストラクチャから回転データを作成します。
        /// </summary>
        public virtual void AppendBitmapData(SidewayPrintImageStruct objSidewayPrintImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {
            //InvalidParameterの場合、throw
            if (objSidewayPrintImageStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSidewayPrintImageStruct");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
            }
            //90°回転モードでない場合、処理終了
            if (IsRotate90() == false)
            {
                throw new PrinterCommandException(-1, "AppendBitmap not in Rotate 90 mode");
            }

            SetPrintSetting(objPrinterSetting);

            int iStation = m_objCurrentPrinterSetting.GetStation();

            m_objPrinterCommonProperties = (PrinterCommonProperties)objPrinterCommonProperties.Clone();
            m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);//横軸
            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);//縦軸

            int iPrintingCommand = objSidewayPrintImageStruct.GetCommandType();      //印字用保存ビットマップデータのコマンド種別
            int iHeight = objSidewayPrintImageStruct.GetDotHeight();                 //印字ドット行数の取得
            int iWidth = objSidewayPrintImageStruct.GetDotWidth();                   //印字ドット桁数の取得


            if (iWidth > m_iPageModeMaxWidth)
            {
                //ビットマップデータ幅が横軸を超える場合
                throw new PrinterCommandException(106, 1004, "The bitmap width is sticking out from the valid print area.");

            }
            if (m_iHeightCursor + iHeight > m_iPageModeMaxHeight)
            {
                //ビットマップデータ：高さが最大高さを超える場合
                throw new PrinterCommandException(106, 1004, "The bitmap height is sticking out from the valid print area.");
            }

            if (m_iWidthCursor != 0)
            {
                //横座標が０でない場合、回転用に横位置をリセットする。
                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
            }
            // The line width is the image's dot width, so CRLF records it for the page-mode size.
            m_iWidthCursor = iWidth; //ビットマップ印字では横に何ドット印字されるか。
            m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

            // A command type not listed below adds no bytes and no line entry, yet the height
            // still grows by the image height and the width is zeroed afterwards.
            switch (iPrintingCommand)
            {
                // For this type the bytes are added only when longer than 3. The above-baseline
                // value is the device baseline and the line feed comes from the image struct.
                case 1:
                    byte[] abytePrintCommand = objSidewayPrintImageStruct.GetPrintingCommand();

                    if (abytePrintCommand.Length > 3)
                    {
                        m_objBufferData.Append(abytePrintCommand);    //印刷コマンド格納領域
                    }
                    //イメージは回転してもベースライン以下のアジャストは意味がない(全ドットを上げるから)つまりベースラインの値そのまま設定
                    m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
                    CRLF(objSidewayPrintImageStruct.GetLineFeedDots());
                    break;
                //ページモード利用コマンドのみ格納される形態
                case 2:
                // For these types the image height serves as both the above-baseline value and the
                // line feed.
                case 257:
                case 289:
                case 290:
                case 801:
                case 802:
                    m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());    //印刷コマンド格納領域
                    m_iAboveBaseLineDots = iHeight;
                    CRLF(m_iAboveBaseLineDots);
                    break;
                // For these types the above-baseline value is the larger of the struct's line feed
                // and the device baseline. The stored feed is the device baseline.
                case 17:
                case 33:
                case 34:
                    m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());    //印刷コマンド格納領域
                    int iLen = objSidewayPrintImageStruct.GetLineFeedDots();
                    int iLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
                    if (iLen > iLine)
                    {
                        m_iAboveBaseLineDots = iLen;
                    }
                    else
                    {
                        m_iAboveBaseLineDots = iLine;
                    }
                    CRLF(iLine);
                    break;

            }

            //ビットマップの高さ + 現在の高さ
            m_iHeightCursor += iHeight;

            //ビットマップの後は幅ゼロ。
            m_iWidthCursor = 0;
        }

        /// <summary>
        /// 回転用変数をフラッシュします。
        /// </summary>
        public virtual void FlushRotateData()
        {
            // Clears the queued block, cursors, margins, statistics and snapshot. The page-mode
            // width, per-line values such as m_iFeedValue, the attributes and the current setting
            // are left as they are.
            m_iWidthCursor = 0;
            m_iWidthCharCursor = 0;
            m_iHeightCursor = 0;

            m_objBufferData = null;
            m_objBufferData = new ByteArray();

            m_listRotateData.Clear();
            m_listRotateData = new ArrayList();

            //統計用
            m_objPrintStruct = null;

            m_iBarCodeLeftMarginDots = 0;
            m_iBarCodeRightMarginDots = 0;

            FlushSavedRotateData();
        }

        /// <summary>
        /// 回転用Saveの変数をフラッシュします。
        /// </summary>
        protected virtual void FlushSavedRotateData()
        {
            // After this, UndoRotateData would restore an empty list, an empty buffer and zero
            // cursors.
            m_ListCopyRotateData.Clear();
            m_ListCopyRotateData = null;
            m_ListCopyRotateData = new ArrayList();

            m_objCopyBufferData = null;
            m_objCopyBufferData = new ByteArray(0);

            m_iCopyFeedValue = 0;
            m_iCopyPageModeHeight = 0;
            m_iCopyPageModeWidth = 0;
            m_iCopyWidthCursor = 0;
            m_iCopyCursorPosition = 0;
            m_iCopyHeightCursor = 0;
            m_iCopyAboveBaseLineDots = 0;
            m_iCopyMaxCharHeightDots = 0;
            m_iCopyUnderLineDots = 0;
        }

        /// <summary>
        /// 印字用プリンタ設定を取得します。
        /// </summary>
        public virtual BasePrinterSetting GetPrintSetting()
        {
            return m_objCurrentPrinterSetting;
        }

        /// <summary>
        /// 印刷ストラクチャに引数のデータを足しこむ
        /// </summary>
        public virtual void IncrementPrintData(StatisticsPrintStruct objPrintStruct)
        {
            if (objPrintStruct == null)
            {
                return;
            }
            //初回１回目
            if (m_objPrintStruct == null)
            {
                // The first struct given is cloned and kept. Later calls pass each of its six
                // counts to the matching setter on the held struct.
                m_objPrintStruct = (StatisticsPrintStruct)objPrintStruct.Clone();
                return;
            }
            m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
            m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
            m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
            m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
            m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
            m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
        }



        /// <summary>
        /// 行加工処理を行います。
        /// </summary>
        protected virtual void CRLF(int iLineFeedDots)
        {
            //印刷ドット行数を格納
            int iUnderLineAdjustDots = 0;            //アンダーライン引き調整（下）ピクセル数を設定
            // The underline allowance is extended only by what the line spacing does not already
            // cover. With spacing 30 and allowance 3, a tallest cell of 24 leaves 6 spare and adds
            // 0, a cell of 28 leaves 2 and adds 1, and a cell of 30 or more adds all 3.
            if (m_iUnderLineDots != 0)
            {
                //ラインスペース(行間）と現在の印字文字列中の文字の高さMAXとの差
                int iAdjustDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
                if (iAdjustDots <= 0)
                {
                    iUnderLineAdjustDots = m_iUnderLineDots;
                }
                else if (iAdjustDots < m_iUnderLineDots)
                {
                    iUnderLineAdjustDots = m_iUnderLineDots - iAdjustDots;
                }
                else
                {
                    iUnderLineAdjustDots = 0;
                }
            }

            //回転に使う1行分の改行量情報をインスタンス化
            RotateLineFeedInfo stcRotateLineFeedInfo = new RotateLineFeedInfo();

            //改行ドット数
            stcRotateLineFeedInfo.SetLineFeedDots(iLineFeedDots);
            //現在の印字文字列中の文字の高さ MAX を保持
            stcRotateLineFeedInfo.SetMaxCharHeightDots(m_iMaxCharHeightDots);
            //下線の改行量追加値を保持
            stcRotateLineFeedInfo.SetAddedBelowBaseLineDots(iUnderLineAdjustDots);
            //現在の印字文字列中の文字の横軸座標 （１行分の横幅）
            stcRotateLineFeedInfo.SetWidthCursor(m_iWidthCursor);
            //印字文字のベースラインを保持
            stcRotateLineFeedInfo.SetAboveBaseLineDots(m_iAboveBaseLineDots);


            //回転印字の 90°方向の幅の最大も持たせる
            if (m_iWidthCursor > m_iPageModeWidth)
            {
                // The widest line seen becomes the page-mode width that GetRotateData sends.
                m_iPageModeWidth = m_iWidthCursor;
            }

            //回転データ格納領域にデータを格納
            m_listRotateData.Add(m_objBufferData);
            // The buffer goes in before its line entry, so GetRotateData sees each line's bytes
            // before the entry that places them.
            m_listRotateData.Add(stcRotateLineFeedInfo);

            //印刷コマンド格納領域を初期化
            m_objBufferData = new ByteArray();
            m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

            //横幅は０。
            m_iWidthCursor = 0;
            m_iMaxCharHeightDots = 0;
            m_iUnderLineDots = 0;
            // The next line starts from the current character's above-baseline value and a zero
            // feed, so its first character sets the feed.
            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
            m_iFeedValue = 0;
        }

        /// <summary>
        /// 文字列にロゴコマンド（制御文字）を挿入します
        /// </summary>
        protected virtual String AppendLogo(String strData)
        {
            String strInTopLogo = "\u001B|tL";     // 上ロゴ
            String strInBottomLogo = "\u001B|bL";  // 下ロゴ

            StringBuilder strText = new StringBuilder(strData);

            //obtain top logo
            int iParam = 0;

            // Each pass replaces the first remaining marker with the logo text from the command
            // creator, then scans the whole buffer again, until no marker is left.
            while ((iParam = strText.ToString().IndexOf(strInTopLogo)) != -1)
            {
                strText.Replace(strText.ToString(iParam, iParam + strInTopLogo.Length - iParam), m_objCommandCreator.GetLogo(1), iParam, iParam + strInTopLogo.Length - iParam);
            }
            iParam = 0;
            //obtain bottom logo
            while ((iParam = strText.ToString().IndexOf(strInBottomLogo)) != -1)
            {

                strText.Replace(strText.ToString(iParam, iParam + strInBottomLogo.Length - iParam), m_objCommandCreator.GetLogo(2), iParam, iParam + strInBottomLogo.Length - iParam);
            }
            return strText.ToString();
        }

        /// <summary>
        /// ロゴコマンド（制御文字）を挿入します
        /// </summary>
        protected virtual String InsertLogo(String strSource, int iOffset, int iLogoType)
        {
            string strInsertSource = strSource;
            // Only types 1 and 2 insert logo text; any other value returns the source unchanged.
            switch (iLogoType)
            {
                    //Top Logo
                case 1:
                    {
                        strInsertSource = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
                    }
                    break;
                    //Bottom Logo
                case 2:
                    {
                        strInsertSource = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
                    }
                    break;
            }
            return strInsertSource;
        }

        /// <summary>
        /// 文字列に文字列を挿入します
        /// </summary>
        protected virtual String InsertString(String strSource, int iOffset, String strValue)
        {
            char[] achFirst = strSource.ToCharArray();
            char[] achSecond = strValue.ToCharArray();

            char[] achLump = new Char[achFirst.Length + achSecond.Length];

            // Splices the value in at iOffset; for example, "ABCD" with 2 and "xy" gives "ABxyCD".
            // iOffset must lie between 0 and the source length, or Array.Copy throws.
            Array.Copy(achFirst, 0, achLump, 0, iOffset);
            Array.Copy(achSecond, 0, achLump, iOffset, achSecond.Length);
            Array.Copy(achFirst, iOffset, achLump, iOffset + achSecond.Length, achFirst.Length - iOffset);
            return new string(achLump);
        }
        /// <summary>
        /// 漢字判定を行います。
        /// true : 漢字　|　false : 漢字以外
        /// </summary>       
        protected virtual bool IsTwoByteChar(char cInput)
        {
            bool bRet = false;

            //文字セットを取得
            int iCodePageIndex = ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet());

            // Only code page indexes 6, 7 and 8 (exactly two bytes) and 14 (two or more bytes) can
            // yield true. Any other index, or an encoding that cannot be loaded or used, gives
            // false.
            switch (iCodePageIndex)
            {
                case 6:
                case 7:
                case 8:
                    {
                        try
                        {
                            Char[] c = { cInput };

                            if (Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex)).GetEncoder().GetByteCount(c, 0, c.Length, false) == 2)
                            {
                                bRet = true;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    break;

                //2-byte以上
                case 14:
                    {
                        try
                        {
                            Char[] c = { cInput };
                            if (Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex)).GetEncoder().GetByteCount(c, 0, c.Length, false) >= 2)
                            {
                                bRet = true;
                            }
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// 文字属性を初期化します。
        /// </summary>
        protected virtual void ResetCharacterAttributes()
        {
            // Clears state only and writes no command. Callers first add CreateNormalCommand,
            // which reads these fields to know what to cancel.
            m_bBold = false;
            m_iUnderLineThickness = 0;
            m_bItalic = false;
            m_iColor = 1;
            m_bReverseVideo = false;
            m_aiFontSize[0] = 1;
            m_aiFontSize[1] = 1;
            m_iAlignment = -1;
        }

        /// <summary>
        /// プリンター制御コマンドを作成します。
        /// </summary>
        protected virtual void SetPrintSetting(BasePrinterSetting objPrinterSetting)
        {
            long lSetSwitch = 0;

            // The first call compares against the start setting and also forces the properties
            // that the new setting reports as independent. Later calls compare against the current
            // setting. The result is a bit mask of properties needing commands.
            if (m_objCurrentPrinterSetting == null)
            {
                //カレント保持設定にまだ何も設定されていない場合
                lSetSwitch = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);
                //この値となるプロパティが設定されていた場合、以降のPrint命令で制御コードを追加
                lSetSwitch |= objPrinterSetting.GetIndependentProperties();
                //プリンタ設定をカレントにセットする。
                m_objCurrentPrinterSetting = objPrinterSetting;

            }
            else
            {
                //カレント保持設定とセットされてきたプリンタ設定データを比較
                lSetSwitch = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);

                //ESCシーケンス利用検知フラグの確保
                int iIncludeEscSequence = m_objCurrentPrinterSetting.GetIncludeEscSequence();
                //転送イメージサイズ加算情報の確保
                int iTransmitImageSize = m_objCurrentPrinterSetting.GetTransmitImageSize();

                //上記２点を新しいプリンタ設定に移行
                objPrinterSetting.IncrementTransmitImageSize(iTransmitImageSize);

                //プリンタ設定をカレントにセットする。
                m_objCurrentPrinterSetting = objPrinterSetting;
                // The new setting inherits the transmit image size and the escape-sequence flag
                // from the setting it replaces, so both survive setting changes within a block.
                m_objCurrentPrinterSetting.SetIncludeEscSequence(iIncludeEscSequence);  //ESCシーケンス利用のフラグ
            }

            // A non-zero mask makes the command creator write the change commands into the pending
            // buffer, ahead of whatever follows.
            if (lSetSwitch != 0)
            {
                //格納して、PrintData文字コードからのコマンドと組み合わせる
                m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(lSetSwitch, objPrinterSetting));
            }
        }

        /// <summary>
        /// Slip emphasis processing is set.
        /// </summary>
        public virtual void SetSlipEmphasis(int iSlipEmphasis)
        {
            if (iSlipEmphasis == 1)
            {
                m_bSlipEmphasis = true;
            }
            else
            {
                m_bSlipEmphasis = false;
            }
        }

        /// <summary>
        /// Yields the slip emphasis processing state.
        /// </summary>
        protected virtual bool GetSlipEmphasis()
        {
            return m_bSlipEmphasis;
        }

        /// <summary>
        /// 確定文字列を送信文字列バッファに格納
        /// </summary>
        /// <param name="strData">送信文字列</param>
        /// <param name="iOffset">印字位置</param>
        /// <param name="iEnd">印字終了位置</param>
        /// <returns>印字開始位置（-1：印字し終え）</returns>
        protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd)
        {
            //印字開始位置がセットされている場合、印字し終えたバッファを印刷用コマンドバッファに加算する。
            if (iOffset != -1)
            {
                // Copies strData from iOffset up to, but not including, iEnd; for example, "AB\nC"
                // with 0 and 2 gives "AB". A range out of bounds is dropped silently. The result
                // is always -1, which clears the caller's run start.
                try
                {
                    m_objBufferData.Append(strData.Substring(iOffset, iEnd - iOffset));
                }
                catch (Exception)
                {
                    //範囲外になった場合はここで無視
                }
            }
            return -1;
        }
        protected virtual void SaveRotateData()
        {
            m_ListCopyRotateData.Clear();
            m_ListCopyRotateData = null;
            // ArrayList.Clone copies the list shallowly, so the stored ByteArrays are shared. The
            // pending buffer is copied by its bytes because it keeps growing after the snapshot.
            m_ListCopyRotateData = (ArrayList)m_listRotateData.Clone();
            m_objCopyBufferData = new ByteArray(m_objBufferData.GetBytes());
            m_objCopyBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
            m_iCopyFeedValue = m_iFeedValue;
            m_iCopyPageModeHeight = m_iPageModeMaxHeight;
            m_iCopyPageModeWidth = m_iPageModeWidth;
            m_iCopyWidthCursor = m_iWidthCursor;
            m_iCopyCursorPosition = m_iWidthCharCursor;
            m_iCopyHeightCursor = m_iHeightCursor;
            m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;
            m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;
            m_iCopyUnderLineDots = m_iUnderLineDots;
        }

        /// <summary>
        /// 印字データを戻します。
        /// </summary>
        public virtual void UndoRotateData()
        {
            // Brings back the state from the last SaveRotateData and zeroes the statistics counts,
            // including any not yet collected. It then discards the snapshot, so a second call
            // would restore an empty state.
            m_listRotateData.Clear();
            m_listRotateData = null;
            m_listRotateData = (ArrayList)m_ListCopyRotateData.Clone();

            m_objBufferData = new ByteArray(m_objCopyBufferData.GetBytes());
            m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());

            //統計用のデータをResetする
            m_objPrintStruct.ResetCountData();

            m_iFeedValue = m_iCopyFeedValue;
            m_iPageModeMaxHeight = m_iCopyPageModeHeight;
            m_iPageModeWidth = m_iCopyPageModeWidth;
            m_iWidthCursor = m_iCopyWidthCursor;
            m_iWidthCharCursor = m_iCopyCursorPosition;
            m_iHeightCursor = m_iCopyHeightCursor;
            m_iUnderLineDots = m_iCopyUnderLineDots;
            m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
            m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;
            FlushSavedRotateData();
        }

        /// <summary>
        /// ESCコマンド解析を行います。
        /// </summary>
        protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset)
        {
            int iNumLen = 0;                    //数値パラメータの桁数（Rコマンド解析用）
            // Cleared on every call so that a logo type from an earlier sequence never carries
            // into this one.
            m_iLogoType = 0;

            //InvalidParameterの場合、throw
            if (strData == null || aiNextOffset == null)
            {
                // On these early returns aiNextOffset is not written, so AppendPrintData keeps it
                // at 0 and reads the '|' next as text.
                return new byte[0];
            }
            if (iOffset > strData.Length - 1)
            {
                return new byte[0];
            }

            ByteArray objTempBuffer = new ByteArray();

            int iNum = 0;
            bool bNumFlag = false;
            // iParseIndex counts the characters used after ESC: 1 for '|', then digits, command
            // letters and any payload; it becomes the caller's skip count. bESCCommand stays
            // false, so the Create methods called here take their quiet path on bad input.
            int iParseIndex = 1;                //自ESCチェック対象コマンド位置({又は|）
            bool bParseNum = true;              //TRUEの場合数値パラメータ付きコマンドの解析へ
            bool bESCCommand = false;


            // The first chain handles sequences with no number. Because it is an else-if chain
            // with the digit branch, a leading number sends parsing only to the second chain.
            try
            {
                //数値パラメータの取得
                if (Char.IsDigit(strData[iOffset]) == true)
                {
                    // The number is read digit by digit. A value above the int range clears
                    // bParseNum so no numeric command runs, and reading stops once another digit
                    // could overflow a long. For example, "ESC |3lF" gives iNum 3 and a count of 1
                    // + 1 digit + 2 letters = 4.
                    int iIndex = iOffset;
                    long lSubNum = 0;

                    try
                    {
                        while (Char.IsDigit(strData[iIndex]) == true)
                        {
                            iNumLen++;
                            //数値の取得
                            lSubNum = (lSubNum * 10) + (int)(Char.GetNumericValue(strData[iIndex]));

                            //最大値越えのチェック（Integer.MAX_VALUE）
                            if (lSubNum > 2147483647)
                            {
                                bParseNum = false;
                                //これ以上桁を足すとLongの最大値を超える値だったら無条件で抜ける
                                if (lSubNum >= 922337203685477580L)
                                {
                                    break;
                                }
                                iIndex++;
                                continue;
                            }
                            //取っている値がオーバーフローしていなかったら
                            iNum = (int)lSubNum;
                            iIndex++;


                        }

                    }
                    catch (System.Exception)
                    {
                        // Digits running to the end of the string make indexing throw, as with
                        // "ESC |12" at the end. The sequence is then reported as 1 character and
                        // the digits are read as text.
                        aiNextOffset[0] = 1;
                        return objTempBuffer.GetBytes();
                    }
                    iParseIndex = iParseIndex + iIndex - iOffset;

                    iOffset = iIndex;
                    bNumFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("tL"))
                {
                    //上ロゴ
                    iParseIndex = iParseIndex + 2;
                    bParseNum = false;
                    m_iLogoType = 1;
                }
                else if (strData.Substring(iOffset).StartsWith("bL"))
                {
                    //下ロゴ
                    iParseIndex = iParseIndex + 2;
                    bParseNum = false;
                    m_iLogoType = 2;
                }
                else if (strData.Substring(iOffset).StartsWith("sL"))
                {
                    // "sL" is consumed with no output.
                    iParseIndex = iParseIndex + 2;
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("bC"))
                {
                    //太字指定
                    iParseIndex = iParseIndex + 2;
                    //byte配列を追加する
                    objTempBuffer.Append(CreateBoldCommand(true, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("iC"))
                {
                    //イタリック指定
                    iParseIndex = iParseIndex + 2;
                    //byte配列を追加する
                    objTempBuffer.Append(CreateItalicCommand(true, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("rvC"))
                {
                    //反転印字指定
                    iParseIndex = iParseIndex + 3;
                    //byte配列を追加する
                    objTempBuffer.Append(CreateReverseVideoCommand(true, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("tbC"))
                {
                    //下付き文字指定
                    iParseIndex = iParseIndex + 3;

                    objTempBuffer.Append(CreateSubScriptCommand(true, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("tpC"))
                {
                    //上付き文字指定
                    iParseIndex = iParseIndex + 3;
                    objTempBuffer.Append(CreateSuperScriptCommand(true, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("cA"))
                {
                    //中央揃え
                    iParseIndex = iParseIndex + 2;
                    // "cA", "rA" and "lA" are consumed without adding bytes and without changing
                    // m_iAlignment.
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("rA"))
                {
                    //右寄せ
                    iParseIndex = iParseIndex + 2;
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("N"))
                {
                    //標準
                    iParseIndex = iParseIndex + 1;
                    //Normalに戻す文字列追加メソッド
                    objTempBuffer.Append(CreateNormalCommand());
                    //文字属性をリセットする
                    ResetCharacterAttributes();
                    // N writes the return-to-normal command before clearing the attributes,
                    // because that command reads them to pick its cancels.
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith("lA"))
                {
                    //左揃え
                    iParseIndex = iParseIndex + 2;
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
                {
                    //太字解除
                    iParseIndex = iParseIndex + ESC_BOLD_CANCEL.Length;
                    objTempBuffer.Append(CreateBoldCommand(false, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
                {
                    //イタリック解除
                    iParseIndex = iParseIndex + ESC_ITALIC_CANCEL.Length;
                    objTempBuffer.Append(CreateItalicCommand(false, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
                {
                    //反転印字解除
                    iParseIndex = iParseIndex + ESC_REVERSE_VIDEO_CANCEL.Length;
                    objTempBuffer.Append(CreateReverseVideoCommand(false, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
                {
                    //下付き文字解除
                    iParseIndex = iParseIndex + ESC_SUBSCRIPT_CANCEL.Length;
                    objTempBuffer.Append(CreateSubScriptCommand(false, bESCCommand));
                    bParseNum = false;
                }
                else if (strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
                {
                    //上付き文字解除
                    iParseIndex = iParseIndex + ESC_SUPERSCRIPT_CANCEL.Length;
                    objTempBuffer.Append(CreateSuperScriptCommand(false, bESCCommand));
                    bParseNum = false;
                }
                // Reached when no first-chain command matched and no oversized number was read;
                // the parsed number, if any, is in iNum.
                if (bParseNum)
                {
                    if (strData.Substring(iOffset).StartsWith("P"))
                    {
                        // P, fP and sP are consumed with no output.
                        iParseIndex = iParseIndex + 1;
                    }
                    else if (strData.Substring(iOffset).StartsWith("fP"))
                    {
                        iParseIndex = iParseIndex + 2;
                    }
                    else if (strData.Substring(iOffset).StartsWith("sP"))
                    {
                        iParseIndex = iParseIndex + 2;
                    }
                    else if (strData.Substring(iOffset).StartsWith("B"))
                    {
                        //ビットマップ印字
                        iParseIndex = iParseIndex + 1;

                        // The bitmap goes straight onto the rotate list through AppendBitmapData,
                        // so nothing is returned for the caller's buffer.
                        CreateBitmapCommand(iNum, bESCCommand);  //90°変換
                    }
                    else if (strData.Substring(iOffset).StartsWith("lF"))
                    {
                        iParseIndex = iParseIndex + 2;

                        //line feed
                        objTempBuffer.Append(CreateFeedLinesCommand(bNumFlag, iNum, bESCCommand));
                        // The fed line count also goes to the statistics.
                        m_objPrintStruct.SetLineFeedCount(iNum);
                    }
                    else if (strData.Substring(iOffset).StartsWith("uF"))
                    {
                        iParseIndex = iParseIndex + 2;

                        //unit feed
                        objTempBuffer.Append(CreateFeedUnitsCommand(bNumFlag, iNum, bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("rF"))
                    {
                        //「rF」は対応しないので読み飛ばす
                        iParseIndex = iParseIndex + 2;
                    }
                    else if (strData.Substring(iOffset).StartsWith("E"))
                    {
                        //任意コマンド送信
                        if (bNumFlag == false)
                        {
                            // E copies the next iNum characters as raw bytes: 1 when no number is
                            // given, at most 999, and cut to what remains. "ESC |3EABC" reads
                            // "ABC" and reports 6; "ESC |5EAB" at the end of the string shrinks
                            // iNum to 2.
                            iNum = 1;
                        }
                        else if (iNum > 999)
                        {
                            iNum = 999;
                        }
                        //残りのデータ長よりも大きい場合は残りのデータ長にする
                        if (strData.Length <= iOffset + iNum)
                        {
                            iNum = strData.Length - 1 - iOffset;
                        }

                        iParseIndex = iParseIndex + iNum + 1;
                        if (iNum > 0)
                        {
                            int iOffsetStrData = iOffset + 1;
                            byte[] abyteData = null;

                            //文字コードを取得
                            int iCodePage = m_objPrinterCommonProperties.GetCharacterSet();

                            //パースされた数字で指定された文字列をchar配列として取得
                            char[] achData = strData.ToCharArray(iOffsetStrData, iNum);

                            try
                            {

                                // The characters are encoded with the character set from the
                                // common properties. If that code page fails, Encoding.Default is
                                // used instead.
                                Encoder encoder = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iCodePage))).GetEncoder();
                                abyteData = new byte[encoder.GetByteCount(achData, 0, achData.Length, false)];
                                encoder.GetBytes(achData, 0, achData.Length, abyteData, 0, false);
                            }
                            catch (System.Exception)
                            {
                                //指定した文字コードで上手く行かなかったらデフォルトエンコードを使ってみる。
                                Encoder encoder = Encoding.Default.GetEncoder();
                                abyteData = new byte[encoder.GetByteCount(achData, 0, achData.Length, false)];
                                encoder.GetBytes(achData, 0, achData.Length, abyteData, 0, false);
                            }

                            objTempBuffer.Append(abyteData);

                            //追加処理を行った場合は、ESCCommandIncludedプロパティをtrueにする
                            m_bESCCommandIncluded = true;
                        }
                    }
                    else if (strData.Substring(iOffset).StartsWith("fT"))
                    {
                        if (bNumFlag == false)
                        {
                            // fT without a number selects typeface 0.
                            iNum = 0;
                        }
                        iParseIndex = iParseIndex + 2;
                        byte[] abyte = CreateFontTypefaceCommand(iNum, bESCCommand);
                        objTempBuffer.Append(abyte);
                    }
                    else if (strData.Substring(iOffset).StartsWith("uC"))
                    {
                        iParseIndex = iParseIndex + 2;
                        objTempBuffer.Append(CreateUnderlineCommand(bNumFlag, iNum, bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("rC"))
                    {
                        iParseIndex = iParseIndex + 2;
                        //色コマンド
                        objTempBuffer.Append(CreateColorCommand(bNumFlag, iNum, bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("sC"))
                    {
                        iParseIndex = iParseIndex + 2;
                        //ハッチングコマンド
                        objTempBuffer.Append(CreateShadingCommand(bNumFlag, iNum, bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("C"))
                    {
                        iParseIndex = iParseIndex + 1;
                        //サイズ指定

                        int iMultipleHeight = 1;
                        int iMultipleWidth = 1;
                        // The C number picks doubling. CreateFontSizeCommand takes height then
                        // width, so 2 passes (1, 2) and stores 2 in m_aiFontSize[0], the width
                        // multiplier; 3 passes (2, 1), and 4 doubles both. Other numbers report 1
                        // character and return nothing.
                        switch (iNum)
                        {
                            case 1:
                                break;
                            case 2:
                                iMultipleHeight = 2;
                                break;
                            case 3:
                                iMultipleWidth = 2;
                                break;
                            case 4:
                                iMultipleHeight = 2;
                                iMultipleWidth = 2;
                                break;
                            default:
                                aiNextOffset[0] = 1;
                                return objTempBuffer.GetBytes();
                        }
                        //FONTサイズを作成
                        byte[] abyteFontSize = new byte[0];
                        abyteFontSize = CreateFontSizeCommand(iMultipleWidth, iMultipleHeight, bESCCommand);
                        objTempBuffer.Append(abyteFontSize);
                    }
                    else if (strData.Substring(iOffset).StartsWith("hC"))
                    {
                        iParseIndex = iParseIndex + 2;
                        //倍率の取得
                        if (!bNumFlag)
                        {
                            iNum = 1;
                        }
                        // hC keeps m_aiFontSize[1] and passes the number as the width argument, so
                        // the number lands in m_aiFontSize[0]. vC does the opposite. Both default
                        // to 1 without a number.
                        objTempBuffer.Append(CreateFontSizeCommand(m_aiFontSize[1], iNum, bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("vC"))
                    {
                        iParseIndex = iParseIndex + 2;
                        //倍率の取得
                        if (!bNumFlag)
                        {
                            iNum = 1;
                        }
                        objTempBuffer.Append(CreateFontSizeCommand(iNum, m_aiFontSize[0], bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("fC"))
                    {
                        iParseIndex = iParseIndex + 2;

                        //RGB色
                        objTempBuffer.Append(CreateRGBColorCommand(bNumFlag, iNum, bESCCommand));
                    }
                    else if (strData.Substring(iOffset).StartsWith("R"))
                    {
                        //バーコード印刷
                        iParseIndex = iParseIndex + 1;


                        // A number with more than nine digits cancels the barcode and reports 1
                        // character. Otherwise the iNum characters after 'R' are the attribute
                        // text. Zero length consumes only up to 'R', and a shorter remainder
                        // shrinks iNum to fit.
                        if (iNum > 999999999 || iNumLen > 9)
                        {
                            iParseIndex = 1;
                        }
                        else
                        {
                            String strSubData = strData.Substring(iOffset + 1);

                            if (strSubData == "" || iNum == 0 || strSubData.Length < iNum)
                            {
                                if (bESCCommand)
                                {
                                    //指定長Length未満しか指定されていません。
                                    throw new PrinterCommandException(
                                        106,
                                        "Embedded data length is shorter than specified length.");
                                }
                                if (iNum == 0)
                                {
                                    aiNextOffset[0] = iParseIndex;
                                    return new byte[0];
                                }
                                //残りの長さに合わせる
                                iNum = strSubData.Length;
                            }

                            //指定長を超える分を切る
                            if (strSubData.Length > iNum)
                            {
                                strSubData = strSubData.Substring(0, iNum);
                            }
                            byte[] abyte = CreateBarCodeCommand(iNum, strSubData, bESCCommand);
                            objTempBuffer.Append(abyte);
                            iParseIndex = iParseIndex + iNum;
                        }
                    }
                }
                else if (strData.Substring(iOffset).StartsWith("R") == true)
                {
                    // An overflowed number before R also reports 1 character.
                    iParseIndex = 1;
                }

            }
            catch (PrinterCommandException e)
            {
                throw e;
            }
            aiNextOffset[0] = iParseIndex;
            return objTempBuffer.GetBytes();
        }

        /// <summary>
        /// A station without bold support, or bold-on while the OCR-B typeface is active, gives no
        /// bytes and leaves m_bBold unchanged. Cancelling is always allowed. The command carries
        /// the current underline and size multipliers.
        /// </summary>
        protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //太字機能対応しているか
            if (m_objPrinterCommonProperties.GetCapStnBold(iStation) == false)
            {
                return new byte[0];
            }
            //フォント番号を取得
            int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();

            // OCR-B印刷時にボールド指定があった場合、無視する
            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && bBold)
            {

                return new byte[0];
            }

            m_bBold = bBold;

            return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation);
        }

        protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
        {
            //ステーション取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //イタリック対応していない場合処理終了
            if (m_objPrinterCommonProperties.GetCapStnItalic(iStation) == false)
            {
                return new byte[0];
            }

            m_bItalic = bItalic;

            return new byte[0];
        }

        /// <summary>
        /// Follows the same pattern as bold, but checks support in the device capability rather
        /// than the common properties.
        /// </summary>
        protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //反転機能対応しているか
            if (m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation) == false)
            {
                return new byte[0];
            }

            // OCR-B印刷時に反転印刷指定があった場合、無視する
            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && bReverseVideo)
            {
                return new byte[0];
            }

            m_bReverseVideo = bReverseVideo;
            //コマンド作成
            return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
        }

        protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
        {
            return new byte[0];
        }

        protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
        {
            return new byte[0];
        }
        /// <summary>
        /// Values -2 and -3 get a carriage return first when characters are already on the line and
        /// the device's minimum line spacing is 0. The value is stored for CreateNormalCommand.
        /// </summary>
        protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
        {
            //ステーション番号を取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //アライメント対応しているか
            if (m_objDeviceCapabilityStruct.GetCapAlignment(iStation) == false)
            {
                return new byte[0];
            }

            ByteArray objAlignmentData = new ByteArray();

            bool isRecieptOnly = m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0;

            //中央揃え・右寄せ指定の場合
            if ((iAlignment == -2 || iAlignment == -3) && m_iWidthCharCursor != 0 && isRecieptOnly)
            {
                //カレント位置が左端でない場合
                objAlignmentData.Append("\r");
            }

            //コマンド作成
            objAlignmentData.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));

            //アライメント状態を保持
            m_iAlignment = iAlignment;

            return objAlignmentData.GetBytes();
        }

        /// <summary>
        /// Writes cancels only for attributes currently set, plus a font reset when the typeface is
        /// 0, the RGB colour, alignment -1 and left margin 0. A PrinterCommandException from any
        /// step is swallowed and the bytes built so far are returned.
        /// </summary>
        protected virtual byte[] CreateNormalCommand()
        {
            ByteArray objReturn = new ByteArray();
            try
            {
                int iStation = m_objCurrentPrinterSetting.GetStation();
                //NormalCommand
                bool bThrowException = false;
                //アライメント設定解除制御コマンド
                bool isRecieptOnly = m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0;

                //アライメントコマンドを実行していて、カレント位置が左端でない場合
                if (m_iAlignment != -1 && m_iWidthCharCursor != 0 && isRecieptOnly)
                {
                    objReturn.Append("\r");
                    m_iWidthCharCursor = 0;
                }
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex(); //フォントタイプ取得
                if (m_objCurrentPrinterSetting.GetFontTypeface() == 0)
                {
                    objReturn.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStation));
                }
                if (m_bBold)
                {
                    objReturn.Append(CreateBoldCommand(false, bThrowException));
                }
                if (m_iUnderLineThickness != 0)
                {
                    // Passing thickness 0 with bNumFlag true turns the underline off and stores 0
                    // as the thickness.
                    objReturn.Append(CreateUnderlineCommand(true, 0, bThrowException));
                }
                if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                {
                    objReturn.Append(CreateFontSizeCommand(1, 1, bThrowException));
                }
                if (m_bItalic)
                {
                    objReturn.Append(CreateItalicCommand(false, bThrowException));
                }
                objReturn.Append(CreateRGBColorCommand(true, 0, bThrowException));

                if (m_iColor != 1)
                {
                    objReturn.Append(CreateColorCommand(true, 1, bThrowException));
                }

                if (m_bReverseVideo)
                {
                    objReturn.Append(CreateReverseVideoCommand(false, bThrowException));
                }

                objReturn.Append(CreateAlignmentCommand(-1, bThrowException));
                objReturn.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
            }
            catch (PrinterCommandException)
            {

            }
            return objReturn.GetBytes();
        }

        /// <summary>
        /// Reads the number between strParseStart at iOffset and the next strParseEnd, then moves
        /// iOffset onto the end marker. For "s8h50w2a1t0d12345678e" the five calls give 8, 50, 2, 1
        /// and 0 and leave iOffset on 'd'. A failure sets iOffset to -1, so every later call
        /// returns -1 too.
        /// </summary>
        protected virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
        {

            if (iOffset < 0)
            {
                return -1;
            }
            if (strData.IndexOf(strParseStart, iOffset) != iOffset)
            {
                iOffset = -1;
                // 属性異常　s,h,w,a,tの順番になってない。
                return -1;
            }

            int iStart = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
            int iEnd = strData.IndexOf(strParseEnd, iOffset);

            if (iStart < 0 || iEnd < iStart)
            {
                iOffset = -1;
                //属性異常　属性/属性の位置が反対
                return -1;
            }

            String strTemp = strData.Substring(iStart + 1, iEnd - iStart - 1);

            try
            {
                int iReturn = Int32.Parse(strTemp);
                iOffset = iEnd;
                return iReturn;
            }
            catch
            {
                iOffset = -1;
                //属性異常　s,h,w,a,tどれかの値が数値でない。
                return -1;
            }
        }

        protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //ステーション番号がスリップだったら、採用されたスリップ側を見るようにする
            if (iStation == 1)
            {
                // For station 1 the slip selection is used for the support check and for the
                // barcode instance.
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            //バーコード機能対応しているか
            if (m_objPrinterCommonProperties.GetCapStnBarCode(iStation) == false)
            {
                if (bThrowException)
                {
                    //該当デバイス非対応
                    throw new PrinterCommandException(111, "Barcode print is not supported.");
                }
                return new byte[0];
            }

            int iIndexOfS = 0;
            // The attribute text must begin with 's' and end with 'e'. Otherwise nothing is
            // produced, or an exception is thrown when bThrowException is set.
            if (strAttribute.StartsWith("s") == false || strAttribute.EndsWith("e") == false)
            {
                if (bThrowException)
                {
                    //文字列が s で始まらない、または e で終わらない場合
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            else
            {

                int iShWidth = ParseBarCodeAttribute(strAttribute, "s", "h", ref iIndexOfS);
                int iShHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iIndexOfS);
                int iShWbarcode = ParseBarCodeAttribute(strAttribute, "w", "a", ref iIndexOfS);
                int iAlignment = ParseBarCodeAttribute(strAttribute, "a", "t", ref iIndexOfS);
                int iWithvalueid = ParseBarCodeAttribute(strAttribute, "t", "d", ref iIndexOfS);
                // Alignment and the 't' value may be negative. Only the first value must be
                // non-negative, height and bar width must be positive, and the data must begin
                // after 'd'.
                int iIndexOfD = iIndexOfS;
                int iEndOfD = strAttribute.Length - 1;

                // 負数値チェック/相対関係チェック/最小値チェック

                if (iShWidth < 0 || iShHeight <= 0 || iShWbarcode <= 0 ||
                    iIndexOfD < 0 || iEndOfD < 0 || iIndexOfD > iEndOfD)
                {
                    if (bThrowException)
                    {
                        //属性指定子が変
                        throw new PrinterCommandException(
                            106,
                            "Embedded attribute is invalid. It does not match the attribute specification.");
                    }
                    return new byte[0];
                }

                // The data is everything between 'd' and the final 'e'; in the example above it is
                // "12345678".
                string strDatas = strAttribute.Substring(iIndexOfD + 1, iEndOfD - iIndexOfD - 1);

                int iRotate = m_objCurrentPrinterSetting.GetRotationMode();

                BarCodeCommandStruct objBarcode = null;
                try
                {

                    //バーコードクリエイトインスタンス取得
                    BaseBarCodeCommandCreator objBarcodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iShHeight, iShWbarcode, iAlignment, iWithvalueid, iRotate);
                    //バーコードは専用の変換メソッド
                    byte[] abyteBarcodeData = m_objCommonPrinterService.ConvertBarCodeData(strDatas, iShWidth);
                    // AppendBarcodeData adds the barcode to the rotate list, so this method always
                    // returns an empty array. Failures become PrinterCommandException only when
                    // bThrowException is set.
                    objBarcode = objBarcodeCreator.CreateBarCodeCommand(iShWidth, abyteBarcodeData, false);
                    //回転データに追加
                    AppendBarcodeData(objBarcode, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                {
                    if (bThrowException)
                    {
                        //属性指定子が変
                        throw new PrinterCommandException(
                            106,
                            "Embedded attribute is invalid. It does not match the attribute specification.");
                    }
                    return new byte[0];
                }
                catch (PrintBarCodeException)
                {
                    if (bThrowException)
                    {
                        //属性指定子が変
                        throw new PrinterCommandException(
                            106,
                            "Embedded attribute is invalid. It does not match the attribute specification.");
                    }
                    return new byte[0];
                }
                catch (PrinterCommandException)
                {
                    if (bThrowException)
                    {
                        throw;
                    }
                    return new byte[0];
                }
                catch (Exception)
                {
                    if (bThrowException)
                    {
                        //その他処理異常
                        throw new PrinterCommandException(-1, "CommonRotatePrint.CreateBarCodeCommand.getCommand");
                    }
                    return new byte[0];
                }
            }

            return new byte[0];
        }

        /// <summary>
        /// Only image numbers 1 to 20 are accepted. Station 4 and stations without bitmap support
        /// give nothing.
        /// </summary>
        protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //ステーション番号がスリップだったら、採用されたスリップ側を見るようにする
            if (iStation == 1)
            {
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            //ビットマップ印刷機能対応しているか
            if (m_objPrinterCommonProperties.GetCapStnBitmap(iStation) == false)
            {
                return new byte[0];
            }


            //番号が指定の番号内かどうかをチェック
            if (iNumber < 1 || iNumber > 20)
            {
                return new byte[0];
            }

            //回転のモードを取得
            int iMode = GetModeDirection();

            if (iMode != PrinterConst.PTR_RP_LEFT90 && iMode != PrinterConst.PTR_RP_RIGHT90)
            {
                return new byte[0];
            }
            if (iStation == 4)
            {
                return new byte[0];
            }

            ByteArray objBitmapCommand = new ByteArray();

            if (m_iWidthCharCursor != 0)
            {
                //NewLine(追加）
                objBitmapCommand.Append("\n");
            }

            //ビットマップ印刷用の整列
            objBitmapCommand.Append(CreateAlignmentCommand(-1, bThrowException));

            // The image for the current turn direction comes from m_objSetBitmap and is appended
            // to the rotate list. A PrinterCommandException, such as the area check in
            // AppendBitmapData, propagates; any other exception is dropped.
            try
            {
                //回転リクエスト
                SidewayPrintImageStruct objSidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, iMode);
                //回転データに追加
                AppendBitmapData(objSidewayPrintImageStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
                //行数の統計情報への加算処理
                m_objPrintStruct.SetCharPrintedCount(objSidewayPrintImageStruct.GetDotHeight(), objSidewayPrintImageStruct.GetDotHeight(), objSidewayPrintImageStruct.GetDotWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objCurrentPrinterSetting.GetLineSpacing());

            }
            catch (PrinterCommandException e)
            {
                throw e;
            }
            catch (System.Exception)
            {
            }
            return new byte[0];
        }

        /// <summary>
        /// Without a number one line is fed, and numbers above 10000 become 9999. The depth is
        /// lines times line spacing, so 3 lines at 30 dots need 90. The width cursor is left
        /// untouched.
        /// </summary>
        protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {

            ByteArray objFeedLinesCommand = new ByteArray();

            //フィードLINE最大数チェック
            if (bNumFlag == false)
            {
                iNumber = 1;
            }
            if (iNumber > 10000)
            {
                iNumber = 9999;
            }

            //改行ドット数取得
            int iLines = iNumber * m_objCurrentPrinterSetting.GetLineSpacing();
            if (m_iHeightCursor + iLines > m_iPageModeMaxHeight)
            {
                throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
            }

            //現在の高さに加算
            m_iHeightCursor += iLines;

            objFeedLinesCommand.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));
            //行が変わるので回転後の横を０
            m_iWidthCharCursor = 0;

            return objFeedLinesCommand.GetBytes();
        }

        protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {

            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            ByteArray objFeedUnitsCommand = new ByteArray();

            if (bNumFlag == false)
            {
                iNumber = 1;
            }
            else if (iNumber > 9999)
            {
                iNumber = 9999;
            }

            //現在のMapMode設定値より、単位変換してiLinesにセットする
            int iLines = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(iNumber, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));

            // The count is converted from the current map mode to dots using the station's
            // vertical DPI before the depth check. Without a number 1 unit is used, and at most
            // 9999.
            if (m_iHeightCursor + iLines > m_iPageModeMaxHeight)
            {
                throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
            }
            //現在の高さに加算
            m_iHeightCursor += iLines;
            objFeedUnitsCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iLines));

            //行が変わるので回転後の横を０
            m_iWidthCharCursor = 0;

            return objFeedUnitsCommand.GetBytes();
        }

        protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //フォント配列を取得
            String[] strSubFonts = m_objPrinterCommonProperties.GetFontTypefaceList();
            if (strSubFonts == null || strSubFonts.Length == 0)
            {
                return new byte[0];
            }

            // 0 clears the typeface, and 1 up to the list length picks an entry counted from one.
            if (iNumber < 0 || iNumber > strSubFonts.Length)
            {
                return new byte[0];
            }
            ByteArray objFontTypeFaceCommand = new ByteArray();

            // OCR-Bの設定から解除されるとき、または、OCR-Bに設定されるとき
            if (m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") || (iNumber >= 1 && strSubFonts[iNumber - 1].Equals("OCR-B")))
            {
                // Commands are produced only when leaving or entering OCR-B. Leaving restores the
                // font, the stored attributes and the quality from the letter-quality property (1
                // high, 0 normal). Entering sends font type 1 and quality 1. Other changes only
                // update the setting.
                int iLetterQuality;
                // データ品位プロパティを参照する
                if (m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
                {
                    // High
                    iLetterQuality = 1;
                }
                else
                {
                    // Normal
                    iLetterQuality = 0;
                }

                // フォントタイプを記憶しておく
                m_objCurrentPrinterSetting.SetFontTypeface(iNumber);

                // 解除されるとき
                if (iNumber == 0)
                {
                    int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                    m_objCurrentPrinterSetting.SetFontTypefaceName("");

                    // フォント属性制御コマンド作成
                    objFontTypeFaceCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation));

                    // データ品位
                    objFontTypeFaceCommand.Append(m_objCommandCreator.GetCommandQuality(iLetterQuality, iStation));

                    // 他の文字属性もセットする
                    objFontTypeFaceCommand.Append(CreateBoldCommand(m_bBold, bThrowException));
                    objFontTypeFaceCommand.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, bThrowException));
                    objFontTypeFaceCommand.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], bThrowException));
                    objFontTypeFaceCommand.Append(CreateReverseVideoCommand(m_bReverseVideo, bThrowException));
                }
                else
                {
                    m_objCurrentPrinterSetting.SetFontTypefaceName(strSubFonts[iNumber - 1]);

                    // フォントタイプ
                    objFontTypeFaceCommand.Append(m_objCommandCreator.GetCommandFontType(1, iStation));

                    // データ品位
                    objFontTypeFaceCommand.Append(m_objCommandCreator.GetCommandQuality(1, iStation));
                }
            }
            else
            {
                //フォントタイプを保持しておく
                m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
                if (iNumber >= 1)
                {
                    m_objCurrentPrinterSetting.SetFontTypefaceName(strSubFonts[iNumber - 1]);
                }
                else
                {
                    m_objCurrentPrinterSetting.SetFontTypefaceName("");
                }
                return new byte[0];
            }

            return objFontTypeFaceCommand.GetBytes();
        }

        protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //アンダーライン対応しているか
            int iUnderLineMax = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);
            // Without underline support nothing is produced. The thickness defaults to 1, is
            // capped at the device maximum, and a non-zero value is refused while OCR-B is active.
            if (iUnderLineMax <= 0)
            {
                return new byte[0];
            }

            //番号指定が無い場合、規定値をセット
            if (bNumFlag == false)
            {
                iNumber = 1;
            }

            //対応最大値を超えないよう一律丸め
            if (iNumber > iUnderLineMax)
            {
                iNumber = iUnderLineMax;
            }

            // OCR-B設定中に下線を指定したら無視する
            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && iNumber != 0)
            {
                return new byte[0];
            }


            //フォント番号を取得
            int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
            ByteArray objUnderlineCommand = new ByteArray();
            objUnderlineCommand.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iStation));
            //設定を保持しておく
            m_iUnderLineThickness = iNumber;
            return objUnderlineCommand.GetBytes();
        }

        protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {

            //色の数値指定が無い場合、 iNumber = 2;
            if (bNumFlag == false)
            {
                // Colour defaults to 2 without a number, and any value other than 1 is refused
                // while OCR-B is active.
                iNumber = 2;
            }

            // OCR-Bで2色以上を指定したら色の指定を無視する
            int iStation = m_objCurrentPrinterSetting.GetStation();
            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && iNumber != 1)
            {
                return new byte[0];
            }

            ByteArray objColorCommand = new ByteArray();
            objColorCommand.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
            //色の設定を保持しておく
            m_iColor = iNumber;
            return objColorCommand.GetBytes();
        }

        protected virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //ハッチング印字対応しているか
            bool bIsCapStnShading = m_objDeviceCapabilityStruct.GetCapShading(iStation);

            return new byte[0];
        }

        /// <summary>
        /// Out-of-range values are handled one by one: 0 becomes 1, a value above the device
        /// maximum is lowered to it, and anything else returns no bytes. While OCR-B is active,
        /// only 1 by 1 is accepted.
        /// </summary>
        protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
        {
            //ステーション番号取得
            int iStation = m_objCurrentPrinterSetting.GetStation();

            //倍率が範囲内かをチェック
            if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation) || iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
            {
                //数値指定が無かった場合は、１倍率設定
                if (iHeight == 0)
                {
                    iHeight = 1;
                }
                else //デバイスの最大値が指定された数値を下回った場合は、最大値をセットする
                {
                    if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
                    {
                        iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
                    }
                    //それ以外（マイナスなど）は抜ける
                    else
                    {
                        return new byte[0];
                    }
                }

                if (iWidth == 0)
                {
                    iWidth = 1;
                }
                else //デバイスの最大値が指定された数値を下回った場合は、最大値をセットする
                {
                    if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
                    {
                        iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
                    }
                    //それ以外（マイナスなど）は抜ける
                    else
                    {
                        return new byte[0];
                    }
                }
            }
            //OCR-B設定中に1倍角以外を指定したら倍率の指定を無視する
            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (iHeight != 1 || iWidth != 1)
                {
                    return new byte[0];
                }
            }
            ByteArray objFontSizeCommand = new ByteArray();
            objFontSizeCommand.Append(m_objCommandCreator.GetCommandFontSize(m_objCurrentPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));
            //設定を保持しておく
            m_aiFontSize[0] = iWidth;
            m_aiFontSize[1] = iHeight;
            return objFontSizeCommand.GetBytes();
        }
        protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            return new byte[0];
        }
        public virtual bool GetESCCommandIncluded()
        {
            return m_bESCCommandIncluded;
        }
    }
}
