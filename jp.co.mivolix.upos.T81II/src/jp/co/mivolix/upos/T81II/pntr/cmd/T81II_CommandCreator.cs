using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;

namespace jp.co.mivolix.upos.T81II.pntr.cmd
{
	///
	/// <summary>
	/// This class is a class for command generaion.
	/// Sub class of commad translator. This is specialized for command generation of T81II printer.
	/// </summary>
	///
	public class T81II_CommandCreator : UnicodeCommandCreator
	{
		///
		/// <summary>
		/// This method generates paper cut command.
		/// </summary>
		/// <param name="iPercentage"> cut paper ratio </param>
		/// <returns> cut command</returns>
		///
		public override byte[] GetCommandCutter(int iPercentage)
		{
            // The base cut command is padded with 3 zero bytes before and after it.
            ByteArray rgb = new ByteArray(base.GetCommandCutter(iPercentage));
            rgb.Insert(0, new byte[3]);
            rgb.Append(new byte[3]);

            return rgb.GetBytes();
		}
	}
}
