/*
 * Specializes the cutter command by padding the base result with three zero bytes before and after
 * it; every other command is inherited unchanged from the base creator.
 */
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class T88IV_CommandCreator : CommonCommandCreator
	{
		public override byte[] GetCommandCutter(int iPercentage)
		{
		    byte[] saCommad = base.GetCommandCutter(iPercentage);

			ByteArray baCommand = new ByteArray(saCommad);

			baCommand.Insert(0, new byte[3]);
			baCommand.Append(new byte[3]);
			saCommad = baCommand.GetBytes();

			return (saCommad);
		}	// GetCommandCutter
	}	// T88IV_CommandCreator
}	// namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
