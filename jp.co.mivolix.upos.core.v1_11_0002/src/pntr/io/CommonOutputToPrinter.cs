/*
 * Turns an OutputDataStruct into one byte stream for the printer, sends it through the port under
 * a per-output serial number, and waits for the result. OutputToPrinter holds lock(this) for the
 * whole job. CreateOutputData builds the bytes and WritePort sends them. WaitEndOfTransmit then
 * blocks until CommSendOccurred, raised by the port's send events, reports that serial as sent or
 * aborted. For transmit type 2 the subclass's WaitEndOfPrint also waits for a printer response.
 * The serial counters and the abort and clear markers are shared with event threads under the two
 * monitor objects. Afterwards the end settings are written to the service, or their station is
 * cleared on failure.
 */
using System;
using System.IO;
using System.Threading;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using CommSendEvent = jp.co.mivolix.pos.comm.v3_0001.CommSendEvent;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
    /// プリンタに対して出力する処理を行います。
	/// 出力時の要求発行通番の発行、管理を行い、送信完了と印字完了を待機します。
	/// 要求発行通番は最後に出力した要求発行通番から1つ増やした値を用います。
	/// </summary>
	public abstract class CommonOutputToPrinter : BaseOutputToPrinter
	{
		//--------------------------------------------------------------------------
		//	フィールド
		//--------------------------------------------------------------------------
        /// <summary> プリンタを操作するためのインタフェース。 </summary>
        protected BasePortControl	m_port;
        /// <summary>ESC/POS のサービスオブジェクト</summary>
        protected BaseAccessToService	m_service;

        /// <summary> プリンタからのレスポンスを解析するためのインタフェース。 </summary>
        protected BasePrinterResponseAnalyzer	m_respAnalyzer;
		//--------------------------------------------------------------------------
		//	各属性値の管理に使用するフィールド
		//--------------------------------------------------------------------------
		/// <summary>
		/// 最後に出力したデータの要求発行通番
		/// </summary>
		protected int			m_iTransmitID;
        /// <summary>
		/// プリンタへの出力が完了した最後の要求発行通番
		/// </summary>
		protected int			m_iCustomerTransmitID;
		/// <summary>
		/// 送信が完了した要求発行通番
		/// </summary>
		protected int			m_iCustomerLastProcessedID;
		/// <summary>
		/// 印字が完了した要求発行通番
		/// </summary>
		protected int			m_iCustomerLastReceivedID;
		/// <summary>
		/// 待機を打ち切る要求発行通番
		/// </summary>
		protected int			m_iAbortedID;
		/// <summary>
		/// バッファクリアを受けた時点の要求発行通番
		/// </summary>
		protected int			m_iClearedID;
        /// <summary>
        /// 出力中のデータの局配列
        /// </summary>
        protected int[]			m_aiStationIndex;
		/// <summary>
		/// UPOS 例外を生成するクラス
		/// </summary>
		protected BaseUPOSExceptionCreator	m_objUPOSExceptionCreator;

		/// <summary>
		/// 局毎の除去待ち設定
		/// </summary>
		protected volatile bool[]	m_bWaitRemovalSettingArray;
        /// <summary>改行のみを付加し終了設定が無い場合に設定するフラグ</summary>
		protected volatile bool		m_bOnlyBuzzer;
        /// <summary>印字待ちを行わないかどうかを保持するフラグ</summary>
		protected bool				m_bImmediate;
		//--------------------------------------------------------------------------
        //	抽象メソッド
		//--------------------------------------------------------------------------
		/// <summary>
		/// プリンタにレスポンスを要求するコマンドを取得します。
		/// </summary>
		/// <param name="iTransmitID">要求発行通番</param>
		/// <returns>レスポンス要求コマンド</returns>
		protected abstract byte[] GetResponseCommand( int iTransmitID );
		/// <summary>
		/// 印字終了を待ちます。
		/// </summary>
		/// <param name="iTransmitID">要求発行通番</param>
		/// <param name="lTimeout">タイムアウト時間（ms）</param>
		/// <returns>印字終了したかどうか</returns>
		protected abstract bool WaitEndOfPrint( int iTransmitID, long lTimeout );
		//--------------------------------------------------------------------------
        //	フィールド(待機用)
		//--------------------------------------------------------------------------
        /// <summary>送信完了待ちに使用するモニタオブジェクト</summary>
        protected object			m_objOutputForWaitEndOfTransmitMonitor = new object();
        /// <summary>印字完了待ちに使用するモニタオブジェクト</summary>
		protected object			m_objOutputForWaitEndOfPrintMonitor = new object();
		//--------------------------------------------------------------------------
        /// <summary>バッファクリアをサポートするかどうか</summary>
		protected volatile bool		m_bSupportedBufferClear = true;

		//**************************************************************************
		//	公開メソッド
		//**************************************************************************
		/// <summary>
		/// OPOS/UPOS アダプタで発生した例外を UPOS 例外に変換する為のメソッド群を定義してある
		/// クラスをセットします。
		/// </summary>
        /// <param name="objUPOSExceptionCreator">
		/// UPOSExceptionCreator インターフェースを実装したクラス
		/// </param>
		public virtual void SetCreateExceptionClass( BaseUPOSExceptionCreator objUPOSExceptionCreator )
		{
			m_objUPOSExceptionCreator = objUPOSExceptionCreator;
		}
		/// <summary>
		/// プリンタがバッファクリアをサポートするかどうかを設定する
		/// </summary>
		/// <param name="bSupported">プリンタがバッファクリアをサポートするかどうか</param>
		public virtual void SetSupportedBufferClear(bool bSupported)
		{
			m_bSupportedBufferClear = bSupported;
		}
		//--------------------------------------------------------------------------
		/// <summary>
		/// OutputToPrinter クラスの初期化を行います。
		/// </summary>
		/// <param name="port">プリンタ通信用ポートオブジェクト</param>
		/// <param name="service">サービスオブジェクト</param>
        public virtual void Open( BasePortControl port, BaseAccessToService service )
		{
			// This overload only fills in a port or service that is still null, so values stored
			// by an earlier Open are kept; the response analyzer is not touched here.
			if( m_port == null )							m_port = port;
			if( m_service == null )							m_service = service;
			//--------------------------------------------------------------------------
			if( m_port != null )							m_port.SendEvent += new jp.co.mivolix.pos.comm.v3_0001.CommSendOccurred( CommSendOccurred );
		}
		/// <summary>
		/// 通信サービス提供クラスを解放、削除する
		/// </summary>
		public virtual void DeleteService()
		{
		}
        /// <summary>
        /// OutputToPrinter クラスの初期化を行います。
        /// </summary>
        /// <param name="port">プリンタ通信用ポートオブジェクト</param>
        /// <param name="service">サービスオブジェクト</param>
        /// <param name="responseAnalyzer">プリンタレスポンス解析オブジェクト</param>
        public virtual void Open( BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer )
		{
			// This overload replaces port and service unconditionally and stores
			// responseAnalyzer, which type-2 output needs.
			m_port = port;
			m_service = service;
			m_respAnalyzer = responseAnalyzer;
			//--------------------------------------------------------------------------
			if( m_port != null )							m_port.SendEvent += new jp.co.mivolix.pos.comm.v3_0001.CommSendOccurred( CommSendOccurred );
		}
        /// <summary>
        /// OutputToPrinter クラスのクローズを行います。
        /// </summary>
        public virtual void Close()
		{
			// A new delegate for the same instance method compares equal to the one added in Open,
			// because .NET matches delegates by target and method, so the subscription is removed.
			if( m_port != null )							m_port.SendEvent -= new jp.co.mivolix.pos.comm.v3_0001.CommSendOccurred( CommSendOccurred );
			//--------------------------------------------------------------------------
			m_bWaitRemovalSettingArray = null;
			//--------------------------------------------------------------------------
			m_aiStationIndex = null;
			//--------------------------------------------------------------------------
			m_port = null;
			// With port and service gone, OutputToPrinter refuses output until Open runs again,
			// and SetCreateExceptionClass must also be called again before use.
			m_service = null;
			m_objUPOSExceptionCreator = null;
		}
		//-------------------------------------------------------------------------
		/// <summary>
        /// プリンタ印字を発行します。
		/// </summary>
		/// <param name="dataStruct">印字データ情報クラス。</param>
        public virtual void OutputToPrinter( OutputDataStruct dataStruct )
		{
			// lock(this) serialises whole output jobs, so the serial number, station array and
			// removal flags belong to one job at a time. The event handlers use the separate
			// monitor objects instead, so they can still run while this lock is held during the
			// waits.
			lock( this )
			{
				// Each argument error below is reported as a PosControlException built by the
				// exception creator with code -1 and an empty message.
				if( dataStruct == null )
				{
					throw( m_objUPOSExceptionCreator.CreatePosControlException( -1, "", null ) );
				}
				// A null port or service means Open has not supplied them or Close has released
				// them.
				if( m_port == null || m_service == null )
				{
					throw( m_objUPOSExceptionCreator.CreatePosControlException( -1, "", null ) );
				}
				//--------------------------------------------------------------------------
				// 転送の種類 1：送信完了待ち 2：送信完了待ち＋印字完了待ち
				//--------------------------------------------------------------------------
                int		iTransmitType = dataStruct.GetTransmitType();
                // Type 2 waits for a printer response, which needs the response analyzer, so
                // without one the job is refused before anything is built or sent.
                if( iTransmitType == 2 && m_respAnalyzer == null )
				{
					throw( m_objUPOSExceptionCreator.CreatePosControlException( -1, "", null ) );
				}
				//--------------------------------------------------------------------------
				MemoryStream		ms = new MemoryStream();
				// The end settings are read once here. They later drive the removal flags, the
				// property update in the service and the station reset on failure; null means the
				// job carries no settings.
				BasePrinterSetting[]	aEndStation = dataStruct.GetEndSetting();
				//--------------------------------------------------------------------------
				try
				{
					//--------------------------------------------------------------------------
					// 出力情報の局情報を保持します
					//--------------------------------------------------------------------------
					m_aiStationIndex = dataStruct.GetStationIndex();
					//--------------------------------------------------------------------------
					// フロー制御を行う場合は動作開始時のエラーをチェックする
					//--------------------------------------------------------------------------
					if( dataStruct.GetFlowType() != 0 )
					{
						try
						{
							// With flow control the printer state is checked before anything is
							// sent, and this pre-send check passes bAfterQueue false to the
							// exception creator.
							CheckError( m_aiStationIndex, false );
						}
						catch( PosControlException e )
						{
							//--------------------------------------------------------------------------
							// エラーコード 2004 の場合は出力を行う
							//--------------------------------------------------------------------------
							PrinterStateException pe = e.InnerException as PrinterStateException;
                            // Only a wrapped PrinterStateException with code 2004 lets the output
                            // go ahead. Any other error, or one without that inner exception, is
                            // rethrown and nothing is sent.
                            if (pe == null || pe.GetErrorCode() != 2004)
							{
								throw( e );
							}
						}
					}
					//--------------------------------------------------------------------------
					// 局毎の除去待ち設定を保持する
					//--------------------------------------------------------------------------
					if( aEndStation == null )
					{
                        // Without end settings one false slot is kept, so CheckError, which reads
                        // this array by station position, has an entry for the single -1 station.
                        m_bWaitRemovalSettingArray = new bool[] { false };
					}
					else
					{
						m_bWaitRemovalSettingArray = new bool[aEndStation.Length];
						for( int i = 0; i < aEndStation.Length; i++ )
						{
							// A true flag makes CheckError ignore code 1023 for the station at
							// this position while the job waits.
							m_bWaitRemovalSettingArray[i] = aEndStation[i].GetBecomeWaitRemoval();
						}
					}
					//--------------------------------------------------------------------------
					// 先頭にデバイス選択コマンドを付加するかどうか
					//--------------------------------------------------------------------------
					if( dataStruct.GetAppendDeviceSelect() ) 
					{
                        byte[]	byDeviceSelect = new byte[]{ 0x1B, (byte)'=', 1 };	// デバイス選択
						// Written before any converted data, so it is the first command in the
						// stream.
						ms.Write( byDeviceSelect, 0, byDeviceSelect.Length );
					}
					//--------------------------------------------------------------------------
					// 印刷データの中身を変換します。
					//--------------------------------------------------------------------------
					byte[] byData = CreateOutputData( dataStruct );
					ms.Write( byData, 0, byData.Length );

					//--------------------------------------------------------------------------
					// 印字データの通番を生成
					//--------------------------------------------------------------------------
					m_iTransmitID = m_iCustomerTransmitID + 1;
					// The serial is the last successfully written one plus one; for example, after
					// 7 this job gets 8. It is also stored in dataStruct, where callers can read
					// it back.
					dataStruct.SetTransmitID( m_iTransmitID );
					//--------------------------------------------------------------------------
					// プリンタにレスポンスを要求するコマンドを付加する
					//--------------------------------------------------------------------------
                    if (iTransmitType == 2)
					{
						// Appended after all print data, so the response request is the last
						// command written under this serial.
						byte[]	byResponseCommand = GetResponseCommand( m_iTransmitID );
						ms.Write( byResponseCommand, 0, byResponseCommand.Length );
					}
				}
				catch( PosControlException e )
				{
					// PosControlExceptions from CheckError or CreateOutputData pass through
					// unchanged; any other exception is wrapped with code -1 below.
					throw( e );
				}
				catch( Exception e )
				{
					throw( m_objUPOSExceptionCreator.CreatePosControlException( -1, "", e ) );
				}

                // GetTimeoutTime turns a negative timeout into 30000 ms. The same limit is applied
                // separately to the transmit wait and the print wait, so a type-2 job can wait up
                // to about twice this value.
                long	lTimeout = dataStruct.GetTimeoutTime();
				//--------------------------------------------------------------------------
				// プリンタに対して出力を行う。
				//--------------------------------------------------------------------------
				try
				{
					// Any negative port timeout is passed to WritePort as -1. The port also
					// receives the serial, the flow type, the chunk size and this object.
					if( dataStruct.GetPortTimeout() < 0 )
					{
						m_port.WritePort( ms.ToArray(), (int)ms.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), -1, this );
					}
					else
					{
						m_port.WritePort( ms.ToArray(), (int)ms.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this );
					}
				}
				catch( CommControlException e )
				{
                    // The serial is rolled back, for example from 8 to 7, and
                    // m_iCustomerTransmitID is not advanced, so the next job reuses the same
                    // number. The printer state is then checked, and if it shows no error the
                    // communication exception is converted.
                    m_iTransmitID--;
					//--------------------------------------------------------------------------
					// 送信に失敗した場合はプリンタのエラーを確認する
					//--------------------------------------------------------------------------
					CheckError( m_aiStationIndex, false );
					//--------------------------------------------------------------------------
					// 通信例外を UPOS 例外に変換する
					//--------------------------------------------------------------------------
					throw( m_objUPOSExceptionCreator.CreatePosControlException( e ) );
				}
				//--------------------------------------------------------------------------
                // 出力した要求発行通番を保持する
                //--------------------------------------------------------------------------
                m_iCustomerTransmitID = m_iTransmitID;
				//--------------------------------------------------------------------------
				bool	bResult = true;
                // Types 1 and 2 wait for the send to finish. Any other type skips both waits and
                // counts as success.
                if (iTransmitType == 1 || iTransmitType == 2)
				{
					//--------------------------------------------------------------------------
					// プリンタへの出力が完了するまで待ちます。
					//--------------------------------------------------------------------------
					bResult = WaitEndOfTransmit( lTimeout );
				}
                // The print wait runs only after a successful transmit wait, so an aborted or
                // timed-out send goes straight to the failure handling.
                if (bResult && iTransmitType == 2)
				{
					//--------------------------------------------------------------------------
					// 印字が終了するのを待ちます
					//--------------------------------------------------------------------------
					bResult = WaitEndOfPrint( m_iTransmitID, lTimeout );
				}
				//--------------------------------------------------------------------------
                // 除去待ち設定を false にする
                //--------------------------------------------------------------------------
                for (int i = 0; i < m_bWaitRemovalSettingArray.Length; i++)
				{
					// The removal flags are cleared before the failure checks below. Code 1023 is
					// therefore ignored only while the waits run, for example in checks made from
					// state responses, and is reported again from here on.
					m_bWaitRemovalSettingArray[i] = false;
				}
				//--------------------------------------------------------------------------
				// 出力後のプリンタ設定を更新します。
				//--------------------------------------------------------------------------
				if( aEndStation != null )
				{
					for( int i = 0; i < aEndStation.Length; i++ )
					{
						if( bResult )
						{
                            // On success each end setting's transmit image size is cleared before
                            // the setting is stored in the service.
                            aEndStation[i].ClearTransmitImageSize();	// 正常終了
						}
						else
						{
							//--------------------------------------------------------------------------
							// タイムアウトもしくはエラー
							//--------------------------------------------------------------------------
							if( !m_bSupportedBufferClear && aEndStation[i].GetBuffer() )
							{
								try
								{
									// When the printer cannot clear its buffer and this setting
									// had buffered data, the station is kept unless the current
									// error is no hardware or one of the listed extended codes; a
									// check that finds no error also keeps it. In every other
									// failure case the station is cleared to -1.
									CheckError(m_aiStationIndex);
								}
								catch( PosControlException e )
								{
									int iErrorCode = (int)e.ErrorCode;
                                    int iErrorCodeExtended = e.ErrorCodeExtended;
									//--------------------------------------------------------------------------
                                    // 以下のエラーの場合は局情報を消去する
									//--------------------------------------------------------------------------
                                    if (iErrorCode == (int)ErrorCode.NoHardware || iErrorCodeExtended == 5008 ||
                                        iErrorCodeExtended == 5003 || iErrorCodeExtended == 5005 ||
                                        iErrorCodeExtended == 5002 || iErrorCodeExtended == 5010 ||
                                        iErrorCodeExtended == 5001 || iErrorCodeExtended == 204)
                                    {
                                        aEndStation[i].SetStation( -1 );
                                    }
								}
							}
							else
							{
								//--------------------------------------------------------------------------
								// 出力結果不定なので局情報を消去する
								//--------------------------------------------------------------------------
								aEndStation[i].SetStation( -1 );
							}
						}
					}
				}
				//--------------------------------------------------------------------------
				// サービスで保持する、プロパティ格納クラスを更新
				//--------------------------------------------------------------------------
				if( aEndStation != null )
				{
					for( int i = 0; i < aEndStation.Length; i++ )
					{
						// Position i in m_aiStationIndex pairs with end setting i, so the two
						// arrays must have the same length. A station set to -1 above is stored in
						// the service as -1.
						m_service.UpdateDeviceSetting( m_aiStationIndex[i], aEndStation[i] );
					}
				}
				else if( m_bOnlyBuzzer )
				{
					// With no end settings, but with a line feed that ended a pending buffer, the
					// service's setting is marked as holding no buffered data.
					m_service.GetPrinterSetting().SetBuffer( false );
				}

				// On failure, a printer error found now is thrown first; otherwise the cause is
				// chosen from the clear marker.
				if( !bResult )
				{
					// 出力に失敗
					//--------------------------------------------------------------------------
					// エラーをチェックします。
					//--------------------------------------------------------------------------
					try
					{
						CheckError( m_aiStationIndex );
					}
					catch( PosControlException e )
					{
						// The station array is dropped on both failure paths, so later CheckError
						// calls return at once until the next job sets it. After a successful job
						// it keeps that job's stations.
						m_aiStationIndex = null;
						throw( e );
					}
					//--------------------------------------------------------------------------
					m_aiStationIndex = null;
					// m_iClearedID equals this serial only when a clear response arrived for it in
					// NotifyStateResponse, which gives code 5009; otherwise the wait ran out,
					// which gives 1007.
					if( m_iClearedID == m_iTransmitID )
					{
                        throw( m_objUPOSExceptionCreator.CreatePosControlException( (int)ErrorCode.Failure, 5009, "The printer power was restored.", null ) );
					}
					else
					{
						throw( m_objUPOSExceptionCreator.CreatePosControlException( (int)ErrorCode.Failure, 1007, "It could not complete output within the specified period.", null ) );
					}
				}
			}
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタに対して出力する命令を作成します。
		/// </summary>
		/// <param name="dataStruct">印字データ情報クラス。</param>
		/// <returns>印字データ情報。</returns>
        protected virtual byte[] CreateOutputData( OutputDataStruct dataStruct )
		{
			// For each part in order the stream gets an optional line-head command, an optional
			// line feed, optional property commands, and then the part's data.
			MemoryStream	ms = new MemoryStream();
			//--------------------------------------------------------------------------
            // 現在のプリンタ設定をコマンド作成用にクローンしておく
            //--------------------------------------------------------------------------
            BasePrinterSetting	cloneSetting = (BasePrinterSetting)m_service.GetPrinterSetting().Clone();
			//--------------------------------------------------------------------------
			// 出力データと変更パラメータを設定する配列を取得する
			//--------------------------------------------------------------------------
			byte[][]				byOutputData = dataStruct.GetOutputData();
			// Start setting i is the state part i needs and end setting i is the state it leaves.
			// Both arrays are read by part number, so when given they must be at least as long as
			// the output array.
			BasePrinterSetting[]	aStartStation = dataStruct.GetStartSetting();
			BasePrinterSetting[]	aEndStation = dataStruct.GetEndSetting();

			BaseCommandCreator disynchro = null;

			try
			{
                int				iIndex = 0; 
				bool			bBuffer = false;
                // Bit set from CompareProperties. It is only assigned when both setting arrays
                // exist, so otherwise it stays 0 and no property commands are written.
                long			lModityCommandCount = 0;
                // Reset on each build. It is set only when a line feed ends a pending buffer in a
                // job that has no settings at all.
                m_bOnlyBuzzer = false;
				//--------------------------------------------------------------------------
				// 出力データ毎に処理する
				//--------------------------------------------------------------------------
				for( int i = 0; i < byOutputData.Length; i++ )
				{
					// Station and buffer state come from the clone as it stands after the previous
					// part, so each part is compared with what the parts before it leave, not with
					// the service's stored setting.
					iIndex = cloneSetting.GetStation();
					bBuffer = cloneSetting.GetBuffer();
					//--------------------------------------------------------------------------
					// 改行をするコマンドを付加しなければならない場合
					//--------------------------------------------------------------------------
					bool bAppendLF = false;
					//--------------------------------------------------------------------------
					// バッファにデータがある場合
					//--------------------------------------------------------------------------
					if( bBuffer )
					{
						// Without start settings the line feed depends on the caller's AppendLF
						// request, which GetAppendLF returns only when neither setting array is
						// set.
						if( aStartStation == null )
						{
							if( dataStruct.GetAppendLF() )
							{
								bAppendLF = true;
								if( aEndStation == null ) m_bOnlyBuzzer = true;
							}
						}
						else if( aStartStation[i].GetStation() != iIndex )
						{
							bAppendLF = true;															// 局変更時に改行を付加する
						}
						else if( aStartStation[i].GetBuffer() )
						{
							// A start setting that itself expects buffered data also ends the
							// pending line first.
							bAppendLF = true;
						}
					}
					//--------------------------------------------------------------------------
					// プロパティ変更が必要な場合は設定を行う
					//--------------------------------------------------------------------------
					if( aStartStation != null && aEndStation != null )
					{
						// For a part that starts unbuffered while buffered data is pending, a
						// change of rotation mode can also require a line feed.
						if( !aStartStation[i].GetBuffer() )
						{
							//--------------------------------------------------------------------------
							// 回転方向が変わり、正転(1)もしくは 180度回転(259)になる場合に改行する
							//--------------------------------------------------------------------------
							if( bBuffer && cloneSetting.GetRotationMode() != aStartStation[i].GetRotationMode() )
							{
								// The line feed is added when the new mode is 1 or has every bit
								// of 259 set. For example, 259 & 259 = 259 adds it, while 2 & 259
								// = 2 does not.
								if( aStartStation[i].GetRotationMode() == 1 || 
									( aStartStation[i].GetRotationMode() & 259 ) == 259 )
								{
									bAppendLF = true;
								}
							}
						}
                        //--------------------------------------------------------------------------
                        // プロパティのビット毎の比較を行う
                        //--------------------------------------------------------------------------
                        lModityCommandCount = cloneSetting.CompareProperties( aStartStation[i] );
					}
					//--------------------------------------------------------------------------
					// 行頭コマンド
					//--------------------------------------------------------------------------
                    if (iIndex == -1 && !bBuffer && aStartStation != null && aStartStation[i].GetBuffer() && !bAppendLF)
					{
						// When no station is current, nothing is buffered, the part expects
						// buffered data and no line feed is going out, the part station's command
						// creator writes a line-head command first.
						disynchro = m_service.GetCommandCreator( aStartStation[i].GetStation() );
						byte[] aData = disynchro.GetCommandLineHead(1, aStartStation[i].GetStation());
						ms.Write( aData, 0, aData.Length );
					}
					//--------------------------------------------------------------------------
					// 改行コマンドを付加する
					//--------------------------------------------------------------------------
					if( bAppendLF )
					{
                        byte[] byBuff = new byte[] { (byte)'\n' };// 改行コマンド
						ms.Write( byBuff, 0, byBuff.Length );
						bAppendLF = false;
					}
					//--------------------------------------------------------------------------
					// 必要なプロパティを設定する命令を追加する
					//--------------------------------------------------------------------------
                    if (lModityCommandCount != 0)
					{
						// The command creator for the part's start station turns the bit set from
						// CompareProperties into commands, written after any line feed and before
						// the data.
						disynchro = m_service.GetCommandCreator( aStartStation[i].GetStation() );
                        byte[] byPropChg = disynchro.GetAppendedCommand(lModityCommandCount, aStartStation[i]);
						ms.Write( byPropChg, 0, byPropChg.Length );
					}
					//--------------------------------------------------------------------------
					// 出力するデータを追加する
					//--------------------------------------------------------------------------
					byte[] byOutput = byOutputData[i];
					// A null part throws here and is reported through the catch below.
					ms.Write( byOutput, 0, byOutput.Length );
					//--------------------------------------------------------------------------
					// 中間プロパティ更新
					//--------------------------------------------------------------------------
					if( aEndStation != null && i < byOutputData.Length - 1 )
					{
						// The clone is advanced to part i's end state for every part but the last.
						// OutputToPrinter stores the last end state in the service instead.
						cloneSetting.UpdateStationProperty( aEndStation[i], aEndStation[i].GetStation() );
					}
				}
			}
			catch( Exception e )
			{
				// Any failure while building, including a missing setting or a null output array,
				// becomes a PosControlException with code -1 that wraps the cause.
				throw( m_objUPOSExceptionCreator.CreatePosControlException( -1, "", e ) );
			}

			return( ms.ToArray() );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタへの送信が完了するまで待機します。
		/// </summary>
		/// <param name="lTimeout">タイムアウト時間(ms)</param>
		/// <returns>送信が完了したかどうか</returns>
		protected virtual bool WaitEndOfTransmit(long lTimeout)
		{
			// Waits on the transmit monitor until CommSendOccurred reports this serial as sent or
			// aborted, or until the timeout runs out.
			long	lRestTime = lTimeout;
			//--------------------------------------------------------------------------
			// 待機開始時刻を取得する
			//--------------------------------------------------------------------------
			long lExitTime = System.DateTime.Now.Ticks / 10000;
			bool	b;
			//--------------------------------------------------------------------------
			// タイムアウトするまで送信完了を待つ
			//--------------------------------------------------------------------------
			lock( m_objOutputForWaitEndOfTransmitMonitor )
			{
				// The state is checked before each wait, so an event that arrived before this lock
				// was taken is not missed. The loop also absorbs pulses meant for other serials.
				do
				{
					//--------------------------------------------------------------------------
					// 送信完了もしくは待機打ち切りの場合は抜ける
					//--------------------------------------------------------------------------
					if( m_iCustomerLastProcessedID >= m_iTransmitID || m_iAbortedID >= m_iTransmitID )
					{
						break;
					}
					//--------------------------------------------------------------------------
					// 送信完了の通知を待つ
					//--------------------------------------------------------------------------
					try
					{
						// Monitor.Wait releases the monitor so CommSendOccurred can update the
						// counters and pulse. Ticks / 10000 gives milliseconds, so with 30000 ms
						// and a wake-up after 12000 ms the next wait is 18000 ms.
						Monitor.Wait( m_objOutputForWaitEndOfTransmitMonitor, TimeSpan.FromMilliseconds( lRestTime ) );
					}
					catch( ThreadInterruptedException )
					{
						// スレッドがインタラプトした時は無視し再処理する
					}
					//--------------------------------------------------------------------------
					// タイムアウト時間を再計算する
					//--------------------------------------------------------------------------
					lRestTime = lTimeout - ( System.DateTime.Now.Ticks / 10000 - lExitTime );
				}
				while( lRestTime > 0 );

				// Only a real send completion counts as success; an abort ends the wait early but
				// returns false.
				b = ( m_iCustomerLastProcessedID >= m_iTransmitID );
			}
			return( b );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 指定した局のエラー情報を確認する
		/// </summary>
		/// <param name="aiStationIndex">局配列</param>
        protected virtual void CheckError(int[] aiStationIndex)
		{
			// The one-argument form passes bAfterQueue true to the exception creator.
			CheckError( aiStationIndex, true );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 指定した局のエラー情報を確認する
		/// </summary>
		/// <param name="aiStationIndex">局配列</param>
		/// <param name="bAfterQueue">例外生成時に渡すフラグ</param>		
        protected virtual void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			//--------------------------------------------------------------------------
            // 出力中でなければ何もしない
			//--------------------------------------------------------------------------
			if( m_aiStationIndex == null )	return;
			//--------------------------------------------------------------------------
			for( int i = 0; i < aiStationIndex.Length; i++ )
			{
				// Stations are checked in order, and the first error that is not skipped is
				// thrown. An IllegalParameterException is swallowed and the next station is
				// checked; the whole check returns at once while m_aiStationIndex is null.
				try
				{
					//--------------------------------------------------------------------------
					// オフライン状態の確認
					//--------------------------------------------------------------------------
					if( aiStationIndex[i] == -1 )
					{
						// Station -1, used when a job has no start settings, checks only the
						// offline state.
						m_service.GetConfirmState().ConfirmOffline();
					}
					else
					{
						//--------------------------------------------------------------------------
						// 指定局のエラーを確認する
						//--------------------------------------------------------------------------
						m_service.GetConfirmState().ConfirmCondition( aiStationIndex[i] );
					}
				}
				catch( IllegalParameterException )
				{
				}
				catch( PrinterStateException e )
				{
					//--------------------------------------------------------------------------
					// 最後の局以外でエラーコード 1 の場合は無視する
					//--------------------------------------------------------------------------
					if( i < aiStationIndex.Length - 1 && e.GetErrorCode() == 1 )
					{
						// Code 1 is ignored for every station but the last. For example, with
						// stations [0, 1] it is skipped at position 0 and reported at position 1.
						continue;
					}
					//--------------------------------------------------------------------------
					// 除去待ちに設定している局ではエラーコード 1023 の場合に
					// 例外を返さない
					//--------------------------------------------------------------------------
					if( e.GetErrorCode() == 1023 && m_bWaitRemovalSettingArray != null && m_bWaitRemovalSettingArray[i] )
					{
						// Code 1023 is skipped only at positions whose removal flag
						// OutputToPrinter set from the end settings, and only until
						// OutputToPrinter clears those flags.
						continue;
					}
					//--------------------------------------------------------------------------
                    // 例外を設定し、例外を上位に返却
					//--------------------------------------------------------------------------
					throw( m_objUPOSExceptionCreator.CreatePosControlException( e, bAfterQueue ) );
				}
			}
		}
		/// <summary>
		/// 印字待ちを行わないかどうかを設定する
		/// </summary>
		/// <param name="bIngore">印字待ちを行わないかどうか</param>
		public virtual void SetIgnoreWaitForPrint( bool bIngore )
		{
			m_bImmediate = bIngore;
		}
		/// <summary>
		/// 送信イベントハンドラ
		/// 送信が完了した要求発行通番、もしくは待機を打ち切る要求発行通番を更新する
		/// </summary>
        /// <param name="ce">送信イベント情報</param>
        public virtual void CommSendOccurred( CommSendEvent ce )
		{
			lock( m_objOutputForWaitEndOfTransmitMonitor )
			{
				// Runs on whichever thread raises the port's send event, under the transmit
				// monitor that WaitEndOfTransmit waits on.
				int		iResult = ce.GetID();
	            int		iType = ce.GetType();
				//--------------------------------------------------------------------------
				// 種類 1 は送信完了
				//--------------------------------------------------------------------------
                if (iType == 1)
                {
					// Type 1 only raises the sent serial, so a late event for 5 after one for 6
					// leaves it at 6.
					if( m_iCustomerLastProcessedID < iResult )
					{
						m_iCustomerLastProcessedID = iResult;
					}
				}
				else
				{
					// Every other type raises the abort marker the same way, which ends waits for
					// all serials up to that value.
					if( m_iAbortedID < iResult )
					{
						m_iAbortedID = iResult;
					}
				}
				//--------------------------------------------------------------------------
				Monitor.Pulse( m_objOutputForWaitEndOfTransmitMonitor );
			}
		}
	}
}
