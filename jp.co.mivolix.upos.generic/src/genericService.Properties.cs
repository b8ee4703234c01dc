/*
 * Derives station 0's character set, code page, paper width, line character and page mode
 * properties from device settings read through m_objPrinterInit, and uses XML configuration values
 * when the device returns -1 or int.MinValue. InitializeCommonProperties builds new property and
 * setting objects and seeds their defaults. InitializeCommonPropertiesByExtentionFont then creates
 * the extension font helper from XML strings and the current code page list. DeviceStatusUpdate
 * runs the base update and then UpdateProperties, which hands off to
 * UpdatePropertiesByExtentionFont when station 0 has a replaced flexible font. Both update paths
 * fill m_objProperties, clone m_objPrinterSetting into m_objDeviceSetting, push the line chars and
 * recompute paper cut lines, while m_bPropSupportUTF8 decides which code page list is offered and
 * where the chosen code page is stored.
 */
using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;


namespace jp.co.mivolix.upos.generic.pntr
{
	///-------------------------------------------------------------------
	///
	/// <summary>
	///    汎用プリンタ用のサービスオブジェクトクラスです。
	///		
	/// </summary>
	///
	///-------------------------------------------------------------------
	public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
	{

		/// <summary>
		/// 文字コードに関する各プロパティ値を設定する。
		/// </summary>
		/// <param name="iKanjiType"></param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			// This value is what the capability struct receives at the end. Kanji type 3 and any
			// unlisted type, 8 among them, leave it at 437, and type 32 sets 437 explicitly.
			int codepage = 437;

			PrinterCommonProperties properties = m_objProperties;
			// Without UTF-8 the kanji type picks the offered list. Type 1 gets the common
			// single-byte list, types 2, 4 and 16 each add one more code page to that list, and
			// type 32 gets a short list.
			if (!m_bPropSupportUTF8)
			{
				switch (iKanjiType)
				{
					// Type 3 changes neither the list nor the code page, so whatever list is
					// already set stays in force.
					case 3:
						break;
					case 1:
						codepage = 437;
						properties.SetCharacterSetList(new int[]
											{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
											});
						break;
					case 2:
						codepage = 932;
						properties.SetCharacterSetList(new int[]
											{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 932, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
											});
						break;
					case 4:
						codepage = 950;
						properties.SetCharacterSetList(new int[]
											{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 950, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
											});
						break;
					case 16:
						codepage = 936;
						properties.SetCharacterSetList(new int[]
											{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 936, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
											});
						break;
					case 32:
						codepage = 437;
						// Type 32 offers only seven entries, so a configured default outside them
						// falls back to 997 below.
						properties.SetCharacterSetList(new int[]
											{
											  120, 121, 126, 130, 131, 437, 997
											});
						break;
					default:
						break;
				}
			}
			else
			{
				// 文字コードを変更する場合は、こちらの配列も変更すること。
                properties.SetCharacterSetList(new int[]
								{
								  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                              155, 437, 720, 737, 775,
	                              850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                              863, 864, 865, 866, 869, 932, 936, 949, 950, 997, 998, 999, 1098,
	                              1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
								});
			}

			// A value of -1 means no default is configured, and CharacterSet is left unchanged.
			// Otherwise the configured value is used only if it is in the list set above. For
			// example, 932 with kanji type 1 is absent from that list, so CharacterSet becomes
			// 997.
			if (m_iXmlDefaultCodePage != -1)
			{
				bool codepageVerification = false;

				// The list getter is called on every iteration and the scan stops at the first
				// match. An empty list never matches, so it leads to the 997 fallback.
				for (int i = 0; i < properties.GetCharacterSetList().Length; i++)
				{
					if (m_iXmlDefaultCodePage == properties.GetCharacterSetList()[i])
					{
						codepageVerification = true;
						break;
					}
				}
				if (true == codepageVerification)
				{
					properties.SetCharacterSet(m_iXmlDefaultCodePage);
				}
				else
				{
					properties.SetCharacterSet(997);
				}
			}

			// With UTF-8 the switch above was skipped, so no kanji code page reaches the
			// capability struct on that path.
			if (false == m_bPropSupportUTF8)
			{
				m_objCapStruct.SetKanjiCodePage(codepage);
			}
			else
			{
				//CommonPrinterServiceのDeviceStatusUpdate()の中でm_objPrinterSettingはCharacterCodeのget/setをするので、初期化しておく必要あり
				m_objPrinterSetting.SetCharacterSet(properties.GetCharacterSet());
			}
		}

