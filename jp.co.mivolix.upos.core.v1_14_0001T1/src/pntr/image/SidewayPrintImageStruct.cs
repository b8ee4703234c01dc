/*
 * Holds the settings for one sideway image print: the command type, the printing command bytes,
 * the dot width and height, and the number of line-feed dots. Its members are plain get/set pairs
 * filled by the image command builders.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	
	public class SidewayPrintImageStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
    private byte[] m_abyPrintingCommand;
    public virtual int GetCommandType()
    {
        return this.m_iCommandType;
    }
    public virtual void SetCommandType(int iCommandType)
    {
        this.m_iCommandType = iCommandType;
    }
    public virtual byte[] GetPrintingCommand()
    {
        // A null command is replaced by an empty array on first read, so callers never receive
        // null.
        if (this.m_abyPrintingCommand == null)
        {
            this.m_abyPrintingCommand = new byte[0];
        }
        return this.m_abyPrintingCommand;
    }
    public virtual void SetPrintingCommand(byte[] abyPrintingCommand)
    {
        this.m_abyPrintingCommand = abyPrintingCommand;
    }
    private int m_iDotWidth;
    public virtual int GetDotWidth()
    {
        return this.m_iDotWidth;
    }
    public virtual void SetDotWidth(int iDotWidth)
    {
        this.m_iDotWidth = iDotWidth;
    }
    private int m_iDotHeight;
    public virtual int GetDotHeight()
    {
        return this.m_iDotHeight;
    }
    public virtual void SetDotHeight(int iDotHeight)
    {
        this.m_iDotHeight = iDotHeight;
    }
    /// <summary>
    /// The line feed is 8 dots until a builder sets it.
    /// </summary>
    private int m_iLineFeedDots = 4 * 2;
    public virtual int GetLineFeedDots()
    {
        return this.m_iLineFeedDots;
    }
    public virtual void SetLineFeedDots(int iLineFeedDots)
    {
        this.m_iLineFeedDots = iLineFeedDots;
    }
    private int m_iCommandType;
}
}
