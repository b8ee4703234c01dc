namespace jp.co.mivolix.pos.comm.v3_0001
{
	
	/// <summary>
	/// Carries raw byte buffers for Ethernet and Wi-Fi exchanges. Both buffers start as null.
	/// </summary>
	public class NetIOStruct : CommonIOStruct
	{
		protected byte[] m_abyOutput = null;
		protected byte[] m_abyInput = null;
		
		/// <summary>Ethernet,Wifiの情報管理クラス</summary>
		public NetIOStruct() 
		{
		}
		
		/// <summary>出力するデータを取得する</summary>
		/// <returns>byte[] 出力するデータ</returns>
		public virtual byte[] GetOutputData()
		{
			return m_abyOutput;
		}
		
		/// <summary>出力するデータを格納する</summary>
		/// <param name="abyData"> byte[] 出力するデータ</param>
		/// <returns>void</returns>
		public virtual void  SetOutputData(byte[] abyData)
		{
			// The array reference is stored as given, so later changes made by the caller show
			// through.
			m_abyOutput = abyData;
		}
		
		/// <summary>入力されたデータを取得する</summary>
		/// <returns>byte[] 入力されたデータ</returns>
		public virtual byte[] GetInputData()
		{
			return m_abyInput;
		}
		
		/// <summary>入力データ領域</summary>
		/// <param name="abyData">byte[] 入力されたデータ</param>
		/// <returns>void</returns>
		public virtual void  SetInputData(byte[] abyData)
		{
			m_abyInput = abyData;
		}
	}
}
