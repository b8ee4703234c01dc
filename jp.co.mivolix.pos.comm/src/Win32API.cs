using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// kernel32 calls and values used by the serial, parallel and USB IO classes of every comm version.
	/// The values are the Windows SDK ones (winbase.h, winnt.h, winerror.h).
	/// </summary>
	public class Win32API
	{
		public const uint GENERIC_READ = 0x80000000;
		public const uint GENERIC_WRITE = 0x40000000;
		public const uint FILE_SHARE_NONE = 0;
		public const uint FILE_SHARE_READ = 1;
		public const uint FILE_SHARE_WRITE = 2;
		public const uint OPEN_EXISTING = 3;
		public const uint FILE_FLAG_OVERLAPPED = 0x40000000;
		public const uint FILE_FLAG_WRITE_THROUGH = 0x80000000;
		public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		public const int ERROR_FILE_NOT_FOUND = 2;
		public const int ERROR_ACCESS_DENIED = 5;

		public const uint CE_OVERRUN = 0x0002;
		public const uint CE_RXPARITY = 0x0004;
		public const uint CE_FRAME = 0x0008;

		public const uint MS_CTS_ON = 0x0010;
		public const uint MS_DSR_ON = 0x0020;

		public const int DTR_CONTROL_DISABLE = 0;
		public const int DTR_CONTROL_ENABLE = 1;
		public const int DTR_CONTROL_HANDSHAKE = 2;
		public const int RTS_CONTROL_DISABLE = 0;
		public const int RTS_CONTROL_ENABLE = 1;
		public const int RTS_CONTROL_HANDSHAKE = 2;

		public const byte NO_PARITY = 0;
		public const byte ODD_PARITY = 1;
		public const byte EVEN_PARITY = 2;
		public const byte MARK_PARITY = 3;
		public const byte SPACE_PARITY = 4;
		public const byte ONE_STOPBIT = 0;
		public const byte NO_STOPBIT = 1;
		public const byte TWO_STOPBIT = 2;

		public const int HARDWARE_FLOW_NONE = 0;
		public const int HARDWARE_FLOW_RTC_CTS = 2;

		[StructLayout(LayoutKind.Sequential)]
		public struct COMMTIMEOUTS
		{
			public uint ReadIntervalTimeout;
			public uint ReadTotalTimeoutMultiplier;
			public uint ReadTotalTimeoutConstant;
			public uint WriteTotalTimeoutMultiplier;
			public uint WriteTotalTimeoutConstant;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct OVERLAPPED
		{
			public UIntPtr Internal;
			public UIntPtr InternalHigh;
			public uint Offset;
			public uint OffsetHigh;
			public IntPtr hEvent;
		}

		/// <summary>The Win32 DCB; the flag bits of PackedValues are reached through the properties.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct DCB
		{
			public int DCBlength;
			public int BaudRate;
			public int PackedValues;
			public short wReserved;
			public short XonLim;
			public short XoffLim;
			public byte ByteSize;
			public byte Parity;
			public byte StopBits;
			public byte XonChar;
			public byte XoffChar;
			public byte ErrorChar;
			public byte EofChar;
			public byte EvtChar;
			public short wReserved1;

			private bool GetBit(int iBit) { return (PackedValues & (1 << iBit)) != 0; }
			private void SetBit(int iBit, bool bValue) { if (bValue) PackedValues |= (1 << iBit); else PackedValues &= ~(1 << iBit); }
			private int GetBits(int iBit, int iMask) { return (PackedValues >> iBit) & iMask; }
			private void SetBits(int iBit, int iMask, int iValue) { PackedValues = (PackedValues & ~(iMask << iBit)) | ((iValue & iMask) << iBit); }

			public bool IsBinaly { get { return GetBit(0); } set { SetBit(0, value); } }
			public bool ParityCheck { get { return GetBit(1); } set { SetBit(1, value); } }
			public bool OverseeCTS { get { return GetBit(2); } set { SetBit(2, value); } }
			public bool OverseeDSR { get { return GetBit(3); } set { SetBit(3, value); } }
			public int DTRControl { get { return GetBits(4, 3); } set { SetBits(4, 3, value); } }
			public bool DSRSensitivity { get { return GetBit(6); } set { SetBit(6, value); } }
			public bool TXContinueOnXoff { get { return GetBit(7); } set { SetBit(7, value); } }
			public bool OutX { get { return GetBit(8); } set { SetBit(8, value); } }
			public bool InX { get { return GetBit(9); } set { SetBit(9, value); } }
			public bool TransactParityError { get { return GetBit(10); } set { SetBit(10, value); } }
			public bool IgnoreNullCharacter { get { return GetBit(11); } set { SetBit(11, value); } }
			public int RTSControl { get { return GetBits(12, 3); } set { SetBits(12, 3, value); } }
			public bool AbortOnError { get { return GetBit(14); } set { SetBit(14, value); } }
		}

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
			uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool CloseHandle(IntPtr hObject);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool ReadFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToRead, out uint lpNumberOfBytesRead, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool ReadFile(IntPtr hFile, IntPtr lpBuffer, uint nNumberOfBytesToRead, out uint lpNumberOfBytesRead, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool WriteFile(IntPtr hFile, IntPtr lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool GetOverlappedResult(IntPtr hFile, IntPtr lpOverlapped, out uint lpNumberOfBytesTransferred, bool bWait);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
			IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool ClearCommError(IntPtr hFile, out uint lpErrors, IntPtr lpStat);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool GetCommModemStatus(IntPtr hFile, out uint lpModemStat);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool SetCommState(IntPtr hFile, ref DCB lpDCB);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool SetCommTimeouts(IntPtr hFile, ref COMMTIMEOUTS lpCommTimeouts);
	}

	/// <summary>Marks the classes that hold the Win32 values (Win32APIConst of each comm version).</summary>
	public interface IWin32APIConst
	{
	}

	/// <summary>Marks the classes that hold the USB driver values (WinTMUsbConst of each comm version).</summary>
	public interface IWinTMUsbConst
	{
	}
}
