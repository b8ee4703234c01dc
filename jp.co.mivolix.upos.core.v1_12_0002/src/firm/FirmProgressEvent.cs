using System;
using EventArgs = System.EventArgs;
namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	
	/// <summary> When the FirmwareUpdate directive is executed, it occurs at an appropriate timing depending on the device.</summary>
	[Serializable]
	public class FirmProgressEvent:System.EventArgs
	{
		/// <summary>Progress rate (currently fixed at `1000`)  </summary>
		protected internal int m_iProgress;
		
		/// <summary> An instance is generated.</summary>
		/// <summary> [Argument(s)]</summary>
		/// <summary> iProgress FirmProgress event progress rate</summary>
		/// <summary> objSource Event generation object</summary>
		public FirmProgressEvent(int iProgress, System.Object objSource)
		{
			// The source object is accepted but not stored.
			m_iProgress = iProgress;
		}
		
		/// <summary> Returns progress rate.</summary>
		public virtual int GetProgress()
		{
			return m_iProgress;
		}
	}
}
