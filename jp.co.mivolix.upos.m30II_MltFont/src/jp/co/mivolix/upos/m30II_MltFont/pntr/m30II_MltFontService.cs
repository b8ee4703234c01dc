/*
 * Implements a printer service object on top of CommonPrinterService by overriding its
 * initialization, property, line-layout, barcode, rotation, transaction and output hooks; the
 * setup here configures only station index 0, the receipt station. InitializeServiceSetting reads
 * the paper-size and extension-font keys and sets the 42-character mode flag.
 * InitializeCommonProperties, InitializeReceiptProperties and InitializeRecUsingCommand fill the
 * property holder, capability structure and font tables that UpdateProperties, SetLineChars and
 * SetRecCharcterFontInfo read back later. Two switches steer most layout choices:
 * m_b42CharcterMode selects a 13-dot font A and a 546-dot line instead of 12 dots and 576, and an
 * extension-font helper that reports a replacing font routes layout to the ByExtentionFont
 * variants. Text passes through DeleteESCStrikeThrough, then ExecuteNormalPrint either sends it at
 * once or spools it into a transaction that ExecuteTransactionPrint sends when the transaction
 * ends.
 */
using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.m30II_MltFont.pntr
{
	/// <summary>
	/// Marks the class as a PosPrinter service object for the Microsoft.PointOfService runtime,
	/// which finds service objects through this attribute; the class then specializes
	/// CommonPrinterService only through overrides of its protected hooks.
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-m30II_MltFont", "MIVOLIX TM-m30II_MltFont",1, 14)]
	public class m30II_MltFontService : CommonPrinterService
	{
		// 記録紙サイズの指定による42文字モードのフラグ
		protected bool m_b42CharcterMode;

		#region CommonPrinterService OVERRIDE methods.

		/// <summary>
		/// 装飾印刷
		/// </summary>
		/// <param name="station"></param>
		/// <param name="strData"></param>
		public override void PrintNormal(PrinterStation station, string strData)
		{
			// ESC|の後ろにstCがある場合はストライクスルーと認識し削除する
			strData = DeleteESCStrikeThrough(strData);

			// Only the text left after DeleteESCStrikeThrough reaches the base class, so the
			// strike-through sequences it recognizes are never parsed or printed by it; every
			// other escape sequence passes through unchanged.
			base.PrintNormal(station, strData);
		}

		/// <summary>
		/// 即時印刷
		/// </summary>
		/// <param name="station"></param>
		/// <param name="strData"></param>
		public override void PrintImmediate(PrinterStation station, string strData)
		{
			// ESC|の後ろにstCがある場合はストライクスルーと認識し削除する
			strData = DeleteESCStrikeThrough(strData);

			// Same filtering as PrintNormal, so immediate and normal output treat strike-through
			// sequences the same way.
			base.PrintImmediate(station, strData);
		}
		/// <summary>
		/// ESC|の後ろにstCがある場合はストライクスルーと認識し削除する
		/// </summary>
		/// <param name="strData"></param>
		protected string DeleteESCStrikeThrough(string strData)
		{
			// Works right to left: each pass finds the last "stC" before the previous hit, looks
			// back to the nearest ESC| before it, and removes the run from ESC| through stC when
			// the text between them is empty, "0", "1" or "!". Any other text between them keeps
			// the run, so "stC" inside ordinary text survives. A null strData throws on the Length
			// read below; an empty string skips the loop and comes back empty.
			string strStrikeThrough = "stC";
			int length = strData.Length;
			System.Text.StringBuilder strbdExChange = new System.Text.StringBuilder( strData);
			int indexS;
			
			// length is where the next backward search starts; the loop ends when a pass finds
			// nothing (indexS is -1) or the last hit was at index 0.
			while( length > 0)
			{
				indexS = -1;
				int indexESC = -1;
				#region 文字列の後ろからstCを検索する
				// Searches strData, never the builder, so all indices are those of the untouched
				// input; because hits are handled from the end backwards, text to the left of each
				// removed run keeps its index in strbdExChange.
				indexS = strData.LastIndexOf(strStrikeThrough, length);
				#endregion
				#region stCが見つかった場合
				if(indexS != -1 )
				#endregion
				{
					#region ESCのインデックスを検索する
					// Finds the closest ESC| that starts before the stC hit; it need not belong to
					// the same sequence, which is why the text between them is checked next. With
					// no ESC| before it the hit is kept as plain text.
					indexESC = strData.LastIndexOf("\u001B|", indexS);
					#endregion
					#region　ESCのインデックスがあった場合はstCとESCの間の文字列を確認する
					if( indexESC != -1)
					#endregion
					{
						#region　ESCとstCの間の文字列
						string strValue = strData.Substring(indexESC+2, indexS - (indexESC+2));
						#endregion
						#region　文字列の長さが0の場合は ESC|stC をストライクスルーのコマンドと認識し文字列から削除する
						if( strValue.Length == 0)
						#endregion
						{
							strbdExChange.Remove( indexESC, indexS + strStrikeThrough.Length - indexESC);
						}
						#region 間の文字列が0,1,!の場合だけ ESC|0stC, ESC|1stC, ESC|!stCをストライクスルーのコマンドと認識し文字列から削除する
						else if( strValue == "0" || strValue == "1" || strValue == "!")
						#endregion
						{
							strbdExChange.Remove( indexESC, indexS + strStrikeThrough.Length - indexESC);
						}
					}
				}
				// The limit moves to indexS even when the run was kept, so a kept "stC" is not
				// found again and each pass makes progress.
				length = indexS;
			}
			// The builder holds the input minus every removed run; with no qualifying run the
			// result equals strData.
			return strbdExChange.ToString();
		}

		/// <summary>
		/// 通常印刷の実行
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="strData"></param>
		/// <param name="bTransaction"></param>
		/// <param name="bFlow"></param>
		/// <param name="bImmediate"></param>
		protected override void ExecuteNormalPrint(int iStationIndex, string strData, bool bTransaction, bool bFlow, bool bImmediate)
		{
			byte[] aby = null;
			// objOldPrnSetting is the station's setting before this data and objNewPrnSetting a
			// clone handed to CreateNormalData; at the end of this method the clone's typeface and
			// Unicode values are copied back into m_objPrinterSetting, so changes made to the
			// clone carry over to the next call.
			BasePrinterSetting objOldPrnSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			BasePrinterSetting objNewPrnSetting = (BasePrinterSetting) (objOldPrnSetting.Clone());

			aby = CreateNormalData(iStationIndex, strData, objOldPrnSetting, objNewPrnSetting);

			// スプールされない時
			if ( !bTransaction)
			{
				// Not spooled: the bytes and both settings are packed into one OutputDataStruct
				// and sent at once.
				OutputDataStruct objOutputStr = new OutputDataStruct();
				objOutputStr.SetDataInformation(aby, objOldPrnSetting, objNewPrnSetting, true);

				try
				{
					// Statistics are recorded only after SendOutputData returns; if it throws, the
					// exception is rethrown and SetPrintData is skipped, and in both cases the
					// finally block clears m_objPrintStruct so a later call does not reuse it.
					SendOutputData(objOutputStr, AsyncMode, bFlow, bImmediate);

					// ドライバプロパティ値設定
					m_objServiceHelper.SetPrintData(m_objPrintStruct);
				}
				catch (PosControlException pce)
				{
					throw pce;
				}
				finally
				{
					// 統計用の印字データを破棄する
					m_objPrintStruct = null;
				}
			}
			// スプールされる時
			else
			{
				// 指定されたデータ列をスプールする。
				AddTransactionData(iStationIndex, aby, objOldPrnSetting, objNewPrnSetting);

				// m_bAppendLF records whether the last spooled text lacked a trailing LF;
				// ExecuteTransactionPrint reads it when the transaction ends and then appends one
				// 0x0A byte. Each spooled call overwrites the flag, so only the most recent text
				// decides.
				if ( !strData.EndsWith("\n"))
					//最後がLFで終わっていない時だけ
					m_bAppendLF = true;
				else
					m_bAppendLF = false;
			}

			// 保持している印刷コンポーネントの設定値を更新
			if (objNewPrnSetting.GetFontTypeface() != m_objPrinterSetting.GetFontTypeface())
			{
				m_objPrinterSetting.SetFontTypeface(objNewPrnSetting.GetFontTypeface());
			}
			if (!objNewPrnSetting.GetFontTypefaceName().Equals(m_objPrinterSetting.GetFontTypefaceName()))
			{
				m_objPrinterSetting.SetFontTypefaceName(objNewPrnSetting.GetFontTypefaceName());
			}

			//Unicodeモードの設定値はバッファ設定などとは無関係に更新する。
			m_objPrinterSetting.SetCharacterTableForUnicode(objNewPrnSetting.GetCharacterTableForUnicode());
			// The three Unicode values are copied whether the data was sent or spooled, so the
			// next call starts from whatever the clone holds even before a transaction is sent.
			m_objPrinterSetting.SetInternationalCharForUnicode(objNewPrnSetting.GetInternationalCharForUnicode());
			m_objPrinterSetting.SetKanjiModeForUnicode(objNewPrnSetting.GetKanjiModeForUnicode());
		}

		/// <summary>
		/// キャラクタセット値の更新
		/// </summary>
		/// <param name="iKanjiType"></param>
		/// <remarks>
		/// キャラクタセット値の更新を行う。
		/// サポートしているキャラクタセット値を設定。
		/// XMLで指定されたデフォルトのコードページがサポートされていればそれを、
		/// されていなければUnicodeを設定する。
		/// </remarks>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			// 印刷文字コード値
			int[] iMapCharacterSetList = new int[]{
				120, 
				121, //Shift－JIS
				126, //GB18030
				130, //KS5601
				131, //Big5
				150, 
				151, 
				152, //UTF8
				153, //簡体字
				154, //繁体字
				155, //JIS X 208
				437, 
				720,
				737, 
				775, 
				850, 851, 852, 853, 
				855, 857, 858, 
				860, 861, 862, 863, 864, 865,
				866, 869, 
				932, 936, 949, 950, 
				997, 998, 999, //Unicode
				1098,          //Unicode Cyrillic
				1125,          //Ukrainian language 
				1250, 1251, 1252, 1253, 1254, 1255,
				1256, 1257, 1258};

			PrinterCommonProperties objProperties = m_objProperties;

			// The supported list is installed first; the loop below searches this same list, so an
			// XML default code page outside it is never selected.
			objProperties.SetCharacterSetList( iMapCharacterSetList);

			// XMLでデフォルトのコードページが指定されている場合
			if (m_iXmlDefaultCodePage != -1)
			{
				// XMLで指定されたキャラクタセットがリストされているか
				bool isFind = false;
				// m_iXmlDefaultCodePage of -1 means no XML default, and CharacterSet keeps its
				// current value. A listed value such as 932 is used as given.
				for( int i = 0; i < objProperties.GetCharacterSetList().Length; i++)
				{
					if( m_iXmlDefaultCodePage == objProperties.GetCharacterSetList()[i])
					{
						isFind = true;
						break;
					}
				}
				// XMLで指定されたキャラクタセットを使用
				if( isFind)
				{
					objProperties.SetCharacterSet( m_iXmlDefaultCodePage);
				}
				// リストされていない場合はUnicodeを使用
				else
				{
					// An unlisted XML default, for example 1200, falls back to 997.
					objProperties.SetCharacterSet( 997);
				}
			}

			// Copies the result into the printer setting so commands are built with the code page
			// the property reports; without an XML default it just recopies the current value.
			m_objPrinterSetting.SetCharacterSet(objProperties.GetCharacterSet());
		}

		/// <summary>
		/// キャラクタセット値の更新（外字対応）
		/// </summary>
		/// <param name="iKanjiType"></param>
		/// <remarks>
		/// キャラクタセット値の更新を行う。（外字タイプ１）
		/// サポートしているキャラクタセット値を設定。
		/// XMLで指定されたデフォルトのコードページが印刷可能な場合はそれを設定する。
		/// </remarks>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			// 印刷文字コード値
			int[] iMapCharacterSetList = new int[]{
				120, 
				121, //Shift－JIS
				126, //GB18030
				130, //KS5601
				131, //Big5
				150, 
				151, 
				152, //UTF8
				153, //簡体字
				154, //繁体字
				155, //JIS X 208
				437, 
				720,
				737, 
				775, 
				850, 851, 852, 853, 
				855, 857, 858, 
				860, 861, 862, 863, 864, 865,
				866, 869, 
				932, 936, 949, 950, 
				997, 998, 999, //Unicode
				1098,          //Unicode Cyrillic
				1125,          //Ukrainian language 
				1250, 1251, 1252, 1253, 1254, 1255,
				1256, 1257, 1258};
			// Unlike SetCharacterSetProperties, an XML default that is not printable leaves
			// CharacterSet unchanged instead of falling back to 997.
			PrinterCommonProperties objProperties = m_objProperties;
			// 印刷文字コード値
			objProperties.SetCapCharacterSet(997);
			objProperties.SetCharacterSetList(iMapCharacterSetList);
			//外字のキャラクタセットも含めた値を設定
			objProperties.SetCapCharacterSet(997);
			// Reads back the list just installed so the helper below starts from it.
			int[] iMapCharacterSetListExtentionFont = objProperties.GetCharacterSetList();

			// 拡張コードページまたは外字を持っている場合は、印刷可能なキャラクタセットに置き換える
			if (m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				// When the helper reports an extended code page or a flexible font, extended or
				// replacing, for station 0, it receives this list and returns its printable set,
				// which becomes both CharacterSetList and the list searched below.
				m_objExFontHelper.SetCharacterSetList(iMapCharacterSetListExtentionFont);
				iMapCharacterSetListExtentionFont = m_objExFontHelper.GetPrintableCharacterSet();
				objProperties.SetCharacterSetList(iMapCharacterSetListExtentionFont);
			}
			// XMLで指定されたデフォルトのコードページが印刷可能な場合はそれを使用する。
			if (m_iXmlDefaultCodePage != -1)
			{
				// Searches the possibly replaced list, so a default code page is accepted only if
				// the helper's printable set contains it.
				for( int i = 0; i < iMapCharacterSetListExtentionFont.Length; i++)
				{
					if( iMapCharacterSetListExtentionFont[i] == m_iXmlDefaultCodePage)
					{
						objProperties.SetCharacterSet( m_iXmlDefaultCodePage);
						break;
					}
				}
			}
			objProperties.SetCharacterSet(objProperties.GetCharacterSet());
		}

		/// <summary>
		/// デフォルトの初期化を行う
		/// </summary>
		public m30II_MltFontService()
		{
			// Builds the property holder, a Unicode printer setting for station 0 and station 0's
			// settings before any initialization hook runs; InitializeCommonProperties creates the
			// same three objects again and adds station 1.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();

			// デバイス説明用文字列
			CommonProperties.DeviceDescription="MIVOLIX TM-m30II Printer";
			m_objServiceHelper.m_iDevelopmentStart = 2020;
		}

		/// <summary>
		/// UIの状態更新、プロパティ更新を行う
		/// </summary>
		protected override void DeviceStatusUpdate()
		{
			// Base status handling runs first; UpdateProperties then recomputes character sets,
			// line widths and line characters from the device's current paper width.
			base.DeviceStatusUpdate();
			UpdateProperties();
		}

		/// <summary>
		/// InitializeServiceSetting
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			// Set before calling the base so the base initialization runs with it true; after the
			// XML read, the international-character command is appended to the initialize sequence
			// while it is still true.
			m_bXMLDefalutICSMatchingUnicodeModule = true;
			base.InitializeServiceSetting();

			// XMLの値を取得
			try
			{
				// 記録紙サイズは,58(32,42,46),80(42,54,60)のとき42文字モードのフラグを立てる
				string strValue = m_objEntry.GetStringValue("RecPaperSize");
				// Only these two exact RecPaperSize strings turn on 42-character mode; this method
				// never clears the flag, so any other value or an absent key leaves it as it was.
				if (strValue.Equals("58(32,42,46)") ||
					strValue.Equals("80(42,54,60)"))
				{
					m_b42CharcterMode = true;
				}
				// The first two characters give the paper width, so "80(42,54,60)" yields 80. An
				// absent key or a non-numeric prefix throws, the empty catch swallows it and
				// m_iXmlRecPaperSize keeps its previous value; the 42-character flag is set before
				// the parse, so it survives a parse failure.
				m_iXmlRecPaperSize = int.Parse(strValue.Substring(0, 2));
			}
			catch (Exception)
			{
			}

			if (m_bXMLDefalutICSMatchingUnicodeModule)
			{
				ByteArray byaEscSequen = null;
				// The three bytes are appended after any existing initialize command rather than
				// replacing it; with no command yet, a new sequence holding only them is started.
				if (m_abyInitializeCommand == null)
				{
					byaEscSequen = new ByteArray();
				}
				else
				{
					byaEscSequen = new ByteArray( m_abyInitializeCommand);
				}
				// ESC R 0
				byaEscSequen.Append( new byte[] { 0x1B, (byte)'R', 0 });
				m_abyInitializeCommand = byaEscSequen.GetBytes();
			}
			// Buzzer support is switched off after base setup, so the base call cannot leave it
			// on, and the extension-font keys are read last.
			m_bSupportBuzzer = false;
			InitializeSettingExtentionFont();
		}


		/// <summary>
		/// InitializeServiceSettingExtentionFont
		/// </summary>
		protected virtual void InitializeSettingExtentionFont()
		{
			// XMLの値を取得
			try
			{
				// Each key is read in its own try block, so an absent key leaves just that field
				// unchanged while the others are still read. These eight strings are the arguments
				// InitializeCommonPropertiesByExtentionFont passes to
				// ExtentionFontHelper.InitInstance.
				m_strXMLExFontCodePage = m_objEntry.GetStringValue("ExCodePage");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontBaseLine = m_objEntry.GetStringValue("ExFontBaseLine");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontCount = m_objEntry.GetStringValue("ExFontCount");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontHeight = m_objEntry.GetStringValue("ExFontHeight");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontWidht = m_objEntry.GetStringValue("ExFontWidth");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontLineFeed = m_objEntry.GetStringValue("ExLineFeed");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontRegistered = m_objEntry.GetStringValue("ExRegistered");
			}
			catch(Exception)
			{
			}
			// XMLの値を取得
			try
			{
				m_strXMLExFontStation = m_objEntry.GetStringValue("ExStation");
			}
			catch(Exception)
			{
			}
		}


		// プロパティ設定（共通用）
		/// <summary>
		/// コードページ
		/// </summary>
		public override int CharacterSet
		{
			get
			{
				// Reports m_objProperties once CheckOpenClaimEnable passes; ConvertStringToBytes
				// reads the code page through this getter, so that check runs on every conversion.
				CheckOpenClaimEnable();
				return m_objProperties.GetCharacterSet();
			}

			set
			{
				CheckOpenClaimEnable();
				int[] icharacterSetList;
				icharacterSetList = base.CharacterSetList;
				bool blnFlag = false;
				// A value is accepted only if base.CharacterSetList contains it; otherwise a
				// PosControlException with Illegal and extended code 1004 is thrown and nothing is
				// changed.
				for (int i = 0 ; i < icharacterSetList.Length ; i++)
				{
					if ( icharacterSetList[i] == value )
					{
						blnFlag = true;
						break;
					}
				}
				if ( !blnFlag)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				int iFontType = 0;
				// 932 and 949 select kanji font number 2 for station 0 and any other code page
				// number 1, the same split InitializeRecUsingCommand makes from the XML default
				// code page.
				if (value == 932 || value == 949)
					m_objCapStruct.SetKanjiFontNumber(2, iFontType);
				else
					m_objCapStruct.SetKanjiFontNumber(1, iFontType);

				// Both holders are updated so the reported property and the setting used to build
				// commands agree.
				m_objProperties.SetCharacterSet(value);
				m_objPrinterSetting.SetCharacterSet(value);
			}
		}


		#endregion

		#region IServiceImple Members

		/// <summary>
		/// プロパティ更新
		/// </summary>
		protected override void UpdateProperties()
		{
			// With a replacing extension font on station 0 the whole layout comes from
			// UpdatePropertiesByExtentionFont, and none of the fixed tables below apply.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				UpdatePropertiesByExtentionFont();
				return;
			}
			PrinterCommonProperties objProperties = m_objProperties;
			int iFontType = 0;
			// An extended code page selects the helper-filtered character set list; otherwise the
			// fixed list is installed.
			int iEncodingDefinition = 64;
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsExtendCodepageAvailable() )
			{
				SetCharacterSetPropertiesByExtentionFont(iEncodingDefinition);
			}
			else
			{
				SetCharacterSetProperties(iEncodingDefinition);
			}
			// 用紙幅を取得
			int iPaperWidth =
				(int)m_objPrinterInit.GetDeviceSetting(3);
			int iMaxPageHeight = 2400;
			m_objCapStruct.SetMaxPageHeight( iMaxPageHeight, iFontType);
			// 印字幅を代入する
			int iPrnDotPerLine = (iPaperWidth & 0xFFFF) / 100;
			// iPrnDotPerLine is the low 16 bits of device setting 3 divided by 100, so a reading
			// of 5800 gives 58 and 8000 gives 80; the switches below compare it with the XML paper
			// size. Every branch below sets iRecMaxWidthByDot, whatever its start value.
			int iRecMaxWidthByDot = 576;
			// The tables follow from the font widths set in InitializeRecUsingCommand: in normal
			// mode 420 dots give 420/12 = 35, 420/10 = 42 and 420/9 = 46 characters for font index
			// 0, 1 and 2, and 576 dots give 48, 57 and 64.
			if ( ! m_b42CharcterMode)
			{
				switch (iPrnDotPerLine)
				{
					case 58:
						iRecMaxWidthByDot = 420;
						// When the device reports 58 but XML named another paper size, font index
						// 1 is forced, so the line starts at 42 characters.
						if (m_iXmlRecPaperSize != iPrnDotPerLine)
						{
							m_aobjStationSetting[iFontType].SetFontIndex(1);
						}
						if (m_aobjStationSetting[iFontType].GetFontIndex() == 0)
						{
							objProperties.SetStnLineChars(35, iFontType);
						}
						else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
						{
							objProperties.SetStnLineChars(46, iFontType);
						}
						else
						{
							objProperties.SetStnLineChars(42, iFontType);
						}
						// Sideways lines are fixed by width: 14 on the 420-dot line, 19 on the
						// wider ones.
						objProperties.SetStnLineCharsList(new int[] { 35, 42, 46}, iFontType);
						objProperties.SetStnSidewaysMaxLines(14, iFontType);
						break;
					case 80:
						iRecMaxWidthByDot = 576;
						// When the device reports 80 but XML named another size, font index 0 is
						// forced, giving 48 characters.
						if (m_iXmlRecPaperSize != iPrnDotPerLine)
						{
							m_aobjStationSetting[iFontType].SetFontIndex(0);
						}
						if (m_aobjStationSetting[iFontType].GetFontIndex() == 1)
						{
							objProperties.SetStnLineChars(57, iFontType);
						}
						else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
						{
							objProperties.SetStnLineChars(64, iFontType);
						}
						else
						{
							objProperties.SetStnLineChars(48, iFontType);
						}
						objProperties.SetStnLineCharsList(new int[] { 48, 57, 64}, iFontType);
						objProperties.SetStnSidewaysMaxLines(19, iFontType);
						break;
					default:
						// Any other device reading falls back to the XML paper size: 58 uses the
						// 420-dot table, anything else the 576-dot one, and the font index is
						// never forced here.
						if (m_iXmlRecPaperSize == 58)
						{
							iRecMaxWidthByDot = 420;
							if (m_aobjStationSetting[iFontType].GetFontIndex() == 1)
							{
								objProperties.SetStnLineChars(42, iFontType);
							}
							else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
							{
								objProperties.SetStnLineChars(46, iFontType);
							}
							else
							{
								objProperties.SetStnLineChars(35, iFontType);
							}
							objProperties.SetStnLineCharsList(new int[] { 35, 42, 46}, iFontType);
							objProperties.SetStnSidewaysMaxLines(14, iFontType);
						}
						else
						{
							iRecMaxWidthByDot = 576;
							if (m_aobjStationSetting[iFontType].GetFontIndex() == 1)
							{
								objProperties.SetStnLineChars(57, iFontType);
							}
							else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
							{
								objProperties.SetStnLineChars(64, iFontType);
							}
							else
							{
								objProperties.SetStnLineChars(48, iFontType);
							}
							objProperties.SetStnLineCharsList(new int[] { 48, 57, 64}, iFontType);
							objProperties.SetStnSidewaysMaxLines(19, iFontType);
						}
						break;
				}
			}
			else
			{
				// 42-character mode uses a 13-dot font A: 420/13 = 32, 420/10 = 42 and 420/9 = 46
				// on the narrow line, and 546/13 = 42, 546/10 = 54 and 546/9 = 60 on the wide one.
				switch (iPrnDotPerLine)
				{
					case 58:
						iRecMaxWidthByDot = 420;
						if (m_iXmlRecPaperSize != iPrnDotPerLine)
						{
							m_aobjStationSetting[iFontType].SetFontIndex(1);
						}
						if (m_aobjStationSetting[iFontType].GetFontIndex() == 0)
						{
							objProperties.SetStnLineChars(32, iFontType);
						}
						else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
						{
							objProperties.SetStnLineChars(46, iFontType);
						}
						else
						{
							objProperties.SetStnLineChars(42, iFontType);
						}
						objProperties.SetStnLineCharsList(new int[] { 32, 42, 46}, iFontType);
						objProperties.SetStnSidewaysMaxLines(14, iFontType);
						break;
					case 80:
						// 546 rather than 576 dots, so 42 font A characters of 13 dots fill the
						// line exactly: 42 × 13 = 546.
						iRecMaxWidthByDot = 546;
						if (m_iXmlRecPaperSize != iPrnDotPerLine)
						{
							m_aobjStationSetting[iFontType].SetFontIndex(0);
						}
						if (m_aobjStationSetting[iFontType].GetFontIndex() == 1)
						{
							objProperties.SetStnLineChars(54, iFontType);
						}
						else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
						{
							objProperties.SetStnLineChars(60, iFontType);
						}
						else
						{
							objProperties.SetStnLineChars(42, iFontType);
						}
						objProperties.SetStnLineCharsList(new int[] { 42, 54, 60}, iFontType);
						objProperties.SetStnSidewaysMaxLines(19, iFontType);
						break;
					default:
						if (m_iXmlRecPaperSize == 58)
						{
							iRecMaxWidthByDot = 420;
							if (m_aobjStationSetting[iFontType].GetFontIndex() == 1)
							{
								objProperties.SetStnLineChars(42, iFontType);
							}
							else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
							{
								objProperties.SetStnLineChars(46, iFontType);
							}
							else
							{
								objProperties.SetStnLineChars(32, iFontType);
							}
							objProperties.SetStnLineCharsList(new int[] { 32, 42, 46}, iFontType);
							objProperties.SetStnSidewaysMaxLines(14, iFontType);
						}
						else
						{
							iRecMaxWidthByDot = 546;
							if (m_aobjStationSetting[iFontType].GetFontIndex() == 1)
							{
								objProperties.SetStnLineChars(54, iFontType);
							}
							else if (m_aobjStationSetting[iFontType].GetFontIndex() == 2)
							{
								objProperties.SetStnLineChars(60, iFontType);
							}
							else
							{
								objProperties.SetStnLineChars(42, iFontType);
							}
							objProperties.SetStnLineCharsList(new int[] { 42, 54, 60}, iFontType);
							objProperties.SetStnSidewaysMaxLines(19, iFontType);
						}
						break;
				}
			}
			// Line width and page-mode area use the chosen width; the page area height is the same
			// 2400 passed to SetMaxPageHeight above.
			objProperties.SetStnLineWidth( iRecMaxWidthByDot, iFontType);
			objProperties.SetPageModeArea(new Size(iRecMaxWidthByDot, iMaxPageHeight), iFontType);
			//回転印刷可能な行数を更新する
			UpdateSidewaysMaxLines(iFontType);
			//回転印刷時の最大文字列を更新する
			UpdateSidewaysMaxChars(iFontType);

			// 変更印字設定構造体の生成
			// 独立した変更しか行わないプロパティ値は、すべてチェックを行わない指定とする
			long IndependentBits = 0x500L;

			// The printer setting is reset to a neutral state, buffer off, typeface 0 and an empty
			// typeface name, and then cloned into m_objDeviceSetting; only the clone receives
			// UpdateProperties(null).
			m_objPrinterSetting.SetIndependentProperties(IndependentBits);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iFontType);

			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
			try
			{
				// Applies the table's line characters through SetLineChars, which checks them
				// against the station's list and picks the font index; exceptions are swallowed so
				// a status update does not fail on them.
				SetLineChars(0,objProperties.GetStnLineChars(iFontType));
			}
			catch(Exception)
			{
			}
			// Recomputed last, after line characters and spacing may have changed.
			UpdateRecLinesToPaperCut();
		}

		//---------------------------------------
		/// <summary>
		/// UpdateExtentionFontProperties
		/// </summary>
		//---------------------------------------
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			// Same structure as UpdateProperties, but the 42-character flag is ignored and line
			// characters come from the extension font's default width instead of fixed tables.
			PrinterCommonProperties objProperties = m_objProperties;

			int iFontType = 0;
			int iEncodingDefinition = 64;
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsExtendCodepageAvailable() )
			{
				SetCharacterSetPropertiesByExtentionFont(iEncodingDefinition);
			}
			else
			{
				SetCharacterSetProperties(iEncodingDefinition);
			}
			// 用紙幅を取得
			int iPaperWidth =
				(int)m_objPrinterInit.GetDeviceSetting(3);
			int iMaxPageHeight = 2400;
			m_objCapStruct.SetMaxPageHeight( iMaxPageHeight, iFontType);
			// 印字幅を代入する
			int iPrnDotPerLine = (iPaperWidth & 0xFFFF) / 100;
			int iRecMaxWidthByDot = 576;
			// Only 58 narrows the line to 420 dots; 80 and every other reading use 576.
			switch (iPrnDotPerLine)
			{
				case 58:
					iRecMaxWidthByDot = 420;
					break;
				case 80:
					iRecMaxWidthByDot = 576;
					break;
				default:
					iRecMaxWidthByDot = 576;
					break;
			}

			// 外字のデフォルトフォント値（1:幅, 2:高さ）
			int iDefaultHorizontal = m_objExFontHelper.GetDefaultFontValue(iFontType, 1);
			int iDefaultVetical = m_objExFontHelper.GetDefaultFontValue(iFontType, 2);
			objProperties.SetStnLineWidth( iRecMaxWidthByDot, iFontType);
			// Characters per line are the line width divided by the default font width, for
			// example 576 / 16 = 36; the helper also supplies the list of line characters for this
			// width, and its default height becomes the line height.
			objProperties.SetStnLineChars(iRecMaxWidthByDot/iDefaultHorizontal, iFontType);
			objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iFontType,iRecMaxWidthByDot),iFontType);
			objProperties.SetStnLineHeight(iDefaultVetical, iFontType);
			UpdateSidewaysMaxLines(iFontType);
			objProperties.SetPageModeArea(new Size(iRecMaxWidthByDot, iMaxPageHeight), iFontType);

			// 変更印字設定構造体の生成
			// 独立した変更しか行わないプロパティ値は、すべてチェックを行わない指定とする
			long IndependentBits = 0x500L;

			// Same neutral printer setting and device-setting clone as in UpdateProperties.
			m_objPrinterSetting.SetIndependentProperties(IndependentBits);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iFontType);

			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
			try
			{
				// The computed default is applied directly instead of being read back from the
				// properties; exceptions are swallowed as in UpdateProperties.
				SetLineChars(0,iRecMaxWidthByDot/iDefaultHorizontal);
			}
			catch(Exception)
			{
			}
			UpdateRecLinesToPaperCut();
		}



		/// <summary>
		/// １次元・２次元バーコードシンボル設定を行う。
		/// </summary>
		protected override void SetBarCodeList()
		{
			// Every symbology is registered for station index 0, in call order. Several of these
			// values also appear in CheckBarCodeSize, where they raise the height limit from 255
			// dots to the maximum page height.
			int iStationIndex = 0; //バーコードはSlip局ではサポートしない

			AddBarCodeList(iStationIndex, 101);
			AddBarCodeList(iStationIndex, 102);
			AddBarCodeList(iStationIndex, 103);
			AddBarCodeList(iStationIndex, 103);
			AddBarCodeList(iStationIndex, 104);
			AddBarCodeList(iStationIndex, 104);
			AddBarCodeList(iStationIndex, 108);
			AddBarCodeList(iStationIndex, 106);
			AddBarCodeList(iStationIndex, 107);
			AddBarCodeList(iStationIndex, 109);
			AddBarCodeList(iStationIndex, 110);
			AddBarCodeList(iStationIndex, 123);
			AddBarCodeList(iStationIndex, 204);
			AddBarCodeList(iStationIndex, 201);
			AddBarCodeList(iStationIndex, 504);
			AddBarCodeList(iStationIndex, 505);
			AddBarCodeList(iStationIndex, 120);
			AddBarCodeList(iStationIndex, 131);
			AddBarCodeList(iStationIndex, 132);
			AddBarCodeList(iStationIndex, 133);
			AddBarCodeList(iStationIndex, 134);
			AddBarCodeList(iStationIndex, 506);
			AddBarCodeList(iStationIndex, 507);
			AddBarCodeList(iStationIndex, 508);
			AddBarCodeList(iStationIndex, 509);
			AddBarCodeList(iStationIndex, 510);
			AddBarCodeList(iStationIndex, 13172839);
			AddBarCodeList(iStationIndex, 13172840);
			AddBarCodeList(iStationIndex, 13172837);
			AddBarCodeList(iStationIndex, 13172838);
			AddBarCodeList(iStationIndex, 13172867);
			AddBarCodeList(iStationIndex, 13173242);
			AddBarCodeList(iStationIndex, 13173244);
			AddBarCodeList(iStationIndex, 13173245);
			AddBarCodeList(iStationIndex, 13172869);
			AddBarCodeList(iStationIndex, 13173243);
			AddBarCodeList(iStationIndex, 13172868);
			AddBarCodeList(iStationIndex, 13173246);
			AddBarCodeList(iStationIndex, 13172870);
			AddBarCodeList(iStationIndex, 13172856);
			AddBarCodeList(iStationIndex, 202);
			AddBarCodeList(iStationIndex, 501);
			AddBarCodeList(iStationIndex, 502);
			AddBarCodeList(iStationIndex, 503);
			AddBarCodeList(iStationIndex, 201);
			AddBarCodeList(iStationIndex, 504);
			AddBarCodeList(iStationIndex, 505);
			AddBarCodeList(iStationIndex, 206);
			AddBarCodeList(iStationIndex, 203);
		}

		//--------------------------
		// PrinterCommonProperties
		//--------------------------
		/// <summary>
		/// プロパティ値の初期化（共通部分）
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			// Creates new objects for the property holder, the Unicode printer setting and both
			// station settings, so values set earlier on the old objects are discarded.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();
			m_aobjStationSetting[1] = new CommonStationSetting();

			PrinterCommonProperties objProperties = m_objProperties;
			
			// ＜電源通知機能＞
			int iWorkOut = m_objPort.GetCapPowerStatus();
			// Port power capability 1 maps to Standard, 2 to Advanced and any other value to None.
			switch(iWorkOut)
			{
				case 1:
					CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				case 2:
					CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				default:
					CommonProperties.CapPowerReporting=PowerReporting.None;
					break;
			}

			// stats機能チェック
			objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

			// キャラクタセット（Unicode）
			objProperties.SetCapCharacterSet(997);

			// 同時動作はサポートしない
			objProperties.SetCapConcurrentJrnRec(false);
			objProperties.SetCapConcurrentJrnSlp(false);
			objProperties.SetCapConcurrentRecSlp(false);

			// カバーセンサを持つ
			objProperties.SetCapCoverSensor(true);

			// 常にtrue
			objProperties.SetCapMapCharacterSet(true);

			// トランザクション印字はサポート
			objProperties.SetCapTransaction(true);

			// プロパティの初期化
			objProperties.SetCheckHealthText("");

			// Runtime state starts closed: not claimed, not enabled, events not frozen, output ID
			// 0.
			objProperties.SetClaimed(false);

			objProperties.SetDeviceEnabled(false);

			objProperties.SetFreezeEvents(false);

			objProperties.SetOutputID(0);

			objProperties.SetPowerNotify(0);
		
			objProperties.SetState(2);

			// プロパティのデフォルト設定
			objProperties.SetAsyncMode(false);

			objProperties.SetCartridgeNotify(0);
	
			// 印刷文字コード値（Unicode）
			objProperties.SetCharacterSet(997);

			// 印刷文字コード値のリスト
			int[] iMapCharacterSetList = new int[]{
				120, 
				121, //Shift－JIS
				126, //GB18030
				130, //KS5601
				131, //Big5
				150, 
				151, 
				152, //UTF8
				153, //簡体字
				154, //繁体字
				155, //JIS X 208
				437, 
				720,
				737, 
				775, 
				850, 851, 852, 853, 
				855, 857, 858, 
				860, 861, 862, 863, 864, 865,
				866, 869, 
				997, 998, 999, //Unicode
				1098,          //Unicode Cyrillic
				1125,          //Ukrainian language 
				1250, 1251, 1252, 1253, 1254, 1255,
				1256, 1257, 1258};
			// This list is replaced right away: SetCharacterSetProperties at the end of the method
			// installs its own list and picks CharacterSet from it.
			objProperties.SetCharacterSetList(iMapCharacterSetList);

			// 蓋の開閉状態
			// TRUE:Open FALSE:Close
			objProperties.SetCoverOpen(false);

			// エラーレベル
			objProperties.SetErrorLevel(1);

			// エラーの発生している局の初期化
			objProperties.SetErrorStation(0);

			// エラー文字列
			objProperties.SetErrorString("");
			
			objProperties.SetFlagWhenIdle(false);

			// フォント名
			objProperties.SetFontTypefaceList(new string[] {""});

			objProperties.SetMapCharacterSet(true);

			// 単位の初期化（ドット）
			objProperties.SetMapMode(1);

			// 回転印刷の方法の初期値
			objProperties.SetRotateSpecial(1);

			objProperties.SetPageModeStation(0);

			//Cap値の設定変更（共用部分）
			SetCharacterSetProperties(64);
		}

		/// <summary>
		/// プロパティ値の初期化（外字タイプ１部分）
		/// </summary>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			// The helper is built from the eight strings InitializeSettingExtentionFont read and
			// the current character set list. Several methods, UpdateProperties and
			// InitializeUsingCommand among them, use m_objExFontHelper without a null check, while
			// SetLineChars and SetRecCharcterFontInfo test it first.
			PrinterCommonProperties objProperties = m_objProperties;

			// 機器のフォント情報用
			m_objExFontHelper = new ExtentionFontHelper();
			m_objExFontHelper.InitInstance(m_strXMLExFontCount,
											m_strXMLExFontHeight,
											m_strXMLExFontWidht,
											m_strXMLExFontBaseLine,
											m_strXMLExFontLineFeed,
											m_strXMLExFontCodePage,
											m_strXMLExFontRegistered,
											m_strXMLExFontStation,
											objProperties.GetCharacterSetList());

			// 独自コードページをサポートしているか
			if (m_objExFontHelper.IsExtendCodepageAvailable()||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0))
			{
				// 印刷文字コードに拡張コードページをセットする
				objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}
		}
		
		/// <summary>
		/// プロパティ値の初期化（外字固有部分）
		/// </summary>
		protected override void InitializePropertiesByExtentionFont()
		{
			// Sets up the extension-font line layout for station 0 only, then, when the helper has
			// an extended code page, installs its printable set as CharacterSetList.
			InitializeStPropertiesByExtentionFont(0);
			if (m_objExFontHelper.IsExtendCodepageAvailable())
			{
				m_objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}
		}

		/// <summary>
		/// プロパティ値の初期化（外字固有部分）
		/// </summary>
		protected void InitializeStPropertiesByExtentionFont(int iStIndex)
		{
			int iIndex = iStIndex;

			PrinterCommonProperties objProperties = m_objProperties;
			// Does nothing unless the station uses a replacing extension font; the line width read
			// here must already be set, since every count below is derived from it.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iIndex))
			{
				// 外字のデフォルトフォント値（1:幅, 4:行送り）
				int iRecMaxWidthByDot = objProperties.GetStnLineWidth(iIndex);
				int defaultMaxPageHeight = 2400;
				// Line characters are the line width over the helper's default font width, for
				// example a 576-dot line with a 16-dot font gives 36 characters.
				int iRecLineChars = iRecMaxWidthByDot /m_objExFontHelper.GetDefaultFontValue( iIndex, 1);
				objProperties.SetStnLineChars(iRecLineChars, iIndex);
				objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList( iIndex, iRecMaxWidthByDot), iIndex);
				objProperties.SetStnLineHeight(m_objCapStruct.GetDefaultCharHeight(iIndex), iIndex);
				// A zero line feed from the helper is replaced by the XML receipt line spacing.
				int iValue = m_objExFontHelper.GetDefaultFontValue( iIndex, 4);
				if (iValue == 0)
				{
					iValue = m_iXmlRecLineSpacing;
				}
				objProperties.SetStnLineSpacing(iValue, iIndex);
				// Sideways characters are the 2400-dot page height over the font width, for
				// example 2400 / 12 = 200.
				int iRecSidewaysMaxChars = defaultMaxPageHeight / m_objExFontHelper.GetDefaultFontValue( iIndex, 1);
				objProperties.SetStnSidewaysMaxChars(iRecSidewaysMaxChars, iIndex);
				UpdateSidewaysMaxLines(iIndex);
			}
		}
		#endregion

		#region UPOS COMMON Members

		/// <summary>
		/// プリンタ初期化メソッドから呼ばれる、使用するプリントコマンドの初期化
		/// Unicodeモジュールの初期化に使用する。
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			// Unicode制御に使用する外字のキャラクタセットを取得
			int[] iExtenedBlankPage = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
			// Builds the blank-page code list: the helper's flexible-only code pages for station 0
			// followed by 255 and 254. Helper output {a, b} becomes {a, b, 255, 254}; a null
			// result becomes just {255, 254}.
			int[] iBlankPageCode;
			if (iExtenedBlankPage != null)
			{
				iBlankPageCode = new int[iExtenedBlankPage.Length + 2];
				for (int i = 0; i < iExtenedBlankPage.Length; i++)
				{
					iBlankPageCode[i] = iExtenedBlankPage[i];
				}
			}
			else
			{
				iBlankPageCode = new int[2];
			}

			iBlankPageCode[iBlankPageCode.Length - 2] = 255;
			iBlankPageCode[iBlankPageCode.Length - 1] = 254;
			// If the Unicode module cannot be enabled with the device info file and these code
			// lists, a Failure PosControlException stops initialization before any receipt command
			// is registered.
			if (! UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), iBlankPageCode))
			{
				throw new PosControlException("Failed to load the JNI.", ErrorCode.Failure, 0);
			}

			// Runs only after the module was enabled, so receipt commands are never registered
			// without it.
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// プリンタ初期化メソッドから呼ばれる、使用するプリントコマンドの初期化(receipt局)
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			// Fills m_objCapStruct for station 0, builds the three font descriptions, registers
			// command strings with station 0's command setter, reapplies the extension-font
			// character set and rebuilds the melody table. The capability structure and command
			// setter are used without null checks, so CreateCommandInstance must already have
			// created them.
			int iStationIndex = 0;

			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
			// Font A is 12 dots wide normally and 13 dots in 42-character mode; the line tables in
			// UpdateProperties and InitializeReceiptProperties divide line widths by these widths.
			if ( ! m_b42CharcterMode)
			{
				m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
			}
			else
			{
				m_objCapStruct.SetDefaultCharWidth(13, iStationIndex);
			}
			m_objCapStruct.SetCapAlignment(true, iStationIndex);
			m_objCapStruct.SetBaseLineDots(21, iStationIndex);
			m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
			m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
			m_objCapStruct.SetCapShading(false, iStationIndex);
			m_objCapStruct.SetCutterType(32, iStationIndex);
			m_objCapStruct.SetDistanceHeadToCutter(116,iStationIndex);
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
			//常にサーマル機のモデルである
			m_objCapStruct.SetHeadType(3, iStationIndex);
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
			m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
			m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
			m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
			m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
			m_objCapStruct.SetPrintDpiX(203, iStationIndex);
			m_objCapStruct.SetPrintDpiY(203, iStationIndex);
			m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
			m_objCapStruct.SetStationPresent(true, iStationIndex);
			m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
			m_objCapStruct.SetARPInstall(1, iStationIndex);
			int iMaxPageHeight = 2400;
			m_objCapStruct.SetMaxPageHeight( iMaxPageHeight, iStationIndex);
			m_objCapStruct.SetStrikeThrough(true, iStationIndex);
			// フォント情報の作成
			if ( ! m_b42CharcterMode)
			{

				// Fonts B and C start as clones of A, so any field not set on them afterwards
				// keeps A's value.
				CharacterInformationStruct objFontInfoA = new CharacterInformationStruct();
				objFontInfoA.SetFontType(0);
				objFontInfoA.SetWidth(12);
				objFontInfoA.SetHeight(24);
				objFontInfoA.SetUnit(0);
				objFontInfoA.SetKanjiWidth(24);
				objFontInfoA.SetKanjiHeight(24);
				objFontInfoA.SetKanjiUnit(0);

				CharacterInformationStruct objFontInfoB =
					(CharacterInformationStruct)objFontInfoA.Clone();
				objFontInfoB.SetFontType(1);
				objFontInfoB.SetWidth(10);
				objFontInfoB.SetHeight(24);
				objFontInfoB.SetUnit(0);
				objFontInfoB.SetKanjiWidth(20);
				objFontInfoB.SetKanjiHeight(24);
				objFontInfoB.SetKanjiUnit(0);
				// フォントC
				CharacterInformationStruct objFontInfoC =
					(CharacterInformationStruct)objFontInfoA.Clone();
				objFontInfoC.SetFontType(2);
				objFontInfoC.SetWidth(9);
				objFontInfoC.SetHeight(17);
				objFontInfoC.SetUnit(0);
				//全角文字の時
				if (m_iXmlDefaultCodePage == 932)
				{
					// Kanji metrics follow the XML default code page, not the current
					// CharacterSet: 932 narrows B and C kanji to 20 by 24, 949 shrinks them to 16
					// by 16, and any other value keeps them at A's kanji size.
					// SetRecCharcterFontInfo applies matching sizes later, keyed on CharacterSet.
					m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
					objFontInfoA.SetKanjiWidth(24);
					objFontInfoA.SetKanjiHeight(24);
					objFontInfoA.SetKanjiUnit(0);
					objFontInfoB.SetKanjiWidth(20);
					objFontInfoB.SetKanjiHeight(24);
					objFontInfoB.SetKanjiUnit(0);
					objFontInfoC.SetKanjiWidth(20);
					objFontInfoC.SetKanjiHeight(24);
					objFontInfoC.SetKanjiUnit(0);
				}
				else if (m_iXmlDefaultCodePage == 949)
				{
					m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
					objFontInfoA.SetKanjiWidth(24);
					objFontInfoA.SetKanjiHeight(24);
					objFontInfoA.SetKanjiUnit(0);
					objFontInfoB.SetKanjiWidth(16);
					objFontInfoB.SetKanjiHeight(16);
					objFontInfoB.SetKanjiUnit(0);
					objFontInfoC.SetKanjiWidth(16);
					objFontInfoC.SetKanjiHeight(16);
					objFontInfoC.SetKanjiUnit(0);
				}
				else
				{
					m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
					objFontInfoA.SetKanjiWidth(24);
					objFontInfoA.SetKanjiHeight(24);
					objFontInfoA.SetKanjiUnit(0);
					objFontInfoB.SetKanjiWidth(24);
					objFontInfoB.SetKanjiHeight(24);
					objFontInfoB.SetKanjiUnit(0);
					objFontInfoC.SetKanjiWidth(24);
					objFontInfoC.SetKanjiHeight(24);
					objFontInfoC.SetKanjiUnit(0);
				}
				m_objCapStruct.SetFontInfo(objFontInfoA, 0, iStationIndex);
				m_objCapStruct.SetFontInfo(objFontInfoB, 1, iStationIndex);
				m_objCapStruct.SetFontInfo(objFontInfoC, 2, iStationIndex);
			}
			else
			{
				// Same structure for 42-character mode, with font A at 13 dots and its kanji at 26
				// dots, so 21 kanji fill the 546-dot line exactly (21 × 26 = 546).
				CharacterInformationStruct objFontInfoA = new CharacterInformationStruct();
				objFontInfoA.SetFontType(0);
				objFontInfoA.SetWidth(13);
				objFontInfoA.SetHeight(24);
				objFontInfoA.SetUnit(0);
				objFontInfoA.SetKanjiWidth(26);
				objFontInfoA.SetKanjiHeight(24);
				objFontInfoA.SetKanjiUnit(0);

				CharacterInformationStruct objFontInfoB =
					(CharacterInformationStruct)objFontInfoA.Clone();
				objFontInfoB.SetFontType(1);
				objFontInfoB.SetWidth(10);
				objFontInfoB.SetHeight(24);
				objFontInfoB.SetUnit(0);
				objFontInfoB.SetKanjiWidth(24);
				objFontInfoB.SetKanjiHeight(24);
				objFontInfoB.SetKanjiUnit(0);
				// フォントC
				CharacterInformationStruct objFontInfoC =
					(CharacterInformationStruct)objFontInfoA.Clone();
				objFontInfoC.SetFontType(2);
				objFontInfoC.SetWidth(9);
				objFontInfoC.SetHeight(17);
				objFontInfoC.SetUnit(0);
				//全角文字の時
				if (m_iXmlDefaultCodePage == 932)
				{
					m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
					objFontInfoA.SetKanjiWidth(26);
					objFontInfoA.SetKanjiHeight(24);
					objFontInfoA.SetKanjiUnit(0);
					objFontInfoB.SetKanjiWidth(20);
					objFontInfoB.SetKanjiHeight(24);
					objFontInfoB.SetKanjiUnit(0);
					objFontInfoC.SetKanjiWidth(20);
					objFontInfoC.SetKanjiHeight(24);
					objFontInfoC.SetKanjiUnit(0);
				}
				else if (m_iXmlDefaultCodePage == 949)
				{
					m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
					objFontInfoA.SetKanjiWidth(26);
					objFontInfoA.SetKanjiHeight(24);
					objFontInfoA.SetKanjiUnit(0);
					objFontInfoB.SetKanjiWidth(16);
					objFontInfoB.SetKanjiHeight(16);
					objFontInfoB.SetKanjiUnit(0);
					objFontInfoC.SetKanjiWidth(16);
					objFontInfoC.SetKanjiHeight(16);
					objFontInfoC.SetKanjiUnit(0);
				}
				else
				{
					m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
					objFontInfoA.SetKanjiWidth(26);
					objFontInfoA.SetKanjiHeight(24);
					objFontInfoA.SetKanjiUnit(0);
					objFontInfoB.SetKanjiWidth(26);
					objFontInfoB.SetKanjiHeight(24);
					objFontInfoB.SetKanjiUnit(0);
					objFontInfoC.SetKanjiWidth(26);
					objFontInfoC.SetKanjiHeight(24);
					objFontInfoC.SetKanjiUnit(0);
				}
				m_objCapStruct.SetFontInfo(objFontInfoA, 0, iStationIndex);
				m_objCapStruct.SetFontInfo(objFontInfoB, 1, iStationIndex);
				m_objCapStruct.SetFontInfo(objFontInfoC, 2, iStationIndex);

			}
			//外字もあるなら外字情報で上書き
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				// The structure the helper returns replaces m_objCapStruct, so the font entries
				// SetLineChars and SetRecCharcterFontInfoByExtentionFont read come from the
				// helper.
				m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
			}

			// コマンド生成部にデバイスケーパビリティを登録
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
			//特殊コマンドの登録(Receipt用)
			try
			{
				// ESC a n
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
				// ESC E n
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
				// Clear  Data
				m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
				// Clear Error
				m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
				// ESC t n
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
				// The color command is registered only when XML enables two-color printing;
				// otherwise an empty command is registered.
				if ( m_bXmlTwoColor)
					m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\u00000"); //GS ( N
				else
					m_aobjCommandSetter[iStationIndex].SetCommandColor("");
				// GS　V　m
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
				// ESC M n
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001BM");
				// GS ! n
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
				// ESC M n
				m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");
				// GS g 2
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
				// DLE EOT n
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
				// ESC R n
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
				//FS - n
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
				// GS L nL nH
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
				// ESC d 1
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
				// ESC L  ESC W
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
				// CAN
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
				// FF
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
				// ESC c 5 n 
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
				// ESC $ nL nH
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\u001B$");
				// GS $ nL nH
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\u001D$");
				// FS p n m
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001Cp");
				// GS ( L pL pH fn m kc1 kc2
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\u001D(L\u0006");
				// ESC d n
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
				// GS b n
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
				// GS g 0
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
				// GS B n
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
				// ESC = x
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
				// ESC 3 n
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
				// ESC - n
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
				// ESC J n
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
				// ESC { n
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
				//   [Page Mode]
				// ESC L
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\u001BL");
				// CAN
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
				// ESC T n
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
				// ESC W xL xH yL yH dxL dxH dyL dyH
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
				
				//フォントタイプ指定（漢字時）
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\u001C(A\u0002\u00000");
				//メロディコマンド
				m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\u001B(A\u0003\u0000a");

				// GS V
				m_aobjCommandSetter[iStationIndex].SetReservedCutCommand("\u001DV");
			}
			catch (IllegalParameterException exception)
			{
				// A rejected command string becomes a PosControlException with error code -1, and
				// the setup after this block does not run.
				throw new PosControlException(exception.Message, (ErrorCode)(-1), exception);
			}

			//---------------------------------------
			// 外字モード専用
			//---------------------------------------
			SetCharacterSetPropertiesByExtentionFont(64);

			// 旋律パラメータテーブルの作成
			m_iMelodyParameter = new int[7][];
			// The table is rebuilt on every call as seven rows of three integers, replacing any
			// previous table.
			m_iMelodyParameter[0] = new int[3] {1,1,1200};
			m_iMelodyParameter[1] = new int[3] {2,2,1200};
			m_iMelodyParameter[2] = new int[3] {3,3,1500};
			m_iMelodyParameter[3] = new int[3] {4,4,800};
			m_iMelodyParameter[4] = new int[3] {5,5,1200};
			m_iMelodyParameter[5] = new int[3] {100,6,600};
			m_iMelodyParameter[6] = new int[3] {101,7,600};
		}

		//----------------------------------------
		// Line実装
		//----------------------------------------
		/// <summary>
		/// 局の１行の文字数設定処理
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="iLineChars"></param>
		protected override void SetLineChars(int iStationIndex, int iLineChars)
		{
			// Checks iLineChars, picks a font index and stores line characters, spacing and font
			// index for the station. In 42-character mode iWork holds the distance from each list
			// entry to the request and is reused later when the font is picked.
			int[] iaLineChars = GetLineCharsList(iStationIndex);
			int iSetIdx = 0;
			int iLineSpacing = 0;
			int[] iWork = new int[iaLineChars.Length];

			// 通常の文字数モードに入っているとき
			if ( ! m_b42CharcterMode)
			{
				// Normal mode accepts 1 up to the list's last entry, taken as the maximum; with
				// {48, 57, 64} a request of 65 throws Illegal with extended code 1004.
				if ((iLineChars <= 0) || (iLineChars > iaLineChars[iaLineChars.Length -1]))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}
			// 42文字モードに入っているとき
			else
			{
				// iWork[i] is list[i] minus the request, so a non-negative value means entry i can
				// hold it; for {42, 54, 60} and 50 this gives {-8, 4, 10}.
				for(int i = 0; i <= iaLineChars.Length-1; i++)
				{
					iWork[i] = iaLineChars[i] - iLineChars;
				}

				for (int i = 0; i <= iWork.Length - 1; i++)
				{
					// Tracks the largest entry that can hold the request, starting from index 0;
					// in the example it ends at index 2, value 60.
					if ((iWork[i] >= 0) && (iaLineChars[iSetIdx] < iaLineChars[i]))
					{
						iSetIdx = i;
					}
				}

				// Rejects zero, negative values and requests beyond that entry; with {42, 54, 60},
				// 61 leaves the index at 0 and fails because 61 > 42.
				if ((iLineChars <= 0) || (iLineChars > iaLineChars[iSetIdx]))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}

			//外字があるなら、指定された文字数と一致する外字フォントを探す
			if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				// For a replacing extension font the fixed list is not used to choose: each
				// ExtentionCharacterStruct in the capability structure is tried, its characters
				// per line being the station line width over the font width.
				bool isFind = false;
				int iMatchChars = 0;
				int iMatchLineFeed = 0;
				iSetIdx = 0;

				while(true)
				{
					// The walk stops at the first index for which GetFontInfo returns null, so
					// font entries are expected at consecutive indexes.
					CharacterInformationStruct info = m_objCapStruct.GetFontInfo( iSetIdx, iStationIndex);
					if (info == null)
					{
						break;
					}
					if (info is ExtentionCharacterStruct)
					{
						// For example a 576-dot line and a 12-dot font give 48 characters; the
						// widest count and its line feed are kept as the fallback.
						int iPeriod = m_objProperties.GetStnLineWidth(iStationIndex) / info.GetWidth();
						if (iPeriod > iMatchChars)
						{
							iSetIdx = 0;
							iMatchChars = iPeriod;
							iMatchLineFeed =  ((ExtentionCharacterStruct)info).GetLineFeed();
						}
						// An exact match ends the search; iSetIdx then holds the font's print
						// command value, not its position, and that value is stored as the font
						// index below.
						if (iLineChars == iPeriod)
						{
							iSetIdx = ((ExtentionCharacterStruct)info).GetPrintCommand();
							iLineSpacing = ((ExtentionCharacterStruct)info).GetLineFeed();
							isFind = true;
							break;
						}
					}
					iSetIdx++;
				}
				// 外字フォントが見つからなかったので、
				// 文字数と行送りの数値を最大の文字数の外字フォントのものにする。
				if (! isFind)
				{
					// With no exact match the request is replaced by the widest font's character
					// count and line feed, and font index 0 is used.
					iSetIdx = 0;
					iLineChars = iMatchChars;
					iLineSpacing = iMatchLineFeed;
				}
				// A zero line feed from the chosen font falls back to the XML receipt line
				// spacing.
				if (iLineSpacing == 0)
				{
					iLineSpacing = m_iXmlRecLineSpacing;
				}
			}
			else
			{
				// Without an extension font the station's current line spacing is kept.
				iLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);
				if ( ! m_b42CharcterMode)
				{
					// Normal mode rounds the request up to the first list entry that can hold it,
					// for example 40 with {35, 42, 46} becomes 42 at index 1.
					for (iSetIdx = 0; iSetIdx < iaLineChars.Length; iSetIdx++)
					{
						if (iLineChars <= iaLineChars[iSetIdx])
						{
							//指定値を印字可能な文字数に変更
							iLineChars = iaLineChars[iSetIdx];
							break;
						}
					}
				}
				else
				{
					//指定値との差が最も小さいフォント番号を取得
					iSetIdx = 0;
					// 42-character mode picks the entry with the smallest non-negative difference;
					// for {42, 54, 60} and 50 the differences {-8, 4, 10} select index 1, giving
					// 54 characters.
					for (int i = 0; i <= iWork.Length - 1; i++)
					{
						if (iWork[i] >= 0)
						{
							if (iWork[iSetIdx] < 0)
							{
								iSetIdx = i;
							}
							if (iWork[iSetIdx] > iWork[i])
							{
								iSetIdx = i;
							}
						}
					}
					iLineChars = iaLineChars[iSetIdx];
				}
			}
			//行設定の為のフォント番号を設定する
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iSetIdx);
			m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
			m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(iLineSpacing);
			SetCharcterFontInfo(iStationIndex);
			if (m_objExFontHelper != null)
			{
				// When an extension-font helper exists, the printer setting's character set is
				// resynchronized with the property.
				m_objPrinterSetting.SetCharacterSet( m_objProperties.GetCharacterSet());
			}
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// 記録紙の文字情報の設定
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			// A replacing extension font on station 0 hands the work to
			// SetRecCharcterFontInfoByExtentionFont, which reads metrics from the font entry
			// instead of the tables below.
			if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				SetRecCharcterFontInfoByExtentionFont();
				return;
			}
			// Base handling runs first; the values below then overwrite line height and character
			// metrics for station 0.
			base.SetRecCharcterFontInfo();
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;
			
			// Metrics are chosen by mode, by the current CharacterSet (932, 949 or other) and by
			// font index 0, 1 or 2; any other font index leaves them as they are. Single-byte
			// widths of 12, 10 and 9 dots, or 13, 10 and 9 in 42-character mode, match the font
			// descriptions from InitializeRecUsingCommand.
			if ( ! m_b42CharcterMode)
			{
				//日本語（CP932）の時
				if (m_objProperties.GetCharacterSet() == 932)
				{
					// For 932, font A has 24-dot double-byte characters while B and C use 20 dots;
					// font C also drops the line height to 17 with its baseline at 16.
					switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24 , iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 2:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						default:
							break;
					}
				}
				//韓国語（CP949）の時
				else if (m_objProperties.GetCharacterSet() == 949)
				{
					// For 949, fonts B and C use 16 by 16 double-byte characters with the baseline
					// at 15.
					switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
							break;
						case 2:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
							break;
						default:
							break;
					}
				}
				else
				{
					switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 2:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						default:
							break;
					}
				}
			}
			else
			{
				//日本語（CP932）の時
				if (m_objProperties.GetCharacterSet() == 932)
				{
					// 42-character mode differs in font A, with 13-dot single-byte and 26-dot
					// double-byte characters; for code pages other than 932 and 949 every font
					// keeps 26-dot double-byte characters.
					switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24 , iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 2:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						default:
							break;
					}
				}
				//韓国語（CP949）の時
				else if (m_objProperties.GetCharacterSet() == 949)
				{
					switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
							break;
						case 2:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
							break;
						default:
							break;
					}
				}
				else
				{
					switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 2:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						default:
							break;
					}
				}
			}
			// Pushes the station values into the printer setting after whichever branch ran.
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// 外字対応のSetRecCharcterFontInfo
		/// </summary>
		protected virtual void SetRecCharcterFontInfoByExtentionFont()
		{
			PrinterCommonProperties  objProperties = m_objProperties;
			int iStationIndex = 0;
			// Reads the font entry at the station's current font index; a null entry leaves the
			// metrics unchanged, but SetPrinterSetting still runs.
			int iIndex = m_aobjStationSetting[iStationIndex].GetFontIndex();
			ExtentionCharacterStruct info = (ExtentionCharacterStruct) m_objCapStruct.GetFontInfo(
				iIndex, iStationIndex);
			if (info != null)
			{
				objProperties.SetStnLineHeight(info.GetHeight(), iStationIndex);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(info.GetHeight());
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(info.GetWidth());
				// A baseline of 0 is derived from the height: 17 gives 16 and 24 gives 21, the
				// values of the built-in fonts; other heights leave the baseline as it was.
				if ( info.GetBaseLine() != 0)
				{
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine( info.GetBaseLine());
				}
				else
				{
					int height = info.GetHeight();
					switch (height)
					{
						case 17:
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							break;
						case 24:
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							break;
					}
				}
				// A zero line feed uses the XML receipt line spacing instead.
				if (info.GetLineFeed() == 0)
				{
					m_aobjStationSetting[iStationIndex].SetLineSpacing(m_iXmlRecLineSpacing);
				}
				else
				{
					m_aobjStationSetting[iStationIndex].SetLineSpacing(info.GetLineFeed());
				}
			}
			SetPrinterSetting(iStationIndex);
		}


		/// <summary>
		/// 内部コードのリスト
		/// </summary>
		protected override void SetInternalCharList()
		{
			// Five code pages are registered, each paired with the second value
			// AddInternalCharList receives.
			AddInternalCharList(932, 8);
			AddInternalCharList(130, 16);
			AddInternalCharList(131, 16);
			AddInternalCharList(864, 17);
			AddInternalCharList(1098, 17);
		}

		/// <summary>
		/// バーコードの実行
		/// </summary>
		/// <param name="station"></param>
		/// <param name="data"></param>
		/// <param name="symbology"></param>
		/// <param name="height"></param>
		/// <param name="width"></param>
		/// <param name="alignment"></param>
		/// <param name="textPosition"></param>
		protected override void PrintBarCode(PrinterStation station,
			string data,
			BarCodeSymbology symbology,
			int height,
			int width,
			Opos.PointOfService.BarCodeAlignment alignment,
			BarCodeTextPosition textPosition)
		{
			// The whole call holds the instance lock, so it cannot run at the same time as
			// DirectIO, which locks the same object. With m_BarCodeImageStruct null the barcode is
			// printed; otherwise the same checks run but the result is drawn into that image
			// structure and nothing is sent.
			lock (this)
			{
			if (m_BarCodeImageStruct == null)
			{
				int iStation = (int)station;
				int iSymbology = (int)symbology;
				int iAlignment = (int)alignment;
				int iTextPosition = (int)textPosition;
				CheckOpenClaimEnable();
				// CheckInitialized runs only outside compatible mode; the image branch below skips
				// it altogether.
				if ( ! m_bCompatibleMode)
				{
					CheckInitialized();
				}
				int iStationIndex = GetStationIndex(iStation);
				// Journal requests fail with extended code 1004, and stations without barcode
				// capability with 1003.
				if (station == PrinterStation.Journal)
				{
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if ( ! GetCapBarCode(iStationIndex))
				{
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}
				// In page mode the station must also support page-mode barcodes, or extended code
				// 1003 is raised.
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					if ( ! CheckPageModePrintBarcode(iStationIndex))
					{
						throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
					}
				}

				//---- パラメータが正しいかチェック ----*/
				int diyHeight = height;
				int diyWidth = width;
				int diyAlignment = iAlignment;
				// 共通の引数チェックを行う。
				CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, diyHeight, diyWidth, diyAlignment, iTextPosition);

				// Map mode 1 is dots, the unit InitializeCommonProperties sets; in other modes
				// only positive height, width and alignment are converted, so the negative
				// alignment values pass through untouched. Height uses the vertical DPI, width and
				// alignment the horizontal one.
				int diyMapMode = m_objProperties.GetMapMode();
				if (diyMapMode != 1)
				{
					if (diyHeight > 0)
					{
						diyHeight = UnitConversion.ConvertMapToDot(height, diyMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
					}
					if (diyWidth > 0)
					{
						diyWidth = UnitConversion.ConvertMapToDot(width, diyMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
					if (diyAlignment > 0)
					{
						diyAlignment = UnitConversion.ConvertMapToDot(iAlignment, diyMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
				}
				// コードタイプ別に、印刷可能な文字か、サイズがあっているかどうかチェックを行う。
				byte[] bData = null;
				// Any PosControlException from the conversion is replaced by a data-illegal error
				// with extended code 1004.
				try
				{
					bData = ConvertBarCodeData(data, iSymbology);
				}
				catch (PosControlException)
				{
					throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				//ページモード中の時
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					// Page-mode barcodes are built with alignment 0 and the rotation taken from
					// the page-mode print direction; the converted alignment goes separately to
					// ExecutePageModePrintBarcode, and the method returns without recording
					// statistics.
					BaseBarCodeCommandCreator objBarCodeInstance1 = CreateBarCodeInstance(
						iStationIndex,
						diyHeight,
						diyWidth,
						0,
						iTextPosition,
						GetRotateModeFromPageModeDirection(iStationIndex));

					if (objBarCodeInstance1 != null)
					{
						PrinterCommonProperties objProProperties = m_objProperties;
						objBarCodeInstance1.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
						objBarCodeInstance1.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));
						objBarCodeInstance1.SetPrintAreaX(objProProperties.GetStnLineWidth(iStationIndex));
						objBarCodeInstance1.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));
						if (textPosition != BarCodeTextPosition.None)
						{
							// The HRI width is the default character width times the data length,
							// for example 12 × 13 characters = 156 dots; without HRI text both
							// sizes are 0.
							objBarCodeInstance1.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * data.Length);
							objBarCodeInstance1.SetHRIFontSizeY(objProProperties.GetStnLineHeight(iStationIndex));
						}
						else
						{
							objBarCodeInstance1.SetHRIFontSizeX(0);
							objBarCodeInstance1.SetHRIFontSizeY(0);
						}
					}
					ExecutePageModePrintBarcode(iStationIndex, iSymbology, diyAlignment, bData,
						objBarCodeInstance1);
					return;
				}
				int iRPMode = 1;

				bool isSideways = false;
				bool isRotateSupport = false;
				bool isSwitchMode = false;
				// Rotation starts from RotateSpecial; only an active rotation that also rotates
				// barcodes supplies its own mode, and a 90-degree rotation marks the barcode as
				// sideways.
				iRPMode = m_objProperties.GetRotateSpecial();
				if (m_aobjRotatePrint[iStationIndex] != null)
				{
					// 回転印刷中でバーコードの回転指定がある場合
					if (m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
					{
						iRPMode = m_aobjRotatePrint[iStationIndex].GetMode();
						// 横印刷中?
						if (m_aobjRotatePrint[iStationIndex].IsRotate90())
						{
							isSideways = true;
						}
					}
				}

				// After CheckRotatePrint, a non-sideways mode other than 1 is handed to the
				// command creator to rotate (isRotateSupport), and an open transaction switches
				// output to the transaction path.
				iRPMode = CheckRotatePrint(iStationIndex, iRPMode, false, false, true);

				if (!isSideways && (iRPMode != 1))
				{
					isRotateSupport = true;
				}

				if (!isSideways && m_aobjTransactionPrint[iStationIndex] != null)
				{
					isSwitchMode = true;
				}

				BarCodeCommandStruct comStr = null;

				try
				{
					BaseBarCodeCommandCreator objBarCodeInstance = CreateBarCodeInstance(
						iStationIndex,
						diyHeight,
						diyWidth,
						diyAlignment,
						iTextPosition,
						iRPMode);
					if (objBarCodeInstance != null)
					{
						PrinterCommonProperties objProProperties = m_objProperties;
						objBarCodeInstance.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
						objBarCodeInstance.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));
						// For sideways printing the print area is swapped: the page height becomes
						// the X limit and the line width the Y limit.
						if (isSideways)
						{
							objBarCodeInstance.SetPrintAreaX(m_objCapStruct.GetMaxPageHeight(iStationIndex));
							objBarCodeInstance.SetPrintAreaY(objProProperties.GetStnLineWidth(iStationIndex));
						}
						else
						{
							objBarCodeInstance.SetPrintAreaX(objProProperties.GetStnLineWidth(iStationIndex));
							objBarCodeInstance.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));
						}
						if (textPosition != BarCodeTextPosition.None)
						{
							objBarCodeInstance.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * data.Length);
							objBarCodeInstance.SetHRIFontSizeY(objProProperties.GetStnLineHeight(iStationIndex));
						}
						else
						{
							objBarCodeInstance.SetHRIFontSizeX(0);
							objBarCodeInstance.SetHRIFontSizeY(0);
						}
					}
					comStr = objBarCodeInstance.CreateBarCodeCommand(
						iSymbology,
						bData,
						isRotateSupport);
					// Once the creator has rotated the command, the mode is reset to 1, so
					// PrintNormalBarCode receives the unrotated mode.
					if (isRotateSupport)
					{
						iRPMode = 1;
					}
				}
				catch (PrintBarCodeException e)
				{
					// Creator failures become PosControlExceptions: barcode errors keep their
					// extended code under Illegal, parameter errors get error code -1.
					throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}

				// 横印刷の時
				if (isSideways)
				{
					// Sideways barcodes go to PrintSidewayBarCode and skip the statistics below.
					PrintSidewayBarCode(iStationIndex, comStr, iRPMode);
					return;
				}
				// Statistics count the barcode's height and width against the default character
				// size and the current line spacing, plus one barcode; a clone is stored in
				// m_objPrintStruct before PrintNormalBarCode is called.
				StatisticsPrintStruct leStatData = new StatisticsPrintStruct(iStationIndex);
				leStatData.SetCharPrintedCount(
					comStr.GetHeight(),
					comStr.GetWidth(),
					m_objCapStruct.GetDefaultCharHeight(iStationIndex),
					m_objCapStruct.GetDefaultCharWidth(iStationIndex),
					m_objPrinterSetting.GetLineSpacing());

				leStatData.SetBarCodePrintedCount(1);

				// 統計用の印字データを保持する
				m_objPrintStruct = (StatisticsPrintStruct) (leStatData.Clone());

				PrintNormalBarCode(
					iStationIndex,
					comStr.GetCommand(),
					iRPMode,
					isSwitchMode);

				// Outside a transaction the statistics are recorded now; inside one they are added
				// to the transaction and recorded when ExecuteTransactionPrint sends it.
				if (!isSwitchMode)
				{
					m_objServiceHelper.SetPrintData(leStatData);
				}
				else
				{
					m_aobjTransactionPrint[iStationIndex].IncrementPrintData(leStatData);
				}
				leStatData = null;
			}
			else
			{
				// バーコードイメージを作成する
				int iStation = (int)station;
				// Image branch: the same parameter checks and unit conversion as above, without
				// CheckInitialized, rotation or transaction handling.
				int iSymbology = (int)symbology;
				int iAlignment = (int)alignment;
				int iTextPosition = (int)textPosition;
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(iStation);
				if (station == PrinterStation.Journal)
				{
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if ( ! GetCapBarCode(iStationIndex))
				{
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()
					&& ! CheckPageModePrintBarcode(iStationIndex))
				{
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}

				int diyHeight = height;
				int diyWidth = width;
				int diyAlignment = iAlignment;
				CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, diyHeight, diyWidth, diyAlignment, iTextPosition);

				int diyMapMode = m_objProperties.GetMapMode();
				if (diyMapMode != 1)
				{
					if (diyHeight > 0)
					{
						diyHeight = UnitConversion.ConvertMapToDot(height, diyMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
					}
					if (diyWidth > 0)
					{
						diyWidth = UnitConversion.ConvertMapToDot(width, diyMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
					if (diyAlignment > 0)
					{
						diyAlignment = UnitConversion.ConvertMapToDot(iAlignment, diyMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
				}
				byte[] bData = null;
				try
				{
					bData = ConvertBarCodeData(data, iSymbology);
				}
				catch (PosControlException)
				{
					throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				//ページモード中の時
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					BaseBarCodeCommandCreator objPageBarCodeInstance = CreateBarCodeInstance(
						iStationIndex,
						diyHeight,
						diyWidth,
						0,
						iTextPosition,
						GetRotateModeFromPageModeDirection(iStationIndex));
					ExecutePageModePrintBarcode(iStationIndex, iSymbology, diyAlignment, bData,
						objPageBarCodeInstance);
					return;
				}

				BarCodeCommandStruct comStr = null;
				try
				{
					// The command is always built unrotated, mode 1 without rotation support,
					// since only its alignment, size and right margin are used here.
					comStr = CreateBarCodeInstance(
						iStationIndex,
						diyHeight,
						diyWidth,
						diyAlignment,
						iTextPosition,
						1).CreateBarCodeCommand(iSymbology, bData, false);
				}
				catch (PrintBarCodeException e)
				{
					throw new PosControlException(e.Message, ErrorCode.Illegal, e.GetErrorCode(), e);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}

				// Alignment, width and height go into the image structure; the right margin
				// becomes the quiet zone only for non-transparent images.
				m_BarCodeImageStruct.SetAlignment(comStr.GetAlignment());
				m_BarCodeImageStruct.SetWidth(comStr.GetWidth());
				m_BarCodeImageStruct.SetHeight(comStr.GetHeight());
				if (!m_BarCodeImageStruct.GetTransparent())
				{
					m_BarCodeImageStruct.SetQuietZone(comStr.GetRightMargin());
				}
				// The image creator draws the barcode from the converted data into
				// m_BarCodeImageStruct.
				BarCodeQRImageCreator objImageCreator = new BarCodeQRImageCreator();
				objImageCreator.SetBarCodeImageStruct(m_BarCodeImageStruct);
				objImageCreator.CreateBarCodeImage(bData, iSymbology);
			}
			}
		}

		/// <summary>
		/// バーコードの縦サイズ横サイズチェック
		/// 印刷が出来ないサイズを検知した場合はExceptionを投げる
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="iHeight"></param>
		/// <param name="iWidth"></param>
		/// <param name="iAlignment"></param>
		/// <param name="iRotateMode"></param>
		protected override void CheckBarCodeSize(int iStationIndex,
			int iHeight,
			int iWidth,
			int iAlignment,
			int iRotateMode)
		{
			// 縦の値のチェック
			if (iHeight <= 0)
			{
				throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// 横の値のチェック
			if (iWidth <= 0)
			{
				throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// A negative alignment is allowed only as -1, -2 or -3; positive values are X
			// positions checked further down.
			if ((iAlignment < 0) && (iAlignment != -1) && (iAlignment != -2) && (iAlignment != -3))
			{
				throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// Limits come from the station's line width and maximum page height; rotation modes
			// 257 and 258 swap them, the same two modes AdjustImageStruct treats as sideways.
			int iStationWidth = GetLineWidth(iStationIndex, true);
			int iStationHeight = GetMaxPageHeight(iStationIndex, true);
			if ((iRotateMode == 257) || (iRotateMode == 258))
			{
				int work = iStationHeight;
				iStationHeight = iStationWidth;
				iStationWidth = work;
			}
			// Most symbologies are limited to 255 dots of height; the listed values, read from
			// m_iBarCodeSymbology rather than a parameter, may be as tall as the maximum page
			// height.
			int iMaxHeight = 255;
			switch (m_iBarCodeSymbology)
			{
				case 133:
				case 134:
				case 201:
				case 202:
				case 501:
				case 502:
				case 503:
				case 504:
				case 505:
				case 508:
				case 509:
				case 510:
				case 13172837:
				case 13172838:
				case 13172839:
				case 13172840:
				case 13172856:
				case 13172867:
				case 13172868:
				case 13172869:
				case 13172870:
				case 13173242:
				case 13173243:
				case 13173244:
				case 13173245:
				case 13173246:
					iMaxHeight = m_objCapStruct.GetMaxPageHeight(iStationIndex);
					break;
				default:
					break;
			}

			// The height limit is converted to the current map units so it compares with iHeight
			// in the caller's units.
			int iMapMode = m_objProperties.GetMapMode();
			if (iMapMode != 1)
			{
				int iDotPerInch = m_objCapStruct.GetPrintDpiY(iStationIndex);
				iMaxHeight = UnitConversion.ConvertDotToMap(iMaxHeight, iMapMode, iDotPerInch);
			}
			// 縦チェック
			if (iHeight > iMaxHeight)
			{
				throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// 横チェック
			if (iWidth > iStationWidth)
			{
				throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// 座標指定のチェック
			if (iAlignment > 0)
			{
				// A positive alignment is an X offset: it must lie inside the line and leave room
				// for the width, so with a 576-dot line, width 400 at offset 200 fails because 600
				// > 576. The command setter must also be able to produce a left-margin command for
				// it.
				if (iAlignment > iStationWidth)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if ((iWidth + iAlignment) > iStationWidth)
				{
					throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal,  1004);
				}
				if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}
			else if (iAlignment == -2 || iAlignment == -3)
			{
				//位置揃えコマンドの取得が行えるかのチェック
				if (m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
				{
					// -2 and -3 need an alignment command from the command setter; -1 needs no
					// command.
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}
		}


		/// <summary>
		/// ページモードの初期化
		/// </summary>
		/// <param name="iStationIndex"></param>
		protected override void InitializePageModeStation(int iStationIndex)
		{
			PrinterCommonProperties objProperties = m_objProperties;

			//ページモードで使用する印刷エリアの設定
			if (objProperties.GetCapStnPageMode(iStationIndex))
			{
				BasePageMode objPageMode = null;

				// Runs only for stations with page-mode capability; the instance type comes from
				// the station's XML class and assembly names.
				objPageMode = CreatePageModeInstance(
					m_astrXmlPageModeClass[iStationIndex],
				m_astrXmlPageModeClassAssem[iStationIndex]);

				try
				{
					objPageMode.InitializePageModeInstance(iStationIndex, objProperties);
					objPageMode.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					objPageMode.SetDeviceCapability(m_objCapStruct);
					objPageMode.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					// A Unicode page-mode manager also receives the device info file name and the
					// Unicode character control.
					if (objPageMode is UnicodePageModeManager)
					{
						((UnicodePageModeManager) objPageMode).SetDeviceInfoFileName(GetDeviceInfoFileName());
						((UnicodePageModeManager) objPageMode).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
					}
					// An IllegalParameterException from SetPrinterService alone is ignored; from
					// the other setup calls it aborts with error code -1.
					try
					{
						objPageMode.SetPrinterService(this);
					}
					catch (IllegalParameterException)
					{
					}
					if (iStationIndex == 1)
					{
						objPageMode.SetEmphasis(m_iSlipEmphasis);
					}
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException( e.Message, (ErrorCode)(-1), e);
				}
				// Stored only after every setup call succeeded, so a failure leaves the station's
				// previous page-mode object in place.
				m_aobjPageMode[iStationIndex] = objPageMode;
			}
		}

		/// <summary>
		/// 回転印刷の実行
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="iRotateMode"></param>
		/// <param name="bAsyncMode"></param>
		protected override void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
		{
			//バーコード・ビットマップの回転指定を除いた回転モード
			int iEfficacerotateSpecial =
				iRotateMode & ~(0x1000 | 0x2000);
			// iEfficacerotateSpecial strips the 0x1000 and 0x2000 bits, so 0x1101 becomes 0x0101,
			// which is 257; the masked value decides whether a new rotation starts and goes to the
			// printer setting, while the full value goes to the rotation object's SetMode. Any
			// active rotation is finished first.
			if (m_aobjRotatePrint[iStationIndex] != null)
			{
				//左右90度回転の終了時
				if (m_aobjRotatePrint[iStationIndex].IsRotate90())
				{
					// The slip station with print side 2 cannot end a 90-degree rotation; the
					// error is thrown before anything is sent or flushed.
					if ((iStationIndex == 1)
						&& (m_objProperties.GetSlpPrintSide() == 2))
					{
						throw new PosControlException(
							"Function is not supported.", ErrorCode.Illegal, 1003);
					}
					//横印刷のデータを送る
					if (m_aobjRotatePrint[iStationIndex].GetRotateData().Length != 0)
					{
						ByteArray leData = new ByteArray();
						leData.Append(m_aobjRotatePrint[iStationIndex].GetRotateData());
						BasePrinterSetting leStart = m_aobjRotatePrint[iStationIndex].GetStartSetting();
						BasePrinterSetting leEnd = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

						leStart.SetBuffer(true);
						leEnd.SetBuffer(false);

						// Commands are appended for the independent properties and for those that
						// differ between the rotation's print setting and the current setting,
						// bringing the printer's state after the sideways data back to the current
						// setting.
						long lPropertiesBit
							= (m_objPrinterSetting.GetIndependentProperties()
							| m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(leEnd));

						if (lPropertiesBit != 0)
						{
							leData.Append(
								m_aobjCommandSetter[iStationIndex].GetAppendedCommand(
									lPropertiesBit, leEnd));
						}

						// 統計用の印字データを保持する
						m_objPrintStruct = m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();
						// Inside a transaction the sideways data is spooled; outside one it is
						// sent now.
						if (m_aobjTransactionPrint[iStationIndex] != null)
						{
							AddTransactionData(
								iStationIndex,
								leData.GetBytes(),
								leStart,
								leEnd);
						}
						else
						{
							OutputDataStruct objOutputStr = new OutputDataStruct();
							objOutputStr.SetDataInformation(leData.GetBytes(), leStart, leEnd, true);
							if (m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded())
							{
								m_bCreateResponseCommand = true;
							}
							try
							{
								SendOutputData(objOutputStr, bAsyncMode, true, false);
								SetPrintedData(m_objPrintStruct);
							}
							catch (PosControlException pce)
							{
								// On a send failure the rotation data is restored and the
								// exception rethrown, which skips the flush below and leaves the
								// rotation object active.
								m_aobjRotatePrint[iStationIndex].UndoRotateData();
								throw pce;
							}
							finally
							{
								// 統計用の印字データを破棄する
								m_objPrintStruct = null;
							}
						}
					}
				}
				// Unless an error was thrown above, finishing always flushes and drops the
				// rotation object, also when there was no sideways data or the rotation was not 90
				// degrees.
				m_aobjRotatePrint[iStationIndex].FlushRotateData();
				m_aobjRotatePrint[iStationIndex] = null;
			}

			//回転印刷のモードの指定があるなら
			if (iEfficacerotateSpecial != 1)
			{
				try
				{
					if ( ! this.m_b42CharcterMode)
					//通常の文字数モードの時
					{
						m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint) CreateInstance(
							m_astrXmlRotateClass[iStationIndex],
							m_astrXmlRotateClassAssem[iStationIndex]);
					}
					else
					//42文字モードの時
					{
						// In 42-character mode the XML-configured class names are overwritten with
						// a fixed rotation class, and the change stays in the arrays for later
						// calls on this station.
						m_astrXmlRotateClass[iStationIndex] = "jp.co.mivolix.upos.m30II_MltFont.pntr.cmd.m30II_MltFontM42CRotatePrint";
						m_astrXmlRotateClassAssem[iStationIndex] = "Mivolix.opos.tm.service.m30II_MltFont";
						m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint) CreateInstance(
							m_astrXmlRotateClass[iStationIndex],
							m_astrXmlRotateClassAssem[iStationIndex]);
					}
				}
				catch (Exception e)
				{
					throw new PosControlException( e.Message, (ErrorCode)(-1), e);
				}

				if (m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
				{
					((UnicodeRotatePrint) m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(GetDeviceInfoFileName());
					((UnicodeRotatePrint) m_aobjRotatePrint[iStationIndex]).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
				}
				try
				{
					m_aobjRotatePrint[iStationIndex].SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetDeviceCapability(m_objCapStruct);
					m_aobjRotatePrint[iStationIndex].SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetPrinterService(this);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}
				//開始時のプリントデータの保持（回転印刷終了時に必要になる）
				m_aobjRotatePrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));

				//Slip局のみ強調印刷の設定が必要
				if (iStationIndex == 1)
				{
					m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(m_iSlipEmphasis);
				}
			}
			//回転印刷のインスタンスがある時だけモードを設定する
			if (m_aobjRotatePrint[iStationIndex] != null)
				m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
			// The mode is set on a rotation object only if one exists, so a masked mode of 1 just
			// ends rotation and records 1 in the printer setting.
			m_objPrinterSetting.SetRotationMode(iEfficacerotateSpecial);
		}

		/// <summary>
		/// OPOSDirectIO()統括部
		/// </summary>
		/// <param name="command"></param>
		/// <param name="data"></param>
		/// <param name="obj"></param>
		protected override void DirectIO(
			int command,
			ref int data,
			ref Object obj)
		{
		lock (this)
		{
			CheckOpenClaimEnable();
			// obj must be non-null for every command, those passed to the base class included.
			if (obj == null)
			{
				throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// 1200 is handled here with data and obj, 1500 with data only; every other command
			// goes to the base implementation.
			switch (command)
			{
				case 1200:
					SoundMeldy(data, obj);
					break;
				case 1500:
					SetBitmapPrintingType(data);
					break;
				default:
					base.DirectIO(command, ref data, ref obj);
					break;
			}
		}
		}


		/// <summary>
		/// 記録紙の局ケーパビリティ値の初期化
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			// Sets receipt capabilities, then the line layout, first from defaults and then from
			// the XML paper size and characters per line, and finally applies spacing and line
			// characters through SetLineSpacing and SetLineChars.
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;
			// ＜２色印刷＞
			objProperties.SetCapStn2Color(false, iStationIndex);

			// ＜一次／二次元バーコードの機能＞
			objProperties.SetCapStnBarCode(true, iStationIndex);

			// ＜ビットマップ印刷機能＞
			objProperties.SetCapStnBitmap(true, iStationIndex);
			// ＜強調機能＞
			objProperties.SetCapStnBold(true, iStationIndex);
			// ＜カートリッジセンサー＞
			objProperties.SetCapStnCartridgeSensor(0, iStationIndex);
			// ＜カラー機能＞
			objProperties.SetCapStnColor(1, iStationIndex);
			// ＜２倍角（高）機能＞
			objProperties.SetCapStnDhigh(true, iStationIndex);
			// ＜２倍角（広）機能＞
			objProperties.SetCapStnDwide(true, iStationIndex);
			// ＜２倍角（広）＋（高）機能＞
			objProperties.SetCapStnDwideDhigh(true, iStationIndex);
			// ＜用紙切れセンサー＞
			objProperties.SetCapStnEmptySensor(true, iStationIndex);
			// ＜イタリック（斜体）機能＞
			objProperties.SetCapStnItalic(false, iStationIndex);
			// ＜左９０度回転機能＞
			objProperties.SetCapStnLeft90(true, iStationIndex);
			// ＜マークフィード機能＞
			objProperties.SetCapRecMarkFeed(0);
			// ＜用紙ニアエンドセンサー＞
			objProperties.SetCapStnNearEndSensor(true, iStationIndex);
			// ＜用紙カット機能＞
			objProperties.SetCapRecPapercut(true);
			// ＜局の有無＞
			objProperties.SetCapStnPresent(true, iStationIndex);
			// ＜右９０度回転機能＞
			objProperties.SetCapStnRight90(true, iStationIndex);
			// ＜１８０度回転機能＞
			objProperties.SetCapStnRotate180(true, iStationIndex);
			// ＜スタンプ機能＞
			objProperties.SetCapRecStamp(false);
			// ＜下線機能＞
			objProperties.SetCapStnUnderline(true, iStationIndex);
			// ＜ページモード＞
			objProperties.SetCapStnPageMode(true, iStationIndex);

			// ＜バーコード回転方向の設定＞
			objProperties.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259}, iStationIndex);
			// ＜ビットマップ回転方向の設定＞
			objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259}, iStationIndex);
			// ＜カートリッジ状態＞ 
			objProperties.SetStnCartridgeState(0x10000000, iStationIndex);
			// ＜カートリッジ装着状態＞
			objProperties.SetStnCurrentCartridge(1, iStationIndex);
			// ＜用紙切れ状態＞
			objProperties.SetStnEmpty(false, iStationIndex);
			// ＜印字品質＞
			objProperties.SetStnLetterQuality(false, iStationIndex);
			// Initial layout is 48 characters on 576 dots normally and 42 on 546 dots in
			// 42-character mode; the paper-size switch below overwrites the line characters and
			// list but not the line width.
			if ( ! m_b42CharcterMode)
			{
				// ＜１行の文字数＞
				objProperties.SetStnLineChars(48, iStationIndex);
				objProperties.SetStnLineCharsList(
					new int[] { 48, 57, 64}, iStationIndex);
				// ＜印字領域の幅＞
				objProperties.SetStnLineWidth(576, iStationIndex);
			}
			else
			{
				// ＜１行の文字数＞
				objProperties.SetStnLineChars(42, iStationIndex);
				objProperties.SetStnLineCharsList(
					new int[] { 42, 54, 60}, iStationIndex);
				// ＜印字領域の幅＞
				objProperties.SetStnLineWidth(546, iStationIndex);
			}
			// ＜行の高さ＞
			objProperties.SetStnLineHeight(24, iStationIndex);
			// ＜行間隔＞
			objProperties.SetStnLineSpacing(30, iStationIndex);
			// ＜横印刷時の最大文字数＞
			objProperties.SetStnSidewaysMaxChars(240, iStationIndex);
			// ＜横印刷時の最大行数＞
			objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
			// ＜Page Mode Descriptor＞
			objProperties.SetPageModeDescriptor(15, iStationIndex);
			// ＜Page Mode Print Direction＞
			objProperties.SetPageModePrintDirection(1, iStationIndex);
			// ＜Page Mode Print Area (X,Y,Width,Height)＞
			objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
			// ＜Page Mode Horizontal Position＞
			objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			// ＜Page Mode Vertical Position＞
			objProperties.SetPageModeVerticalPosition(0, iStationIndex);
			// ＜カット位置までの行数＞
			objProperties.SetRecLinesToPaperCut(4);

			int recvPageModeWidth = 576;
			int recvPageModeHeight = 2400;
			int iDefaultLineSize = 48;
			int iPrnDotPerLine;
			// Only an XML paper size of 58 selects the narrow layout and a 420-dot page area; any
			// other value uses the wide layout.
			if ( ! m_b42CharcterMode)
			{
				iPrnDotPerLine = m_iXmlRecPaperSize;
				switch (iPrnDotPerLine)
				{
					case 58:
						{
							iDefaultLineSize = 42;
							objProperties.SetStnLineChars(
								42, iStationIndex);
							objProperties.SetStnLineCharsList(
								new int[] { 35, 42, 46}, iStationIndex);
							objProperties.SetStnSidewaysMaxLines(14, iStationIndex);
							recvPageModeWidth = 420;
						}
						break;
					case 80:
					default:
						{
							iDefaultLineSize = 48;
							objProperties.SetStnLineChars(
								48, iStationIndex);
							objProperties.SetStnLineCharsList(
								 new int[] { 48, 57, 64}, iStationIndex);
							objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
							recvPageModeWidth = 576;
						}
						break;
				}
			}
			else
			{
				iPrnDotPerLine = m_iXmlRecPaperSize;
				switch (iPrnDotPerLine)
				{
					case 58:
						{
							iDefaultLineSize = 42;
							objProperties.SetStnLineChars(
								42, iStationIndex);
							objProperties.SetStnLineCharsList(
								new int[] { 32, 42, 46}, iStationIndex);
							objProperties.SetStnSidewaysMaxLines(14, iStationIndex);
							recvPageModeWidth = 420;
						}
						break;
					case 80:
					default:
						{
							iDefaultLineSize = 54;
							objProperties.SetStnLineChars(
								54, iStationIndex);
							objProperties.SetStnLineCharsList(
								 new int[] { 42, 54, 60}, iStationIndex);
							objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
							recvPageModeWidth = 546;
						}
						break;
				}
			}
			objProperties.SetStnSidewaysMaxChars(
				240, iStationIndex);
			recvPageModeHeight = 2400;
			// ＜ページモード印字領域＞
			objProperties.SetPageModeArea(
				new Size(recvPageModeWidth, recvPageModeHeight), iStationIndex);

			// ＜カット位置までの行数＞
			objProperties.SetRecLinesToPaperCut(4);

			// Station settings start at font index 0 with font A metrics, 12 or 13 dots wide, and
			// 30-dot line spacing before XML values are applied.
			m_aobjStationSetting[iStationIndex].SetFontIndex(0);
			m_aobjStationSetting[iStationIndex].SetAlignment(-1);
			if ( ! m_b42CharcterMode)
			{
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(
					24);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(
					24);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(
					21);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(
					24);
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(
					12);
				m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(
					21);
			}
			else
			{
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(
					24);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(
					26);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(
					21);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(
					24);
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(
					13);
				m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(
					21);
			}

			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
			m_aobjStationSetting[iStationIndex].SetLineHeight(24);
			m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);

			// Station values reach the printer setting here, before the XML characters per line
			// change the font index.
			SetPrinterSetting(iStationIndex);
			// 文字数の設定があるか？
			if ( ! m_strXmlRecCharactersPerLine.Equals(""))
			{
				// 文字数からフォントを決定する
				iDefaultLineSize = int.Parse(m_strXmlRecCharactersPerLine);
				// The XML value is stored as given and mapped to a font index: in normal mode on
				// 80 paper 48 gives 0, 64 gives 2 and anything else 1, and on other paper 35 gives
				// 0, 46 gives 2, else 1. In 42-character mode the wide values are 42 and 60, the
				// narrow ones 32 and 46.
				objProperties.SetStnLineChars(iDefaultLineSize, iStationIndex);

				iPrnDotPerLine = m_iXmlRecPaperSize;
				if ( ! m_b42CharcterMode)
				{
					switch (iPrnDotPerLine)
					{
						case 80:
							{
								if (iDefaultLineSize == 48)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(0);
								}
								else if (iDefaultLineSize == 64)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(2);
								}
								else
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(1);
								}
							}
							break;
						case 58:
						default:
							{
								if (iDefaultLineSize == 35)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(0);
								}
								else if (iDefaultLineSize == 46)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(2);
								}
								else
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(1);
								}
							}
							break;
					}
				}
				else
				{
					switch (iPrnDotPerLine)
					{
						case 80:
							{
								if (iDefaultLineSize == 42)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(0);
								}
								else if (iDefaultLineSize == 60)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(2);
								}
								else
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(1);
								}
							}
							break;
						case 58:
						default:
							{
								if (iDefaultLineSize == 32)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(0);
								}
								else if (iDefaultLineSize == 46)
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(2);
								}
								else
								{
									m_aobjStationSetting[iStationIndex].SetFontIndex(1);
								}
							}
							break;
					}
				}
			}
			// An XML line spacing of -1 means none was given; otherwise it is applied, with
			// SetLineSpacing errors ignored.
			if (m_iXmlRecLineSpacing != -1)
			{
				int irecLineSpacing = m_iXmlRecLineSpacing;
				objProperties.SetStnLineSpacing(irecLineSpacing, iStationIndex);
				try
				{
					SetLineSpacing(iStationIndex, irecLineSpacing,false);
				}
				catch(Exception)
				{
				}
			}
			//１行の文字数の初期値
			try
			{
				// SetLineChars checks and rounds iDefaultLineSize against the station list and
				// stores the font index it picks; errors are ignored, leaving the values set
				// above.
				SetLineChars(iStationIndex, iDefaultLineSize);
			}
			catch(Exception)
			{
			}

		}

		/// <summary>
		/// NotifyInitComplete
		/// </summary>
		/// <param name="event_Init"></param>
		public override void NotifyInitComplete(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.PrinterInitializeEvent event_Init)
		{
			// Outside compatible mode, an enable request made during initialization is completed
			// now and the service is marked initialized.
			if (!m_bCompatibleMode)
			{
				if (m_bDuringDeviceEnabled)
				{
					EnableDevice();
					m_bDuringDeviceEnabled = false;
				}

				m_bInitialized = true;
			}

			// When the printer's reset count differs from the one recorded at claim, the service
			// helper is notified and statistics saved; if both serial numbers are known and
			// differ, the statistics instance is recreated for the new serial number, firmware and
			// port.
			if (m_bXmlSupportStats && (event_Init.GetResetCount() != m_iClaimResetCounter))
			{
				m_objServiceHelper.NotifyInitialization(false, event_Init.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);

				//DeviceSerialNumberCheck
				if (m_objPrinterInit.GetSerialNo() != null
					&& m_objPrinterInit.GetSerialNo().Length != 0
					&& m_objServiceHelper.GetDeviceSerialNumber() != null
					&& m_objServiceHelper.GetDeviceSerialNumber().Length != 0
					&& !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
				{
					m_objServiceHelper.DeleteStatisticsInstance();
					m_objServiceHelper.CreateDataStruct(
						m_strXmlStatisticsClass,
						m_strXmlStatisticsClassAssem,
						m_objPrinterInit.GetSerialNo(),
						m_objPrinterInit.GetFirmVersion(),
						m_objPortInitStruct.GetPortType(),
						m_strPhysicalDeviceName);

					//Create logical file and read
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				}
			}

			// A reset count above m_iResetCounter also refreshes m_objDeviceSetting; on both paths
			// the Unicode international character goes to 0 and the kanji mode to -1, but only
			// when m_objDeviceSetting is not null.
			if (event_Init.GetResetCount() > m_iResetCounter)
			{
				if (m_objDeviceSetting != null)
				{
					m_objDeviceSetting.UpdateProperties(null);
					if (m_objPrinterSetting != null)
					{
						// Unicode情報の初期化等
						m_objPrinterSetting.SetInternationalCharForUnicode(0);
						// Unicode情報の初期化等
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
					}
				}
			}
			else
			{
				if ((m_objDeviceSetting != null) && (m_objPrinterSetting != null))
				{
					// Unicode情報の初期化等
					m_objPrinterSetting.SetInternationalCharForUnicode(0);
					// Unicode情報の初期化等
					m_objPrinterSetting.SetKanjiModeForUnicode(-1);
				}
			}

			// 実機問い合わせ処理にてオフラインコマンドの実行可能FWを認識し
			// 実行可能の時trueをセットする
			// TRUE:オフラインコマンドの実行可能
			// FALSE:オフラインコマンドの実行不可
			PrinterStateCapStruct objPrintStateCap = m_objPrinterInit.GetPrinterStateCapStruct();
			// The offline-command flag is read from the printer's state capabilities and copied to
			// the service helper; EndInitialize runs last, after all the state above is updated.
			m_bOfflineCommandExecute = objPrintStateCap.GetOfflineCommandExecuteFunction();
			// サービス側の機能：オフラインコマンドの実行可能を保持する
			m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);
			//状態遷移
			m_objConfirmState.EndInitialize(event_Init.GetResetCount());
		}

		/// <summary>
		/// デバイス情報ファイル名の取得
		/// </summary>
		/// <returns></returns>
		protected override string GetDeviceInfoFileName()
		{
			// The info type comes from device setting 2 when printer initialization exists,
			// otherwise from the XML two-byte character setting, where 1, 2, 3 and 4 give 2, 8, 4
			// and 16 and any other value 1.
			int iInfoType = 1;
			if (m_objPrinterInit != null)
			{
				iInfoType = (int) m_objPrinterInit.GetDeviceSetting(2);
			}
			else
			{
				// XMLの２バイト文字の設定から種別を決定する
				switch (m_iXmlTwoByteCharacter)
				{
					case 1:
						iInfoType = 2;
						break;
					case 2:
						iInfoType = 8;
						break;
					case 3:
						iInfoType = 4;
						break;
					case 4:
						iInfoType = 16;
						break;
					default:
						iInfoType = 1;
						break;
				}
			}
			// Type 2 adds _jpn, 4 adds _tc, 16 adds _sc and every other value _ank, and .txt ends
			// the name; InitializeUsingCommand, InitializePageModeStation and ExecuteRotatePrint
			// pass this name on.
			string strSetting = "TM-m30II";
			switch (iInfoType)
			{
				case 1:
					strSetting += ("_ank");
					break;
				case 2:
					strSetting += ("_jpn");
					break;
				case 4:
					strSetting += ("_tc");
					break;
				case 16:
					strSetting += ("_sc");
					break;
				default:
					strSetting += ("_ank");
					break;
			}
			strSetting += ".txt";
			return strSetting;
		}
		/// <summary>
		/// Journal and slip initialization are empty overrides, so the base initialization for
		/// those stations does not run.
		/// </summary>
		protected override void InitializeJournalProperties()
		{
		}
		protected override void InitializeSlipProperties()
		{
		}

		/// <summary>
		/// コマンドセット生成処理
		/// </summary>
		protected override void CreateCommandInstance()
		{
			// Only station 0 gets a command setter; a null or empty XML class name or a failed
			// creation raises NoService.
			if (m_astrXmlCmdSetClass[0] == null)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			if (m_astrXmlCmdSetClass[0].Length == 0)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			try
			{
				m_aobjCommandSetter[0] = (BaseCommandSetter) CreateInstance(
					m_astrXmlCmdSetClass[0],
					m_astrXmlCmdSetClassAssem[0]);
			}
			catch (Exception)
			{
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}
			// A new, empty capability structure is created, which InitializeRecUsingCommand fills.
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// 使用コマンドの更新
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			//送信するコマンドの動的切り替えはしない
		}

		/// <summary>
		/// 画像コマンド構造体の取得
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="iRotateMode"></param>
		/// <param name="iKeyCode"></param>
		/// <returns></returns>
		protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex,
			int iRotateMode,
			int iKeyCode)
		{
			// For command type 1 with letter quality off and no XML high-quality setting, the
			// image is scaled 3 in height and 2 in width; other structures pass through unchanged.
			ImageCommandStruct comStr = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
			if (comStr != null)
			{
				if ((comStr.GetCommandType() == 1)
					&& !GetLetterQuality(iStationIndex)
					&& !m_bXMLHighQualityImagePrint)
				{
					comStr.SetHeightScale(3);
					comStr.SetWidthScale(2);
				}
			}
			return comStr;
		}

		protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
		{
			// Only code page 936 is handled here; others use the base conversion.
			if (CharacterSet != 936)
			{
				return base.ConvertStringToBytes(strData, iBinaryConversion);
			}

			byte[] by = null;

			// Binary conversion modes 1 and 2 still use the base conversion; other modes encode
			// the text as UTF-8 (code page 65001), falling back to Encoding.Default if that
			// throws.
			if (iBinaryConversion >= 1 && iBinaryConversion <= 2)
			{
				by = base.ConvertStringToBytes(strData, iBinaryConversion);
			}
			else
			{
				// エンコーディングを設定（UTF-8）
				System.Text.Encoding objEncoding = System.Text.Encoding.GetEncoding(65001);
				try
				{
					by = objEncoding.GetBytes(strData);
				}
				catch (Exception)
				{
					by = System.Text.Encoding.Default.GetBytes(strData);
				}
			}
			return by;
		}

		/// <summary>
		/// OutputクラスのCreateInstanceを実行する
		/// </summary>
		protected override void CreateOutputInstance()
		{
			// Does nothing once the async thread exists, so repeated calls keep the same output
			// objects.
			if (m_objAsyncThread == null)
			{
				//通信ポートオープン
				m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(
					m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);

				if (m_objOutputToPrinter == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}
				// Buffer-clear support is on when bit 0x4000 of the printer's other-function value
				// is set.
				m_objOutputToPrinter.SetSupportedBufferClear(
					(m_objPrinterInit.GetOtherFunction() & 0x4000)
						== 0x4000);

				m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);
				m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

				//非同期送信用キューの生成
				m_objDataQueue = new AsyncDataQueue();
				if (m_objDataQueue == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}
				// The queue's processing size limit comes from XML.
				m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

				//非同期スレッドの起動
				m_objAsyncThread = (AsyncThread) CreateInstance(
					m_strXmlAsyncThreadClass,
					m_strXmlAsyncThreadClassAssem);
				if (m_objAsyncThread == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}
				m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
				// The async thread is started and suspended at once, so it exists but does not
				// process queued data until it is resumed.
				m_objAsyncThread.Start();
				m_objAsyncThread.SuspendThread();
			}
		}

		/// <summary>
		/// OutputクラスのDeleteInstanceを実行する
		/// </summary>
		protected override void DeleteOutputInstance()
		{
			// Tear-down order: queued data is discarded, then the service waits for the idle
			// state, stops the thread, closes the output and clears buffered writing data.
			if (m_objDataQueue != null)
			{
				//キューの内容を全て削除
				m_objDataQueue.RemoveAll(true);
				m_objDataQueue = null;
			}
			if (m_objAsyncThread != null)
			{
				// Ticks / 10000 is milliseconds; the wait lasts at most twice
				// m_lXmlTransmitTimeout, 10000 ms for a 5000 ms timeout, and ends early once State
				// is Idle.
				long lCurrentTime = System.DateTime.Now.Ticks / 10000;

				//アイドル状態になるのを待つ
				object work = new object();
				lock (work)
				{
					while ((lCurrentTime + (m_lXmlTransmitTimeout * 2))
								>= (System.DateTime.Now.Ticks / 10000))
					{
						if (CommonProperties.State == ControlState.Idle)
						{
							break;
						}
						try
						{
							// Monitor.Wait on a local object that nothing else can pulse acts as a
							// 25 ms pause (25 × 10000 ticks); the lock is held only because Wait
							// requires it.
							System.Threading.Monitor.Wait(work, new TimeSpan(25 * 10000));
						}
						catch (System.Threading.ThreadInterruptedException)
						{
						}
					}
				}

				//非同期スレッドの停止
				m_objAsyncThread.StopThread();
				m_objAsyncThread = null;
			}

			// The thread is stopped whether or not the idle state was reached; closing and factory
			// deletion run only when an output object exists.
			if (m_objOutputToPrinter != null)
			{
				//通信ポートのクローズ
				m_objOutputToPrinter.DeleteService();

				//	送信インスタンスの削除
				OutputToPrinterFactory.DeleteInstance(m_objPort);
			}
			ClearWritingData(true);
		}

		/// <summary>
		/// トランザクション印刷の開始・終了
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="iControl"></param>
		/// <param name="bAsyncMode"></param>
		protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
		{
			// 11 starts a transaction and 12 ends it; other values do nothing.
			switch (iControl)
			{
				case 11:
					// 横印刷中?
					if (m_aobjRotatePrint[iStationIndex] != null)
					{
						// A transaction cannot start during a 90-degree rotation (extended code
						// 1005).
						if (m_aobjRotatePrint[iStationIndex].IsRotate90())
						{
							throw new PosControlException(
								"Under rotation printing.",
								ErrorCode.Illegal,
								1005);
						}
					}

					// Any earlier transaction object is dropped before the new one is created; its
					// start and print settings both begin as the current station setting.
					m_aobjTransactionPrint[iStationIndex] = null;
					try
					{
						m_aobjTransactionPrint[iStationIndex] =
							(BaseTransactionPrint) CreateInstance(
							m_astrXmlTransClass[iStationIndex],
							m_astrXmlTransClassAssem[iStationIndex]);

						m_aobjTransactionPrint[iStationIndex].SetMode(11);
						m_aobjTransactionPrint[iStationIndex].SetStartSetting(
							m_objPrinterSetting.GetPrinterSetting(iStationIndex));
						m_aobjTransactionPrint[iStationIndex].SetPrintSetting(
							m_objPrinterSetting.GetPrinterSetting(iStationIndex));
					}
					catch (PrinterCommandException e)
					{
						throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(),
							e.GetErrorCodeExtended(), e);
					}
					catch (IllegalParameterException e)
					{
						throw new PosControlException( e.Message, (ErrorCode)(-1), e);
					}
					catch (Exception e)
					{
						throw new PosControlException( e.Message, (ErrorCode)(-1), e);
					}
					break;
				case 12:
					// スプールした最終データを出力
					if (m_aobjTransactionPrint[iStationIndex] != null)
					{
						// 横回転中?
						if (m_aobjRotatePrint[iStationIndex] != null)
						{
							// Ending and restarting a 90-degree rotation pushes its buffered
							// sideways data into the still-open transaction through
							// ExecuteRotatePrint's spooling path, so it is sent with the rest.
							if (m_aobjRotatePrint[iStationIndex].IsRotate90())
							{
								int iMode = m_aobjRotatePrint[iStationIndex].GetMode();
								ExecuteRotatePrint(iStationIndex, 1, bAsyncMode);
								ExecuteRotatePrint(iStationIndex, iMode, bAsyncMode);
							}
						}

						// The flag set by ExecuteNormalPrint appends one 0x0A byte when the last
						// spooled text had no trailing LF, and is then cleared.
						if (m_bAppendLF)
						{
							m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { 0x0a});
							m_bAppendLF = false;
						}

						// スプールされたデータのみ印刷する
						byte[] aby = m_aobjTransactionPrint[iStationIndex].GetData();

						// Only non-empty spooled data is sent, with the transaction's start and
						// final settings; its statistics are recorded after a successful send.
						if ((aby != null) && (aby.Length != 0))
						{
							BasePrinterSetting start =
								m_aobjTransactionPrint[iStationIndex].GetStartSetting();
							BasePrinterSetting end =
								m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
							OutputDataStruct objOutputStr = new OutputDataStruct();
							objOutputStr.SetDataInformation(aby, start, end, true);

							try
							{
								// 統計用の印字データを保持する
								m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
								SendOutputData(objOutputStr, bAsyncMode, true, false);
								m_objServiceHelper.SetPrintData(m_objPrintStruct);
							}
							catch (PosControlException pce)
							{
								throw pce;
							}
							finally
							{
								// 統計用の印字データを破棄する
								m_objPrintStruct = null;
							}
						}
						// Flush and reset run only without an error; a rethrown send error leaves
						// the transaction object in place.
						m_aobjTransactionPrint[iStationIndex].FlushData();
						m_aobjTransactionPrint[iStationIndex] = null;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 初期化情報の設定
		/// </summary>
		protected override void SetInitInformation()
		{
			// プリンタの持つ機能を設定する
			int iOtherFunc = 1;
			// Bit 1 is always set and bit 2 is added for two-color printing; the value is stored
			// as device setting 1 before the base method runs.
			if (m_bXmlTwoColor)
			{
				iOtherFunc = iOtherFunc | 2;
			}
			m_objPrinterInit.SetDeviceSetting(1, iOtherFunc);
			base.SetInitInformation();

		}

		/// <summary>
		/// 画像コマンド生成処理
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			// Three image command entries with NV graphics control and two without; iIndex places
			// them in order: NV graphics (type 802), download graphics (257), bit image (34).
			ImageCommandInfo[] aobjDefineImgCmdInfo = new ImageCommandInfo[3];
			int iIndex = 0;

			if (m_objNVControl == null)
			{
				aobjDefineImgCmdInfo = new ImageCommandInfo[2];
			}
			ImageCommandInfo leDefineImgCmdifo = new ImageCommandInfo();
			ImageCommandStruct comStr = new ImageCommandStruct();

			// NVグラフィックス用
			if (m_objNVControl != null)
			{
				comStr.SetCommandType(802);
				comStr.SetHeightScale(1);
				comStr.SetWidthScale(1);
				leDefineImgCmdifo.SetNormal(true);
				leDefineImgCmdifo.SetSideway(true);
				leDefineImgCmdifo.SetPrintBitmap(false);
				leDefineImgCmdifo.SetSetBitmap(true);
				leDefineImgCmdifo.SetImageCommandStruct(comStr);
				aobjDefineImgCmdInfo[iIndex++] = leDefineImgCmdifo;
			}

			comStr = new ImageCommandStruct();

			// ダウンロードグラフィックス用
			leDefineImgCmdifo = new ImageCommandInfo();
			comStr.SetCommandType(257);
			comStr.SetHeightScale(1);
			comStr.SetWidthScale(1);
			comStr.SetFunctionType(0);
			leDefineImgCmdifo.SetNormal(true);
			leDefineImgCmdifo.SetSideway(true);
			leDefineImgCmdifo.SetPrintBitmap(false);
			leDefineImgCmdifo.SetSetBitmap(true);
			leDefineImgCmdifo.SetImageCommandStruct(comStr);
			aobjDefineImgCmdInfo[iIndex++] = leDefineImgCmdifo;
			// ビットイメージ用
			comStr = new ImageCommandStruct();
			leDefineImgCmdifo = new ImageCommandInfo();

			// The bit image entry is the only one with SetPrintBitmap(true); its 128-line limit is
			// later replaced by AdjustImageStruct, whose bit test selects this type.
			comStr.SetCommandType(34);
			comStr.SetHeightScale(1);
			comStr.SetWidthScale(1);
			comStr.SetMaxCommandHeight(128);
			leDefineImgCmdifo.SetNormal(true);
			leDefineImgCmdifo.SetSideway(true);
			leDefineImgCmdifo.SetPrintBitmap(true);
			leDefineImgCmdifo.SetSetBitmap(true);
			leDefineImgCmdifo.SetImageCommandStruct(comStr);
			// The last entry lands at index 1 without NV control and at index 2 with it, filling
			// the array exactly.
			aobjDefineImgCmdInfo[iIndex] = leDefineImgCmdifo;

			// Image commands are tied to station 0, with a download memory size of 1536.
			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(aobjDefineImgCmdInfo);
			// 画像のダウンロードサイズは1536
			m_objImageCommandControl.SetDownloadMemorySize(1536);
		}


		/// <summary>
		/// グラフィックのダウンロードサイズチェック
		/// </summary>
		/// <param name="iWidth"></param>
		/// <param name="iHeight"></param>
		/// <param name="iColor"></param>
		/// <param name="iDownloadFreeSize"></param>
		/// <returns></returns>
		protected override bool CheckGraphDownloadSize(
			int iWidth,
			int iHeight,
			int iColor,
			int iDownloadFreeSize)
		{
			// Needed bytes are height × bytes per row × colors + header, where bytes per row round
			// the width up to whole bytes and the 24-byte header grows by one per extra color. A
			// 100 by 50 image with one color needs 50 × 13 + 24 = 674 bytes; with two colors 50 ×
			// 26 + 25 = 1325.
			int iHeaderCount = 24;
			if (iColor != 1)
			{
				iHeaderCount += (iColor - 1); // カラー単位分の拡張サイズ
			}
			// ダウンロードメモリのチェック
			if ((iHeight * (((iWidth + 7) / 8) * iColor) + iHeaderCount)
				> iDownloadFreeSize)
				return false;
			else
				return true;
		}

		/// <summary>
		/// 画像コマンドのサイズ調整処理
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="iRotateMode"></param>
		/// <param name="objCommandStruct"></param>
		/// <param name="objDataStruct"></param>
		protected override void AdjustImageStruct(
			int iStationIndex,
			int iRotateMode,
			ImageCommandStruct objCommandStruct,
			ImageDataStruct objDataStruct)
		{
			// Rotation modes 257 and 258 count as sideways.
			bool isSideways = ((iRotateMode == 257) ||
				(iRotateMode == 258));
			int type = objCommandStruct.GetCommandType();
			// Applies only to command types with bit 32 set and bit 256 clear, which among the
			// entries built in CreateImageCommandStruct is the bit image type 34.
			if (((type & 32) == 32) &&
				   ((type & 256) != 256))
			{
				// 512 lines per command, or 256 with DMA adjustment when not sideways and the XML
				// port type is nonzero; the result is divided by the number of colors, so two
				// colors give 256 or 128.
				int iTargetCommandLine = 512;
				if ((!isSideways) && (m_iXmlPortType != 0))
				{
					// 横印刷でなく、ポート種別が0以外の場合はDMAを有効とする
					objDataStruct.SetAdjustingWithDMA(true);
					iTargetCommandLine = 256;
				}
				objCommandStruct.SetMaxCommandHeight(
					(iTargetCommandLine / objDataStruct.GetColor().Length));
			}
		}

		/// <summary>
		/// GetIOClassnameFromXml
		/// </summary>
		protected override void GetIOClassName()
		{
			// After the base names are read, the output and async-thread class names and
			// assemblies are replaced from the PrinterIO section; CreateOutputInstance creates its
			// objects from these four values.
			base.GetIOClassName();
			// 出力クラス名を取得
			m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
			m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");
			m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");
			m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");
		}
		#endregion

	}
}
