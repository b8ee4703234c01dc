// Stand-in for the print system (a CUPS server), not the real product: a console program that the
// CUPS client library (libcups, which Mono's System.Drawing.Printing uses) reaches through the
// environment value CUPS_SERVER=127.0.0.1:<port>. It speaks the part of IPP over HTTP that libcups
// uses to list printers, fetch a printer's PPD, submit, list and cancel jobs, and lists one printer,
// whose name may hold spaces. Each job's document is handed to the printer stand-in
// (stubs/PrinterDevice) on its data port once the printer's control port answers "status" with no
// error (while it reports cover open, paper out, offline or power off the job waits), so it lands in
// the printer stand-in's record.
//
// PrintServer.exe [--address 127.0.0.1] [--port 8631] [--printer "MIVOLIX TM-T88V Receipt"]
//                 [--device 127.0.0.1:9100] [--control 127.0.0.1:9191] [--time-limit 600] [--ignore-stdin]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrintServer
{
	public static class Program
	{
		private static Dictionary<string, string> s_mapOption;

		public static int Main(string[] astrArgs)
		{
			s_mapOption = new Dictionary<string, string>
			{
				{ "address", "127.0.0.1" }, { "port", "8631" }, { "printer", "MIVOLIX TM-T88V Receipt" },
				{ "device", "127.0.0.1:9100" }, { "control", "127.0.0.1:9191" }, { "time-limit", "600" },
			};
			bool bIgnoreStdin = false;
			for (int i = 0; i < astrArgs.Length; i++)
			{
				string strName = astrArgs[i].StartsWith("--") ? astrArgs[i].Substring(2) : null;
				if (strName == "ignore-stdin")
				{
					bIgnoreStdin = true;
				}
				else if (strName != null && s_mapOption.ContainsKey(strName) && i + 1 < astrArgs.Length)
				{
					s_mapOption[strName] = astrArgs[++i];
				}
				else
				{
					Console.Error.WriteLine("usage: PrintServer.exe [--address A] [--port N] [--printer NAME] [--device HOST:PORT]"
						+ " [--control HOST:PORT] [--time-limit SECONDS] [--ignore-stdin]");
					return 2;
				}
			}

			TcpListener objListener;
			try
			{
				objListener = new TcpListener(IPAddress.Parse(s_mapOption["address"]), int.Parse(s_mapOption["port"]));
				objListener.Start();
			}
			catch (SocketException e)
			{
				Console.Error.WriteLine("PrintServer: cannot listen: " + e.Message);
				return 1;
			}
			Spooler objSpooler = new Spooler(s_mapOption["printer"],
				"ipp://" + s_mapOption["address"] + ":" + s_mapOption["port"] + "/printers/" + Uri.EscapeDataString(s_mapOption["printer"]),
				s_mapOption["device"], s_mapOption["control"], Console.WriteLine);

			StartThread(() =>
			{
				while (true)
				{
					TcpClient objClient = objListener.AcceptTcpClient();
					StartThread(() => new HttpConnection(objClient, objSpooler).Run());
				}
			});
			StartThread(objSpooler.Run);
			if (!bIgnoreStdin)
			{
				StartThread(() =>
				{
					while (Console.In.ReadLine() != null)
					{
					}
					// stdin closed: whoever started the stand-in is gone.
					Environment.Exit(0);
				});
			}

			Console.WriteLine("PrintServer listening: CUPS_SERVER=" + s_mapOption["address"] + ":" + s_mapOption["port"]
				+ ", printer \"" + s_mapOption["printer"] + "\" on " + s_mapOption["device"] + " (control " + s_mapOption["control"] + ")");

			// The time limit ends the program whatever else happens, so no run leaves it behind.
			Thread.Sleep(TimeSpan.FromSeconds(int.Parse(s_mapOption["time-limit"])));
			Console.WriteLine("PrintServer: time limit reached");
			Environment.Exit(0);
			return 0;
		}

		private static void StartThread(ThreadStart objStart)
		{
			new Thread(objStart) { IsBackground = true }.Start();
		}
	}

	/// <summary>One HTTP connection from libcups: IPP requests (POST), the PPD (GET /printers/NAME.ppd).</summary>
	public class HttpConnection
	{
		private readonly TcpClient m_objClient;
		private readonly Stream m_objStream;
		private readonly Spooler m_objSpooler;

		public HttpConnection(TcpClient objClient, Spooler objSpooler)
		{
			m_objClient = objClient;
			m_objStream = objClient.GetStream();
			m_objSpooler = objSpooler;
		}

		public void Run()
		{
			try
			{
				using (m_objClient)
				{
					string strRequest;
					while ((strRequest = ReadLine()) != null)
					{
						if (strRequest.Length == 0)
						{
							continue;
						}
						Dictionary<string, string> mapHeader = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						string strLine;
						while (!string.IsNullOrEmpty(strLine = ReadLine()))
						{
							int iColon = strLine.IndexOf(':');
							if (iColon > 0)
							{
								mapHeader[strLine.Substring(0, iColon).Trim()] = strLine.Substring(iColon + 1).Trim();
							}
						}
						string[] astrPart = strRequest.Split(' ');
						string strExpect;
						if (mapHeader.TryGetValue("Expect", out strExpect) && strExpect.StartsWith("100"))
						{
							Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
						}
						byte[] abyBody = ReadBody(mapHeader);
						if (astrPart[0] == "POST")
						{
							Respond("200 OK", "application/ipp", m_objSpooler.Handle(abyBody));
						}
						else if ((astrPart[0] == "GET" || astrPart[0] == "HEAD") && astrPart.Length > 1
							&& Uri.UnescapeDataString(astrPart[1]) == "/printers/" + m_objSpooler.Printer + ".ppd")
						{
							byte[] abyPpd = Encoding.ASCII.GetBytes(m_objSpooler.Ppd());
							Respond("200 OK", "application/vnd.cups-ppd", astrPart[0] == "GET" ? abyPpd : new byte[0]);
						}
						else
						{
							Respond("404 Not Found", "text/plain", new byte[0]);
						}
					}
				}
			}
			catch (IOException)
			{
			}
		}

		private void Respond(string strStatus, string strType, byte[] abyBody)
		{
			Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + strStatus + "\r\nContent-Type: " + strType
				+ "\r\nContent-Length: " + abyBody.Length + "\r\n\r\n"));
			Write(abyBody);
		}

		private void Write(byte[] abyData)
		{
			m_objStream.Write(abyData, 0, abyData.Length);
			m_objStream.Flush();
		}

		private byte[] ReadBody(Dictionary<string, string> mapHeader)
		{
			MemoryStream objBody = new MemoryStream();
			string strValue;
			if (mapHeader.TryGetValue("Transfer-Encoding", out strValue) && strValue.ToLowerInvariant().Contains("chunked"))
			{
				while (true)
				{
					string strSize = ReadLine();
					int iSize = Convert.ToInt32(strSize.Split(';')[0].Trim(), 16);
					if (iSize == 0)
					{
						while (!string.IsNullOrEmpty(ReadLine()))
						{
						}
						break;
					}
					ReadInto(objBody, iSize);
					ReadLine();
				}
			}
			else if (mapHeader.TryGetValue("Content-Length", out strValue))
			{
				ReadInto(objBody, int.Parse(strValue));
			}
			return objBody.ToArray();
		}

		private void ReadInto(MemoryStream objBody, int iLength)
		{
			byte[] abyBuffer = new byte[8192];
			while (iLength > 0)
			{
				int iRead = m_objStream.Read(abyBuffer, 0, Math.Min(iLength, abyBuffer.Length));
				if (iRead <= 0)
				{
					throw new IOException("connection closed");
				}
				objBody.Write(abyBuffer, 0, iRead);
				iLength -= iRead;
			}
		}

		/// <summary>A CRLF-ended line, without it; null at the end of the stream.</summary>
		private string ReadLine()
		{
			StringBuilder objLine = new StringBuilder();
			int iByte;
			while ((iByte = m_objStream.ReadByte()) >= 0)
			{
				if (iByte == '\n')
				{
					return objLine.ToString().TrimEnd('\r');
				}
				objLine.Append((char)iByte);
			}
			return objLine.Length > 0 ? objLine.ToString() : null;
		}
	}
}
