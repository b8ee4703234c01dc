/*
 * Creates and reads a marker file named from the device and logical names, with a padded header
 * followed by one body record per line. Data passes through HeaderParser and ContentParser on its
 * way between MarkerHeaderStruct/MarkerContentStruct and text, and a UTF-7 reader and writer share
 * one FileStream. InitializeInstance must run before Create or Open, which check it and build the
 * path from it. WriteContent appends records under a size limit, and ReadContent returns records
 * until end of file. Both lock the stream.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{
	/// <summary>
	/// マーカファイルの作成/アクセスに関するクラスです。
	/// </summary>
	public class MarkerFile : jp.co.mivolix.upos.core.v1_11_0002.ej.io.files.CommonFile
	{
		/// <summary>
		/// ボディ文字列パーサのインスタンス
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.ContentParser m_ContentParser;
		/// <summary>
		/// ヘッダ文字列パーサのインスタンス
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.HeaderParser m_HeaderParser;
		/// <summary>
		/// ヘッダ構造体のインスタンス
		/// </summary>
		protected MarkerHeaderStruct m_HeaderStruct;

		/// <summary>
		/// 最大ファイルサイズ
		/// </summary>
		protected readonly long m_MaxFileSize;

		/// <summary>
		///MarkerFileクラスの新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="strLogicalName">デバイスディレクトリ内の LogicalName ディレクトリの名前</param>
		/// <param name="strDeviceName">LogicalName ディレクトリが格納する EJ デバイスの名前</param>
		/// <param name="strPortName">シリアルポート名</param>
		/// <param name="strDirectory">LogicalName ディレクトリの保存場所であるデバイスディレクトリ</param>
		/// <param name="maxfileSize">最大ジャーナルファイルサイズ</param>
		/// <exception cref='EJException'>
		/// ・指定されたディレクトリが存在しない
		/// </exception> 
		public MarkerFile(string strLogicalName, string strDeviceName, string strPortName, string strDirectory, long maxfileSize)
		{

			// ヘッダサイズ設定
			m_iHeaderSize = 1024;

			// 最大ファイルサイズ設定
			if (maxfileSize == 0)
			{
				// A size of zero means no limit.
				maxfileSize = long.MaxValue;
			}
			m_MaxFileSize = maxfileSize;

			// ContentParserインスタンス生成
			m_ContentParser = ContentParser.GetInstance();

			// HeaderParserインスタンス生成
			m_HeaderParser = HeaderParser.GetInstance();

			// 引数情報設定
			m_strLogicalName = strLogicalName;
			m_strDeviceName = strDeviceName;
			m_strPortName = strPortName;

			// ディレクトリの存在チェック
			if (System.IO.Directory.Exists(strDirectory))
			{
				// The directory is stored with a trailing backslash, so m_strFullPath can be
				// formed by plain concatenation with the file name.
				m_strDirectory = strDirectory;
				m_strDirectory += (strDirectory.EndsWith("\\") ? "" : "\\");
			}
			else
			{
				throw new EJException(19, "Specified Directory does not exist");
			}
		}

		/// <summary>
		/// EJファイルを初期化する
		/// </summary>
		/// <param name="strFileName">保存場所からの相対ファイル名</param> 
		/// <returns>
		/// true:ファイルオブジェクトに関連付けられているファイルまたはディレクトリが存在する。
		/// false:ファイルオブジェクトに関連付けられているファイルまたはディレクトリが存在しない。
		/// </returns>
		/// <exception cref='EJException'>
		/// ・指定されたファイルが存在しない
		/// </exception>
		public virtual bool InitializeInstance(string strFileName)
		{

			// ファイル名編集 ――― パターン①
			strFileName += (strFileName.EndsWith(".ejm") ? "" : ".ejm");
			// Only the one name built from the device and logical names is accepted. With device
			// EJ1 and logical name LN, both "EJ1_LN" and "EJ1_LN.ejm" pass. Any other name throws
			// before any field changes.
			if (strFileName != m_strDeviceName + "_" + m_strLogicalName + ".ejm")
			{
				// ファイル存在チェック(GetContentのみ)
				throw new EJException(19, "Specified file does not exist");
			}
			// ファイル名編集 ――― パターン①

			m_strFileName = strFileName;
			// IsInitialized is set even when the file is absent; only the returned flag reports
			// whether it exists at m_strFullPath.
			m_strFullPath = (m_strDirectory + m_strFileName);

			//初期化済かフラグを立てる
			IsInitialized = true;

			// 操作対象の格納パスにファイルが存在するか確認
			if (System.IO.File.Exists(m_strFullPath))
			{
				return true;
			}
			else
			{
				return false;
			}


		}

		/// <summary>
		/// EJファイルを初期化する(ファイル名指定なし)
		/// </summary>
		/// <returns>
		/// true:ファイルオブジェクトに関連付けられているファイルまたはディレクトリが存在する。
		/// false:ファイルオブジェクトに関連付けられているファイルまたはディレクトリが存在しない。
		/// </returns>
		/// <exception cref='EJException'></exception> 
		public virtual bool InitializeInstance()
		{

			// ファイル名編集 ――― パターン②
			m_strFileName = m_strDeviceName + "_" + m_strLogicalName + ".ejm";
			// ファイル名編集 ――― パターン②

			m_strFullPath = (m_strDirectory + m_strFileName);

			//初期化済かフラグを立てる
			IsInitialized = true;


			// 操作対象の格納パスにファイルが存在するか確認
			if (System.IO.File.Exists(m_strFullPath))
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// 使用しなくなったインスタンスを削除する。
		/// 親クラスでも同じ処理を行うが本クラスで使用しているクラスのインスタンスを削除する必要があるため、継承してメソッドを
		/// 作成する。
		/// </summary>
		public override void Delete()
		{
			m_ContentParser = null;
			m_HeaderParser = null;
			m_HeaderStruct = null;
			base.Delete();
		}

		/// <summary>
		/// ファイルを作成し、ヘッダを書き込む
		/// </summary>
		/// <param name="path">ファイルパス</param> 
		public override void Create(string path)
		{
			//オープン中は一度クローズ
			Close();

			CheckIsInitialized();

			//ファイル作成して、ファイルストリームを取得
			try
			{
				// FileMode.Create truncates an existing file at this path, so its previous header
				// and body are lost.
				m_FilesStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			}
			catch (UnauthorizedAccessException)
			{
				throw new EJException(4, "File access error");
			}
			catch (Exception)
			{
				throw new EJException(6, "Error creating a file");
			}

			//ファイルリーダ及びライタを作成してファイルストリームを登録
			m_objFileReader = new FileReader(m_FilesStream, System.Text.Encoding.UTF7);
			// The reader and writer share one stream position, and both use UTF-7, the encoding
			// WriteContent uses to measure a line.
			m_objFileWriter = new FileWriter(m_FilesStream, System.Text.Encoding.UTF7);

			// マーカファイルヘッダの作成
			m_HeaderStruct = new MarkerHeaderStruct();
			m_HeaderStruct.SetPortName(m_strPortName);
			m_HeaderStruct.SetDeviceName(m_strDeviceName);
			m_HeaderStruct.SetFileName(m_strFileName);

			// ヘッダ情報の書込み
			string[] strResult = m_HeaderParser.AssembleMarkerHeader(m_HeaderStruct);
			try
			{
				// If the header write fails, the partly written file is closed and deleted. Writer
				// error 24 is reported as error 18, and any other exception is rethrown unchanged.
				m_objFileWriter.Writelines(strResult);
			}
			catch(Exception e)
			{
				Close();
				System.IO.File.Delete(path);

				if (e is EJException && ((EJException)e).GetErrorCode() == 24)
				{
					throw new EJException(18, "The medium is full");
				}
				else
				{
					throw;
				}
			}

			// ヘッダサイズを(改行コードは除く)1024Byteに合わせるための空白を追加
			// ヘッダサイズ -  ヘッダ領域のサイズ - ヘッダサイズ領域数
			int iBlankSize = (int)(m_iHeaderSize - GetCurrentPosition() - System.Environment.NewLine.Length);

			// The header is padded with spaces up to m_iHeaderSize, leaving room for one line
			// terminator. If the header ends at position 300 and NewLine has two characters, 1024
			// - 300 - 2 = 722 spaces are written.
			if (iBlankSize < 0)
			{   // ヘッダ領域のサイズがヘッダサイズを超える
				throw new EJException(19, "Header Size Exceeds limit");
			}
			string[] blank = new string[1];
			blank[0] = new string(' ', iBlankSize);
			m_objFileWriter.Writelines(blank);

			// IsOpened is set only after the header and padding are fully written.
			IsOpened = true;
		}

		/// <summary>
		/// ファイルを開き、ヘッダを検証する
		/// </summary>
		/// <param name="path">ファイルパス</param>
		/// <exception cref="EJException">ファイルアクセス</exception>
		/// <exception cref="EJException">ヘッダ検証エラー</exception>
		public override void Open(string path)
		{
			base.Open(path);

			//初期化済みチェック
			CheckIsInitialized();

			//ファイルを開いて、ファイルストリームを取得
			try
			{
				m_FilesStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
			}
			catch (UnauthorizedAccessException)
			{
				throw new EJException(4, "File access error");
			}
			catch (System.IO.FileNotFoundException)
			{
				throw new EJException(4, "File access error");
			}
			catch (Exception)
			{
				throw new EJException(5, "Error opening a file");
			}

			//ファイルリーダ及びライタを作成してファイルストリームを登録
			m_objFileReader = new FileReader(m_FilesStream, System.Text.Encoding.UTF7);
			m_objFileWriter = new FileWriter(m_FilesStream, System.Text.Encoding.UTF7);

			// ファイルヘッダ取得
			string[] lines = m_objFileReader.Readlines(5);

			// ファイルヘッダ解析
			m_HeaderStruct = m_HeaderParser.ParseMarkerHeader(lines);

			// ファイル名
			if (m_HeaderStruct.GetFileName() != m_strFileName)
			{
				// File name, device name and port name from the header are compared in turn with
				// this instance's values. The first mismatch raises error 3 and leaves IsOpened
				// false.
				throw new EJException(3, "Error verifying marker file header");
			}
			// デバイス名
			else if (m_HeaderStruct.GetDeviceName() != m_strDeviceName)
			{
				throw new EJException(3, "Error verifying marker file header");
			}
			// シリアルポート
			else if (m_HeaderStruct.GetPortName() != m_strPortName)
			{
				throw new EJException(3, "Error verifying marker file header");
			}

			// ヘッダサイズ分を回避
			m_objFileReader.Readlines(1);
			// The header lines and Create's padding line have now been read, so ReadContent starts
			// at the first body record.
			IsOpened = true;
		}

		/// <summary>
		/// ファイルにマーカファイルのボディを出力します。
		/// </summary>
		/// <param name="contentStruct"><see cref="MarkerContentStruct"/>クラスのインスタンス</param>
		/// <exception cref="EJException">ファイルアクセスエラー、最大ファイルサイズ超過</exception>
		/// <remarks>
		///	  オープン済みチェック
		///	  ファイルの最終位置が現在位置と異なる場合はファイル末尾にシークする。
		///	  出力するbody文字列のUTF7でのバイト数を取得し、最大ファイルサイズを超えないかチェックする。
		///	  ファイルへの出力を行う。
		///	</remarks>
		public virtual void WriteContent(MarkerContentStruct contentStruct)
		{
			CheckIsOpenedAndInitialized();

			// The inner lock on the same stream re-enters the monitor this thread already holds,
			// because C# locks are reentrant.
			lock (m_FilesStream)
			{

				//assemblyMarkerContentを使用してファイルに出力する文字列を取得
				string[] writeLines = new string[1];
				writeLines[0] = m_ContentParser.AssembleMarkerContent(contentStruct);

				//ファイルの最後に書き込み
				try
				{
					lock (m_FilesStream)
					{
						// After ReadContent the position can be inside the file, so the stream
						// moves to the end before appending. Any failure here becomes error 21.
						if (GetFileSize() != GetCurrentPosition())
						{
							m_FilesStream.Seek(0, System.IO.SeekOrigin.End);
						}
					}
				}
				catch (Exception)
				{
					throw new EJException(21, "The file cannot be accessed");
				}

				// The size is counted in UTF-7 bytes. With a limit of 1000, a 990-byte file and a
				// 20-byte line, 990 + 20 > 1000 raises error 9 and nothing is written.
				int iWriteSize = new System.Text.UTF7Encoding().GetByteCount(writeLines[0]);

				// サイズ比較
				if (GetFileSize() + iWriteSize > m_MaxFileSize)
				{
					throw new EJException(9, "The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
				}

				// ファイルに文字列出力
				m_objFileWriter.Writelines(writeLines);

			}
		}

		/// <summary>
		/// オープンしているファイルからマーカファイルのボディを読み込みます。
		/// </summary>
		/// <returns><see cref="MarkerContentStruct"/>クラスのインスタンス</returns>
		public virtual MarkerContentStruct ReadContent()
		{

			CheckIsOpenedAndInitialized();

			lock (m_FilesStream)
			{

				//1行読み出し
				string[] readLine = new string[1];
				// Readlines returns null at end of file. Any other result has its first line
				// parsed as one body record.
				readLine = m_objFileReader.Readlines(1);


				//ファイルの終わりであればnullを返して終了
				if (readLine == null)
				{
					return null;
				}

				//ボディ解析
				return m_ContentParser.ParseMarkerContent(readLine[0]);

			}
		}
	}
}
