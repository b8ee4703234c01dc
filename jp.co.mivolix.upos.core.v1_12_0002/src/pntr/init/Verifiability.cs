/*
 * Checks a device's verification response against bytes from a native module, and builds the
 * verification command. CheckPattern fills an 8-byte buffer from one of two native generators,
 * turns it into an uppercase hex string and compares it with the response, while
 * GetVerifiabilityCommand writes the type and two parameters into a shared command array.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class Verifiability
	{
		// the module name of TMV. 
		protected  const string TMV_MODULE_NAME = "CSTMV.dll";
		/// <summary>
		/// Runs before any static member is used, so the native module is initialized before the
		/// first native call.
		/// </summary>
		static Verifiability ()
		{
			opos.process.NativeInitializer.InitializeNativeModule ( TMV_MODULE_NAME );
		}
		[DllImport (TMV_MODULE_NAME, EntryPoint = "GetRandomData1", SetLastError = true)]
		private static extern void GetRandomData1 ( int iSeed, int iSize, byte[] abyResponse );
		[DllImport (TMV_MODULE_NAME, EntryPoint = "GetRandomData2", SetLastError = true)]
		private static extern void GetRandomData2 ( int iSeed, int iSize, byte[] abyResponse );
		
		/**
		 * <P>It is command string to TMV.</p>
		 */
		protected byte[] m_abyVerifiabilityCommand = { 0x1B, 0x28, 0x73, 0x04, 0x00, 0x30, 0x41, 0x00, 0x00 };
		
		public Verifiability ()
		{
		}
		
		// @param iEncodePattern = It is pattern of specifying Encode.
		// @return iEncodePattern = It returns whether data of Encode are decided with specifying Encode.
		// 
		public virtual bool CheckPattern ( int iEncodePattern, int iSeed, String strResponse )
		{
			byte[] recieveVerifyCommand = new byte[ 8 ];
			UnmanagedMemory UnManaged = new UnmanagedMemory ();
			
			switch ( iEncodePattern )
			{
			case 1 :
				// The buffer is pinned so the native call writes to a fixed address; any pattern
				// other than 2 uses the first generator.
				UnManaged.PinnedLock ( recieveVerifyCommand );
				GetRandomData1 ( iSeed, recieveVerifyCommand.Length, recieveVerifyCommand );
				UnManaged.PinnedUnLock ();
				break;
			case 2 :
				UnManaged.PinnedLock ( recieveVerifyCommand );
				GetRandomData2 ( iSeed, recieveVerifyCommand.Length, recieveVerifyCommand );
				UnManaged.PinnedUnLock ();
				break;
			default :
				UnManaged.PinnedLock ( recieveVerifyCommand );
				GetRandomData1 ( iSeed, recieveVerifyCommand.Length, recieveVerifyCommand );
				UnManaged.PinnedUnLock ();
				break;
			}
			StringBuilder checkVerifyCommand = new StringBuilder ();
			for ( int counter = 0; counter < 8; counter++ )
			{
				// Bytes are not zero-padded, so 0x0A then 0xFF give "AFF"; the case-sensitive
				// comparison needs uppercase input.
				checkVerifyCommand.Append ( Convert.ToString ( recieveVerifyCommand [ counter ] & 0xFF, 16 ) );
			}
			String strCheckVerifyCommand = checkVerifyCommand.ToString ().ToUpper ();
			return strResponse.Equals ( strCheckVerifyCommand );
		}
		
		public virtual byte[] GetVerifiabilityCommand ( int iType, int iParam1, int iParam2 )
		{
			// The field array itself is returned, so a later call overwrites bytes a caller still
			// holds; only low bytes are kept, so 300 becomes 44.
			m_abyVerifiabilityCommand [ 5 ] = (byte)iType;
			m_abyVerifiabilityCommand [ 7 ] = (byte)iParam1;
			m_abyVerifiabilityCommand [ 8 ] = (byte)iParam2;
			
			return m_abyVerifiabilityCommand;
		}
	}
}
