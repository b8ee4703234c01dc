// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/SidewayPrintImageStruct.cs).
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.pntr.image
{
	public class SidewayPrintImageStruct:jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>
		/// Defaults to 8 dots per line feed until a caller sets a value.
		/// </summary>
		private int m_iLineFeedDots = 8;
		
		/// <summary>印刷コマンド</summary>
		private byte[] m_abyPrintingCommand;
		
		/// <summary>横方向ドット数</summary>
		private int m_iDotWidth;
		
		/// <summary>縦方向ドット数</summary>
		private int m_iDotHeight;
        
		/// <summary>コマンドの種類</summary>
		private int m_iCommandType;
		
		/// <summary>
		/// 印刷コマンドの種類を取得する
		/// </summary>
		/// <returns>印刷コマンドの種類(1:ラスタ 2:縁1)</returns>
		public virtual int GetCommandType()
		{
			return m_iCommandType;
		}
		
		/// <summary>
		/// 印刷コマンドの種類を設定する
		/// </summary>
		/// <param name="iCommandType">印刷コマンドの種類（1:ラスタ 2:縁1）</param>
		public virtual void  SetCommandType(int iCommandType)
		{
			m_iCommandType = iCommandType;
		}
		
		/// <summary>
		/// 印刷コマンドを取得する
		/// </summary>
		/// <returns>印刷コマンド</returns>
		public virtual byte[] GetPrintingCommand()
		{
            // A null command is replaced by an empty array and kept, so callers can read Length
            // without a null check.
            if (m_abyPrintingCommand == null)
            {
                m_abyPrintingCommand = new byte[0];
            }
            return m_abyPrintingCommand;
		}
		
		/// <summary>
		/// 印刷コマンドを設定する
		/// </summary>
		/// <param name="abyPrintingCommand">印刷コマンド</param>
		public virtual void  SetPrintingCommand(byte[] abyPrintingCommand)
		{
			// Stores the array reference as given, including null; the getter turns null into an
			// empty array.
			m_abyPrintingCommand = abyPrintingCommand;
		}
		
		/// <summary>
		/// 横方向ドット数を取得する
		/// </summary>
		/// <returns>横方向ドット数</returns>
		public virtual int GetDotWidth()
		{
			return m_iDotWidth;
		}
		
		/// <summary>
		/// 横方向ドット数を設定する
		/// </summary>
		/// <param name="iDotWidth">横方向ドット数</param>
		public virtual void  SetDotWidth(int iDotWidth)
		{
			m_iDotWidth = iDotWidth;
		}
		
		/// <summary>
		/// 縦方向ドット数を取得する
		/// </summary>
		/// <returns>縦方向ドット数</returns>
		public virtual int GetDotHeight()
		{
			return m_iDotHeight;
		}
		
		/// <summary>
		/// 縦方向ドット数を設定する
		/// </summary>
		/// <param name="iDotHeight">縦方向ドット数</param>
		public virtual void  SetDotHeight(int iDotHeight)
		{
			m_iDotHeight = iDotHeight;
		}
		
		/// <summary>
		/// 改行ドット数を取得する
		/// </summary>
		/// <returns>改行ドット数</returns>
		public virtual int GetLineFeedDots()
		{
			return m_iLineFeedDots;
		}
		
		/// <summary>
		/// 改行ドット数を設定する
		/// </summary>
		/// <param name="iLineFeedDots">改行ドット数</param>
		public virtual void  SetLineFeedDots(int iLineFeedDots)
		{
			m_iLineFeedDots = iLineFeedDots;
		}
	}
}
