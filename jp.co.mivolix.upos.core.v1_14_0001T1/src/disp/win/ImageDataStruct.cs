/*
 * Holds one image placed in a graphic window's display data: its image number and the row and
 * column where it sits. GraphicWindow looks the number up in a registry to get the image size, and
 * it rewrites the position, or removes the entry, when window contents scroll.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
    public class ImageDataStruct : DisplayDataStruct
    {
        private int m_iColumnPosition;
        private int m_iImageNumber;
        private int m_iRowPosition;

        public ImageDataStruct()
        {
        }

        public virtual int GetColumnPosition()
        {
            return this.m_iColumnPosition;
        }

        public virtual int GetImageNumber()
        {
            return this.m_iImageNumber;
        }

        public virtual int GetRowPosition()
        {
            return this.m_iRowPosition;
        }

        public virtual void SetColumnPosition(int iColumnPosition)
        {
            this.m_iColumnPosition = iColumnPosition;
        }

        public virtual void SetImageNumber(int iImageNumber)
        {
            this.m_iImageNumber = iImageNumber;
        }

        public virtual void SetRowPosition(int iRowPosition)
        {
            this.m_iRowPosition = iRowPosition;
        }
    }
}
