/*
 * Adds USB pipe settings and a port-name type to the generic port settings, with plain getters and
 * setters. Equality covers all three added fields plus the base fields. The defaults are the bulk
 * out pipe, the bulk in pipe and device-name port naming.
 */
namespace jp.co.mivolix.pos.comm
{
    public class UsbInitStruct:PortInitStruct
    {
        /// <summary>
        /// The fields are protected internal, so code in the same assembly can read or set them
        /// without going through the accessors.
        /// </summary>
        protected internal int m_iOutPipe = PortControlConst.CTL_UB_OUT_BULK;
        protected internal int m_iInPipe = PortControlConst.CTL_UB_IN_BULK;
        protected internal int m_iPortNameType = PortControlConst.CTL_UB_DEVICE_NAME;

        public UsbInitStruct()
        {
        }

        /// <summary>
        /// USB ODパイプ数を取得する
        /// </summary>
        /// <returns>USB ODパイプ数</returns>
        public virtual int GetOutPipe()
        {
            return m_iOutPipe;
        }

        /// <summary>
        /// USB ODパイプ数をセットする
        /// </summary>
        /// <param name="iOutPipe">USB ODパイプ数</param>
        public virtual void SetOutPipe(int iOutPipe)
        {
            m_iOutPipe = iOutPipe;
        }

        /// <summary>
        /// USBID。Inパイプ数を取得する
        /// </summary>
        /// <returns>USBID。Inパイプ数</returns>
        public virtual int GetInPipe()
        {
            return m_iInPipe;
        }

        /// <summary>
        /// USBID。Inパイプ数を設定する
        /// </summary>
        /// <param name="iInPipe">USBID。Inパイプ数</param> 
        public virtual void SetInPipe(int iInPipe)
        {
            m_iInPipe = iInPipe;
        }

        /// <summary>
        /// ポート名タイプを取得する
        /// </summary>
        /// <returns>ポート名タイプ</returns>
        public virtual int GetPortNameType()
        {
            return m_iPortNameType;
        }

        /// <summary>
        /// ポート名タイプを設定する
        /// </summary>
        /// <param name="iPortNameType">ポート名タイプ</param>
        public virtual void SetPortNameType(int iPortNameType)
        {
            m_iPortNameType = iPortNameType;
        }

        ////***************************************************************************
        ////    METHOD : Equals
        ////***************************************************************************
        /// <summary>
        /// 比較処理
        /// </summary>
        /// <param name="objEquals">比較対象文</param>
        /// <returns>true:等しい、false:等しくない</returns>
        public override bool Equals(object objEquals)
        {
            // Any object that is not a UsbInitStruct, including null, is unequal. An instance of a
            // subclass passes this test.
            if (!(objEquals is UsbInitStruct))
            {
                return false;
            }
            UsbInitStruct objInit = (UsbInitStruct) objEquals;
            if (m_iOutPipe != objInit.m_iOutPipe ||
                m_iInPipe != objInit.m_iInPipe)
            {
                return false;
            }
            if (m_iPortNameType != objInit.m_iPortNameType)
            {
                return false;
            }
            // The base comparison decides only after all three USB fields match, and it receives
            // the same object.
            return (base.Equals(objEquals));
        }
    }
}
