/*
 * Holds integer settings for one character, filled either by the eight-argument constructor or by
 * paired getters and setters. It also serves as an IComparer that sorts these objects widest
 * first. Height and width override the base class accessors, so callers using the base type get
 * these fields.
 */
using System.Collections;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	
	public class ExtentionCharacterStruct : CharacterInformationStruct, IComparer{
		
		private int m_iBaseLine = 0;
		
		private int m_iHeight = 0;
		
		private int m_iNumber = 0;
		
		private int m_iRegisterd = 0;
		
		private int m_iStation = 0;
		
		private int m_iWidth = 0;
		
		private int m_iLineFeed = 0;
		
		private int m_iPrintCommand = 0;
		
		/// <summary>
		/// Starts at -1 rather than 0, and the parameterless constructor leaves it there until
		/// SetCodePage is called.
		/// </summary>
		private int m_iCodePage = - 1;
		
		public ExtentionCharacterStruct()
		{
		}
		
		/// <summary>
		/// The print command is not among the arguments, so it stays 0 until SetPrintCommand is
		/// called.
		/// </summary>
		public ExtentionCharacterStruct(int iCodePage, int iStation, int iRegisterd, int iBaseLine, int iLineFeed, int iHeight, int iWidth, int iNumber)
		{
			m_iBaseLine = iBaseLine;
			m_iCodePage = iCodePage;
			m_iHeight = iHeight;
			m_iNumber = iNumber;
			m_iRegisterd = iRegisterd;
			m_iStation = iStation;
			m_iWidth = iWidth;
			m_iLineFeed = iLineFeed;
		}
		
		public virtual void SetBaseLine(int iBaseLine)
		{
			m_iBaseLine = iBaseLine;
		}
		
		public virtual int GetBaseLine()
		{
			return m_iBaseLine;
		}
		
		public virtual void SetCodePage(int iCodePage)
		{
			m_iCodePage = iCodePage;
		}
		
		public virtual int GetCodePage()
		{
			return m_iCodePage;
		}
		
		public override void SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}
		
		public override int GetHeight()
		{
			return m_iHeight;
		}
		
		public virtual void SetNumber(int iNumber)
		{
			m_iNumber = iNumber;
		}
		
		public virtual int GetNumber()
		{
			return m_iNumber;
		}
		
		public virtual void SetRegisterd(int iRegisterd)
		{
			m_iRegisterd = iRegisterd;
		}
		
		public virtual int GetRegisterd()
		{
			return m_iRegisterd;
		}
		
		public virtual void SetStation(int iStation)
		{
			m_iStation = iStation;
		}
		
		public virtual int GetStation()
		{
			return m_iStation;
		}
		
		public override void SetWidth(int iWidth)
		{
			m_iWidth = iWidth;
		}
		
		public override int GetWidth()
		{
			return m_iWidth;
		}
		
		public virtual void SetLineFeed(int iLineFeed)
		{
			m_iLineFeed = iLineFeed;
		}
		
		public virtual int GetLineFeed()
		{
			return m_iLineFeed;
		}
		
		public void SetPrintCommand(int iPrintCommand)
		{
			m_iPrintCommand = iPrintCommand;
		}
		
		public int GetPrintCommand()
		{
			return m_iPrintCommand;
		}
		
		/// <summary>
		/// A null first argument returns 1 and a null second argument returns -1, so nulls sort
		/// last. Otherwise the result is arg1's width minus arg0's, which gives descending order:
		/// widths 10 and 4 give -6, so the width-10 object comes first. Any other non-null type
		/// throws InvalidCastException.
		/// </summary>
		public virtual int Compare(object arg0, object arg1)
		{
			if (arg0 == null)
				return 1;
			if (arg1 == null)
				return - 1;
			return ((ExtentionCharacterStruct) arg1).GetWidth() - ((ExtentionCharacterStruct) arg0).GetWidth();
		}
	}
}
