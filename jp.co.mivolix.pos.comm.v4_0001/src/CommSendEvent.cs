using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// データ送信完了通知インタフェース用引数クラス
	/// </summary>
	public class CommSendEvent : System.EventArgs
	{
		/// <summary>
		/// Type
		/// </summary>
		private int m_iType = 0;

		/// <summary>
		/// Flow
		/// </summary>
		private int m_iFlow = 0;

		/// <summary>
		/// ID
		/// </summary>
		private int m_iID = 0;

		/// <summary>
		/// Size
		/// </summary>
		private int m_iSize = 0;

		/// <summary>
		/// Sender
		/// </summary>
		private object m_objSender = null;

		/// <summary>
		/// CommSendEvent生成メソッド。
		/// </summary>
		/// <param name="iType">データ送出完了イベント種別</param>
		/// <param name="iFlow">フロー指定</param>
		/// <param name="iID">送出データのID</param>
		/// <param name="iSize">送出データバイト数</param>
		/// <param name="objSender">送信オブジェクト</param>
		/// <param name="objSource">イベントを発したオブジェクト</param>
		public CommSendEvent(
			int iType,
			int iFlow,
			int iID,
			int iSize,
			object objSender,
			object objSource)
		{
			// objSource is not stored. Size is a byte count and ID identifies which queued write
			// finished.
			m_iType = iType;
			m_iFlow = iFlow;
			m_iID = iID;
			m_iSize = iSize;
			m_objSender = objSender;
		}

		/// <summary>
		/// データ送出完了イベント種別を取得する。
		/// </summary>
		/// <returns>データ送出完了イベント種別</returns>
		public virtual int GetType()
		{
			// This hides object.GetType(); a call through an object reference returns the runtime
			// Type, not the event type.
			return m_iType;
		}

		/// <summary>
		/// フロー指定を取得する。
		/// </summary>
		/// <returns>フロー指定</returns>
		public virtual int GetFlow()
		{
			return m_iFlow;
		}

		/// <summary>
		/// 送出データのIDを取得する。
		/// </summary>
		/// <returns>送出データのID</returns>
		public virtual int GetID()
		{
			return m_iID;
		}

		/// <summary>
		/// 送出データバイト数を取得する。
		/// </summary>
		/// <returns>送出データバイト数</returns>
		public virtual int GetSize()
		{
			return m_iSize;
		}

		/// <summary>
		/// 送信オブジェクトを取得する。
		/// </summary>
		/// <returns>送信オブジェクト</returns>
		public virtual object GetSender()
		{
			return m_objSender;
		}
	}
}
