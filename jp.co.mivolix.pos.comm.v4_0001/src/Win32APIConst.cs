/*
 * Holds Win32 numeric constants for serial-port and file work, grouped by the API argument they
 * belong to. WinSerialIO uses them to open the port, fill the packed DCB, read modem and error
 * bits, and pick the DCB codes for stop bits and parity. Values are grouped by the argument they
 * go in. A value means something only in its own slot: for example, GENERIC_WRITE and
 * FILE_FLAG_OVERLAPPED are both 1073741824 but go in different CreateFile arguments.
 */
namespace jp.co.mivolix.pos.comm.v4_0001
{
	public class Win32APIConst:IWin32APIConst
	{
		/// <summary>
		/// System error codes from Marshal.GetLastWin32Error; PortOpen maps ERROR_ACCESS_DENIED and
		/// ERROR_FILE_NOT_FOUND to distinct comm errors.
		/// </summary>
		public const uint ERROR_FILE_NOT_FOUND=2u;
		public const uint ERROR_INVALID_NAME=123u;
		public const uint ERROR_ACCESS_DENIED=5u;
		public const uint ERROR_IO_PENDING=997u;
		/// <summary>
		/// Overlapped mode is needed because reads and writes pass an OVERLAPPED pointer.
		/// </summary>
		public const uint FILE_FLAG_OVERLAPPED=1073741824u;
		/// <summary>
		/// Creation dispositions; the serial port is opened with OPEN_EXISTING.
		/// </summary>
		public const uint CREATE_NEW=1u;
		public const uint CREATE_ALWAYS=2u;
		public const uint OPEN_EXISTING=3u;
		public const uint OPEN_ALWAYS=4u;
		public const uint GENERIC_READ=2147483648u;
		public const uint GENERIC_WRITE=1073741824u;
		public const uint FILE_SHARE_READ=1u;
		public const uint FILE_SHARE_WRITE=2u;
		public const uint FILE_SHARE_DELETE=4u;
		/// <summary>
		/// Single-bit event-mask flags, so several can be ORed together.
		/// </summary>
		public const uint EV_RXCHAR=1u;
		public const uint EV_RXFLAG=2u;
		public const uint EV_TXEMPTY=4u;
		public const uint EV_CTS=8u;
		public const uint EV_DSR=16u;
		public const uint EV_RLSD=32u;
		public const uint EV_BREAK=64u;
		public const uint EV_ERR=128u;
		public const uint EV_RING=256u;
		public const uint EV_PERR=512u;
		public const uint EV_RX80FULL=1024u;
		public const uint EV_EVENT1=2048u;
		public const uint EV_EVENT2=4096u;
		/// <summary>
		/// Function codes, not bit flags: each value selects one action.
		/// </summary>
		public const uint SETXOFF=1u;
		public const uint SETXON=2u;
		public const uint SETRTS=3u;
		public const uint CLRRTS=4u;
		public const uint SETDTR=5u;
		public const uint CLRDTR=6u;
		public const uint RESETDEV=7u;
		public const uint SETBREAK=8u;
		public const uint CLRBREAK=9u;
		/// <summary>
		/// Modem-status bits; CTS and DSR are tested by the power-status checks.
		/// </summary>
		public const uint MS_CTS_ON=16u;
		public const uint MS_DSR_ON=32u;
		public const uint MS_RING_ON=64u;
		public const uint MS_RLSD_ON=128u;
		/// <summary>
		/// Communication error bits from ClearCommError; only CE_FRAME, CE_OVERRUN and CE_RXPARITY
		/// are mapped to port status.
		/// </summary>
		public const uint CE_RXOVER=1u;
		public const uint CE_OVERRUN=2u;
		public const uint CE_RXPARITY=4u;
		public const uint CE_FRAME=8u;
		public const uint CE_BREAK=16u;
		public const uint CE_TXFULL=256u;
		public const uint CE_PTO=512u;
		public const uint CE_IOE=1024u;
		public const uint CE_DNS=2048u;
		public const uint CE_OOP=4096u;
		public const uint CE_MODE=32768u;
		/// <summary>
		/// Masks into the DCB packed bitfield; bit 0 is 1, bit 6 is 64, and so on.
		/// </summary>
		public const uint DCB_FBINALY=1u;
		public const uint DCB_FPARITY=2u;
		public const uint DCB_CTS_FROW=4u;
		public const uint DCB_DSR_FROW=8u;
		/// <summary>
		/// Two-bit fields: 48 covers bits 4 and 5, 12288 covers bits 12 and 13.
		/// </summary>
		public const uint DCB_DTR_CTRL=48u;
		public const uint DCB_DSR_SENSITIVITY=64u;
		public const uint DCB_TXCONTINUEONXOFF=128u;
		public const uint DCB_OUTX=256u;
		public const uint DCB_INX=512u;
		public const uint DCB_ERRORCHAR=1024u;
		public const uint DCB_NULL=2048u;
		public const uint DCB_RTS_CTRL=12288u;
		public const uint DCB_ABORTONERROR=16384u;
		public const uint DTR_CONTROL_DISABLE=0u;
		public const uint DTR_CONTROL_ENABLE=1u;
		public const uint DTR_CONTROL_HANDSHAKE=2u;
		public const uint RTS_CONTROL_DISABLE=0u;
		public const uint RTS_CONTROL_ENABLE=1u;
		public const uint RTS_CONTROL_HANDSHAKE=2u;
		public const uint RTS_CONTROL_TOGGLE=3u;
		public const uint NOPARITY=0u;
		public const uint ODDPARITY=1u;
		public const uint EVENPARITY=2u;
		public const uint MARKPARITY=3u;
		public const uint SPACEPARITY=4u;
		/// <summary>
		/// DCB StopBits codes, not bit counts: 1.5 stop bits is code 1 and 2 stop bits is code 2.
		/// </summary>
		public const uint ONESTOPBIT=0u;
		public const uint ONE5STOPBITS=1u;
		public const uint TWOSTOPBITS=2u;
		/// <summary>
		/// Each rate constant equals its baud value, so a plain int rate can go straight into
		/// DCB.BaudRate.
		/// </summary>
		public const uint CBR_110=110u;
		public const uint CBR_300=300u;
		public const uint CBR_600=600u;
		public const uint CBR_1200=1200u;
		public const uint CBR_2400=2400u;
		public const uint CBR_4800=4800u;
		public const uint CBR_9600=9600u;
		public const uint CBR_14400=14400u;
		public const uint CBR_19200=19200u;
		public const uint CBR_38400=38400u;
		public const uint CBR_56000=56000u;
		public const uint CBR_57600=57600u;
		public const uint CBR_115200=115200u;
		public const uint CBR_128000=128000u;
		public const uint CBR_256000=256000u;
		/// <summary>
		/// Compared as (IntPtr)-1 against the handle that CreateFile returns.
		/// </summary>
		public const int INVALID_HANDLE_VALUE=-1;
		public const uint MAXDWORD=4294967295u;
	}
}
