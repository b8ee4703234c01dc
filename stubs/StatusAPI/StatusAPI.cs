// Stand-in for the printer driver's status API (namespace com.mivolix.pos.driver), not the real
// product: only the members that the samples Program09 (024) and Program14 (043) call, written from
// those callers. It watches a printer that the print system lists (libcups, reached as the samples'
// PrintDocument reaches it: CUPS_SERVER) and asks the printer stand-in (stubs/PrinterDevice) for its
// state through its control port's "status" line command, at the address in the environment value
// STATUSAPI_PRINTER ("127.0.0.1:9191" when unset). The status callback reports the printer's errors
// (cover open, paper out, no answer when the printer is off or unreachable) and PRINT_SUCCESS once a
// job sent to that printer after SetStatusBack is completed by the print system while the printer
// has no error. LockPrinter is an exclusive lock between processes on the printer: flock(2) on the
// file "com.mivolix.pos.driver.<address>.lock" in the temporary folder, <address> being the printer's
// STATUSAPI_PRINTER address with '-' for ':'.
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace com.mivolix.pos.driver
{
	/// <summary>What OpenMonPrinter opens; the samples spell it both ways.</summary>
	public enum OpenType
	{
		PRINTER = 0,
		Printer = PRINTER,
	}

	/// <summary>Results of the calls; the samples spell SUCCESS both ways.</summary>
	public enum ErrorCode
	{
		SUCCESS = 0,
		Success = SUCCESS,
		/// <summary>The print system lists no printer of that name.</summary>
		ERR_PRINTER_NAME = -1,
		/// <summary>A printer is already open on this instance.</summary>
		ERR_OPENED = -2,
		/// <summary>No printer is open on this instance (or the status callback is not set).</summary>
		ERR_NOT_OPEN = -3,
		/// <summary>The lock was not had within the timeout.</summary>
		ERR_TIMEOUT = -4,
		/// <summary>The printer is not locked by this instance, or the lock file can't be had.</summary>
		ERR_LOCK = -5,
	}

	/// <summary>Status flags handed to the status callback.</summary>
	[Flags]
	public enum ASB
	{
		NO_RESPONSE = 0x01,
		PRINT_SUCCESS = 0x02,
		COVER_OPEN = 0x04,
		CUTTER = 0x08,
		RECEIPT_EMPTY = 0x10,
	}

	public class StatusAPI
	{
		public delegate void StatusCallbackHandler(ASB status);

		/// <summary>Raised on the monitor's own thread while the status callback is set.</summary>
		public event StatusCallbackHandler StatusCallback;

		private const int POLL_INTERVAL = 200;
		private const int IPP_JOB_COMPLETED = 9;

		private string m_strPrinter;
		private Thread m_objMonitor;
		private volatile bool m_bMonitor;
		private FileStream m_objLock;

		/// <summary>True while a printer is open for monitoring.</summary>
		public bool IsValid
		{
			get { return m_strPrinter != null; }
		}

		public ErrorCode OpenMonPrinter(OpenType type, string printerName)
		{
			if (m_strPrinter != null)
			{
				return ErrorCode.ERR_OPENED;
			}
			IntPtr pDest = cupsGetNamedDest(IntPtr.Zero, printerName, null);
			if (pDest == IntPtr.Zero)
			{
				return ErrorCode.ERR_PRINTER_NAME;
			}
			cupsFreeDests(1, pDest);
			m_strPrinter = printerName;
			return ErrorCode.SUCCESS;
		}

		public ErrorCode CloseMonPrinter()
		{
			if (m_strPrinter == null)
			{
				return ErrorCode.ERR_NOT_OPEN;
			}
			CancelStatusBack();
			UnlockPrinter();
			m_strPrinter = null;
			return ErrorCode.SUCCESS;
		}

		/// <summary>Starts the status callback: the printer's state is read every 200 ms and each
		/// change is handed to StatusCallback.</summary>
		public ErrorCode SetStatusBack()
		{
			if (m_strPrinter == null || m_objMonitor != null)
			{
				return ErrorCode.ERR_NOT_OPEN;
			}
			int iLastJob = LastJob(m_strPrinter, -1);
			m_bMonitor = true;
			m_objMonitor = new Thread(() => Monitor(m_strPrinter, iLastJob));
			m_objMonitor.IsBackground = true;
			m_objMonitor.Start();
			return ErrorCode.SUCCESS;
		}

		public ErrorCode CancelStatusBack()
		{
			if (m_objMonitor == null)
			{
				return ErrorCode.ERR_NOT_OPEN;
			}
			m_bMonitor = false;
			if (m_objMonitor != Thread.CurrentThread)
			{
				m_objMonitor.Join();
			}
			m_objMonitor = null;
			return ErrorCode.SUCCESS;
		}

		/// <summary>Clears the error: the jobs that the printer's error holds in the print system are
		/// cancelled.</summary>
		public ErrorCode CancelError()
		{
			if (m_strPrinter == null)
			{
				return ErrorCode.ERR_NOT_OPEN;
			}
			cupsCancelJob(m_strPrinter, -1);
			return ErrorCode.SUCCESS;
		}

		/// <summary>Takes the printer's lock, waiting up to timeout milliseconds while another holder has it.</summary>
		public ErrorCode LockPrinter(int timeout)
		{
			if (m_strPrinter == null)
			{
				return ErrorCode.ERR_NOT_OPEN;
			}
			if (m_objLock != null)
			{
				return ErrorCode.SUCCESS;
			}
			string strFile = Path.Combine(Path.GetTempPath(), "com.mivolix.pos.driver." + PrinterAddress().Replace(':', '-') + ".lock");
			FileStream objFile;
			try
			{
				objFile = new FileStream(strFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			}
			catch (IOException)
			{
				return ErrorCode.ERR_LOCK;
			}
			int iFd = objFile.SafeFileHandle.DangerousGetHandle().ToInt32();
			DateTime end = DateTime.UtcNow.AddMilliseconds(timeout);
			while (flock(iFd, LOCK_EX | LOCK_NB) != 0)
			{
				if (DateTime.UtcNow >= end)
				{
					objFile.Dispose();
					return ErrorCode.ERR_TIMEOUT;
				}
				Thread.Sleep(1);
			}
			m_objLock = objFile;
			return ErrorCode.SUCCESS;
		}

		public ErrorCode UnlockPrinter()
		{
			if (m_objLock == null)
			{
				return ErrorCode.ERR_LOCK;
			}
			// Closing the file drops the flock.
			m_objLock.Dispose();
			m_objLock = null;
			return ErrorCode.SUCCESS;
		}

		private void Monitor(string strPrinter, int iLastJob)
		{
			ASB last = 0;
			bool bFirst = true;
			while (m_bMonitor)
			{
				ASB status = PrinterStatus();
				if (status == 0 && LastJob(strPrinter, IPP_JOB_COMPLETED) > iLastJob)
				{
					status = ASB.PRINT_SUCCESS;
				}
				if (bFirst || status != last)
				{
					bFirst = false;
					last = status;
					StatusCallbackHandler handler = StatusCallback;
					if (handler != null)
					{
						handler(status);
					}
				}
				Thread.Sleep(POLL_INTERVAL);
			}
		}

		/// <summary>The printer's error flags from its "status" reply ("OK power on offline off cover close
		/// paper ok drawer close"); NO_RESPONSE when it is off or does not answer.</summary>
		private static ASB PrinterStatus()
		{
			string strSetting = PrinterAddress();
			int iColon = strSetting.LastIndexOf(':');
			string strReply;
			try
			{
				using (TcpClient objClient = new TcpClient())
				{
					objClient.ReceiveTimeout = 2000;
					objClient.Connect(strSetting.Substring(0, iColon), int.Parse(strSetting.Substring(iColon + 1)));
					NetworkStream objStream = objClient.GetStream();
					byte[] abyCommand = Encoding.ASCII.GetBytes("status\n");
					objStream.Write(abyCommand, 0, abyCommand.Length);
					strReply = new StreamReader(objStream, Encoding.ASCII).ReadLine();
				}
			}
			catch (Exception e) when (e is SocketException || e is IOException)
			{
				return ASB.NO_RESPONSE;
			}
			if (strReply == null || !strReply.StartsWith("OK ") || strReply.Contains("power off"))
			{
				return ASB.NO_RESPONSE;
			}
			ASB status = 0;
			if (strReply.Contains("cover open"))
			{
				status |= ASB.COVER_OPEN;
			}
			if (strReply.Contains("paper out"))
			{
				status |= ASB.RECEIPT_EMPTY;
			}
			return status;
		}

		/// <summary>The printer's control port, HOST:PORT.</summary>
		private static string PrinterAddress()
		{
			string strSetting = Environment.GetEnvironmentVariable("STATUSAPI_PRINTER");
			return string.IsNullOrEmpty(strSetting) ? "127.0.0.1:9191" : strSetting;
		}

		/// <summary>The highest id among the printer's jobs in the print system that are in the given
		/// state (-1: any state); 0 when there is none.</summary>
		private static int LastJob(string strPrinter, int iState)
		{
			IntPtr pJobs;
			int iCount = cupsGetJobs(out pJobs, strPrinter, 0, -1);
			int iLast = 0;
			int iSize = Marshal.SizeOf(typeof(CupsJob));
			for (int i = 0; i < iCount; i++)
			{
				CupsJob job = (CupsJob)Marshal.PtrToStructure(new IntPtr(pJobs.ToInt64() + i * iSize), typeof(CupsJob));
				if ((iState == -1 || job.state == iState) && job.id > iLast)
				{
					iLast = job.id;
				}
			}
			if (iCount > 0)
			{
				cupsFreeJobs(iCount, pJobs);
			}
			return iLast;
		}

		private const int LOCK_EX = 2;
		private const int LOCK_NB = 4;

		[DllImport("libc", SetLastError = true)]
		private static extern int flock(int fd, int operation);

		/// <summary>libcups' cups_job_t.</summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct CupsJob
		{
			public int id;
			public IntPtr dest;
			public IntPtr title;
			public IntPtr user;
			public IntPtr format;
			public int state;
			public int size;
			public int priority;
			public long completed_time;
			public long creation_time;
			public long processing_time;
		}

		[DllImport("libcups")]
		private static extern IntPtr cupsGetNamedDest(IntPtr http, string name, string instance);

		[DllImport("libcups")]
		private static extern void cupsFreeDests(int num_dests, IntPtr dests);

		[DllImport("libcups")]
		private static extern int cupsGetJobs(out IntPtr jobs, string name, int myjobs, int whichjobs);

		[DllImport("libcups")]
		private static extern void cupsFreeJobs(int num_jobs, IntPtr jobs);

		[DllImport("libcups")]
		private static extern int cupsCancelJob(string name, int job_id);
	}
}
