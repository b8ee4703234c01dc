using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.H6000VI.pntr.cmd
{
    /// <summary>
    /// MIVOLIX command create library for printer device
    /// </summary>
    public class H6000VI_CommandCreator : UnicodeCommandCreator
    {
		/// <summary>
		/// A command is generated for Cut.
		/// </summary>
		///
		/// <param name="iPercentage">
		/// Percentage of feed (0-100)</param>
		///
		/// <returns>
		/// Cut command</returns>
		///
		public override byte[] GetCommandCutter(int iPercentage)
		{
			ByteArray oByteArray = new ByteArray(base.GetCommandCutter(iPercentage));

			// Three zero bytes are added before and after the cut command, so it grows by 6 bytes.
			oByteArray.Insert(0, new byte[3]);
			oByteArray.Append(new byte[3]);

			return oByteArray.GetBytes();
		}
    }


}
