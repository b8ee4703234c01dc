// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.ExecutePrint.cs: core v1_11_0002's pieces of the printer service lack these members.
using System;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>	UPOSプリンタサービスオブジェクト</summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, jp.co.mivolix.upos.core.v1_11_0002.firm.BaseNotifyFirmProcess, jp.co.mivolix.upos.core.v1_11_0002.firm.BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		#region 印刷機能メソッド
		/// <summary>標準印刷を実行します。</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="strData">出力データ</param>
		protected virtual void  ExecuteNormalPrint(int iStationIndex, string strData)
		{
			BasePrinterSetting objStartSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			// The clone receives the state after this data is parsed. Its font and Unicode
			// settings are copied back below, so later calls continue from there.
			BasePrinterSetting objClonePrinterSetting = (BasePrinterSetting)objStartSetting.Clone();
			byte[] abyData = CreateNormalData(iStationIndex, strData, objStartSetting, objClonePrinterSetting);
			
			OutputDataStruct objOutputData = new OutputDataStruct();
			objOutputData.SetDataInformation(abyData, objStartSetting, objClonePrinterSetting, true);
			//出力
			try
			{
				SendOutputData(objOutputData, false, true, false);
				m_objServiceHelper.SetPrintData(m_objPrintStruct);
			}
			catch (PosControlException e)
			{
				throw e;
			}
			finally
			{
				// Cleared even on failure, so the statistics from this print never leak into a
				// later call.
				m_objPrintStruct = null;
			}
			//標準印刷のデータバッファのためフォント属性をコピーする
			if (objClonePrinterSetting.GetFontTypeface() != m_objPrinterSetting.GetFontTypeface())
			{
				m_objPrinterSetting.SetFontTypeface(objClonePrinterSetting.GetFontTypeface());
			}
			//タイプフェース名をエミュレータに応じて更新する
			if (!objClonePrinterSetting.GetFontTypefaceName().Equals(m_objPrinterSetting.GetFontTypefaceName()))
			{
				m_objPrinterSetting.SetFontTypefaceName(objClonePrinterSetting.GetFontTypefaceName());
			}

			m_objPrinterSetting.SetCharacterTableForUnicode(objClonePrinterSetting.GetCharacterTableForUnicode());
			m_objPrinterSetting.SetInternationalCharForUnicode(objClonePrinterSetting.GetInternationalCharForUnicode());
			m_objPrinterSetting.SetKanjiModeForUnicode(objClonePrinterSetting.GetKanjiModeForUnicode());
		}


		/// <summary>回転印刷を実行します。</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="strData">出力データ</param>
		protected virtual void  ExecuteSidewayPrint(int iStationIndex, string strData)
		{
			// Slip is station 1. Sideways printing needs both slip sides usable (print side 2
			// rejects it), and the slip selection must not change mid-rotation.
			if (iStationIndex == 1)
			{
				//回転印刷時、置かれている用紙の片面印刷設定時は例外
				if (m_objProperties.GetSlpPrintSide() == 2)
				{
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
				if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection())
				{
					throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
				}
			}

			int fontIndex = m_objPrinterSetting.GetFontIndex();
			//550GやTM-U220等の縦9×横24.0固定設定となる機種向け回転時の特殊文字設定処理
			if (iStationIndex == 1)
			{
				int[] lineChars = m_objProperties.GetStnLineCharsList(iStationIndex);

				// Models reporting exactly two line-char widths get the fixed rotate font only
				// while the start setting is captured. The user's font index is restored right
				// after.
				if (lineChars.Length == 2)
				{
					if (m_iSlipRotateFontType == 0)
					{
						m_objPrinterSetting.SetFontIndex(0);
					}
					else if (m_iSlipRotateFontType == 1)
					{
						m_objPrinterSetting.SetFontIndex(1);
					}
					SetSlpCharcterFontInfo();
				}
			}
			BasePrinterSetting objStartSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			if (iStationIndex == 1)
			{
				//特殊文字フォントにもどす
				m_objPrinterSetting.SetFontIndex(fontIndex);
				SetSlpCharcterFontInfo();
			}

			//回転固定ピッチフォント設定
			if (iStationIndex == 1 && m_bIsSlipRotateFontType == true)
			{
				m_aobjRotatePrint[iStationIndex].SetSlipRotateFont(m_bIsSlipRotateFontType);
				m_aobjRotatePrint[iStationIndex].SetSlipRotateFontType(m_iSlipRotateFontType);
			}
			try
			{
				m_aobjRotatePrint[iStationIndex].AppendPrintData(strData, objStartSetting, m_objProperties);

				//標準印刷、回転印刷間でフォント属性を共有する
				if (m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypeface() != m_objPrinterSetting.GetFontTypeface())
				{
					m_objPrinterSetting.SetFontTypeface(m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypeface());
				}
				//タイプフェース名を標準印刷、回転印刷間で共有する
				if (!m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypefaceName().Equals(m_objPrinterSetting.GetFontTypefaceName()))
				{
					m_objPrinterSetting.SetFontTypefaceName(m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypefaceName());
				}
			}
			catch (PrinterCommandException e)
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
			}
			catch(IllegalParameterException e)
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
			}
			// Unicode character settings are reset after each buffered append, so the next call
			// starts from the defaults.
			m_objPrinterSetting.ResetCharacterSettingForUnicode();
		}

		/// <summary>ページモード印刷を実行します。</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="strData">出力データ</param>
		protected virtual void  ExecutePageModePrint(int iStationIndex, string strData)
		{
			BasePrinterSetting objStartSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			try
			{
				m_aobjPageMode[iStationIndex].AppendPrintData(strData, objStartSetting, m_objProperties);
			}
			catch (PrinterCommandException e)
			{
				throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
			}
			catch(IllegalParameterException e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
			m_objPrinterSetting.ResetCharacterSettingForUnicode();
		}

		/// <summary>標準印刷データの作成</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="strData">出力データ</param>
		/// <param name="objStartSetting">印刷設定開始</param>
		/// <param name="objEndSetting">印刷設定終了</param>
		/// <returns>出力データ</returns>
		protected virtual byte[] CreateNormalData(int iStationIndex, string strData, BasePrinterSetting objStartSetting, BasePrinterSetting objEndSetting)
		{
			byte[] abyData = new byte[0];
			try
			{
				string strXmlNormalClass = m_astrXmlNormalClass[iStationIndex];
				// The thermal analyzer is used only when the data has a center or right alignment
				// escape. Otherwise the same class name without "_thermal" is loaded.
				if (strData.IndexOf("\x1B|cA") == -1 && strData.IndexOf("\x1B|rA") == -1 && strXmlNormalClass.IndexOf("_thermal") != -1)
				{
					strXmlNormalClass = strXmlNormalClass.Replace("_thermal", "");
				}
				BaseAnalyzeESCSequence objEscAnalyze = (BaseAnalyzeESCSequence)CreateInstance(strXmlNormalClass, m_astrXmlNormalClassAssem[iStationIndex]);
				objEscAnalyze.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
				objEscAnalyze.SetDeviceCapability(m_objCapStruct);
				if (m_aobjSetBitmap[iStationIndex] != null)
				{
					objEscAnalyze.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
				}

				objEscAnalyze.SetPrinterService(this);

				if (objEscAnalyze is UnicodeAnalyzeESCSequence)
				{
					((UnicodeAnalyzeESCSequence)objEscAnalyze).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
				}
				if (objEscAnalyze is UnicodeAnalyzeESCSequence_thermal)
				{
					((UnicodeAnalyzeESCSequence_thermal)objEscAnalyze).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
				}

				abyData = objEscAnalyze.CreatePrintCommand(strData, m_objProperties, objEndSetting);
				if (objEscAnalyze.GetESCCommandIncluded())
				{
					m_bCreateResponseCommand = true;
				}

				objStartSetting.SetBuffer(objEscAnalyze.GetNeedFeed());
				m_objPrintStruct = objEscAnalyze.GetStatisticsPrintStruct();
				// Each normal print call counts as one printed line for statistics.
				m_objPrintStruct.SetLinePrintedCount(1);
			}
			catch (PrinterCommandException e)
			{
				throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
			catch (Exception e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
			return abyData;
		}
		
		/// <summary>回転印刷を実行します。</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="iRotateMode">回転印刷モード</param>
		/// <param name="bAsyncMode">非同期処理フラグ</param>
		protected virtual void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
		{
			// Clearing bits 0x3000 leaves the bare direction. For example, 0x1102 & ~0x3000 = 258,
			// which is checked as left 90.
			int iModeValue = iRotateMode & (~0x3000);
			
			// Any earlier rotation is flushed and discarded first. Only 90° rotation buffers data
			// that still has to be sent, so 180° has nothing queued here.
			if (m_aobjRotatePrint[iStationIndex] != null)
			{
				//左90回転 or 右90回転設定の時は回転コマンドを送信する
				if (m_aobjRotatePrint[iStationIndex].IsRotate90())
				{
					//回転印刷時、置かれている用紙の片面印刷設定時は例外
					if (iStationIndex == 1)
					{
						if (m_objProperties.GetSlpPrintSide() == 2)
						{
							throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
						}
					}
					// Nothing is sent when no rotated data accumulated, but the object is still
					// flushed and dropped below.
					if (m_aobjRotatePrint[iStationIndex].GetRotateData().Length != 0)
					{
						ByteArray objBuffer = new ByteArray();
						objBuffer.Append(m_aobjRotatePrint[iStationIndex].GetRotateData());
						
						BasePrinterSetting objStartSetting = m_aobjRotatePrint[iStationIndex].GetStartSetting();
						BasePrinterSetting objEndSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
						
						// The start setting is marked as buffering and the end as not.
						// AddTransactionData uses these flags to decide whether a line feed must
						// separate the blocks.
						objStartSetting.SetBuffer(true);
						objEndSetting.SetBuffer(false);
						long plDifferences = m_objPrinterSetting.GetIndependentProperties();
						// Independent properties are always resent. Other properties are resent
						// only where the rotated setting differs from the current normal setting,
						// so the printer leaves in the normal state.
						plDifferences |= m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(objEndSetting);
						
						if (plDifferences != 0)
						{
							objBuffer.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(plDifferences, objEndSetting));
						}
						
						m_objPrintStruct = m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();
						
						// Inside a transaction the rotated block is queued instead of printed, and
						// it goes out with the transaction end.
						if (m_aobjTransactionPrint[iStationIndex] != null)
						{
							AddTransactionData(iStationIndex, objBuffer.GetBytes(), objStartSetting, objEndSetting);
						}
						else
						{
							OutputDataStruct objOutputData = new OutputDataStruct();
							objOutputData.SetDataInformation(objBuffer.GetBytes(), objStartSetting, objEndSetting, true);
							
							//ESCコマンドが含まれていれば応答受信に備える
							if (m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded())
							{
								m_bCreateResponseCommand = true;
							}
							
							//出力
							try
							{
								SendOutputData(objOutputData, bAsyncMode, true, false);
								m_objServiceHelper.SetPrintData(m_objPrintStruct);
							}
							catch (PosControlException e)
							{
								// On a send failure the rotated data is restored, so the buffer is
								// not lost before the object is flushed.
								m_aobjRotatePrint[iStationIndex].UndoRotateData();
								throw e;
							}
							finally
							{
								m_objPrintStruct = null;
							}
						}
					}
				}				
				m_aobjRotatePrint[iStationIndex].FlushRotateData();												
				m_aobjRotatePrint[iStationIndex] = null;
			}
			// Mode 1 ends rotation. The object stays null, and SetMode below is skipped.
			if (iModeValue != 1)
			{
				//●●●XML化●●● 印刷クラスのインスタンス作成
				try
				{
					m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint)CreateInstance(m_astrXmlRotateClass[iStationIndex], m_astrXmlRotateClassAssem[iStationIndex]);
				}
				catch (Exception e)
				{
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}
				try
				{
					if (m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
					{
						((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
					}

					m_aobjRotatePrint[iStationIndex].SetCommandCreator(m_aobjCommandSetter[iStationIndex]); 
					m_aobjRotatePrint[iStationIndex].SetDeviceCapability(m_objCapStruct);
					m_aobjRotatePrint[iStationIndex].SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetPrinterService(this);

				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);				
				}
				
				m_aobjRotatePrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
				if (iStationIndex == 1)
				{
					m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(m_iSlipEmphasis);
				}	
			}

			if (m_aobjRotatePrint[iStationIndex] != null)
			{
				m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
			}

			// The shared setting always takes the masked mode, including 1, so later normal prints
			// see no rotation.
			m_objPrinterSetting.SetRotationMode(iModeValue);
		}

		/// <summary>回転印刷が実行可能かチェックする</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="iRotateMode">回転印刷</param>
		/// <param name="bText">テキストの有無</param>
		/// <param name="bBitmap">ビットマップの有無</param>
		/// <param name="bBarcode">バーコードの有無</param>
		protected virtual int CheckRotatePrint(int iStationIndex, int iRotateMode, bool bText, bool bBitmap, bool bBarcode)
		{
			// The same mask as in ExecuteRotatePrint. Only 1 (normal) and 257/258/259 (right 90,
			// left 90, 180, as the capability checks below pair them) pass the switch.
			int iModeValue = iRotateMode & (~0x3000);

			switch (iModeValue)
			{
				case 1:
					break;
				case 259:
				case 257:
				case 258:
					// そのまま処理続行
					break;
				
				default: 
					// 範囲外の指定はエラー
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			
			//対象ステーションが印刷可能か判定する
			if (bText)
			{
				// Text is checked against the per-direction capability flags. Mode 1 never fails
				// here.
				if ((iModeValue == 258 && GetCapLeft90(iStationIndex) == false) || (iModeValue == 257 && GetCapRight90(iStationIndex) == false) || (iModeValue == 259 && GetCapRotate180(iStationIndex) == false))
				{
					throw new PosControlException("Rotation printing is not supported.", ErrorCode.Illegal, 1003);
				}
			}
			if (bBitmap)
			{
				int[] aiRotationList = GetBitmapRotationList(iStationIndex);
				// Bitmap and barcode use explicit lists of allowed directions instead. A null or
				// empty list means no rotation at all, even mode 1.
				CheckRotateList(iModeValue, aiRotationList);
			}
			if (bBarcode)
			{
				int[] aiRotationList = GetBarCodeRotationList(iStationIndex);
				CheckRotateList(iModeValue, aiRotationList);
			}

			return iModeValue;
		}

		/// <summary>対象ステーションが印刷可能か判定する</summary>
		protected virtual void CheckRotateList(int iDirection, int[] aiRotationList)
		{
			//ビットマップ又はバーコードが印刷不可能な判定
			if (aiRotationList == null || aiRotationList.Length == 0)
			{
				throw new PosControlException("Rotation printing is not supported.", ErrorCode.Illegal, 1003);
			}

			//対象ステーションの回転印刷可否判定
			bool bIsRotateSetting = false;
			for (int i = 0; i < aiRotationList.Length; i++)
			{
				if (aiRotationList[i] == iDirection)
				{
					bIsRotateSetting = true;
					break;
				}
			}
			if (!bIsRotateSetting)
			{
				throw new PosControlException("Rotation printing is not supported.", ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>トランザクション印刷を実行します。</summary>
		/// <param name="iStationIndex">対象ステーション</param>
		/// <param name="iControl">トランザクション印刷制御</param>
		/// <param name="bAsyncMode">非同期処理フラグ</param>
		protected virtual void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
		{
			switch (iControl)
			{
				// ----------------------------------
				// トランザクション開始
				case 11: 
					// 回転印刷中であれば例外
					if (m_aobjRotatePrint[iStationIndex] != null)
					{
						if (m_aobjRotatePrint[iStationIndex].IsRotate90())
						{
							throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, 1005);
						}
					}
					
					// Any unfinished transaction on this station is dropped without being sent.
					m_aobjTransactionPrint[iStationIndex] = null;

					// トランザクションのインスタンスを作成
					// ●●●XML化●●● 印刷クラスのインスタンス作成
					try
					{
						m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)CreateInstance(m_astrXmlTransClass[iStationIndex], m_astrXmlTransClassAssem[iStationIndex]);
						m_aobjTransactionPrint[iStationIndex].SetMode(11);
						m_aobjTransactionPrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
						// ●●●Java修正●●● PTR_P_NORMALに戻す為にストアで使用する値をセット
						m_aobjTransactionPrint[iStationIndex].SetPrintSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
					}
					catch (PrinterCommandException e)
					{
						throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
					}
					catch (IllegalParameterException e)
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
					catch (Exception e)
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
					break;
				
				// ----------------------------------
				// トランザクション終了
				case 12: 
					if (m_aobjTransactionPrint[iStationIndex] != null)
					{
						if (m_aobjRotatePrint[iStationIndex] != null)
						{
							// At transaction end, pending 90° rotation is closed with mode 1, so
							// its data joins the transaction. Rotation is then reopened with the
							// saved mode, and its later data prints directly.
							if (m_aobjRotatePrint[iStationIndex].IsRotate90())
							{
								// 回転印刷停止中(回転印刷ERRから)
								int iCurrentMode = m_aobjRotatePrint[iStationIndex].GetMode();
								
								// 途中の回転印刷を停止し、データを送信する
								ExecuteRotatePrint(iStationIndex, 1, bAsyncMode);
								
								// 使用の回転シーケンスを実行する
								ExecuteRotatePrint(iStationIndex, iCurrentMode, bAsyncMode);
							}
						}
						
						// A pending line feed is owed to the transaction data before it is sent,
						// then cleared so it is added only once.
						if (m_bAppendLF)
						{
							m_aobjTransactionPrint[iStationIndex].AppendData(new byte[]{(byte) '\n'});
							m_bAppendLF = false;
						}
						
						byte[] abyData = m_aobjTransactionPrint[iStationIndex].GetData();
						// An empty transaction sends nothing, but the instance is still flushed
						// and released.
						if (abyData != null && abyData.Length != 0)
						{
							BasePrinterSetting objStartSetting = m_aobjTransactionPrint[iStationIndex].GetStartSetting();
							BasePrinterSetting objEndSetting = m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
							
							OutputDataStruct objOutputData = new OutputDataStruct();
							objOutputData.SetDataInformation(abyData, objStartSetting, objEndSetting, true);
							
							//出力
							try
							{
								SendOutputData(objOutputData, bAsyncMode, true, false);
								m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
								m_objServiceHelper.SetPrintData(m_objPrintStruct);
							}
							catch (PosControlException e)
							{
								throw e;
							}
							finally
							{
								m_objPrintStruct = null;
							}
						}
						//Instanceの終了
						m_aobjTransactionPrint[iStationIndex].FlushData();
						m_aobjTransactionPrint[iStationIndex] = null;
					}
					break;
			}
		}
		#endregion /* ← 印刷機能メソッド ─*/
		

		#region バッファリング
		/// <summary>印刷データを追加する。</summary>
		protected virtual void  AddTransactionData(int iStationIndex, byte[] abyData, BasePrinterSetting objStartSetting, BasePrinterSetting objEndSetting)
		{
			// トランザクション中に用紙の種類を変更した場合は例外
			if (iStationIndex == 1)
			{
				// Switching slip side within a transaction is refused (Illegal/1005).
				if (m_aobjTransactionPrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection())
				{
					throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
				}
			}

			// Two buffering blocks in a row need a line feed between them so they do not join on
			// one line. The first block is exempt.
			if (objStartSetting.GetBuffer() && m_aobjTransactionPrint[iStationIndex].GetData().Length != 0 && m_aobjTransactionPrint[iStationIndex].GetPrintSetting().GetBuffer())
			{
				m_aobjTransactionPrint[iStationIndex].AppendData(new byte[]{(byte) '\n'});
			}
			else if (!objStartSetting.GetBuffer() && m_aobjTransactionPrint[iStationIndex].GetPrintSetting().GetBuffer() && m_aobjTransactionPrint[iStationIndex].GetPrintSetting().GetRotationMode() != objStartSetting.GetRotationMode())
			{
				// When leaving a buffered block for a non-buffered one in a different rotation, a
				// line feed is added only if the new mode is normal (1) or has all bits of 259
				// set.
				if (objStartSetting.GetRotationMode() == 1 || (objStartSetting.GetRotationMode() & 259) == 259)
				{
					m_aobjTransactionPrint[iStationIndex].AppendData(new byte[]{(byte) '\n'});
				}
			}
			
			long plDifferences;
			// Commands for changed properties go before the data, so the printer matches
			// objStartSetting when abyData begins.
			plDifferences = m_aobjTransactionPrint[iStationIndex].GetPrintSetting().CompareProperties(objStartSetting);
			if (plDifferences != 0)
			{
				m_aobjTransactionPrint[iStationIndex].AppendData(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(plDifferences, objStartSetting));
			}
			
			m_aobjTransactionPrint[iStationIndex].AppendData(abyData);
			// The tracked end state becomes this block's end, for comparison with the next block.
			m_aobjTransactionPrint[iStationIndex].SetPrintSetting(objEndSetting);
			if (m_objPrintStruct != null)
			{
				m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
				m_objPrintStruct = null;
			}
		}

		/// <summary>用紙切り替え前にバッファをフラッシュします</summary>
		protected virtual void  SendBufferingData(int iChangeSide)
		{
			int iStationIndex = 1;
			// 回転印刷設定かつ、表印刷の時
			if (iChangeSide == 2 && m_aobjRotatePrint[iStationIndex] != null)
			{
				if (m_aobjRotatePrint[iStationIndex].IsRotate90())
				{
					if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection() == m_objPrinterSetting.GetSlipSelection())
					{
						ExecuteRotatePrint(iStationIndex, 1, false);
					}
				}
			}
			if (m_aobjTransactionPrint[iStationIndex] != null)
			{
				if (m_aobjTransactionPrint[iStationIndex].GetStartSetting().GetSlipSelection() == m_objPrinterSetting.GetSlipSelection())
				{
					ExecuteTransactionPrint(iStationIndex, 12, false);
				}
			}
		}
		#endregion

		
		#region 回転機能メソッド
		protected virtual void  SendChangeSideCommand(int iChangeSide)
		{
			ByteArray objSlpSide = new ByteArray();
			ByteArray objSlpTof = new ByteArray();
			ByteArray objBackSlpSide = new ByteArray();
			
			// Only the first failure is kept and rethrown at the end. If the restore command also
			// fails, that later failure replaces it.
			PosControlException objFirstExceptionNeeded = null;
			// The opposite side of iChangeSide. It is sent only if the side command already went
			// out, so the printer falls back to its former side on error.
			int iBackSide = 1;
			if (iChangeSide != 2)
			{
				iBackSide = 2;
			}
			
			bool bIsCommandPrinted = false;
			
			objSlpSide.Append(m_aobjCommandSetter[1].GetCommandSlipSide(iChangeSide));
			objSlpTof.Append(m_aobjCommandSetter[1].GetCommandSlipTOF());
			objBackSlpSide.Append(m_aobjCommandSetter[1].GetCommandSlipSide(iBackSide));
			// 裏表指定コマンドを送信
			try
			{
				try
				{
					m_objConfirmState.SetSlipSelect(1116);
				}
				catch (PrinterStateException e)
				{
					// Transmit failures are matched by exact message text and mapped to Failure.
					// Any other state error becomes error code -1.
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					else
					{
						throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
					}
				}
				try
				{
					m_objConfirmState.ConfirmOffline();
				}
				catch (PrinterStateException e)
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
				}
				
				// A side command in flight means every later failure must send objBackSlpSide, so
				// the flag is set only after this send returns.
				SendOutputCommand(objSlpSide.GetBytes(), 1, true, true, - 1, true);
				bIsCommandPrinted = true;
			}
			catch (PosControlException e)
			{
				objFirstExceptionNeeded = e;
			}
			
			if (objFirstExceptionNeeded == null)
			{
				//受信データをチェック
				try
				{
					CheckSlipPosition(iChangeSide);
				}
				catch (PosControlException e)
				{
					objFirstExceptionNeeded = e;
				}
			}
			
			// 回転設定をしたままでにし、裏表モードを変更する
			if (objFirstExceptionNeeded == null)
			{
				try
				{
					SendOutputCommand(objSlpTof.GetBytes(), 1, true, true, - 1, true);
				}
				catch (PosControlException e)
				{
					objFirstExceptionNeeded = e;
				}
			}
			
			// エラーが発生した場合、表、裏印刷設定に戻します。
			if (objFirstExceptionNeeded != null)
			{
				// If the failure came before the side command was sent, the printer side is
				// unchanged and no restore is sent.
				if (bIsCommandPrinted)
				{
					try
					{
						SendOutputCommand(objBackSlpSide.GetBytes(), 1, true, true);
					}
					catch (PosControlException e)
					{
						objFirstExceptionNeeded = e;
					}
				}
				// 表、裏切り替えコマンドを失敗下場合
				throw objFirstExceptionNeeded;
			}
		}

		/// <summary>切り替え側面のフォーカスをチェックする</summary>
		protected virtual void CheckSlipPosition(int iChangeSide)
		{
			ByteArray objSlipCheck = new ByteArray();
			objSlipCheck.Append(m_aobjCommandSetter[1].GetCommandSlipCheckCanTOF());
			
			// Cleared before the check command is sent, so a reply left over from an earlier
			// command cannot end the wait below.
			m_abyResponseData = null; //応答受信用
			object objNotifyFirmLockObject = new object();
			
			SendOutputCommand(objSlipCheck.GetBytes(), 1, true, true);
			long lWaitEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + m_lXmlTransmitTimeout;
			lock (objNotifyFirmLockObject)
			{
				//受信待機
				while (m_abyResponseData == null && DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond < lWaitEnd)
				{
					try
					{
						m_objConfirmState.ConfirmCondition(1);
					}
					catch (PrinterStateException e)
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
					}
					
					try
					{
						// Wait 50 ms per pass (10000 ticks per ms × 50), then recheck the
						// condition before waiting again. The loop ends when m_abyResponseData
						// becomes non-null or the transmit timeout has passed (no reply: illegal
						// response below). The lock object is local, so nothing else can pulse it,
						// and each pass runs to its full timeout.
						System.Threading.Monitor.Wait(objNotifyFirmLockObject, (new System.TimeSpan((System.Int64) 10000 * 50)));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
			}
			
			// The reply must be at least 4 bytes, because bytes 1 and 2 are read next. Anything
			// shorter is reported as an illegal response (1009).
			if (m_abyResponseData == null || m_abyResponseData.Length < 4)
			{
				throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, 1009);
			}
			
			// Bits 0x3A of byte 1 must all be set for the reply to count as the answer to this
			// check. For example, 0x3B passes, while 0x38 fails because bit 0x02 is missing.
			if ((m_abyResponseData[1] & 0x3A) != 0x3A)
			{
				throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, 1009);
			}
			
			// Bit 0x01 of byte 2 set means the slip cannot be returned to top of form, so the side
			// change is refused as Illegal/1005.
			if ((m_abyResponseData[2] & 0x01) == 0x01)
			{
				throw new PosControlException("The slip cannot be rewound under the current state.", ErrorCode.Illegal, 1005);
			}
		}

		/// <summary>挿入に伴う回転機能を再開するために, プリンタの状態を確認する。</summary>
		protected virtual void  CheckBeginInsertionFeasible(int iSlipSelect)
		{
			// The form mode set and the state check run under one lock on the state object, so
			// they are not interleaved with other state changes.
			lock (m_objConfirmState)
			{
				try
				{
					m_objConfirmState.SetFormControlMode(1);
					m_objConfirmState.ConfirmCondition(1);
				}
				catch (PrinterStateException e)
				{
					// Error code 1 from the state check is reported as Illegal/1005. Other codes
					// go through the shared exception mapping.
					if (e.GetErrorCode() != 1)
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
					}
					else
					{
						throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, 1005, e);
					}
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
			}
			//非同期印刷中にはBeginInsertion禁止
			if (!m_objDataQueue.IsEmpty())
			{
				throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
			}
		}		

		/// <summary>挿入に伴うコマンドをプリンタに送信する。</summary>
		protected virtual void  SendInsertionCommand(int iSlipSelect)
		{
			// Only selection 1100 changes the slip setting, to 1110. Any other value sends
			// nothing.
			if (iSlipSelect == 1100)
			{
				try
				{
					m_objConfirmState.SetSlipSelect(1110);
				}
				catch (Exception e)
				{
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					else
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
				}
			}
		}
		#endregion /* ← 回転機能メソッド ─*/
	}
}
