/*
 * Holds one card read's track strings, per-track status values and a device status, all given at
 * construction. The getters return the stored arrays themselves, so changes a caller makes are
 * seen by every holder.
 */
namespace jp.co.mivolix.upos.msr
{
	/// <summary>
	/// クラス説明
	/// CardData Class for upown.msr.cardDataListener.cardDataEvent.
	/// カートデータクラス
	/// カートデータリスナのカートデータイベントに使われる
	/// </summary>
	public class CardData
	{
		public virtual string[] GetData()
		{
			return m_astrTrackData;
		}

		public virtual int[] GetTrackStatus()
		{
			return m_aiTrackStatus;
		}

		public virtual int GetDeviceStatus()
		{
			return m_iDeviceStatus;
		}

		public CardData(string[] astrDataArray, int[] aiStatArray, int iDeviceStatus)
		{
			m_astrTrackData = astrDataArray;
			m_aiTrackStatus = aiStatArray;
			m_iDeviceStatus = iDeviceStatus;
		}

		private string[] m_astrTrackData;
		private int[] m_aiTrackStatus;
		private int m_iDeviceStatus;
	}

}
