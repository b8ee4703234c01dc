/*
 * Carries the details of a finished send to event handlers: the type, flow, ID, size and sender
 * are fixed in the constructor and are only read back afterwards through the virtual getters.
 */
using System;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>送信完了時のイベント発生時の情報</summary>
	public class CommSendEvent : EventArgs
	{
		/// <summary>送信タイプ</summary>
		private int m_iType = 0;
		/// <summary>使用したフロータイプ</summary>
		private int m_iFlow = 0;
		/// <summary>送信ID値</summary>
		private int m_iID = 0;
		/// <summary>送信サイズ</summary>
		private int m_iSize = 0;
		/// <summary>送信者情報</summary>
		private System.Object m_objSender = null;

		/// <summary>コンストラクタ</summary>
		public CommSendEvent(int iType,int iFlow,int iID,int iSize,System.Object objSender,System.Object objSource)
		{
			// Values are stored as given, with no checks, so a null sender comes back as null from
			// GetSender.
			m_iType = iType;
			m_iFlow = iFlow;
			m_iID = iID;
			m_iSize = iSize;
			m_objSender = objSender;
		}

		/// <summary>送信タイプ取得メソッド</summary>
		/// <returns>送信タイプ</returns>
		public virtual int GetType()
		{
			// This method hides Object.GetType. A call made through an object or EventArgs
			// reference returns the runtime Type instead of this send type.
			return m_iType;
		}

		/// <summary>フロータイプ取得メソッド</summary>
		/// <returns>フロータイプ</returns>
		public virtual int GetFlow()
		{
			return m_iFlow;
		}

		/// <summary>ID値取得メソッド</summary>
		/// <returns>ID値</returns>
		public virtual int GetID()
		{
			return m_iID;
		}

		/// <summary>送信サイズ取得メソッド</summary>
		/// <returns>送信サイズ</returns>
		public virtual int GetSize()
		{
			return m_iSize;
		}

		/// <summary>送信者オブジェクト取得メソッド</summary>
		/// <returns>送信者オブジェクト</returns>
		public virtual Object GetSender()
		{
			return m_objSender;
		}
	}
}
