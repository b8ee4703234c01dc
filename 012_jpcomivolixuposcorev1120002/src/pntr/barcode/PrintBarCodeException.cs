// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/pntr/barcode/PntrBarCode.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	public class PrintBarCodeException : System.Exception
	{
		protected int m_iErrorCode;
		public PrintBarCodeException(int iErrorCode) : this(iErrorCode, "")
		{
		}
		public PrintBarCodeException(int iErrorCode, string strErrorMessage) : base(strErrorMessage)
		{
			m_iErrorCode = iErrorCode;
		}
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		public virtual string GetMessage()
		{
			return Message;
		}
	}
}
