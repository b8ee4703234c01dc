using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{
    
    /// <summary>
    /// The abstract class that defines EJ file object </summary>
	public abstract class CommonFile
	{
		#region Fiels
		
		/// <summary>The file object </summary>
		protected FileStream m_FilesStream;
		
		/// <summary>The object to write and edit the file</summary>
		protected BaseFileWriter m_objFileWriter;
		
		/// <summary>The object to read and open the file</summary>
		protected BaseFileReader m_objFileReader;
		
		/// <summary>The file name</summary>
		protected string m_strFileName = "";
		
		/// <summary>Directory of file</summary>
		protected string m_strDirectory = "";
		
		/// <summary> Logical device name </summary>
		protected string m_strLogicalName = "";
		
		/// <summary> Device name of printer</summary>
		protected string m_strDeviceName = "";
		
		/// <summary> Port information about serial port </summary>
		protected string m_strPortName;
		
		/// <summary> The full-path of the file</summary>
		protected string m_strFullPath = "";
		
		/// <summary> The flag to indicate if the common part of file header is read </summary>
		protected bool IsInitialized;
		
		/// <summary>The flag to indicate if the file is opened </summary>
		protected bool IsOpened;
		
		/// <summary> the size of file header</summary>
		protected int m_iHeaderSize;

		#endregion
		
		/// <summary>
		/// Constructor
		/// </summary>
		protected CommonFile(){}
		
		#region Methods
		
		/// <summary>
		/// Opens the file.
		/// </summary>
		/// <param name="path">The path of the file being opened.</param>
		/// <exception cref="EJException">EJException</exception>
		public virtual void Open(string path)
		{
			// The base class only closes; subclasses call it first so an earlier stream is
			// released before a new one is opened.
			Close();
		}
		
		/// <summary>
		/// Deletes the file.
		/// </summary>
		public virtual void Delete()
		{
			// The stream and the reader and writer are released and set to null, but this base
			// method removes no file from disk.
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

        /// <summary>
        /// Creates a new file. If already exists, replaces it with a new one.
        /// </summary>
        /// <param name="path">The path of the file being created.</param>
        public virtual void Create(string path)
        {
            // Closes any stream still open before a subclass creates the file.
            Close();
        }
		
		/// <summary>
		/// Closes the file.
		/// </summary>
		/// <exception cref="EJException">EJException</exception>
		public virtual void Close()
		{
			try
			{
				// With no stream there is nothing to lock, so the reader and writer are not closed
				// here.
				if (m_FilesStream == null)
				{
					return ;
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
			catch (IOException)
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_FAILURE, "There is not enough space in the medium to continue this operation");
			}
		}
		
		/// <summary>
		/// Gets the current write/read pointer position in the file.
		/// </summary>
		/// <returns>The current write/read pointer position in the file.</returns>
		/// <exception cref="EJException">EJException</exception>
		public virtual long GetCurrentPosition()
		{
			CheckIsInitialized();
			
			long ret_Renamed;
			
			try
			{
				FileStream tempObject;
				System.Threading.Monitor.Enter(tempObject = m_FilesStream);
				try
				{
					// Pending writes are flushed before Position is read, so the position includes
					// buffered data.
					m_objFileWriter.Flush();
					ret_Renamed = m_FilesStream.Position;
				}
				finally
				{
					System.Threading.Monitor.Exit(tempObject);
				}
			}
			catch (System.Exception)
			{
				throw new EJException(21, "The file cannot be accessed");
			}
			return ret_Renamed;
		}
		
		/// <summary>
		/// Gets the size of the file.
		/// </summary>
		/// <returns>Current size of the file in bytes.</returns>
		/// <exception cref="EJException">EJException</exception>
		public virtual long GetFileSize()
		{
			CheckIsInitialized();
			
			long ret_Renamed;
			long tempPos;
			long tempFileSize;
			
			try
			{
				FileStream tempObject;
				System.Threading.Monitor.Enter(tempObject = m_FilesStream);
				try
				{
					// Reading Length must not move the pointer, so the position is saved and
					// restored around it.
					tempPos = m_FilesStream.Position;
					m_objFileWriter.Flush();
					tempFileSize = m_FilesStream.Length;
					m_FilesStream.Position = tempPos;
					ret_Renamed = tempFileSize;
				}
				finally
				{
					System.Threading.Monitor.Exit(tempObject);
				}
			}
			catch (System.Exception)
			{
				throw new EJException(21, "The file cannot be accessed");
			}
			return ret_Renamed;
		}
		
		/// <summary>
		/// Sets the write/read pointer in the file starting from the given position.
		/// </summary>
		/// <param name="positionToSet">The position, from the beginning of the file, to be set.</param>
		/// <exception cref="EJException">EJException</exception>
		public virtual void SetAbsolutePosition(long positionToSet)
		{
			CheckIsInitialized();
			
			lock (m_FilesStream)
			{
				m_objFileWriter.Flush();
				// The value is not checked against the file size, so a seek past the end succeeds.
				m_FilesStream.Seek(positionToSet, SeekOrigin.Begin);
			}
		}
		
		/// <summary>
		/// Sets the write/read pointer in the current position, adding the given number of bytes.
		/// </summary>
		/// <param name="offset">The number of bytes to add to the current position, forward or backward, if negative.</param>
		/// <exception cref="EJException">EJException</exception>
		public virtual void SetRelativePosition(long offset)
		{
			CheckIsInitialized();
			
			lock (m_FilesStream)
			{
				m_objFileWriter.Flush();
				// Only a forward move past the end is refused; a negative offset is not checked
				// against the start.
				if (m_FilesStream.Position + offset > GetFileSize())
				{
					throw new EJException(20);
				}
				m_FilesStream.Seek(offset, SeekOrigin.Current);
			}
		}
		
		/// <summary>
		/// Gets the size of the file header.
		/// </summary>
		/// <returns> The size of the file header in bytes.</returns>
		/// <exception cref="EJException">EJException</exception>
		public virtual int GetHeaderSize()
		{
			CheckIsInitialized();
			return m_iHeaderSize;
		}
		
		/// <summary>
		/// Gets the full-path of the file.
		/// </summary>
		/// <returns> The full-path of the file.</returns>
		/// <exception cref="EJException">EJException</exception>
		public virtual string GetFullPath()
		{
			CheckIsInitialized();
			return m_strFullPath;
		}
		
		/// <summary>
		/// Checks if the file is initialized.
		/// </summary>
		/// <exception cref="EJException">EJException</exception>
		protected void CheckIsInitialized()
		{
			if (!IsInitialized)
			{
				// Closes before throwing, so a file that is not ready never stays open.
				Close();
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "File not initialized");
			}
		}
		
		/// <summary>
		/// Checks if the file is opened and initialized.
		/// </summary>
		/// <exception cref="EJException">EJException</exception>
		protected void CheckIsOpenedAndInitialized()
		{
			if (!IsOpened || !IsInitialized)
			{
				Close();
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "File not created or opened");
			}
		}

		#endregion
	}
}
