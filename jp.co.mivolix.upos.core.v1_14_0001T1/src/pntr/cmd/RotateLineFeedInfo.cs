// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/cmd/RotateLineFeedInfo.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary> A store class for the information that it rotates and it uses in order to return one line of character to the normal position.</summary>
	public class RotateLineFeedInfo
	{
		/// <summary> The Cursor position X</summary>
		private int m_iWidthCursor;
		///<summary> A line feed amount of dot</summary>
		private int m_iLineFeedDots;
		///<summary> The maximum character height which is input on one line</summary>
		private int m_iMaxCharHeightDots;
		///<summary> The below base line amount of dot which is input on one line</summary>
		private int m_iAddedBelowBaseLineDots;
		///<summary> The above base line amount of dot in one line as which the character of the maximum height was specified</summary>
		private int m_iAboveBaseLineDots = 21;
		///<summary> The maximum character height which a base line created in initial state or after  of the printer reset processing</summary>
		private int m_iInitialBaseLineDots = 21;
		
		/// <summary> It acquires the Cursor position X of dot unit.</summary>
		virtual public int GetWidthCursor()
		{
			// Values are plain dot counts with no range check; callers keep any bounds.
			return m_iWidthCursor;
		}
		/// <summary> It sets the Cursor position X of dot unit.</summary>
		virtual public void  SetWidthCursor(int iWidthCursor)
		{
			// Stored as given; a negative or oversized position is not rejected here.
			this.m_iWidthCursor = iWidthCursor;
		}
		/// <summary> It acquires the line feed amount of dot unit.</summary>
		virtual public int GetLineFeedDots()
		{
			return m_iLineFeedDots;
		}
		/// <summary> It sets the line feed amount of dot unit.</summary>
		virtual public void  SetLineFeedDots(int iLineFeedDots)
		{
			this.m_iLineFeedDots = iLineFeedDots;
		}
		/// <summary> It acquires the maximum character height which one line was specified.</summary>
		virtual public int GetMaxCharHeightDots()
		{
			return m_iMaxCharHeightDots;
		}
		/// <summary> It sets the maximum character height which one line was specified.</summary>
		virtual public void  SetMaxCharHeightDots(int iMaxCharHeightDots)
		{
			this.m_iMaxCharHeightDots = iMaxCharHeightDots;
		}
		/// <summary> It acquires the below base line amount of dot which one line was specified.</summary>
		virtual public int GetAddedBelowBaseLineDots()
		{
			return m_iAddedBelowBaseLineDots;
		}
		/// <summary> It sets the below base line amount of dot which one line was specified.</summary>
		virtual public void  SetAddedBelowBaseLineDots(int iAddedBelowBaseLineDots)
		{
			this.m_iAddedBelowBaseLineDots = iAddedBelowBaseLineDots;
		}
		/// <summary> It acquires the above base line amount of dot as which the character of one line of maximum height was specified.</summary>
		virtual public int GetAboveBaseLineDots()
		{
			return m_iAboveBaseLineDots;
		}
		/// <summary> It sets the above base line amount of dot as which the character of one line of maximum height was specified.</summary>
		virtual public void  SetAboveBaseLineDots(int iAboveBaseLineDots)
		{
			// Starts at 21, the same as the initial base line, so a fresh object describes a line
			// at its reset state.
			this.m_iAboveBaseLineDots = iAboveBaseLineDots;
		}
		/// <summary> It acquires the maximum character height which a base line created in initial state or after the printer's reset processing.</summary>
		virtual public int GetInitialBaseLineDots()
		{
			return m_iInitialBaseLineDots;
		}
		/// <summary> It sets the maximum character height which a base line created in initial state or after the printer's reset processing.</summary>
		virtual public void  SetInitialBaseLineDots(int iInitialBaseLineDots)
		{
			// Both this and the above base line value start at 21, and setting one does not change
			// the other.
			this.m_iInitialBaseLineDots = iInitialBaseLineDots;
		}
	}
}
