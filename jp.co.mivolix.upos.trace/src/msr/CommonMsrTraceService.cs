/*
 * Holds the state shared by every part of the MSR trace wrapper: the wrapped inner service, the
 * trace helper, the device category and name, and a process-wide call counter. GetCallIndex
 * returns 0 when the helper is not in trace mode; otherwise it increments the static counter under
 * a lock shared by all instances, so indexes are unique across every instance of this class.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.msr
{
    public abstract partial class CommonMsrTraceService : Msr
    {

        #region 固定変数
        /// <summary>
        /// インナーサービスオブジェクト。<BR></BR>
        /// </summary>
        protected Msr m_objInnerService = null;

        /// <summary>
        /// 共通ヘルパ。<BR></BR>
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper = null;
        #endregion

        #region 固定変数
        /// <summary>
        /// デバイスカテゴリ。<BR></BR>
        /// </summary>
        protected string m_strDeviceCategory;

        /// <summary>
        /// デバイス名。<BR></BR>
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// メソッドコールインデックス用のカウンタ。<BR></BR>
        /// </summary>
        protected static long g_lCallIndex = 0;

        /// <summary>
        /// コールインデックス用カウンタ値のために使用するロックオブジェクト。<BR></BR>
        /// </summary>
        protected static object g_objCountLock;
        #endregion

        /// <summary>
        ///スタティックコンストラクタです。<BR></BR>
        /// </summary>
        static CommonMsrTraceService()
        {
            // The lock object is created here so it exists before any instance can call
            // GetCallIndexCount.
            g_objCountLock = new object();
        }


        #region 共通処理部品
        /// <summary>
        /// メソッドコール用インデックス値を加算します。<BR></BR>
        /// 加算処理は排他制御されます。<BR></BR>
        /// </summary>
        /// <returns>加算後のカウンタ値。</returns>
        protected static long GetCallIndexCount()
        {
            lock(g_objCountLock)
            {
                // The increment sits inside the lock because ++ on a long is a separate read and
                // write that concurrent callers could interleave; the first traced call gets 1,
                // the next 2.
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }
        #endregion


        #region コンストラクタ／デストラクタ
        /// <summary>
        /// Msrクラスのコンストラクタです。<BR></BR>
        /// </summary>
        /// <remarks>トレースサービスオブジェクトのコンストラクタです。</remarks>
        public CommonMsrTraceService()
        {
            m_objHelper = new CommonTraceServiceHelper();
            // The category is the text of DeviceType.Msr and is passed to the helper when Open
            // runs.
            m_strDeviceCategory = DeviceType.Msr.ToString();
        }

        /// <summary>
        /// Msrクラスのデストラクタです。<BR></BR>
        /// </summary>
        /// <remarks>トレースサービスオブジェクトのデストラクタです。</remarks>
        ~CommonMsrTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }
        #endregion


        #region その他処理

        /// <summary>
        /// コールインデックスを設定して取得します。<BR></BR>
        /// </summary>
        /// <remarks>
        /// コールインデックスにはメソッド呼び出し用のカウンタ値を使用します。<BR></BR>
        /// カウンタ値の取得は排他制御されます。<BR></BR>
        /// </remarks>
        protected long GetCallIndex()
        {
            long lCallIndex = 0;
            // When tracing is off the shared counter is left untouched, so indexes run on from
            // where they stopped once tracing resumes.
            if (m_objHelper.IsTraceMode())
            {
                //コールインデックスをセットする。
                //各処理に入ってくるたびにメソッド呼び出し用のインデックスをインクリメントする。
                lCallIndex = GetCallIndexCount();
            }
            return lCallIndex;
        }
        #endregion
    }
}
