using Microsoft.PointOfService;

using jp.co.mivolix.upos.msr.decode;

namespace jp.co.mivolix.upos.msr
{
	/// <summary>
	/// This is a DataEventArgs class. 
	/// </summary>
	/// <remarks>
	/// 
	/// </remarks>
	public class MSRDataEventArgs : DataEventArgs
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status">A data event parameter</param>
        /// <remarks>
		/// 
		/// </remarks>
        public MSRDataEventArgs(int status)
            : base(status)
		{
		}

		/// <summary>
		/// Method MSRDataEventArgs.
		/// </summary>
        /// <param name="iStatus">A data event parameter</param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetMSRDataEventStatus(int iStatus)
		{
            // This lets the status be changed after construction, so one instance can be reused.
            SetStatus(iStatus);
		}
	}
}
