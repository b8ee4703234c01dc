// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/firm/FirmProgressEvent.cs).
using System;

namespace jp.co.mivolix.upos.firm
{
	/// <summary>@~English
	/// Defines a event that surrenders an information of progress during Firmware updating.
	/// </summary>
	[Serializable]
	public class FirmProgressEvent:System.EventArgs
	{
		protected internal int m_iProgress;

		/// <summary>
		/// objSource is accepted but not stored, so handlers cannot read the sender from this
		/// object.
		/// </summary>
		public FirmProgressEvent(int iProgress, System.Object objSource)
		{
			m_iProgress = iProgress;
		}

		/// <summary>
		/// The value is returned unchanged; the class sets no range or unit for it.
		/// </summary>
		public virtual int GetProgress()
		{
			return m_iProgress;
		}
	}
}
