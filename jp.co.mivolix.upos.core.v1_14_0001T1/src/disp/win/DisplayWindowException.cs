// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/disp/win/DisplayWindowException.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	/// <summary>
	/// Carries a numeric error code and an optional inner exception kept separately from
	/// Exception.InnerException.
	/// </summary>
	public class DisplayWindowException:System.Exception
	{
		private int m_iErrorCode;
		private System.Exception m_objThrowable;
		
		/// <summary>
		/// The message defaults to an empty string instead of null.
		/// </summary>
		public DisplayWindowException(int iError):this(iError, null, "")
		{
		}
		
		public DisplayWindowException(int iError, System.Exception objThrowable):this(iError, objThrowable, "")
		{
		}

		public DisplayWindowException(int iError, System.String strMessage):this(iError, null, strMessage)
		{
		}
		
		public DisplayWindowException(int iError, System.Exception objThrowable, System.String strMessage):base(strMessage)
		{
			m_iErrorCode = iError;
			m_objThrowable = objThrowable;
		}
		
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		public virtual System.String GetMessage()
		{
			return this.Message;
		}
		
		public virtual System.Exception GetThrowable()
		{
			return m_objThrowable;
		}
	}
}
