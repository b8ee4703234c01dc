/*
 * Declares a command-creator contract that extends the core base creator with setup from a
 * UPOSEntry.
 */
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.generic.pntr.cmd
{
    public interface Base_genericCommandCreator : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandCreator
    {

        void SetCommandCreatorObjectByUposEntry(UPOSEntry objEntry);

    }
}
