/*
 * Writes trace text to files under the common application data folder, with one shared writer
 * object per log file name. CreateTraceService looks the name up in a static table under a global
 * lock and either increments that entry's reference count or builds a new instance; EndTrace
 * reverses this and removes the entry when the count reaches zero. Each instance appends lines
 * under its own file lock and rotates to an "old_" copy once the file passes the size limit. A
 * newly created file starts with a list of DLL versions that is gathered once per process.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Microsoft.Win32;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace {
	/// <summary>
	/// フラクチャートレースサービスクラス.
	/// </summary>
	public class TraceService {

		/// <summary> 参照カウンタ</summary>
		protected int m_iReferenceCount;

		/// <summary>
		/// 生成時に指定されたログファイル名.
		/// </summary>
		protected string m_strOriginalFileName;

		/// <summary>
		/// 出力ログファイル名.
		/// </summary>
		protected string m_strFileName;

		/// <summary>
		/// 最大サイズ.
		/// </summary>
		protected int m_iMaxSize;

		/// <summary>
		/// 出力ファイル情報
		/// </summary>
		protected FileInfo m_objFileInfo;

		/// <summary>
		/// ファイルロック
		/// </summary>
		protected object m_objFileLock;

		/// <summary>
		/// スレッドセーフ用オブジェクト
		/// </summary>
		protected static object g_objLockObject = new object();

		/// <summary>
		/// サービスハッシュテーブル.
		/// </summary>
		protected static Hashtable g_objServiceHash = null;

		/// <summary>
		/// 環境情報文字列
		/// </summary>
		protected static string g_strEnvironment = "";

		/// <summary>
		/// トレースサービスを生成します.
		/// </summary>
		public static TraceService CreateTraceService(string strLogFileName, int iMaxSize) {

			// The table is keyed by the name as passed, not by the full path; when an entry
			// already exists, the new iMaxSize is ignored and the first caller's limit stays.
			lock (g_objLockObject) {
				if (g_objServiceHash == null) {
					g_objServiceHash = new Hashtable();
				}

				TraceService service = null;

				if (g_objServiceHash.ContainsKey(strLogFileName)) {
					service = (TraceService)g_objServiceHash[strLogFileName];
					service.IncrementReferenceCount();
				}
				else {
					service = new TraceService(strLogFileName, iMaxSize);
					g_objServiceHash.Add(strLogFileName, service);
				}

				return service;
			}
		}

		/// <summary>
		/// トレースサービスのコンストラクタ.
		/// </summary>
		protected TraceService(string strFileName, int iMaxSize) {
			// The environment text is built before InitializeTrace because a newly created file
			// starts with it.
			this.m_iReferenceCount    = 1;
			this.m_strOriginalFileName = strFileName;
			this.m_iMaxSize            = iMaxSize;

			this.m_strFileName = this.GetTraceFullName(strFileName);
			this.CreateEnvironmentString();

			this.InitializeTrace();
		}

		protected string GetTraceFullName(string strFileName) {
			// ファイルコモンデータフォルダパスを取得
			string tempPath = Environment.GetFolderPath(
				Environment.SpecialFolder.CommonApplicationData);
			// C:\ProgramData  <= Vista
			// C:\Documents and Settings\All Users\Application Data  <= XP

			// 上位ディレクトリを取得
			DirectoryInfo info = new DirectoryInfo(tempPath);
			OperatingSystem objVer = Environment.OSVersion;
			// Before major version 6, the trace tree goes under the parent of that folder.
			if (Environment.OSVersion.Version.Major >= 6) {
				tempPath = info.FullName;
			}
			else {
				tempPath = info.Parent.FullName;
			}

			// フォルダパスの作成
			tempPath = Path.Combine(tempPath, "MIVOLIX");
			tempPath = Path.Combine(tempPath, "pos");
			tempPath = Path.Combine(tempPath, "tm");
			tempPath = Path.Combine(tempPath, "Trace");
			// For a name like trace.log the result is ...\MIVOLIX\pos\tm\Trace\trace.log, while a
			// rooted strFileName replaces the whole path in Path.Combine. No folders are created
			// here, so if Trace is missing, file creation fails in InitializeTrace and writes are
			// dropped.
			tempPath = Path.Combine(tempPath, strFileName);

			return tempPath;
		}

		/// <summary>
		/// 参照カウンタを加算します.
		/// </summary>
		protected void IncrementReferenceCount() {
			this.m_iReferenceCount++;
		}

		/// <summary>
		/// 関連オブジェクトを初期化します.
		/// </summary>
		protected void InitializeTrace() {
			// Leaves m_objFileInfo null when the file cannot be opened or created, which turns off
			// writing without raising an error.
			FileInfo info = new FileInfo(this.m_strFileName);

			bool bFirst = false;
			if (info.Exists) {
				// The probe uses OpenWrite, which does not truncate, so earlier trace content
				// survives.
				try {
					// open が失敗する場合は、読み込み専用ファイルであると判断
					FileStream stream = File.OpenWrite(this.m_strFileName);
					stream.Close();
				}
				catch(Exception) {
					info = null;
				}
			}
			else {
				try {
					Stream stream = info.Create();
					stream.Close();
					bFirst = true;
				}
				catch (Exception) {
					info = null;
				}
			}

			this.m_objFileInfo = info;
			// The lock object is kept across re-initialization, since rotation calls this method
			// while a writer holds that lock.
			if (this.m_objFileLock == null) { this.m_objFileLock = new object(); }
			// Only a file created here gets the DLL version header, and that includes the fresh
			// file made after rotation.
			if (bFirst) {
				this.WriteTraceFile(g_strEnvironment);
			}
		}

		protected void CreateEnvironmentString() {
			// Built once per process and shared by all instances.
			if (g_strEnvironment != "") {
				return;
			}

			StringBuilder sb = new StringBuilder();
			string tempPath;

			// 64-bit processes read the WOW6432Node view of the POS for .NET key. Nothing here
			// catches errors, so a missing key or folder throws out of the constructor and out of
			// CreateTraceService before the instance is stored.
			if (opos.process.ProcessBitness.Is64BitProcess()) {
				tempPath = @"SOFTWARE\WOW6432Node\POSfor.NET\ControlAssemblies";
			}
			else {
				tempPath = @"SOFTWARE\POSfor.NET\ControlAssemblies";
			}
			RegistryKey key = Registry.LocalMachine.OpenSubKey(tempPath);
			string strValue = (string)key.GetValue("EPSONSOs");
			key.Close();

			int rastLength = strValue.Length;
			// The value minus its last six characters is used as the base folder. DLLs are then
			// listed from that folder, from its Lib subfolder, from the value's own folder and,
			// for 64-bit processes, from Lib64, in that order.
			string rastDirect = strValue.Substring(0, rastLength - 6);
			string libPath = rastDirect + @"\Lib";
			string[] sosDlls = Directory.GetFiles(rastDirect, "*.dll");
			string[] libDlls = Directory.GetFiles(libPath, "*.dll");
			string[] posDlls = Directory.GetFiles(strValue, "*.dll");
			sb.Append(this.GetVersionInfoString(sosDlls));
			sb.Append(this.GetVersionInfoString(libDlls));
			sb.Append(this.GetVersionInfoString(posDlls));
			if (opos.process.ProcessBitness.Is64BitProcess()) {
				string[] libDlls64 = Directory.GetFiles(rastDirect + @"\Lib64", "*.dll");
				sb.Append(this.GetVersionInfoString(libDlls64));
			}

			g_strEnvironment = sb.ToString();
		}

		/// <summary>
		/// For each file this writes the full path, then tab-separated FileName and Version lines
		/// holding the product version, each ending in CRLF.
		/// </summary>
		protected string GetVersionInfoString(string[] astrFileList) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Diagnostics.FileVersionInfo fileInfo;
			for (int ii = 0; ii < astrFileList.Length; ii++) {
				fileInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(astrFileList[ii]);
				sb.Append(astrFileList[ii]);
				sb.Append("\r\n");
				sb.Append("FileName:");
				sb.Append("\t");
				sb.Append(System.IO.Path.GetFileName(fileInfo.FileName));
				sb.Append("\r\n");
				sb.Append("Version:");
				sb.Append("\t");
				sb.Append(fileInfo.ProductVersion);
				sb.Append("\r\n");
			}

			return sb.ToString();
		}

		/// <summary>
		/// トレースを終了します.
		/// </summary>
		public void EndTrace() {
			// Count and table changes share the global lock with CreateTraceService, so a release
			// cannot race a new lookup for the same name.
			lock (g_objLockObject) {
				this.m_iReferenceCount--;

				if (this.m_iReferenceCount <= 0) {
					// Clearing the file info under the file lock makes a writer already waiting on
					// that lock return without writing. The instance must not be written to after
					// this, so callers drop their reference, as the helper does.
					lock (this.m_objFileLock) {
						this.m_objFileInfo = null;
					}
					this.m_objFileLock = null;

					g_objServiceHash.Remove(this.m_strOriginalFileName);
					// Dropping the empty table lets the next CreateTraceService start a fresh one.
					if (g_objServiceHash.Count == 0) {
						g_objServiceHash = null;
					}
				}
			}//lock
		}

		/// <summary>
		/// トレースファイルを書き込みします.
		/// </summary>
		public virtual void WriteTraceFile(string strData) {

			lock (this.m_objFileLock) {
				if (this.m_objFileInfo == null) {
					return;
				}
				try {

					// Rotation is checked before appending. Any exception from rotation or writing
					// is swallowed, so a failure only loses that line.
					this.CheckFileLength(strData);
					
					// The file is opened and closed for every line, so it is not held open between
					// writes.
					StreamWriter writer = this.m_objFileInfo.AppendText();
					writer.WriteLine(strData);
					writer.Flush();
					writer.Close();

				}
				catch (Exception) {
				}
			}
		}

		/// <summary>
		/// ファイルサイズをチェックして、必要ならば新ファイルにします.
		/// </summary>
		protected virtual void CheckFileLength(string strData) {
			if (this.m_objFileInfo == null) {
				return;
			}

			long length = 0;
			// If the file was deleted in the meantime, it is recreated with the header and length
			// stays 0, so no rotation happens.
			if (File.Exists(this.m_objFileInfo.FullName)) {
				this.m_objFileInfo.Refresh();
				length = this.m_objFileInfo.Length;
			}
			else {
				this.m_objFileInfo = null;
				this.InitializeTrace();
			}

			// The size is checked before the new line is added, so a file can pass the limit by
			// one record: with a limit of 1000 and a 990-byte file, a 50-byte record is appended,
			// giving 1040, and the next write rotates.
			if (length <= this.m_iMaxSize) {
				return;
			}

			string strPath = "";
			string strFileName = "";

			FileInfo current = this.m_objFileInfo;
			strPath = current.FullName;
			strFileName = current.Name;

			if (strPath == null || strFileName == null) {
				return;
			}

			// Keeps the directory with its trailing separator and adds a prefix to the name, so
			// trace.log rotates to old_trace.log in the same folder. Only one old copy is kept,
			// because an existing one is deleted first.
			strPath     = strPath.Substring(0, strPath.Length - strFileName.Length);
			strFileName = "old_" + strFileName;

			FileInfo append = new FileInfo(strPath + "\\" + strFileName);
			if (append.Exists) {
				append.Delete();
				append = new FileInfo(strPath + "\\" + strFileName);
			}

			// The file info is cleared before the move and rebuilt by InitializeTrace, which
			// creates a new file with the header.
			this.m_objFileInfo = null;
			current.MoveTo(append.FullName);
			current = null;

			try {
			this.InitializeTrace();
			}catch (Exception) {}
		}
	}
}
