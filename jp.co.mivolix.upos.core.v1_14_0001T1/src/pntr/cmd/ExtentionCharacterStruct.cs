/*
 * Holds one font record: code page, station, registration value, baseline, line feed, height,
 * width, number and print command. It also serves as an IComparer that orders such records by
 * width, widest first.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    public class ExtentionCharacterStruct:CharacterInformationStruct, System.Collections.IComparer
	{
		public ExtentionCharacterStruct()
		{
		}
		
		/// <summary>
		/// Sets every field except the print command, which stays 0. The default constructor leaves
		/// the code page at -1 and all other fields at 0.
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

        public virtual void  SetBaseLine(int iBaseLine)
		{
			m_iBaseLine = iBaseLine;
		}

        public virtual int GetBaseLine()
		{
			return m_iBaseLine;
		}

        public virtual void  SetCodePage(int iCodePage)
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

        public virtual void  SetNumber(int iNumber)
		{
			m_iNumber = iNumber;
		}

        public virtual int GetNumber()
		{
			return m_iNumber;
		}

        public virtual void  SetRegisterd(int iRegisterd)
		{
			m_iRegisterd = iRegisterd;
		}

        public virtual int GetRegisterd()
		{
			return m_iRegisterd;
		}

        public virtual void  SetStation(int iStation)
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

        public virtual void  SetLineFeed(int iLineFeed)
		{
			m_iLineFeed = iLineFeed;
		}

        public virtual int GetLineFeed()
		{
			return m_iLineFeed;
		}

        public void  SetPrintCommand(int iPrintCommand)
		{
			m_iPrintCommand = iPrintCommand;
		}
		
		public int GetPrintCommand()
		{
			return m_iPrintCommand;
		}

        /// <summary>
        /// Returns arg1's width minus arg0's, so larger widths sort first: for widths 12 and 24,
        /// the result is 12 and the 24-wide record goes ahead. A null arg0 returns 1, even when
        /// arg1 is also null, and a null arg1 returns -1, so nulls sort last. Any other object type
        /// fails the cast with InvalidCastException.
        /// </summary>
        public virtual int Compare(object arg0, object arg1)
		{
			if (arg0 == null)
			{
				return 1;
			}
			
			if (arg1 == null)
			{
				return - 1;
			}
			
			return ((ExtentionCharacterStruct) arg1).GetWidth() - ((ExtentionCharacterStruct) arg0).GetWidth();
		}



		
        private int m_iBaseLine;
		/// <summary>
		/// -1 marks a code page that has not been set.
		/// </summary>
		private int m_iCodePage = - 1;
		private int m_iHeight;
		private int m_iNumber;
		private int m_iRegisterd;
		private int m_iStation;
		private int m_iWidth;
		private int m_iLineFeed;
		private int m_iPrintCommand;
	}
}
