/*
 * Checks a printer's verification response against bytes produced by an external native module,
 * and builds the command that requests it. CheckPattern picks one of two imported generator
 * functions by pattern number, formats the eight bytes it gets as uppercase hex and compares that
 * text with the response. GetVerifiabilityCommand patches a fixed command template with a type and
 * two parameter bytes.
 */
using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	
	/// <summary>
	/// Response from printer and check validity of verification
	/// </summary>
	public class Verifiability
	{
		// Commands
		/// <summary> Verifiability Function (Confirmation of Possbility)
		/// 
		/// </summary>
		public Verifiability()
		{
		}
		
		protected byte[] m_abyVerifiabilityCommand = new byte[]{0x1b, 0x28, 0x73, 0x04, 0x00, 0x30, 0x41, 0x00, 0x00};

		protected const System.String TMV_MODULE_NAME = "CSTMV.dll";

		[DllImport(TMV_MODULE_NAME, SetLastError = true)]
        extern private static void GetRandomData1(int iSeed, int iSize, byte[] abyResponse);
		
		[DllImport(TMV_MODULE_NAME, SetLastError = true)]
        extern private static void GetRandomData2(int iSeed, int iSize, byte[] abyResponse);

        /// <summary>
        /// Runs once before the type is first used, so the module name is passed to
        /// NativeInitializer before either imported function is called.
        /// </summary>
        static Verifiability()
        {
            opos.process.NativeInitializer.InitializeNativeModule(TMV_MODULE_NAME);
        }

		public virtual bool CheckPattern(int iEncodePattern, int iSeed, System.String strResponse)
		{
			byte[] byResponse = new byte[8];
			UnmanagedMemory unUtil = new UnmanagedMemory();
			// Acquire table data for check from DLL
			switch (iEncodePattern)
			{
				
				case 1: 
					unUtil.PinnedLock(byResponse);
					GetRandomData1(iSeed, byResponse.Length, byResponse);
					unUtil.PinnedUnLock();
					break;
				
				case 2: 
					unUtil.PinnedLock(byResponse);
					GetRandomData2(iSeed, byResponse.Length, byResponse);
					unUtil.PinnedUnLock();
					break;
				
				// Any pattern other than 1 or 2 falls back to the first generator.
				default: 
					unUtil.PinnedLock(byResponse);
					GetRandomData1(iSeed, byResponse.Length, byResponse);
					unUtil.PinnedUnLock();
					break;
				
			}
			
			// The validity of confirmation is judged here.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			const int MAX_BYTE = 0xff;
			const int HEX = 16;
			for (int i = 0; i < byResponse.Length; i++)
			{
				// No zero padding: bytes 0x05 then 0xAB give "5AB", so a response must use the
				// same unpadded uppercase form to match, and the comparison is case-sensitive.
				sb.Append(System.Convert.ToString(byResponse[i] & MAX_BYTE, HEX));
			}
            System.String strResult = sb.ToString().ToUpper();

			return strResponse.Equals(strResult);
		}
		
		
		public virtual byte[] GetVerifiabilityCommand(int iType, int iParam1, int iParam2)
		{
			// Overwrites bytes 5, 7 and 8 of the shared template and returns that same array, so a
			// later call changes a result already handed out; each cast keeps the low 8 bits, e.g.
			// 300 becomes 44.
			m_abyVerifiabilityCommand[5] = (byte) iType;
			m_abyVerifiabilityCommand[7] = (byte) iParam1;
			m_abyVerifiabilityCommand[8] = (byte) iParam2;
			return m_abyVerifiabilityCommand;
		}
	}
}
