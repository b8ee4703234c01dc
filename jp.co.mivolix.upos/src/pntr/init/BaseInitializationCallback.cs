namespace jp.co.mivolix.upos.pntr.init
{
    /// <summary>
    /// Initialization Process Callback
    /// </summary>
    public interface BaseInitializationCallback
    {
        /// <summary>
        /// Initialization method used in this thread.
        /// </summary>
        /// <param name="iResetCounter">Device Reset Counter</param>
        void Initialize(int iResetCounter);
    }
}
