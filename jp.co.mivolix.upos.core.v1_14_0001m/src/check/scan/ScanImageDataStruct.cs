using System;
using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	
	/// <summary>
	/// Result of one scan. The data and comment arrays are stored by reference and not copied.
	/// </summary>
	public class ScanImageDataStruct:CommonStruct
	{
		
		//
		// Type
		//
		private int m_iType;
		//
		// Surface
		//
		private int m_iSide;
		//
		// Data 
		//
		private byte[] m_abyData;
		//
		// Width
		//
		private int m_iWidth;
		//
		// Height
		//
		private int m_iHeight;
		//
		// Format
		//
		private int m_iFormat;
		//
		// Color
		//
		private int m_iColor;
		//
		// Horizontal resolution
		//
		private int m_iXResolution;
		//
		// Vertical resolution
		//
		private int m_iYResolution;
		//
		// COMMENT information 
		//
		private byte[] m_abyComment;
		
		//
		// Constructor
		//
		public ScanImageDataStruct():base()
		{
		}
		
		//
		// Acquire the value of kind
		//
		public virtual int GetType()
		{
			return m_iType;
		}
		
		//
		// Define the value of kind
		//
		public virtual void  SetType(int iType)
		{
			this.m_iType = iType;
		}
		
		//
		// Acquire the value of surface
		//
		public virtual int GetSide()
		{
			return m_iSide;
		}
		
		//
		// Define the value of surface
		//
		public virtual void  SetSide(int iSide)
		{
			this.m_iSide = iSide;
		}
		
		//
		// Acquire the value of data
		//
		public virtual byte[] GetData()
		{
			return m_abyData;
		}
		
		//
		// Define the value of data
		//
		public virtual void  SetData(byte[] abyData)
		{
			this.m_abyData = abyData;
		}
		
		//
		// Acquire the value of width
		//
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		
		//
		// Define the value of width
		//
		public virtual void  SetWidth(int iWidth)
		{
			this.m_iWidth = iWidth;
		}
		
		//
		// Acquire the value of height
		//
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		//
		// Define the value of height
		//
		public virtual void  SetHeight(int iHeight)
		{
			this.m_iHeight = iHeight;
		}

		//
		// Acquire the value of form mat
		//
		public virtual int GetFormat()
		{
			return m_iFormat;
		}
		
		//
		// Define the value of format
		//
		public virtual void  SetFormat(int iFormat)
		{
			this.m_iFormat = iFormat;
		}
		
		//
		// Acquire the value of color
		//
		public virtual int GetColor()
		{
			return m_iColor;
		}
		
		//
		// Define the value of color
		//
		public virtual void  SetColor(int iColor)
		{
			this.m_iColor = iColor;
		}
		
		//
		// Acquire the value of horizontal resolution
		//
		public virtual int GetXResolution()
		{
			return m_iXResolution;
		}
		
		//
		// Define the value of horizontal resolution
		//
		public virtual void  SetXResolution(int iXResolution)
		{
			this.m_iXResolution = iXResolution;
		}
		
		//
		// Acquire the value of vertical resolution
		//
		public virtual int GetYResolution()
		{
			return m_iYResolution;
		}
		
		//
		// Define the value of vertical resolution
		//
		public virtual void  SetYResolution(int iYResolution)
		{
			this.m_iYResolution = iYResolution;
		}
		
		//
		// Acquire the value of comment command
		//
		public virtual byte[] GetComment()
		{
			return m_abyComment;
		}
		
		//
		// Define the value of comment command 
		//
		public virtual void  SetComment(byte[] abyCommand)
		{
			this.m_abyComment = abyCommand;
		}


	}
}
