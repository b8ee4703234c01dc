namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	//
	//	プリンタレスポンスクラスです。
	//
	public class PrinterResponseEvent
	{
		//
		//	プリンタレスポンスイベントタイプを返します。
		//
		//	[戻り値]
		//	プリンタレスポンスイベントタイプ
		//
		public virtual int GetResponseType()
		{
			return m_iResponseType;
		}
		
		//
		//	レスポンスのデータタイプを返します。
		//
		//	[戻り値]
		//	レスポンスのデータタイプ
		//
		public virtual int GetResponseObjectType()
		{
			return m_iResponseObjectType;
		}
		
		//
		//	レスポンスの整数値を返します。
		//
		//	[戻り値]
		//	レスポンスの整数値
		//	PTR_INPUT_RES_POWER：ExePowerChange コマンド応答結果
		//	PTR_INPUT_RES_BATTERY：ExeBuzzer_A コマンド応答結果
		//	それ以外				：0
		//
		public virtual int GetResponseInt()
		{
			return m_iResponse;
		}
		
		//
		//	レスポンスのバイストリームを返します。
		//
		//	[戻り値]
		//	レスポンスのバイストリーム 
		//	PTR_INPUT_RES_ASB		：ASBバイストリーム
		//	PTR_INPUT_RES_EXTASB	：EXTASBバイストリーム
		//	PTR_INPUT_RES_INKASB	：INKASBバイストリーム
		//	PTR_INPUT_TYPE_BYTE		：文字コードなど1byteデータ
		//
		public virtual byte GetResponseByte()
		{
			return m_byResponse;
		}
		
		//
		//	レスポンスの配列を返します。
		//
		//	[戻り値]
		//	レスポンスのバイト配列列
		//	PTR_INPUT_RES_GS			：レスポンスバイト配列
		//	PTR_INPUT_RES_3DH_HEAD		：3D1-5組バイト配列
		//	PTR_INPUT_RES_37H_HEAD		：37h-61h組バイト配列
		//	PTR_INPUT_RES_5FH_HEAD		：5Fh-62h組バイト配列
		//	PTR_INPUT_RES_CHECK_DATA	：50mmチーク情報
		//	PTR_INPUT_RES_5BH_HEAD		：5B 71h組バイト配列
		//	PTR_INPUT_RES_MICR			：ICR情報(まとめデータ)
		//	PTR_INPUT_RES_7BH_HEAD		：76h-7Ah組バイト配列
		//	それ以外						：null;
		//
		public virtual byte[] GetResponseByteArray()
		{
			return m_abyResponse;
		}
		
		//
		//	レスポンスの文字列を返します。
		//
		//	[戻り値]
		//	レスポンスの文字列
		//	PTR_INPUT_RES_GS_PARENTHESIS	：GS (解析後文字列
		//	PTR_INPUT_RES_CHECK_INFO	： チーク読み取り情報
		//	PTR_INPUT_RES_ELSE			： その他受信情報(Staus関連以外すべて)
		//	それ以外						：null
		//
		public virtual string GetResponseString()
		{
			return m_strResponse;
		}
		
		//
		//	レセット回数を返します。
		//
		//	<返値>
		//	<レセット回数
		//
		public virtual int GetResetCounter()
		{
			return m_iResetCounter;
		}
		
		//
		//	レスポンス入力エラーを返します。
		//
		//	<返値>
		//	<レスポンス入力エラー
		//
		public virtual int GetInputError()
		{
			return m_iInputError;
		}
		
		//
		//	レスポンスの整数値レスポンスタイプ用コンストラクタです。
		//
		//	[引数]
		//	int iResponseType：	レスポンスタイプ
		//	int iResponse：		レスポンス
		//		PTR_INPUT_RES_POWER：パワーステータスチェック応答(GS r A)
		//		PTR_INPUT_RES_BATTERY：バッテリーチェック応答(GS a D)
		//
		public PrinterResponseEvent(int iResponseType, int iResponse)
		{
			// The object type tells the reader which getter holds the data; only that field is
			// set.
			m_iResponseObjectType = PrinterIOConst.PTR_INPUT_TYPE_INT;
			
			m_iResponseType = iResponseType;
			m_iResponse = iResponse;
		}
		
		public PrinterResponseEvent(int iResponseType, int iResponse, int iResetCounter)
		{
			m_iResponseObjectType = PrinterIOConst.PTR_INPUT_TYPE_INT;
			
			m_iResponseType = iResponseType;
			m_iResponse = iResponse;
			m_iResetCounter = iResetCounter;
		}
		
		//
		//	レスポンスのバイトレスポンスタイプ用コンストラクタです。
		//
		//	[引数]
		//	int iResponseType：	レスポンスタイプ
		//	byte byResponse：	レスポンス
		//
		public PrinterResponseEvent(int iResponseType, byte byResponse)
		{
			m_iResponseObjectType = PrinterIOConst.PTR_INPUT_TYPE_BYTE;
			
			m_iResponseType = iResponseType;
			m_byResponse = byResponse;
		}
		
		/// <summary>
		/// Defaults to an empty array, but a null given to the constructor is stored as null.
		/// </summary>
		private byte[] m_abyResponse = new byte[0];
		//
		//	レスポンスのバイト配列レスポンスタイプ用コンストラクタです。
		//
		//	[引数]
		//	int iResponseType：	レスポンスタイプ
		//	byte[] abyResponse：レスポンス
		//
		public PrinterResponseEvent(int iResponseType, byte[] abyResponse)
		{
			m_iResponseObjectType = PrinterIOConst.PTR_INPUT_TYPE_BYTEARRAY;
			
			m_iResponseType = iResponseType;
			m_abyResponse = abyResponse;
		}
		
		/// <summary>
		/// Defaults to an empty string unless a constructor sets it.
		/// </summary>
		private string m_strResponse = "";
		//
		//	レスポンスの文字列レスポンスタイプ用コンストラクタです。
		//
		//	[引数]
		//	int iResponseType：	レスポンスタイプ
		//	String strResponse：レスポンス
		//
		public PrinterResponseEvent(int iResponseType, System.String strResponse)
		{
			m_iResponseObjectType = PrinterIOConst.PTR_INPUT_TYPE_STRING;
			
			m_iResponseType = iResponseType;
			m_strResponse = strResponse;
		}
		
		//
		//	レスポンスのバイト配列レスポンスタイプ用コンストラクタです。
		//
		//	[引数]
		//	int iResponseType：	レスポンスタイプ
		//	byte[] abyResponse：レスポンス
		//		PTR_INPUT_RES_GS：	GS conmmand(GS ( A)
		//
		public PrinterResponseEvent(int iResponseType, byte[] abyResponse, int iInputError)
		{
			m_iResponseObjectType = PrinterIOConst.PTR_INPUT_TYPE_BYTEARRAY;
			
			m_iResponseType = iResponseType;
			m_abyResponse = abyResponse;
			m_iInputError = iInputError;
		}
		
		private int m_iResponseType;
		private int m_iResponseObjectType;
		private int m_iResponse;
		private byte m_byResponse;
		private int m_iResetCounter = 0;
		private int m_iInputError;
	}
}
