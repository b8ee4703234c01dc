// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/BaseAccessToServiceEJ.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    public interface BaseAccessToServiceEJ : BaseAccessToService
    {
        /// <summary>
        /// The overloaded form takes a command setter, so the creator can be built from changed
        /// command templates.
        /// </summary>
        jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStation, jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseCommandSetter commandSetter);
    }
}
