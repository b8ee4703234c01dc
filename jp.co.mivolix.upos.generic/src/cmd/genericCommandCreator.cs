using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.generic.pntr.cmd
{
    /// <summary>
    /// コマンド生成クラス(generic用)<br/>
    /// The receipt command setter the device XML names for a generic model: the core's Unicode command creator, whose
    /// commands genericService sets, taking the model's entry as genericService.CreateCommandInstance hands it over.
    /// </summary>
    public class genericCommandCreator : UnicodeCommandCreator, Base_genericCommandCreator
    {
        /// <summary>
        /// UPOSEntry
        /// </summary>
        protected UPOSEntry m_objEntry;

        /// <summary>
        /// UPOSEntryを受け取り保存する。
        /// </summary>
        /// <param name="objEntry">UPOSエントリー</param>
        public virtual void SetCommandCreatorObjectByUposEntry(UPOSEntry objEntry)
        {
            m_objEntry = objEntry;
        }
    }
}
