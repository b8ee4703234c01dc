namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.init {
  using System;
  using System.Runtime.InteropServices;
  using System.Text;
  using opos.process;
  using jp.co.mivolix.uposcommon.util;

  /// <summary>Verifiability class.</summary>
  public class Verifiability {

    /// <summary>Attache module.</summary>
    protected const string TMV_MODULE_NAME = "CSTMV.dll";

    /// <summary>Get random number 1.</summary>
    [DllImport(TMV_MODULE_NAME, SetLastError = true)]
    private static extern  void GetRandomData1(int iSeed, int iSize, byte[] abyResponse);

    /// <summary>Get random number 2.</summary>
    [DllImport(TMV_MODULE_NAME, SetLastError = true)]
    private static extern  void GetRandomData2(int iSeed, int iSize, byte[] abyResponse);

    /// <summary>Verifiability command.</summary>
    protected byte[] m_abyVerifiabilityCommand = {
																									0x1B, 0x28, 0x73, 0x04, 0x00, 0x30, 0x41, 0x00, 0x00};


    /// <summary>Static initializer.</summary>
    /// <since>2.1.0</since>
    static Verifiability() {
    	// Runs once before first use so the native module is ready before any GetRandomData call.
    	NativeInitializer.InitializeNativeModule(TMV_MODULE_NAME);
    }
    
    /// <summary>Constructor.</summary>
    /// <since>1.1.0</since>
    public Verifiability() {
    }

    /// <summary>Convert the pattern number to dot pattern. Then match by the data sent from printer.</summary>
    /// <param name="iEncodePattern">Encrypting pattern.</param>
    /// <param name="iSeed">Key(seed).</param>
    /// <param name="strResponse">Response data(hex).</param>
    /// <return>true: Same. false: Not same.</return>
    /// <since>1.1.0</since>
    public virtual bool CheckPattern(int iEncodePattern, int iSeed, string strResponse) {
      // The native calls fill exactly 8 bytes, and the loop below reads all 8.
      byte[] abyRandomDot = new byte[8];

      UnmanagedMemory unmng = new UnmanagedMemory ();
      // Any pattern other than 2, including unknown values, uses GetRandomData1.
      switch (iEncodePattern) {
      case 1:
        // The buffer is pinned only for the duration of each native call.
        unmng.PinnedLock (abyRandomDot);
        GetRandomData1(iSeed, abyRandomDot.Length, abyRandomDot);
        unmng.PinnedUnLock ();
        break;

      case 2:
        unmng.PinnedLock (abyRandomDot);
        GetRandomData2(iSeed, abyRandomDot.Length, abyRandomDot);
        unmng.PinnedUnLock ();
        break;

      default:
        unmng.PinnedLock (abyRandomDot);
        GetRandomData1(iSeed, abyRandomDot.Length, abyRandomDot);
        unmng.PinnedUnLock ();
        break;
      }

      StringBuilder sbResult = new StringBuilder();
      for (int iIndex = 0; iIndex < 8; iIndex++) {
        // Bytes are written in hex without zero padding, so 0x0A becomes "a" and a byte below 0x10
        // gives one digit. The response must use the same form to match.
        sbResult.Append(Convert.ToString(abyRandomDot[iIndex] & 0xFF, 16));
      }

      // Upper case is applied after joining, so "a" becomes "A".
      string strHex = sbResult.ToString().ToUpper();

      // Throws if strResponse is null.
      return strResponse.Equals(strHex);
    }

    /// <summary>Get verifiability command.</summary>
    /// <param name="iType">Type(1: Actual availability, 2: Validity, 3: Vaildity and actual availability).</param>
    /// <param name="iParam1">Parameter1 (Encrypting pattern when verify).</param>
    /// <param name="iParam2">Parameter 2 (Key).</param>
    /// <return>Verifiability command byte array.</return>
    /// <since>1.4.0</since>
    public virtual byte[] GetVerifiabilityCommand(int iType, int iParam1, int iParam2) {
      // Writes into the shared field array and returns it, so each call overwrites the bytes from
      // the previous call. Each parameter is cut to its low byte, so 258 becomes 2.
      m_abyVerifiabilityCommand[5] = (byte) iType;
      m_abyVerifiabilityCommand[7] = (byte) iParam1;
      m_abyVerifiabilityCommand[8] = (byte) iParam2;
      return m_abyVerifiabilityCommand;
    }
  }
}
