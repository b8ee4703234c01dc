/*
 * Answers device setting ID 14 during pre-initialization from a configuration property and passes
 * every other ID to PrinterPreInitialization.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.preInit;
using jp.co.mivolix.upos.L90LinerFree.pntr.init;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.L90LinerFree.pntr.init.preInit
{
    /// <summary>
    /// プリンタークラス用プリイニシャルクラスです。
    /// </summary>
    public class L90LinerFree_PrinterPreInitialization : PrinterPreInitialization
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public L90LinerFree_PrinterPreInitialization(BaseConfigProperties service)
            : base(service)
        {
        }

        #endregion

        #region コントロールメソッド

        /// <summary>
        /// デバイスコンテキスト情報を取得します。
        /// </summary>
        /// <param name="iID">プロパティを設定する Service Object のデバイスコンテキストに対する定数です。</param>
        /// <returns>プロパティを取得する Service Object のデバイスコンテキストの値です。</returns>
        public override Object GetDeviceSetting(int iID)
        {
            Object objSetting = null;
            if (iID == L90LinerFreeInitializeConst.PTR_SET_ID_COLUMUNMODE)
            {
                try
                {
                    // int.Parse throws on a null or non-numeric value, and any exception becomes
                    // 0: a property of "6" returns 6, while "abc" returns 0. The parsed number is
                    // returned as is, with no check against the column mode constants.
                    objSetting = int.Parse(m_objService.GetPropertyValue("T88Compatible"));
                }
                catch (Exception)
                {
                    objSetting = 0;
                }
            }
            else
            {
                objSetting = base.GetDeviceSetting(iID);
            }
            return objSetting;
        }
        #endregion
    }
}
