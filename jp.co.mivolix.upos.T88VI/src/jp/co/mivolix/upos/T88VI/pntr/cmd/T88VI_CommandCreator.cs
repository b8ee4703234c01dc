namespace jp.co.mivolix.upos.T88VI.pntr.cmd {
	using jp.co.mivolix.pos.comm;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.core;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using jp.co.mivolix.upos.core;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;


	// Summary:
	// This class creates a POS printer PrinterData data.
	public class T88VI_CommandCreator : UnicodeCommandCreator {
		#region Overrided
		// Summary:
		// Retrieve full-cut command or full-cut command with feeding.
		// Parameters:
		// iPercentage:
		// Amount to get the cutting of paper.
		//  Cut the whole = 100, partial cut = 0, partial cut(with feeding) = other than 0 and 100.
		// Return values:
        // If success, command.
		// If there is an error, a null
		// Implementation: 
		// It can be changed if there are parameter values possible in this method. 
		public override byte[] GetCommandCutter(int iPercentage) {
			
			// The base cut command is wrapped here rather than replaced, so any change to the base
			// output (including a null on error) carries through this method.
			ByteArray baCommand = new ByteArray(base.GetCommandCutter(iPercentage));
			// Three zero bytes go before the cut command and three after it. Each new byte array
			// starts all zero, so 3 + N + 3 bytes are returned for an N-byte base command.
			byte[] abyCmd = new byte[3];
			baCommand.Insert(0, abyCmd);
			abyCmd = new byte[3];
			baCommand.Append(abyCmd);
			 
			return baCommand.GetBytes();
		}
		#endregion
	}
}
