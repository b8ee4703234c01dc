using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd
{
	/// <summary>
	/// Contains the functions for the commands of H6000III.
	/// </summary>
	public class H6000III_CommandCreator : CommonCommandCreator
	{
		/// <summary>	
		/// Generates the data string of cut.
		/// </summary>
		/// <param name="iPercentage">Cut percentage</param>
		/// <returns>Data string of cut.</returns>
		public override byte[] GetCommandCutter(int iPercentage)
		{
			// The base cut command is wrapped, not replaced, so the percentage handling stays in
			// the common creator.
			ByteArray baBuf = new ByteArray(base.GetCommandCutter(iPercentage));

			byte[] baPreData = new byte[3];
			// Three zero bytes go before the command; a 4-byte base command becomes 10 bytes in
			// total.
			baBuf.Insert(0, baPreData);

			byte[] baPostData = new byte[3];
			// Three more zero bytes follow it, so the padding is always six bytes.
			baBuf.Append(baPostData);

			return baBuf.GetBytes();
		}
	}
}
