using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;//CommonStruct

namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	/// <summary>
	/// DataEventItemクラス
	/// </summary>
	/// <version> 1.0 </version>
	public class DataEventItemStruct : CommonStruct
	{
		/// <summary>
		/// イメージデータ
		/// </summary>
		private byte[] m_abyData;
		
		/// <summary>
		/// ファイル格納位置
		/// </summary>
		private int m_iFileIndex;
		
		/// <summary>
		/// 接続テスト用のファイルID
		/// </summary>
		private System.String m_strFileID = "";
		
		/// <summary>
		/// 画像のイメージタグ
		/// </summary>
		private System.String m_strImageTagData = "";
		
		// ************************************************************************
		// 
		// 概要   : コンストラクタ.
		// 引数   : なし
		// 戻り値 : なし
		// 
		// 説明   : 初期化処理
		// ------------------------------------------------------------------------
		public DataEventItemStruct()
		{
		}
		
		// ************************************************************************
		// 
		// 概要   : イメージデータを取得する.
		// 引数   : なし
		// 
		// 戻り値 : byte[] イメージデータ
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetImageData()
		{
			return m_abyData;
		}
		
		// ************************************************************************
		// 
		// 概要   : イメージデータを設定する.
		// 引数   : abyData - イメージデータ [NOTNULL]
		// 
		// 戻り値 : なし
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual void SetImageData(byte[] abyData)
		{
			// The array reference is stored without a copy.
			m_abyData = abyData;
		}
		
		// ************************************************************************
		// 
		// 概要   : ファイル格納位置を取得する
		// 引数   : なし
		// 
		// 戻り値 : int ファイル格納位置
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual int GetFileIndex()
		{
			return m_iFileIndex;
		}
		
		// ************************************************************************
		// 
		// 概要   : ファイル格納位置を設定する.
		// 引数   : iIndex - ファイル格納位置[RANGE:-1]
		// 
		// 戻り値 : なし
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual void SetFileIndex(int iIndex)
		{
			// The range note gives -1 as a value callers use; no check is made here.
			m_iFileIndex = iIndex;
		}
		
		// ************************************************************************
		// 
		// 概要   : 接続テスト用のファイルIDを取得する.
		// 		<通信プロトコルV2.0>
		// 引数   : なし
		// 
		// 戻り値 : System.String 接続テスト用のファイルID
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual System.String GetFileID()
		{
			return m_strFileID;
		}
		
		// ************************************************************************
		// 
		// 概要   : 接続テスト用のファイルIDを設定する.
		// 		<通信プロトコルV2.0>
		// 引数   : strFileID - 接続テスト用のファイルID
		// 
		// 戻り値 : なし
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual void SetFileID(System.String strFileID)
		{
			// A null argument replaces the empty-string default.
			m_strFileID = strFileID;
		}
		
		// ************************************************************************
		// 
		// 概要   : 画像のイメージタグを取得する.
		// 		<通信プロトコルV2.0>
		// 引数   : なし
		// 
		// 戻り値 : System.String 画像のイメージタグ
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual System.String GetImageTagData()
		{
			return m_strImageTagData;
		}
		
		// ************************************************************************
		// 
		// 概要   : 画像のイメージタグを設定する
		// 		<通信プロトコルV2.0>
		// 引数   : strTagData - 画像のイメージタグ
		// 
		// 戻り値 : なし
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual void SetImageTagData(System.String strTagData)
		{
			m_strImageTagData = strTagData;
		}
	}
}
