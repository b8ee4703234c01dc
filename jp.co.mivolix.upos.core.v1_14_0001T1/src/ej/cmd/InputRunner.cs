

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Abstract class for a runner for an input job.
    /// </summary>
    public abstract class InputRunner : CommonRunner
    {
        /// <summary>
        /// Used to roll back input jobs if need be.
        /// </summary>
        public abstract void Undo();
    }
}
