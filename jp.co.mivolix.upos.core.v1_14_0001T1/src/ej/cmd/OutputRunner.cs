

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Abstract class for a runner for an output job.
    /// </summary>
    public abstract class OutputRunner : CommonRunner
    {
    }
}
