/*
 * Sets up the offline-command variant of printer initialization on top of the base initializer.
 * InitializeObject runs the base setup first, then replaces the offline response setting bytes and
 * clears two bits of m_iOtherFunction. InitializeASBInformation builds a new
 * PrinterStateCapStruct, gives it a power-reporting level read from the port control, and sets the
 * ASB bit masks on it. CheckPrinterFunction runs the base check, then sets the extended ASB
 * command and the extended ASB masks on that same struct, so m_PrinterStateCapStruct must already
 * have been built.
 */
using System;

namespace jp.co.mivolix.upos.H6000IV.pntr.init
{
	/// <summary>
	/// オフラインコマンドを使用して実装を行う場合の初期化クラス
	/// </summary>
	/// <remarks>
	/// <para lang="ja">
	/// オフラインコマンドを使用して実装を行う場合の初期化クラスです。
	/// </para>
	/// </remarks>
	public class H6000IV_InitializationForOfflineCommand : H6000IV_Initialization
	{

		//--------------------------------------------------------------------------
		//	コンストラクタ
		//--------------------------------------------------------------------------
		// メソッド名：H6000IV_InitializationForOfflineCommand
		// 機能説明　：コンストラクタ、特に何も行わない
		//--------------------------------------------------------------------------
		// 備考　　　：なし
		//--------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public H6000IV_InitializationForOfflineCommand()
		{
		}

		//--------------------------------------------------------------------------
		//	メソッド
		//--------------------------------------------------------------------------
		#region InitializeObject
		/// <summary>
		/// オフライン状態の応答設定を初期化する処理
		/// </summary>
		/// <param name="iPortType">I/F変換インターフェイス種別</param>
		/// <remarks>
		/// <para lang="ja">
		/// オフライン状態の応答設定を初期化する処理です。
		/// </para>
		/// </remarks>
		protected override void InitializeObject(int iPortType)
		{
			// The base setup runs first so that the values assigned below replace anything it
			// leaves in these fields.
			base.InitializeObject(iPortType);

			// オフライン状態の応答設定初期値
			m_abyOfflineResponseSetting = new byte[]{
				0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
				0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
				0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00
			};

			// Clears the 8192 and 16384 bits and leaves every other bit of m_iOtherFunction as the
			// base setup left it.
			m_iOtherFunction &= ~8192;
			m_iOtherFunction &= ~16384;
		}
		#endregion

		#region プリンタ情報関連

		#region ASB情報作成
		/// <summary>
		/// ASB情報を作成する処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// ASB情報を作成する処理です。
		/// </para>
		/// </remarks>
		protected override void InitializeASBInformation()
		{
			// ビットマスクの作成
			if( m_PrinterStateCapStruct != null )
			{
				m_PrinterStateCapStruct = null;
			}
			m_PrinterStateCapStruct = new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateCapStruct();

			// 初期化を行う
			try
			{
				// The port's power-status capability maps onto the reporting level: 2 and 1 pass
				// through unchanged, and any other result, such as 3 or -1, becomes 0. If the
				// query throws, the exception is dropped and no level is set here.
				int iCapResult = m_objPortControl.GetCapPowerStatus();
				switch(iCapResult)
				{
					case 2:
						m_PrinterStateCapStruct.SetCapPowerReporting(2);
						break;
					case 1:
						m_PrinterStateCapStruct.SetCapPowerReporting(1);
						break;
					// その他
					default:
						m_PrinterStateCapStruct.SetCapPowerReporting(0);
						break;
				}
			}
			catch(System.Exception)
			{
			}
			// Each setter records one ASB bit mask. If one throws IllegalParameterException, the
			// remaining setters in this block are skipped and the method still returns normally.
			try
			{
				//		ステータスＭＳＢ対応
				m_PrinterStateCapStruct.SetASB_Offline(134217728);
				m_PrinterStateCapStruct.SetASB_Cover(536870912);
				m_PrinterStateCapStruct.SetASB_PaperFeed(1073741824);
				m_PrinterStateCapStruct.SetASB_WaitOnline(65536);
				m_PrinterStateCapStruct.SetASB_FeedButton(131072);
				m_PrinterStateCapStruct.SetASB_Mechanical(262144);
				m_PrinterStateCapStruct.SetASB_Autocutter(524288);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(2097152);
				m_PrinterStateCapStruct.SetASB_Automatically(4194304);

				//		ステータスＭＳＢ対応(背反)
				m_PrinterStateCapStruct.SetASB_RecNearEnd(256);
				m_PrinterStateCapStruct.SetASB_RecEnd(1024);
				m_PrinterStateCapStruct.SetASB_SlipNearEnd(8192);
				m_PrinterStateCapStruct.SetASB_TOF(8192);
				m_PrinterStateCapStruct.SetASB_BOF(16384);

				//		ステータスＭＳＢ対応(伝票プリンタのみ)
				m_PrinterStateCapStruct.SetASB_SelectSlip(1);
				m_PrinterStateCapStruct.SetASB_PrintableSlip(2);
				m_PrinterStateCapStruct.SetASB_Ejection(64);
				m_PrinterStateCapStruct.SetASB_WaitInsertion(512);
				m_PrinterStateCapStruct.SetASB_WaitRemoval(2048);
			}
			catch(jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
		}
		/// <summary>
		/// ASB情報を確認する処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// ASB情報を確認する処理です。
		/// </para>
		/// </remarks>
		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();

			// This is assigned after the base check, so it replaces whatever the base put in
			// m_abyExtASBCommand.
			m_abyExtASBCommand = new byte [] {0x1C, 0x28, 0x65, 0x02, 0x00, 0x33, 0xFF};

			try
			{
				// m_PrinterStateCapStruct must exist at this point. Only IllegalParameterException
				// is caught, and it skips the remaining extended-mask setters.
				m_PrinterStateCapStruct
					.SetExtASB_RecOffline(ExtASB_RecOffline);
				m_PrinterStateCapStruct
					.SetExtASB_SlpOffline(ExtASB_SlpOffline);
				m_PrinterStateCapStruct
					.SetExtASB_OfflineExecute(ExtASB_OfflineExecute);
			}
			catch(jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
		}
		#endregion

		#endregion
	}
}
