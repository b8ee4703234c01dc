// Stand-in for the print system, not the real product: the IPP operations that libcups sends for
// the one printer, its jobs, and their delivery to the printer stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrintServer
{
	public class Spooler
	{
		// IPP operations, status codes, delimiter and value tags (RFC 8010/8011, CUPS extensions).
		private const int OP_PRINT_JOB = 0x0002, OP_CREATE_JOB = 0x0005, OP_SEND_DOCUMENT = 0x0006,
			OP_CANCEL_JOB = 0x0008, OP_GET_JOB_ATTRIBUTES = 0x0009, OP_GET_JOBS = 0x000A,
			OP_GET_PRINTER_ATTRIBUTES = 0x000B, OP_PURGE_JOBS = 0x0012, OP_CUPS_GET_DEFAULT = 0x4001,
			OP_CUPS_GET_PRINTERS = 0x4002;
		private const int STATUS_OK = 0x0000, STATUS_NOT_FOUND = 0x0406, STATUS_NOT_SUPPORTED = 0x0501;
		private const byte GROUP_OPERATION = 0x01, GROUP_JOB = 0x02, GROUP_END = 0x03, GROUP_PRINTER = 0x04;
		private const byte TAG_INTEGER = 0x21, TAG_BOOLEAN = 0x22, TAG_ENUM = 0x23, TAG_TEXT = 0x41,
			TAG_NAME = 0x42, TAG_KEYWORD = 0x44, TAG_URI = 0x45, TAG_CHARSET = 0x47, TAG_LANGUAGE = 0x48,
			TAG_MIME = 0x49;
		// job-state values
		private const int JOB_PENDING = 3, JOB_PROCESSING = 5, JOB_CANCELED = 7, JOB_COMPLETED = 9;

		private class Job
		{
			public int Id;
			public string Name = "";
			public string User = "";
			public int State = JOB_PENDING;
			public bool Ready;
			public long Created, Processing, Completed;
			public readonly MemoryStream Document = new MemoryStream();
		}

		public readonly string Printer;
		private readonly string m_strUri;
		private readonly string m_strDevice;
		private readonly string m_strControl;
		private readonly Action<string> m_fnLog;
		private readonly List<Job> m_listJobs = new List<Job>();
		private string m_strReason = "none";

		public Spooler(string strPrinter, string strUri, string strDevice, string strControl, Action<string> fnLog)
		{
			Printer = strPrinter;
			m_strUri = strUri;
			m_strDevice = strDevice;
			m_strControl = strControl;
			m_fnLog = fnLog;
		}

		/// <summary>A plain PPD for a monochrome 80 mm roll printer.</summary>
		public string Ppd()
		{
			return "*PPD-Adobe: \"4.3\"\n*FormatVersion: \"4.3\"\n*FileVersion: \"1.0\"\n*LanguageVersion: English\n"
				+ "*LanguageEncoding: ISOLatin1\n*PCFileName: \"STANDIN.PPD\"\n*Manufacturer: \"Stand-in\"\n"
				+ "*Product: \"(Receipt printer)\"\n*ModelName: \"Receipt printer stand-in\"\n"
				+ "*ShortNickName: \"Receipt printer stand-in\"\n*NickName: \"Receipt printer stand-in\"\n"
				+ "*PSVersion: \"(3010.000) 0\"\n*LanguageLevel: \"3\"\n*ColorDevice: False\n*DefaultColorSpace: Gray\n"
				+ "*FileSystem: False\n*Throughput: \"1\"\n*LandscapeOrientation: Plus90\n*TTRasterizer: Type42\n"
				+ "*OpenUI *PageSize/Media Size: PickOne\n*OrderDependency: 10 AnySetup *PageSize\n*DefaultPageSize: Roll80\n"
				+ "*PageSize Roll80/80 x 297 mm: \"<</PageSize[227 842]>>setpagedevice\"\n*CloseUI: *PageSize\n"
				+ "*OpenUI *PageRegion: PickOne\n*OrderDependency: 10 AnySetup *PageRegion\n*DefaultPageRegion: Roll80\n"
				+ "*PageRegion Roll80/80 x 297 mm: \"<</PageSize[227 842]>>setpagedevice\"\n*CloseUI: *PageRegion\n"
				+ "*DefaultImageableArea: Roll80\n*ImageableArea Roll80/80 x 297 mm: \"0 0 227 842\"\n"
				+ "*DefaultPaperDimension: Roll80\n*PaperDimension Roll80/80 x 297 mm: \"227 842\"\n"
				+ "*OpenUI *Resolution/Resolution: PickOne\n*OrderDependency: 10 AnySetup *Resolution\n*DefaultResolution: 180dpi\n"
				+ "*Resolution 180dpi/180 dpi: \"<</HWResolution[180 180]>>setpagedevice\"\n*CloseUI: *Resolution\n";
		}

		/// <summary>One IPP request; the response.</summary>
		public byte[] Handle(byte[] abyRequest)
		{
			int iOperation = abyRequest[2] << 8 | abyRequest[3];
			Dictionary<string, List<byte[]>> mapAttr = new Dictionary<string, List<byte[]>>();
			int iData = Parse(abyRequest, mapAttr);
			MemoryStream objOut = new MemoryStream();
			objOut.Write(abyRequest, 0, 2);
			objOut.WriteByte(0);
			objOut.WriteByte(0);
			objOut.Write(abyRequest, 4, 4);
			objOut.WriteByte(GROUP_OPERATION);
			Attr(objOut, TAG_CHARSET, "attributes-charset", "utf-8");
			Attr(objOut, TAG_LANGUAGE, "attributes-natural-language", "en");
			int iStatus = STATUS_OK;
			lock (m_listJobs)
			{
				Job objJob = m_listJobs.Find(j => j.Id == Integer(mapAttr, "job-id", -1));
				switch (iOperation)
				{
					case OP_CUPS_GET_DEFAULT:
					case OP_CUPS_GET_PRINTERS:
						PrinterGroup(objOut);
						break;
					case OP_GET_PRINTER_ATTRIBUTES:
						if (Text(mapAttr, "printer-uri") != null && !Text(mapAttr, "printer-uri").EndsWith(m_strUri.Substring(m_strUri.IndexOf("/printers/"))))
						{
							iStatus = STATUS_NOT_FOUND;
							break;
						}
						PrinterGroup(objOut);
						break;
					case OP_PRINT_JOB:
					case OP_CREATE_JOB:
						objJob = new Job { Id = m_listJobs.Count + 1, Name = Text(mapAttr, "job-name") ?? "",
							User = Text(mapAttr, "requesting-user-name") ?? "", Created = Now() };
						m_listJobs.Add(objJob);
						if (iOperation == OP_PRINT_JOB)
						{
							objJob.Document.Write(abyRequest, iData, abyRequest.Length - iData);
							objJob.Ready = true;
						}
						m_fnLog("job " + objJob.Id + " received");
						JobGroup(objOut, objJob);
						break;
					case OP_SEND_DOCUMENT:
						if (objJob == null || objJob.Ready)
						{
							iStatus = STATUS_NOT_FOUND;
							break;
						}
						objJob.Document.Write(abyRequest, iData, abyRequest.Length - iData);
						objJob.Ready = Integer(mapAttr, "last-document", 0) != 0;
						JobGroup(objOut, objJob);
						break;
					case OP_GET_JOB_ATTRIBUTES:
						if (objJob == null)
						{
							iStatus = STATUS_NOT_FOUND;
							break;
						}
						JobGroup(objOut, objJob);
						break;
					case OP_GET_JOBS:
						string strWhich = Text(mapAttr, "which-jobs") ?? "not-completed";
						foreach (Job objEach in m_listJobs)
						{
							bool bDone = objEach.State >= JOB_CANCELED;
							if (strWhich == "all" || bDone == (strWhich == "completed"))
							{
								JobGroup(objOut, objEach);
							}
						}
						break;
					case OP_CANCEL_JOB:
					case OP_PURGE_JOBS:
						foreach (Job objEach in m_listJobs)
						{
							if (objEach.State < JOB_CANCELED && (iOperation == OP_PURGE_JOBS || objEach == objJob))
							{
								objEach.State = JOB_CANCELED;
								objEach.Completed = Now();
								m_fnLog("job " + objEach.Id + " canceled");
							}
						}
						break;
					default:
						iStatus = STATUS_NOT_SUPPORTED;
						break;
				}
			}
			objOut.WriteByte(GROUP_END);
			byte[] abyResponse = objOut.ToArray();
			abyResponse[2] = (byte)(iStatus >> 8);
			abyResponse[3] = (byte)iStatus;
			return abyResponse;
		}

		/// <summary>Hands each complete job to the printer, in order, once the printer reports no error.</summary>
		public void Run()
		{
			while (true)
			{
				Job objJob;
				lock (m_listJobs)
				{
					objJob = m_listJobs.Find(j => j.Ready && j.State < JOB_CANCELED);
				}
				if (objJob == null)
				{
					Thread.Sleep(100);
					continue;
				}
				string strStatus = Command(m_strControl, "status\n");
				string strReason = strStatus == null || !strStatus.StartsWith("OK ") || strStatus.Contains("power off") ? "offline-report"
					: strStatus.Contains("cover open") ? "cover-open-error"
					: strStatus.Contains("paper out") ? "media-empty-error"
					: strStatus.Contains("offline on") ? "offline-report" : "none";
				lock (m_listJobs)
				{
					m_strReason = strReason;
					if (objJob.State < JOB_CANCELED)
					{
						objJob.State = JOB_PROCESSING;
						objJob.Processing = Now();
					}
				}
				if (strReason == "none" && Command(m_strDevice, objJob.Document.ToArray()) != null)
				{
					lock (m_listJobs)
					{
						if (objJob.State < JOB_CANCELED)
						{
							objJob.State = JOB_COMPLETED;
							objJob.Completed = Now();
							m_fnLog("job " + objJob.Id + " printed, " + objJob.Document.Length + " bytes");
						}
					}
					continue;
				}
				Thread.Sleep(500);
			}
		}

		/// <summary>Sends the text (a line command) or bytes (a document) to HOST:PORT; the first line
		/// of the reply to a text, "" after a document; null when the peer can't be reached.</summary>
		private static string Command(string strAddress, object objData)
		{
			int iColon = strAddress.LastIndexOf(':');
			try
			{
				using (TcpClient objClient = new TcpClient())
				{
					objClient.ReceiveTimeout = 2000;
					objClient.Connect(strAddress.Substring(0, iColon), int.Parse(strAddress.Substring(iColon + 1)));
					NetworkStream objStream = objClient.GetStream();
					byte[] abyData = objData as byte[] ?? Encoding.ASCII.GetBytes((string)objData);
					objStream.Write(abyData, 0, abyData.Length);
					return objData is string ? new StreamReader(objStream, Encoding.ASCII).ReadLine() : "";
				}
			}
			catch (Exception e) when (e is SocketException || e is IOException)
			{
				return null;
			}
		}

		private void PrinterGroup(MemoryStream objOut)
		{
			int iQueued = m_listJobs.FindAll(j => j.State < JOB_CANCELED).Count;
			objOut.WriteByte(GROUP_PRINTER);
			Attr(objOut, TAG_NAME, "printer-name", Printer);
			Attr(objOut, TAG_URI, "printer-uri-supported", m_strUri);
			Attr(objOut, TAG_KEYWORD, "uri-security-supported", "none");
			Attr(objOut, TAG_KEYWORD, "uri-authentication-supported", "none");
			Attr(objOut, TAG_URI, "device-uri", "socket://" + m_strDevice);
			Attr(objOut, TAG_TEXT, "printer-info", Printer);
			Attr(objOut, TAG_TEXT, "printer-location", "");
			Attr(objOut, TAG_TEXT, "printer-make-and-model", "Receipt printer stand-in");
			Attr(objOut, TAG_ENUM, "printer-state", m_strReason != "none" ? 5 : iQueued > 0 ? 4 : 3);
			Attr(objOut, TAG_KEYWORD, "printer-state-reasons", m_strReason);
			Attr(objOut, TAG_BOOLEAN, "printer-is-accepting-jobs", true);
			Attr(objOut, TAG_BOOLEAN, "printer-is-shared", false);
			Attr(objOut, TAG_ENUM, "printer-type", 0x4);
			Attr(objOut, TAG_INTEGER, "queued-job-count", iQueued);
			Attr(objOut, TAG_INTEGER, "printer-up-time", (int)Now());
			Attr(objOut, TAG_KEYWORD, "ipp-versions-supported", "1.0", "1.1", "2.0");
			Attr(objOut, TAG_ENUM, "operations-supported", OP_PRINT_JOB, OP_CREATE_JOB, OP_SEND_DOCUMENT, OP_CANCEL_JOB,
				OP_GET_JOB_ATTRIBUTES, OP_GET_JOBS, OP_GET_PRINTER_ATTRIBUTES, OP_PURGE_JOBS);
			Attr(objOut, TAG_CHARSET, "charset-configured", "utf-8");
			Attr(objOut, TAG_CHARSET, "charset-supported", "utf-8");
			Attr(objOut, TAG_LANGUAGE, "natural-language-configured", "en");
			Attr(objOut, TAG_LANGUAGE, "generated-natural-language-supported", "en");
			Attr(objOut, TAG_MIME, "document-format-default", "application/octet-stream");
			Attr(objOut, TAG_MIME, "document-format-supported", "application/octet-stream", "application/postscript");
			Attr(objOut, TAG_KEYWORD, "pdl-override-supported", "not-attempted");
			Attr(objOut, TAG_BOOLEAN, "multiple-document-jobs-supported", true);
		}

		private void JobGroup(MemoryStream objOut, Job objJob)
		{
			objOut.WriteByte(GROUP_JOB);
			Attr(objOut, TAG_INTEGER, "job-id", objJob.Id);
			Attr(objOut, TAG_URI, "job-uri", m_strUri.Substring(0, m_strUri.IndexOf("/printers/")) + "/jobs/" + objJob.Id);
			Attr(objOut, TAG_URI, "job-printer-uri", m_strUri);
			Attr(objOut, TAG_ENUM, "job-state", objJob.State);
			Attr(objOut, TAG_KEYWORD, "job-state-reasons", objJob.State == JOB_COMPLETED ? "job-completed-successfully"
				: objJob.State == JOB_CANCELED ? "job-canceled-by-user" : "none");
			Attr(objOut, TAG_NAME, "job-name", objJob.Name);
			Attr(objOut, TAG_NAME, "job-originating-user-name", objJob.User);
			Attr(objOut, TAG_MIME, "document-format", "application/octet-stream");
			Attr(objOut, TAG_INTEGER, "job-priority", 50);
			Attr(objOut, TAG_INTEGER, "job-k-octets", (int)((objJob.Document.Length + 1023) / 1024));
			Attr(objOut, TAG_INTEGER, "time-at-creation", (int)objJob.Created);
			Attr(objOut, TAG_INTEGER, "time-at-processing", (int)objJob.Processing);
			Attr(objOut, TAG_INTEGER, "time-at-completed", (int)objJob.Completed);
		}

		private static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Writes one attribute with one value or more (strings, integers or booleans).</summary>
		private static void Attr(MemoryStream objOut, byte byTag, string strName, params object[] aobjValue)
		{
			for (int i = 0; i < aobjValue.Length; i++)
			{
				byte[] abyName = Encoding.UTF8.GetBytes(i == 0 ? strName : "");
				byte[] abyValue = aobjValue[i] is bool ? new byte[] { (byte)((bool)aobjValue[i] ? 1 : 0) }
					: aobjValue[i] is int ? BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder((int)aobjValue[i]))
					: Encoding.UTF8.GetBytes((string)aobjValue[i]);
				objOut.WriteByte(byTag);
				objOut.WriteByte((byte)(abyName.Length >> 8));
				objOut.WriteByte((byte)abyName.Length);
				objOut.Write(abyName, 0, abyName.Length);
				objOut.WriteByte((byte)(abyValue.Length >> 8));
				objOut.WriteByte((byte)abyValue.Length);
				objOut.Write(abyValue, 0, abyValue.Length);
			}
		}

		/// <summary>Reads the attributes of a request (every group); the offset of the document data after them.</summary>
		private static int Parse(byte[] abyRequest, Dictionary<string, List<byte[]>> mapAttr)
		{
			int i = 8;
			string strName = null;
			while (i < abyRequest.Length)
			{
				byte byTag = abyRequest[i++];
				if (byTag == GROUP_END)
				{
					break;
				}
				if (byTag < 0x10)
				{
					continue;
				}
				int iNameLength = abyRequest[i] << 8 | abyRequest[i + 1];
				if (iNameLength > 0)
				{
					strName = Encoding.UTF8.GetString(abyRequest, i + 2, iNameLength);
				}
				i += 2 + iNameLength;
				int iValueLength = abyRequest[i] << 8 | abyRequest[i + 1];
				byte[] abyValue = new byte[iValueLength];
				Array.Copy(abyRequest, i + 2, abyValue, 0, iValueLength);
				i += 2 + iValueLength;
				if (!mapAttr.ContainsKey(strName))
				{
					mapAttr[strName] = new List<byte[]>();
				}
				mapAttr[strName].Add(abyValue);
			}
			return i;
		}

		private static string Text(Dictionary<string, List<byte[]>> mapAttr, string strName)
		{
			return mapAttr.ContainsKey(strName) ? Encoding.UTF8.GetString(mapAttr[strName][0]) : null;
		}

		/// <summary>An integer, enum or boolean value.</summary>
		private static int Integer(Dictionary<string, List<byte[]>> mapAttr, string strName, int iDefault)
		{
			if (!mapAttr.ContainsKey(strName))
			{
				return iDefault;
			}
			int iValue = 0;
			foreach (byte by in mapAttr[strName][0])
			{
				iValue = iValue << 8 | by;
			}
			return iValue;
		}
	}
}
