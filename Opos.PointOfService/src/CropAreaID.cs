namespace Opos.PointOfService
{
    /// <summary>
    /// The CropID can be a specific ID or a general ID as follows.
    /// </summary>
	public enum CropAreaID
    {
        /// <summary>
        /// In this case, the whole image should be cropped.
        /// </summary>
        EntireImage = -1,
        /// <summary>
        /// In this case, all crop settings should be reseted.
        /// </summary>
        ResetAll = -2
    }
}
