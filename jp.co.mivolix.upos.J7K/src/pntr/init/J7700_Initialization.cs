/*
 * Declares this model's initialization class, which adds nothing to J7200_Initialization, and
 * setting IDs 16 and 17 for receipt and slip column mode.
 */
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;

namespace jp.co.mivolix.upos.J7K.pntr.init
{
	/// <summary>
	/// TM-J7700の初期化処理
	/// </summary>
    public class J7700_Initialization : J7200_Initialization
    {
    }

    public class J7KInitializeConst
    {
        public const int PTR_SET_ID_RECEIPT_COLUMUNMODE = 16;
        public const int PTR_SET_ID_SLIP_COLUMUNMODE = 17;
    }
}
