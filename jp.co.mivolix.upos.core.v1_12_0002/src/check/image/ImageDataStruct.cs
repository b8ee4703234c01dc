// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/ImageDataStruct.cs).
using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
    /// <summary>
    /// Plain holder for one scanned image and its attributes; setters store values as given and
    /// check nothing.
    /// </summary>
    public class ImageDataStruct : CommonStruct
    {
        public ImageDataStruct()
        {
            // Defaults are format 0 and colour 1 until the caller sets them; their meaning is
            // defined by the code that reads them.
            m_iFormat = 0;
            m_iColor = 1;
        }

        public virtual byte[] GetData()
        {
            // Returns the stored array itself, so changes by the caller show in this object.
            return m_abyData;
        }

        public virtual void SetData(byte[] abyData)
        {
            // Keeps the caller's array reference rather than a copy; null is accepted.
            m_abyData = abyData;
        }

        public virtual int GetHeight()
        {
            return m_iHeight;
        }

        public virtual void SetHeight(int iHeight)
        {
            m_iHeight = iHeight;
        }

        public virtual int GetWidth()
        {
            return m_iWidth;
        }

        public virtual void SetWidth(int iWidth)
        {
            m_iWidth = iWidth;
        }

        public virtual int GetFormat()
        {
            return m_iFormat;
        }

        public virtual void SetFormat(int iFormat)
        {
            m_iFormat = iFormat;
        }

        public virtual int GetColor()
        {
            return m_iColor;
        }

        public virtual void SetColor(int iColor)
        {
            m_iColor = iColor;
        }

        public virtual int GetXResolution()
        {
            return m_iXResolution;
        }

        public virtual void SetXResolution(int iXResolution)
        {
            m_iXResolution = iXResolution;
        }

        public virtual int GetYResolution()
        {
            return m_iYResolution;
        }

        public virtual void SetYResolution(int iYResolution)
        {
            m_iYResolution = iYResolution;
        }

        private byte[] m_abyData;
        private int m_iHeight;
        private int m_iWidth;
        private int m_iFormat;
        private int m_iColor;
        private int m_iXResolution;
        private int m_iYResolution;
    }
}
