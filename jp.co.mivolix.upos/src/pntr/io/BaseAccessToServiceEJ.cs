/*
 * Adds to service access a way to get a command creator for a given station.
 */
namespace jp.co.mivolix.upos.pntr.io
{
    using jp.co.mivolix.upos.pntr.cmd;

    public interface BaseAccessToServiceEJ : BaseAccessToService
    {
        BaseCommandCreator GetCommandCreator(int iStation, BaseCommandSetter commandSetter);
    }
}
