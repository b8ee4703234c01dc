using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary>
	/// スキャンする画像ボディーからスキャナへ通知するDataイベント
	/// </summary>
	public class ScanCompleteEvent : EventArgs
	{
		/// <summary>
		/// スキャンした画像データ
		/// </summary>
		private ScanImageDataStruct[] m_aobjImageData;
		
		/// <summary>
		/// スキャンしたオブジェクト
		/// </summary>
		private object m_objSource;
		
		/// <summary>
		/// スキャナ処理で実施した結果、ScanCompleteイベントでスキャナへ通知するデータを作成する
		/// </summary>
		/// <param name="source">スキャンしたオブジェクト</param>
		/// <param name="aobjData">スキャンした画像データ</param>
		public ScanCompleteEvent(object source, ScanImageDataStruct[] aobjData)
		{
			// The array reference is stored as given and not copied, so later changes by the
			// caller show through GetScanDataArray. A null source or null data is accepted
			// unchecked.
			this.m_aobjImageData = aobjData;
			this.m_objSource = source;
		}
		
		/// <summary>
		/// スキャンした画像データを返す。
		/// </summary>
		/// <returns>スキャンした画像データ</returns>
		public virtual ScanImageDataStruct[] GetScanDataArray()
		{
			return this.m_aobjImageData;
		}
		
		/// <summary>
		/// スキャンしたオブジェクトを返す。
		/// </summary>
		/// <returns>スキャンしたオブジェクト</returns>
		public virtual object GetSource()
		{
			return this.m_objSource;
		}
	}
}
