namespace jp.co.mivolix.uposcommon.arabic
{
    /// <summary>
    /// The interface for processing native Arabic data. 
    /// The interface is implemented per hardware device, and used by hardware device.
    /// </summary>
    public interface BaseArabicSorter
    {
        /// <summary>
        /// Process character string
        /// </summary>
        /// <param name="strOrgData">The character string before the processing</param>
		/// <returns>The processed character string if it succeeds. 
        /// If it fails, return the character string that is the same as the input value</returns>
		string ProcessChars(string strOrgData);

        /// <summary>
		/// Initialize
        /// </summary>
		void Initialize();
    }
}
