using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// Structure of data event.
	/// </summary>
	public class DataEventItemStruct : CommonStruct
	{
		/// <summary>
		/// Get the image data.
		/// </summary>
		/// <returns>Image data.</returns>
		public virtual byte[] GetImageData()
		{
			// Returns the stored array itself, not a copy. It is null until SetImageData is
			// called.
			return m_abyData;
		}

		/// <summary>
		/// Set the image data.
		/// </summary>
		/// <param name="abyData">Image data.</param>
		public virtual void SetImageData(byte[] abyData)
		{
			// Stores the caller's array without copying, so later changes to it show in the item.
			m_abyData = abyData;
		}

		/// <summary>
		/// Get the index of destination file.
		/// </summary>
		/// <returns>File index.</returns>
		public virtual int GetFileIndex()
		{
			return m_iFileIndex;
		}

		/// <summary>
		/// Set the index to transfer the file.
		/// </summary>
		/// <param name="iIndex">File index.</param>
		public virtual void SetFileIndex(int iIndex)
		{
			m_iFileIndex = iIndex;
		}

		/// <summary>
		/// Get the file ID.
		/// </summary>
		/// <returns>File ID</returns>
		public virtual string GetFileID()
		{
			return m_strFileID;
		}

		/// <summary>
		/// Set the file ID.
		/// </summary>
		/// <param name="strFileID">File ID</param>
		public virtual void SetFileID(string strFileID)
		{
			m_strFileID = strFileID;
		}

		/// <summary>
		/// Get the tag data.
		/// </summary>
		/// <returns>Tag data.</returns>
		public virtual string GetImageTagData()
		{
			return m_strImageTagData;
		}

		/// <summary>
		/// Set the tag data.
		/// </summary>
		/// <param name="strTagData">Tag data.</param>
		public virtual void SetImageTagData(string strTagData)
		{
			m_strImageTagData = strTagData;
		}

		/// <summary>
		/// Image data.
		/// </summary>
		private byte[] m_abyData;


		/// <summary>
		/// File index.
		/// </summary>
		private int m_iFileIndex = 0;


		/// <summary>
		/// File ID.
		/// </summary>
		private string m_strFileID = "";


		/// <summary>
		/// Tag data.
		/// </summary>
		private string m_strImageTagData = "";
	}
}
