// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/PageModeImageStruct.cs).
namespace jp.co.mivolix.upos.pntr.image
{
    /// <summary>
    /// ±°ÌŞÓ°ÄŞ‚Ì¿İÌßà²½Ú°¼®İ‚ğ•R‚¯‚é‚½‚ß‚Ìë½Ä×¸À
    /// </summary>
    public class PageModeImageStruct :
        jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
    {

        /// <summary>
        /// °²ÌŞŠi”[—Ìˆæ
        /// </summary>
        private byte[] m_abyPrintingCommand;
        /// <summary>
        /// ½±°ÄŞÚİÀ²Ù
        /// </summary>
        private int m_iDotWidth;
        /// <summary>
        /// ×³İÀ²Ù¾Ù²Ä
        /// </summary>
        private int m_iDotHeight;
        /// <summary>
        /// °Ìß²ÊŞ
        /// </summary>
        private int m_iCommandType;
        /// <summary>
        /// İÎŞ¨¯¶°È‰‚Ì¿İÌßØ¯¼Ş
        /// </summary>
        private int m_iLineFeedDots = 8;


        /// <summary>
        /// °Ìß²ÊŞæ“¾
        ///   
        /// </summary>
        /// <returns></returns>
        public virtual int GetCommandType()
        {
            return (m_iCommandType);
        }

        /// <summary>
        /// °Ìß²ÊŞİ’è
        /// </summary>
        /// <param name="iCommandType"></param>
        public virtual void SetCommandType(int iCommandType)
        {
            m_iCommandType = iCommandType;
        }

        /// <summary>
        /// °²ÌŞæ“¾
        /// </summary>
        /// <returns></returns>
        public virtual byte[] GetPrintingCommand()
        {
            // A null buffer is replaced once by an empty array and stored, so callers never get
            // null. Later calls return that same instance.
            if (m_abyPrintingCommand == null)
            {
                m_abyPrintingCommand = new byte[0];
            }
            return (m_abyPrintingCommand);
        }

        /// <summary>
        /// °²ÌŞİ’è
        /// </summary>
        /// <param name="abyPrintingCommand"></param>
        public virtual void SetPrintingCommand(byte[] abyPrintingCommand)
        {
            // The array is kept as given, so later changes made by the caller show through here.
            // null is allowed and becomes empty on the next read.
            m_abyPrintingCommand = abyPrintingCommand;
        }

        /// <summary>
        /// ·Ş²Ê°½±°ÄŞÚİÀ²Ùæ“¾
        /// </summary>
        /// <returns></returns>
        public virtual int GetDotWidth()
        {
            return (m_iDotWidth);
        }

        /// <summary>
        /// ½±°ÄŞÚİÀ²ÙİŒİ’è
        /// </summary>
        /// <param name="iDotWidth"></param>
        public virtual void SetDotWidth(int iDotWidth)
        {
            m_iDotWidth = iDotWidth;
        }

        /// <summary>
        /// ·Ş²Ê°×³İÀ²Ùæ“¾
        /// </summary>
        /// <returns></returns>
        public virtual int GetDotHeight()
        {
            return (m_iDotHeight);
        }

        /// <summary>
        /// ·Ş²Ê°×³İÀ²ÙİÄŞìŞÙİŒİ’è
        /// </summary>
        /// <param name="iDotHeight"></param>
        public virtual void SetDotHeight(int iDotHeight)
        {
            m_iDotHeight = iDotHeight;
        }

        /// <summary>
        /// Defaults to 8 until it is set.
        /// </summary>
        public virtual int GetLineFeedDots()
        {
            return (m_iLineFeedDots);
        }

        public virtual void SetLineFeedDots(int iLineFeedDots)
        {
            m_iLineFeedDots = iLineFeedDots;
        }


    }
}