		/// <summary>
		/// 文字コードに関する各プロパティ値を設定する。
		/// </summary>
		/// <param name="iKanjiType"></param>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			// Unlike SetCharacterSetProperties, only kanji types 2, 4 and 16 pass their code page
			// to the capability struct here. Types 1 and 32 only reset the character set values.
			int codepage = 997;

			PrinterCommonProperties properties = m_objProperties;
			// Setting this before any branch means types 3 and unlisted values, which do nothing
			// in the switch, still end with CapCharacterSet at 997.
			properties.SetCapCharacterSet(997);
			if (!m_bPropSupportUTF8)
			{
				switch (iKanjiType)
				{
					case 3:
						break;
					case 1:
						codepage = 997;
						properties.SetCharacterSetList(new int[]{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,});
						// Each listed type forces both CharacterSet and CapCharacterSet to 997 and
						// discards any earlier selection. Only a configured default found in the
						// final list can change CharacterSet again below.
						properties.SetCharacterSet(997);
						properties.SetCapCharacterSet(997);
						break;
					case 2:
						codepage = 932;
						properties.SetCharacterSetList(new int[]{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 932, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,});
						properties.SetCharacterSet(997);
						properties.SetCapCharacterSet(997);
						// For these types the code page reaches the capability struct inside the
						// case, rather than after the switch as in SetCharacterSetProperties.
						m_objCapStruct.SetKanjiCodePage(codepage);
						break;
					case 4:
						codepage = 950;
						properties.SetCharacterSetList(new int[]{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 950, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,});
						properties.SetCharacterSet(997);
						properties.SetCapCharacterSet(997);
						m_objCapStruct.SetKanjiCodePage(codepage);
						break;
					case 16:
						codepage = 936;
						properties.SetCharacterSetList(new int[]{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                                          155, 255, 437, 720, 737, 775,
	                                          850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                                          863, 864, 865, 866, 869, 936, 997, 998, 999, 1098,
	                                          1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,});
						properties.SetCharacterSet(997);
						properties.SetCapCharacterSet(997);
						m_objCapStruct.SetKanjiCodePage(codepage);
						break;
					case 32:
						properties.SetCharacterSetList(new int[]{
											  120, 121, 126, 130, 131, 437, 997});
						properties.SetCharacterSet(997);
						properties.SetCapCharacterSet(997);
						break;
					default:
						break;
				}
			}
			else
			{
				// 文字コードを変更する場合は、こちらの配列も変更すること。
				properties.SetCharacterSetList(new int[]
											{
											  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                              155, 437, 720, 737, 775,
	                              850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863,
	                              864, 865, 866, 869, 932, 936, 949, 950, 997, 998, 999, 1098,
	                              1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
											});
				//CommonPrinterServiceのDeviceStatusUpdate()の中でm_objPrinterSettingはCharacterCodeのget/setをするので、初期化しておく必要あり
				m_objPrinterSetting.SetCharacterSet(properties.GetCharacterSet());
				// The printer setting is synchronized before this line, so it copies whatever
				// CharacterSet an earlier step left, not a value chosen in this method.
				properties.SetCapCharacterSet(997);
			}

			// This variable holds the list that the XML default is checked against below. If the
			// extension font helper rewrites the offered list, the variable is reassigned to the
			// helper's result, so the check uses the rewritten list.
			int[] printableCharacterSet = properties.GetCharacterSetList();

			//コードページ対応した拡張フォントを使用する時は、取得可能なコードページを書き換え。
			if (m_objExFontHelper.IsExtendCodepageAvailable()
				|| m_objExFontHelper.IsFlexibleFontAvailableExtended(0) || m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				//取得可能なコードページの一覧をヘルパーに渡す。
				m_objExFontHelper.SetCharacterSetList(printableCharacterSet);

				//取得できるコードページを更新
				printableCharacterSet = m_objExFontHelper.GetPrintableCharacterSet();
				// The helper is handed the base list first, and its printable set is then read
				// back and stored as the offered list.
				properties.SetCharacterSetList(printableCharacterSet);
			}

			//文字コードを更新する
			if (m_iXmlDefaultCodePage != -1)
			{
				// Unlike SetCharacterSetProperties there is no fallback here. A configured default
				// missing from the list leaves CharacterSet at 997, or at whatever value the UTF-8
				// branch kept.
				for (int i = 0; i < printableCharacterSet.Length; i++)
				{
					if (printableCharacterSet[i] == m_iXmlDefaultCodePage)
					{
						properties.SetCharacterSet(m_iXmlDefaultCodePage);
						break;
					}
				}
			}

