using System.Collections;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers 
{
    /// <summary>
    /// This struct is used to collect statistics from the casses 
    /// that call print
    /// </summary>
    public class BinaryContentStruct
    {
        /// <summary>
        /// Total length of the commands and statistic information
        /// </summary>
        protected int m_TransactionLength;
        
        /// <summary>
        /// The length of the data in the commands
        /// </summary>
        protected int m_CommandDataLength;
        
        /// <summary>
        /// The length of the replaced dummy data included in the data of the commands
        /// when saving the image data as an image file
        /// </summary>
        protected int m_ErrorImageDataSize;
        
        /// <summary>
        /// Hashtable to store the statistics information 
        /// </summary>
        protected Hashtable m_objStatistics;
        
        /// <summary>
        /// actual bytes in the print command
        /// </summary>
        protected byte[] m_abyCommand;

        public BinaryContentStruct()
        {
            // Created here so AddStatistics and GetStatistics never see null.
            this.m_objStatistics=new Hashtable();
        }

        public int GetTransactionLength()
        {
            return m_TransactionLength;
        }

        public virtual int GetCommandDataLength() 
        {
            return m_CommandDataLength;
        }

        public virtual void SetErrorImageSize(int length)
        {
            m_ErrorImageDataSize=length;
        }
        
        public virtual int GetErrorImageSize() 
        {
            return m_ErrorImageDataSize;
        }

        /// <summary>
        /// Sets the print command into the print command structure and calculates the sizesize of the 
        /// command and the overloaded transaction length
        /// </summary>
        /// <param name="command">array of bytes to be printed</param>
        public virtual void SetPrintCommand(byte[] command) 
        {
            // The lengths are recalculated on every set, so GetTransactionLength stays matched to
            // the current command.
            this.m_abyCommand=command;
            CalculateCommandLength();
            CalculateTransactionLength();
        }
        /// <summary>
        /// Returns the bytes of the print command
        /// </summary>
        /// <returns>array of bytes to be printed</returns>
        public virtual byte[] GetPrintCommand() 
        {
            return this.m_abyCommand;
        }

        /// <summary>
        /// Add statistics to the hashtable of statistics
        /// </summary>
        /// <param name="StatID"></param>
        /// <param name="count"></param>
        public virtual void AddStatistics(int StatID,int count) 
        {
            // Hashtable.Add throws if the same StatID is added twice.
            m_objStatistics.Add(StatID,count);
            // Each statistic adds 5 bytes: a 1-byte id and a 4-byte count.
            this.CalculateTransactionLength();
        }

        /// <summary>
        /// Gets the statistics hashtable with the ids and actual values
        /// </summary>
        /// <returns></returns>
        public virtual Hashtable GetStatistics() 
        {
            return m_objStatistics;
        }
        /// <summary>
        /// Transactionlength consists of 12 + 5 *(number of statistics) + printcommandlength
        /// </summary>
        protected virtual void CalculateTransactionLength() 
        {
            //+ 12 for the transaction length, command data length and dummy data length fields
            this.m_TransactionLength=12 + m_CommandDataLength + (m_objStatistics.Count*5);		 
        }
        /// <summary>
        /// Calculates the length of the print command.
        /// </summary>
        protected virtual void CalculateCommandLength() 
        {
            // A null command counts as length 0.
            if (this.m_abyCommand!=null)
                m_CommandDataLength=m_abyCommand.Length;
            else
                m_CommandDataLength=0;
        }
    }
}
