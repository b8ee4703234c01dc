/*
 * Runs a MICR service on a printer-attached reader, adding pull-out detection, a wait for realtime
 * command replies and a check-font DirectIO to the base simple-device flow. StartMICRProcess
 * clears two shared flags, m_bCheckPullout and m_bAllSensorOut. UpdateState sets the first on a
 * type-2, state-5 event, and CheckWaitingError sets the second when the waiting check throws
 * Illegal with extended code 1005. AnalyzeMICRDataResponse and EndMICRProcess read these flags to
 * turn a finished read into extended error 201 or a cancel, and EndMICRProcess clears them again.
 * GetRealtimeResponse sends a command and polls a flag that NotifyPrinterResponse clears when a
 * type-65536 response arrives.
 */
namespace jp.co.mivolix.upos.H6000IV.micr
{
	using System;

	using Microsoft.PointOfService;

	using jp.co.mivolix.upos.core.v1_14_0001m.micr;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

	/// <summary>
	/// Registers the class with the POS for .NET runtime as a MICR service object under this name
	/// and description, reporting UnifiedPOS version 1.14.
	/// </summary>
	[ServiceObject(DeviceType.Micr, "TM-H6000IV", "MIVOLIX TM-H6000IV", 1, 14)]
	public class H6000IVService : AbstractSimpleDevice
	{
		// -- Start H6000IV Method

		protected bool m_bAllSensorOut;

		/// <summary>
		/// Set by UpdateState on a type-2, state-5 event and cleared by StartMICRProcess and
		/// EndMICRProcess. While it is true, a type-64 response of 0x37 0x4E cancels the read, and
		/// AnalyzeMICRDataResponse reports 201 unless PrecedenceError holds.
		/// </summary>
		protected bool m_bCheckPullout;

		/// <summary>
		/// Reset to 0 before each send, so a GetRealtimeResponse that times out returns 0.
		/// </summary>
		protected byte m_byRealtimeResponse;

		/// <summary>
		/// True only while GetRealtimeResponse waits; NotifyPrinterResponse consumes type-65536
		/// responses only while it is set, and clears it to end the wait.
		/// </summary>
		protected bool m_bRealtimeResponseWait;

		protected bool check_initialized;

		/*============================================================================
		* プロパティ名    ： PrecedenceError
		* 機能概要        ： 読み取り順序エラー判定を行う。
		* 注意事項        ： 読み取りデータの読み込み処理で帳票を落としてしまった場合は、
		* 	               ： 先に抜け検知エラー通知するため、順序エラー判定は偽となる。
		*==============================================================================*/
		protected virtual bool PrecedenceError
		{
			get
			{
				//読み取り順序エラー判定
				bool bResult = false;
				// A null response, or one of three bytes or fewer, leaves the result false.
				if(m_abyResponseMICRData != null)
				{
					if (m_abyResponseMICRData.Length > 3)
					{
						//コマンド種別が帳票エラー、帳票落としてしまいの場合
						int receive = m_abyResponseMICRData[3];
						// Byte 3 is compared as a character: a response whose byte 3 is 'I' gives
						// true, and that keeps AnalyzeMICRDataResponse from reporting 201.
						if (receive == 'G' ||
							receive == 'I' ||
							receive == 'J')
						{
							//読み取り順序エラー発生
							bResult = true;
						}
						else
						{
							//読み取り順序エラー未発生
							bResult = false;
						}
					}
				}
				return bResult;
			}
		}

		//---------------------------------------------------
		// -- End H6000IV Method 

		protected long m_lXmlTransmitTimeout = 30000;

		/*============================================================================
    	* コンストラクタ
  		*==============================================================================*/
		public H6000IVService()
		{
			CommonProperties.ServiceObjectDescription = "TM-H6000IV MICR Service Driver,"
				+ "Copyright(c) Sample Devices Corporation 2010";
			CommonProperties.DeviceDescription        = "MIVOLIX TM-H6000IV MICR";
			// The device the device XML describes, as the sibling MICR services name theirs; Open loads it.
			CommonProperties.DeviceName               = "TM-H6000IV";
			m_objServiceHelper.m_iDevelopmentStart = 2010;
			m_bIsFunction_USBSerialCompatible = true;
		}

		/*============================================================================
		* プロパティ名    ： Open
		* 機能概要        ： MICRをオープンする。
		* 注意事項        ： 
		*==============================================================================*/
		public override void Open()
		{
			lock (this)
			{
				base.Open();
				try
				{
					// If the entry lacks PrinterTransmitTimeout or it cannot be read, the
					// exception is swallowed and the current value, 30000 ms by default, is kept;
					// GetRealtimeResponse uses it in milliseconds.
					m_lXmlTransmitTimeout = m_objEntry.GetIntValue("PrinterTransmitTimeout");
				}
				catch (Exception)
				{
				}
			}
		}

