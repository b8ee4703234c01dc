using System;
using System.Collections;

namespace jp.co.mivolix.upos.keylock.io
{
	/// <summary>
	/// This is information storage control class of IO layer.
	/// </summary>
	/// <remarks>
	/// 
	/// </remarks>
	public class KeylockIOControlInfo
	{
		/// <summary>
		/// List by which one ScanCode shows the KeyPostion status
		/// </summary>
		private Hashtable m_hScanCodeTable;

		/// <summary>
		/// ScanCode list of keypad
		/// </summary>
		private byte[] m_abyScanCode = new byte[1];

		/// <summary>
		/// Wait time until thread stop completion
		/// </summary>
		private long m_lThreadStopTimeout = -1;

		/// <summary>
		/// GetM_lThreadStopTimeout.
		/// </summary>
		/// <return>Wait time until thread stop completion. </return>		
		public virtual long GetThreadStopTimeout()
		{
			return m_lThreadStopTimeout;
		}
		/// <summary>
		/// SetM_lThreadStopTimeout.
		/// </summary>
		/// <param name="lThreadStopTime">
		/// Wait time until thread stop completion. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetThreadStopTimeout(long lThreadStopTime)
		{
			m_lThreadStopTimeout = lThreadStopTime;
		}

		/// <summary>
		/// Method KeylockIOControlInfo.
		/// </summary>
		/// <param name="abyScanCode">
		/// ScanCode list of keypad
		/// </param>
		/// <param name="aiCurrentKeyPositionMap">
		/// Current value list of keypad
		/// </param>
		/// <exception cref="jp.co.mivolix.upos.keylock.io.KeylockIOException">cause, --if(id, strMessage) 
		/// <pre>
		/// id : 10 keylock Exception id
		/// strMessage :cause 
		/// </pre>
		/// </exception>
		/// <remarks>
		/// Constructor of KeylockIOControlInfo.
		/// </remarks>
		public KeylockIOControlInfo(byte[] abyScanCode, int[] aiCurrentKeyPositionMap)
		{
			// substitution
			m_abyScanCode = abyScanCode;	//clone associated with etc.(the ScanCode array group is all to a IO layer internal data.)

			// The array is kept by reference, and CreateKeylockSentinelStruct hands the same array
			// on.
			int iLen = m_abyScanCode.Length;

			// Each scan code needs exactly one key position, so arrays of different lengths are
			// rejected.
			if (iLen != aiCurrentKeyPositionMap.Length)
			{
				throw new KeylockIOException(
					6,
					0,
					"There is contradiction in ScanCode of KeyPosition");
			}

			m_hScanCodeTable = new Hashtable();
			int i = 0;
			byte byKey = 0;
			int iVal = 0;
			for (i = 0; i < iLen; i++)
			{
				byKey = m_abyScanCode[i];
				if (!m_hScanCodeTable.ContainsKey(byKey))
				{
					iVal = aiCurrentKeyPositionMap[i];
					m_hScanCodeTable.Add(byKey, iVal);
				}
				else
				{
					// A repeated scan code would match more than one position, so a duplicate
					// fails the whole construction.
					throw new KeylockIOException(
						6,
						0, "Scan Code Duplicate");
				}
			}
		}

		/// <summary>
		/// Method ConvScanCodeToCurrentKeyPosition.
		/// </summary>
		/// <param name="byScanCode">carries out association man----verse now with ScanCode: parameter</param>
		/// <return>current value. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int ConvScanCodeToCurrentKeyPosition(byte byScanCode)
		{
			byte key = byScanCode;
			object objRet = m_hScanCodeTable[key];
			if (objRet == null)
			{
				// A scan code that is not in the table returns -1 instead of throwing.
				return -1;
			}
			else
			{
				return (int)objRet;
			}
		}

		/// <summary>
		/// Method CreateKeylockSentinelStruct.
		/// </summary>
		/// <return>KeylockSentinelStruct Getting instance</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual KeylockSentinelStruct CreateKeylockSentinelStruct()
		{
			KeylockSentinelStruct objkss = new KeylockSentinelStruct();

			objkss.SetSentinel(m_abyScanCode);
			objkss.SetSentinelLength(m_abyScanCode.Length);

			return objkss;
		}
	}
}
