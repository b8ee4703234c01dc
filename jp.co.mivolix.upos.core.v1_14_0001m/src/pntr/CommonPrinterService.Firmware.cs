/*
 * Part of the printer service class. It drives page-mode printing: a page mode is started, its
 * printer setting is captured, and later the page is printed or cancelled. Statistics and firmware
 * calls go to the service helper under the shared object lock. A firmware update closes the
 * communication port at start and reopens it at the end, then reinitializes the printer once. The
 * rest covers buzzer and melody sounding, device-info file naming, barcode type classification, NV
 * image lookup, slip options and ruled-line capabilities.
 */
using System.Reflection;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;     //ASCOMオーバーロード
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001m.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr
{
	/// <summary>
	/// <para>プリンタの共通サービスクラス</para>
	/// <para>Printer common service class</para>
	/// </summary>
	/// <seealso cref="BasicShimServiceObjects.PosPrinterShimBasic"/>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, 
		CheckHealthCallback, CheckHealthCallbackInteractive,
		BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, global::Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		/// <summary>イメージ情報のタイプ</summary>
		/// <summary>Type of image information</summary>
		public enum ImageDataType
		{
			/// <summary>ファイル名を指定する場合</summary>
			/// <summary>Specify a file name</summary>
			FileName = 0,
			/// <summary>BitMapオブジェクトを指定する場合</summary>
			/// <summary>Specify a Bitmap object</summary>
			BitmapObject = 1,
		}

		/// <summary>ページモードの制御を行います。</summary>
		/// <summary>Controls the page mode. </summary>
		/// <param name="objControl">
		/// <para>ページモードの制御内容</para>
		/// <para>Page mode control</para>
		/// </param>
		/// <exception cref="PosControlException"><para>ページモードステーションがサポートされていない場合にスローされます。</para>
		/// <para>Thrown if the page mode station does not support this function.</para></exception>
		/// <exception cref="PosControlException"><para>指定可能でない時、もしくはパラメータが不正な場合、または上記以外の要因でエラーが発生した場合にスローされます。</para>
		/// <para>Thrown if the specification is impossible, the parameter is illegal, or an other error occurred.</para></exception>
		public override void PageModePrint(PageModePrintControl objControl)
		{
			// The open/claim/enable check always runs first. The initialization check runs only
			// when GetUposVersion returns the literal string "false"; any other string skips it.
			CheckOpenClaimEnable();
			if (CommonProperties.GetUposVersion() == "false")
			{
				CheckInitialized();
			}

			// This is the raw PageModeStation value. Zero is rejected before GetStationIndex maps
			// it to the index used by every per-station array (m_aobjPageMode, m_aobjRotatePrint,
			// m_aobjCommandSetter).
			int iStation;

			// ページモードステーションを取得
			iStation = m_objProperties.GetPageModeStation();

			// ●不正値の場合(パラメータが不正)
			if (iStation == 0)
			{
				throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal, 1005);
			}

			int iStationIndex = GetStationIndex(iStation);

			// ページモードをサポートしていない場合
			if (!m_objProperties.GetCapStnPageMode(iStationIndex))
			{
				throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.", ErrorCode.Illegal, 1003);
			}

			// 同期または非同期
			bool bAsyncMode = m_objProperties.GetAsyncMode();

			// Normal and PrintSave both require an active page mode and print it immediately.
			// Cancel requires an active page mode but prints nothing. PageMode returns early if
			// page mode is already active, and refuses while a rotate-print object exists for the
			// station. Every accepted case then falls through to SetMode.
			switch (objControl)
			{
				// パラメータ「印刷して標準モードへ戻る」の場合
				case PageModePrintControl.Normal:
					if (m_aobjPageMode[iStationIndex] == null || !m_aobjPageMode[iStationIndex].IsPageMode())
					{
						throw new PosControlException("Not pagemode printing.", ErrorCode.Illegal, 1005);
					}

					// ページモード印刷する
					PrintPageMode(iStationIndex, bAsyncMode);
					break;

				// パラメータ「キャンセル」の場合
				case PageModePrintControl.Cancel:
					if (m_aobjPageMode[iStationIndex] == null || !m_aobjPageMode[iStationIndex].IsPageMode())
					{
						throw new PosControlException("Not pagemode printing.", ErrorCode.Illegal, 1005);
					}
					break;

				// パラメータ「印刷して領域を保持」の場合
				case PageModePrintControl.PrintSave:
					if (m_aobjPageMode[iStationIndex] == null || !m_aobjPageMode[iStationIndex].IsPageMode())
					{
						throw new PosControlException("Not pagemode printing.", ErrorCode.Illegal, 1005);
					}

					// ページモード印刷する
					PrintPageMode(iStationIndex, bAsyncMode);
					break;

				// パラメータ「ページモード開始」の場合
				case PageModePrintControl.PageMode:

					// ●すでにページモードの場合(正常終了)
					if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
					{
						return;
					}

					// ●回転印刷ビジーの場合
					if (m_aobjRotatePrint[iStationIndex] != null)
					{
						throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, 1005);
					}

					break;

				default:
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// ●ページモード未作成の場合
			if (m_aobjPageMode[iStationIndex] == null)
			{
				// ステーションインスタンスを初期化する
				InitializePageModeStation(iStationIndex);

				// 初期のプリンタ設定バッファにデータを格納する
				m_aobjPageMode[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
			}

			// Only the PageMode case can reach this point with no page-mode object, because the
			// other cases throw on null. The block above therefore creates the object and
			// snapshots the station's current printer setting as its start setting. SetMode
			// receives the control enum as an int, and any exception from it is wrapped with error
			// code -1.
			try
			{
				m_aobjPageMode[iStationIndex].SetMode((int)objControl, m_objProperties);
			}
			catch (Exception e)
			{
				throw new PosControlException("pageModePrint: setMode.", (ErrorCode)(-1), e);
			}

			// ページモードが終了済みの場合には、格納部を削除
			if (!m_aobjPageMode[iStationIndex].IsPageMode())
			{
				// When SetMode leaves the object outside page mode, the object is discarded. The
				// next PageMode request then builds a new one with a fresh start setting.
				DeletePageModeInstance(iStationIndex);
			}
		}

		/// <summary>ページモードでの印刷</summary>
		/// <param name="iStationIndex">Station Index</param>
		/// <param name="bAsyncMode">Async Mode</param>
		protected virtual void PrintPageMode(int iStationIndex, bool bAsyncMode)
		{
			// 出力コマンド
			ByteArray objCommand = new ByteArray();

			// ページモードの印刷コマンドを作成して格納
			objCommand.Append(m_aobjPageMode[iStationIndex].GetPageModeData(m_objProperties));

			// ページモード開始時のプリンタ設定
			BasePrinterSetting objStart = m_aobjPageMode[iStationIndex].GetStartSetting();

			// 現在のプリンタ設定をbackup
			BasePrinterSetting objBackup = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

			// 1. 印刷開始時のプリンタ設定と、印刷開始時の値が合うように調整するコマンドを作成する
			objStart.SetBuffer(true);
			// The page-mode start setting and the live setting backup are both passed on with the
			// output data, so the output path knows the state before and after the page.
			objBackup.SetBuffer(false);

			// lProperties is a bit mask. The independent properties are always included, and they
			// are OR-ed with every property whose page-mode end setting differs from the current
			// setting. A nonzero mask appends commands that bring the printer back to objBackup.
			// For example, if both parts are 0, nothing is appended.
			long lProperties = m_objPrinterSetting.GetIndependentProperties();
			lProperties = lProperties | m_aobjPageMode[iStationIndex].GetEndSetting().CompareProperties(objBackup);

			if (lProperties != 0)
			{
				// 出力コマンドの格納
				objCommand.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lProperties, objBackup));
			}

			// 統計情報印刷用構造体を作成
			m_objPrintStruct = m_aobjPageMode[iStationIndex].GetStatisticsPrintStruct();

			// トランザクション印刷を行っている場合
			if (m_aobjTransactionPrint[iStationIndex] != null)
			{
				// トランザクション印刷へ追加する
				AddTransactionData(iStationIndex, objCommand.GetBytes(), objStart, objBackup);
			}
			else
			{
				// With no transaction open, the page is sent at once. Inside a transaction it is
				// only queued, and m_objPrintStruct keeps the statistics structure.
				OutputDataStruct objOutData = new OutputDataStruct();

				// 出力情報を設定する
				objOutData.SetDataInformation(objCommand.GetBytes(), objStart, objBackup, true);

				try
				{
					// 印刷を行う
					SendOutputData(objOutData, bAsyncMode, true, false);

					// Printed statistics are recorded only when SendOutputData returns without
					// throwing. The finally block clears m_objPrintStruct in both outcomes.
					SetPrintedData(m_objPrintStruct);
				}
				finally
				{
					// 終了時に統計印字コマンドの情報を初期化
					m_objPrintStruct = null;
				}
			}
		}

		/// <summary><para>指定された統計情報項目をリセットします。</para>
		///		<para>The specified statistics items are reset.</para></summary>
		/// <param name="statistics"><para>リセットする統計情報項目</para>
		///		<para>Statistical information item to be reset</para></param>
		/// <exception cref="PosControlException"><para>指定された値が現在の項目リストで定義される任意のものでない場合にスローされます。</para>
		///		<para>Thrown when set parameter doesn't match any current items list.</para></exception>
		/// <exception cref="PosControlException"><para>指定した統計情報項目をリセットすることが不可能な場合にスローされます。</para>
		///		<para>Thrown when statistics items can not be reset.</para></exception>
		protected override void ResetStatistics(string statistics)
		{
			// The statistics, firmware-update and firmware-compare methods all take the lock on
			// this, which is shared with property access. Each checks open/claim/enable before
			// delegating to the service helper.
			lock (this)	//プロパティ/メソッド共通ロック
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}
		/// <summary><para>指定された統計情報項目を取得します。</para>
		///		<para>The specified statistics items are obtained.</para></summary>
		/// <param name="statistics"><para>取得する統計情報項目を含んでいる文字列</para>
		///		<para>Contains a string with the statistical items to retrieve</para></param>
		/// <exception cref="PosControlException"><para> 指定された値が現在の項目リストで定義される任意のものでない場合にスローされます。</para>
		///		<para>Thrown when set parameter doesn't match any current items list.</para></exception>
		/// <exception cref="PosControlException"><para>指定した統計情報項目を読み込むことが不可能な場合にスローされます。</para>
		///		<para>Thrown when statistics items can not be obtained.</para></exception>
		protected override void RetrieveStatistics(ref string statistics)
		{
			lock (this)		//プロパティ/メソッド共通ロック
			{
				CheckOpenClaimEnable();

				// The helper's result replaces the caller's ref string, so the input item list
				// becomes the output value.
				string strRetStat = m_objServiceHelper.RetrieveStatistics(statistics);
				statistics = strRetStat;
			}
		}
		/// <summary><para>指定された統計情報項目を更新します。</para>
		///		<para>The specified statistics items are updated.</para></summary>
		/// <param name="statistics"><para>更新する統計情報項目を含んでいる文字列</para>
		///		<para>String that includes statistics items to be updated</para></param>
		/// <exception cref="PosControlException"><para>指定された値が現在の項目リストで定義される任意のものでない場合にスローされます。</para>
		///		<para>Thrown when set parameter doesn't match any current items list.</para></exception>
		/// <exception cref="PosControlException"><para>指定した統計情報項目を更新することが不可能な場合にスローされます。</para>
		///		<para>Thrown when statistics items can not be updated.</para></exception>
		protected override void UpdateStatistics(string statistics)
		{
			lock (this)		//プロパティ/メソッド共通ロック
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}

		/// <summary><para>ファームを更新します。</para>
		///		<para>Firmware is updated.</para></summary>
		/// <param name="strFirmwareFilePath"><para>ファームファイルのパス</para>
		///		<para>Path of the firmware file</para></param>
		/// <exception cref="PosControlException"><para>指定されたパスのファームウェアに更新できない場合にスローされます。</para>
		///		<para>Thrown when the firmware of the specified path cannot be updated.</para></exception>
		public override void UpdateFirmware(string strFirmwareFilePath)
		{
			// Firmware update runs entirely inside the lock. Other locked properties and methods
			// wait until the helper returns.
			lock (this)		//プロパティ/メソッド共通ロック
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
			}
		}

		/// <summary><para>ファームウェアのバージョンを比較します。</para>
		///		<para>Compares the firmware version.</para></summary>
		/// <param name="strFirmwareFilePath"><para>ファームファイルのパス</para>
		///		<para>Path of firmware file</para></param>
		/// <param name="result"><para>比較結果</para>
		///		<para>Comparison result</para></param>
		/// <exception cref="PosControlException"><para>指定されたファームファイルから情報を取得することが不可能な場合にスローされます。</para>
		///		<para>Thrown when Data can not be obtained from the specified firmware file.</para></exception>
		protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
		{
			lock (this)		//プロパティ/メソッド共通ロック
			{
				CheckOpenClaimEnable();
				// The helper's comparison result is cast to int for the ref parameter.
				result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
			}
		}

		/// <summary> スリップ拡張漢字モードをサポートしている場合に拡張漢字モードをデフォルトに切り替える。</summary>
		/// <remarks>この関数はモデル依存ですので、派生クラスを用意してモデルクラスに依存した処理をします。</remarks>
		protected virtual void InitializeCommonPropertiesByExtentionFont()
		{
			// The base version does nothing; model-specific subclasses override it.
			return;
		}

		/// <summary>拡張漢字モードに応じたプロパティの初期化を行います。</summary>
		/// <remarks>この関数はモデル依存ですので、派生クラスで処理を実装します。</remarks>
		protected virtual void InitializePropertiesByExtentionFont()
		{
			// The base version does nothing; model-specific subclasses override it.
			return;
		}

		/// <summary>図形印刷のタイプを変更します。</summary>
		/// <param name="iPrintingType"><para>0:モノクロ、1:グレースケール</para>
		///  <para>0:Monochrome, 1:Grayscale</para></param>
		/// <exception cref="PosControlException"><para>指定された値が認められない場合にスローされます。</para>
		///  <para>Thrown when specified value is not an allowed.</para></exception> 
		protected void SetBitmapPrintingType(int iPrintingType)
		{
			// Only 0 and 1 are accepted. Any other value throws and leaves m_iGradationType
			// unchanged.
			if (iPrintingType != 0 &&
				iPrintingType != 1)
			{
				throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			m_iGradationType = iPrintingType;
		}

		/// <summary><para>プロパティ値を取得します。</para>
		/// <para>The property values are obtained.</para></summary>
		/// <param name="strPropertyName"><para>プロパティ名</para>
		/// <para>Property name</para></param>
		/// <returns><para>プロパティ値</para>
		/// <para>Property value</para></returns>
		public virtual string GetPropertyValue(string strPropertyName)
		{
			// Two keys are answered from the class attribute. Every other key is looked up with
			// GetConfigurationProperty.
			string strPropertyValue = "";

			switch (strPropertyName)
			{
				//ダイアログ制御による設定値の参照追加対応
				case ("deviceCategory"):		// デバイスの種類
					// This relies on the concrete class carrying a ServiceObjectAttribute, because
					// the lookup returns null when none is found.
					strPropertyValue = GetServiceObjectAttribute().Type.ToString();
					break;
				case ("jposVersion"):		// JavaPOSバージョン
					// The version string is built as major, a dot, then minor; for example, major
					// 1 and minor 2 give "1.2".
					strPropertyValue = Convert.ToString(GetServiceObjectAttribute().UposVersionMajor) + ".";
					strPropertyValue += Convert.ToString(GetServiceObjectAttribute().UposVersionMinor);
					break;

				default:
					strPropertyValue = GetConfigurationProperty(strPropertyName);
					break;
			}

			return strPropertyValue;
		}

		/// <summary><para>サービスオブジェクトの属性を取得します。</para>
		/// <para>Acquires the service object attribute.</para></summary>
		/// <returns><para>サービスオブジェクトの属性</para>
		/// <para>Service object attribute</para></returns>
		protected ServiceObjectAttribute GetServiceObjectAttribute()
		{
			// 属性情報を取得
			object[] objAries = (this.GetType()).GetCustomAttributes(true);

			// 属性情報からサービスオブジェクトを取得する
			ServiceObjectAttribute objServiceObjectAttribute = null;
			// GetCustomAttributes(true) also includes inherited attributes. The first
			// ServiceObjectAttribute found wins, and null is returned if none exists.
			foreach (object obj in objAries)
			{
				if (obj is ServiceObjectAttribute)
				{
					objServiceObjectAttribute = (ServiceObjectAttribute)obj;
					break;
				}
			}
			return objServiceObjectAttribute;

		}

		/// <summary>ファームウェア更新機能の初期化処理を行います。</summary>
		protected virtual void InitializeFirmware()
		{
			// All firmware setup is skipped unless at least one of the two firmware capabilities
			// is true. In that case DeleteFirmware still calls the helper's finalize step.
			bool bCapCompareFirmwareVersion = m_objProperties.GetCapCompareFirmwareVersion();
			bool bCapUpdateFirmware = m_objProperties.GetCapUpdateFirmware();

			//	２つのプロパティ値のどちらかがtrueならばこの処理を実行する。 
			if (bCapCompareFirmwareVersion || bCapUpdateFirmware)
			{
				//ログを取るならば
				if (m_bXmlFirmRecordLog == true)
				{
					// Log setup must come before the init struct and the instance creation, so
					// that later firmware activity can be logged.
					m_objServiceHelper.CreateFirmwareLogStruct(m_strXmlFirmLogFileName, m_iXmlFirmLogFileSize);
				}
				//操作可能デバイスリストを生成
				m_objServiceHelper.CreateFirmwareInitStruct(m_objPort.GetPortInitStruct(),
								this, this, m_bXmlFirmNotifyAllProgressEvents, m_iXmlFirmProgressRange);

				//プリンタの設定ファイルで、あらかじめ指定されているファームの作成処理を行っている。
				m_objServiceHelper.InitializeFirmwareInstance(m_strXmlFirmwareClass, m_strXmlFirmwareClassAssem);
			}
		}

		
		/// <summary>ファームウェア更新機能の終了処理を行います。</summary>
		protected virtual void DeleteFirmware()
		{
			// This counterpart of InitializeFirmware hands cleanup entirely to the helper.
			m_objServiceHelper.FinalizeFirmwareInstance();
		}

		/// <summary>ファームウェア更新処理開始時の処理を行います。</summary>
		/// <remarks>通信ポートを解放する。</remarks>
		public virtual void ProcessStartOfFirm()
		{
            //ポートを使われないように排他制御を行う。
			lock (m_objPort)	//リソース保護
			{
				//通信ポートを他でも利用している場合
				if (m_objPort.GetOpenCounter() > 1)
				{
					// An open counter above 1 means another user shares the port. Closing the port
					// here would cut that user off, so the update is refused.
					throw new PosControlException("The same communication port is using another.", ErrorCode.Illegal, 1005);
				}
				//ファームウェア書き込み中はステータス情報取得をしないようにする
				m_objServiceHelper.SetGetDeviceDataFlag(false);
				//ポートを解放
				try
				{
					//オフライン等で閉じていた場合が想定されるので、
					//Exceptionでも処理は中断しない
					m_objPort.ClosePort((object)this);
				}
				catch (CommControlException)
				{
				}
			}

			// This flag arms the one-time printer reinitialization in ProcessEndOfFirm.
			m_bFirstInitializeFirmwareRecovery = true;

			//ここで状態を送信しない
			m_objConfirmState.StartFirmwareProcess();
			// Both state calls are made without sending status. StartFirmwareProcess comes first,
			// then StartFirmwareUpdate; ProcessEndOfFirm ends them in reverse order.
			m_objConfirmState.StartFirmwareUpdate();
		}

		/// <summary>ファームウェア更新処理終了時の処理を行います。</summary>
		public virtual void ProcessEndOfFirm()
		{
			// The update phase ends before the port is touched. The port is reopened only if no
			// one has it open (counter 0), and an open failure is reported as Failure.
			m_objConfirmState.EndFirmwareUpdate();
			
			//ポートを排他制御する。
			lock (m_objPort)	//リソース保護
			{
				//ポートがオープンされていない場合
				if (m_objPort.GetOpenCounter() == 0)
				{
					try
					{
						//ポートをオープンする
						m_objPort.OpenPort((object)this);
					}
					catch (CommControlException e)
					{
						throw new PosControlException("The error occurred during recovery of firmware processing.", ErrorCode.Failure, 0, e);
					}
				}
			}
			//ファームウェア書き込み終了で状態確認
			m_objServiceHelper.SetGetDeviceDataFlag(true);

			// Recovery runs only once per ProcessStartOfFirm. The flag is cleared on success, and
			// also on every failure path through InitializeErrorFromFirmwareRecover.
			if (m_bFirstInitializeFirmwareRecovery)
			{
				//プリンタ正常性確認
				try
				{
					// Status polling was re-enabled just above, so the confirm state and
					// InitializeDevice can talk to the printer again.
					m_objConfirmState.EndFirmwareProcess();
					//プリンタの初期化
					m_objPrinterInit.InitializeDevice();
					m_bFirstInitializeFirmwareRecovery = false;

				}
				catch (PosControlException e)
				{
					// If initialization fails, the printer state is queried to produce a more
					// specific exception. Each path calls InitializeErrorFromFirmwareRecover
					// before throwing.
					int lastASB, lastInkASB;

					//プリンタ状態再取得
					try
					{
						((BaseConfirmState)m_objConfirmState).ConfirmCondition(-1);
					}
					catch (IllegalParameterException e1)
					{
						InitializeErrorFromFirmwareRecover();

						throw new PosControlException(e1.GetMessage(), (ErrorCode)(-1), e1);
					}
					catch (PrinterStateException e2)
					{
						// Error codes -2 and 2004 are tolerated here, and processing falls through
						// to the ASB check. Any other code becomes the thrown exception.
						if ((e2.GetErrorCode() != -2)
							&& (e2.GetErrorCode() != 2004))
						{
							InitializeErrorFromFirmwareRecover();

							throw m_objUPOSExceptionCreator.CreatePosControlException(e2, false);
						}
					}

					// int.MinValue for the last ASB means there is nothing recorded to analyse, so
					// the detail check is skipped.
					lastASB = m_objPrinterInit.GetLastASB();
					lastInkASB = m_objPrinterInit.GetLastInkASB();

					if (lastASB != int.MinValue)
					{
						try
						{
							m_objConfirmState.CheckDetailsOfASB(lastASB, lastInkASB);
						}
						catch (PrinterStateException e2)
						{
							InitializeErrorFromFirmwareRecover();

							throw m_objUPOSExceptionCreator.CreatePosControlException(e2, false);
						}
					}

					// When neither the condition query nor the ASB check produced an exception,
					// the original initialization failure is rethrown after cleanup.
					InitializeErrorFromFirmwareRecover();

					throw e;
				}
			}
		}
		/// <summary>ファームウェア回復処理でプリンタの初期化ができない場合に実行される処理</summary>	
		protected virtual void InitializeErrorFromFirmwareRecover()
		{
			// The power event is fired between StartFirmwareProcess and EndFirmwareProcess. The
			// flag is cleared so that recovery is not attempted again for this update.
			m_objConfirmState.StartFirmwareProcess();
			m_bFirstInitializeFirmwareRecovery = false;

			// 電源イベントを通知する
			m_objResponseAnalyzer.FirePowerEvent(new NotifyPrinterResponse(NotifyPrinterResponse));
			m_objConfirmState.EndFirmwareProcess();
		}
		/// <summary>ファームウェア更新処理の進捗イベント発生時のリスナメソッドです。</summary>
		public virtual void FirmProgressEventOccurred(FirmProgressEvent objEvent)
		{
			// The progress value is wrapped in a StatusUpdateEventArgs and queued through the base
			// class, so it reaches the application as a status-update event.
			StatusUpdateEventArgs e = new StatusUpdateEventArgs(objEvent.GetProgress());
			base.QueueEvent(e);
		}
		/// <summary>ファームウェア更新処理の完了イベント発生時のリスナメソッドです。</summary>
		public virtual void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent)
		{
			// The completion result is queued the same way as progress, as a
			// StatusUpdateEventArgs.
			StatusUpdateEventArgs e = new StatusUpdateEventArgs(objEvent.GetResult());
			base.QueueEvent(e);
		}
		/// <summary>ファームウェア更新処理の異常終了イベント発生時のリスナメソッドです。</summary>
		public virtual void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent)
		{
		}
		
		/// <summary> デバイスの状態を確認します。</summary>
		/// <remarks>非同期出力中の場合はBusyの例外をスローします。</remarks>
		public virtual void CheckDeviceCondition()
		{
			// The overload with the extra true argument is used only when offline command
			// execution is enabled. Printer state errors are raised before the Busy check, so they
			// take precedence over Busy.
			try
			{
				//オフライン状態でもコマンド実行可能な場合
				if (m_bOfflineCommandExecute == true)
				{
					((BaseConfirmState)m_objConfirmState).ConfirmCondition(-1, true);
				}
				//通常の状態確認
				else
				{
					((BaseConfirmState)m_objConfirmState).ConfirmCondition(-1);
				}

			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException("CheckDeviceCondition", (ErrorCode)(-1), e);
			}
			catch (PrinterStateException e1)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(e1, false);
			}

			// 非同期出力中の場合、Busyにて例外通知
			if (m_objProperties.GetState() == (int)ControlState.Busy)
			{
				throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
			}
		}

		/// <summary>UNICODE制御クラスのInstanceを作成し、初期化する。</summary>
		/// <remarks>初期化に失敗した場合も例外はスローしない</remarks>
		protected virtual void InitializeUnicodeControl()
		{
			//UNICODE制御クラスのInstance作成。
			m_objUnicodeCharacterControl = new UnicodeCharacterControl();
			// An IllegalParameterException during initialization is swallowed. The new instance
			// stays assigned, so later code still sees a non-null object.
			try
			{
				m_objUnicodeCharacterControl.InitializeInstance(m_objEntry);
			}
			catch (IllegalParameterException)
			{
				//以降の処理に影響させないため、何もしない
			}
		}

		/// <summary>UNICODE制御クラスの後処理を実行し、UNICODE制御クラスのInstanceを削除します。</summary>
		protected virtual void DeleteUnicodeControl()
		{
			//UNICODE制御クラスのInstance削除。
			m_objUnicodeCharacterControl.DeleteInstance();
			// The field is cleared after DeleteInstance, so the next InitializeUnicodeControl
			// starts from a new object.
			m_objUnicodeCharacterControl = null;
		}
		
		/// <summary>プリンタが初期化されているかチェックします。</summary>
		protected void CheckInitialized()
		{
			// 初期化されていない？　（ポートが閉じられている場合にも対応）
			if ((!m_bInitialized) || (!m_objPort.IsPHInitialized()))
			{
				// This is reached only when the service flag or the port reports not initialized.
				// With both last ASB values at 0 the method returns without throwing. Otherwise
				// CheckDetailsOfASB converts the ASB into a specific error, or a generic Failure
				// is thrown if it does not.
				int lastASB = m_objPrinterInit.GetLastASB();
				int lastInkASB = m_objPrinterInit.GetLastInkASB();

				//ASBがある場合例外処理
				if (lastASB != 0 || lastInkASB != 0)
				{					
					//ASB状態から該当の状態がスローされる。
					try
					{
						m_objConfirmState.CheckDetailsOfASB(lastASB, lastInkASB);
					}
					catch (PrinterStateException e)
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
					}

					throw new PosControlException("It is not initialized.", ErrorCode.Failure);
				}
			}
		}
		
		/// <summary>ポートのオプションに設定されている文字列を取得します。</summary>
		/// <returns>ポートのオプションに設定されている文字列</returns>
		/// <exception cref="PosControlException">内部例外発生時にスローされる。</exception>
		public virtual string GetConnectedPortName()
		{
			// Port communication errors are converted into a PosControlException by the shared
			// exception creator.
			try
			{
				return m_objPort.GetConnectedPortName();
			}
			catch (CommControlException e)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(e);
			}
		}
	
		/// <summary>指定された時間ブザーを鳴らします。</summary>
		/// <param name="iData">Duration(ms)</param>
		/// <exception cref="PosControlException">ブザーがサポートされていない場合、<br/>
		/// 2nd parameterが負の値の場合にスローされます。</exception>
		protected virtual void RingBuzzerWithTime(int iData)
		{

			//ブザーをサポートしていない場合
			if (m_bSupportBuzzer == false)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			// 負の値の場合
			if (iData < 0)
			{
				throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// The duration is clamped to 510 ms and then halved into 2 ms units, so it fits one
			// byte. For example, 300 gives 150, both trailing command bytes are set to 150, and
			// the thread sleeps 300 ms. An input of 1000 gives 510, then 255.
			int iTime = (int)iData;

			// 510msを超える場合は510msとする
			if (iTime > 510)
			{
				iTime = 510;
			}
			// 2ms単位に変換
			iTime = (iTime / 2);
			// ブザーコマンドの作成 (1B 70 01 t t)
			byte[] byTcommand = new byte[5] { 0x1b, 0x70, 0x01, (byte)iTime, (byte)iTime };

			try
			{
				// The buzzer flag is set before sending and cleared in finally, whether the send
				// or the sleep throws.
				m_objConfirmState.SetBuzzer(true);

				// 出力する
				SendOutputCommand(m_objPrinterSetting.GetStation(), byTcommand, 2, true/* ブザーONのレスポンスチェック */, false);
				// ブザーが鳴り終わるまで待つ
				Thread.Sleep(iTime * 2);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				m_objConfirmState.SetBuzzer(false);
			}
		}

		/// <summary>デフォルトステーションをリセットします。</summary>
		protected virtual void ResetDefaultStation()
		{
			// A default station is chosen in the order 0, 2, 1. If none of these stations is
			// present, 0 is still used.
			if (GetCapPresent(0))
			{
				m_iLastSelectStation = 0;
			}
			else if (GetCapPresent(2))
			{
				m_iLastSelectStation = 2;
			}
			else if (GetCapPresent(1))
			{
				m_iLastSelectStation = 1;
			}
			else
			{
				m_iLastSelectStation = 0;
			}
		}

		/// <summary> メロディ音を鳴らします。</summary>
		/// <param name="iData">デバイス設定ファイルに定義されたメロディの種類を指定します。</param>
		/// <param name="obj">"テンポ,演奏時間(ms)" 形式の文字列を指定します。</param>
		protected void SoundMeldy(int iData, Object obj)
		{
			// Each melody parameter row holds an id in column 0, a pattern in column 1 and a time
			// factor in column 2. The loop below throws only after the last row is checked without
			// a match.
			int iFrequency = (int)iData;

			if (m_iMelodyParameter == null)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			//音色チェック
			for (int i = 0; i < m_iMelodyParameter.Length; i++)
			{
				if (m_iMelodyParameter[i][0] == iFrequency)
				{
					break;
				}

				// 該当する音色がデバイス設定ファイルに見つからなかった場合
				if (i == m_iMelodyParameter.Length - 1)
				{
					throw new PosControlException("The 2nd parameter is illegal.",
													ErrorCode.Illegal, 1004);
				}
			}

			// The third argument must be a string of the form "tempo,duration". Any other type is
			// rejected before parsing.
			if ((obj is string) == false)
			{
				throw new PosControlException("The 3rd parameter is illegal.",
						ErrorCode.Illegal, 1004);
			}

			int iStation = 0;
			string strParam = (string)obj;
			byte[] bCommand = new byte[0];
			int[] arMelody = new int[2];
			long lTimeout = 0;
			int iPattern = 0;

            // メロディのパラメータ解析
            arMelody = MelodyParameterAnalyze(strParam);

            for (int i = 0; i < m_iMelodyParameter.Length; ++i)
            {
                if (m_iMelodyParameter[i][0] == iFrequency)
                {
                    iPattern = m_iMelodyParameter[i][1];
                    // The timeout is column 2 times the tempo, plus the larger of 10% or 1000 ms.
                    // For example, a factor of 100 and a tempo of 20 give 2000, and 10% is 200,
                    // below 1000. The result is 2000 + 1000 = 3000 ms.
                    lTimeout = ((long)m_iMelodyParameter[i][2]) * ((long)arMelody[0]);
                    // タイムアウトの10%or1000msの余裕を持たせて処理させることにする
                    long lRetryTime = lTimeout / 10;

                    if (lRetryTime < 1000)
                    {
                        lRetryTime = 1000;
                    }

                    lTimeout += lRetryTime;
                    break;
                }
            }

			// メロディの発音コマンドを取得する
            bCommand = m_aobjCommandSetter[iStation].GetSoundMelodyCommand(iPattern, arMelody[0], arMelody[1]);

			//*********************************************
			// メロディ発音
			//*********************************************

			// 非同期出力モードの場合はエラーを返す
			if (m_objProperties.GetAsyncMode()) 
			{
				// The async check runs after the command is built but before anything is sent.
				// Melody output is always synchronous.
				throw new PosControlException("Under asynchronous output.",
											ErrorCode.Illegal, 1005);
			}

			OutputDataStruct objData;
			
			// 出力情報
			objData = new OutputDataStruct();

			// プリンタの設定
			BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStation);
			// The station-0 setting is cloned and used as both start and reset settings, so
			// sending the melody leaves the printer setting as it was.
			BasePrinterSetting objReset = (BasePrinterSetting)objSetting.Clone();

			// 出力情報を作成する
			objData.SetDataInformation(bCommand, objSetting, objReset, true);

			// メロディを鳴らす
			m_bMelodyStop = false;
			// m_bMelodyStop is cleared before sending so WaitMelodyStopEvent cannot see a stale
			// true. That wait then runs until the flag turns true or the computed timeout passes.
			SendOutputData(objData, 1, false, true, false);

			// メロディ終了確認
			WaitMelodyStopEvent((long)lTimeout);

			// A final condition check turns any printer state error left after the melody into a
			// PosControlException.
			try
			{
				((BaseConfirmState)m_objConfirmState).ConfirmCondition(-1);
			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException("checkDeviceCondition", (ErrorCode)(-1), e);
			}
			catch (PrinterStateException e)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
			}

		}

        /// <summary>メロディのパラメータ文字列を解析します。</summary>
        /// <remarks>
        /// "テンポ,演奏時間" のように指定する<br/>
        /// 形式または値が不正な場合はPosControlExceptionをスローする
        /// </remarks>
        /// <param name="strParam">Melodyの演奏に必要なパラメータ文字列を指定</param>
        /// <returns>0:テンポ(1以上255以下)
        /// 1:演奏時間(ms:100以上60000以下,100ms単位)</returns>
        protected int[] MelodyParameterAnalyze(string strParam)
        {
            // Splitting on commas must yield exactly two fields. A string such as "10,500,1" is
            // rejected.
            string[] sParam;
            sParam = strParam.Split(',');

            // パラメータの数が間違っている場合
            if (sParam.Length != 2)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // 2分割にする
            sParam = strParam.Split(new char[] { ',' }, 2);
            int[] sMelodyTemp = new int[sParam.Length];

            for (int i = 0; i < sMelodyTemp.Length; i++)
            {
                try
                {
                    // int.Parse accepts surrounding whitespace. Any other non-integer text is
                    // wrapped as an illegal third parameter.
                    sMelodyTemp[i] = int.Parse(sParam[i]);
                }
                // 整数でない場合は例外をスローする
                catch (Exception e)
                {
                    throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004, e);
                }
            }

            // 仕様に決められている範囲外の場合
            if ((sMelodyTemp[0] < 1) || (sMelodyTemp[0] > 255))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // 仕様に決められている範囲外の場合
            if ((sMelodyTemp[1] < 100) || (sMelodyTemp[1] > 60000))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            //100ms単位外の場合は丸める
            if ((sMelodyTemp[1] % 100) != 0)
            {
                // The duration is truncated down to a 100 ms multiple; for example, 1250 becomes
                // 1200.
                sMelodyTemp[1] = sMelodyTemp[1] - (sMelodyTemp[1] % 100);
            }

            return sMelodyTemp;
        }

        /// <summary>メロディが演奏し終わるのを待ちます</summary>
        /// <param name="lTimeout">
        /// ミリ秒単位のタイムアウト<br/>
        /// milliseconds timeout
        /// </param>
        protected virtual void WaitMelodyStopEvent(long lTimeout)
        {
            // Milliseconds are taken as DateTime ticks divided by 10000. The deadline is this
            // start time plus lTimeout.
            long lStart = (DateTime.Now.Ticks / 10000);

            object objLock = new Object();
            lock (objLock)
            {
                while (!m_bMelodyStop)
                {
                    // タイムアウトした場合
                    if ((lStart + lTimeout) <= (DateTime.Now.Ticks / 10000))
                    {
                        // The timeout is checked before each offline probe, so a flag that never
                        // turns true ends with Failure and code 1007.
                        throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure, 1007);
                    }

                    try
                    {
                        //Offline状態を確認する
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch (PrinterStateException e)
                    {
                        // Only codes 2002 and 5010 stop the wait. Any other PrinterStateException
                        // is ignored and polling continues.
                        if (e.GetErrorCode() == 2002)
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, true);
                        }

						// 電源復帰を検出した場合
						if (e.GetErrorCode() == 5010)
						{
						    throw m_objUPOSExceptionCreator.CreatePosControlException(111, 5009, 
                                "The printer power was restored.", (Exception)null);
						}
                    }
                    // 50msec間隔で待つ
                    try
                    {
                        // 100 × 5000 ticks is 500000 ticks, which is 50 ms per wait step.
                        Monitor.Wait(objLock, new TimeSpan(100 * 5000));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The start time is now kept in raw ticks, because the retry window below is measured
            // in ticks.
            lStart = DateTime.Now.Ticks;

            // 状態を確認し、一時的な状態の場合は最大0.5秒待って再確認する
            long lElapseTime = 0;

            // Codes 0 and 2004 are retried every 50 ms for up to 500 ms (5,000,000 ticks).
            // Success, an IllegalParameterException or any other code ends the loop without
            // throwing. The elapsed >= 0 test ends the loop if the clock moves backwards.
            do
            {
                try
                {
                    ((BaseConfirmState)m_objConfirmState).ConfirmCondition(-1);
                    break;
                }
                catch (IllegalParameterException)
                {
                    break;
                }
                catch (PrinterStateException e)
                {
                    if ((e.GetErrorCode() != 0) && (e.GetErrorCode() != 2004))
                    {
                        break;
                    }
                    else
                    {
                        // 待ってから再確認する
                        Thread.Sleep(50);
                    }
                }

                lElapseTime = DateTime.Now.Ticks - lStart;
            } 
            while ((lElapseTime >= 0) && (lElapseTime <= 10000 * 500));
        }
		/// <summary>デバイス情報ファイルパス初期化処理を行う。</summary>
		/// <remarks>デバイス設定から取得した拡張漢字設定に応じてデバイス情報ファイル名を返す。</remarks>
		/// <returns>デバイス情報ファイルパス名</returns>
		protected virtual string GetDeviceInfoFileName()
		{
			//拡張漢字の種類(初期値:ANKのみ)
			int iProductDevice = 1;

			//初期化オブジェクトがある場合はデバイス設定から取得する
			if (m_objPrinterInit != null)
			{
				// When the init object exists, device setting 2 is used directly. Otherwise the
				// XML two-byte setting is mapped to the same bit values (1, 2, 4, 8 or 16).
				iProductDevice = (int)m_objPrinterInit.GetDeviceSetting(2);
			}
			// プリンタ設定XMLファイルの値を使用する場合
			else
			{
				switch (m_iXmlTwoByteCharacter)
				{
					// 日本語
					case 1:
						iProductDevice = 2;
						break;
					// 簡体字中国語
					case 2:
						iProductDevice = 8;
						break;
					// 繁体字中国語
					case 3:
						iProductDevice = 4;
						break;
					// 簡体字中国語
					case 4:
						iProductDevice = 16;
						break;
					// デフォルト設定(ANKのみ)
					default:
						iProductDevice = 1;
						break;
				}
			}

			// The suffix is chosen from the value and ".txt" is appended. For example, a device
			// name "ABC" with value 2 gives "ABC_jpn.txt", and an unknown value falls back to
			// "_ank".
			string strFilename = m_strPhysicalDeviceName;
			// 1:ANKのみ
			// 2:日本語
			// 4:繁体字中国語
			// 8,16:簡体字中国語
			switch (iProductDevice)
			{
				case 1:
					strFilename += "_ank";
					break;
				case 2:
					strFilename += "_jpn";
					break;
				case 4:
					strFilename += "_tc";
					break;
				case 8:
				case 16:
					strFilename += "_sc";
					break;
				default:
					strFilename += "_ank";
					break;
			}

			// 拡張子を付加する
			strFilename += ".txt";
			return strFilename;
		}
		
		/// <summary>回転印刷文字サイズ設定時の処理を行います。</summary>
		/// <param name="iFontType">フォントタイプ</param>
		protected void SetSlipRotateFontType(int iFontType)
		{
			//機能がサポートされていない場合
			if (m_bIsSlipRotateFontType == false)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			//回転印刷中は実行させない。
			if (m_aobjRotatePrint[1] != null)
			{
				throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, 1005);
			}

			//スリップのステーションを決定
			int iStationIndex = 1;
			// Slip index 1 is the default. A slip selection other than -1 overrides it.
			if (m_objPrinterSetting.GetSlipSelection() != -1)
			{
				iStationIndex = m_objPrinterSetting.GetSlipSelection();
			}

			//フォントタイプの値は0か1 
			if (iFontType == 0)
			{
				// Font type 0 sets the current character width to 6 and type 1 sets it to 9. Any
				// other value throws, before m_iSlipRotateFontType is changed.
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);
			}
			else if (iFontType == 1)
			{
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
			}
			else
			{
				throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			m_iSlipRotateFontType = iFontType;

			// The sideways maximum character count depends on the width just set, so it is
			// recomputed last.
			UpdateSidewaysMaxChars(iStationIndex);

			return;
		}

		/// <summary>現在のバーコードのシンボルロジーを設定します。</summary>
		public void SetBarCodeSymbology(int iSymbology)
		{
			// The value is stored as given, without validation.
			m_iBarCodeSymbology = iSymbology;
		}

		/// <summary>バーコードの種類を判別します。1:1次元バーコード、2:2次元シンボル、4:上位16ビットがPDF417、99:不明</summary>
		/// <param name="iSymbology">バーコードのシンボルを組み合わせた値</param>
		/// <returns>1,2,4,99</returns>
		protected int GetBarCodeType(int iSymbology)
		{
			int iType = 0;

			//上位16ビットがPDF417の場合
			if ((iSymbology >> 16) == 201)
			{
				iType = 4;
				return iType;
			}

			// The upper-16-bit test catches combined values such as (201 << 16) | n, which return
			// 4. Plain 201 shifts to 0 and is classified as 2 by the switch. Any value not listed
			// returns 99, so callers never see the initial 0.
			switch (iSymbology)
			{
				//1次元バーコード
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 114:
				case 115:
				case 116:
				case 117:
				case 118:
				case 119:
				case 120:
					iType = 1;
					break;
				case 123:
					iType = 1;
					break;

				//2次元シンボル
				case 201:
					iType = 2;
					break;
				case 202:
				case 501:
				case 502:
				case 503:
					iType = 2;
					break;
				case 204:
				case 205:
				case 504:
				case 505:
					iType = 2;
					break;

				//1次元として扱うシンボル
				case 131:
				case 132:
				case 506:
				case 507:
					iType = 1;
					break;

				//2次元として扱うシンボル
				case 508:
				case 509:
				case 510:
					iType = 2;
					break;
				case 203:
				case 206:
					iType = 2;
					break;

				default:
					iType = 99;
					break;
			}
			return iType;
		}
		#region ICommonMethods メンバー

		/// <summary> 進行中の非同期ビジーアクティビティをキャンセルします。</summary>
		public virtual void CancelError()
		{
			// This only raises a flag. The cancellation itself happens wherever m_bClearError is
			// checked.
			m_bClearError = true;
		}
		#endregion
		//	紙選択機構に関する関数群
		#region 紙選択機構に関する関数群
		/// <summary>スリップ紙の印刷面セレクト</summary>
		/// <param name="iType">1:第1印刷面、2:第2印刷面</param>
		protected virtual void SelectSlipPaperType(int iType)
		{
			//機能がサポートされていない場合
			if (!m_bSelectSlipPaperFunc)
			{
				// The selection is allowed only while the slip print side is 0. Only values 1 and
				// 2 are stored.
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			//印刷面が0でない状態の場合はExceptionを発生する
			if (m_objProperties.GetSlpPrintSide() != 0)
			{
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
			}

			//スリップ紙の印刷面セレクト
			if (iType == 1 || iType == 2)
			{
				m_iSlipPaperType = iType;
			}
			else
			{
				throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
		}
		#endregion //紙選択機構に関する関数群

		#region	NVRAM登録図形に関する関数群
		/// <summary>XMLの設定を参照して、引数のNVイメージファイル登録番号が、NVRAMに登録する設定になっていたかどうかを返す</summary>
		/// <param name="iBMPNumber">NVイメージ登録番号</param>
		/// <returns>NVイメージファイル登録番号に設定ならtrue</returns>
		protected virtual bool CheckNVBMPImageNumber(int iBMPNumber)
		{
			//nvの登録が許されている？
			if (!m_bXmlUsedNVRAM)
			{
				return false;
			}

			//XMLから読んだ情報が無い
			if (this.m_aiXMLRelationKeycodeBitmapNumber == null || m_aiXMLRelationKeycodeBitmapNumber.Length == 0)
			{
				return false;
			}

			// The XML relation array is flat, with 5 ints per record, and only the first int of
			// each record is compared. For example, a length of 10 checks indices 0 and 5.
			for (int i = 0; i < m_aiXMLRelationKeycodeBitmapNumber.Length; i += 5)
			{
				if (m_aiXMLRelationKeycodeBitmapNumber[i] == iBMPNumber)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>NVrelationの配列の何番目にいるかを返す。</summary>
		/// <remarks>見つからない場合は-1を返す</remarks>
		protected int GetNVImageIndex(int iBMPNumber)
		{
			//NVRAMに登録していない
			if (!m_bXmlUsedNVRAM)
			{
				return -1;
			}

			//XMLから読んだ情報が無い
			if (this.m_aiXMLRelationKeycodeBitmapNumber == null || m_aiXMLRelationKeycodeBitmapNumber.Length == 0)
			{
				return -1;
			}

			// The flat array index is returned, not the record number. A match in the second
			// record returns 5, and callers read that record's fields from this offset.
			for (int i = 0; i < m_aiXMLRelationKeycodeBitmapNumber.Length; i += 5)
			{
				if (m_aiXMLRelationKeycodeBitmapNumber[i] == iBMPNumber)
				{
					return i;
				}
			}
			return -1;
		}
		#endregion //NVRAM登録図形に関する関数群

		/// <summary>
		/// レシートの罫線サポート情報を返す
		/// </summary>
		public override LineDirection CapRecRuledLine
		{
			get
			{
				CheckOpen();
				// The receipt value always comes from station index 0.
				return (LineDirection)GetCapRuledLine(0);
			}
		}

		/// <summary>
		/// スリップの罫線サポート情報を返す
		/// </summary>
		public override LineDirection CapSlpRuledLine
		{
			get
			{
				CheckOpen();

				//現在選択されているスリップの値を参照する。
				int iStationIndex = m_objProperties.GetSlipSelection();
 
				// The slip value follows the currently selected slip index, so it can change when
				// the selection changes.
				return (LineDirection)GetCapRuledLine(iStationIndex);
			}
		}

		/// <summary>
		///  指定されたステーションの罫線サポート情報を返す
		/// </summary>
		/// <param name="iStationIndex">印刷対象ステーションのIndex</param>
		/// <returns>
		/// 指定されたステーションの罫線サポート情報を返す
		/// </returns>
		protected virtual int GetCapRuledLine(int iStationIndex)
		{
			// Subclasses can override this to change ruled-line capability reporting per station.
			return m_objProperties.GetCapStnRuledLine(iStationIndex);
		}
		
		/// <summary>
		/// 罫線を印刷指示します。本サービスではサポートしていないため、常に例外をスローします。
		/// </summary>        
		/// <param name="Station">
		///   <para>Station to print in.</para>
		/// </param>
		/// <param name="strPositionList">
		///   <para>The print positions of the line ends.</para>
		/// </param>
		/// <param name="iLineDirection">
		///   <para>how the lines are drawn.</para>
		/// </param>
		/// <param name="iLineWidth">
		///   <para>Thickness of the line, in dots.</para>
		/// </param>
		/// <param name="iLineStyle">
		///   <para>Line style.</para>
		/// </param>
		/// <param name="iLineColor">
		///   <para>Line color.</para>
		/// </param>
		public override void DrawRuledLine(
			PrinterStation Station,
			string strPositionList,
			LineDirection iLineDirection,
			int iLineWidth,
			LineStyle iLineStyle,
			int iLineColor)
		{
			// The state check and the station index lookup run before the parameter checks.
			// Journal is rejected with code 1004, and every other station always ends in the 1003
			// exception.
			int iStation = (int)Station;

			//	ここでCheckなので現状態に異常あるとExceptionが発生する
			CheckOpenClaimEnable();

			int iStationIndex = GetStationIndex(iStation);

			//ジャーナルが指定された場合
			if (Station == PrinterStation.Journal) {
				throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			//罫線印刷はサポートしない
			throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);

		}
	}
}
