using System.Drawing;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary>
	/// Has the combined user reading setting information.
	/// </summary>
	/// <version>  1.0.0 </version>
	/// <since>  1.0.0 </since>
	public class ScanSettingStruct : CommonStruct
	{
		///<summary>
		/// Scan type
		///</summary>
		private int m_iType;

		///<summary>
		/// Scan side
		///</summary>
		private int m_iSide;

		///<summary>
		/// Image format						   
		///</summary>
		private int m_iFormat;

		///<summary>
		/// Scan color
		///</summary>
		private int m_iColor;

		///<summary>
		/// Threshold value binarization
		///</summary>
		private int m_iThreshold;

		///<summary>
		/// Annotation buffer
		///</summary>
		private byte[] m_abyComment;

		///<summary>
		/// Prescan
		///</summary>
		private bool m_bPreScan;

		///<summary>
		/// Storage medium save
		///</summary>
		private bool m_bStorage;

		///<summary>
		/// Sharpness
		///</summary>
		private bool m_bSharpness;

		/// <summary>
		///  Scan ID
		/// </summary>
		private int m_iID= 1;
	
		///<summary>
		/// X-direction resolution
		///</summary>
		private int m_iXResolution = 200;

		///<summary>
		/// Y-direction resolution
		///</summary>
		private int m_iYResolution = 200;

		///<summary>
		/// reading range
		///</summary>
		private Rectangle m_objReadArea = Rectangle.Empty;

		///<summary>
		/// Filter range
		///</summary>
		private Rectangle [] m_aobjFilterAreas;

		/// <summary>
		/// Set the default scan settings.
		/// </summary>
		private void InitBlock()
		{
			m_iType    = 1;		// document
			m_iSide    = 1;		// one side
			m_iFormat  = 2;		// BMP
			m_iColor   = 1;		// color
		}
	
		//  #######################################################################
		public ScanSettingStruct() 
		{
			InitBlock();
		}

		/// <summary>
		/// Get the scan type.
		/// </summary>
		/// <returns> Scan type</returns>
		/// <since>  1.0.0 </since>
		public virtual int GetType()
		{
			return m_iType;
		}

		/// <summary>
		/// Set the scan type.
		/// </summary>
		/// <param name="iType"> Scan type</param>
		/// <since>  1.0.0 </since>
		public virtual void SetType(int iType)
		{
			m_iType = iType;
		}


		/// <summary>
		/// Get the scan side.
		/// </summary>
		/// <returns> Scan side</returns>
		/// <since>  1.0.0 </since>
		public virtual int GetSide()
		{
			return m_iSide;
		}

		/// <summary>
		/// Set the scan side.
		/// </summary>
		/// <param name="iSide"> Scan side</param>
		/// <since>  1.0.0 </since>
		public virtual void SetSide(int iSide)
		{
			m_iSide = iSide;
		}


		/// <summary>
		/// Get the image format.
		/// </summary>
		/// <returns> Image format</returns>
		/// <since>  1.0.0 </since>
		public virtual int GetFormat()
		{
			return m_iFormat;
		}


		/// <summary>
		/// Set the image format.
		/// </summary>
		/// <param name="iFormat"> Image format</param>
		/// <since>  1.0.0 </since>
		public virtual void SetFormat(int iFormat)
		{
			m_iFormat = iFormat;
		}


		/// <summary>
		/// Get the scan color.
		/// </summary>
		/// <returns> Scan color</returns>
		/// <since>  1.0.0 </since>
		public virtual int GetColor()
		{
			return m_iColor;
		}


		/// <summary>
		/// Set the scan color.
		/// </summary>
		/// <param name="iColro"> Scan color</param>
		/// <since>  1.0.0 </since>
		public virtual void SetColor(int iColro)
		{
			m_iColor = iColro;
		}

		/// <summary>
		/// Get the scan ID.
		/// </summary>
		/// <returns> Scan ID</returns>
		/// <since>  1.0.0 </since>
		public virtual int GetID()
		{
			return m_iID;
		}

		/// <summary>
		/// Set the scan ID.
		/// </summary>
		/// <param name="iID"> ScanID</param>
		/// <since>  1.0.0 </since>
		public virtual void SetID(int iID)
		{
			m_iID = iID;
		}


		/// <summary>
		/// Get the threshold for the binarization.
		/// </summary>
		/// <returns> Threshold for the binarization</returns>
		/// <since>  1.0.0 </since>
		public virtual int GetThreshold()
		{
			return m_iThreshold;
		}

		/// <summary>
		/// Set the threshold for the binarization.
		/// </summary>
		/// <param name="iThreshold"> Threshold for the binarization</param>
		/// <since>  1.0.0 </since>
		public virtual void SetThreshold(int iThreshold)
		{
			m_iThreshold = iThreshold;
		}


		/// <summary>
		/// Get the annotation buffer.
		/// </summary>
		/// <returns> Annotation buffer</returns>
		/// <since>  1.0.0 </since>
		public virtual byte[] GetComment()
		{
			return m_abyComment;
		}

		/// <summary>
		/// Set the annotation buffer.
		/// </summary>
		/// <param name="abyComment"> Annotation buffer</param>
		/// <since>  1.0.7 </since>
		public virtual void SetComment(byte[] abyComment)
		{
			m_abyComment = abyComment;
		}



		/// <summary>
		/// Get whether to perform prescanning.
		/// </summary>
		/// <returns> I prescanned</returns>
		/// <since>  1.0.0 </since>
		public virtual bool GetPreScan()
		{
			return m_bPreScan;
		}

		/// <summary>
		/// Set whether to perform prescanning.
		/// </summary>
		/// <param name="bPreScan"> I prescanned</param>
		/// <since>  1.0.7 </since>
		public virtual void SetPreScan(bool bPreScan)
		{
			m_bPreScan = bPreScan;
		}

		/// <summary>
		/// Get whether to save in the storage medium.
		/// </summary>
		/// <returns> Records whether to save the storage medium</returns>
		/// <since>  1.0.0 </since>
		public virtual bool GetStorage()
		{
			return m_bStorage;
		}

		/// <summary>
		/// Set whether to save in the storage medium.
		/// </summary>
		/// <param name="bStorage"> Records whether to save the storage medium</param>
		/// <since>  1.0.7 </since>

		public virtual void SetStorage(bool bStorage)
		{
			m_bStorage = bStorage;
		}

		/// <summary>
		/// Get whether to perform sharpness
		/// </summary>
		/// <returns> Sharpness</returns>
		/// <since>  1.0.0 </since>
		public virtual bool GetSharpness()
		{
			return m_bSharpness;
		}

		/// <summary>
		/// Set whether to perform sharpness
		/// </summary>
		/// <param name="bSharpness"> Sharpness</param>
		/// <since>  1.0.7 </since>
		public virtual void SetSharpness(bool bSharpness)
		{
			m_bSharpness = bSharpness;
		}

		/// <summary>
		/// Get the X-direction resolution
		/// </summary>
		/// <return>X-direction resolution</return>
		/// <since>  1.0.0 </since>
		public virtual int GetXResolution()
		{
			return m_iXResolution;
		}

		/// <summary>
		/// Set the X-direction resolution
		/// </summary>
		/// <param name="iXResolution">X-direction resolution</param>
		/// <since>  1.0.0 </since>
		public virtual void SetXResolution(int iXResolution)
		{
				m_iXResolution = iXResolution;
		}


		/// <summary>
		/// Get the Y-direction resolution
		/// </summary>
		/// <return>Y-direction resolution</return>
		/// <since>  1.0.0 </since>
		public virtual int GetYResolution()
		{
			return m_iYResolution;
		}

		/// <summary>
		/// Set the Y-direction resolution
		/// </summary>
		/// <param name="iYResolution">Y-direction resolution</param>
		/// <since>  1.0.0 </since>
		public virtual void SetYResolution(int iYResolution)
		{
				m_iYResolution = iYResolution;
		}

		/// <summary>
		/// Get the reading range
		/// </summary>
		/// <return>Reading range</return>
		/// <since>  1.0.0 </since>
		public virtual Rectangle GetReadArea()
		{
			return m_objReadArea;
		}

		/// <summary>
		/// Set the reading range
		/// </summary>
		/// <param name="objReadArea">Reading range</param>
		/// <since>  1.0.0 </since>
		public virtual void SetReadArea( Rectangle objReadArea)
		{
			m_objReadArea = objReadArea;
		}

		/// <summary>
		/// Get the filter range
		/// </summary>
		/// <return>Filter range</return>
		/// <since>  1.0.0 </since>
		public virtual Rectangle [] GetFilterAreas()
		{
			return m_aobjFilterAreas;
		}

		/// <summary>
		/// Set the filter range
		/// </summary>
		/// <param name="aobjFilterAreas">Filter range</param>
		/// <since>  1.0.0 </since>
		public virtual void SetFilterAreas( Rectangle [] aobjFilterAreas)
		{
			m_aobjFilterAreas = aobjFilterAreas;
		}

	}
}
