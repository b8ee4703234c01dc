using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;

namespace jp.co.mivolix.upos.T81II.pntr.cmd
{
/// <summary>
/// This class is a class for command generaion.
/// Subordinate class of CommandCreator. This is specialized for command generation of T88IV printer.
/// </summary>
public class T88IV_CommandCreator : CommonCommandCreator
{

	/// <summary>
	/// This method generates paper cut command.
	/// </summary>
	/// <param name="iPercentage"> cut paper ratio </param>
	/// <returns> cut command</returns>
	public override byte[] GetCommandCutter(int iPercentage)
	{
        // Three zero bytes are added on each side of the base cut command, so the result is 6
        // bytes longer than the base command.
        ByteArray rgb = new ByteArray(base.GetCommandCutter(iPercentage));
        rgb.Insert(0, new byte[3]);
        rgb.Append(new byte[3]);

        return rgb.GetBytes();
	}
}
}
