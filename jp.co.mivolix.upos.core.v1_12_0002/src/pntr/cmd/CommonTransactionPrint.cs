/*
 * Buffers printer command chunks together with their printer settings and print statistics.
 * AppendData adds chunks, GetData joins them in order without removing them, and FlushData empties
 * the buffer and resets the counts. The transaction mode can change only while the buffer is
 * empty. GetStatisticsPrintStruct hands out a copy of the counts and then resets the held ones.
 */
using System.Collections;
using System.IO;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	//*******************************************************************/
	//   概   要：印刷データとそれに伴う情報を保持するクラス 
	//*******************************************************************/
	
	// Eposから使うのはgetData(),getStartSetting(),getStatisticsPrintStruct()
	// EposParser側から使うのはappend(),flush(),setPrintSetting(),set-get-transactionMode(),
	
	/// <summary>印字データの保持を行うクラス</summary>
	public class CommonTransactionPrint:BaseTransactionPrint
	{
		public CommonTransactionPrint()
		{
		}
		
		// ↓ここから先は全てgetter/setter/

		/// <summary>バッファされた印刷データを取得する</summary>
		/// <returns>印刷命令</returns>
		public virtual byte[] GetData()
		{
			byte[] buffer = null;
			
			// An empty buffer yields a new zero-length array rather than null. Nothing is removed
			// here, so repeated calls return the same bytes until FlushData.
			if (m_vBufferedData.Count == 0)
			{
				return new byte[0];
			}
			
			System.IO.MemoryStream bRet = new System.IO.MemoryStream();
			bRet.Flush();
			
			// Chunks are written in the order AppendData added them; chunks of 3 and 5 bytes give
			// one 8-byte array.
			for (int i = 0; i < m_vBufferedData.Count; i++)
			{
				buffer = (byte[]) m_vBufferedData[i];
				bRet.Write(buffer, 0, buffer.Length);
			}
			
			return bRet.ToArray();
		}
		
		/// <summary>印刷情報を取得する</summary>
		/// <returns>印刷情報</returns>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objBufferingPrinterSetting;
		}
		
		/// <summary>印刷情報をセットする</summary>
		/// <param name="objPrintSetting">印刷情報</param>
		public virtual void  SetPrintSetting(BasePrinterSetting objPrintSetting)
		{
			//---- 2011/10/14 Add Start ----//
			if ((m_objBufferingPrinterSetting != null) && (objPrintSetting != null))
			{
				// When both the old and new settings exist, the old setting's transmit image size
				// is passed to the new one's IncrementTransmitImageSize, so that count carries
				// over on replacement. If either setting is null, nothing is carried.
				int iTransmitImageSize = m_objBufferingPrinterSetting.GetTransmitImageSize();
				objPrintSetting.IncrementTransmitImageSize(iTransmitImageSize);
			}

			//---- 2011/10/14 Add End ----//
			m_objBufferingPrinterSetting = objPrintSetting;
		}
		
		/// <summary>印刷待機時の印刷情報を取得する</summary>
		/// <returns>印刷情報</returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}
		
		/// <summary>印刷待機時の印刷情報をセットする</summary>
		/// <param name="objPrinterSetting">印刷情報</param>
		public virtual void  SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			m_objStartPrinterSetting = objPrinterSetting;
		}
		
		/// <summary>印字側でTransaction印刷か標準印刷かの区別を取得する</summary>
		/// <returns>Transaction印刷か標準印刷かの識別情報</returns>
		/// <br>     EPTR_TP_TRANSACTION = 12</br>
		/// <br>     EPTR_TP_NORMAL = 11</br>
		public virtual int GetMode()
		{
			return m_iTransactionMode;
		}
		
		/// <summary>印字側でTransaction印刷か標準印刷かの区別をセットする</summary>
		/// <param name="iMode">Transaction印刷か標準印刷かの識別情報</param>
		/// <br>     EPTR_TP_TRANSACTION = 12</br>
		/// <br>     EPTR_TP_NORMAL = 11</br>
		public virtual void SetMode(int iMode)
		{
			switch (iMode)
			{
				
				case 11: 
				case 12: 
					// Only 11 and 12 are accepted. Switching to the other mode while chunks are
					// buffered throws; repeating the current mode, or any switch on an empty
					// buffer, succeeds.
					if ((m_iTransactionMode != iMode) && (m_vBufferedData.Count != 0))
					{
						throw new PrinterCommandException(-1, "CommonTransactionPrint:setMode");
					}
					else
					{
						m_iTransactionMode = iMode;
					}
					break;
				
				default: 
					throw new IllegalParameterException(1004, "CommonTransactionPrint");
				
			}
		}
		
		/// <summary>印刷データのステータス管理用の情報を取得する</summary>
		/// <returns>印刷データの情報</returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			if (m_objPrintStruct == null)
			{
				return null;
			}
			// The result stays null until IncrementPrintData has received a non-null struct. The
			// caller gets a clone taken before ResetCountData runs on the held instance.
			StatisticsPrintStruct objRet = (StatisticsPrintStruct) m_objPrintStruct.Clone();
			m_objPrintStruct.ResetCountData();
			return objRet;
		}
		

		//===========================================
		//          publicメソッド
		//===========================================
		
		/// <summary>印字コマンドを登録する</summary>
		/// <param name="abyCommandData">印字コマンド</param>
		public virtual void AppendData(byte[] abyCommandData)
		{
			if (abyCommandData == null || abyCommandData.Length == 0)
			{
				return ;
			}
			
			// The array reference is stored as is, so later changes to the caller's array change
			// what GetData returns.
			m_vBufferedData.Add(abyCommandData);
		}
		
		/// <summary> バッファしている印字データをクリアする</summary>
		public virtual void FlushData()
		{
			// Only the data and the counts are reset; the mode and both settings are kept.
			m_vBufferedData.Clear();
			if (m_objPrintStruct != null)
			{
				m_objPrintStruct.ResetCountData();
			}
		}
		
		/// <summary>印刷データのステータス管理に使われるカウントを増加させる</summary>
		/// <param name="objPrintStruct">増加させる分の StatisticsPrintStruct を指定する</param>
		public virtual void IncrementPrintData(StatisticsPrintStruct objPrintStruct)
		{
			if (objPrintStruct == null)
			{
				return ;
			}
			
			if (m_objPrintStruct == null)
			{
				// The first non-null struct is cloned instead of held. Later calls pass each of
				// the six counts to the matching setter on the held instance.
				m_objPrintStruct = (StatisticsPrintStruct) objPrintStruct.Clone();
			}
			else
			{
				m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
				m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
				m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
				m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
				m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
				m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
			}
		}
		
		//*******************************************************************/
		//   メンバ変数
		//*******************************************************************/
		
		protected BasePrinterSetting m_objStartPrinterSetting; // 印刷開始時の印刷情報
		protected BasePrinterSetting m_objBufferingPrinterSetting; // 印刷データ内の印刷情報
		protected ArrayList m_vBufferedData = new ArrayList(0); // 印刷コマンド
		protected StatisticsPrintStruct m_objPrintStruct; // 印刷に伴うステータス管理に使われる情報
		
		/// <summary>
		/// Defaults to 12, so a new instance starts with that mode value.
		/// </summary>
		protected int m_iTransactionMode = 12; // Transaction印刷かの識別情報　Initiaizeでも変更ナシ
	}
}
