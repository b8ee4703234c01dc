using System;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.nv
{
	/// <summary>
	/// Stores image information stored in NV memory. 
	/// </summary>
	public class NVImageStruct : CommonStruct
	{
		private string m_strFileName = "";
		private int m_iFileSize;
		private long m_lTimeStamp;
		private int m_iImageWidth;
		private int m_iImageHeight;
		private int m_iPrintingDPI;
        /// <summary>
        /// Defaults to 1; every other numeric field defaults to 0.
        /// </summary>
        private int m_iUsedColor = 1;
		private int m_iReducingColorType;
		private int m_iAlignment;
		private int m_iCheckSum;
		private int m_iKeyCode;
		/// <summary>
		/// Constructor of this class. 
		/// </summary>
		public NVImageStruct()
		{		
		}
		/// <summary>
		/// Retrieve FileName. 
		/// </summary>
		/// <returns>File name string</returns>
		public virtual string GetFileName()
		{
			return m_strFileName;
		}
		/// <summary>
		/// Set FileName. 
		/// </summary>
		/// <param name="strFileName">File name string</param>
		public virtual void  SetFileName(string strFileName)
		{
			m_strFileName = strFileName;
		}
		/// <summary>
		/// Retrieve FileSize. 
		/// </summary>
		/// <returns>File size</returns>
		public virtual int GetFileSize()
		{
			return m_iFileSize;
		}
		/// <summary>
		/// Set FileSize. 
		/// </summary>
		/// <param name="iFileSize">File size</param>
		public virtual void  SetFileSize(int iFileSize)
		{
			m_iFileSize = iFileSize;
		}
		/// <summary>
		/// Retrieve the date and time of creation of the file (UTC). 
		/// </summary>
		/// <returns>Date and time of creation (UTC)</returns>
		public virtual long GetTimeStamp()
		{
			return m_lTimeStamp;
		}
		/// <summary>
		/// Set the date and time of creation of the file (UTC). 
		/// </summary>
		/// <param name="lTimeStamp">Date and time of creation (UTC)</param>
		public virtual void  SetTimeStamp(long lTimeStamp)
		{
			m_lTimeStamp = lTimeStamp;
		}
		/// <summary>
		/// Retrieve image width. 
		/// </summary>
		/// <returns>Image width</returns>
		public virtual int GetImageWidth()
		{
			return m_iImageWidth;
		}
		/// <summary>
		/// Set image width. 
		/// </summary>
		/// <param name="iImageWidth">Image width</param>
		public virtual void  SetImageWidth(int iImageWidth)
		{
			m_iImageWidth = iImageWidth;
		}
		/// <summary>
		/// Retrieve image height. 
		/// </summary>
		/// <returns>Image height</returns>
		public virtual int GetImageHeight()
		{
			return m_iImageHeight;
		}
		/// <summary>
		/// Set image height. 
		/// </summary>
		/// <param name="iImageHeight">Image height</param>
		public virtual void  SetImageHeight(int iImageHeight)
		{
			m_iImageHeight = iImageHeight;
		}
		/// <summary>
		/// Retrieves the processing mode (DPI) used for printing. 
		/// </summary>
		/// <returns>printing processing mode (DPI)</returns>
		public virtual int GetPrintingDPI()
		{
			return m_iPrintingDPI;
		}
		/// <summary>
		/// Set the processing mode (DPI) used for printing. 
		/// </summary>
		/// <param name="iPrintingDPI">printing processing mode (DPI)</param>
		public virtual void  SetPrintingDPI(int iPrintingDPI)
		{
			m_iPrintingDPI = iPrintingDPI;
		}
		/// <summary>
		/// Retrieve colior to use
		/// </summary>
		/// <returns>Used color</returns>
		public virtual int GetUsedColor()
		{
			return m_iUsedColor;
		}
		/// <summary>
		/// Set color to use 
		/// </summary>
		/// <param name="iUsedColor">Used color</param>
		public virtual void  SetUsedColor(int iUsedColor)
		{
			m_iUsedColor = iUsedColor;
		}
		/// <summary>
		/// Retrives activated reduced color setting.
		/// </summary>
		/// <returns>Reduction color type</returns>
		public virtual int GetReducingColorType()
		{
			return m_iReducingColorType;
		}
		/// <summary>
		/// Set activated reduced color setting. 
		/// </summary>
		/// <param name="iReducingColorType">Reduction color type</param>
		public virtual void  SetReducingColorType(int iReducingColorType)
		{
			m_iReducingColorType = iReducingColorType;
		}
		/// <summary>
		/// Retrives alignment for printing. 
		/// </summary>
		/// <returns>Alignment</returns>
		public virtual int GetAlignment()
		{
			return m_iAlignment;
		}
		/// <summary>
		/// Set alignment for printing. 
		/// </summary>
		/// <param name="iAlignment">Alignment</param>
		public virtual void  SetAlignment(int iAlignment)
		{
			m_iAlignment = iAlignment;
		}
		/// <summary>
		/// Retrieve file checksum (Serial number) (Currently ignored)
		/// </summary>
		/// <returns>Checksum (Serial number)</returns>
		public virtual int GetCheckSum()
		{
			return m_iCheckSum;
		}
		/// <summary>
		/// Set file checksum (Serial number) (Currently ignored)
		/// </summary>
		/// <param name="iCheckSum">Checksum (Serial number)</param>
		public virtual void  SetCheckSum(int iCheckSum)
		{
			m_iCheckSum = iCheckSum;
		}
		/// <summary>
		/// Retrieve Key code (Currently ignored)
		/// </summary><returns>Key code</returns>
		public virtual int GetKeyCode()
		{
			return m_iKeyCode;
		}
		/// <summary>
		/// Set Key code (Currently ignored)
		/// </summary>
		/// <param name="iKeyCode">Key code</param>
		public virtual void  SetKeyCode(int iKeyCode)
		{
			m_iKeyCode = iKeyCode;
		}
		/// <summary>
		/// Compare their own instance and specifyed instances by the argument. 
		/// </summary>
		/// <param name="objTarget">Instances of comparison</param>
		/// <param name="iLevel">Comparison level</param>
		/// <returns>Comparison results</returns>
		public virtual bool Equals(object objTarget, int iLevel)
		{
			string[] strIgnorePropNames = null;
			switch(iLevel)
			{
				case 1: 
					strIgnorePropNames = new string[]{"KeyCode", "FileSize", "TimeStamp"};
					break;					
				case 2: 
					strIgnorePropNames = new string[]{"KeyCode", "TimeStamp"};
					break;					
				case 3: 
					strIgnorePropNames = new string[]{"KeyCode"};
					break;					
				default:
					return false;
			}
			// The ignore list uses the property names without the Get/Set prefix, such as
			// "KeyCode". Renaming an accessor can silently change which properties are compared.
			return Equals(objTarget, strIgnorePropNames);
		}
	}
}
