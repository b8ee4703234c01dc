/*
 * Builds a challenge command and checks the printer's answer against 8 bytes that a native
 * function computes from the same seed. GetVerifiabilityCommand fills a reused 9-byte template and
 * returns that same array, so a later call changes a command returned earlier. CheckPattern turns
 * the native bytes into upper-case hex text and compares it exactly with the response string.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init {
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using opos.process;
	using jp.co.mivolix.uposcommon.util;

	public class Verifiability {
		[DllImport("CSTMV.dll", EntryPoint = "GetRandomData1", SetLastError = true)]
		private static extern void GetRandomData1(int iSeed, int iSize, byte[] abyResponse);

		[DllImport("CSTMV.dll", EntryPoint = "GetRandomData2", SetLastError = true)]
		private static extern void GetRandomData2(int iSeed, int iSize, byte[] abyResponse);

		protected const string TMV_MODULE_NAME = "CSTMV.dll";

		protected byte[] m_abyVerifiabilityCommand = new byte[] {0x1B, 0x28, 0x73, 0x04, 0x00, 0x30/*Type*/, 0x41, 0x00/*Param1*/, 0x00/*Param2*/ };

		/// <summary>
		/// The static constructor prepares the native module before either imported function is
		/// first used.
		/// </summary>
		static Verifiability() {
			NativeInitializer.InitializeNativeModule(TMV_MODULE_NAME);
		}

		/***************************************
		 * Confirm the Verifiability pattern.
		 * @param iEncodePattern : Coding pattern
		 * @param iSeed : Number of generation seed
		 * @param strResponse : Response from printer
		 ***************************************/
		public virtual bool CheckPattern(int iEncodePattern, int iSeed, string strResponse) {
			byte[] abyResponse = new byte[8];

			// Call function of printer.
			UnmanagedMemory mUnmanagedMemory = new UnmanagedMemory();
			// Pattern 2 uses the second native function, and pattern 1 or any other value uses the
			// first.
			switch (iEncodePattern) {
				// Check type 1
				case 1 :
					mUnmanagedMemory.PinnedLock(abyResponse);
					GetRandomData1(iSeed, abyResponse.Length, abyResponse);
					mUnmanagedMemory.PinnedUnLock();
					break;

				// Check type 2
				case 2 :
					mUnmanagedMemory.PinnedLock(abyResponse);
					GetRandomData2(iSeed, abyResponse.Length, abyResponse);
					mUnmanagedMemory.PinnedUnLock();
					break;

				// In other cases, do:
				default :
					mUnmanagedMemory.PinnedLock(abyResponse);
					GetRandomData1(iSeed, abyResponse.Length, abyResponse);
					mUnmanagedMemory.PinnedUnLock();
					break;
			}
			StringBuilder sb = new StringBuilder();
			// Each byte is written as unpadded hex and then upper-cased; for example, bytes 0x0A
			// and 0xFF give "AFF".
			for (int i = 0 ; i < 8 ; i++) {
				sb.Append(Convert.ToString(abyResponse[i] & 0xFF, 16));
			}
			string strWork = sb.ToString().ToUpper();
			return strResponse.Equals(strWork);
		}

		/***************************************
		 * Get the Verifiability command.
		 * @param iType : Type
		 * @param iParam1 : Parameter 1
		 * @param iParam2 : Parameter 2
		 ***************************************/
		public virtual byte[] GetVerifiabilityCommand(int iType, int iParam1, int iParam2) {
			// Byte 5 gets the type and bytes 7 and 8 get the parameters, each cut to its low byte.
			m_abyVerifiabilityCommand[5] = (byte)iType;
			m_abyVerifiabilityCommand[7] = (byte)iParam1;
			m_abyVerifiabilityCommand[8] = (byte)iParam2;
			return m_abyVerifiabilityCommand;
		}
	}
}
