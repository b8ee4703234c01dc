namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// Wintmusb.lib wrapper.
	/// Windows API define for WinTMUsb
	/// </summary>
	public class WinTMUsbConst : System.Object, IWinTMUsbConst
	{
		//----------------------------------------
		// Define for Device Registry GUID.
		//----------------------------------------
		public const string GUID_TMUSB = "{5dd901c0-bcf4-11d1-9738-008029e6a5b3}";

		//-------------------------------------------------------------------------
		// IOCTL Code defined by TMUSB
		//-------------------------------------------------------------------------
		// Version string of the lower driver(TMUSB.sys)
		// Output Buffer length:16 byte
		public const int TMUSB_GET_TMUSB_VERSION		= 0x00222000;

		// Get Pipe Read/Write TimeOut.
		// Output Buffer length:4 byte
		public const int TMUSB_GET_PIPE_TIMEOUT			= 0x0022200C;

		// Set Pipe Read/Write TimeOut.
		// Input Buffer length:4 byte
		public const int TMUSB_SET_PIPE_TIMEOUT			= 0x00222010;

		//    BIT15 : 0
		//    BIT14 : Offline(ターゲットにより使用方法が異なる為定義しない)
		//    BIT13 : Error
		//    BIT12 : Paper Empty
		//    BIT11-BIT8 : 0
		//    BIT7 : Always 1
		//    BIT6 : 0
		//    BIT5 : KCL
		//    BIT4 : 0
		//    BIT3 : 0
		//    BIT2 : 0
		//    BIT1 : 0
		//    BIT0 : 0
		// Output Buffer Length : 1 byte
		public const int TMUSB_SR_GET_DEVICE_STATUS		= 0x0022204C;
		/// <summary>
		/// Unlike the other codes here, no buffer length is listed for this one.
		/// </summary>
		public const int TMUSB_VR_GET_UB_CONFIGURATION	= 0x002220C0;

		// Get the TMUSB Unique Status.
		// I/O Management.
		//   BIT0 : Current I/O("0":Don't Control,"1":Control)
		// Power Management.
		//   BIT8 : 電力供給防止("0":Relative,"1":not Relative)　※拒否理由の設定が必要
		//   BIT9 : 電力強制供給("0":Relative,"1":not Relative)　※拒否理由の設定が必要
		// Output Buffer Length:2 byte
		public const int TMUSB_VR_GET_UB_STATUS			= 0x002220C4;

		// Set the TMUSB Unique Status.
		// I/O Management.
		//   BIT0 : Current I/O.("0":Don't Control,"1":Control)
		// Power Management.
		//   BIT8 : 電力供給防止("0":Relative,"1":not Relative)
		//   BIT9 : 電力強制供給("0":Relative,"1":not Relative)
		// Input Buffer Length:2 byte
		public const int TMUSB_VR_SET_UB_STATUS			= 0x002220C8;

		// 読み出し/読み込んだバイト数を取得する。
		// セットアップパケットによる要求なので、次に実行されたReadOperation/
		// WriteOperationの結果が得られる。
		// Output Buffer Length:4 byte
		public const int TMUSB_VR_GET_TRANSFERED_COUNT	= 0x00222100;

		// タイムアウト・エラー後のリカバリとして使用するリセット要求
		public const int TMUSB_VR_SOFT_RESET			= 0x002221FC;
		//----------------------------------------		
	}
}
