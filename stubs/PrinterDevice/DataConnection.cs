// Stand-in for the printer hardware, not the real product: one data connection (TCP) to the stand-in
// printer. It records every byte received, walks the ESC/POS stream and answers the requests the
// service objects wait for (automatic status, ink status, real-time status, GS I, the 37 xx replies, job ids),
// plays the scanner attached to the printer (peripheral status, FS ( P data reads; a plain scanner's raw
// labels on a connection that never switched the scanner input on) and the check unit's
// MICR reader (FS a reads, form feed ejects the check) and check scanner (GS ( G scans, the image sent
// in 37 74 packets, one per ACK, the check ejected at the scan's end).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace PrinterDevice
{
	public class DataConnection
	{
		private readonly TcpClient m_objClient;
		private readonly NetworkStream m_objStream;
		private readonly PrinterState m_objState;
		private readonly RecordFile m_objRecord;
		private readonly Action<string> m_objLog;
		private readonly object m_objSendLock = new object();

		private byte[] m_abyBuffer = new byte[4096];
		private int m_iCount = 0;
		private long m_lSkip = 0;

		// GS a n / FS ( e 51 m settings of this connection, and the last status sent.
		private int m_iAsbMask = 0;
		private int m_iExtAsbMask = 0;
		private byte[] m_abyLastAsb = null;
		private byte[] m_abyLastExtAsb = null;

		// FS ( P 48 m: peripheral (scanner) status back on/off; the labels read and not yet fetched,
		// each closed by CR.
		private bool m_bScannerInput = false;
		private byte[] m_abyScanned = new byte[0];

		// FS ( g 40 48 m: the scan color (1 monochrome, 8 grayscale); FS ( g 50 n1 n2: the image format
		// (30 30 raw rows, 30 31 BMP, 31 30 / 30 32 TIFF, 32 31 JPEG); the scan's packets not yet sent, the
		// next one going out on each ACK.
		private int m_iScanColor = 1;
		private ImageFormat m_objScanFormat = null;
		// MICR reading setting 4 on (FS ( f 0): the MICR line is sent encoded, each character as 7E minus it.
		private bool m_bMicrEncoded;
		// ESC f t n, t 0 or 0x30: the time (n x 100 ms) the slip unit waits after ESC c 0 before it takes the inserted form in.
		private int m_iSlipWaitTime = 0;
		private System.Threading.Timer m_objSlipTimer;
		// The time the unit takes to bring a form to the print position once the wait is over, and whether GS ( G 48
		// with the lower platen side came while it did (the form is turned over then).
		private const int SLIP_TAKE_IN_TIME = 500;
		private bool m_bSlipTakingIn;
		private bool m_bSlipTurn;
		// Whether GS ( G 60 read the check the unit waits for: GS ( G 48 then ends the read, else it selects the side.
		private bool m_bMicrRead;
		private readonly Queue<byte[]> m_queueScanPackets = new Queue<byte[]>();
		// A scan under way: the answer to its last packet ejects the check.
		private bool m_bScanning = false;

		// Job-end replies (37 22 ...) wait here while the printer is halted.
		private readonly List<byte[]> m_listHeld = new List<byte[]>();
		private bool m_bClosed = false;

		public DataConnection(TcpClient objClient, PrinterState objState, RecordFile objRecord, Action<string> objLog)
		{
			m_objClient = objClient;
			m_objStream = objClient.GetStream();
			m_objState = objState;
			m_objRecord = objRecord;
			m_objLog = objLog;
			Peer = objClient.Client.RemoteEndPoint.ToString();
		}

		public string Peer { get; private set; }

		public bool Closed { get { return m_bClosed; } }

		/// <summary>Reads until the client closes the connection.</summary>
		public void Run()
		{
			byte[] abyRead = new byte[8192];
			try
			{
				while (true)
				{
					int iRead = m_objStream.Read(abyRead, 0, abyRead.Length);
					if (iRead <= 0)
					{
						break;
					}
					Feed(abyRead, 0, iRead);
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			Close();
		}

		public void Close()
		{
			m_bClosed = true;
			try { m_objClient.Close(); } catch { }
		}

		/// <summary>Data received (over TCP, or by a forced send over the control frames).</summary>
		public void Feed(byte[] abyData, int iOffset, int iLength)
		{
			m_objRecord.Append(abyData, iOffset, iLength);
			lock (this)
			{
				// The rest of a long command (image, barcode data) is skipped without buffering.
				if (m_lSkip > 0)
				{
					int iSkip = (int)Math.Min(m_lSkip, iLength);
					m_lSkip -= iSkip;
					iOffset += iSkip;
					iLength -= iSkip;
				}
				if (m_iCount + iLength > m_abyBuffer.Length)
				{
					Array.Resize(ref m_abyBuffer, Math.Max(m_abyBuffer.Length * 2, m_iCount + iLength));
				}
				Array.Copy(abyData, iOffset, m_abyBuffer, m_iCount, iLength);
				m_iCount += iLength;

				int iPos = 0;
				while (iPos < m_iCount)
				{
					long lLength = EscPosParser.CommandLength(m_abyBuffer, iPos, m_iCount - iPos);
					if (lLength == EscPosParser.NEED_MORE)
					{
						break;
					}
					if (lLength > m_iCount - iPos)
					{
						if (lLength > SKIP_LENGTH && !IsRequest(m_abyBuffer, iPos, m_iCount - iPos))
						{
							m_lSkip = lLength - (m_iCount - iPos);
							iPos = m_iCount;
						}
						break;
					}
					byte[] abyCommand = new byte[lLength];
					Array.Copy(m_abyBuffer, iPos, abyCommand, 0, (int)lLength);
					iPos += (int)lLength;
					Handle(abyCommand);
				}
				Array.Copy(m_abyBuffer, iPos, m_abyBuffer, 0, m_iCount - iPos);
				m_iCount -= iPos;
			}
		}

		// Requests are short and are buffered whole; longer commands (images, NV data) are skipped
		// as they arrive.
		private const int SKIP_LENGTH = 1024;

		private static bool IsRequest(byte[] b, int p, int n)
		{
			return n >= 2 && b[p + 1] == 0x28 && (b[p] == 0x1D || b[p] == 0x1C);
		}

		private void Handle(byte[] c)
		{
			if (c[0] == 0x06 || c[0] == 0x18)
			{
				// ACK: the next packet of a scan; CAN: the scan is stopped. The answer to the last packet (or CAN) ends
				// the scan: the check leaves the scanner path, ejected.
				if (c[0] == 0x18)
				{
					m_queueScanPackets.Clear();
				}
				if (m_queueScanPackets.Count > 0)
				{
					Send(m_queueScanPackets.Dequeue());
				}
				else if (m_bScanning)
				{
					m_bScanning = false;
					Log("scan end: the check ejected");
					m_objState.EjectCheck();
				}
				return;
			}
			if (c[0] == 0x0C)
			{
				// FF: a check taken in is pushed out.
				if (m_objState.Check == PrinterState.CHECK_SELECTED)
				{
					Log("FF check eject");
					m_objState.EjectCheck();
				}
				return;
			}
			if (c.Length < 2)
			{
				return;
			}
			switch (c[0])
			{
				case 0x10:
					HandleRealtime(c);
					break;
				case 0x1B:
					if (c[1] == 0x70)
					{
						Log("ESC p drawer kick");
						m_objState.KickDrawer();
					}
					else if (c[1] == 0x66 && c.Length == 4 && (c[2] == 0x00 || c[2] == 0x30))
					{
						m_iSlipWaitTime = c[3] * 100;
					}
					else if (c[1] == 0x63 && c.Length == 4 && c[2] == 0x30 && (c[3] & 0x0C) != 0
						&& m_objState.Check == PrinterState.CHECK_INSERTED)
					{
						// ESC c 0 n with the slip (4) or validation (8) station: the unit takes the form in the slot
						// to the print position (the end of insertion).
						Log("ESC c 0 slip: the form taken in after " + m_iSlipWaitTime + " ms");
						TakeSlipIn();
					}
					break;
				case 0x1D:
					HandleGs(c);
					break;
				case 0x1C:
					HandleFs(c);
					break;
			}
		}

		/// <summary>The unit takes the form in the slot to the print position after the wait ESC f 0 set and its
		/// take-in time, ending a wait for a form.</summary>
		private void TakeSlipIn()
		{
			m_bSlipTakingIn = true;
			m_bSlipTurn = false;
			m_objSlipTimer = new System.Threading.Timer(o =>
			{
				m_bSlipTakingIn = false;
				m_objState.SelectCheck();
				m_objState.WaitCheck(false);
				if (m_bSlipTurn)
				{
					m_objState.TurnCheck();
				}
			}, null, m_iSlipWaitTime + SLIP_TAKE_IN_TIME, System.Threading.Timeout.Infinite);
		}

		private void HandleRealtime(byte[] c)
		{
			if (c[1] == 0x04 && c.Length >= 3)
			{
				Log("DLE EOT " + c[2]);
				Send(new byte[] { m_objState.GetRealtimeStatus(c[2]) });
			}
			else if (c[1] == 0x14 && c.Length == 4 && c[2] == 0x07)
			{
				// DLE DC4 7 m: the battery status (37 45, power supply, battery): on mains power, no battery.
				Log("DLE DC4 7 battery status");
				Send(new byte[] { 0x37, 0x45, 0x30, 0x30, 0x00 });
			}
			else if (c[1] == 0x14 && c.Length >= 5)
			{
				switch (c[2])
				{
					case 0x01:
						Log("DLE DC4 1 drawer kick");
						m_objState.KickDrawer();
						break;
					case 0x06:
						// Mode in / mode out / interface frames: 37 5C 30 00 = done.
						Log("DLE DC4 6 mode frame");
						Send(new byte[] { 0x37, 0x5C, 0x30, 0x00 });
						break;
					case 0x08:
						Log("DLE DC4 8 clear buffer");
						lock (m_listHeld) m_listHeld.Clear();
						Send(new byte[] { 0x37, 0x25, 0x00 });
						break;
					case 0x12:
					{
						// Real-time device information: field "00" + paper width in dots.
						Log("DLE DC4 18 device information");
						string strWidth = m_objState.PaperWidth == 58 ? "360" : "512";
						byte[] abyReply = Concat(new byte[] { 0x37, 0x55 }, Encoding.ASCII.GetBytes("00" + strWidth), new byte[] { 0x00 });
						Send(abyReply);
						break;
					}
				}
			}
		}

		private void HandleGs(byte[] c)
		{
			switch (c[1])
			{
				case 0x61:
					// GS a n: automatic status back on/off; on answers the current status at once.
					Log("GS a " + c[2]);
					m_iAsbMask = c[2];
					m_abyLastAsb = null;
					if (m_iAsbMask != 0)
					{
						SendAsb(true);
					}
					break;
				case 0x6A:
					// GS j n: ink status back on/off; on answers the ink status at once (35, two bytes with 0x40
					// set, NUL): no cartridge near its end or out.
					Log("GS j " + c[2]);
					if (c[2] != 0)
					{
						Send(new byte[] { 0x35, 0x40, 0x40, 0x00 });
					}
					break;
				case 0x49:
					Log("GS I " + c[2]);
					Send(c[2] == 0x20 ? new byte[] { 0x3D, 0x20, PeripheralStatus(), 0x00 } : GsIReply(c[2]));
					break;
				case 0x28:
					HandleGsParen(c);
					break;
			}
		}

		private void HandleGsParen(byte[] c)
		{
			if (c.Length < 6)
			{
				return;
			}
			byte byFn = c[5];
			switch (c[2])
			{
				case 0x48:
					// GS ( H 48 48 d1 d2 d3 d4: the job id, answered once the job is printed.
					if (byFn == 0x30 && c.Length >= 11)
					{
						byte[] abyReply = new byte[] { 0x37, 0x22, c[7], c[8], c[9], c[10], 0x00 };
						Log("GS ( H job id");
						lock (m_listHeld)
						{
							if (m_objState.Halted || m_listHeld.Count > 0)
							{
								m_listHeld.Add(abyReply);
								return;
							}
						}
						Send(abyReply);
					}
					break;
				case 0x45:
					HandleUserSetting(c, byFn);
					break;
				case 0x4C:
					// GS ( L 48 64 "KC": list of NV graphics key codes; none are defined.
					if (c.Length >= 7 && byFn == 0x30 && c[6] == 0x40)
					{
						Log("GS ( L key code list");
						Send(new byte[] { 0x37, 0x72, 0x40, 0x00 });
					}
					break;
				case 0x47:
					// GS ( G 48: take the check to the print position (select the slip). GS ( G 32 48: the check
					// unit's condition, ':' and nothing in process. GS ( G 65: scan the check. The TM-J7200's
					// MICR sequence: GS ( G 81 wait for a check, 60 read it, 48 end the read, 85 eject it (or end the wait).
					if (byFn == 0x30 && m_objState.WaitingCheck && m_bMicrRead)
					{
						Log("GS ( G end the read");
						m_objState.ReadCheckIn();
					}
					else if (byFn == 0x30 && m_objState.WaitingCheck)
					{
						// GS ( G 48 before GS ( G 82 (the TM-J7000 family): the side the form is taken in on.
						Log("GS ( G side of the form to take in");
					}
					else if (byFn == 0x30 && c.Length >= 7 && (c[6] & 0x40) != 0 && m_bSlipTakingIn)
					{
						// GS ( G 48 with the lower platen side (TM-H2000) while ESC c 0 takes a form in: once it is in,
						// the unit turns it over (selected, not printable) and brings it back to the print position.
						Log("GS ( G turn the form to its lower side");
						m_bSlipTurn = true;
					}
					else if (byFn == 0x30)
					{
						Log("GS ( G select the check");
						m_objState.SelectCheck();
					}
					else if (byFn == 0x20)
					{
						Log("GS ( G check condition");
						Send(new byte[] { 0x37, 0x3A, 0x40, 0x00 });
					}
					else if (byFn == 0x41)
					{
						ScanCheck();
					}
					else if (byFn == 0x51)
					{
						Log("GS ( G Q wait for a check");
						m_bMicrRead = false;
						m_objState.WaitCheck(true);
					}
					else if (byFn == 0x52 && m_objState.WaitingCheck && m_objState.Check == PrinterState.CHECK_INSERTED)
					{
						// GS ( G 82: the end of the insertion the unit waited for (TM-J7700): it takes the form in.
						Log("GS ( G R take the form in");
						TakeSlipIn();
					}
					else if (byFn == 0x3C)
					{
						// GS ( G 60: the reader reads the check and sends its line as FS a 0 does; the unit's status
						// stays until GS ( G 48 ends the read.
						ReadMicr();
						m_bMicrRead = true;
					}
					else if (byFn == 0x55)
					{
						Log("GS ( G U eject the check, end the wait");
						m_objState.WaitCheck(false);
						m_objState.EjectCheck();
					}
					break;
				case 0x43:
					// GS ( C m fn key...: NV user memory records.
					if (c.Length >= 10)
					{
						string strKey = BitConverter.ToString(c, 7, 3);
						if (c[6] == 0x01)
						{
							byte[] abyData = new byte[c.Length - 10];
							Array.Copy(c, 10, abyData, 0, abyData.Length);
							Log("GS ( C store " + strKey);
							m_objState.SetNvRecord(strKey, abyData);
						}
						else if (c[6] == 0x02)
						{
							Log("GS ( C read " + strKey);
							Send(Concat(new byte[] { 0x37, 0x43, 0x40 }, m_objState.GetNvRecord(strKey), new byte[] { 0x00 }));
						}
					}
					break;
			}
		}

		// GS ( E: user setting mode, memory switches and customized values.
		private void HandleUserSetting(byte[] c, byte byFn)
		{
			switch (byFn)
			{
				case 0x01:
					Log("GS ( E 1 user setting mode");
					Send(new byte[] { 0x37, 0x20, 0x00 });
					break;
				case 0x02:
					Log("GS ( E 2 end user setting mode");
					break;
				case 0x03:
					for (int i = 6; i + 9 <= c.Length; i += 9)
					{
						byte[] abySwitch = new byte[8];
						Array.Copy(c, i + 1, abySwitch, 0, 8);
						Log("GS ( E 3 memory switch " + c[i] + " = " + Encoding.ASCII.GetString(abySwitch));
						m_objState.SetMemorySwitch(c[i], abySwitch);
					}
					break;
				case 0x04:
					if (c.Length >= 7)
					{
						Log("GS ( E 4 memory switch " + c[6]);
						Send(Concat(new byte[] { 0x37, 0x21 }, m_objState.GetMemorySwitch(c[6]), new byte[] { 0x00 }));
					}
					break;
				case 0x05:
					for (int i = 6; i + 3 <= c.Length; i += 3)
					{
						Log("GS ( E 5 customized value " + c[i]);
						m_objState.SetCustomizedValue(c[i], c[i + 1] + (c[i + 2] << 8));
					}
					break;
				case 0x06:
					if (c.Length >= 7)
					{
						Log("GS ( E 6 customized value " + c[6]);
						string strValue = c[6].ToString() + "\x1F" + m_objState.GetCustomizedValue(c[6]).ToString();
						Send(Concat(new byte[] { 0x37, 0x27 }, Encoding.ASCII.GetBytes(strValue), new byte[] { 0x00 }));
					}
					break;
			}
		}

		private void HandleFs(byte[] c)
		{
			if (c[1] == 0x61 && c[2] == 0x30)
			{
				ReadMicr();
				return;
			}
			if (c[1] == 0x61 && c[2] == 0x31)
			{
				Log("FS a 1 end of MICR read");
				m_objState.SelectCheck();
				return;
			}
			if (c[1] != 0x28 || c.Length < 6)
			{
				return;
			}
			switch (c[2])
			{
				case 0x66:
					// FS ( f 0 FF (setting, value)...: the MICR reading settings the services send before FS a 0.
					// Setting 4 (which the TM-H6000VI service adds to 1 to 3) sends the line encoded, as that
					// service decodes it.
					if (c[5] == 0x00)
					{
						for (int i = 7; i + 1 < c.Length; i += 2)
						{
							if (c[i] == 0x04)
							{
								m_bMicrEncoded = c[i + 1] == 0x01;
							}
						}
						Log("FS ( f 0 MICR reading settings, encoded " + m_bMicrEncoded);
					}
					break;
				case 0x67:
					// FS ( g 40 48 color ...: the scan's color; FS ( g 50 n1 n2: its image format.
					if (c[5] == 0x28 && c.Length >= 8)
					{
						m_iScanColor = c[7];
					}
					else if (c[5] == 0x32 && c.Length >= 8)
					{
						int iFormat = (c[6] << 8) | c[7];
						m_objScanFormat = iFormat == 0x3031 ? ImageFormat.Bmp : iFormat == 0x3130 || iFormat == 0x3032 ? ImageFormat.Tiff
							: iFormat == 0x3231 ? ImageFormat.Jpeg : null;
					}
					break;
				case 0x65:
					// FS ( e 51 m: extended status back on/off.
					if (c[5] == 0x33 && c.Length >= 7)
					{
						Log("FS ( e 51 " + c[6]);
						m_iExtAsbMask = c[6];
						m_abyLastExtAsb = null;
						if (m_iExtAsbMask != 0)
						{
							SendAsb(true);
						}
					}
					break;
				case 0x50:
					// FS ( P: peripheral status buffer clear (49) / enable (48) / read the scanned data (50).
					if (c[5] == 0x31)
					{
						Log("FS ( P buffer clear");
						Send(new byte[] { 0x3F, 0x22, 0x30, 0x30, 0x00 });
						SetScanned(new byte[0]);
					}
					else if (c[5] == 0x30)
					{
						Log("FS ( P enable");
						m_bScannerInput = c.Length < 8 || c[7] != 0;
						Send(new byte[] { 0x3F, 0x21, 0x30, PeripheralStatus(), 0x00 });
					}
					else if (c[5] == 0x32)
					{
						// "S", the function, "@" (last block), "0", data length (little endian), the data.
						Log("FS ( P read " + m_abyScanned.Length + " bytes");
						byte[] abyData = m_abyScanned;
						Send(Concat(new byte[] { 0x53, 0x32, 0x40, 0x30, (byte)abyData.Length, (byte)(abyData.Length >> 8) }, abyData));
						SetScanned(new byte[0]);
					}
					break;
			}
		}

		/// <summary>FS a 0 n: the MICR reader reads the line of the check in the path. Reply 37 2A, status 48
		/// (bit 3: a read state and a line after the last 1F follow), read state 40 + code (0 read, 2 no
		/// check, 6 no characters), 1F, the line (encoded with FS ( f setting 4), 00. The check is taken to the print position (selected)
		/// by the end of the read, FS a 1 or GS ( G 48.</summary>
		private void ReadMicr()
		{
			byte[] abyLine = new byte[0];
			int iCode = 0;
			if (!m_objState.CheckInPath)
			{
				iCode = 2;
			}
			else
			{
				abyLine = Encoding.ASCII.GetBytes(m_objState.MicrLine);
				if (abyLine.Length == 0)
				{
					iCode = 6;
				}
				for (int i = 0; m_bMicrEncoded && i < abyLine.Length; i++)
				{
					abyLine[i] = (byte)(0x7E - abyLine[i]);
				}
			}
			Log("FS a 0 MICR read, state " + iCode);
			if (m_objState.ModelName == "TM-U950")
			{
				// The TM-U950's reader answers in a block: 5F, the read state, the line, 00.
				Send(Concat(new byte[] { 0x5F, (byte)(0x40 + iCode) }, abyLine, new byte[] { 0x00 }));
				return;
			}
			Send(Concat(new byte[] { 0x37, 0x2A, 0x48, (byte)(0x40 + iCode), 0x1F }, abyLine, new byte[] { 0x00 }));
		}

		/// <summary>GS ( G 65: the check scanner takes the check in and sends its image in ASCII packets
		/// 37 74 id ... 00 (id bit 6 set, bit 1 for an information block, bit 0 while more follow): the
		/// file block (46, length, 1F, type 40, result 40; without a check type 60, result 41 paper
		/// gone), the size block (53 1F format 1F faces 1F colors 1F quality 1F width 1F height; width in
		/// bytes for monochrome) and the image rows as hexadecimal digits, a bit or a byte a pixel (bit
		/// set: black; byte: gray level).</summary>
		private void ScanCheck()
		{
			m_queueScanPackets.Clear();
			if (!m_objState.SelectCheck(true))
			{
				Log("GS ( G scan: no check");
				Send(new byte[] { 0x37, 0x74, 0x42, 0x46, 0x30, 0x1F, 0x60, 0x41, 0x00 });
				return;
			}
			byte[] abyImage = m_objState.CheckImage;
			using (Bitmap objImage = abyImage != null ? new Bitmap(new MemoryStream(abyImage)) : BlankCheck())
			{
				bool bMono = m_iScanColor != 0x08;
				int iRow = bMono ? (objImage.Width + 7) / 8 : objImage.Width;
				byte[] abyRaster = new byte[iRow * objImage.Height];
				for (int y = 0; y < objImage.Height; y++)
				{
					for (int x = 0; x < objImage.Width; x++)
					{
						int iLevel = (int)(objImage.GetPixel(x, y).GetBrightness() * 255 + 0.5);
						if (!bMono)
						{
							abyRaster[y * iRow + x] = (byte)iLevel;
						}
						else if (iLevel < 128)
						{
							abyRaster[y * iRow + x / 8] |= (byte)(0x80 >> (x % 8));
						}
					}
				}
				if (m_objScanFormat == ImageFormat.Bmp)
				{
					abyRaster = IndexedBmp(abyRaster, iRow, objImage.Width, objImage.Height, bMono);
				}
				else if (m_objScanFormat == ImageFormat.Tiff && bMono)
				{
					abyRaster = BilevelTiff(abyRaster, objImage.Width, objImage.Height);
				}
				else if (m_objScanFormat != null)
				{
					// A file of the format asked for, its pixels black and white or gray as the color asks.
					using (Bitmap objFile = new Bitmap(objImage.Width, objImage.Height))
					{
						for (int y = 0; y < objImage.Height; y++)
						{
							for (int x = 0; x < objImage.Width; x++)
							{
								int iLevel = bMono ? ((abyRaster[y * iRow + x / 8] & (0x80 >> (x % 8))) != 0 ? 0 : 255) : abyRaster[y * iRow + x];
								objFile.SetPixel(x, y, Color.FromArgb(iLevel, iLevel, iLevel));
							}
						}
						MemoryStream objStream = new MemoryStream();
						objFile.Save(objStream, m_objScanFormat);
						abyRaster = objStream.ToArray();
					}
				}
				Log("GS ( G scan: " + objImage.Width + "x" + objImage.Height + (bMono ? " monochrome" : " grayscale")
					+ (m_objScanFormat != null ? " " + m_objScanFormat : " raw"));
				m_queueScanPackets.Enqueue(new byte[] { 0x37, 0x74, 0x43, 0x46, 0x30, 0x1F, 0x40, 0x40, 0x00 });
				m_queueScanPackets.Enqueue(Concat(new byte[] { 0x37, 0x74, 0x43, 0x53, 0x1F },
					Encoding.ASCII.GetBytes(string.Join("\u001F", "0", "1", bMono ? "1" : "8", "0", iRow.ToString(), objImage.Height.ToString())), new byte[] { 0x00 }));
				const int PACKET_BYTES = 2048;
				for (int i = 0; i < abyRaster.Length; i += PACKET_BYTES)
				{
					int iCount = Math.Min(PACKET_BYTES, abyRaster.Length - i);
					byte[] abyHex = Encoding.ASCII.GetBytes(BitConverter.ToString(abyRaster, i, iCount).Replace("-", ""));
					byte byId = (byte)(i + iCount < abyRaster.Length ? 0x41 : 0x40);
					m_queueScanPackets.Enqueue(Concat(new byte[] { 0x37, 0x74, byId }, abyHex, new byte[] { 0x00 }));
				}
			}
			m_bScanning = true;
			Send(m_queueScanPackets.Dequeue());
		}

		// A BMP file of the rows as they are: 1 bit a pixel (palette white, black) or 8 (a gray palette),
		// rows bottom up, each padded to 4 bytes.
		private static byte[] IndexedBmp(byte[] abyRows, int iRow, int iWidth, int iHeight, bool bMono)
		{
			int iColors = bMono ? 2 : 256;
			int iStride = (iRow + 3) & ~3;
			int iOffset = 14 + 40 + iColors * 4;
			MemoryStream objStream = new MemoryStream();
			BinaryWriter objWriter = new BinaryWriter(objStream);
			objWriter.Write((byte)'B'); objWriter.Write((byte)'M');
			objWriter.Write(iOffset + iStride * iHeight); objWriter.Write(0); objWriter.Write(iOffset);
			objWriter.Write(40); objWriter.Write(iWidth); objWriter.Write(iHeight); objWriter.Write((short)1);
			objWriter.Write((short)(bMono ? 1 : 8)); objWriter.Write(0); objWriter.Write(iStride * iHeight);
			objWriter.Write(7874); objWriter.Write(7874); objWriter.Write(iColors); objWriter.Write(0);
			for (int i = 0; i < iColors; i++)
			{
				int iLevel = bMono ? (i == 0 ? 255 : 0) : i;
				objWriter.Write(new byte[] { (byte)iLevel, (byte)iLevel, (byte)iLevel, 0 });
			}
			for (int y = iHeight - 1; y >= 0; y--)
			{
				objWriter.Write(abyRows, y * iRow, iRow);
				objWriter.Write(new byte[iStride - iRow]);
			}
			objWriter.Flush();
			return objStream.ToArray();
		}

		// A 1-bit TIFF file of the rows: uncompressed, one strip, black is zero (so the bits are inverted), its
		// entries of one value each (SHORT or LONG) in tag order.
		private static byte[] BilevelTiff(byte[] abyRows, int iWidth, int iHeight)
		{
			int[,] aiEntries = { { 256, iWidth }, { 257, iHeight }, { 258, 1 }, { 259, 1 }, { 262, 1 },
				{ 273, 8 + 2 + 9 * 12 + 4 }, { 277, 1 }, { 278, iHeight }, { 279, abyRows.Length } };
			MemoryStream objStream = new MemoryStream();
			BinaryWriter objWriter = new BinaryWriter(objStream);
			objWriter.Write(new byte[] { 0x49, 0x49, 0x2A, 0x00 }); objWriter.Write(8);
			objWriter.Write((short)9);
			for (int i = 0; i < 9; i++)
			{
				int iTag = aiEntries[i, 0];
				objWriter.Write((short)iTag); objWriter.Write((short)(iTag == 258 || iTag == 259 || iTag == 262 || iTag == 277 ? 3 : 4));
				objWriter.Write(1); objWriter.Write(aiEntries[i, 1]);
			}
			objWriter.Write(0);
			foreach (byte byRow in abyRows)
			{
				objWriter.Write((byte)~byRow);
			}
			objWriter.Flush();
			return objStream.ToArray();
		}

		// The image of a check without one given: white, 800 x 360.
		private static Bitmap BlankCheck()
		{
			Bitmap objBlank = new Bitmap(800, 360);
			using (Graphics objGraphics = Graphics.FromImage(objBlank))
			{
				objGraphics.Clear(Color.White);
			}
			return objBlank;
		}

		/// <summary>The scanner read a label, closed by CR: it waits in the buffer until FS ( P 50 fetches it.
		/// While the scanner input is off the connection is a plain scanner's: the label is sent on it at once.</summary>
		public void Scan(byte[] abyLabel)
		{
			lock (this)
			{
				if (!m_bScannerInput)
				{
					Log("scan sent raw");
					Send(Concat(abyLabel, new byte[] { 0x0D }));
					return;
				}
				SetScanned(Concat(m_abyScanned, abyLabel, new byte[] { 0x0D }));
			}
		}

		public bool ScannerInput { get { return m_bScannerInput; } }

		// Peripheral status: 0x30, plus 1 while scanned data waits in the buffer.
		private byte PeripheralStatus()
		{
			return (byte)(m_abyScanned.Length > 0 ? 0x31 : 0x30);
		}

		// A change of the data-waiting bit is sent as peripheral status while the scanner input is on.
		private void SetScanned(byte[] abyScanned)
		{
			byte byBefore = PeripheralStatus();
			m_abyScanned = abyScanned;
			if (m_bScannerInput && PeripheralStatus() != byBefore)
			{
				Send(new byte[] { 0x3F, 0x21, 0x30, PeripheralStatus(), 0x00 });
			}
		}

		// GS I n: single bytes for 1-4, "=" blocks for 33/36/111, "_" blocks for the strings.
		private byte[] GsIReply(int n)
		{
			switch (n)
			{
				case 0x01: return new byte[] { 0x20 };	// model id
				case 0x02: return new byte[] { 0x02 };	// type id: autocutter, one-byte characters
				case 0x03: return new byte[] { 0x01 };	// version id
				case 0x04: return new byte[] { 0x00 };
				case 0x21: return new byte[] { 0x3D, 0x21, 0x4A, 0x40, 0x40, 0x00 };	// type information: autocutter, MICR reader (the check unit's)
				case 0x24: return Concat(new byte[] { 0x3D, 0x24 }, Encoding.ASCII.GetBytes("32"), new byte[] { 0x00 });
				case 0x6F: return new byte[] { 0x3D, 0x6F, 0x40, 0x40, 0x00 };	// error/jam status (TM-T88IV init): none
				case 0x41: return Block(m_objState.FirmVersion);
				case 0x42: return Block("MIVOLIX");
				case 0x43: return Block(m_objState.ModelName);
				case 0x44: return Block(m_objState.SerialNo);
				case 0x45: return Block(m_objState.Language);
				case 0x70: return Block(m_objState.PaperWidth == 58 ? "1" : "0");	// paper width
				case 0x71: return Block("1");	// power reporting on
				default: return Block("");
			}
		}

		private static byte[] Block(string strText)
		{
			return Concat(new byte[] { 0x5F }, Encoding.ASCII.GetBytes(strText), new byte[] { 0x00 });
		}

		private static byte[] Concat(params byte[][] aabyParts)
		{
			MemoryStream objStream = new MemoryStream();
			foreach (byte[] abyPart in aabyParts)
			{
				objStream.Write(abyPart, 0, abyPart.Length);
			}
			return objStream.ToArray();
		}

		/// <summary>The printer state changed: send the status blocks that changed, release held job replies.</summary>
		public void OnStatusChanged()
		{
			SendAsb(false);
			List<byte[]> listRelease = null;
			lock (m_listHeld)
			{
				if (!m_objState.Halted && m_listHeld.Count > 0)
				{
					listRelease = new List<byte[]>(m_listHeld);
					m_listHeld.Clear();
				}
			}
			if (listRelease != null)
			{
				foreach (byte[] abyReply in listRelease)
				{
					Log("job id released");
					Send(abyReply);
				}
			}
		}

		private void SendAsb(bool bForce)
		{
			lock (m_objSendLock)
			{
				SendAsbLocked(bForce);
			}
		}

		private void SendAsbLocked(bool bForce)
		{
			if (m_iAsbMask != 0)
			{
				byte[] abyAsb = m_objState.GetAsb();
				if (bForce || m_abyLastAsb == null || !Same(abyAsb, m_abyLastAsb))
				{
					m_abyLastAsb = abyAsb;
					Send(abyAsb);
				}
			}
			if (m_iExtAsbMask != 0)
			{
				byte[] abyExt = m_objState.GetExtAsb();
				if (bForce || m_abyLastExtAsb == null || !Same(abyExt, m_abyLastExtAsb))
				{
					m_abyLastExtAsb = abyExt;
					Send(abyExt);
				}
			}
		}

		private static bool Same(byte[] a, byte[] b)
		{
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i]) return false;
			}
			return true;
		}

		private void Send(byte[] abyData)
		{
			if (m_bClosed)
			{
				return;
			}
			lock (m_objSendLock)
			{
				try
				{
					m_objStream.Write(abyData, 0, abyData.Length);
					m_objStream.Flush();
				}
				catch (Exception)
				{
					Close();
				}
			}
		}

		private void Log(string strText)
		{
			m_objLog(Peer + " " + strText);
		}
	}
}
