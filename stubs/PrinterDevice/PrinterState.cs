// Stand-in for the printer hardware, not the real product: the state of the stand-in printer (cover,
// paper, offline, power, drawer, check unit, memory switches and the settings it reports about itself)
// and the status bytes built from it (automatic status block, real-time status, extended status).
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace PrinterDevice
{
	public class PrinterState
	{
		public const int PAPER_OK = 0;
		public const int PAPER_NEAR_END = 1;
		public const int PAPER_OUT = 2;

		// Where the check is in the check unit (slip/validation path with the MICR reader and scanner).
		public const int CHECK_NONE = 0;		// no check
		public const int CHECK_INSERTED = 1;	// in the slot, not taken in
		public const int CHECK_SELECTED = 2;	// taken in (clamped) at the print position
		public const int CHECK_EJECTED = 3;	// pushed out, waiting to be taken
		public const int CHECK_READ = 4;		// read by the MICR reader (GS ( G 60) and turning to its print side (GS ( G 48)

		/// <summary>Raised (outside the lock) whenever a status bit may have changed.</summary>
		public event Action StatusChanged;

		private readonly object m_objLock = new object();

		private bool m_bCoverOpen = false;
		private int m_iPaper = PAPER_OK;
		private bool m_bOffline = false;
		private bool m_bPowerOn = true;
		private bool m_bDrawerOpen = false;
		private int m_iDrawerTime;
		private Timer m_objDrawerTimer = null;
		private int m_iCheck = CHECK_NONE;
		// GS ( G 81: the unit waits for a check (the slip selected, not printable) until GS ( G 48 ends its read.
		private bool m_bWaitCheck = false;
		private string m_strMicrLine = "";
		private byte[] m_abyCheckImage = null;
		// The check was taken in through the scanner path (GS ( G 65): the MICR path stays selected until it is taken.
		private bool m_bScanPath = false;
		private int m_iCheckTime;
		private Timer m_objCheckTimer = null;

		// The memory switches (banks 1-8, '0'/'1' each), customized values and NV user records
		// the service objects read and write.
		private readonly byte[][] m_abyMemorySwitch = new byte[8][];
		private readonly Dictionary<int, int> m_mapCustomizedValue = new Dictionary<int, int>();
		private readonly Dictionary<string, byte[]> m_mapNvRecord = new Dictionary<string, byte[]>();

		public string SerialNo { get; private set; }
		public string ModelName { get; private set; }
		public string Language { get; private set; }
		public int PaperWidth { get; private set; }
		public string FirmVersion { get { return "1.00"; } }

		public PrinterState(string strSerialNo, string strModelName, string strLanguage, int iPaperWidth, int iDrawerTime, int iCheckTime)
		{
			m_iCheckTime = iCheckTime;
			// GS I D answers 10 characters.
			SerialNo = (strSerialNo + "0000000000").Substring(0, 10);
			ModelName = strModelName;
			Language = strLanguage;
			PaperWidth = iPaperWidth;
			m_iDrawerTime = iDrawerTime;
			for (int i = 0; i < m_abyMemorySwitch.Length; i++)
			{
				m_abyMemorySwitch[i] = Encoding.ASCII.GetBytes("00000000");
			}
		}

		public bool CoverOpen { get { lock (m_objLock) return m_bCoverOpen; } }
		public int Paper { get { lock (m_objLock) return m_iPaper; } }
		public bool Offline { get { lock (m_objLock) return m_bOffline; } }
		public bool PowerOn { get { lock (m_objLock) return m_bPowerOn; } }
		public bool DrawerOpen { get { lock (m_objLock) return m_bDrawerOpen; } }

		/// <summary>The printer stops printing while the cover is open, the paper is out or it is offline.</summary>
		public bool Halted
		{
			get { lock (m_objLock) return m_bCoverOpen || m_iPaper == PAPER_OUT || m_bOffline; }
		}

		public void SetCover(bool bOpen) { lock (m_objLock) m_bCoverOpen = bOpen; FireChanged(); }
		public void SetPaper(int iPaper) { lock (m_objLock) m_iPaper = iPaper; FireChanged(); }
		public void SetOffline(bool bOffline) { lock (m_objLock) m_bOffline = bOffline; FireChanged(); }
		public void SetPower(bool bOn) { lock (m_objLock) m_bPowerOn = bOn; FireChanged(); }

		/// <summary>A drawer kick opens the drawer; it closes by itself after the drawer time (0: only by command).</summary>
		public void KickDrawer()
		{
			lock (m_objLock)
			{
				m_bDrawerOpen = true;
				if (m_objDrawerTimer != null)
				{
					m_objDrawerTimer.Dispose();
					m_objDrawerTimer = null;
				}
				if (m_iDrawerTime > 0)
				{
					m_objDrawerTimer = new Timer(o => SetDrawer(false), null, m_iDrawerTime, Timeout.Infinite);
				}
			}
			FireChanged();
		}

		public void SetDrawer(bool bOpen)
		{
			lock (m_objLock)
			{
				m_bDrawerOpen = bOpen;
				if (!bOpen && m_objDrawerTimer != null)
				{
					m_objDrawerTimer.Dispose();
					m_objDrawerTimer = null;
				}
			}
			FireChanged();
		}

		public int Check { get { lock (m_objLock) return m_iCheck; } }
		public bool WaitingCheck { get { lock (m_objLock) return m_bWaitCheck; } }
		/// <summary>Whether a check is in the unit's path: in the slot, taken in or read.</summary>
		public bool CheckInPath { get { lock (m_objLock) return InPath(m_iCheck); } }

		private static bool InPath(int iCheck)
		{
			return iCheck == CHECK_INSERTED || iCheck == CHECK_SELECTED || iCheck == CHECK_READ;
		}

		/// <summary>The MICR line printed on the check in the unit ("" for none).</summary>
		public string MicrLine { get { lock (m_objLock) return m_strMicrLine; } }

		/// <summary>The image the scanner reads from the check (null: a blank one).</summary>
		public byte[] CheckImage { get { lock (m_objLock) return m_abyCheckImage; } }

		/// <summary>A check put in the slot, with its MICR line; false while another check is in the unit.</summary>
		public bool InsertCheck(string strMicrLine)
		{
			lock (m_objLock)
			{
				if (m_iCheck != CHECK_NONE)
				{
					return false;
				}
				m_iCheck = CHECK_INSERTED;
				m_strMicrLine = strMicrLine;
			}
			FireChanged();
			return true;
		}

		public void SetCheckImage(byte[] abyImage)
		{
			lock (m_objLock) m_abyCheckImage = abyImage;
		}

		/// <summary>The unit takes the inserted check in (reading or printing on it, or through the scanner path).</summary>
		public bool SelectCheck(bool bScanPath = false)
		{
			lock (m_objLock)
			{
				if (!InPath(m_iCheck))
				{
					return false;
				}
				m_iCheck = CHECK_SELECTED;
				m_bScanPath |= bScanPath;
			}
			FireChanged();
			return true;
		}

		/// <summary>The unit waits for a check, or stops waiting (GS ( G 81 / 85).</summary>
		public void WaitCheck(bool bWait)
		{
			lock (m_objLock) m_bWaitCheck = bWait;
			FireChanged();
		}

		/// <summary>The read of the check in the slot ends: the wait for a check ends and the check turns to its print side.</summary>
		public void ReadCheckIn()
		{
			lock (m_objLock)
			{
				if (m_iCheck == CHECK_INSERTED)
				{
					m_iCheck = CHECK_READ;
				}
				m_bWaitCheck = false;
			}
			FireChanged();
		}

		/// <summary>The unit pushes the check out; it is taken after the check time (0: only by command).</summary>
		public void EjectCheck()
		{
			lock (m_objLock)
			{
				if (m_iCheck != CHECK_SELECTED && m_iCheck != CHECK_READ)
				{
					return;
				}
				m_iCheck = CHECK_EJECTED;
				if (m_iCheckTime > 0)
				{
					m_objCheckTimer = new Timer(o => RemoveCheck(), null, m_iCheckTime, Timeout.Infinite);
				}
			}
			FireChanged();
		}

		public void RemoveCheck()
		{
			lock (m_objLock)
			{
				m_iCheck = CHECK_NONE;
				m_bScanPath = false;
				if (m_objCheckTimer != null)
				{
					m_objCheckTimer.Dispose();
					m_objCheckTimer = null;
				}
			}
			FireChanged();
		}

		private void FireChanged()
		{
			Action objHandler = StatusChanged;
			if (objHandler != null)
			{
				objHandler();
			}
		}

		/// <summary>Automatic status block: 4 bytes, byte 0 with bit 4 set and bits 0, 1, 7 clear. The
		/// check unit's bits are the slip printers' layout: byte 2 bit 5 / bit 6 set while no paper is at
		/// the top / bottom sensor, bit 3 waiting for removal; byte 3 bit 0 / bit 1 set while the slip is
		/// not selected / not printable, bit 6 set while no paper is at the ejection sensor. While the unit
		/// waits for a check (GS ( G 81) the slip is selected, not printable, and byte 2 bit 1 is set.</summary>
		public byte[] GetAsb()
		{
			lock (m_objLock)
			{
				byte byB0 = 0x10;
				if (m_bDrawerOpen) byB0 |= 0x04;
				if (m_bCoverOpen || m_iPaper == PAPER_OUT || m_bOffline) byB0 |= 0x08;
				if (m_bCoverOpen) byB0 |= 0x20;
				byte byB2 = 0x00;
				if (m_iPaper != PAPER_OK) byB2 |= 0x03;
				if (m_iPaper == PAPER_OUT) byB2 |= 0x0C;
				byte byB3 = 0x00;
				switch (m_iCheck)
				{
					case CHECK_NONE:
						byB2 |= 0x60;
						byB3 |= 0x43;
						break;
					case CHECK_INSERTED:
						byB3 |= 0x03;
						break;
					case CHECK_EJECTED:
						byB2 |= 0x68;
						byB3 |= 0x03;
						break;
					case CHECK_READ:
						byB3 |= 0x02;
						break;
				}
				if (m_bWaitCheck)
				{
					byB2 |= 0x02;
					byB3 &= 0xFE;
				}
				return new byte[] { byB0, 0x00, byB2, byB3 };
			}
		}

		/// <summary>Extended status: 39 s 40 00, s with bit 6 set, bit 2 for "offline", bits 0 and 1 set
		/// (the MICR and card paths of the check unit not selected; bit 0 clear while a scanned check is in the unit).</summary>
		public byte[] GetExtAsb()
		{
			lock (m_objLock)
			{
				byte byStatus = (byte)(m_bScanPath ? 0x42 : 0x43);
				if (m_bCoverOpen || m_iPaper == PAPER_OUT || m_bOffline) byStatus |= 0x04;
				return new byte[] { 0x39, byStatus, 0x40, 0x00 };
			}
		}

		/// <summary>DLE EOT n: one byte with bits 1 and 4 set (n 5: the check unit, as in the status block).</summary>
		public byte GetRealtimeStatus(int iFunction)
		{
			lock (m_objLock)
			{
				byte byStatus = 0x12;
				switch (iFunction)
				{
					case 1:
						if (m_bDrawerOpen) byStatus |= 0x04;
						if (m_bCoverOpen || m_iPaper == PAPER_OUT || m_bOffline) byStatus |= 0x08;
						break;
					case 2:
						if (m_bCoverOpen) byStatus |= 0x04;
						if (m_iPaper == PAPER_OUT) byStatus |= 0x20;
						break;
					case 4:
						if (m_iPaper != PAPER_OK) byStatus |= 0x0C;
						if (m_iPaper == PAPER_OUT) byStatus |= 0x60;
						break;
					case 5:
						// The check unit: slip not selected, no paper at the top / bottom sensor.
						if (m_iCheck != CHECK_SELECTED && m_iCheck != CHECK_READ) byStatus |= 0x04;
						if (!InPath(m_iCheck)) byStatus |= 0x60;
						break;
				}
				return byStatus;
			}
		}

		public byte[] GetMemorySwitch(int iBank)
		{
			lock (m_objLock)
			{
				return (byte[])m_abyMemorySwitch[(iBank - 1) & 7].Clone();
			}
		}

		public void SetMemorySwitch(int iBank, byte[] abySwitch)
		{
			lock (m_objLock)
			{
				Array.Copy(abySwitch, m_abyMemorySwitch[(iBank - 1) & 7], 8);
			}
		}

		public int GetCustomizedValue(int iNo)
		{
			lock (m_objLock)
			{
				int iValue;
				return m_mapCustomizedValue.TryGetValue(iNo, out iValue) ? iValue : 0;
			}
		}

		public void SetCustomizedValue(int iNo, int iValue)
		{
			lock (m_objLock)
			{
				m_mapCustomizedValue[iNo] = iValue;
			}
		}

		/// <summary>NV user memory record by its key; an unwritten record reads '@'.</summary>
		public byte[] GetNvRecord(string strKey)
		{
			lock (m_objLock)
			{
				byte[] abyData;
				return m_mapNvRecord.TryGetValue(strKey, out abyData) ? abyData : new byte[] { 0x40 };
			}
		}

		public void SetNvRecord(string strKey, byte[] abyData)
		{
			lock (m_objLock)
			{
				m_mapNvRecord[strKey] = abyData;
			}
		}

		public string Describe()
		{
			lock (m_objLock)
			{
				return string.Format("power {0} offline {1} cover {2} paper {3} drawer {4} check {5}",
					m_bPowerOn ? "on" : "off", m_bOffline ? "on" : "off", m_bCoverOpen ? "open" : "close",
					m_iPaper == PAPER_OK ? "ok" : (m_iPaper == PAPER_NEAR_END ? "near-end" : "out"),
					m_bDrawerOpen ? "open" : "close", new string[] { "none", "inserted", "selected", "ejected", "read" }[m_iCheck]);
			}
		}
	}
}
