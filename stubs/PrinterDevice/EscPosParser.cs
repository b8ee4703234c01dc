// Stand-in for the printer hardware, not the real product: finds where each ESC/POS command ends in the
// byte stream the service objects send, so the stand-in can pick out the requests it answers and skip
// the rest (text, barcodes, raster images). It knows command lengths only; it renders nothing.
namespace PrinterDevice
{
	public static class EscPosParser
	{
		/// <summary>Need more bytes before the length is known.</summary>
		public const int NEED_MORE = 0;

		/// <summary>
		/// Length of the command that starts at abyData[iPos], with iCount bytes available from there.
		/// Returns NEED_MORE when the bytes at hand do not yet tell the length; the length returned may
		/// be larger than iCount (the caller waits for, or skips, the rest).
		/// </summary>
		public static long CommandLength(byte[] abyData, int iPos, int iCount)
		{
			if (iCount < 1)
			{
				return NEED_MORE;
			}
			switch (abyData[iPos])
			{
				case 0x10:
					return DleLength(abyData, iPos, iCount);
				case 0x1B:
					return EscLength(abyData, iPos, iCount);
				case 0x1C:
					return FsLength(abyData, iPos, iCount);
				case 0x1D:
					return GsLength(abyData, iPos, iCount);
				case 0x1F:
					return UsLength(abyData, iPos, iCount);
				default:
					return 1;
			}
		}

		// DLE EOT n [a], DLE ENQ n, DLE DC4 fn ...: the real-time commands.
		private static long DleLength(byte[] b, int p, int n)
		{
			if (n < 2) return NEED_MORE;
			switch (b[p + 1])
			{
				case 0x04:
					if (n < 3) return NEED_MORE;
					return (b[p + 2] == 0x07 || b[p + 2] == 0x08) ? 4 : 3;
				case 0x05:
					return 3;
				case 0x14:
					if (n < 3) return NEED_MORE;
					switch (b[p + 2])
					{
						case 0x06: return 12;	// mode in / mode out frames
						case 0x07: return 4;
						case 0x08: return 10;	// clear buffer
						default: return 5;		// 01 m t (pulse), 02 01 08, 03 a b, 12 12 00
					}
				default:
					return 1;
			}
		}

		private static long EscLength(byte[] b, int p, int n)
		{
			if (n < 2) return NEED_MORE;
			switch (b[p + 1])
			{
				case 0x0C: case 0x32: case 0x3C: case 0x40: case 0x4C: case 0x53: case 0x69: case 0x6D:
					return 2;
				case 0x24: case 0x5C: case 0x63: case 0x66:
					return 4;
				case 0x70:
					return 5;
				case 0x57:
					return 10;
				case 0x28:
					return LengthPrefixed(b, p, n);
				case 0x2A:
				{
					if (n < 5) return NEED_MORE;
					long lDots = b[p + 3] + (b[p + 4] << 8);
					return 5 + ((b[p + 2] == 0 || b[p + 2] == 1) ? lDots : lDots * 3);
				}
				case 0x44:
					return NulTerminated(b, p, n, 2);
				case 0x26:
				{
					// ESC & y c1 c2 [x d1 ... d(y*x)] for each character c1..c2
					if (n < 5) return NEED_MORE;
					int iY = b[p + 2];
					int iChars = b[p + 4] - b[p + 3] + 1;
					long lPos = 5;
					for (int i = 0; i < iChars; i++)
					{
						if (lPos >= n) return NEED_MORE;
						lPos += 1 + (long)iY * b[p + (int)lPos];
					}
					return lPos;
				}
				default:
					return 3;
			}
		}

		private static long FsLength(byte[] b, int p, int n)
		{
			if (n < 2) return NEED_MORE;
			switch (b[p + 1])
			{
				case 0x26: case 0x2E:
					return 2;
				case 0x28:
					return LengthPrefixed(b, p, n);
				case 0x3F: case 0x53: case 0x70:
					return 4;
				case 0x32:
					return 76;
				case 0x7C:
					return 9;
				case 0x61:
					if (n < 3) return NEED_MORE;
					return b[p + 2] == 0x30 ? 4 : 3;
				case 0x71:
				{
					// FS q n [xL xH yL yH d1 ... d(x*y*8)] for each of n images
					if (n < 3) return NEED_MORE;
					int iImages = b[p + 2];
					long lPos = 3;
					for (int i = 0; i < iImages; i++)
					{
						if (lPos + 4 > n) return NEED_MORE;
						int q = p + (int)lPos;
						lPos += 4 + (long)(b[q] + (b[q + 1] << 8)) * (b[q + 2] + (b[q + 3] << 8)) * 8;
					}
					return lPos;
				}
				default:
					return 3;
			}
		}

		private static long GsLength(byte[] b, int p, int n)
		{
			if (n < 2) return NEED_MORE;
			switch (b[p + 1])
			{
				case 0x3A: case 0x63:
					return 2;
				case 0x24: case 0x4C: case 0x50: case 0x57: case 0x5C:
					return 4;
				case 0x5E:
					return 5;
				case 0x67:
					return 6;
				case 0x28:
					return LengthPrefixed(b, p, n);
				case 0x38:
				{
					// GS 8 L p1 p2 p3 p4 m fn ...: a 32-bit length
					if (n < 7) return NEED_MORE;
					return 7 + (b[p + 3] | ((long)b[p + 4] << 8) | ((long)b[p + 5] << 16) | ((long)b[p + 6] << 24));
				}
				case 0x2A:
					if (n < 4) return NEED_MORE;
					return 4 + (long)b[p + 2] * b[p + 3] * 8;
				case 0x76:
				case 0x51:
				{
					// GS v 0 m xL xH yL yH d..., GS Q 0 m xL xH yL yH d...
					if (n < 8) return NEED_MORE;
					return 8 + (long)(b[p + 4] + (b[p + 5] << 8)) * (b[p + 6] + (b[p + 7] << 8));
				}
				case 0x56:
				{
					if (n < 3) return NEED_MORE;
					byte byM = b[p + 2];
					return (byM == 0x00 || byM == 0x01 || byM == 0x30 || byM == 0x31) ? 3 : 4;
				}
				case 0x6B:
				{
					// GS k m d1 ... NUL (m 0-6), GS k m n d1 ... dn (m 65-)
					if (n < 3) return NEED_MORE;
					if (b[p + 2] <= 6)
					{
						return NulTerminated(b, p, n, 3);
					}
					if (n < 4) return NEED_MORE;
					return 4 + b[p + 3];
				}
				case 0x43:
				{
					if (n < 3) return NEED_MORE;
					return b[p + 2] == 0x31 ? 9 : 5;
				}
				default:
					return 3;
			}
		}

		// US commands of a customer display hung off the printer.
		private static long UsLength(byte[] b, int p, int n)
		{
			if (n < 2) return NEED_MORE;
			switch (b[p + 1])
			{
				case 0x01: case 0x02: case 0x03: case 0x40:
					return 2;
				case 0x23: case 0x24:
					return 4;
				case 0x28:
					return LengthPrefixed(b, p, n);
				default:
					return 3;
			}
		}

		// x ( c pL pH ...: five bytes and pL + pH * 256 more
		private static long LengthPrefixed(byte[] b, int p, int n)
		{
			if (n < 5) return NEED_MORE;
			return 5 + b[p + 3] + (b[p + 4] << 8);
		}

		private static long NulTerminated(byte[] b, int p, int n, int iStart)
		{
			for (int i = iStart; i < n; i++)
			{
				if (b[p + i] == 0x00)
				{
					return i + 1;
				}
			}
			return NEED_MORE;
		}
	}
}
