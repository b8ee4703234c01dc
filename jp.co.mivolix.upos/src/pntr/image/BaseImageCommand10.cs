namespace jp.co.mivolix.upos.pntr.image
{
    /// <summary>
    /// Interface for Image Command Creation (RT)
    /// Implemented by the class for generating the command that output to the 
    /// printer image files with the forms of monochrome or full-color.
    /// </summary>
    public interface BaseImageCommand10
    {
        /// <summary>
        /// Builds the print command from primary and custom colour dot rows. The sideways structure
        /// covers rotated output.
        /// </summary>
        byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct);

        /// <summary>
        /// Specify horizontal address of image print position.
        /// </summary>
        /// <param name="iPosition">horizontal address of image print position.</param>
        void SetHorizontalPosition(int iPosition);

        /// <summary>
        /// When false, the image alignment setting is not put in the command.
        /// </summary>
        void SetAlignmentEnable(bool bEnable);
    }
}
