// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/ej/io/BinaryIO.cs).
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io
{
	/// <summary>
	/// Provides journal data from a numbered series of binary log files. A file rolls over to the
	/// next log number when a write would push it past m_MaxFileSize.
	/// </summary>
	public class BinaryIO:DataSourceProvider
	{
		public BinaryIO(AccessToEJService EJservice)
		{
			m_EJService = EJservice;
			m_iXMLOutputBufferSize = EJservice.GetOutputBufferSize(); 
			m_iXMLTransmitTimeOut = EJservice.GetTransmitTimeout();
			m_iXMLTransmitType = EJservice.GetTransmitType();
			m_MaxFileSize = EJservice.GetMaxFileSize();
			EJservice.GetHeaderVeriSpecifics(out m_strLogicalName, out m_strDeviceName,out m_strPortName, out m_strDirectory);		
		}
		
		//以下２つのメソッドは, .PrintFromJournalで使用するメソッド
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual void LoadFile()
		{
			// Reset closes the current BinaryFile and calls Delete on it, so loading always
			// discards the previous instance.
			Reset();
			m_objBinaryFile = new BinaryFile(m_strLogicalName, m_strDeviceName,
			                                 m_strPortName,m_strDirectory,m_MaxFileSize);
			//既存のファイルがあるかどうかで分岐
			bool tmpFlag = m_objBinaryFile.InitializeInstance();
			// InitializeInstance returns true when a matching file already exists; in that case it
			// is opened, and otherwise it is created.
			m_strBinaryFilePath = m_objBinaryFile.GetFullPath();
			
			if(tmpFlag)
			{
				//Open
				m_objBinaryFile.Open(m_strBinaryFilePath);
			}	//Create
				
			else
			{
				try
				{
					m_objBinaryFile.Create(m_strBinaryFilePath);
				}
				catch (Exception ex)
				{
					//もし空ファイルができていたら削除
					if (System.IO.File.Exists(m_strBinaryFilePath))
					{
						// A partly created file is removed so that the next load does not open it
						// as an existing log.
						System.IO.File.Delete(m_strBinaryFilePath);
					}
					//コール元に戻す
					throw;
				}
			}
			
			//現在のlogファイルの位置を初期化
			IsLoaded = true;
			// The absolute last log and transaction are recorded only by this overload;
			// LoadFile(int) leaves them unchanged.
			m_iCurrentLog = m_objBinaryFile.GetCurrentLogNumber();
			m_lAbsoluteLastTransaction = m_objBinaryFile.GetLastTransaction();
			m_iAbsoluteLastLog = m_iCurrentLog;
			
			//読みだし位置を初期化
			SetCurrentTransaction(0);
		}
		public virtual bool GetIsLoaded()
		{
			return IsLoaded;
		}
		//
		//以下３つのメソッドは, .Printメソッドでの
		//Journal印字に使用するメソッド
		//
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual void LoadFile(int logNumber)
		{
			Reset();
			m_objBinaryFile = new BinaryFile(m_strLogicalName, m_strDeviceName,
			                                 m_strPortName, m_strDirectory, m_MaxFileSize);
			//既存のファイルがあるかどうかで分岐
			bool tmpFlag = m_objBinaryFile.InitializeInstance(logNumber);
			m_strBinaryFilePath = m_objBinaryFile.GetFullPath();

			if (tmpFlag)
			{
				//Open
				m_objBinaryFile.Open(m_strBinaryFilePath);
			}//Create
			else
			{
				//前のログファイルが存在しない場合はエラー
				if (logNumber != 1)
				{
					BinaryFile prevBinaryFile = new BinaryFile(m_strLogicalName, m_strDeviceName, 
					                                           m_strPortName, m_strDirectory, m_MaxFileSize);
					bool prevFlag = prevBinaryFile.InitializeInstance(logNumber - 1);
					if (prevFlag == false){
						throw new EJException(19, "The Log Number is not valid");
					}
				}
				try
				{
					m_objBinaryFile.Create(m_strBinaryFilePath);
				}
				catch (Exception ex)
				{
					//もし空ファイルができていたら削除
					if (System.IO.File.Exists(m_strBinaryFilePath))
					{
						System.IO.File.Delete(m_strBinaryFilePath);
					}
					//コール元に戻す
					throw;
				}
			}
			
			IsLoaded = true;

			//読みだし位置を初期化
			SetCurrentTransaction(0);

			//ロードしたファイル番号を保持しておく
			m_iCurrentLog = logNumber;
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual void LoadFiles(int iStartLog, int iEndLog, long lStartPos, long lEndPos)
		{
			//ログ番号が逆順だったらエラー
			if (iEndLog < iStartLog)
			{
				throw new EJException(19, "Error in Log Numbers");
			}

			//同じログ内での範囲指定が逆順だったら
			if (iStartLog == iEndLog && lStartPos > lEndPos)
			{
				throw new EJException(19, "Error in Position");
			}

			LoadFile(iStartLog);
			m_iStartLog = iStartLog;
			m_iEndLog = iEndLog;
			m_lStartPos = lStartPos;
			m_lEndPos = lEndPos;
			m_iCurrentLog = m_iStartLog;
			// Positions are transaction offsets relative to the end of the file header, not
			// absolute file offsets.
			SetCurrentTransaction(m_lStartPos);
			IsLoaded = true;
		}
		//読み出し処理
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual OutputDataStruct ReadToStruct()
		{
			CheckIsLoaded();
			return ReadToStructImp(); ;
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual byte[] ReadAsIs()
		{
			CheckIsLoaded();
			return ReadAsIsImp();
		}
		/******************************************
		 * @methodtype Unit
		 *******************************************/
		protected virtual byte[] ReadAsIsImp()
		{
			// A read at end of file returns null rather than throwing.
			if (m_objBinaryFile.GetCurrentPosition() == m_objBinaryFile.GetFileSize())
			{
				return null;
			}
			return m_objBinaryFile.ReadContentBytes();
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual int GetDummyDataLength()
		{
			return m_iDummyDataLength;
		}
		/******************************************
		 * @methodtype Unit
		 *******************************************/
		protected virtual OutputDataStruct ReadToStructImp()
		{
		    // インスタンスの生成
			OutputDataStruct tmpDataOut = new OutputDataStruct(); 

			//最後だったらEndOfFileになっているはずなので、Nullを返す
			if (m_objBinaryFile.GetCurrentPosition() == m_objBinaryFile.GetFileSize())
			{
				return null;
			}

			BinaryContentStruct tmpContentStruct = m_objBinaryFile.ReadContent();
			
			//transmit情報
			tmpDataOut.SetTransmitInformation(0,
			                                  1,
			                                  m_iXMLTransmitType,
			                                  m_iXMLTransmitTimeOut,
			                                  m_iXMLOutputBufferSize);

			tmpDataOut.SetDataInformation(tmpContentStruct.GetPrintCommand(),
			                              null,
			                              null,
			                              false,
			                              true);
			//電源ダンプ時のダミーデータ長をセットします
			m_iDummyDataLength = tmpContentStruct.GetErrorImageSize();

			//statistic情報
			StatisticsPrintStruct tmpStatStruct = new StatisticsPrintStruct(0);
			Hashtable tmpstat = tmpContentStruct.GetStatistics();

			// The statistics are keyed by the same numeric IDs that WriteBinary stores (for
			// example, 2001 for barcodes), and a missing key reads as 0.
			object tmpbarcode = tmpstat[(2001)];
			tmpStatStruct.SetBarCodePrintedCount((tmpbarcode == null) ? 0 : (int)tmpbarcode);
			object tmpchar = tmpstat[(2013)];
			tmpStatStruct.SetCharPrintedCount((tmpchar == null) ? 0 : (int)tmpchar); 
			object tmpln = tmpstat[(2015)];
			tmpStatStruct.SetLineFeedCount((tmpln == null) ? 0 : (int)tmpln);
			object tmpprln = tmpstat[(2014)];
			tmpStatStruct.SetLinePrintedCount((tmpprln == null) ? 0 : (int)tmpprln);
			object tmpstamp = tmpstat[(2021)];
			tmpStatStruct.SetStampFireCount((tmpstamp == null) ? 0 : (int)tmpstamp);
			tmpDataOut.SetStatisticsPrintStruct(tmpStatStruct);

			//Outputデータを返す
			return tmpDataOut;
		}

		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual void WriteBinary(byte[] printCommand,
		                           StatisticsPrintStruct statStruct,
		                           int DummyDataSize)
		{
			CheckIsLoaded();

			// statStruct is not checked for null and is dereferenced below.
			if (printCommand == null)
			{
				throw new EJException(19, "Illegal Parameters");
			}
			BinaryContentStruct tmpContentStrct = new BinaryContentStruct();
			tmpContentStrct.SetPrintCommand(printCommand);
			tmpContentStrct.SetErrorImageSize(DummyDataSize);
			tmpContentStrct.AddStatistics(2001, statStruct.GetBarCodePrintedCount());
			tmpContentStrct.AddStatistics(2013,  statStruct.GetCharPrintedCount());
			tmpContentStrct.AddStatistics(2015, statStruct.GetLineFeedCount());
			tmpContentStrct.AddStatistics(2014, statStruct.GetLinePrintedCount());
			tmpContentStrct.AddStatistics(2021, statStruct.GetStampFireCount());

			ContentParser tmpContentParser = ContentParser.GetInstance();
			long tmpFileSize = m_objBinaryFile.GetFileSize();
			int tmpDataSize = tmpContentStrct.GetTransactionLength();

			//もし、サイズ制限値を超えるトランザクションを追加しようとしていたらエラー
			if (m_objBinaryFile.GetHeaderSize() + tmpDataSize >= m_MaxFileSize)
			{
				throw new EJException(9, "The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
			
			}

			//超えそうだったら新しいファイル
		    if( tmpFileSize + tmpDataSize > m_MaxFileSize)
			{
				m_iCurrentLog++;
				m_iAbsoluteLastLog = m_iCurrentLog;
				LoadFile(m_iCurrentLog);
			}
			m_objBinaryFile.WriteContent(tmpContentStrct);
			m_lAbsoluteLastTransaction = m_objBinaryFile.GetLastTransaction();
		}

		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual int GetCurrentLogNumber()
		{
			return m_objBinaryFile.GetCurrentLogNumber();
		}
		
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual long GetLastTransaction()
		{
			return m_objBinaryFile.GetLastTransaction();
		}
		
		/******************************************
		 * @methodtype Interface
		 *******************************************/        
		public virtual long GetAbsoluteLastTransaction()
		{
			return m_lAbsoluteLastTransaction;
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual int GetAbsoluteLastLog()
		{
			return m_iAbsoluteLastLog;
		}
		
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual void CloseCurrentFile()
		{
			Reset();
		}
		protected virtual void CheckIsLoaded()
		{
			if (!IsLoaded)
			{
				throw new EJException(19, "File not loaded yet");
			}
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual long GetCurrentTransaction()
		{
			// Converts the absolute stream position into a header-relative offset, the inverse of
			// SetCurrentTransaction.
			return (m_objBinaryFile.GetCurrentPosition() - m_objBinaryFile.GetHeaderSize());
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual void SetCurrentTransaction(long currentTransaction)
		{
			//Closeされている可能性があるのでチェック
			if (m_objBinaryFile != null)
			{
				m_objBinaryFile.SetAbsolutePosition(currentTransaction+m_objBinaryFile.GetHeaderSize());
			}
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual bool IsEndofFile()
		{
			return m_objBinaryFile.GetCurrentPosition() == m_objBinaryFile.GetFileSize();
		}
		
		//ループ印字用の Read系
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual OutputDataStruct ReadDataSimple()
		{
			CheckIsLoaded();
			// A range must first be set by LoadFiles; every field still holding -1 means no range
			// is set.
			if (m_iStartLog == -1 || m_iEndLog == -1 || m_iCurrentLog == -1 ||
				m_lEndPos == -1 || m_lStartPos == -1)
			{
				//読み出し範囲が設定されていない
				throw new EJException(19, "Cannot call this method");
			}
			//最終ログの最終ポジションで抜け出す
			if (m_iCurrentLog == m_iEndLog && m_lEndPos == GetCurrentTransaction())
			{
				return null;
			}

			//ファイルの終端
			if (IsEndofFile())
			{					
				//最終ログのときは, 次のファイルを見せない
				if (m_iCurrentLog < m_iEndLog)
				{
					m_iCurrentLog++;
				}
				else
				{
					return null;
				}
				LoadFile(m_iCurrentLog);
				//ロードしたファイルを先頭からにする
				SetCurrentTransaction(0);
			}

			return ReadToStruct();
		}
		/******************************************
		 * @methodtype Interface
		 *******************************************/
		public virtual byte[] ReadDataAsIsSimple()
		{
			CheckIsLoaded();
			if (m_iStartLog == -1 || m_iEndLog == -1 || m_iCurrentLog == -1 ||
				m_lEndPos == -1 || m_lStartPos == -1)
			{
				//読み出し範囲が設定されていない
				throw new EJException(19, "Cannot call this method");
			}
			//最終ログの最終ポジションで抜け出す
			if (m_iCurrentLog == m_iEndLog && m_lEndPos == GetCurrentTransaction())
			{
				return null;
			}

			//ファイルの終端
			if (IsEndofFile())
			{					
				//最終ログのときは, 次のファイルを見せない
				if (m_iCurrentLog < m_iEndLog)
				{
					m_iCurrentLog++;
				}
				else
				{
					return null;
				}
				LoadFile(m_iCurrentLog);
				//ロードしたファイルを先頭からにする
				SetCurrentTransaction(0);
			}
			return ReadAsIs();
		}
		
		//========================================
		// 保持しているデータをすべて削除します
		// ログ印字専用データ以外のデータはすべて削除されます
		/******************************************
		 * @methodtype Utility 
		 *******************************************/
		protected virtual void Reset()
		{
			IsLoaded = false;	
			if (m_objBinaryFile != null)
			{
				//Close + Delete
				m_objBinaryFile.Close();
				// Delete is called on the BinaryFile instance every time the file is closed or
				// reloaded.
				m_objBinaryFile.Delete();
				m_objBinaryFile = null;
			}
			m_strBinaryFilePath = "";
		}	
		//========================================
		// フィールドテーブル
		protected BinaryFile m_objBinaryFile;
		
		protected AccessToEJService m_EJService;

		protected string m_strDirectory;

		protected string m_strLogicalName;
		protected string m_strDeviceName;
		protected string m_strPortName;
		
		protected string m_strBinaryFilePath = "";

		protected long m_MaxFileSize;

		// 読みだすべきログがなかったことを示す
		protected int m_iStartLog = -1;
		protected int m_iEndLog = -1;

		// 読みだすべきログのポジションがなかったことを示す
		protected long m_lStartPos = -1;
		protected long m_lEndPos = -1;

		// 現在印字してるログFile番号
		protected int m_iCurrentLog = -1;
		// 絶対にログの最終
		protected int m_iAbsoluteLastLog = -1;
		// 絶対Transactionの最終
		protected long m_lAbsoluteLastTransaction = -1;

		// 送信関係
		protected int m_iXMLTransmitType;
		protected int m_iXMLOutputBufferSize;
		// ms 秒指定
		protected long m_iXMLTransmitTimeOut;
		
		// ダミーデータサイズ
		protected int m_iDummyDataLength;

		//開かれているかどうか
		protected bool IsLoaded;
	}
}
