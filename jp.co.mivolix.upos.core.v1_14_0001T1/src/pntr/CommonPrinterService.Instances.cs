/*
 * Implements the per-station property accessors and the claim, connect, initialize and release
 * steps of a POS for .NET printer service object. Claiming runs InitializeDevice, which builds the
 * printer state, response analyzer and initializer objects, prepares the initialization data and,
 * in compatible mode, starts the output thread. Failures unwind through ReleaseDevice and then
 * ClosePort or DisconnectPort. ConnectPort and DisconnectPort briefly switch the port to
 * synchronous mode and exchange fixed command bytes, and ConfirmCommandResponse checks the
 * replies. All methods share the instance's m_ fields, so objects must be created before use, and
 * release tears them down roughly in reverse order.
 */
using System;
using System.Reflection;
using System.Threading;
using System.IO;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using Service.jp.co.mivolix.upos;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.preInit;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary>
	/// POS for.NETで共通機能を扱うクラスです。 <br>
	/// 機種・OS別のサービスオブジェクトに継承されて使用します。
	/// </summary>
	/// @version 1.13.0001
	public abstract partial class CommonPrinterService : 
		PosPrinterShimBasic,
		BaseAccessToService,
		CheckHealthCallback, 
		CheckHealthCallbackInteractive,
		BaseConfigProperties,
		BaseNotifyFirmProcess,
		BaseFirmEventListener,
		BaseGetConfirmState
	{

		#region プロパティメソッド

		/// <summary>
		/// In機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字及び raw データ印字の行高さを、1 / 144 インチ単位で取得 / 設定します。 <br>
		/// 但し、既に実行されている非同期出力は、変更前の行高さで印刷を行います。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// プロパティを設定するには ifClaimed プロパティが true である必要があります。 <br>
		/// ifDeviceEnabled プロパティが false のとき設定は行われず、行高さは変わりません。 <br>
		/// Compatible の場合は、PosPrinter の実装へ移動してください。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual int GetLineHeight(int iStationIndex) 
		{
			// Returns the stored per-station value as is, with no unit conversion.
			return m_objProperties.GetStnLineHeight(iStationIndex);
		}

		/// <summary>
		/// In機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字及び raw データ印字の行高さを、1 / 144 インチ単位で取得 / 設定します。 <br>
		/// 但し、既に実行されている非同期出力は、変更前の行高さで印刷を行います。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// プロパティを設定するには ifClaimed プロパティが true である必要があります。 <br>
		/// ifDeviceEnabled プロパティが false のとき設定は行われず、行高さは変わりません。 <br>
		/// Compatible の場合は、PosPrinter の実装へ移動してください。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <param name="iLineHeight">行高さ</param>
		/// @exception PosControlException 以下の場合に発生します。 <br>
		/// ErrorCode.Illegal 引数に無効な値を設定した場合
		protected virtual void SetLineHeight(int iStationIndex, int iLineHeight) 
		{
			// Zero and negative heights are rejected with ErrorCode.Illegal and extended code
			// 1004, the same pair SetLineSpacing uses for values below its minimum.
			if (iLineHeight <= 0) 
			{
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 
					1004);
			}
		}

		/// <summary>
		/// In機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字の行間隔を、1 / 144 インチ単位で取得 / 設定します。 <br>
		/// 但し、既に実行されている非同期出力は、変更前の行間隔で印刷を行います。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// プロパティを設定するには ifClaimed プロパティが true である必要があります。 <br>
		/// ifDeviceEnabled プロパティが false のとき設定は行われず、行間隔は変わりません。 <br>
		/// プロパティ値は CapRecLineSpacing + プロパティ値 で設定されます。
		/// Compatible の場合は、PosPrinter の実装へ移動してください。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual int GetLineSpacing(int iStationIndex) 
		{
			return m_objProperties.GetStnLineSpacing(iStationIndex);
		}

		/// <summary>
		/// In機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字の行間隔を、1 / 144 インチ単位で取得 / 設定します。 <br>
		/// 但し、既に実行されている非同期出力は、変更前の行間隔で印刷を行います。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// プロパティを設定するには ifClaimed プロパティが true である必要があります。 <br>
		/// ifDeviceEnabled プロパティが false のとき設定は行われず、行間隔は変わりません。 <br>
		/// プロパティ値は CapRecLineSpacing + プロパティ値 で設定されます。
		/// Compatible の場合は、PosPrinter の実装へ移動してください。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <param name="iLineSpacing">行間隔</param>
		/// @exception PosControlException 以下の場合に発生します。 <br>
		/// ErrorCode.Illegal 引数に無効な値を設定した場合
		protected virtual void SetLineSpacing(int iStationIndex, int iLineSpacing) 
		{
			// This overload always validates; a caller that already holds a checked value can call
			// the three-argument overload with performCheck false to skip the minimum and maximum
			// checks.
			SetLineSpacing(iStationIndex, iLineSpacing, true);
		}

		/// <summary>
		/// In機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字の行間隔を、1 / 144 インチ単位で取得 / 設定します。 <br>
		/// 但し、既に実行されている非同期出力は、変更前の行間隔で印刷を行います。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// プロパティを設定するには ifClaimed プロパティが true である必要があります。 <br>
		/// ifDeviceEnabled プロパティが false のとき設定は行われず、行間隔は変わりません。 <br>
		/// プロパティ値は CapRecLineSpacing + プロパティ値 で設定されます。
		/// Compatible の場合は、PosPrinter の実装へ移動してください。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <param name="iLineSpacing">行間隔</param>
		/// <param name="performCheck">チェックを行うか</param>
		/// @exception PosControlException 以下の場合に発生します。 <br>
		/// ErrorCode.Illegal 引数に無効な値を設定した場合
		protected virtual void SetLineSpacing(int iStationIndex, int iLineSpacing, bool performCheck) 
		{
			if (performCheck) 
			{
				int iLineSpacingMax;
				// A value below the station's minimum is an error, but a value above the maximum
				// is clamped, so with a maximum of 255 a request of 300 is stored as 255.
				if (iLineSpacing < m_objCapStruct.GetLineSpacingMin(iStationIndex)) 
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 
						1004);
				}

				iLineSpacingMax = m_objCapStruct.GetLineSpacingMax(iStationIndex);
				if (iLineSpacing > iLineSpacingMax) 
				{
					iLineSpacing = iLineSpacingMax;
				}
			}

			// The value, clamped if needed, is written to both the property store and the station
			// setting before SetPrinterSetting is called with the station index, so that call sees
			// the new spacing.
			m_objProperties.SetStnLineSpacing(iLineSpacing , iStationIndex);
			m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing);
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字の印刷領域の幅を、1 / 144 インチ単位で取得します。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <param name="bConvert">単位系を換えるか</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual int GetLineWidth(int iStationIndex, bool bConvert) 
		{
			// The stored width is in printer dots; with bConvert false, as CreateImageDataStruct
			// uses it, that raw dot value is returned.
			int iLineWidth = m_objProperties.GetStnLineWidth(iStationIndex);

			if (bConvert)
			{
				int  iMapMode = m_objProperties.GetMapMode();
				// In dot map mode no conversion is needed; otherwise the width is converted from
				// dots to the current map mode using the station's horizontal DPI.
				if (iMapMode != OposPrt.PTR_MM_DOTS)
				{
					int iDpi = m_objCapStruct.GetPrintDpiX(iStationIndex);

					iLineWidth = UnitConversion.ConvertDotToMap(iLineWidth, iMapMode, iDpi);
				}

			}
					
			return iLineWidth;
		}

		/// <summary>
		/// POS for.NET の PosPrinter プロパティです。 <br>
		/// 標準印字の印刷領域の幅を、1 / 144 インチ単位で取得します。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <param name="bConvert">単位系を換えるか</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual int GetMaxPageHeight(int iStationIndex, bool bConvert)
		{
			// The maximum page height comes from the capability structure rather than the property
			// store, and stays in dots unless it is converted below.
			int iMaxPageHeight = m_objCapStruct.GetMaxPageHeight(iStationIndex);

			if (bConvert)
			{
				int  iMapMode = m_objProperties.GetMapMode();
				if (iMapMode != OposPrt.PTR_MM_DOTS)
				{
					// The page height is converted with the vertical DPI.
					int iDpi = m_objCapStruct.GetPrintDpiY(iStationIndex);
					
					iMaxPageHeight = UnitConversion.ConvertDotToMap(iMaxPageHeight, iMapMode, iDpi);
				}
			}
			
			return iMaxPageHeight;
		}

		/// <summary>
		/// POS for.NET の PosPrinter プロパティです。 <br>
		/// 残量検知センサの状態に応じて、状態を取得します。 <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。 <br>
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual Boolean GetNearEnd(int iStationIndex)
		{
			// Reads the stored near-end state for the station; nothing is queried from the device
			// here.
			return m_objProperties.GetStnNearEnd(iStationIndex);
		}

		/// <summary>
		/// Common 機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 横書きの横方向の最大文字数を文字単位で取得します。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual int GetSidewaysMaxChars(int iStationIndex) 
		{ 
			return m_objProperties.GetStnSidewaysMaxChars(iStationIndex);
		}

		/// <summary>
		/// Common 機能が実装された POS for.NET の PosPrinter プロパティです。 <br>
		/// 横書きの最大行数を行単位で取得します。 <br>
		/// 実装機種が横書きに対応していない場合、0 を取得します。<br>
	    /// <br>
		/// プロパティを参照するには ifClaimed プロパティが true である必要があります。
		/// </summary>
		/// <param name="iStationIndex">ステーション番号</param>
		/// <returns>OPOS Common v1.8.0 プログラミングガイド参照</returns>
		protected virtual int GetSidewaysMaxLines(int iStationIndex)
		{
			// A station without left-90 rotation capability reports 0 lines, whatever the property
			// store holds.
			if (!GetCapLeft90(iStationIndex))
			{
				return 0;
			}
			return m_objProperties.GetStnSidewaysMaxLines(iStationIndex);
		}

		#endregion プロパティメソッド

		#region プロパティメソッド ローカル処理

		protected virtual Rotation[] ConvertArrayToRotationList(int[] aiRotationList)
		{
			// The result has the same length as the input, and an empty input gives an empty
			// array; an entry that matches no case is left at the Rotation enum's default value.
			Rotation[] aobjWork = new Rotation[aiRotationList.Length];
			for (int idx = 0; idx < aiRotationList.Length; idx++)
			{
				switch (aiRotationList[idx])
				{
					// 0x0001 maps to Normal and the other cases use the OposPrt rotation
					// constants, so {PTR_RP_LEFT90, PTR_RP_ROTATE180} becomes {Left90, Rotate180}.
					case 0x0001:
						aobjWork[idx] = Rotation.Normal;
						break;
					case OposPrt.PTR_RP_RIGHT90:
						aobjWork[idx] = Rotation.Right90;
						break;
					case OposPrt.PTR_RP_LEFT90:
						aobjWork[idx] = Rotation.Left90;
						break;
					case OposPrt.PTR_RP_ROTATE180:
						aobjWork[idx] = Rotation.Rotate180;
						break;
				}
			}
			return aobjWork;
		}

		#endregion プロパティメソッド ローカル処理

		#region 初期化・解放系メソッド ローカル処理
		/// <summary>
		/// インスタンスを生成して返却します。
		/// </summary>
		/// <param name="strClassName">クラス名</param>
		/// <param name="strAssemName">アセンブリ名</param>
		/// <returns>指定されたクラスのインスタンス</returns>
		protected virtual Object CreateInstance(string strClassName, string strAssemName)
		{
			Object objWork = null;

			// With no assembly name the type is resolved through Type.GetType. With an assembly
			// name, Activator.CreateInstance loads it and the returned handle is unwrapped into
			// the object.
			if (strAssemName == null || strAssemName.Equals(""))
			{
				Type type = Type.GetType(strClassName);
				// The parameter types of the first public constructor are collected and used to
				// look that constructor up again, and it is then invoked with an empty argument
				// array.
				ParameterInfo[] parameter = type.GetConstructors()[0].GetParameters();
				Type[] paramType = new Type[parameter.Length];

				for (int paramCnt = 0; paramCnt < parameter.Length; paramCnt++)
				{
					paramType[paramCnt] = parameter[paramCnt].ParameterType;
				}

				objWork = type.GetConstructor(paramType).Invoke(new object[] {});
			}
			else
			{
				objWork = Activator.CreateInstance(strAssemName, strClassName).Unwrap();
			}

			return objWork;
		}

		/// <summary>
		/// 物理デバイスを解放処理を行います。
		/// </summary>
		protected virtual void ReleaseDevice()
		{
			// Error recovery runs first because it reads m_objConfirmState, which
			// DeleteResponseInstance later sets to null; the output objects are torn down before
			// the response analyzer they were opened with.
			ReleaseRecoverError();
			m_objServiceHelper.SuspendRecoverFromFirmwareProcess();
			DeleteStatistics();
			DeleteOutputInstance();
			DeleteInitInformation();
			DeleteResponseInstance();
			ClearBufferingData();
			jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			// A release clears the initialized flag only outside compatible mode.
			if (!m_bCompatibleMode)
			{
				m_bInitialized = false;
			}
		}

		/// <summary>
		/// 復帰可能なエラーの解除を行います。
		/// </summary>
		protected virtual void ReleaseRecoverError()
		{
			if (m_objConfirmState != null)
			{
				// Recovery is attempted only for two specific error-state codes; a
				// PosControlException from RecoverError is swallowed so the release sequence can
				// continue.
				int iErrorState = m_objConfirmState.GetPrinterPropStruct().GetErrorState();
				if (iErrorState == 5002 ||
					iErrorState == 5003)
				{
					try
					{
						RecoverError();
					}
					catch (PosControlException)
					{
						// Nothing to do.
					}
				}
			}
		}
		/// <summary>
		/// ポートを開く
		/// </summary>
		protected virtual void OpenPort()
		{
			try
			{
				// A USB-serial compatible port receives its mode before it is opened.
				if (m_objPort is PortControl_USBSerialCompatible)
				{
					((PortControl_USBSerialCompatible)m_objPort).SetUSBSerialMode(m_bUSBSerialCompatible);
				}
				m_objPort.OpenPort();
			}
			catch (CommControlException cce)
			{
				// Each failed open increments the claim error counter and converts the
				// communication exception through the exception creator.
				m_iClaimErrorCount++;
				throw m_objUPOSExceptionCreator.CreatePosControlException(cce);
			}
		}

		/// <summary>
		/// プリンタに接続する
		/// </summary>
		/// <param name="iTimeout">タイムアウト時間</param>
		protected virtual void ConnectPort(int iTimeout)
		{
			// ポートを開く
			try
			{
				// An open failure has already been counted in OpenPort; here it is replaced by the
				// generic access-right exception with extended code 1031.
				OpenPort();
			}
			catch (PosControlException)
			{
				throw new PosControlException("The device access right has not been acquired.",
					ErrorCode.Illegal, 1031);
			}

			try
			{
				PortHandlerIOStruct pio = new PortHandlerIOStruct();
				// The same IoControl command is issued with request type 0 here and with type 1
				// after a successful check, bracketing the period in which the port runs
				// synchronously.
				pio.SetCommandID(10000);
				pio.SetRequestType(0);
				m_objPort.IoControl(pio);
			
				m_objPort.SetAsyncMode(false);
					
				// 送信コマンド作成
				byte[] abyCommand = 
				{
					0x10,	//リアルタイムコマンドの動作設定[16]
					0x14,	//		  		20	
					0x06,	//リアルタイムコマンドの種類[4]
					0x04,	//				 0			
					0x00,	//編集バッファのクリア[5]
					0x01,	//					1
					0x03,	//リアルタイムリクエスト[8]要求するステータス[1]
					0x14,	//		  		20	
					0x01,	//全ステータスの要求	 1			
					0x06,	//リアルタイムステータス要求[6]型[2]
					0x02,	//							 8			
					0x08,	//リアルタイムステータスの種類					
				};
		
				byte[] abyBaseData = 
				{
					0x37,	//応答ステータス[55]要求するステータス[1]
					0x5C,	//		  		  92	
					0xFF,	//プリンタステータス（ASB）	A	 			
					0x00,	//常に00					
				};

				byte[] abyResData = new byte[abyBaseData.Length];


				// デバイスチェック
				bool bCurrentState = false;

				// DateTime.Ticks divided by 10000 gives milliseconds, so lAbortTime is the
				// deadline iTimeout milliseconds from now.
				long lAbortTime = DateTime.Now.Ticks / 10000 + iTimeout;
				long lTimeout = lAbortTime - DateTime.Now.Ticks / 10000;

				do
				{
					// Each write and read is given at least 1000 ms even when less time remains,
					// so the loop can run past the deadline; with 300 ms left, the read still
					// waits up to 1000 ms.
					if (lTimeout < 1000)
					{
						lTimeout = 1000; // Tセカンド位の間隔でタイムアウトする
					}

					m_objPort.WritePortSync(abyCommand, 0, abyCommand.Length, 1, (int)lTimeout, this);

					lTimeout = lAbortTime - DateTime.Now.Ticks / 10000;
					if (lTimeout < 1000)
					{
						lTimeout = 1000; // Tセカンド位の間隔でタイムアウトする
					}

					// The reply is matched against abyBaseData; the check passes only when a full
					// match arrives and its third byte equals 0x30, otherwise the command is sent
					// again while time remains.
					bCurrentState = ConfirmCommandResponse(abyBaseData, abyResData, lTimeout);

					if (bCurrentState)
					{
						if (abyResData[2] == 0x30)
						{
							// ASBチェック OK
							break;
						}
					}

					lTimeout = lAbortTime - DateTime.Now.Ticks / 10000;

				} while (lTimeout > 0);

				// Once the deadline passes without an accepted reply, the port is closed, the
				// failure is counted and the claim fails with code 1031.
				if (!bCurrentState || (abyResData[2] != 0x30))
				{
					// ポート処理
					ClosePort();

					m_iClaimErrorCount++;
					throw new PosControlException("The device access right has not been acquired.",
							ErrorCode.Illegal, 1031);
				}	
			
				pio.SetCommandID(10000);
				pio.SetRequestType(1);
				m_objPort.IoControl(pio);
		
				// Asynchronous mode is restored only on success; a CommControlException anywhere
				// above closes the port and counts the failure instead.
				m_objPort.SetAsyncMode(true);

			}
			catch (CommControlException)
			{
				ClosePort();

				m_iClaimErrorCount++;
				throw new PosControlException("The device access right has not been acquired.",
						ErrorCode.Illegal, 1031);
			}
		}

		/// <summary>
		/// プリンタから切断する
		/// </summary>
		protected virtual void ClosePort()
		{
			// Each step swallows its own CommControlException, so the reservation held for this
			// instance is removed even when closing the port fails.
			try
			{
				m_objPort.ClosePort();
			}
			catch (CommControlException)
			{
				//Do Nothing
			}

			try
			{
				m_objPort.DeletePortReserveObject(this);
			}
			catch (CommControlException)
			{
				// Do Nothing
			}
		}

		/// <summary>
		/// プリンターからの切断(カバー閉めコマンド送信)
		/// </summary>
		protected virtual void DisconnectPort()
		{
			int iSpecificationType = 0;

			// プリンタタイプの取得
			try
			{
				// The specification type is looked up by the connected port name; if getting that
				// name throws, the type stays 0 and the cover sequence is skipped.
				iSpecificationType = (int)PortControl.g_mapPortName[m_objPort.GetConnectedPortName()];
			}
			catch (CommControlException)
			{
				// Nothing to do.
			}

			// The cover-close sequence runs only for specification type 1, when m_iPowerResponse
			// is not 2002, and when a capability clone exists, which InitializePrinter keeps only
			// for multi-interface printing.
			if (iSpecificationType == 1)
			{
				if (m_iPowerResponse != 2002)
				{
					if (m_objPrinterStateCapStruct != null)
					{

						// カバーを閉じる	
						byte[] abyCloseCommand = 
							{
								0x1B,	//カバー制御設定[27]
								0x3D,	//		  		61	
								0x01,	//カバー制御		 1			
								0x0C,	//カバー閉之		12	
							};

						//送信コマンド(推定状態取得)
						byte[] abyEstimationStatusCommand =
							{
								0x10,	//推定プリンタステータスの取得[16]
								0x14,	//		  		20
								0x08,	//推定プリンタの状態要求[4]
								0x01,	//				 0
								0x03,	//リアルタイムリクエスト[8]要求するステータス[1]
								0x14,	//		  		20	
								0x01,	//全ステータスの要求	 1			
								0x06,	//リアルタイムステータス要求[6]型[2]
								0x02,	//							 8			
								0x08,	//リアルタイムステータスの種類					
							};
	
						//BaseCommand
						byte[] abyBaseData = 
							{
								0x37,	//推定プリンタステータス[55]型[1]
								0x25,	//		  	        37
								0x00,	//推定プリンタステータス	0
							};

						byte[] abyResData = new byte[3];

						bool bCurrentState1 = true;
						bool bCurrentState2 = true;

						try
						{
							PortHandlerIOStruct pio = new PortHandlerIOStruct();
							pio.SetCommandID(10000);
							pio.SetRequestType(0);
							m_objPort.IoControl(pio);
			
							// After the switch to synchronous mode, CheckASB tests the last stored
							// ASB response against three capability masks, and the outcome decides
							// whether the close command may be sent.
							m_objPort.SetAsyncMode(false);

							//カバーオープンチェック
							if (CheckASB(m_iASBResponse, m_objPrinterStateCapStruct.GetASB_RecEnd()) ||
								CheckASB(m_iASBResponse, m_objPrinterStateCapStruct.GetASB_Cover()) ||
								CheckASB(m_iASBResponse, m_objPrinterStateCapStruct.GetASB_Automatically()))
							{
								// 推定プリンタステータス取得
								if (m_iXmlPortType == 0)
								{
									m_objPort.WritePortSync(abyEstimationStatusCommand, 0, 
										abyEstimationStatusCommand.Length, 0, 1000, this);
									bCurrentState1 = ConfirmCommandResponse(abyBaseData, 
										abyResData, 1000);
									bCurrentState2 = false;	
								}

								//インタフェースがUSB|シリアルの場合場合
								if (m_iXmlPortType == 3 || m_iXmlPortType == 5)
								{
									// ポートをリセットして、通信アウトプットバッファをクリア
									m_objPort.ResetPort();
								}
							}	

							// Trace of the outcome: with no mask matched, both flags stay true and
							// the close command is sent. On port type 0 with a match,
							// bCurrentState2 becomes false, so the command is not sent whatever
							// the status query returns. On port types 3 or 5 with a match, the
							// port is reset and the command is still sent.
							if (bCurrentState1 && bCurrentState2)
							{
								m_objPort.WritePortSync(abyCloseCommand, 0, abyCloseCommand.Length, 
									0, 1000, this);
							}


						}
						catch (CommControlException)
						{
							// Nothing to do.
						}
					}
				}
			}

			// The port is closed in every case, including after a failed lookup or a failed
			// command exchange.
			ClosePort();
		}

		/// <summary>
		/// コマンドの応答を確認する
		/// </summary>
		/// <param name="abyBaseData">応答期待文字列</param>
		/// <param name="abyResponseData">コマンド応答バイト配列</param>
		/// <param name="lTimeout">タイムアウト時間</param>
		/// <returns>成功／失敗</returns>
		protected virtual Boolean ConfirmCommandResponse(byte[] abyBaseData, byte[] abyResponseData, 
			long lTimeout)
		{
			// Reads one byte at a time until abyBaseData.Length bytes have matched, a byte
			// mismatches, a read throws, or the deadline lTimeout milliseconds away passes;
			// abyResponseData must be at least as long as abyBaseData.
			long lAbortTime = DateTime.Now.Ticks / 10000 + lTimeout;

			long lTmpTimeout = lTimeout;
			byte[] abyResData = new byte[1];
			int iResCnt = 0;
			int iReadNum = 0;
			
			do
			{
				try
				{
					iReadNum = 0;
					iReadNum = m_objPort.ReadPortSync(abyResData, 1, (int)lTmpTimeout, this);
				}
				catch (CommControlException)
				{
					// Unplud状態などの場合
					break;
				}

				if (iReadNum != 0)
				{
					// An expected byte of 0xFF accepts any value. Expecting {0x37,0x5C,0xFF,0x00}
					// and receiving 0x37 0x5C 0x30 0x00 fills all four slots and returns true,
					// while receiving 0x37 0x00 stops at the second byte and returns false.
					if (abyResData[0] == abyBaseData[iResCnt] || abyBaseData[iResCnt] == 0xFF)
					{
						abyResponseData[iResCnt] = abyResData[0];
						iResCnt++;
					}
					else
					{
						iResCnt = 0;
						// ASBチェックエラー
						break;
					}
				}

				// Once the deadline passes, the remaining timeout is pinned to 0 and the loop ends
				// even if bytes are still arriving.
				lTmpTimeout = lAbortTime - DateTime.Now.Ticks / 10000;
				if (lTmpTimeout < 0)
				{
					lTmpTimeout = 0;
					break;
				}

			} while (iResCnt != abyBaseData.Length && 
				(lTmpTimeout != 0 || iReadNum != 0));

			// コマンドの指定バイトの完全一致のみ
			return (iResCnt == abyBaseData.Length);
		}

		/// <summary>
		/// ASBの内容を確認する
		/// </summary>
		/// <param name="iASB">ASBの値</param>
		/// <param name="iCheckBit">ASBチェック条件ビット</param>
		/// <returns>True(エラーの可能性がある)/False(エラーではない)</returns>
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{

			// A zero mask always yields false.
			if (iCheckBit == 0)
			{
				return false;
			}

			// Every bit of the mask must be set: with iASB 0x0C, mask 0x04 gives true and mask
			// 0x14 gives false.
			if ((iASB & iCheckBit) != iCheckBit)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// デバイスを初期化する
		/// </summary>
		protected virtual void InitializeDevice()
		{
			// Responseクラスのインスタンス生成
			CreateResponseInstance();

			// プリンタの初期化処理
			InitializePrinter();

			jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			// Output thread and queue creation happens during device initialization only in
			// compatible mode.
			if (m_bCompatibleMode)
			{
				CreateOutputInstance();
			}
		}

		/// <summary>
		/// Responseクラスのインスタンスを生成する
		/// </summary>
		protected virtual void CreateResponseInstance()
		{
			// 状態格納クラス
			try
			{
				// The state object is built first because the response analyzer is wired to it,
				// and the initializer's capability structure is later handed to it; a null from
				// any factory ends the claim with ErrorCode.NoService.
				m_objConfirmState = (BasePrinterState)PrinterStateFactory.CreateInstance(m_objEntry, m_strPhysicalDeviceName);
				if (m_objConfirmState == null) 
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0);
				}
				m_objConfirmState.SetUsbSerialMode(m_bUSBSerialCompatible);
			
				// 応答受信解析クラス
				m_objResponseAnalyzer = ResponseAnalyzerFactory.CreateInstance(m_objPort, 
					m_strXmlResAnalyzeClass, m_strXmlResAnalyzeClassAssem);
				if (m_objResponseAnalyzer == null) 
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0);
				}

				m_objResponseAnalyzer.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);

				if (m_objPort is PortControl_USBSerialCompatible)
				{
					((PortControl_USBSerialCompatible)m_objPort).EndorseFontMode = m_bEndorseFont;
				}
			
				// 初期化クラス
				m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort, 
					m_strXmlInitClass, m_strXmlInitClassAssem);
				if (m_objPrinterInit == null) 
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0);
				}

				PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
				m_objConfirmState.SetPrinterCapStruct(objCapStruct);
				
			}
			catch (IllegalParameterException ipe)
			{
				// An IllegalParameterException from these factories or setters is rethrown as a
				// PosControlException with error code -1, with the original kept as the inner
				// exception.
				throw new PosControlException(ipe.GetMessage(),
					(ErrorCode)(-1), ipe);
			}
		}

		/// <summary>
		/// Responseクラスのインスタンスを破棄する
		/// </summary>
		protected virtual void DeleteResponseInstance()
		{
			if (m_objPrinterInit != null)
			{
				// Each listener is removed by passing a newly built delegate for the same handler
				// InitializePrinter added, and each factory instance is released by the port or
				// state object it belongs to.
				m_objPrinterInit.RemovePrinterInitializeListener(
					new NotifyInitComplete(NotifyInitComplete));
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}

			if (m_objResponseAnalyzer != null)
			{
				m_objResponseAnalyzer.RemovePrinterResponseListener(
					new NotifyPrinterResponse(NotifyPrinterResponse));
				ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objResponseAnalyzer = null;
			}
			if (m_objConfirmState != null)
			{
				PrinterStateFactory.DeleteInstance(m_objConfirmState);
				m_objConfirmState = null;
				// The slip index goes back to 1 when the state object is discarded.
				m_iCurrentSlipIndex = 1;
			}
		}

		/// <summary>
		/// プリンタの初期化処理
		/// </summary>
		protected virtual void InitializePrinter()
		{
			try
			{
				// The initializer receives its timeouts, device settings and initialization bytes
				// first. In compatible mode the initialization request is sent next, and the
				// response and init-complete listeners are registered in both modes.
				SetInitInformation();

				// Init要求を送る
				if (m_bCompatibleMode)
				{
					m_objPrinterInit.InitializeDevice();

					PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
					// The offline-command capability read here is also used by the error handling
					// below.
					m_bOfflineCommandExecute = objCapStruct.GetOfflineCommandExecuteFunction();
					m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);
				}

				// 応答受信スレッドハンドラを登録
				m_objResponseAnalyzer.AddPrinterResponseListener(
					new NotifyPrinterResponse(NotifyPrinterResponse), true);

				// InitComplete通知に対する処理
				m_objPrinterInit.AddPrinterInitializeListener(
					new NotifyInitComplete(NotifyInitComplete));
			}
			catch (PosControlException pce)
			{
				// ポート処理
				m_iClaimErrorCount++;

				// プリンター処理
				try
				{
					// On failure the state is re-evaluated. A PrinterStateException other than -2
					// or 2004 replaces the original exception, except that code 201 with offline
					// command execution enabled rethrows the original.
					m_objConfirmState.ConfirmCondition(-1);
				}
				catch (IllegalParameterException ipe)
				{
					throw new PosControlException(ipe.GetMessage(),
						(ErrorCode)(-1), ipe);
				}
				catch (PrinterStateException pse)
				{
					if (pse.GetErrorCode() != -2 &&
						pse.GetErrorCode() != 2004)
					{
						// init コマンド処理失敗を隠蔽するなら、ここが真
						// 第2引数falseの場合は、-3009を-1に読みかえてしまう
						if (m_bOfflineCommandExecute && pse.GetErrorCode() == 
							201)
						{
							throw pce;
						}
						else
						{
							throw m_objUPOSExceptionCreator.CreatePosControlException(
								pse, false);;
						}
					}
				}

				// initializeコマンド コマンド処理失敗を隠蔽するなら、ここが真
				int iLastASB = m_objPrinterInit.GetLastASB();
				int iLastInkASB = m_objPrinterInit.GetLastInkASB();
				// Int32.MinValue means no ASB was recorded; otherwise the last ASB and ink ASB are
				// checked and any state error is mapped as above, and the original exception is
				// rethrown if neither check throws.
				if (iLastASB != Int32.MinValue) 
				{
					try 
					{
						m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
					}
					catch (PrinterStateException pse) 
					{
						// ポート処理
						// プリンター処理
						if (m_bOfflineCommandExecute && pse.GetErrorCode() ==
							201)
						{
							throw pce;
						}
						else
						{
							throw m_objUPOSExceptionCreator.CreatePosControlException(
								pse, false);;
						}
					}
				}

				throw pce;
			}

			try
			{
				if (m_bCompatibleMode)
				{
					PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
					if (m_bXmlMultiInterfacePrinting)
					{
						// With multi-interface printing, a separate clone of the capability
						// structure is kept in m_objPrinterStateCapStruct for DisconnectPort.
						m_objPrinterStateCapStruct = (PrinterStateCapStruct)objCapStruct.Clone();
					}
					m_objConfirmState.SetPrinterCapStruct(objCapStruct);
				}
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException(ipe.GetMessage(),
					(ErrorCode)(-1), ipe);
			}
		}

		/// <summary>
		/// 初期化情報を設定する
		/// </summary>
		protected virtual void SetInitInformation()
		{
			// レスポンスタイムアウト設定
			m_objPrinterInit.SetInitializeTimeout(m_iXmlInitializeResponseTimeout);
			m_objPrinterInit.SetInitializeThreadTime(m_iXmlInitThreadTime);
			m_objPrinterInit.CheckDetailInformation(m_bXmlSupportStats);

			// NVイメージ設定
			if (m_bXmlUsedNVRAM)
			{
				m_objPrinterInit.SetNVImageSetting(m_strLogicalName, m_iXmlNVRAMLevel);
			}

			// Device.Xmlの情報により、初期化で使用するプロパティを設定
			m_objPrinterInit.SetDeviceSetting(
				7, 
				m_iXmlMemorySwitch);
			m_objPrinterInit.SetDeviceSetting(
				13, 
				m_iXmlOutputBufferSize);
			m_objPrinterInit.SetDeviceSetting(
				14, 
				m_iXmlDisplayMaxImageSize);
		 
			// The initialization bytes are the optional initialization command, then the download
			// image data, then the slip reverse-eject command when station 1 is present, joined in
			// that order.
			MemoryStream objInitData = new MemoryStream();
			try
			{

				// 初期化コマンドを設定
				if (m_abyInitializeCommand != null)
				{
					byte[] bytInitCommand = m_abyInitializeCommand;
					objInitData.Write(bytInitCommand, 0, bytInitCommand.Length);
				}

				// ダウンロードグラフィック
				byte[] abyDownload = GetDownloadImageData();
				objInitData.Write(abyDownload, 0, abyDownload.Length);

				if (GetCapPresent(1))
				{
					// ページプリントモード印字方向逆順
					byte[] bytSlpReverseEjectCommand = m_aobjCommandSetter[1].
						GetCommandSlipReverseEject(m_bXmlSlpReverseEject);
					objInitData.Write(bytSlpReverseEjectCommand, 0,
						bytSlpReverseEjectCommand.Length);
				}
			}
			catch (System.IO.IOException)
			{
				// Nothing to do.
			}

			m_objPrinterInit.SetPrinterSetting(objInitData.ToArray());

			if (m_objDeviceSetting != null)
			{
				// A device setting supplies the transmit image size, which is cleared once it has
				// been passed on; without one, a size of 0x80 is used with the second argument
				// true.
				m_objPrinterInit.SetNullDataSize(m_objDeviceSetting.GetTransmitImageSize(), false);
				m_objDeviceSetting.ClearTransmitImageSize();
			}
			else
			{
				m_objPrinterInit.SetNullDataSize(0x80, true);
			}
		}

		/// <summary>
		/// 初期化情報を削除する
		/// </summary>
		protected virtual void DeleteInitInformation()
		{
			if (m_objPrinterInit != null)
			{
				// Resets the NV image, the initialization bytes and four device settings to -1;
				// with no initializer it does nothing.
				m_objPrinterInit.SetNVImageSetting("", 0);

				m_objPrinterInit.SetPrinterSetting(new byte [0]);

				int iDefaultValue = -1;
				m_objPrinterInit.SetDeviceSetting(
					6, 
					iDefaultValue);
				m_objPrinterInit.SetDeviceSetting(
					1,
					iDefaultValue);
				m_objPrinterInit.SetDeviceSetting(
					2,
					iDefaultValue);
				m_objPrinterInit.SetDeviceSetting(
					3,
					iDefaultValue);
			}
		}

		/// <summary>
		/// 出力に関するインスタンスを生成する
		/// </summary>
		protected virtual void CreateOutputInstance()
		{
			try
			{
				// Nothing is created when the output thread already exists, so a repeated call
				// keeps the existing objects.
				if (m_objAsyncThread == null)
				{
					// 出力クラスの作成
					m_objOutputToPrinter = (BaseOutputToPrinter)
						CreateInstance(m_strXmlOutputClass, m_strXmlOutputClassAssem);
					if (m_objOutputToPrinter == null) 
					{
						throw new PosControlException("Could not create an instance.",
							(ErrorCode)(-1));
					}
					// Buffer clearing is enabled when bit 0x4000 of the initializer's
					// other-function value is set, so 0x4001 enables it and 0x0001 does not.
					m_objOutputToPrinter.SetSupportedBufferClear(
						(m_objPrinterInit.GetOtherFunction() & (0x4000)) == (0x4000));
					// The output object is opened with the port and the response analyzer, so
					// CreateResponseInstance must have run first.
					m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);

					m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

					// 出力イベントデータキューの作成
					m_objDataQueue = new AsyncDataQueue();
					if (m_objDataQueue == null) 
					{
						throw new PosControlException("Could not create an instance.",
							(ErrorCode)(-1));
					}
					m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

					// 出力プロセスの作成
					m_objAsyncThread = (AsyncThread)
						CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
					if (m_objAsyncThread == null) 
					{
						throw new PosControlException("Could not create an instance.",
							(ErrorCode)(-1));
					}
					// The thread is given the output object, this service and the queue, started,
					// and then suspended at once, so it exists but stays suspended after creation.
					m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
			
					// スレッドの開始
					m_objAsyncThread.Start();

					// 出力プロセス 休止
					m_objAsyncThread.SuspendThread();
				}
			}
			catch (Exception e)
			{
				// Any failure, including one from CreateInstance or a failed cast, is wrapped with
				// error code -1.
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
			
		}
		/// <summary>
		/// 出力に関するインスタンスを破棄する
		/// </summary>
		protected virtual void DeleteOutputInstance()
		{
			// 出力キューの削除
			if (m_objDataQueue != null)
			{
				m_objDataQueue.RemoveAll(true); // バッファキャンセルは終了時なので、True
				m_objDataQueue = null;
			}

			if (m_objAsyncThread != null)
			{
				// 2倍位長く待ってから、廃棄する
				long lTimeLimit = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				// The lock on a local object is held because Monitor.Wait requires owning the
				// monitor; the wait acts as a 25 ms pause between state checks.
				Object objSync = new Object();

				lock (objSync)
				{
					// Waits until the service state is Idle or until twice m_lXmlTransmitTimeout
					// milliseconds pass; a timeout of 5000 allows up to about 10000 ms before the
					// thread is stopped anyway.
					while ((lTimeLimit + 
						(m_lXmlTransmitTimeout * 2)) >= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond)
					{
						if (base.CommonProperties.State == ControlState.Idle)
						{
							break;
						}
					
						try
						{
							Monitor.Wait(objSync, new TimeSpan(TimeSpan.TicksPerMillisecond * 25));
						}
						catch (ThreadInterruptedException)
						{
							// ハンドルしない
						}
					}
				}

				// スレッドの停止
				m_objAsyncThread.StopThread();
				m_objAsyncThread = null;
			}

			// The output object is closed only after its thread has stopped, and
			// ClearWritingData(true) runs last whether or not any of these objects existed.
			if (m_objOutputToPrinter != null)
			{
				m_objOutputToPrinter.Close();
				m_objOutputToPrinter = null;
			}
		
			ClearWritingData(true);

		}

		#endregion 初期化・解放系メソッド ローカル処理

		#region 印刷管理 イメージ系メソッド ローカル処理
		/// <summary>
		/// イメージに関する設定を行う。
		/// </summary>
		protected virtual void InitializeImageSetting()
		{
			// A new factory is created on each call, but bitmap holders that already exist are
			// kept and image data structures are only updated.
			m_objImageControlFactory = new ImageControlFactory();

			// イメージ処理クラスの作成
			CreateSetBitmapInstance();

			// イメージデータ構造体の作成
			CreateImageDataStruct();

			// NVイメージ管理クラスのインスタンス生成
			if (m_bXmlUsedNVRAM)
			{
				// The NV image control is obtained for the logical name and NVRAM level only when
				// NVRAM use is configured.
				m_objNVControl = NVImage.GetInstance(m_strLogicalName, m_iXmlNVRAMLevel);
			}

			// イメージコマンド配列格納変数の作成
			CreateImageCommandStruct();
		}

		/// <summary>
		/// 画像配置で使用するSetBitmapのインスタンスを生成する。
		/// </summary>
		protected virtual void CreateSetBitmapInstance()
		{
			// Only stations 0 and 1 are considered, and each only when it supports bitmaps and has
			// no holder yet.
			if (GetCapBitmap(0) && m_aobjSetBitmap[0] == null)
			{
				m_aobjSetBitmap[0] = m_objImageControlFactory.
					CreateSetBitmap(m_objXMLDeviceInfo);
			}

			if (GetCapBitmap(1) && m_aobjSetBitmap[1] == null)
			{
				m_aobjSetBitmap[1] = m_objImageControlFactory.
					CreateSetBitmap(m_objXMLDeviceInfo);
			}
		}

		/// <summary>
		/// 画像配置で使用するSetBitmapのインスタンスを破棄する。
		/// </summary>
		protected virtual void DeleteSetBitmapInstance()
		{
			// Clears every slot of the array and drops the NV image control.
			int iLen = m_aobjSetBitmap.Length;
			for (int idx = 0; idx < iLen; idx++)
			{
				m_aobjSetBitmap[idx] = null;
			}
			if (m_objNVControl != null)
			{
				m_objNVControl = null;
			}
		}

		/// <summary>
		/// イメージデータ構造体を生成します。
		/// </summary>
		protected virtual void CreateImageDataStruct()
		{
			// iDpiX and iDpiY start at 1 but are overwritten before use for each bitmap-capable
			// station.
			Int32 iStation = 0;
			Int32 iDpiX = 1;
			Int32 iDpiY = 1;
			if (GetCapBitmap(0))
			{
				iStation = 0;

				if (m_aobjImageDataStruct[iStation] == null)
				{
					// The width is taken unconverted, in dots, and is also set as the maximum
					// paper width on every call, even for an existing structure.
					m_aobjImageDataStruct[iStation] = new ImageDataStruct(
						GetLineWidth(iStation, false));
				}
				m_aobjImageDataStruct[iStation].SetReduceMode(m_iXmlHalftone);
				m_aobjImageDataStruct[iStation].SetAdjustingWithDMA(false);
				m_aobjImageDataStruct[iStation].SetMaxPaperWidth(GetLineWidth(iStation, false));

				// Station 0 gets the extra custom color when two-color printing is configured,
				// while station 1 always uses the single color 0x0.
				if (m_bXmlTwoColor == false)
				{
					m_aobjImageDataStruct[iStation].SetColor(new int[] {0x0});
				}
				else
				{
					int[] iColor = { 0x0, m_rgbXmlCustom1Color };
					m_aobjImageDataStruct[iStation].SetColor(iColor);
				}

				iDpiX = m_objCapStruct.GetPrintDpiX(iStation);
				iDpiY = m_objCapStruct.GetPrintDpiY(iStation); ;
				// A ratio is set only when the DPIs differ, and the float cast keeps fractions, so
				// 360 dpi across and 180 dpi down gives 0.5 rather than 0.
				if (iDpiX != iDpiY)
				{
					m_aobjImageDataStruct[iStation].SetDPIRatio(iDpiY / (float)iDpiX);
				}
			}
			
			if (GetCapBitmap(1))
			{
				iStation = 1;
				if (m_aobjImageDataStruct[iStation] == null)
				{
					m_aobjImageDataStruct[iStation] = new ImageDataStruct(
						GetLineWidth(iStation, false));
				}
				m_aobjImageDataStruct[iStation].SetReduceMode(m_iXmlHalftone);
				m_aobjImageDataStruct[iStation].SetAdjustingWithDMA(false);
				m_aobjImageDataStruct[iStation].SetMaxPaperWidth(GetLineWidth(iStation, false));
				m_aobjImageDataStruct[iStation].SetColor(new int[] {0x0});
				iDpiX = m_objCapStruct.GetPrintDpiX(iStation);
				iDpiY = m_objCapStruct.GetPrintDpiY(iStation); ;
				if (iDpiX != iDpiY)
				{
					m_aobjImageDataStruct[iStation].SetDPIRatio(iDpiY / (float)iDpiX);
				}
			}
		}

		/// <summary>
		/// イメージデータ構造体を破棄します。
		/// </summary>
		protected virtual void DeleteImageDataStruct()
		{
			int iLen =m_aobjImageDataStruct.Length;

			for (int idx = 0; idx < iLen; idx++)
			{
				m_aobjImageDataStruct[idx] = null;
			}
		}

		#endregion 印刷管理 イメージ系メソッド ローカル処理

		#region Claim系メソッド ローカル処理

		/// <summary>
		/// デバイスのクレームを行う
		/// </summary>
		protected virtual void ClaimDevice()
		{
			// Holds the real initializer while m_objPrinterInit is temporarily replaced.
			BasePrinterInitialization objTmpPrinterInit = null;

			// デバイスの初期化
			try
			{
				if (!m_bCompatibleMode)
				{
					// Outside compatible mode, m_objPrinterInit is swapped for a
					// PrinterPreInitialization after device initialization, so UpdateProperties
					// and UpdateUsingCommand run against it, and the real initializer is then
					// restored.
					InitializeDevice();
					objTmpPrinterInit = m_objPrinterInit;
					m_objPrinterPreInit = new PrinterPreInitialization(this);
					m_objPrinterInit = m_objPrinterPreInit;
					UpdateProperties();
					UpdateUsingCommand();
					m_objPrinterInit = objTmpPrinterInit;
				}
				else
				{
					// Compatible mode runs the full setup, adding image, barcode and statistics
					// initialization.
					InitializeDevice();
					UpdateProperties();
					UpdateUsingCommand();
					InitializeImageSetting();
					InitializeBarCodeSetting();
					InitializeStatistics();
				}
			}
			catch (Exception e)
			{
				if (!m_bCompatibleMode)
				{
					// The real initializer is restored before ReleaseDevice so that the release
					// acts on it rather than on the pre-initializer.
					m_objPrinterInit = objTmpPrinterInit;
				}

				ReleaseDevice();

				// Without multi-interface printing, the port is closed and the original exception
				// is rethrown; with it, the port goes through DisconnectPort and a generic
				// access-right exception with code 1031 is thrown.
				if (!m_bXmlMultiInterfacePrinting)
				{
					ClosePort();
					throw e;
				}
				else
				{
					DisconnectPort();

					throw new PosControlException("The device access right has not been acquired.",
						ErrorCode.Illegal, 1031);
				}
				
			}
		}

		#endregion Claim系メソッド ローカル処理

		#region スマートモデル解放
		/// <summary>
		/// Commandクラスインスタンス破棄をする
		/// </summary>
		protected virtual void DeleteCommandInstance()
		{
			// After this, methods that read m_objCapStruct or the command setters, such as
			// SetLineSpacing or SetInitInformation, cannot run until those are set again.
			m_objCapStruct = null;

			int iLength = m_aobjCommandSetter.Length;
			for (int idx = 0; idx < iLength; idx++)
			{
				m_aobjCommandSetter[idx] = null;
			}
		}

		/// <summary>
		/// プロパティクラスインスタンス破棄する
		/// </summary>
		protected virtual void DeletePropInstance()
		{
			m_objPrinterSetting = null;
			m_objDeviceSetting = null;

			int iLength = m_aobjStationSetting.Length;
			for (int idx = 0; idx < iLength; idx++)
			{
				m_aobjStationSetting[idx] = null;
			}

			// The property store is reset rather than dropped, so it stays usable, while the
			// printer, device and station settings are set to null.
			if (m_objProperties != null)
			{
				m_objProperties.Reset();
			}
		}

		/// <summary>
		/// その他クラスインスタンス破棄する
		/// </summary>
		protected virtual void DeleteOtherInstance()
		{
			// After this, methods that use the exception creator or the service helper, such as
			// OpenPort or ReleaseDevice, cannot run.
			m_objXMLParser = null;
			m_objXMLDeviceInfo = null;
			m_objUPOSExceptionCreator = null;
			m_objServiceHelper = null;
		}
		#endregion スマートモデル解放


		#region イベント駆動系メソッド ローカル処理
		/// <summary>
		/// プロパティ変数を初期化する
		/// </summary>
		protected virtual void InitializeProperties()
		{
			// 文字リストの初期化
			SetInternalCharList();
			
			// 共通プロパティの初期化
			InitializeCommonProperties();

			// ジャーナルプロパティの初期化
			InitializeJournalProperties();

			// レシートプロパティの初期化
			InitializeReceiptProperties();

			// スリッププロパティの初期化
			InitializeSlipProperties();

			// After the station properties, both statistics capabilities follow m_bXmlSupportStats
			// and both firmware capabilities follow m_bCapFirmwareSupport; the firmware flags are
			// written to m_objProperties and to the base CommonProperties so both report the same
			// value.
			InitializePrintingProperties();

			//通知可能かどうか
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);

			//ページデータ更新サポートかどうか
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

			//ファームウェア比較サポートかどうか
			m_objProperties.SetCapCompareFirmwareVersion(m_bCapFirmwareSupport);

			//ファーム書き換えサポートかどうか
			m_objProperties.SetCapUpdateFirmware(m_bCapFirmwareSupport);

			//ファームウェア比較サポートかどうか
			base.CommonProperties.CapCompareFirmwareVersion = m_bCapFirmwareSupport;

			//ファーム書き換えサポートかどうか
			base.CommonProperties.CapUpdateFirmware = m_bCapFirmwareSupport;
		}
		#endregion イベント駆動系メソッド ローカル処理

	}
}