		#region オーバーライド

		/*============================================================================
		* メソッド名    ： StartMICRProcess
		* 機能概要      ： MICRの読み取りを開始する。
		* 注意事項　　　：
		* 				：
		*==============================================================================*/
		protected override void StartMICRProcess()
		{
			// Both flags are cleared before the base starts reading, so pull-out state from an
			// earlier read cannot affect this one.
			m_bCheckPullout = false;
			m_bAllSensorOut = false;
			base.StartMICRProcess();
		}

		/*============================================================================
		* メソッド名    ： ExtendDeviceSetting
		* 機能概要        ：機器拡張の設定処理
		* 注意事項        ：
		*==============================================================================*/
		protected override void ExtendDeviceSetting()
		{
			// Bit value 4 of the slip function flags decides the capability: a value of 6 has it
			// set (6 & 4 = 4), so CapValidationDevice becomes true.
			if((m_objPrinterInit.GetSlipFunction()
				& 4) == 0)
			{
				((MICRProperties)m_objProperties).SetCapValidationDevice(false);
			}
			else
			{
				((MICRProperties)m_objProperties).SetCapValidationDevice(true);
			}
		}

		/*============================================================================
		* メソッド名    ： InitializeCommand
		* 機能概要        ： コマンドの定義や、コマンド群の初期化を行う。
		* 注意事項        ：
		*==============================================================================*/
		protected override void InitializeCommand()
		{
			base.InitializeCommand();
			// Runs after base.InitializeCommand so this end-read command replaces the base one;
			// the same bit as in ExtendDeviceSetting picks it, and the two commands differ only in
			// their last byte.
			if((m_objPrinterInit.GetSlipFunction()
				& 4) == 0)
			{
				//ノーマルCMD
				m_abyEndMICRRead = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x04};
			}
			else
			{
				//オートCMD
				m_abyEndMICRRead = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x44};
			}
		}

		/*============================================================================
		* メソッド名    ： EndMICRProcess
		* 機能概要        ： MICRの読み取りの完了を処理する。
		* 注意事項        ：
		*==============================================================================*/
		protected override void EndMICRProcess()
		{
			// Once all sensors reported the form out, the read is cancelled rather than completed;
			// both flags are cleared in either case.
			if(m_bAllSensorOut)
			{
				this.CancelMICRProcess();
			}
			else
			{
				base.EndMICRProcess();
			}
			m_bCheckPullout = false;
			m_bAllSensorOut = false;
		}

		/*============================================================================
		* メソッド名    ： CheckWaitingError
		* 機能概要        ： 帳票待ちのタイミングでエラーがないかチェックする。
		* 注意事項        ：
		*==============================================================================*/
		protected override void CheckWaitingError()
		{
			try
			{
				// A PosControlException from the condition check is not rethrown; its codes are
				// queued as an error event instead.
				CheckPrinterCondition(6);
			}
			catch(PosControlException e)
			{
				int eCode = (int)e.ErrorCode;
				int eCodeExtended = e.ErrorCodeExtended;
				// Only Illegal with extended code 1005 marks all-sensor-out; other codes are
				// queued without it.
				if(eCode == (int)ErrorCode.Illegal && eCodeExtended == 1005)
				{
					//帳票抜け情報有りに設定
					m_bAllSensorOut = true;
				}
				//MICR受信データ有りに設定
				m_bMICRDataReceived = true;

				//エラー通知待ち行列へエンキューする
				QueueErrorEvent(eCode, eCodeExtended);
			}
		}

		/*============================================================================
		* プロパティ名    ： AnalyzeMICRDataResponse
		* 機能概要        ： MICR応答結果の解析処理
		*				  ： エラーがあればイベントにエラー発生（エラーコード値）イベントをEnqueueする。
		*				  ： ただし、読み取り順序エラーはエラーコード値を返却するが、
		*				  ： エラーを通知しないで、強制的にDrainキューしないようにする。
		* 注意事項        ： 
		*==============================================================================*/
		protected override int AnalyzeMICRDataResponse(byte[] abyResponse)
		{
			int iErrorCd = 0;
			// A response that fails the check returns 0 and queues nothing.
			if(!CheckMICRResponse(abyResponse))
			{
				return iErrorCd;
			}
			// The last byte is excluded from the data. For example, with 12 bytes and 0x1F at
			// index 4, dataOffset is 5 and len is 11 - 5 = 6, which takes indexes 5 to 10.
			int dataLength = abyResponse.Length - 1;
			byte checkKind = abyResponse[2];

			int errOffset = 0;
			int dataOffset = 3;

			// When bit 0x08 of byte 2 is set, errOffset is the low six bits of byte 3. dataOffset
			// moves past the last 0x1F found anywhere, because the loop keeps overwriting it.
			// Without the bit, errOffset stays 0 and dataOffset stays 3.
			if((checkKind & 0x08) != 0)
			{
				// If it is present
				errOffset = (abyResponse[3] & 0x3F);
				// MICRデータが続く場合
				for(int i = 0; i < abyResponse.Length; i++)
				{
					if(abyResponse[i] == 0x1F)
					{
						dataOffset = i + 1;
					}
				}
			}

			//MICRのブロック抜け確認
			if(m_bCheckPullout || m_bAllSensorOut)
			{
				//未読不良、センサ動作シーケンス優先以外はMICR抜け警告を検出
				if(!PrecedenceError)
				{
					// A pull-out takes priority over any data: extended 201 is queued and returned
					// before the data is parsed.
					this.QueueErrorEvent((int)ErrorCode.Extended, 201);
					return 201;
				}
			}

			char[] dataArray = null;
			if(dataOffset < dataLength)
			{
				int len = dataLength - dataOffset;
				// The bytes are copied into a char array of equal length, and then the len
				// characters starting at dataOffset are kept.
				dataArray = new char[abyResponse.Length];
				abyResponse.CopyTo(dataArray, 0);
				dataArray = new string(dataArray, dataOffset, len).ToCharArray();
			}

			// If data is present, it is stored along with errOffset. Otherwise a nonzero errOffset
			// is analyzed, and any other case queues 204.
			if(dataArray != null)
			{
				//正常データ取得
				SetMICRData(new string(dataArray), errOffset);
			}
			else if(errOffset != 0)
			{
				//Failure
				int[] extendedCode = new int[1];
				int errorCode;
				// AnalyzeMICRError writes the extended code into the one-element array and returns
				// the main code.
				errorCode = AnalyzeMICRError(errOffset, extendedCode);
				if(errorCode != 0)
				{
					// Extended 203 is reported as 204, both in the queued event and in the return
					// value.
					if(extendedCode[0] == 203)
					{
						//パンチ穴未チェックの場合（センサ未動作）
						extendedCode[0] = 204;
					}
					this.QueueErrorEvent(errorCode, extendedCode[0]);
					iErrorCd = extendedCode[0];
				}
				else
				{
					// A zero main code from the analysis falls back to Extended with 204.
					this.QueueErrorEvent((int)ErrorCode.Extended, 204);
					iErrorCd = 204;
				}
			}
			else
			{
				//リトライエラー
				this.QueueErrorEvent((int)ErrorCode.Extended, 204);
				iErrorCd = 204;
			}
			// Returns 0 when data was stored or the check failed; otherwise it returns the
			// extended code just queued.
			return iErrorCd;
		}

		/*============================================================================
		* メソッド名    ： GetRealtimeResponse
		* 機能概要        ：
		* 注意事項        ：
		*==============================================================================*/
		protected virtual byte GetRealtimeResponse(byte[] abyData, bool bFlow,
													   bool bNeedExclusive)
		{
			// The flag is set and the byte reset before sending, so a reply that arrives while
			// OutputData is still running is still caught.
			m_bRealtimeResponseWait = true;
			m_byRealtimeResponse = 0;
			long timer = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			try
			{
				OutputData(abyData, bFlow, bNeedExclusive);
			}
			catch (Exception)
			{
			}

			// Polls every 5 ms until NotifyPrinterResponse clears the flag or
			// m_lXmlTransmitTimeout ms pass; with the default of 30000, it waits at most about 30
			// seconds and then returns 0.
			while (true)
			{
				try
				{
					System.Threading.Thread.Sleep(new TimeSpan(TimeSpan.TicksPerMillisecond * 5));
				}
				catch (Exception)
				{
				}
				if (!(m_bRealtimeResponseWait))
				{
					break;
				}
				if ((timer + m_lXmlTransmitTimeout) < (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
				{
					break;
				}
			}

			// Clearing the flag after a timeout makes a late reply go to the base handler instead
			// of being stored.
			m_bRealtimeResponseWait = false;
			return m_byRealtimeResponse;
		}

		/*============================================================================
		* メソッド名    ： NotifyPrinterResponse
		* 機能概要        ： プリンタから受信したレスポンスを通知を受けるメソッド
		* 注意事項        ：
		*==============================================================================*/
		public override void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
		{
			byte[] aby_response;
			aby_response = printerResponseEvent.GetResponseByteArray();

			// A return inside a case consumes the response; every other path falls through to the
			// base handler.
			switch( printerResponseEvent.GetResponseType() )
			{
				case 64:
					/* MICR状態要求取得、未読取チェック中の場合の処理 */
					if( m_bCheckPullout == true )
					{
						if (m_bAllSensorOut == false)
						{
							// Only during a pull-out check without all-sensor-out does 0x37 0x4E
							// set the MICR clear state and cancel the read; any other response
							// goes to the base.
							if( ( aby_response[0] == 0x37 ) && ( aby_response[1] == 0x4E ) )
							{
								/* MICRステータスをクリア(受信バイト0bit目)を通知する */
								m_objMICRState.SetClear( true );
								/* 帳票抜けが起きていない場合のみ読み取りデータ要求を中止する */
								CancelMICRProcess();
								return;
							}
						}
					}
					break;

				case 65536:
					/* realtimeコマンド応答 */
					if( m_bRealtimeResponseWait == true )
					{
						m_byRealtimeResponse = printerResponseEvent.GetResponseByte();
						m_bRealtimeResponseWait = false;
						return;
					}
					break;
				default:
					break;
			}
			base.NotifyPrinterResponse(printerResponseEvent);
		}

		/*============================================================================
		* プロパティ名    ： UpdateState
		* 機能概要        ： 上位アプリケーションによるクレーム状態を管理する。
		* 注意事項        ： 
		*==============================================================================*/
		public override void UpdateState(StateEvent objEvent)
		{
			// Only type 2 with state 5 is handled here and kept from the base; every other event
			// is forwarded.
			int theType = objEvent.GetEventType();
			int theState = objEvent.GetState();

			// ＭＩＣＲの帳票状態の更新
			if(theType == 2
				&& theState == 5)
			{
				m_bCheckPullout = true;
			}
			else
			{
				base.UpdateState(objEvent);
			}
		}

		#endregion

		#region プロトタイプ宣言
		///////////////////////////////////////////////////////////////////////////
		//			 【Statisticsプロパティプロトタイプ宣言】  				 //
		///////////////////////////////////////////////////////////////////////////

		/*============================================================================
    	* プロパティ名    ： RetrieveStatistics
    	* 機能概要        ： Statistics情報を参照する。
    	* 注意事項        ： 
  		*==============================================================================*/
		protected override void RetrieveStatistics(ref string astrStatisticsBuffer)
		{
			lock (this)
			{
				// Checks open, claim and enable under the lock before the base reads the
				// statistics; the reset and update methods below follow the same order.
				CheckOpenClaimEnable();
				base.RetrieveStatistics(ref astrStatisticsBuffer);
			}
		}

		/*============================================================================
    	* プロパティ名    ： ResetStatistics
    	* 機能概要        ： Statistics情報を初期化する。
    	* 注意事項        ： 
  		*==============================================================================*/
		protected override void ResetStatistics(string strStatisticsBuffer)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				base.ResetStatistics(strStatisticsBuffer);
			}
		}

		/*============================================================================
    	* プロパティ名    ： UpdateStatistics
    	* 機能概要        ： Statistics情報を更新する。
    	* 注意事項        ： 
  		*==============================================================================*/
		protected override void UpdateStatistics(string strStatisticsBuffer)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				base.UpdateStatistics(strStatisticsBuffer);
			}
		}


		// -- Start H6000IV Function

		/*============================================================================
		* メソッド名    ： DirectIO
		* 機能概要        ： ダイレクトＩ／Ｏメソッドを提供する。
		* 注意事項        ：
		*==============================================================================*/
		protected override void DirectIO(int command, ref int data, ref Object obj)
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				// A null obj is rejected with Illegal and 1004 for every command, including 6,
				// whose handling does not use obj.
				if(obj == null)
				{
					throw new PosControlException(
						"The 3rd parameter is illegal." , ErrorCode.Illegal ,
						1004);
				}
				// Command 6 passes data to SetSelectCheckFont; other commands go to the base.
				if (6 == command)
				{
					SetSelectCheckFont(data);
				}
				else
				{
					base.DirectIO(command, ref data, ref obj);
				}
			}
		}

		/*============================================================================
		* メソッド名    ： DeleteStatistics
		* 機能概要        ： Statistics情報を削除する。
		* 注意事項        ：
		*==============================================================================*/
		protected override void DeleteStatistics()
		{
			// check_initialized is cleared only after the base deletion returns, so an exception
			// there leaves it unchanged.
			base.DeleteStatistics();
			//統計情報の初期化に成功したので無効にする
			check_initialized = false;
		}

		// -- End-H6000IV Function
	#endregion
	}
}
