using CallerReport=Mivolix.opos.tm.common.v1_14_0001.Report;
using Reporter=Mivolix.opos.tm.comm.v4_0001.Report;
using IFileInfo = jp.co.mivolix.upos.core.v1_14_0001.IFileInfo;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Abstract class for a runner for an output job.
    /// </summary>
    public abstract class OutputRunner : CommonRunner
    {
    }
}
