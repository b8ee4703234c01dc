/*
 * Holds serial line settings (baud rate, bit length, parity, stop bits and flow type) on top of
 * the common port settings from PortInitStruct. Public constants repeat values from
 * CommControlConst and PortControl so callers can reach them through this type. The setters store
 * values unchecked. Equals decides whether two objects describe the same configuration by
 * comparing these fields and the inherited ones.
 */
using System;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>シリアルインターフェース用クラス</summary>
	public class SerialInitStruct : PortInitStruct
	{
		public const int BITLENGTH_7 = CommControlConst.SERIAL_BL_7BITS;
		public const int BITLENGTH_8 = CommControlConst.SERIAL_BL_8BITS;
		public const int STOPBITS_1 = CommControlConst.SERIAL_STOP_1BIT;
		public const int STOPBITS_NONE = CommControlConst.SERIAL_STOP_1_5BITS;
		public const int STOPBITS_2 = CommControlConst.SERIAL_STOP_2BITS;
		public const int PARITY_NONE = CommControlConst.SERIAL_PARITY_NONE;
		public const int PARITY_ODD = CommControlConst.SERIAL_PARITY_ODD;
		public const int PARITY_EVEN = CommControlConst.SERIAL_PARITY_EVEN;
		public const int PARITY_MARK = CommControlConst.SERIAL_PARITY_MARK;
		public const int PARITY_SPACE = CommControlConst.SERIAL_PARITY_SPACE;
		public const int FLOW_TYPE_NONE = PortControl.FLOW_TYPE_NONE;
		public const int FLOW_TYPE_XONOFF = PortControl.FLOW_TYPE_XONOFF;
		public const int FLOW_TYPE_RTSCTS = PortControl.FLOW_TYPE_RTSCTS;
		/// <summary>ボーレート</summary>
		protected internal int m_iBaudRate = 9600;
		/// <summary>ビット長</summary>
		protected internal int m_iBitLength = 8;
		/// <summary>パリティ</summary>
		protected internal int m_iParity = 0;
		/// <summary>ストップビット</summary>
		protected internal int m_iStopBits = 0;
		/// <summary>フロー制御 </summary>
		protected internal int m_iFlowType = 1;

		/// <summary>コンストラクタ</summary>
		public SerialInitStruct():base()
		{
			// This runs after the base constructor, so 10 replaces any output buffer size set
			// there. The serial defaults are 9600 baud, 8 bits, parity 0, stop bits 0 and flow
			// type 1.
			m_iOutputBufferSize=10;
		}
		
		/// <summary>ボーレート取得メソッド</summary>
		/// <returns>ボーレート</returns>
		public virtual int GetBaudRate()
		{
			return m_iBaudRate;
		}

		/// <summary>ボーレート設定メソッド</summary>
		/// <param name="iBaudRate">ボーレート</param>
		public virtual void SetBaudRate(int iBaudRate)
		{
			// Stored as given, with no range check.
			m_iBaudRate = iBaudRate;
		}

		/// <summary>ビット長取得メソッド</summary>
		/// <returns>ビット長</returns>
		public virtual int GetBitLength()
		{
			return m_iBitLength;
		}

		/// <summary>ビット長設定メソッド</summary>
		/// <param name="iBitLength">ビット長</param>
		public virtual void SetBitLength(int iBitLength)
		{
			m_iBitLength = iBitLength;
		}

		/// <summary>パリティ取得メソッド</summary>
		/// <returns>パリティ</returns>
		public virtual int GetParity()
		{
			return m_iParity;
		}

		/// <summary>パリティ設定メソッド</summary>
		/// <param name="iParity">パリティ</param>
		public virtual void SetParity(int iParity)
		{
			m_iParity = iParity;
		}

		/// <summary>ストップビット取得メソッド</summary>
		/// <returns>ストップビット</returns>
		public virtual int GetStopBits()
		{
			return m_iStopBits;
		}

		/// <summary>ストップビット設定メソッド</summary>
		/// <param name="iStopBits">ストップビット</param>
		public virtual void SetStopBits(int iStopBits)
		{
			m_iStopBits = iStopBits;
		}

		/// <summary>フロータイプ取得メソッド</summary>
		/// <returns>フロータイプ</returns>
		public virtual int GetFlowType()
		{
			return m_iFlowType;
		}
		
		/// <summary>フロータイプ設定メソッド</summary>
		/// <param name="iFlowType">フロータイプ</param>
		public virtual void SetFlowType(int iFlowType)
		{
			m_iFlowType = iFlowType;
		}

		/// <summary>オブジェクトの比較メソッド</summary>
		public override bool Equals(Object objEquals)
		{
			// A null argument or any other type returns false.
			if(! (objEquals is SerialInitStruct)){
				return false;
			}
			SerialInitStruct w_objEquals = (SerialInitStruct)objEquals;
			if(this.m_iBaudRate != w_objEquals.m_iBaudRate)return false;
			if(this.m_iBitLength != w_objEquals.m_iBitLength)return false;
			if(this.m_iParity != w_objEquals.m_iParity)return false;
			if(this.m_iStopBits != w_objEquals.m_iStopBits)return false;
			// Flow types that differ still count as equal when both are 1 or 2. So 1 against 2
			// passes, while 0 against 1 or 1 against 3 returns false.
			if(this.m_iFlowType != w_objEquals.m_iFlowType){
				if(this.m_iFlowType != 1 && this.m_iFlowType != 2){
					return false;
				}
				if(w_objEquals.m_iFlowType != 1 && w_objEquals.m_iFlowType != 2){
					return false;
				}
			}


			bool w_blReturn = false;
			// The strings are compared by calling Equals on this object's fields, so a null port,
			// class or assembly name here throws NullReferenceException instead of returning
			// false.
			if(	m_strPortName.Equals(w_objEquals.m_strPortName)
				&& m_strIoClassName.Equals(w_objEquals.m_strIoClassName)
				&& m_strAssemblyName.Equals(w_objEquals.m_strAssemblyName)
				&& m_iInputBufferSize == w_objEquals.m_iInputBufferSize
				&& m_iTransmitTimeout == w_objEquals.m_iTransmitTimeout
				&& m_iReceiveTimeout == w_objEquals.m_iReceiveTimeout
				&& m_iTransmitRetryTime == w_objEquals.m_iTransmitRetryTime
				&& m_iReceiveRetryTime == w_objEquals.m_iReceiveRetryTime
				&& m_iReadThreadInterval == w_objEquals.m_iReadThreadInterval
				&& m_iWriteThreadInterval == w_objEquals.m_iWriteThreadInterval
				&& m_iStatusThreadInterval == w_objEquals.m_iStatusThreadInterval
				&& m_iOutputTimeout == w_objEquals.m_iOutputTimeout
				&& m_iQueuingOfflineTimeout == w_objEquals.m_iQueuingOfflineTimeout
				&& m_iOfflineRetryIntervalTime == w_objEquals.m_iOfflineRetryIntervalTime
				&& m_iInputTimeout == w_objEquals.m_iInputTimeout
				)
			{

				// 設定値が違っていたらfalseを返却するルーチン
				// nullチェック
				if(m_plsLogObject==null && w_objEquals.m_plsLogObject==null){
					// Log objects match when both are null, or when both are set and Equals
					// agrees. One null and one set gives false even if every other field matched.
					w_blReturn = true;
				}else if(m_plsLogObject!=null && w_objEquals.m_plsLogObject!=null && m_plsLogObject.Equals(w_objEquals.m_plsLogObject)){
					w_blReturn = true;
				}
			}
			return w_blReturn;
		}
	}
}
