namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{

	/// <summary>
	/// Verifiability機能でのコマンド制御クラス
	/// </summary>
	public class Verifiability
	{
		/// <summary>
		/// Verifiabilityコマンド生成DLLのdll名記載
		/// </summary>
		static Verifiability()
		{
			// Runs once before first use so TMV.dll is ready for the DllImport calls below.
			opos.process.NativeInitializer.InitializeNativeModule("TMV.dll");
		}

		/// <summary>Verifiabilityコマンドデータ</summary>
		protected byte[] m_abyVerifiabilityCommand = new byte[] { 0x1B, 0x28, 0x73, 0x04, 0x00, 0x30, 0x41, 0x00, 0x00 };
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Verifiability()
		{
		}

		#region Verifiabilityパターン確認

		/// <summary>
		/// 適合性DLLの取込み( TMV.dll[受取り側パターンマッチングDLL] )
		/// </summary>
		/// <param name="iSeed">シードの値</param>
		/// <param name="iSize">配列バッファのサイズ</param>
		/// <param name="abyResponse">乱数バッファ（領域確保済み8バイト）</param>
		[System.Runtime.InteropServices.DllImport("TMV.dll", SetLastError = true)]
		private static extern void GetRandomData1(int iSeed, int iSize, byte[] abyResponse);

		/// <summary>
		/// 適合性DLLの取込み( TMV.dll[受取り側パターンマッチングDLL] )
		/// </summary>
		/// <param name="iSeed">シードの値</param>
		/// <param name="iSize">配列バッファのサイズ</param>
		/// <param name="abyResponse">乱数バッファ（領域確保済み8バイト）</param>
		[System.Runtime.InteropServices.DllImport("TMV.dll", SetLastError = true)]
		private static extern void GetRandomData2(int iSeed, int iSize, byte[] abyResponse);
		/// <summary>
		/// Verifiabilityパターン確認
		/// </summary>
		/// <param name="iEncodePattern">ランダムコードパターン</param>
		/// <param name="iSeed">シード</param>
		/// <param name="strResponse">レスポンス</param>
		public virtual bool CheckPattern(int iEncodePattern, int iSeed, string strResponse)
		{
			// The native functions fill exactly 8 bytes.
			byte[] abyResponse = new byte[8];
			switch (iEncodePattern)
			{
				case 1:
					GetRandomData1(iSeed, abyResponse.Length, abyResponse);
					break;
				case 2:
					GetRandomData2(iSeed, abyResponse.Length, abyResponse);
					break;
				default:
					// Any unknown pattern uses the first generator.
					GetRandomData1(iSeed, abyResponse.Length, abyResponse);
					break;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < 8; i++)
			{
				// Hex digits are not zero-padded, so 0x0A gives "a" and the string length varies;
				// the response must use the same form.
				sb.Append(System.Convert.ToString(abyResponse[i] & 0xFF, 16));
			}
			string strResponseAnalyze = sb.ToString().ToUpper();
			// Comparison is exact after upper-casing only the local value, so the response must be
			// upper case.
			return strResponse.Equals(strResponseAnalyze);
		}
		#endregion

		#region Verifiabilityコマンド生成

		/// <summary>
		/// Verifiabilityコマンド生成
		/// </summary>
		/// <param name="iType">コマンド種類</param>
		/// <param name="iParam1">パラメータ1</param>
		/// <param name="iParam2">パラメータ2</param>
		/// <example>
		///	[Visual Basicの例]<br></br>
		///	Dim strCommand As String<br></br>
		///	strCommand = printer.GetVerifiabilityCommand(0, &H34, &HB8)<br></br>
		///	[C#の例]<br></br>
		/// string strCommand;
		/// strCommand = printer.GetVerifiabilityCommand(0, 0x34, 0xB8);<br></br>
		/// [C++の例]<br></br>
		/// std::string strCommand;
		///	strCommand = printer->GetVerifiabilityCommand(0, 0x34, 0xB8);<br></br>
		///</example>
		public virtual byte[] GetVerifiabilityCommand(int iType, int iParam1, int iParam2)
		{
			// The shared command array is changed in place and returned, so each call overwrites
			// what earlier callers got.
			m_abyVerifiabilityCommand[5] = (byte)iType;
			// Only the low 8 bits of each parameter are kept.
			m_abyVerifiabilityCommand[7] = (byte)iParam1;
			m_abyVerifiabilityCommand[8] = (byte)iParam2;
			return m_abyVerifiabilityCommand;
		}
		#endregion
	}
}
