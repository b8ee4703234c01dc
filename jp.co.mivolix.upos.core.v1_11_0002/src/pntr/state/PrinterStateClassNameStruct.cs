namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>The class of Structure for the class names of the operation to set and print
	/// the state in this class library.</summary>
	public class PrinterStateClassNameStruct:jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>Class name of PrintingState</summary>
		private string m_strMainClassName		= "";
		
		/// <summary>Class assembly name of PrintingState</summary>
		private string m_strMainClassAssemName	= "";
		
		/// <summary>Class name of JournalPrintingState</summary>
		private string m_strJournalClassName	= "";
		
		/// <summary>Class assembly name of JournalPrintingState</summary>
		private string m_strJournalClassAssemName	= "";
		
		/// <summary>Class name of ReceiptPrintingState</summary>
		private string m_strReceiptClassName		= "";
		
		/// <summary>Class assembly name of ReceiptPrintingState</summary>
		private string m_strReceiptClassAssemName	= "";
		
		/// <summary>Class name of SlipPrintingState</summary>
		private string m_strSlipClassName			= "";
		
		/// <summary>Class assembly name of SlipPrintingState</summary>
		private string m_strSlipClassAssemName		= "";
		
		/// <summary>Class name of ValidationPrintingState</summary>
		private string m_strValidationClassName		= "";
		
		/// <summary>Class assembly name of ValidationPrintingState</summary>
		private string m_strValidationClassAssemName	= "";
		
		/// <summary>Class name of SlipReversePrintingState</summary>
		private string m_strSlipReverseClassName		= "";
		
		/// <summary>Class assembly name of SlipReversePrintingState</summary>
		private string m_strSlipReverseClassAssemName	= "";
		
		/// <summary>Class name of InkPrintingState</summary>
		private string m_strInkClassName			= "";
		
		/// <summary>Class assembly name of InkPrintingState</summary>
		private string m_strInkClassAssemName		= "";
		
		// Constructor
		
		/// <summary>This is default constructor class.</summary>
		public PrinterStateClassNameStruct()
		{															// PrinterStateClassNameStruct()
		}															// PrinterStateClassNameStruct()
		
		/// <summary>Get the class name of PrintingState.</summary>
		/// <returns>Class name of PrintingState</returns>
		public virtual string GetMainClassName()
		{															// GetMainClassName
			return m_strMainClassName;
		}															// GetMainClassName
		
		/// <summary>This is method for set the class name of PrintingState into
		/// the member variable.</summary>
		/// <param name="strClassName">Class name of PrintingState</param>
		public virtual void SetMainClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strMainClassName="";
				return;
			}
			m_strMainClassName=strClassName;
		}															// SetMainClassName
			
		/// <summary>Get the class assembly name of PrintingState.</summary>
		/// <returns>Class assembly name of PrintingState</returns>
		public virtual string GetMainClassAssemName()
		{															// GetMainClassAssemName
			return m_strMainClassAssemName;
		}															// GetMainClassAssemName
		
		/// <summary>This is method for set the class assembly name of PrintngState into
		/// the member variable.</summary>
		/// <param name="strClassAssemName">Class assembly name of PrintingState</param>
		public virtual void SetMainClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strMainClassAssemName="";
				return;
			}
			
			m_strMainClassAssemName=strClassAssemName;
		}															// SetMainClassAssemName
		
		/// <summary>Get the class name of JournalPrintingState.</summary>
		/// <returns>Class name of JournalPrintingState</returns>
		public virtual string GetJournalClassName()
		{															// GetJournalClassName
			return m_strJournalClassName;
		}															// GetJournalClassName

		/// <summary>This is method for setting the class name of JournalPrintingState into
		/// the member variable.</summary>
		/// <param name="strClassName">Class name of JournalPrintingState</param>
		public virtual void SetJournalClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strJournalClassName="";
				return;
			}
			
			m_strJournalClassName=strClassName;
		}															// SetJournalClassName
		
		/// <summary>Get the class assembly name of JournalPrintingState.</summary>
		/// <returns>Class assembly name of JournalPrintingState</returns>
		public virtual string GetJournalClassAssemName()
		{															// GetJournalClassAssemName
			return m_strJournalClassAssemName;
		}															// GetJournalClassAssemName

		/// <summary>This is method for set the class assembly name of JournalPrintingState
		/// into the member variable.</summary>
		/// <param name="strClassAssemName">Class name of JournalPrintingState</param>
		public virtual void SetJournalClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strJournalClassAssemName="";
				return;
			}
			
			m_strJournalClassAssemName=strClassAssemName;
		}															// SetJournalClassAssemName
		
		/// <summary>Get the class name of ReceiptPrintingState.</summary>
		/// <returns>Class name of ReceiptPrintingState</returns>
		public virtual string GetReceiptClassName()
		{															// GetReceiptClassName
			return m_strReceiptClassName;
		}															// GetReceiptClassName

		/// <summary>This is method for set the class name of ReceiptPrintingState into
		/// the member variable.</summary>
		/// <param name="strClassName">Class name of PrintingState</param>
		public virtual void SetReceiptClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strReceiptClassName="";
				return;
			}
			
			m_strReceiptClassName=strClassName;
		}															// SetReceiptClassName

		/// <summary>Get the class assembly name of ReceiptPrintingState.</summary>
		/// <returns>Class assembly name of PrintingState</returns>
		public virtual string GetReceiptClassAssemName()
		{															// GetReceiptClassAssemName
			return m_strReceiptClassAssemName;
		}															// GetReceiptClassAssemName

		/// <summary>This is method for set the class assembly name of ReceiptPrintingState
		/// into the member variable.</summary>
		/// <param name="strClassAssemName">Class assembly name of PrntingState</param>
		public virtual void SetReceiptClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strReceiptClassAssemName="";
				return;
			}
			
			m_strReceiptClassAssemName=strClassAssemName;
		}															// SetReceiptClassAssemName
		
		/// <summary>Get the class name of SlipPrintingState.</summary>
		/// <returns>Class name of SlipPrintingState</returns>
		public virtual string GetSlipClassName()
		{															// GetSlipClassName
			return m_strSlipClassName;
		}															// GetSlipClassName

		/// <summary>This is method for set the class name of SlpPrintingState into
		/// the member variable.</summary>
		/// <param name="strClassName">Class name of PrintingState</param>
		public virtual void SetSlipClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strSlipClassName="";
				return;
			}
			
			m_strSlipClassName=strClassName;
		}															// SetSlipClassName
		
		/// <summary>Get the class assembly name of SlipPrintingState.</summary>
		/// <returns>Class assembly name of PrntingState</returns>
		public virtual string GetSlipClassAssemName()
		{															// GetSlipClassAssemName
			return m_strSlipClassAssemName;
		}															// GetSlipClassAssemName

		/// <summary>This is method for set the class name of SlipPrintingState into
		/// the member variable.</summary>
		/// <param name="strClassAssemName">Class assembly name of PrintingState</param>
		public virtual void SetSlipClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strSlipClassAssemName="";
				return;
			}
			
			m_strSlipClassAssemName=strClassAssemName;
		}															// SetSlipClassAssemName
		
		/// <summary>Get the class name of ValidationPrintingState.</summary>
		/// <returns>Class name of ValidationPrintingState</returns>
		public virtual string GetValidationClassName()
		{															// GetValidationClassName
			return m_strValidationClassName;
		}															// GetValidationClassName

		/// <summary>This is method for set the class name of ValidationPrintingState into
		/// the member variable.</summary>
		/// <param name="strClassName">Class name of PrintingState</param>
		public virtual void SetValidationClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strValidationClassName="";
				return;
			}
			
			m_strValidationClassName=strClassName;
		}															// SetValidationClassName
		
		/// <summary>Get the class assembly name of ValidationPrintingState.</summary>
		/// <returns>Class assembly name of PrintingState</returns>
		public virtual string GetValidationClassAssemName()
		{															// GetValidationClassAssemName
			return m_strValidationClassAssemName;
		}															// GetValidationClassAssemName

		/// <summary>This is method for setting the class assembly name of
		/// ValidationPrintingState into the member variable.</summary>
		/// <param name="strClassAssemName">Class assembly name of PrintingState</param>
		public virtual void SetValidationClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strValidationClassAssemName="";
				return;
			}
			
			m_strValidationClassAssemName=strClassAssemName;
		}															// SetValidationClassAssemName
		
		/// <summary>Get the class name of SlipReversePrintingState.</summary>
		/// <returns>Class name of SlipReversePrintingState</returns>
		public virtual string GetSlipReverseClassName()
		{															// GetSlipReverseClassName
			return m_strSlipReverseClassName;
		}															// GetSlipReverseClassName

		/// <summary>This is method for setting the class name of
		/// SlipReversePrintingState into the member variable.</summary>
		/// <param name="strClassName">Class name of PrintingState</param>
		public virtual void SetSlipReverseClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strSlipReverseClassName="";
				return;
			}
			
			m_strSlipReverseClassName=strClassName;
		}															// SetSlipReverseClassName
		
		/// <summary>Get the class assembly name of SlipReversePrintingState.</summary>
		/// <returns>Class assembly name of PrintingState</returns>
		public virtual string GetSlipReverseClassAssemName()
		{															// GetSlipReverseClassAssemName
			return m_strSlipReverseClassAssemName;
		}															// GetSlipReverseClassAssemName
		
		/// <summary>This is method to set the class assembly name of
		/// SlipReversePrintingState into the member variable.</summary>
		/// <param name="strClassAssemName">Class assembly name of PrintingState</param>
		public void SetSlipReverseClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strSlipReverseClassAssemName="";
				return;
			}
			
			m_strSlipReverseClassAssemName=strClassAssemName;
		}															// SetSlipReverseClassAssemName
		
		/// <summary>Get Class Name of InkPrintingState.</summary>
		/// <returns>Class name of InkPrintingState</returns>
		public virtual string GetInkClassName()
		{															// GetInkClassName
			return m_strInkClassName;
		}															// GetInkClassName

		/// <summary>This is method for setting the class name of InkPrintingState into
		/// the member variable.</summary>
		/// <param name="strClassName">Class name of PrintingState</param>
		public virtual void SetInkClassName(string strClassName)
		{		
			if(strClassName==null)
			{
				m_strInkClassName="";
				return;
			}
			
			m_strInkClassName=strClassName;
		}															// SetInkClassName
		
		/// <summary>Get the class assembly name of InkPrintingState.</summary>
		/// <returns>Class assembly name of PrintingState</returns>
		public virtual string GetInkClassAssemName()
		{															// GetInkClassAssemName
			return m_strInkClassAssemName;
		}															// GetInkClassAssemName

		/// <summary>This is the method to set the class assembly name of InkPrintingState
		/// into the member variable.</summary>
		/// <param name="strClassAssemName">Class assembly name of PrintingState</param>
		public virtual void SetInkClassAssemName(string strClassAssemName)
		{		
			if(strClassAssemName==null)
			{
				m_strInkClassAssemName="";
				return;
			}
			
			m_strInkClassAssemName=strClassAssemName;
		}															// SetInkClassAssemName
	}														// class
}															// package
