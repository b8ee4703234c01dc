namespace jp.co.mivolix.upos.L90LinerFree
{
    #region 型

    /// <summary>
    /// 複数プロダクト制御固有設定
    /// </summary>
    public class L90LinerFree_MivolixUPOSEntryKeyConst
    {
        /// <summary>
        /// 自動スケーリング設定
        /// </summary>
        /// <remarks>各プロダクトに制御固有設定項目に追加して下さい。</remarks>
        public const string MIVOLIX_UPOS_PRN_AUTO_SCALING = "AutoScaling";

        /// <summary>
        /// T88Tモード設定
        /// </summary>
        /// <remarks>各プロダクトに制御固有設定項目に追加して下さい。</remarks>
        public const string MIVOLIX_UPOS_PRN_T88_COMPATIBLE = "T88Compatible";
    }

    #endregion
}
