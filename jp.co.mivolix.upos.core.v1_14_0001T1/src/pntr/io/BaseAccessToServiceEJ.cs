// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/IOInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
    public interface BaseAccessToServiceEJ : BaseAccessToService
    {
        /// <summary>
        /// The overloaded form takes a command setter, so the creator can be built from changed
        /// command templates.
        /// </summary>
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStation, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandSetter commandSetter);
    }
}
