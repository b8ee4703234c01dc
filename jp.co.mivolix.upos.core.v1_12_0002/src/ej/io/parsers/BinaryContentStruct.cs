/*
 * Holds a print command byte array, a Hashtable that maps statistic IDs to counts, and an error
 * image size, and derives a transaction length from the first two. SetPrintCommand and
 * AddStatistics recompute that length. SetErrorImageSize does not, and neither do changes made
 * directly to the returned array or table.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
{
    public class BinaryContentStruct
    {
        //[ Member of instance ]************************************************************************

        //===============================================================================================
        // Parameter
        //-----------------------------------------------------------------------------------------------
        protected int				m_TransactionLength				= 0;
        /// <summary>
        /// Kept in step with m_abyCommand by SetPrintCommand; it is 0 when the command is null.
        /// </summary>
        protected int				m_CommandDataLength				= 0;
        /// <summary>
        /// Not part of the transaction length; only its own setter and getter touch it.
        /// </summary>
        protected int				m_ErrorImageDataSize			= 0;

        /// <summary>
        /// Stored by reference, so later edits to the caller's array change what GetPrintCommand
        /// returns but not the cached lengths.
        /// </summary>
        protected System.Byte[]		m_abyCommand					= null;

        protected Hashtable			m_objStatistics					= null;

        //**********************************************************************************************
        //[ Constructors of instance ]*****************************************************************

        public BinaryContentStruct()
        {
            // Created here so AddStatistics and CalculateTransactionLength never work on a null
            // table.
            this.m_objStatistics		= new Hashtable();
        }

        //***********************************************************************************************

       //[ Public methods of instance ]***************************************************************
        public int GetTransactionLength()
        {
            return this.m_TransactionLength;
        }
        public virtual int GetCommandDataLength()
        {
            return this.m_CommandDataLength;
        }

        public virtual void SetErrorImageSize(int length)
        {
            this.m_ErrorImageDataSize = length;
        }
        public virtual int GetErrorImageSize()
        {
            return this.m_ErrorImageDataSize;
        }

        public virtual void SetPrintCommand(System.Byte[] command)
        {
            this.m_abyCommand = command;
            // The command length must be recomputed first because the transaction length reads it.
            this.CalculateCommandLength();
            this.CalculateTransactionLength();
        }
        public virtual System.Byte[] GetPrintCommand()
        {
            return this.m_abyCommand;
        }

        public virtual void AddStatistics(int StatID, int count)
        {
            // Hashtable.Add throws ArgumentException on a duplicate StatID, and then the length is
            // not recomputed.
            this.m_objStatistics.Add(StatID, count);
            this.CalculateTransactionLength();
        }
        public virtual Hashtable GetStatistics()
        {
            // Returned by reference; entries added through it skip the transaction length update.
            return this.m_objStatistics;
        }

        //***********************************************************************************************

       //[ Protected methods of instance ]*************************************************************
        protected virtual void CalculateTransactionLength()
        {
            // A fixed 12, plus the command bytes, plus 5 per statistic: a 100-byte command with 3
            // statistics gives 12 + 100 + 15 = 127.
            this.m_TransactionLength	= 12 + this.m_CommandDataLength + 5 * this.m_objStatistics.Count;
        }
        protected virtual void CalculateCommandLength()
        {
            if(this.m_abyCommand != null)
            {
                this.m_CommandDataLength	= this.m_abyCommand.Length;
            }
            else
            {
                this.m_CommandDataLength	= 0;
            }
        }
	//***********************************************************************************************

    }
}
