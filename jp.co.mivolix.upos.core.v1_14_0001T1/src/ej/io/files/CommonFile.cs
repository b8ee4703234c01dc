using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files
{
	/// <summary> Supports common base operations on files
	/// </summary>
	
	public abstract class CommonFile
	{
		#region Data Members
		protected System.IO.FileStream m_FilesStream;

		protected BaseFileWriter m_objFileWriter;
		protected BaseFileReader m_objFileReader;

		#region File Properties
		protected string m_strFileName = "";
		protected string m_strDirectory = "";
		protected string m_strLogicalName = "";
		protected string m_strDeviceName = "";
		protected string m_strPortName = "";

		protected string m_strFullPath = "";
		protected int m_iHeaderSize;
		#endregion

		#region Object Properties
		protected bool IsInitialized;
		protected bool IsOpened;
		#endregion

		#endregion

		#region Constructors and Destructors
		protected CommonFile ()
		{
			
		}
		#endregion
		#region Instance Methods
		/// <summary>
		/// Base Open and Create only close any current file. Derived classes do the actual opening.
		/// </summary>
		public virtual void Open(string path)
		{
			//opens a file for read/write
			this.Close();
		}

		/// <summary>
		/// Releases the streams and helpers without removing anything from disk. After this the
		/// instance has no stream until Create or Open is called.
		/// </summary>
		public virtual void Delete()
		{
			//deletes a file

			if (m_FilesStream != null)
			{
				m_FilesStream.Dispose();
				m_FilesStream.Close();
			}
			if (m_objFileWriter != null)
			{
				m_objFileWriter.Close();
			}
			if (m_objFileReader != null)
			{
				m_objFileReader.Close();
			}

			m_FilesStream = null;
			m_objFileWriter = null;
			m_objFileReader = null;
		}
		
		public virtual void Create(string path)
		{
			//creates a file
			this.Close();
		}
		
		/// <summary>
		/// Locking on the stream object keeps two threads from closing the reader and writer at
		/// once. The stream field is left set afterwards.
		/// </summary>
		public virtual void  Close()
		{
			// Don't allow two threads to call close at the same time.
			
			try
			{
				if (m_FilesStream == null)
				{
					return;
				}
				lock (m_FilesStream)
				{
					if (m_objFileReader != null)
					{
						m_objFileReader.Close();
					}

					if (m_objFileWriter != null)
					{
						m_objFileWriter.Close();
					}
				}
			}
			catch(System.IO.IOException)
			{
				throw new EJException(24, "There is not enough space in the medium to continue this operation");
			}
		}
		
		public virtual long GetCurrentPosition()
		{
		    CheckIsInitialized();

		    try
		    {
		        lock (m_FilesStream)
		        {
		            // Flush all internal buffers so that the returned file length
		            // accurately reflects the data content.
		            m_objFileWriter.Flush();

		            return m_FilesStream.Position;
		        }
		    }
		    catch (Exception)
		    {
		        throw new EJException (21, "The file cannot be accessed");
		    }
		}
		
		/// <summary>
		/// Flushes the writers first so Length includes buffered data, then restores the position
		/// because the flush can move it.
		/// </summary>
		public virtual long GetFileSize()
        {
			//
			// NOTE: Setting the Position property (like calling Seek does)
			// doesn't modify Length -- but writing past end of file does.
			//

		    this.CheckIsInitialized();

		    try
		    {
		        lock (m_FilesStream)
		        {
					long oldPosition = m_FilesStream.Position;

					// Flush all internal buffers so that the returned file length
		            // accurately reflects the data content.
		            m_objFileWriter.Flush();

					long fileSize = m_FilesStream.Length;

					// Restore the old position
					m_FilesStream.Position = oldPosition;

					return fileSize;
		        }
		    }
		    catch (Exception)
		    {
		        throw new EJException (21, "The file cannot be accessed");
		    }
		}

		public virtual void SetAbsolutePosition(long positionToSet)
		{
        
			//sets the file ponter
		    this.CheckIsInitialized();

			lock (m_FilesStream)
			{
			    // Flush all internal buffers so that the returned file length
			    // accurately reflects the data content.
			    m_objFileWriter.Flush();

		        m_FilesStream.Seek(positionToSet, System.IO.SeekOrigin.Begin);
			}

		}

		public virtual void SetRelativePosition(long offset)
		{
			this.CheckIsInitialized();
			
			lock (m_FilesStream)
			{
			    // Flush all internal buffers so that the returned file length
			    // accurately reflects the data content.
			    m_objFileWriter.Flush();

		        // Seeking past the end is rejected with error 20. A target exactly at the end is
		        // allowed.
		        if (m_FilesStream.Position + offset > this.GetFileSize())
		        {
		            throw new EJException (20);
		        }
		        else
		        {
		            m_FilesStream.Seek(offset, SeekOrigin.Current);
		        }
			}
		}
		
		public virtual int GetHeaderSize ()
		{
		    this.CheckIsInitialized();
            return m_iHeaderSize;
		}
        
		public virtual string GetFullPath()
		{
            this.CheckIsInitialized();
		    return m_strFullPath;
		}

		/// <summary>
		/// A failed check closes any open file before throwing, so callers must reopen after error
		/// 19.
		/// </summary>
		protected void CheckIsInitialized()
		{
		    if (!IsInitialized)
		    {
		        Close();
		        throw new EJException (19, "File not initialized");
		    }
		}

        protected void CheckIsOpenedAndInitialized()
        {
            if (!IsOpened || !IsInitialized)
            {
                Close();
                throw new EJException (19, "File not created or opened");
            }
        }

		#endregion
	}
}