			properties.SetCharacterSet(properties.GetCharacterSet());
		}

		/// <summary>
		/// デバイスの状態確認を行う
		/// </summary>
		protected override void DeviceStatusUpdate()
		{
			// The base status handling runs before the properties are recomputed, so it works with
			// the values from the previous update.
			base.DeviceStatusUpdate();

			// デバイスの状態からプロパティ更新する
			UpdateProperties();
		}

		/// <summary>
		/// デバイスの状態とプロパティの更新
		/// </summary>
		protected override void UpdateProperties()
		{
			// A replaced flexible font on station 0 hands the whole update to
			// UpdatePropertiesByExtentionFont. That method skips the XML fallbacks and the column
			// emulation used below.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				UpdatePropertiesByExtentionFont();
				return;
			}

			PrinterCommonProperties properties = m_objProperties;

			//---------------------------------------
			//文字コードに関するプロパティを更新
			int iStNo = 0;
			int iKanjiType = 0;

			//---------------------------------------
			//国別コードを取得
			if (!m_bPropSupportUTF8)
			{
				// The device language value is cast to int, and -1 or int.MinValue counts as
				// unreadable. In that case the XML two-byte setting is mapped instead: 1 to 2, 2
				// to 8, 3 to 4, 4 to 16, 5 to 32, and anything else to 1. Type 8 has no case in
				// either character set method, so it keeps the current list.
				iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
				if (iKanjiType == -1 || iKanjiType == int.MinValue)
				{
					switch (m_iXmlTwoByteCharacter)
					{
						case 1:
							iKanjiType = 2;
							break;
						case 2:
							iKanjiType = 8;
							break;
						case 3:
							iKanjiType = 4;
							break;
						case 4:
							iKanjiType = 16;
							break;
						case 5:
							iKanjiType = 32;
							break;
						default:
							iKanjiType = 1;
							break;
					}
				}
			}
			else
			{
				// Type 64 is no case in either character set method. With UTF-8 both methods take
				// their UTF-8 branch and never read the kanji type.
				iKanjiType = 64;
			}

			// The replaced flexible font case has already returned above, so at this point only an
			// extended code page selects the extension font variant.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
			{
				SetCharacterSetPropertiesByExtentionFont(iKanjiType);
			}
			else
			{
				SetCharacterSetProperties(iKanjiType);
			}

			//--------------------------------------
			//PageModeMaxHeightを更新
			int deviceSetting = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.RECEIPT_COLUMN);
			// The page mode height comes from the property value, not from the device. It is
			// stored in the capability struct before the paper width is worked out.
			int iPropPaperModeMaxHeight = m_iPropPageModeMaxHeight;
			m_objCapStruct.SetMaxPageHeight(iPropPaperModeMaxHeight, iStNo);

			//--------------------------------------
			// StationType:Receiptの時
			//--------------------------------------
			int iDefaultPaperSize = (deviceSetting & 0xFFFF) / 100;

			// 用紙サイズを返却された時は、返却値を使用する
			int iPropPaperWidth = m_iPropPaparWidth80mm;

			//用紙サイズが取得できなかった場合は、設定ファイルの値を使用する。
			if ((-1 == deviceSetting) || (int.MinValue == deviceSetting))
			{
				// The low 16 bits of the column setting divided by 100 give the size: 5800 gives
				// 58 and 8000 gives 80. A value of -1 would yield 655 and int.MinValue would yield
				// 0, so both are replaced by the XML paper size.
				iDefaultPaperSize = m_iXmlRecPaperSize;
			}

			// A device value whose low 16 bits are below 100 also gives 0 here, and it falls back
			// to the XML size as well.
			if (iDefaultPaperSize == 0)
			{
				iDefaultPaperSize = m_iXmlRecPaperSize;
			}

			//カラムエミュレート
			if (!m_bColumnEmulation)
			{
				// Any size other than 58 takes the 80mm branch, including an XML fallback size
				// that is neither 58 nor 80.
				switch (iDefaultPaperSize)
				{
					case 58:
						iPropPaperWidth = m_iPropPaparWidth58mm;

						// 用紙セット時にフォント情報を初期化
						if (m_iXmlRecPaperSize != iDefaultPaperSize)
						{
							// When the size found differs from the configured XML size, the font
							// index is reset before the line chars are chosen: to 1 here and to 0
							// in the 80mm branch. When the two sizes match, the station keeps its
							// current font index.
							m_aobjStationSetting[iStNo].SetFontIndex(1);
						}
						// 用紙サイズに応じた印字可能文字数
						if (m_aobjStationSetting[iStNo].GetFontIndex() == 0)
						{
							// For 58mm, index 0 selects A, 2 selects C and any other index selects
							// B. For 80mm, 1 selects B, 2 selects C and any other selects A, so
							// the reset values pick B on 58mm and A on 80mm.
							properties.SetStnLineChars(m_iPropRecLineCharsA58mm, iStNo);
						}
						else if (m_aobjStationSetting[iStNo].GetFontIndex() == 2)
						{
							properties.SetStnLineChars(m_iPropRecLineCharsC58mm, iStNo);
						}
						else
						{
							properties.SetStnLineChars(m_iPropRecLineCharsB58mm, iStNo);
						}

						// The comma-separated setting is parsed with int.Parse, so "42,56" gives
						// {42, 56}. An empty or non-numeric entry throws FormatException and ends
						// the update at this point.
						properties.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mm.Split(','), int.Parse), iStNo);
						properties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm, iStNo);
						break;

					case 80:
					default:
						iPropPaperWidth = m_iPropPaparWidth80mm;
						// 用紙セット時にフォント情報を初期化
						if (m_iXmlRecPaperSize != iDefaultPaperSize)
						{
							m_aobjStationSetting[iStNo].SetFontIndex(0);
						}
						// 用紙サイズに応じた印字可能文字数
						if (m_aobjStationSetting[iStNo].GetFontIndex() == 1)
						{
							properties.SetStnLineChars(m_iPropRecLineCharsB80mm, iStNo);
						}
						else if (m_aobjStationSetting[iStNo].GetFontIndex() == 2)
						{
							properties.SetStnLineChars(m_iPropRecLineCharsC80mm, iStNo);
						}
						else
						{
							properties.SetStnLineChars(m_iPropRecLineCharsA80mm, iStNo);
						}

						properties.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mm.Split(','), int.Parse), iStNo);
						properties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStNo);
						break;
				}
			}
			else
			{
				// Column emulation follows the same size and font index rules, but uses its own
				// width, line char, list and sideways settings.
				switch (iDefaultPaperSize)
				{
					// 58mm Paper Rolls
					case 58:
						iPropPaperWidth = m_iPropPaparWidth58mm_ColumnEmulate;

						// 用紙セット時にフォント情報を初期化
						if (m_iXmlRecPaperSize != iDefaultPaperSize)
						{
							m_aobjStationSetting[iStNo].SetFontIndex(1);
						}

						// 用紙サイズに応じた印字可能文字数
						if (m_iPropRecLineCharsA58mm_ColumnEmulate > m_iPropRecLineCharsB58mm_ColumnEmulate)
						{
							if (m_aobjStationSetting[iStNo].GetFontIndex() == 0)
							{
								properties.SetStnLineChars(m_iPropRecLineCharsA58mm_ColumnEmulate, iStNo);
							}
							else if (m_aobjStationSetting[iStNo].GetFontIndex() == 2)
							{
								properties.SetStnLineChars(m_iPropRecLineCharsC58mm_ColumnEmulate, iStNo);
							}
							else
							{
								properties.SetStnLineChars(m_iPropRecLineCharsB58mm_ColumnEmulate, iStNo);
							}
						}
						else
						{
							if (m_aobjStationSetting[iStNo].GetFontIndex() == 0)
							{
								properties.SetStnLineChars(m_iPropRecLineCharsA58mm_ColumnEmulate, iStNo);
							}
							else if (m_aobjStationSetting[iStNo].GetFontIndex() == 2)
							{
								properties.SetStnLineChars(m_iPropRecLineCharsC58mm_ColumnEmulate, iStNo);
							}
							else
							{
								properties.SetStnLineChars(m_iPropRecLineCharsB58mm_ColumnEmulate, iStNo);
							}
						}

						properties.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mm_ColumnEmulate.Split(','), int.Parse), iStNo);
						properties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm_ColumnEmulate, iStNo);
						break;
					// 80mm Paper Rolls
					case 80:
					default:
						iPropPaperWidth = m_iPropPaparWidth80mm_ColumnEmulate;

						// 用紙セット時にフォント情報を初期化
						if (m_iXmlRecPaperSize != iDefaultPaperSize)
						{
							m_aobjStationSetting[iStNo].SetFontIndex(0);
						}

						// 用紙サイズに応じた印字可能文字数
						if (m_aobjStationSetting[iStNo].GetFontIndex() == 1)
						{
							properties.SetStnLineChars(m_iPropRecLineCharsB80mm_ColumnEmulate, iStNo);
						}
						else if (m_aobjStationSetting[iStNo].GetFontIndex() == 2)
						{
							properties.SetStnLineChars(m_iPropRecLineCharsC80mm_ColumnEmulate, iStNo);
						}
						else
						{
							properties.SetStnLineChars(m_iPropRecLineCharsA80mm_ColumnEmulate, iStNo);
						}

						properties.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mm_ColumnEmulate.Split(','), int.Parse), iStNo);
						properties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm_ColumnEmulate, iStNo);
						break;
				}
			}

			//用紙サイズを設定
			properties.SetStnLineWidth(iPropPaperWidth, iStNo);

			//レシートPageModeのエリアを設定
			properties.SetPageModeArea(new Size(iPropPaperWidth, iPropPaperModeMaxHeight), iStNo);

			//印字可能最大行数を更新
			UpdateSidewaysMaxLines(iStNo);

			//90度回転時1桁あたりの印字可能文字数を更新
			UpdateSidewaysMaxChars(iStNo);

			//------------------------------------------------------------------
			//コマンド送出用プライベート変数の更新
			//------------------------------------------------------------------
			long iDevicePropteties = 1280;

			// サポートファンクションを設定
			m_objPrinterSetting.SetIndependentProperties(iDevicePropteties);

			// These setters run before the clone below, so the new m_objDeviceSetting starts with
			// them, with the station fixed at 0. m_objDeviceSetting is replaced on every update.
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStNo);

			//プロパティ値をデバイスデータ設定クラスに詰め直す
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			// Any exception from SetLineChars is swallowed, so UpdateRecLinesToPaperCut still runs
			// after it.
			try
			{
				SetLineChars(0, properties.GetStnLineChars(iStNo));
			}
			catch (Exception)
			{
				//何もしない
			}

			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// デバイスの状態とプロパティの更新
		/// </summary>
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			PrinterCommonProperties properties = m_objProperties;

			//---------------------------------------
			//文字コードに関するプロパティを更新
			int iStNo = 0;
			int iKanjiType = 0;

			// The language value is used exactly as returned. A -1 or int.MinValue is not replaced
			// by the XML two-byte setting, and the UTF-8 flag is not checked, so such a value
			// reaches the default case of the non-UTF-8 switch.
			iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);

			// When this method is called from UpdateProperties the first condition already holds,
			// so the extension font variant is chosen.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
			{
				SetCharacterSetPropertiesByExtentionFont(iKanjiType);
			}
			else
			{
				SetCharacterSetProperties(iKanjiType);
			}

			//--------------------------------------
			//PageModeMaxHeightを更新
			int deviceSetting = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.RECEIPT_COLUMN);
			int iPropPaperModeMaxHeight = m_iPropPageModeMaxHeight;
			m_objCapStruct.SetMaxPageHeight(iPropPaperModeMaxHeight, iStNo);


			//--------------------------------------
			// StationType:Receiptの時の用紙幅更新
			//--------------------------------------
			int iDefaultPaperSize = (deviceSetting & 0xFFFF) / 100;

			// 用紙サイズを返却された時は、返却値を使用する
			int iPropPaperWidth = m_iPropPaparWidth80mm;

			// Only the device value decides the width here, with no XML fallback and no column
			// emulation. A result of 655, 0 or any unknown size takes the 80mm width.
			switch (iDefaultPaperSize)
			{
				case 58:
					iPropPaperWidth = m_iPropPaparWidth58mm;
					break;

				case 80:
				default:
					iPropPaperWidth = m_iPropPaparWidth80mm;
					break;
			}


			//--------------------------------------
			//拡張フォント情報を取得してプロパティを更新
			int iDeviceFontIndex = m_objExFontHelper.GetDefaultFontValue(iStNo, 1);
			// Helper value 1 divides the paper width and value 2 becomes the line height. For
			// example, a width of 576 with value 12 gives 48 line chars. A zero value makes the
			// SetStnLineChars division throw DivideByZeroException, which is outside the try
			// below.
			int iDeviceLineHeight = m_objExFontHelper.GetDefaultFontValue(iStNo, 2);

			properties.SetStnLineWidth(iPropPaperWidth, iStNo);
			properties.SetStnLineChars(iPropPaperWidth / iDeviceFontIndex, iStNo);
			properties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStNo, iPropPaperWidth), iStNo);
			properties.SetStnLineHeight(iDeviceLineHeight, iStNo);

			// Sideways max lines are recomputed only after the new line height has been stored.
			UpdateSidewaysMaxLines(iStNo);

			//レシートPageModeのエリアを設定
			properties.SetPageModeArea(new Size(iPropPaperWidth, iPropPaperModeMaxHeight), iStNo);

			//------------------------------------------------------------------
			//コマンド送出用プライベート変数の更新
			//------------------------------------------------------------------
			long iDevicePropteties = 1280;

			// サポートファンクションを設定
			m_objPrinterSetting.SetIndependentProperties(iDevicePropteties);

			// As in UpdateProperties, the setting is filled in before it is cloned into
			// m_objDeviceSetting.
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStNo);

			//プロパティ値をデバイスデータ設定クラスに詰め直す
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			try
			{
				// The same quotient as above is computed again rather than read back from the
				// property. Exceptions from SetLineChars are ignored so that the paper cut update
				// still runs.
				SetLineChars(0, iPropPaperWidth / iDeviceFontIndex);
			}
			catch (Exception)
			{
				//何もしない
			}

			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// バーコード対応情報を追加する。
		/// </summary>
		/// <remarks>
		/// 生成したリストを親クラスにセットする。
		/// </remarks>
		protected override void SetBarCodeList()
		{
			int iStNo = 0;

			// Each code is added to station 0's list in the parent class through AddBarCodeList.
			AddBarCodeList(iStNo, 101);
			AddBarCodeList(iStNo, 102);
			AddBarCodeList(iStNo, 103);
			AddBarCodeList(iStNo, 103);
			AddBarCodeList(iStNo, 104);
			AddBarCodeList(iStNo, 104);
			AddBarCodeList(iStNo, 108);
			AddBarCodeList(iStNo, 106);
			AddBarCodeList(iStNo, 107);
			AddBarCodeList(iStNo, 109);
			AddBarCodeList(iStNo, 110);
			AddBarCodeList(iStNo, 123);
			AddBarCodeList(iStNo, 204);
			AddBarCodeList(iStNo, 201);
			AddBarCodeList(iStNo, 504);
			AddBarCodeList(iStNo, 505);
			AddBarCodeList(iStNo, 120);
			AddBarCodeList(iStNo, 131);
			AddBarCodeList(iStNo, 132);
			AddBarCodeList(iStNo, 133);
			AddBarCodeList(iStNo, 134);
			AddBarCodeList(iStNo, 506);
			AddBarCodeList(iStNo, 507);
			AddBarCodeList(iStNo, 508);
			AddBarCodeList(iStNo, 509);
			AddBarCodeList(iStNo, 510);
			AddBarCodeList(iStNo, 13172839);
			AddBarCodeList(iStNo, 13172840);
			AddBarCodeList(iStNo, 13172837);
			AddBarCodeList(iStNo, 13172838);
			AddBarCodeList(iStNo, 13172867);
			AddBarCodeList(iStNo, 13173242);
			AddBarCodeList(iStNo, 13173244);
			AddBarCodeList(iStNo, 13173245);
			AddBarCodeList(iStNo, 13172869);
			AddBarCodeList(iStNo, 13173243);
			AddBarCodeList(iStNo, 13172868);
			AddBarCodeList(iStNo, 13173246);
			AddBarCodeList(iStNo, 13172870);
			AddBarCodeList(iStNo, 13172856);
			AddBarCodeList(iStNo, 202);
			AddBarCodeList(iStNo, 501);
			AddBarCodeList(iStNo, 502);
			AddBarCodeList(iStNo, 503);
			AddBarCodeList(iStNo, 201);
			AddBarCodeList(iStNo, 504);
			AddBarCodeList(iStNo, 505);

			// The last two codes are added unless m_iGenericServiceSupportBarcode is exactly 1.
			// Any other value, 0 included, adds them.
			if (m_iGenericServiceSupportBarcode != 1)
			{
				AddBarCodeList(iStNo, 206);
				AddBarCodeList(iStNo, 203);
			}
		}

		/// <summary>
		/// 共通プロパティを初期化する
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			// Each call replaces the property object, the printer setting and both station
			// settings with new instances, discarding earlier values. The other methods here read
			// these fields, so they need these objects to exist.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();
			m_aobjStationSetting[1] = new CommonStationSetting();

			PrinterCommonProperties properties = m_objProperties;

			//電源通知能力を設定
			int iCapPowerStatus = m_objPort.GetCapPowerStatus();
			// The port's power capability is mapped as follows: 1 becomes Standard, 2 becomes
			// Advanced, and any other value becomes None.
			switch (iCapPowerStatus)
			{
				case 1:
					base.CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				case 2:
					base.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				default:
					base.CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}

			// One XML flag turns both statistics capabilities on or off together.
			properties.SetCapStatisticsReporting(m_bXmlSupportStats);
			properties.SetCapUpdateStatistics(m_bXmlSupportStats);

			// The non-UTF-8 starting list includes 255, which the UTF-8 list leaves out.
			// SetCharacterSetProperties below either replaces this list or keeps it, depending on
			// the kanji type.
			if (!m_bPropSupportUTF8)
			{
				properties.SetCharacterSetList(new int[]
								{
								  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                              155, 255, 437, 720, 737, 775,
	                              850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                              863, 864, 865, 866, 869, 997, 998, 999, 1098,
	                              1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
								});
			}
			else
			{
				properties.SetCharacterSetList(new int[]
								{
								  120, 121, 126, 130, 131, 150, 151, 152, 153, 154,
	                              155, 437, 720, 737, 775,
	                              850, 851, 852, 853, 855, 857, 858, 860, 861, 862,
	                              863, 864, 865, 866, 869, 997, 998, 999, 1098,
	                              1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
								});
			}

			//共通プロパティを初期化
			properties.SetCapCharacterSet(997);
			properties.SetCapConcurrentJrnRec(false);
			properties.SetCapConcurrentJrnSlp(false);
			properties.SetCapConcurrentRecSlp(false);
			properties.SetCapCoverSensor(true);
			properties.SetCapMapCharacterSet(true);
			properties.SetCapTransaction(true);
			properties.SetCheckHealthText("");
			properties.SetClaimed(false);
			properties.SetDeviceEnabled(false);
			properties.SetFreezeEvents(false);
			properties.SetOutputID(0);
			properties.SetPowerNotify(0);
			properties.SetState(2);

			properties.SetAsyncMode(false);
			properties.SetCartridgeNotify(0);
			// CharacterSet starts at 997, and SetCharacterSetProperties keeps that value when no
			// XML default is configured.
			properties.SetCharacterSet(997);
			properties.SetCoverOpen(false);
			properties.SetErrorLevel(1);
			properties.SetErrorStation(0);
			properties.SetErrorString("");
			properties.SetFlagWhenIdle(false);
			properties.SetFontTypefaceList(new string[] { "" });
			properties.SetMapCharacterSet(true);
			properties.SetMapMode(1);
			properties.SetRotateSpecial(1);
			properties.SetPageModeStation(0);

			//---------------------------------------
			//国別コードを取得
			int iKanjiType = 1;

			// Unlike UpdateProperties, no device value is read here. The kanji type comes only
			// from the XML two-byte setting, using the same mapping.
			if (!m_bPropSupportUTF8)
			{
				switch (m_iXmlTwoByteCharacter)
				{
					case 1:
						iKanjiType = 2;
						break;
					case 2:
						iKanjiType = 8;
						break;
					case 3:
						iKanjiType = 4;
						break;
					case 4:
						iKanjiType = 16;
						break;
					case 5:
						iKanjiType = 32;
						break;
					default:
						iKanjiType = 1;
						break;
				}
			}
			else
			{
				iKanjiType = 64;
			}

			// This runs after the defaults above are set. It may replace the list, and it then
			// checks the XML default against whichever list is current.
			SetCharacterSetProperties(iKanjiType);
		}

		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			PrinterCommonProperties properties = m_objProperties;

			// UpdateProperties, both character set methods and InitializeUsingCommand all call
			// this helper, so it must exist before any of them runs.
			m_objExFontHelper = new ExtentionFontHelper();

			// The helper receives the current code page list, so m_objProperties must already hold
			// the list that InitializeCommonProperties sets.
			m_objExFontHelper.InitInstance(
				m_strXMLExFontCount, m_strXMLExFontHeight, m_strXMLExFontWidht,
				m_strXMLExFontBaseLine, m_strXMLExFontLineFeed, m_strXMLExFontCodePage,
				m_strXMLExFontRegistered, m_strXMLExFontStation,
				properties.GetCharacterSetList());

			//コードページ対応した拡張フォントを使用する時は、取得可能なコードページを書き換え。
			if (m_objExFontHelper.IsExtendCodepageAvailable()
				|| m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsFlexibleFontAvailableExtended(0))
			{
				// Any one of the three font capabilities replaces the offered list with the
				// helper's printable set. SetCharacterSetPropertiesByExtentionFont uses the same
				// three-way test.
				properties.SetCharacterSetList(
					m_objExFontHelper.GetPrintableCharacterSet());
			}

		}

		/// <summary>
		/// プロパティを初期化する
		/// </summary>
		protected override void InitializePropertiesByExtentionFont()
		{
			// Only station 0 is initialized here. The list is replaced only for an extended code
			// page, which is a narrower test than the one in
			// InitializeCommonPropertiesByExtentionFont.
			InitializeStPropertiesByExtentionFont(0);

			//コードページ対応した拡張フォントを使用する時は、取得可能なコードページを書き換え。
			if (m_objExFontHelper.IsExtendCodepageAvailable())
			{
				m_objProperties.SetCharacterSetList(
					m_objExFontHelper.GetPrintableCharacterSet());
			}
		}

		/// <summary>
		/// プリンタプロパティを初期化する。
		/// </summary>
		protected virtual void InitializeStPropertiesByExtentionFont(int iStIndex)
		{

			int iStNo = iStIndex;
			PrinterCommonProperties properties = m_objProperties;

			//拡張フォント関連のプロパティを上書き
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStNo))
			{
				// Only a station with a replaced flexible font is changed here. Its line width
				// must already be set, since the line chars and the line chars list are derived
				// from it.
				int iLineWidth = properties.GetStnLineWidth(iStNo);
				int iPaperModeMaxHeight = m_iPropPageModeMaxHeight;

				int iLineFontIndex = m_objExFontHelper.GetDefaultFontValue(
					iStNo, 1);
				// Helper value 1 divides the width, so 576 / 12 gives 48 chars. A zero value
				// throws DivideByZeroException.
				properties.SetStnLineChars(iLineWidth / iLineFontIndex, iStNo);
				properties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStNo, iLineWidth), iStNo);
				properties.SetStnLineHeight(m_objCapStruct.GetDefaultCharHeight(iStNo), iStNo);

				int iDefaultLineSpace = m_objExFontHelper.GetDefaultFontValue(
					iStNo, 4);
				properties.SetStnLineSpacing(iDefaultLineSpace, iStNo);

				// The sideways char count divides the page mode max height by the same value,
				// truncating, so 1200 / 12 gives 100. UpdateSidewaysMaxLines runs after the line
				// height and spacing have been stored.
				int iDevicePaperMaxHeightData = iPaperModeMaxHeight / iLineFontIndex;
				properties.SetStnSidewaysMaxChars(iDevicePaperMaxHeightData, iStNo);
				UpdateSidewaysMaxLines(iStNo);
			}
		}

		/// <summary>
		/// コマンドで初期化する
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			// The helper's station 0 code pages are copied into an array two entries longer, and
			// the last two slots get 255 and 254. So {10, 11} becomes {10, 11, 255, 254}, and null
			// gives {255, 254}.
			int[] aExtendedBlankSet = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
			int[] extendedBlankSet;

			//空きコードページ情報を取得してくる。
			if (aExtendedBlankSet != null)
			{
				extendedBlankSet = new int[aExtendedBlankSet.Length + 2];
				for (int i = 0; i < aExtendedBlankSet.Length; i++)
				{
					extendedBlankSet[i] = aExtendedBlankSet[i];
				}
			}
			else
			{
				extendedBlankSet = new int[2];
			}
			//固定値を登録。
			extendedBlankSet[extendedBlankSet.Length - 2] = 255;
			extendedBlankSet[extendedBlankSet.Length - 1] = 254;

			// モジュールを初期化する。
			if (!m_bPropSupportUTF8
				&& !UnicodeByteArray.EnabledModule(
					 GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(),
					extendedBlankSet))
			{
				//モジュールの初期化に失敗した場合
				throw new PosControlException("Failed to load the JNI.", ErrorCode.Failure, 0);
			}

			// With UTF-8 the module check is skipped. Otherwise a failed EnabledModule call throws
			// PosControlException with ErrorCode.Failure, so this receipt initialization is
			// reached only after the module is enabled or when UTF-8 is in use.
			InitializeRecUsingCommand();
		}
	}
}
