using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	
	/// <summary> DataEventに渡すアイテムを保持するクラス。</summary>
	public class DataEventItemStruct:CommonStruct
	{
		/// <summary>
		/// Holds the caller's array itself; later changes to that array show through GetImageData.
		/// </summary>
		private byte[] m_abyData;
		/// <summary>
		/// Zero until SetFileIndex is called; stored file indexes start at 1.
		/// </summary>
		private int m_iFileIndex;
		/// <summary>
		/// File ID and tag default to "" rather than null, so readers get a string even when
		/// nothing was set.
		/// </summary>
		private System.String m_strFileID = "";
		private System.String m_strImageTagData = "";
		
		public DataEventItemStruct()
		{
		}
		
		/// <summary> イメージデータを取得します。
		/// 
		/// </summary>
		/// <returns> イメージデータ
		/// </returns>
		public virtual byte[] GetImageData()
		{
			return m_abyData;
		}
		
		/// <summary> イメージデータを設定します。
		/// 
		/// </summary>
		/// <param name="abyData">イメージデータ
		/// </param>
		public virtual void  SetImageData(byte[] abyData)
		{
			m_abyData = abyData;
		}
		
		/// <summary> ファイルインデックスを取得します。
		/// 
		/// </summary>
		/// <returns> ファイルインデックス
		/// </returns>
		public virtual int GetFileIndex()
		{
			return m_iFileIndex;
		}
		
		/// <summary> ファイルインデックスを設定します。</summary>
		/// <param name="iIndex">ファイルインデックス</param>
		public virtual void  SetFileIndex(int iIndex)
		{
			m_iFileIndex = iIndex;
		}
		
		/// <summary> ファイルIDを取得します。
		/// 
		/// </summary>
		/// <returns> ファイルID
		/// </returns>
		public virtual System.String GetFileID()
		{
			return m_strFileID;
		}
		
		/// <summary> ファイルIDを設定します。</summary>
		/// <param name="strFileID">ファイルID</param>
		public virtual void  SetFileID(System.String strFileID)
		{
			m_strFileID = strFileID;
		}
		
		/// <summary> タグデータを取得します。
		/// 
		/// </summary>
		/// <returns> タグデータ
		/// </returns>
		public virtual System.String GetImageTagData()
		{
			return m_strImageTagData;
		}
		
		/// <summary> タグデータを設定します。</summary>
		/// <param name="strTagData">タグデータ</param>
		public virtual void  SetImageTagData(System.String strTagData)
		{
			m_strImageTagData = strTagData;
		}
	}
}
