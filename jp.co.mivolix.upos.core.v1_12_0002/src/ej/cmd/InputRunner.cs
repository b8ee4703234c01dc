// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/cmd/InputRunner.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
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
