namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{

    /// <summary>
    /// The class which contains the marker information </summary>
	public class MarkerContentStruct
	{

        /// <summary>
        /// The string of marker</summary>
		protected string m_MarkerName = "";
		
		/// <summary>
        /// The log number of transaction that including marker string</summary>
		protected int m_LogNumber;
		
		/// <summary>
        /// The start position of marker string</summary>
		protected long m_MarkerPosition;

		/// <summary>
		/// Sets the marker text.
		/// </summary>
		/// <param name="markerName">Marker text</param>
		public virtual void SetMarkerName(string markerName)
		{
			m_MarkerName = markerName;
		}
		
		/// <summary>
		/// Gets the marker text.
		/// </summary>
		/// <returns>Marker text</returns>
		public virtual string GetMarkerName()
		{
			return m_MarkerName;
		}
		
		/// <summary>
		/// Sets the log number.
		/// </summary>
		/// <param name="logNumber"> The log number.</param>
		public virtual void SetLogNumber(int logNumber)
		{
			m_LogNumber = logNumber;
		}
		
		/// <summary>
		/// Gets the log number.
		/// </summary>
		/// <returns> The log number</returns>
		public virtual int GetLogNumber()
		{
			return m_LogNumber;
		}
		
		/// <summary>
		/// Sets the marker position.
		/// </summary>
		/// <param name="markerPosition">The start position of marker string.</param>
		public virtual void SetMarkerPosition(long markerPosition)
		{
			m_MarkerPosition = markerPosition;
		}
		
		/// <summary>
		/// Gets the marker position.
		/// </summary>
		/// <returns>The start position of marker string.</returns>
		public virtual long GetMarkerPosition()
		{
			return m_MarkerPosition;
		}
	}
}
