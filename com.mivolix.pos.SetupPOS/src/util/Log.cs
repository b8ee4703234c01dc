/*
 * Static logger that formats each message with a level name, an indent and, optionally, the
 * calling class, method and line. It prints the message to the console at once and/or queues it
 * for a file. A background thread started by Start drains the queue into the file at every
 * interval and moves the file to a .bak copy once it grows past the size limit. Stop flushes once
 * more and aborts that thread. All state is static, and the queue is locked both by callers that
 * enqueue and by the flushing code.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Collections;

namespace com.mivolix.pos.SetupPOS.util
{
	public class Log
	{
		/// <summary>
		/// A message passes when its level is at most Level. With Level WARN (4), TRACE, FATAL,
		/// ERROR and WARN pass, and INFO and DEBUG are dropped.
		/// </summary>
		public const int LOG_NONE			= 0;
		public const int LOG_TRACE			= 1;
		public const int LOG_FATAL			= 2;
		public const int LOG_ERROR			= 3;
		public const int LOG_WARN			= 4;
		public const int LOG_INFO			= 5;
		public const int LOG_DEBUG			= 6;
		public const int LOG_IGNORE			= 7;
		public const int LOG_ALL			= 8;
		//--------------------------------------------
		protected static Thread m_objLogThread = new Thread(new ThreadStart(ThreadRun));
		/// <summary>
		/// 30 s until LogThreadInterval changes it. The thread reads it before each sleep, so a
		/// change applies from the next wait.
		/// </summary>
		protected static TimeSpan m_objLogThreadInterval = new TimeSpan(0, 0, 30);
		private const int m_iMaxSpacing		= 100;
		private const int m_iMinSpacing		= 0;
		private static int m_iDefaultSpacing = 4;
		private static bool  m_bDisplayOnScreen		= false;
		private static bool m_bEnableDetails =true;
		private static string m_strFileNameOut	= "SetupPOS.log";
		/// <summary>
		/// When set, the next written line is preceded by a blank line and a date header. Start
		/// sets it, and so does each rotation.
		/// </summary>
		private static bool m_bFirstTime		= true;
		private static bool m_bIsNewLineOn		= true;
		/// <summary>
		/// With the default NONE no public method's messages pass, so anything logged before Start
		/// or a Level assignment is dropped.
		/// </summary>
		private static int m_iLogLevel		= Log.LOG_NONE;
		/// <summary>
		/// Pending file lines, shared by callers and the log thread. Every access locks the queue
		/// object itself.
		/// </summary>
		private static Queue m_objLogQueue	= new Queue();
		/// <summary>
		/// In bytes. The 100-byte default rotates the file as soon as it passes 100 bytes, until
		/// MaxSize sets a limit.
		/// </summary>
		private static long m_lMaxFileSize	= 100L;
		private static bool m_bSaveToFile	= true;
		private static int m_iSpacing		= Log.m_iMinSpacing;
		/// <summary>
		/// Shared by all callers, so overlapping Tick/Tock timings overwrite one another.
		/// </summary>
		private static DateTime objDateTime;

		//--------------------------------------------
		public static int Level 
		{
			get { return m_iLogLevel; }
			set
			{
				// Out-of-range values fall back to FATAL. For example, 9 becomes 2, which still
				// lets TRACE (1) messages through.
				if (value < Log.LOG_NONE || value > Log.LOG_ALL) 
				{
					value = Log.LOG_FATAL;
				}
				m_iLogLevel = value;
			}
		}

		public static bool PrintToFile 
		{
			get { return m_bSaveToFile; }
			set { m_bSaveToFile = value; }
		}

		/// <summary>Display the log messages on the screen?</summary>
		public static bool PrintToScreen 
		{
			get { return m_bDisplayOnScreen; }
			set { m_bDisplayOnScreen = value; }
		}

		/// <summary>The current integer value representing how many additional blank spaces are going to be added to the message.</summary>
		public static int Spacing 
		{
			get { return m_iSpacing; }
			set 
			{
				// Clamped to 0..100, so -5 becomes 0 and 250 becomes 100.
				if (value < Log.m_iMinSpacing) 
				{
					value = Log.m_iMinSpacing;
				}
				else 
				{
					if (value > Log.m_iMaxSpacing) 
					{
						value = Log.m_iMaxSpacing;
					}
				}
				m_iSpacing = value;
			}
		}

		public static int DefaultSpacing 
		{
			set { m_iDefaultSpacing = value; }
		}

		public static string FileName 
		{
			set 
			{
				if (value != null) 
				{
					Log.m_strFileNameOut = value;
				}
			}
		}

		/// <summary>How often message will be flushed to disk.</summary>
		public static int LogThreadInterval 
		{
			set 
			{
				// Milliseconds, clamped to 500 ms..24 h. The long tick constant makes the product
				// long, so it does not overflow.
				if (value < 500) 
				{
					value = 500;
				}
				if (value > 86400000) 
				{
					value = 86400000;
				}
				m_objLogThreadInterval = new TimeSpan(value * TimeSpan.TicksPerMillisecond);
			}
		}

		/// <summary>The maximum size of the log file in kb. Any unwritten log messages will not be included in the size.</summary>
		public static int MaxSize 
		{
			set 
			{
				// Zero or less turns file output off, and a positive value turns it on, overriding
				// PrintToFile. For example, 500 gives a limit of 500000 bytes.
				if (value <= 0) 
				{
					value = 0;
					Log.m_bSaveToFile = false;
				}
				else 
				{
					Log.m_bSaveToFile = true;
				}
				Log.m_lMaxFileSize = value * 1000;
			}
		}

		/// <summary>Should messages printed out to the console include a line termination?</summary>
		public static bool NewLine 
		{
			get { return m_bIsNewLineOn; }
			set { m_bIsNewLineOn = value; }
		}

		public static void DecreaseSpacing() 
		{
			// Steps down by DefaultSpacing (4 unless set) and stops at 0, so 2 becomes 0 rather
			// than -2.
			int iNewValue = m_iSpacing - m_iDefaultSpacing;
			if (iNewValue < m_iMinSpacing) 
			{
				iNewValue = m_iMinSpacing;
			}
			m_iSpacing = iNewValue;
		}

		public static void EnableDetails(bool enableDetailedInfo)
		{
			Log.m_bEnableDetails=enableDetailedInfo;
		}

		/// <summary>Alias for Error()</summary>
		public static void Err(Object input) 
		{
			Log.OutputData(input, Log.LOG_ERROR);
		}

		public static void Error(Object input) 
		{
			Log.OutputData(input, Log.LOG_ERROR);
		}

		public static void Fatal(Object input) 
		{
			Log.OutputData(input, Log.LOG_FATAL);
		}

		/// <summary>Return a string representation of the current fType level</summary>
		public static string GetLevelAsString() 
		{
			return Log.GetLevelAsString(Log.m_iLogLevel);
		}


		public static void Ignore(Object objInput) 
		{
			Log.OutputData(objInput, Log.LOG_IGNORE);
		}

		public static void IncreaseSpacing() 
		{
			// Steps up by DefaultSpacing and stops at 100, so 98 becomes 100.
			int iNewValue = m_iSpacing + m_iDefaultSpacing;
			if (iNewValue > m_iMaxSpacing) 
			{
				iNewValue = m_iMaxSpacing;
			}
			m_iSpacing = iNewValue;
		}

		/// <summary>Write a message to the log at fLog.LOG_INFO</summary>
		/// <param Name="objInput">The data to log</param>
		public static void Info(Object objInput) 
		{
			Log.OutputData(objInput, Log.LOG_INFO);
		}

		public static void Debug() 
		{
			// An empty string is not null, so this still writes a line with only the header.
			Log.Debug("");
		}

		public static void Debug(bool bInput) 
		{
			Log.Debug(bInput.ToString());
		}

		public static void Debug(sbyte byInput) 
		{
			Log.Debug(byInput.ToString());
		}

		public static void Debug(char cInput) 
		{
			Log.Debug(cInput.ToString());
		}

		/// <summary>Print the contents of the specified collection.</summary>
		/// <param Name="objInput">The input to display</param>
		public static void Debug(IDictionary objInput) 
		{
			// Logs the collection itself and then each key. Keys of any type are written as text.
			Log.Debug((ICollection) objInput);
			foreach (object strKey in objInput.Keys) 
			{
				Log.Debug("->" + strKey);
			}
		}

		public static void Debug(double dInput) 
		{
			Log.Debug(dInput.ToString());
		}

		public static void Debug(IEnumerator objInput) 
		{
			// Consumes the enumerator, leaving it at its end. Each item is prefixed with its
			// index, e.g. "0->first".
			int i = 0;
			while (objInput.MoveNext()) 
			{
				Log.OutputData(i++ + "->" + objInput.Current, Log.LOG_DEBUG);
			}
		}

		public static void Debug(float fInput) 
		{
			Log.Debug(fInput.ToString());
		}

		public static void Debug(int iInput) 
		{
			Log.Debug(Convert.ToString(iInput));
		}

		public static void Debug(long lInput) 
		{
			Log.Debug(Convert.ToString(lInput));
		}

		public static void Debug(object objInput) 
		{
			Log.OutputData(objInput, Log.LOG_DEBUG);
		}

		public static void Debug(object[] aobjInput) 
		{
			for (int i = 0; i < aobjInput.Length; i++) 
			{
				Log.OutputData(i + "->" + aobjInput[i], Log.LOG_DEBUG);
			}
		
		}

		public static void Debug(short sInput) 
		{
			Log.Debug(sInput.ToString());
		}


		public static void PrintSystemProperties() 
		{
			Log.OutputData("Printing System Properties - start", Log.LOG_TRACE);
			Log.OutputData("OS Name = " + System.Environment.OSVersion, Log.LOG_TRACE);
			Log.OutputData("CLR Version = " + System.Environment.Version, Log.LOG_TRACE);
			Log.OutputData("Current Directory = " + System.Environment.CurrentDirectory, Log.LOG_TRACE);
			Log.OutputData("Current Culture = " + System.Globalization.CultureInfo.CurrentCulture, Log.LOG_TRACE);
			Log.OutputData("Current UICulture = " + System.Globalization.CultureInfo.CurrentUICulture, Log.LOG_TRACE);
			Log.OutputData("Printing System Properties - end.", Log.LOG_TRACE);
		}
	
		public static void PrintStackTrace() 
		{
			// Writes straight to the console, whatever Level or PrintToScreen is. After the first
			// line, line n gets n-2 spaces and then "  -> ".
			bool bFirst = true;
			int iCount = 0;
			StackTrace st = new StackTrace(true);
			for (int i = 0;i < st.FrameCount;i++) 
			{
				StackFrame sf = st.GetFrame(i);
				// Frames from this file are skipped so the trace starts at the caller. The check
				// ignores case, like the one in OutputData. Frames without file info are skipped.
				if (sf.GetFileName() != null && !sf.GetFileName().ToLower().EndsWith("log.cs")) 
				{
					if (bFirst) 
					{
						bFirst = false;
					}
					else 
					{
						Console.Write(CreateSpacing(iCount++) + "  -> ");
					}
					// Uses the same class and method name extraction as OutputData.
					string strClassname = sf.GetFileName();
					strClassname = strClassname.Substring(strClassname.LastIndexOf(@"\") + 1);
					strClassname = strClassname.Substring(0, strClassname.LastIndexOf("."));
					string strMethodName = sf.GetMethod().ToString();
					strMethodName = strMethodName.Substring(strMethodName.IndexOf(" ") + 1);
					strMethodName = strMethodName.Substring(0, strMethodName.IndexOf("("));
					StringBuilder sb = new StringBuilder();
					sb.Append(strClassname);
					sb.Append(".");
					sb.Append(strMethodName);
					sb.Append("()");
					sb.Append("[");
					sb.Append(sf.GetFileLineNumber());
					sb.Append("]");
					Console.WriteLine(sb.ToString());
				}
			}
		}

		public static void PrintStackTrace(int iLevel) 
		{
			bool bFirst = true;
			int iCount = 0;
			StackTrace st = new StackTrace(true);
			for (int i = 0;i < st.FrameCount;i++) 
			{
				StackFrame sf = st.GetFrame(i);
				if (sf.GetFileName() != null && !sf.GetFileName().ToLower().EndsWith("log.cs")) 
				{
					// iLevel counts the frames printed. The check comes after printing, so 0 or
					// less still shows one frame, and 2 shows two.
					iLevel--;
					if (bFirst) 
					{
						bFirst = false;
					}
					else 
					{
						Console.Write(CreateSpacing(iCount++) + "  -> ");
					}
					string strClassname = sf.GetFileName();
					strClassname = strClassname.Substring(strClassname.LastIndexOf(@"\") + 1);
					strClassname = strClassname.Substring(0, strClassname.LastIndexOf("."));
					string strMethodName = sf.GetMethod().ToString();
					strMethodName = strMethodName.Substring(strMethodName.IndexOf(" ") + 1);
					strMethodName = strMethodName.Substring(0, strMethodName.IndexOf("("));
					StringBuilder sb = new StringBuilder();
					sb.Append(strClassname);
					sb.Append(".");
					sb.Append(strMethodName);
					sb.Append("()");
					sb.Append("[");
					sb.Append(sf.GetFileLineNumber());
					sb.Append("]");
					Console.WriteLine(sb.ToString());
					if (iLevel <= 0) 
					{
						break;
					}
				}
			}
		}

		public static void PrintStackTrace(System.Exception objThrowable) 
		{
			// Unlike the other overloads, this goes through the normal DEBUG path instead of the
			// console.
			Debug(objThrowable.ToString());
		}

		/// <summary>Write a message to the log at fLog.LOG_TRACE</summary>
		/// <param Name="objInput">The data to log</param>
		public static void Trace(Object objInput) 
		{
			OutputData(objInput, Log.LOG_TRACE);
		}

		/// <summary>Write a message to the log at fLog.LOG_WARN</summary>
		/// <param Name="objInput">The data to log</param>
		public static void Warn(Object objInput) 
		{
			Log.OutputData(objInput, Log.LOG_WARN);
		}

		/// <summary>Flushes the queue; a write error (an unwritable log file) is dropped, so neither the
		/// logging thread nor Stop ends the program.</summary>
		private static void FlushQueueQuietly() 
		{
			try 
			{
				FlushQueue();
			}
			catch (Exception) 
			{
			}
		}

		protected static void FlushQueue() 
		{
			// The lock is held for the whole write, so callers logging to file wait until the
			// flush ends.
			lock (Log.m_objLogQueue) 
			{
				// Returns before opening the file, so an empty queue never creates or touches it.
				if (Log.m_objLogQueue.Count <= 0) 
				{
					return ;
				}

				// Opened in append mode. I/O failures here or below propagate to
				// FlushQueueQuietly. Lines not yet dequeued stay queued for the next flush.
				System.IO.StreamWriter s = new StreamWriter(m_strFileNameOut,true);
				try 
				{
					while (Log.m_objLogQueue.Count > 0) 
					{
						// The size is read from disk before every line, so a rotation can happen
						// in the middle of a batch.
						System.IO.FileInfo f = new System.IO.FileInfo(Log.m_strFileNameOut);
						if (f.Length > Log.m_lMaxFileSize) 
						{
							// Only one backup is kept: the old .bak is deleted, then the writer is
							// closed so the file can be renamed. After the rename a fresh file is
							// opened.
							System.IO.FileInfo fB = new System.IO.FileInfo(Log.m_strFileNameOut + ".bak");
							if (fB.Exists) 
							{
								fB.Delete();
							}
							s.Flush();
							s.Close();
							f.MoveTo(Log.m_strFileNameOut + ".bak");
							s = new StreamWriter(m_strFileNameOut,true);
							Log.m_bFirstTime = true;
						}
						if (Log.m_bFirstTime) 
						{
							DateTime now = DateTime.Now;
							s.WriteLine();
							s.WriteLine(now.ToString("yyyy-MM-dd '@' HH:mm:ss"));
							Log.m_bFirstTime = false;
						}
						s.WriteLine((string) Log.m_objLogQueue.Dequeue());
					}
				}
				finally 
				{
					s.Close();
				}
			}
			return ; 
		}

		protected static void OutputData(Object objInput, int iLevel) 
		{
			// Null messages are dropped. Any exception while formatting or printing is swallowed
			// below, so this method never throws to its caller.
			if (objInput == null) 
			{
				return ;
			}
			try 
			{
				if (iLevel <= Log.m_iLogLevel) 
				{
					// No formatting is done when both outputs are off.
					if (Log.m_bDisplayOnScreen == true || Log.m_bSaveToFile == true) 
					{
						// With Spacing 0 and details on, a line looks like "WARN ->
						// AlphabeticComparator.GetLeaf()[72]: message".
						StringBuilder sbOutput = new StringBuilder("");
						sbOutput.Append(Log.GetLevelAsString(iLevel));
						sbOutput.Append(" -> ");
						sbOutput.Append(Log.CreateSpacing(Log.m_iSpacing));
						if (Log.m_bEnableDetails == true) 
						{
							// File and line need debug symbols. Without them every frame is
							// skipped and only ": " follows the indent.
							StackTrace st = new System.Diagnostics.StackTrace(true);
							for (int i = 0;i < st.FrameCount;i++) 
							{
								StackFrame sf = st.GetFrame(i);
								// Takes the first frame outside this file as the caller location.
								// Frames without file info return a null file name and are skipped.
								if (sf.GetFileName() != null && !sf.GetFileName().ToLower().EndsWith("log.cs")) 
								{
									// The class name is the text after the last backslash and
									// before the last dot, so C:\src\Foo.cs gives Foo.
									string strClassname = sf.GetFileName();
									strClassname = strClassname.Substring(strClassname.LastIndexOf(@"\") + 1);
									strClassname = strClassname.Substring(0, strClassname.LastIndexOf("."));
									// MethodBase.ToString gives the return type, a space and the
									// signature. "Void Run(Int32)" is cut down to Run.
									string strMethodName = sf.GetMethod().ToString();
									strMethodName = strMethodName.Substring(strMethodName.IndexOf(" ") + 1);
									strMethodName = strMethodName.Substring(0, strMethodName.IndexOf("("));
									sbOutput.Append(strClassname);
									sbOutput.Append(".");
									sbOutput.Append(strMethodName);
									sbOutput.Append("()");
									sbOutput.Append("[");
									sbOutput.Append(sf.GetFileLineNumber());
									sbOutput.Append("]");
									break;
								}
							}
							sbOutput.Append(": ");
						}
						sbOutput.Append(objInput.ToString());
						// Screen output is immediate and carries no time prefix. File output waits
						// for the next flush.
						if (Log.m_bDisplayOnScreen == true) 
						{
							if (Log.m_bIsNewLineOn == true) 
							{
								System.Console.Out.WriteLine(sbOutput.ToString());
							}
							else 
							{
								System.Console.Out.Write(sbOutput.ToString());
							}
						}
						if (Log.m_bSaveToFile == true) 
						{
							lock (Log.m_objLogQueue) 
							{
								// Only the file copy gets the leading millisecond count. It is
								// computed under the lock, so queue order matches stamp order.
								sbOutput.Insert(0, ((DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond).ToString() + " ");
								Log.m_objLogQueue.Enqueue(sbOutput.ToString());
							}
						}
					}
				}
			} 
			catch 
			{
			}
		}

		private static string CreateSpacing(int iNumSpaces) 
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0;i < iNumSpaces;i++) 
			{
				sb.Append(" ");
			}
			return sb.ToString();
		}

		private static string GetLevelAsString(int iLevel) 
		{
			switch (iLevel) 
			{
				case LOG_NONE:
					return "NONE";
				case LOG_TRACE:
					return "TRACE";
				case LOG_FATAL:
					return "FATAL";
				case LOG_ERROR:
					return "ERROR";
				case LOG_WARN:
					return "WARN";
				case LOG_INFO:
					return "INFO";
				case LOG_DEBUG:
					return "DEBUG";
				case LOG_IGNORE:
					return "IGNORE";
				case LOG_ALL:
					return "ALL";
				default :
					return "UNKNOWN";
			}
		}

		public static void Start() 
		{ 
			// Forces a date header at the top of the first flushed batch.
			m_bFirstTime = true;
			com.mivolix.pos.SetupPOS.prop.SetupPOSProps objProperties = com.mivolix.pos.SetupPOS.prop.SetupPOSProps.Instance;
			try 
			{
				// Settings are applied in order. If one read throws SetupPOSException, the later
				// ones keep their current values. With the default level NONE, the warning itself
				// is dropped.
				FileName = objProperties.GetString("Log.FileName");
				MaxSize = objProperties.GetInt("Log.Size");
				Level = objProperties.GetInt("Log.Level");
			}
			catch (SetupPOSException e) 
			{
				Warn(e);
			}
			finally 
			{
				objProperties.Release();
			}
			// The thread starts only after the settings above, so its first flush uses the
			// configured file name and size.
			m_objLogThread.Priority = ThreadPriority.BelowNormal;
			m_objLogThread.Name = "SetupPOSLogThread";
			m_objLogThread.Start();
		}
		public static void Stop() 
		{ 
			// Flushes before aborting, so pending lines are written even while the thread sleeps.
			// The thread's finally then flushes whatever arrived since.
			FlushQueueQuietly();
			if (m_objLogThread.IsAlive) 
			{
				m_objLogThread.Abort();
			}
		}
		public static void Tick() 
		{ 
			objDateTime = DateTime.Now;
		}

		public static void Tock(string strMessage) 
		{
			// Measures from the latest Tick and logs at TRACE.
			TimeSpan ts = DateTime.Now.Subtract(objDateTime);
			// TimeSpan.TotalMilliseconds covers the whole interval. For example, 1.2 s shows as
			// 1200 ms.
			Log.Trace(strMessage + "=> " + (long) ts.TotalMilliseconds + " ms"); 
		}

		/// <summary>
		/// Flushes and sleeps until aborted. The abort is caught here, and the finally writes what
		/// is left.
		/// </summary>
		private static void ThreadRun() 
		{
			try 
			{
				while (true) 
				{
					FlushQueueQuietly();
					Thread.Sleep(m_objLogThreadInterval);
				}
			}
			catch (ThreadAbortException) 
			{
				return;
			}
			finally 
			{
				FlushQueueQuietly();
			}
		}
	}
}
