// Stand-in for the printer hardware, not the real product: a console program that plays a network
// receipt printer on the local machine for the service objects (data over TCP, control frames over
// UDP), records what it receives, and takes line commands (stdin or a control TCP port) that open the
// cover, take the paper out, put it offline or off, open/close the drawer, have the attached scanner
// read a label, or put a check (its MICR line, its image) into the check unit and take it out.
//
// PrinterDevice.exe [--address 127.0.0.1] [--tcp-port 9100] [--udp-port 3289] [--control-port 9191]
//                   [--record printer-record.bin] [--time-limit 600] [--drawer-time 2000] [--check-time 2000]
//                   [--serial STANDIN001] [--model m30II] [--language ANK] [--paper-width 80]
//                   [--ignore-stdin] [--verbose]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrinterDevice
{
	public static class Program
	{
		private static readonly List<DataConnection> s_listConnections = new List<DataConnection>();
		private static PrinterState s_objState;
		private static RecordFile s_objRecord;
		private static bool s_bVerbose = false;
		private static readonly object s_objOutLock = new object();

		public static int Main(string[] astrArgs)
		{
			Dictionary<string, string> mapOption = new Dictionary<string, string>
			{
				{ "address", "127.0.0.1" }, { "tcp-port", "9100" }, { "udp-port", "3289" }, { "control-port", "9191" },
				{ "record", "printer-record.bin" }, { "time-limit", "600" }, { "drawer-time", "2000" }, { "check-time", "2000" },
				{ "serial", "STANDIN001" }, { "model", "m30II" }, { "language", "ANK" }, { "paper-width", "80" },
			};
			bool bIgnoreStdin = false;
			for (int i = 0; i < astrArgs.Length; i++)
			{
				string strName = astrArgs[i].StartsWith("--") ? astrArgs[i].Substring(2) : null;
				if (strName == "ignore-stdin")
				{
					bIgnoreStdin = true;
				}
				else if (strName == "verbose")
				{
					s_bVerbose = true;
				}
				else if (strName != null && mapOption.ContainsKey(strName) && i + 1 < astrArgs.Length)
				{
					mapOption[strName] = astrArgs[++i];
				}
				else
				{
					Console.Error.WriteLine("usage: PrinterDevice.exe [--address A] [--tcp-port N] [--udp-port N] [--control-port N (0: none)]"
						+ " [--record FILE] [--time-limit SECONDS] [--drawer-time MS (0: until 'drawer close')]"
						+ " [--check-time MS (0: until 'check remove')] [--serial S] [--model M]"
						+ " [--language L] [--paper-width 80|58] [--ignore-stdin] [--verbose]");
					return 2;
				}
			}

			IPAddress objAddress = IPAddress.Parse(mapOption["address"]);
			int iControlPort = int.Parse(mapOption["control-port"]);
			int iTimeLimit = int.Parse(mapOption["time-limit"]);

			s_objState = new PrinterState(mapOption["serial"], mapOption["model"], mapOption["language"],
				int.Parse(mapOption["paper-width"]), int.Parse(mapOption["drawer-time"]), int.Parse(mapOption["check-time"]));
			s_objState.StatusChanged += OnStatusChanged;
			s_objRecord = new RecordFile(mapOption["record"]);

			TcpListener objData = null;
			ControlFrameServer objControlFrames = null;
			TcpListener objControl = null;
			try
			{
				objData = new TcpListener(objAddress, int.Parse(mapOption["tcp-port"]));
				objData.Start();
				objControlFrames = new ControlFrameServer(new IPEndPoint(objAddress, int.Parse(mapOption["udp-port"])),
					s_objState, ForcedSend, Log);
				if (iControlPort != 0)
				{
					objControl = new TcpListener(objAddress, iControlPort);
					objControl.Start();
				}
			}
			catch (SocketException e)
			{
				Console.Error.WriteLine("PrinterDevice: cannot listen: " + e.Message);
				return 1;
			}

			StartThread(() => AcceptData(objData));
			StartThread(objControlFrames.Run);
			if (objControl != null)
			{
				StartThread(() => AcceptControl(objControl));
			}
			if (!bIgnoreStdin)
			{
				StartThread(ReadStdin);
			}

			WriteOut(string.Format("PrinterDevice listening: data tcp {0}:{1}, control frames udp {0}:{2}, commands tcp {3}, record {4}",
				objAddress, mapOption["tcp-port"], mapOption["udp-port"],
				objControl != null ? objAddress + ":" + iControlPort : "none", Path.GetFullPath(mapOption["record"])));

			// The time limit ends the program whatever else happens, so no run leaves it behind.
			Thread.Sleep(TimeSpan.FromSeconds(iTimeLimit));
			WriteOut("PrinterDevice: time limit reached");
			Quit(0);
			return 0;
		}

		private static void StartThread(ThreadStart objStart)
		{
			Thread objThread = new Thread(objStart);
			objThread.IsBackground = true;
			objThread.Start();
		}

		private static void AcceptData(TcpListener objListener)
		{
			while (true)
			{
				TcpClient objClient = objListener.AcceptTcpClient();
				if (!s_objState.PowerOn)
				{
					objClient.Close();
					continue;
				}
				DataConnection objConnection = new DataConnection(objClient, s_objState, s_objRecord, Log);
				Log(objConnection.Peer + " connected");
				lock (s_listConnections)
				{
					s_listConnections.RemoveAll(c => c.Closed);
					s_listConnections.Add(objConnection);
				}
				StartThread(() =>
				{
					objConnection.Run();
					Log(objConnection.Peer + " closed");
				});
			}
		}

		private static DataConnection[] Connections()
		{
			lock (s_listConnections)
			{
				s_listConnections.RemoveAll(c => c.Closed);
				return s_listConnections.ToArray();
			}
		}

		private static void OnStatusChanged()
		{
			if (!s_objState.PowerOn)
			{
				// Switching off drops every data connection.
				foreach (DataConnection objConnection in Connections())
				{
					objConnection.Close();
				}
				return;
			}
			foreach (DataConnection objConnection in Connections())
			{
				objConnection.OnStatusChanged();
			}
		}

		// Data sent by a forced-send control frame goes to the latest data connection.
		private static void ForcedSend(byte[] abyData)
		{
			DataConnection[] aobjConnections = Connections();
			if (aobjConnections.Length > 0)
			{
				aobjConnections[aobjConnections.Length - 1].Feed(abyData, 0, abyData.Length);
			}
			else
			{
				s_objRecord.Append(abyData, 0, abyData.Length);
			}
		}

		private static void ReadStdin()
		{
			string strLine;
			while ((strLine = Console.In.ReadLine()) != null)
			{
				if (strLine.Trim().Length > 0)
				{
					WriteOut(Execute(strLine));
				}
			}
			// stdin closed: whoever started the stand-in is gone.
			Quit(0);
		}

		private static void AcceptControl(TcpListener objListener)
		{
			while (true)
			{
				TcpClient objClient = objListener.AcceptTcpClient();
				StartThread(() =>
				{
					try
					{
						using (objClient)
						using (StreamReader objReader = new StreamReader(objClient.GetStream(), Encoding.ASCII))
						using (StreamWriter objWriter = new StreamWriter(objClient.GetStream(), Encoding.ASCII))
						{
							objWriter.NewLine = "\n";
							string strLine;
							while ((strLine = objReader.ReadLine()) != null)
							{
								if (strLine.Trim().Length == 0)
								{
									continue;
								}
								objWriter.WriteLine(Execute(strLine));
								objWriter.Flush();
							}
						}
					}
					catch (IOException)
					{
					}
				});
			}
		}

		/// <summary>
		/// One control command: cover open|close, paper ok|near-end|out, offline on|off, power on|off,
		/// drawer open|close, memsw BANK BITS, scan [LABEL], check insert [MICR LINE], check image [FILE],
		/// check remove, status, quit. Answers "OK &lt;state&gt;" or "ERR &lt;reason&gt;".
		/// </summary>
		public static string Execute(string strLine)
		{
			string[] astrWord = strLine.Trim().ToLowerInvariant().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string strArg = astrWord.Length > 1 ? astrWord[1] : "";
			switch (astrWord[0])
			{
				case "cover":
					if (strArg != "open" && strArg != "close") return "ERR cover open|close";
					s_objState.SetCover(strArg == "open");
					break;
				case "paper":
					if (strArg == "ok") s_objState.SetPaper(PrinterState.PAPER_OK);
					else if (strArg == "near-end") s_objState.SetPaper(PrinterState.PAPER_NEAR_END);
					else if (strArg == "out") s_objState.SetPaper(PrinterState.PAPER_OUT);
					else return "ERR paper ok|near-end|out";
					break;
				case "offline":
					if (strArg != "on" && strArg != "off") return "ERR offline on|off";
					s_objState.SetOffline(strArg == "on");
					break;
				case "power":
					if (strArg != "on" && strArg != "off") return "ERR power on|off";
					s_objState.SetPower(strArg == "on");
					break;
				case "drawer":
					if (strArg == "open") s_objState.KickDrawer();
					else if (strArg == "close") s_objState.SetDrawer(false);
					else return "ERR drawer open|close";
					break;
				case "memsw":
				{
					int iBank;
					if (astrWord.Length < 3 || !int.TryParse(strArg, out iBank) || iBank < 1 || iBank > 8
						|| astrWord[2].Length != 8 || astrWord[2].Trim('0', '1').Length != 0)
					{
						return "ERR memsw BANK(1-8) BITS(8 x 0/1)";
					}
					s_objState.SetMemorySwitch(iBank, Encoding.ASCII.GetBytes(astrWord[2]));
					break;
				}
				case "scan":
				{
					// The label as typed (the rest of the line), on the latest connection whose scanner input is on,
					// else on the latest connection (a plain scanner's).
					string strLabel = strLine.Trim().Length > 4 ? strLine.Trim().Substring(4).Trim() : "";
					DataConnection[] aobjConnection = Connections();
					DataConnection objScanner = Array.FindLast(aobjConnection, c => c.ScannerInput);
					if (objScanner == null && aobjConnection.Length > 0)
					{
						objScanner = aobjConnection[aobjConnection.Length - 1];
					}
					if (objScanner == null)
					{
						return "ERR no connection";
					}
					objScanner.Scan(Encoding.ASCII.GetBytes(strLabel));
					break;
				}
				case "check":
				{
					// The MICR line and the file name as typed (the rest of the line).
					string strRest = strLine.Trim().Substring(5).Trim();
					strRest = strRest.Length > strArg.Length ? strRest.Substring(strArg.Length).Trim() : "";
					if (strArg == "insert")
					{
						if (!s_objState.InsertCheck(strRest)) return "ERR a check is in the unit";
					}
					else if (strArg == "image")
					{
						try
						{
							s_objState.SetCheckImage(strRest.Length == 0 ? null : File.ReadAllBytes(strRest));
						}
						catch (Exception e)
						{
							return "ERR " + e.Message;
						}
					}
					else if (strArg == "remove") s_objState.RemoveCheck();
					else return "ERR check insert [MICR LINE]|image [FILE]|remove";
					break;
				}
				case "status":
					break;
				case "quit":
					WriteOut("OK quit");
					Quit(0);
					break;
				default:
					return "ERR unknown command: cover, paper, offline, power, drawer, memsw, scan, check, status, quit";
			}
			return "OK " + s_objState.Describe();
		}

		private static void Quit(int iCode)
		{
			foreach (DataConnection objConnection in Connections())
			{
				objConnection.Close();
			}
			s_objRecord.Close();
			Console.Out.Flush();
			Environment.Exit(iCode);
		}

		private static void WriteOut(string strText)
		{
			lock (s_objOutLock)
			{
				Console.Out.WriteLine(strText);
				Console.Out.Flush();
			}
		}

		private static void Log(string strText)
		{
			if (s_bVerbose)
			{
				lock (s_objOutLock)
				{
					Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + strText);
				}
			}
		}
	}

	/// <summary>The record file: every byte received, appended raw, flushed at once so a run can read it back.</summary>
	public class RecordFile
	{
		private readonly FileStream m_objFile;

		public RecordFile(string strPath)
		{
			m_objFile = new FileStream(strPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
		}

		public void Append(byte[] abyData, int iOffset, int iLength)
		{
			lock (this)
			{
				try
				{
					m_objFile.Write(abyData, iOffset, iLength);
					m_objFile.Flush();
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		public void Close()
		{
			lock (this)
			{
				try { m_objFile.Close(); } catch { }
			}
		}
	}
}
