using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{

    using ContentParser = jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.ContentParser;
    using BinaryContentStruct = jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.BinaryContentStruct;
    using HeaderParser = jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.HeaderParser;
    using QueryHeaderStruct = jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.QueryHeaderStruct;

    /// <summary> Query file of the electronic journal.
    /// </summary>
    public class QueryFile:CommonFile
	{
        protected ContentParser m_ContentParser;
        protected HeaderParser m_HeaderParser;
        protected QueryHeaderStruct m_HeaderStruct;
        protected readonly long m_MaxFileSize;
        protected string m_strCompatibleDeviceName;

        ///<summary>
        /// This is the default constructor.
        ///</summary>
        /// <param name="String">strLogicalName
        /// </param>
        /// <param name="String">strDeviceName
        /// </param>
        /// <param name="String">strPortName
        /// </param>
        /// <param name="String">strDirectory
        /// </param>
        /// <param name="int">maxfileSize
        /// </param>
        /// <param name="String">strCompatibleDevice
        /// </param>
        public QueryFile(string strLogicalName, string strDeviceName, string strPortName, string strDirectory, long maxfileSize, string strCompatibleDevice)
        {
            // Headers are padded to this fixed size, so content always starts at offset 1024 and
            // Create fails if the assembled header is larger.
            m_iHeaderSize = 1024;
            // A zero limit means "not configured"; it is replaced with 29 rather than left at
            // zero, which would reject every write.
            if (maxfileSize == 0)
            {
                maxfileSize = 29;
            }

            m_ContentParser = ContentParser.GetInstance();
			m_HeaderParser = HeaderParser.GetInstance();

            m_strLogicalName = strLogicalName;
			m_strDeviceName = strDeviceName;
			m_strPortName = strPortName;
			m_MaxFileSize = maxfileSize;
			m_strCompatibleDeviceName = strCompatibleDevice;

            // The directory must exist up front; the path is normalised to end in a backslash so
            // later concatenation yields a valid path.
            if (System.IO.Directory.Exists(strDirectory))
			{
				// Add path delimiter to directory name if not already added
				m_strDirectory = strDirectory + ((strDirectory.EndsWith("\\"))?"":"\\");
			}
			else
			{
				throw new EJException(EJConst.ERR_EJ_OPEN, "Specified directory does not exist");
			}
		}

		///<summary>
		/// This function is called before open.
		///</summary>
		/// <param name="String">fileName
		/// </param>
		/// <returns> bool true: if file exists, fale: otherwise
		/// </returns>
		public virtual bool InitializeInstance(string strFileName)
		{
			// A relative name is taken as relative to the configured directory; a rooted one
			// is treated as a full path and replaces the directory.
			if (!System.IO.Path.IsPathRooted(strFileName))
			{
				m_strFileName = strFileName;
				// m_strDirectory already ends in a backslash, so this produces a doubled
				// separator, which Windows path handling tolerates.
				m_strFullPath = m_strDirectory + "\\" + m_strFileName;
			}
			else
			{
				System.IO.FileInfo fl = new System.IO.FileInfo(strFileName);
				m_strDirectory = fl.DirectoryName;
				m_strFileName = fl.Name;
				m_strFullPath = strFileName;
			}

            //初期化完了にする。
            IsInitialized = true;

			// The instance counts as initialized whether or not the file exists; the return value
			// only tells the caller whether to Open or Create.
			if (System.IO.File.Exists(m_strFullPath))
			{
				return true;
			}

			return false;
		}

		///<summary>
        /// Create log file.
		///</summary>
		/// <param name="String">path 
		/// </param>
		public override void Create(string path)
		{
			// Any previously open stream is closed first so this instance never holds two handles.
			Close();
			
			CheckIsInitialized();

			//ファイルをオープン
			try
			{
				// FileMode.Create truncates an existing file, so calling Create on an existing
				// journal discards its contents.
				m_FilesStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			}
			catch (System.UnauthorizedAccessException)
			{
				throw new EJException(EJConst.ERR_EJ_OS_ERROR, "File access error");
			}
			catch (System.Exception)
			{
				throw new EJException(EJConst.ERR_EJ_CREATEFILE, "Error creating a file");
			}

            //入出力を作る
            m_objFileReader = new FileReader(m_FilesStream, System.Text.Encoding.UTF7);
            // Reader and writer share one stream and so one position; UTF-7 keeps header text
            // within 7-bit bytes.
            m_objFileWriter = new FileWriter(m_FilesStream, System.Text.Encoding.UTF7);

            // Port, device and file name written here are the values Open later compares against,
            // so they must match the constructor arguments used when reopening.
            m_HeaderStruct = new QueryHeaderStruct();
			m_HeaderStruct.SetPortName(m_strPortName);
			m_HeaderStruct.SetDeviceName(m_strDeviceName);
			m_HeaderStruct.SetFileName(m_strFileName);

			//ヘッダを組み立てる
			string[] strHeader = m_HeaderParser.AssembleQueryHeader(m_HeaderStruct);

			//組み立てたヘッダをファイルに書き込む
			try
			{
				m_objFileWriter.Writelines(strHeader);
			}
			catch (System.Exception pE)
			{
				// On a failed header write the partial file is removed and the error is raised
				// the same way as for the padding step.
				Close();
				System.IO.File.Delete(path);

				if ((pE is EJException) &&
					((EJException)pE).GetErrorCode() == ErrorCodeConverter.OS_IOE_MEDIUM_END)
				{
					throw new EJException(EJConst.ERR_EJ_MFULL, "The medium is full");
				}
				throw;
			}
            //ヘッダのサイズから、ヘッダの書き込みに使用した量を減算する。
			int nSize = (int)(m_iHeaderSize - 
				GetCurrentPosition() - System.Environment.NewLine.Length);

			//上記の減算結果が０未満である場合
			if (nSize < 0)
			{
                //ヘッダ領域が不足しています。
				throw new EJException(EJConst.ERR_EJ_OPEN, "Header Size Exceeds limit");
			}

			// Padding fills the rest of the 1024-byte header minus one newline. Example: a
			// 300-byte header gives 1024 - 300 - 2 = 722 spaces before the trailing CRLF.
			string[] strTmp = new string[]{new String(' ', nSize)};

            //空白文字をヘッダ領域いっぱいに書き出します。
            try
			{
				m_objFileWriter.Writelines(strTmp);
			}
			catch (System.Exception pE)
			{
				Close();
				System.IO.File.Delete(path);

				// A medium-end I/O error is reported as a full medium; any other failure is
				// rethrown unchanged after the file is deleted.
				if ((pE is EJException) &&
					((EJException)pE).GetErrorCode() == ErrorCodeConverter.OS_IOE_MEDIUM_END)
				{
					throw new EJException(EJConst.ERR_EJ_MFULL, "The medium is full");
				}
				else
				{
					throw;
				}
			}

			IsOpened = true;
		}

		///<summary>
		/// Open existing marker file.
		///</summary>
		/// <param name="File">pth
		/// </param>
		/// <exception cref=""> EJException if error occurs.
		/// </exception>
		public override void Open(string path)
		{
			Close();
			
			CheckIsInitialized();

			//ファイルをオープン
			try
			{
				// Open requires an existing file; a missing file maps to ERR_EJ_FILENAME instead
				// of the generic open error.
				m_FilesStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
			}
			catch (System.UnauthorizedAccessException)
			{
				throw new EJException(EJConst.ERR_EJ_OS_ERROR, "File access error");
			}
			catch (System.IO.FileNotFoundException)
			{
				throw new EJException(EJConst.ERR_EJ_FILENAME, "File name not found");
			}
			catch (System.Exception)
			{
				throw new EJException(EJConst.ERR_EJ_OPENFILE, "Error opening a file");
			}


            //入出力を作る
            m_objFileReader = new FileReader(m_FilesStream, System.Text.Encoding.UTF7);
            m_objFileWriter = new FileWriter(m_FilesStream, System.Text.Encoding.UTF7);
            //ファイルを読んで、ヘッダを解析する
            string[] bBuf = m_objFileReader.Readlines(5);
			// The header is read as five lines; the parser must agree with the line count produced
			// by AssembleQueryHeader.
			m_HeaderStruct = m_HeaderParser.ParseQueryHeader(bBuf);

			//ファイル名が異なっている
			if (m_HeaderStruct.GetFileName() != m_strFileName)
			{
				throw new EJException(EJConst.ERR_EJ_FILE_INVALID, "Error verifying marker file header");
			}

			//ヘッダに記録されている装置の型式名と異なっている
			if (m_HeaderStruct.GetDeviceName() != m_strDeviceName
				&& m_HeaderStruct.GetDeviceName() != m_strCompatibleDeviceName)
			{
				// A header written by the configured compatible device is also accepted, so files
				// can move between the two device names.
				throw new EJException(EJConst.ERR_EJ_FILE_INVALID, "Error verifying marker file header");
			}

			//ヘッダに記録されているポート名と異なっている。
			if (m_HeaderStruct.GetPortName() != m_strPortName)
			{
				throw new EJException(EJConst.ERR_EJ_FILE_INVALID, "Error verifying marker file header");
			}
			
			//残りの空白をスキップする。
            m_objFileReader.Readlines(1);

			IsOpened = true;
		}

		///<summary>
		/// Write the input content to the log.
		///</summary>
		/// <param name="byte">bytesToWrite
		/// </param>
		/// <exception cref=""> EJException if error occurs.
		/// </exception>
		public virtual void  WriteContent(byte[] bytesToWrite)
		{
			//ファイルがオープンされていたらをして、
			//ファイル名が設定させていたら
			CheckIsOpenedAndInitialized();

			//応答を書き込んだ後、ファイルサイズが制限を超える場合
			if ((GetFileSize() + bytesToWrite.Length) > m_MaxFileSize)
			{
				// The check uses the size before the write, so a record that would end exactly at
				// the limit is still allowed.
				throw new EJException(EJConst.ERR_EJ_RECORDDATA_TOO_LARGE, "The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
			}

			try
			{
                // Locking the stream keeps the seek and the write together so concurrent writers
                // always append at the end.
                lock (m_FilesStream)
                {
                    //クエリファイルの場合は、カレントポインタがファイルサイズを
                    //超えていたら、カレントポインタをファイルサイズに設定する。
                    if (GetFileSize() != GetCurrentPosition())
                    {
                        // Reads may leave the position mid-file; writes must always append, so the
                        // position is moved to the end first.
                        m_FilesStream.Seek(0, System.IO.SeekOrigin.End);
                    }

                    //ファイルに書き込む
                    m_objFileWriter.WriteBytes(bytesToWrite);
                }

			}
			catch (EJException pEJE)
			{
				// On a full medium the file is closed so no further partial writes happen; the
				// exception is rethrown either way.
				if (pEJE.GetErrorCode() == ErrorCodeConverter.OS_IOE_MEDIUM_END)
				{
					//ファイルを閉じる
					Close();
					//処理を中断
					throw ;
				}
				throw ;
			}
		}
		
		///<summary>
		/// Read the next log.
		///</summary>
		/// <returns> BinaryContentStruct read application log.
		/// </returns>
		/// <exception cref=""> EJException if error occurs.
		/// </exception>
		public virtual BinaryContentStruct ReadContent()
		{


			//ファイルがオープンされていたら、そしてファイル名が設定されていたら
			CheckIsOpenedAndInitialized();

			//応答のバイト数を取得する
            byte[] byteBuf = m_objFileReader.ReadBytes(EJConst.BYTE_SIZE_INT);

			//バイト数をintに変更する
            int intById = m_ContentParser.ToInt(byteBuf);

            //応答を読み込む領域を製作する
			byte[] byteRsp = new byte[intById];

			//バイト数の部分をコピーする。(int は 4byte)
            System.Buffer.BlockCopy(byteBuf, 0, byteRsp, 0, EJConst.BYTE_SIZE_INT);

            // Each record starts with a 4-byte total length that includes the length field itself.
            // Example: length 20 means 16 more bytes of body follow.
            lock (m_FilesStream)
            {
                //読み込んだバイト数の分バイトバイナリデータを読み込む
                System.Buffer.BlockCopy(m_objFileReader.ReadBytes(intById - EJConst.BYTE_SIZE_INT), 0,
                        byteRsp, EJConst.BYTE_SIZE_INT, intById - EJConst.BYTE_SIZE_INT);
            }

            //　応答を返す
			return m_ContentParser.ParseBinaryContent(byteRsp);
		}
    }
}
