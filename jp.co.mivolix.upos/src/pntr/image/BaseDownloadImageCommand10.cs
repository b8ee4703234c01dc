/*
 * Extends the image command contract with printing and free-size check commands.
 */
namespace jp.co.mivolix.upos.pntr.image
{
    /// <summary>
    /// Print command interface.
    /// </summary>
    public interface BaseDownloadImageCommand10 : BaseImageCommand10
    {
        byte[] GetPrintingCommand();

        byte[] GetCheckFreeSizeCommand(int iCommandType);
    }
}
