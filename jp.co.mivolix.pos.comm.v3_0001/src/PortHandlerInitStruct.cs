/*
 * Adds a logical port name, a remote service URL string and a device type number to the base port
 * init settings, defaulting to empty strings and 0. Equals is true only for another
 * PortHandlerInitStruct whose three added fields match and whose base comparison also passes.
 */
namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>通信ポートハンドラーのインスタンスを生成するための初期化情報を保持するクラスです。</summary>
    public class PortHandlerInitStruct : PortInitStruct
    {
        /// <summary>論理ポート名を保管する変数です。</summary>
        protected internal string m_strLogicalPortName = "";
        protected string m_strRemoteServiceURL = "";
        protected int m_nDeviceType = 0;

        /// <summary>共通通信IO初期化クラスのコンストラクタです。</summary>
        public PortHandlerInitStruct()
            : base()
        {
        }

        /// <summary>論理ポート名を取得します。</summary>
        /// <returns>論理ポート名を返します。</returns>
        public string GetLogicalPortName()
        {
            return m_strLogicalPortName;
        }

        /// <summary>論理ポート名を設定します。</summary>
        /// <param name="strLogicalPortName">論理ポート名を指定します。</param>
        public void SetLogicalPortName(string strLogicalPortName)
        {
            // ToString on a string returns the same string, and a null argument throws
            // NullReferenceException, so these setters never store null.
            m_strLogicalPortName = strLogicalPortName.ToString();
        }

        public string GetRemoteServiceURL()
        {
            return m_strRemoteServiceURL;
        }

        public void SetRemoteServiceURL(string strRemoteServiceURL)
        {
            m_strRemoteServiceURL = strRemoteServiceURL.ToString();
        }

        public int GetDeviceType()
        {
            return this.m_nDeviceType;
        }

        public void SetDeviceType(int nDeviceType)
        {
            this.m_nDeviceType = nDeviceType;
        }

        /// <summary>指定されたオブジェクトと、この PortHandlerInitStruct object が等しいかどうかを判断します。</summary>
        /// <param name="objEquals">現在のオブジェクトと比較する<c>object</c>を指定します。</param>
        /// <returns>指定されたオブジェクトが現在のオブジェクトと等しい場合は <c>true</c> を返します。
        /// それ以外の場合は <c>false</c> を返します。</returns>
        public override bool Equals(System.Object objEquals)
        {
            if (!(objEquals is PortHandlerInitStruct))
            {
                return false;
            }

            PortHandlerInitStruct phis = (PortHandlerInitStruct)objEquals;

            // string.Equals is ordinal and case-sensitive, so two names that differ only in case
            // count as different settings.
            if (!this.m_strLogicalPortName.Equals(phis.m_strLogicalPortName)
                || !this.m_strRemoteServiceURL.Equals(phis.m_strRemoteServiceURL)
                || this.m_nDeviceType != phis.m_nDeviceType)
            {
                return false;
            }

            return base.Equals(objEquals);
        }
    }
}
