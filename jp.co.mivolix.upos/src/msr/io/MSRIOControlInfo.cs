/*
 * Holds the MSR hook settings and packs them into an MSRSentinelStruct for the hook. SetSentinels
 * validates four header and footer pairs, and the other setters only store values.
 * CreateMSRSentinelStruct copies the sentinels, the timeout and the general footer across, and
 * derives a flag byte from the tracks and options in use.
 */
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.msr.io
{
	public class MSRIOControlInfo
	{
		protected char[] m_acHeaderSentinels = new char[4];
		protected char[] m_acFooterSentinels = new char[4];
		protected bool m_bCapJIS2 = false;
		protected char m_cGeneralFooter = '\0';
		protected short m_sCharIntervalTimeout = 100;
		protected long m_lThreadStopTimeout = -1L;
		protected bool m_bUseShift = true;
		protected int m_iKeyboardType = MSRServiceConst.KBTYPE_101;

		public MSRIOControlInfo()
		{
		}

		public virtual void SetSentinels(char[] acHeaderSentinels, char[] acFooterSentinels)
		{
			// Both arrays must have exactly four entries, one per track slot. Anything else is
			// rejected before any slot is changed.
			if (acHeaderSentinels == null || acFooterSentinels == null || acHeaderSentinels.Length != 4 || acFooterSentinels.Length != 4)
			{
				throw new MSRIOException(5, 0, "parameter is illigal");
			}
			for (int i = 0; i < 4; i++)
			{
				// Each slot needs its header and footer together. A pair that is both non-nul is
				// stored, a pair that is both nul is skipped, and a mixed pair throws. Slots are
				// written as the loop goes, so a mixed pair at index 2 throws after slots 0 and 1
				// were already replaced. Skipped slots keep their earlier values.
				if (acHeaderSentinels[i] != '\0' && acFooterSentinels[i] != '\0')
				{
					m_acHeaderSentinels[i] = acHeaderSentinels[i];
					m_acFooterSentinels[i] = acFooterSentinels[i];
					continue;
				}
				if (acHeaderSentinels[i] != '\0' || acFooterSentinels[i] != '\0')
				{
					throw new MSRIOException(5, 0, "parameter is illigal");
				}
			}
			return;
		}

		public virtual bool GetCapJIS2()
		{
			return m_bCapJIS2;
		}

		public virtual void SetCapJIS2(bool bCapJIS2)
		{
			m_bCapJIS2 = bCapJIS2;
		}

		public virtual char[] GetHeaderSentinelArray()
		{
			return (m_acHeaderSentinels);
		}

		public virtual char[] GetFooterSentinelArray()
		{
			return (m_acFooterSentinels);
		}

		public virtual char GetGeneralFooter()
		{
			return m_cGeneralFooter;
		}

		public virtual void SetGeneralFooter(char cGeneralFooter)
		{
			m_cGeneralFooter = cGeneralFooter;
		}

		public virtual void SetCharIntervalTimeout(short sCharIntervalTimeout)
		{
			m_sCharIntervalTimeout = sCharIntervalTimeout;
		}

		public virtual void SetTreeadStopTimeout(long lThreadStopTime)
		{
			m_lThreadStopTimeout = lThreadStopTime;
		}
		public virtual long GetThreadStopTimeout()
		{
			return m_lThreadStopTimeout;
		}

		public virtual MSRSentinelStruct CreateMSRSentinelStruct()
		{
			MSRSentinelStruct objStruct = new MSRSentinelStruct();
			// Flag bits: 0x01, 0x02 and 0x04 mark tracks 1 to 3 as having a header, 0x08 marks
			// JIS2, 0x10 a general footer, 0x20 keyboard type 106, and 0x40 shift. With the
			// defaults plus sentinels on tracks 1 and 2, the byte is 0x01|0x02|0x40 = 0x43.
			byte byInfo = 0x00;

			//---------- 1トラック目関連情報 ----------
			objStruct.SetStartSentinel1(m_acHeaderSentinels[0]);
			objStruct.SetEndSentinel1(m_acFooterSentinels[0]);
			if (m_acHeaderSentinels[0] != '\0')
			{
				byInfo |= (0x01);
			}

			//---------- 2トラック目関連情報 ----------
			objStruct.SetStartSentinel2(m_acHeaderSentinels[1]);
			objStruct.SetEndSentinel2(m_acFooterSentinels[1]);
			if (m_acHeaderSentinels[1] != '\0')
			{
				byInfo |= (0x02);
			}

			//---------- 3トラック目関連情報 ----------
			objStruct.SetStartSentinel3(m_acHeaderSentinels[2]);
			objStruct.SetEndSentinel3(m_acFooterSentinels[2]);
			if (m_acHeaderSentinels[2] != '\0')
			{
				byInfo |= (0x04);
			}

			//---------- 4トラック目関連情報 ----------
			objStruct.SetStartSentinel4(m_acHeaderSentinels[3]);
			// Track 4's sentinels are copied but, unlike tracks 1 to 3, set no flag bit.
			objStruct.SetEndSentinel4(m_acFooterSentinels[3]);

			//---------- JIS2関連情報 ----------
			if (m_bCapJIS2)
			{
				byInfo |= (0x08);
			}

			//---------- CharacterInterval関連情報 ----------
			objStruct.SetTimeout(m_sCharIntervalTimeout);

			//---------- GeneralFooter関連情報 ----------
			objStruct.SetGeneralFooter(m_cGeneralFooter);
			if (m_cGeneralFooter != '\0')
			{
				byInfo |= (0x10);
			}

			// Any keyboard type other than 106, including values besides 101, leaves bit 0x20
			// clear.
			if (m_iKeyboardType == MSRServiceConst.KBTYPE_106)
			{
				byInfo |= (0x20);
			}

			if (m_bUseShift)
			{
				byInfo |= (0x40);
			}

			// The byte widens to short implicitly. The highest bit used is 0x40, so the value
			// stays between 0 and 127.
			objStruct.SetTrackInfo(byInfo);

			return objStruct;
		}

		public virtual void SetUseShift(bool bUseShift)
		{
			m_bUseShift = bUseShift;
		}

		public virtual void SetKeyboardType(int iKeyboardType)
		{
			m_iKeyboardType = iKeyboardType;
		}
	}
}
