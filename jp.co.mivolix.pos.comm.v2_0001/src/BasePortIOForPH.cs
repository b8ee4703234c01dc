namespace jp.co.mivolix.pos.comm.v2_0001
{
    /// <summary>
    /// 初期化後にドライバから特別に送られてくる値を受信する。
    /// 初期化時に特殊な値を受信したい場合は、このインターフェースを継承すること。
    /// </summary>
    interface BasePortIOForPH
    {
        /// <summary>
        /// Tells whether the special value that the driver sends after initialisation has finished
        /// arriving. IsPHInitialized separately reports whether that data was received at all.
        /// </summary>
        bool IsPHInitializeFinished();

        /// <summary>
        /// データを受信したかどうか
        /// </summary>
        bool IsPHInitialized();
    }
}
