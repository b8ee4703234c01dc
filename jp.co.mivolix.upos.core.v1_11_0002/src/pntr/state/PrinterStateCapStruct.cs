/*
 * Keeps a printer's status-bit layout: for each kind of status it stores an int mask naming the
 * bit or bits that stand for it, along with a power-reporting capability and a cartridge number.
 * Two running unions, m_iUsingASB for the standard group and m_iUsingExtASB for the extended
 * group, hold the bits already taken. A checked setter first drops its own old mask from the
 * union, then asks ConfirmASBBits or ConfirmExtASBBits whether the new mask overlaps any bit still
 * taken, and only then stores the mask and ORs it back in. If the check fails, the union is
 * restored and IllegalParameterException is rethrown, so the field keeps its old value. Setters
 * lock the instance while getters read without locking, and the SlipNearEnd, LabelRemoval and
 * LabelPeeler setters skip the check and the union entirely.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public class PrinterStateCapStruct:CommonStruct
	{
		
		// EPTR_ASB_Offline
		private int m_iASB_Offline;
		
		// EPTR_ASB_Cover
		private int m_iASB_Cover;
		
		// EPTR_ASB_PaperFeed
		private int m_iASB_PaperFeed;
		
		// EPTR_ASB_WaitOnline
		private int m_iASB_WaitOnline;
		
		// EPTR_ASB_FeedButton
		private int m_iASB_FeedButton;
		
		// EPTR_ASB_Mechanical
		private int m_iASB_Mechanical;
		
		// EPTR_ASB_Autocutter
		private int m_iASB_Autocutter;
		
		// EPTR_ASB_UnRecoverable
		private int m_iASB_UnRecoverable;
		
		// EPTR_ASB_Automatically
		private int m_iASB_Automatically;
		
		// EPTR_ASB_JrnNearEnd
		private int m_iASB_JrnNearEnd;
		
		// EPTR_ASB_JrnEnd
		private int m_iASB_JrnEnd;
		
		// EPTR_ASB_RecNearEnd
		private int m_iASB_RecNearEnd;
		
		// EPTR_ASB_RecEnd
		private int m_iASB_RecEnd;
		
		// EPTR_ASB_TOF
		private int m_iASB_TOF;
		
		// EPTR_ASB_BOF
		private int m_iASB_BOF;
		
		// EPTR_ASB_SelectSlip
		private int m_iASB_SelectSlip;
		
		// EPTR_ASB_PrintableSlip
		private int m_iASB_PrintableSlip;
		
		// EPTR_ASB_Vali
		private int m_iASB_Vali;
		
		// EPTR_ASB_Ejection
		private int m_iASB_Ejection;
		
		// EPTR_ASB_SelectVali
		private int m_iASB_SelectVali;
		
		// EPTR_ASB_PrintableVali
		private int m_iASB_PrintableVali;
		
		// EPTR_ASB_WaitInsertion
		private int m_iASB_WaitInsertion;
		
		// EPTR_ASB_WaitRemoval
		private int m_iASB_WaitRemoval;
		
		// EPTR_ASB_Card
		private int m_iASB_Card;
		
		// EPTR_ASB_PaperWidth
		private int m_iASB_PaperWidth;
		
		// EPTR_ASB_SlipNearEnd
		private int m_iASB_SlipNearEnd;
		
		// EPTR_ASB_LabelRemoval
		private int m_iASB_LabelRemoval;

		// EPTR_ASB_LabelPeeler
		private int m_iASB_LabelPeeler;

        // EPTR_EXT_ASB_SELECT_MICR
        private int m_iExtASB_SelectMICR;
        // EPTR_EXT_ASB_SELECT_CARD
        private int m_iExtASB_SelectCard;
        // EPTR_EXT_ASB_SELECT_REVERSE
        private int m_iExtASB_SelectReverse;

		/// <summary>
		/// Stored as given by SetCartridgeNumber, with no range check and no part in either bit
		/// union.
		/// </summary>
		private int m_iCartridgeNumber;

        // PowerReporting
        private int m_iCapPowerReporting;

		
		
		/// <summary>
		/// Union of the masks stored by the setters that call ConfirmASBBits; it starts at zero, so
		/// the first mask assigned never conflicts. Protected, so subclasses share and can change
		/// the same bookkeeping.
		/// </summary>
		protected int m_iUsingASB;
		
		/// <summary>
		/// Union of the three extended masks. It is kept apart from m_iUsingASB, so the same bit
		/// value may be used once in the standard group and once in the extended group without
		/// conflict.
		/// </summary>
		protected int m_iUsingExtASB;
		
		
		/// <summary>
		/// Every mask and both unions start at the int default of zero.
		/// </summary>
		public PrinterStateCapStruct():base()
		{
		}
		
        /// <summary>
        /// Returns zero until SetCapPowerReporting succeeds; zero is returned whether or not
        /// OPOS_PR_NONE has that value.
        /// </summary>
        public virtual int GetCapPowerReporting()
        {
            return m_iCapPowerReporting;
        }

        /// <summary>
        /// Accepts only the three OPOS power-reporting constants; any other value throws with code
        /// 1004 (positive, unlike the -1004 used by the bit checks) and leaves the stored
        /// capability unchanged.
        /// </summary>
        public virtual void SetCapPowerReporting(int iCapability)
        {
            switch (iCapability)
            {
                case OPOSPOSPrinterConst.OPOS_PR_NONE:
                case OPOSPOSPrinterConst.OPOS_PR_STANDARD:
                case OPOSPOSPrinterConst.OPOS_PR_ADVANCED:
                    m_iCapPowerReporting = iCapability;
                    break;
                default:
                    throw new IllegalParameterException(1004);
            }
        }

		public virtual int GetCartridgeNumber()
		{
			return m_iCartridgeNumber;
		}
		
		/// <summary>
		/// Not virtual, not locked and not validated: any int, negative included, is stored.
		/// </summary>
		public void  SetCartridgeNumber(int iCartridgeNumber)
		{
			m_iCartridgeNumber = iCartridgeNumber;
		}
		
		// EPTR_ASB_Offline
		public virtual int GetASB_Offline()
		{
			return m_iASB_Offline;
		}
		
		// EPTR_ASB_Offline
		public virtual void  SetASB_Offline(int iASB_Bit)
		{
			// Snapshot of the union, used to undo the removal below if the new mask is rejected.
			int iUsingASB = 0;
			// The lock makes the remove-check-add sequence on the shared union atomic, so two
			// setters cannot both pass the check with overlapping masks.
			lock (this)
			{
				// Taken inside the lock, so a restore undoes only this call's change and not
				// another thread's.
				iUsingASB = m_iUsingASB;
                try
                {
                    // Removes this field's current mask first, so setting the same mask again, or
                    // one that reuses some of its own old bits, does not collide with itself.
                    // Example: Offline is 0x04 and union is 0x05; clearing gives 0x01, so a new
                    // mask of 0x06 passes.
                    m_iUsingASB &= ~m_iASB_Offline;
                    // Throws if any bit of the new mask is still held by another field. A mask of
                    // zero always passes and can be shared by many fields.
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    // Puts this field's old bits back into the union so the state matches the
                    // unchanged field.
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                // Reached only when the check passed; the field is written after the check so a
                // rejected mask is never stored.
                m_iASB_Offline = iASB_Bit;

                // Adds the accepted bits to the union; with the example above the union becomes
                // 0x01 | 0x06 = 0x07.
                m_iUsingASB |= m_iASB_Offline;
			}
		}
		
		// EPTR_ASB_Cover
		public virtual int GetASB_Cover()
		{
			return m_iASB_Cover;
		}
		
		// EPTR_ASB_Cover
		public void  SetASB_Cover(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    // Example: Offline holds 0x01 and Cover is being set to 0x03; clearing Cover's
                    // old zero mask leaves 0x01, and 0x01 & 0x03 is nonzero, so the call throws
                    // and Cover stays at its old value.
                    m_iUsingASB &= ~m_iASB_Cover;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Cover = iASB_Bit;

                m_iUsingASB |= m_iASB_Cover;
			}
		}
		
		// EPTR_ASB_PaperFeed
		public virtual int GetASB_PaperFeed()
		{
			return m_iASB_PaperFeed;
		}
		
		// EPTR_ASB_PaperFeed
		public virtual void  SetASB_PaperFeed(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_PaperFeed;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_PaperFeed = iASB_Bit;

                m_iUsingASB |= m_iASB_PaperFeed;
			}
		}
		
		// EPTR_ASB_WaitOnline
		public virtual int GetASB_WaitOnline()
		{
			return m_iASB_WaitOnline;
		}
		
		// EPTR_ASB_WaitOnline
		public virtual void  SetASB_WaitOnline(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_WaitOnline;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_WaitOnline = iASB_Bit;

                m_iUsingASB |= m_iASB_WaitOnline;
			}
		}
		
		// EPTR_ASB_FeedButton
		public virtual int GetASB_FeedButton()
		{
			return m_iASB_FeedButton;
		}
		
		// EPTR_ASB_FeedButton
		public virtual void  SetASB_FeedButton(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_FeedButton;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_FeedButton = iASB_Bit;

                m_iUsingASB |= m_iASB_FeedButton;
			}
		}
		
		// EPTR_ASB_Mechanical
		public virtual int GetASB_Mechanical()
		{
			return m_iASB_Mechanical;
		}
		
		// EPTR_ASB_Mechanical
		public virtual void  SetASB_Mechanical(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_Mechanical;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Mechanical = iASB_Bit;

                m_iUsingASB |= m_iASB_Mechanical;
			}
		}
		
		
		// EPTR_ASB_Autocutter
		public virtual int GetASB_Autocutter()
		{
			return m_iASB_Autocutter;
		}
		
		// EPTR_ASB_Autocutter
		public virtual void  SetASB_Autocutter(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_Autocutter;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Autocutter = iASB_Bit;

                m_iUsingASB |= m_iASB_Autocutter;
			}
		}
		
		// EPTR_ASB_UnRecoverable
		public virtual int GetASB_UnRecoverable()
		{
			return m_iASB_UnRecoverable;
		}
		
		// EPTR_ASB_UnRecoverable
		public virtual void  SetASB_UnRecoverable(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_UnRecoverable;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_UnRecoverable = iASB_Bit;

                m_iUsingASB |= m_iASB_UnRecoverable;
			}
		}
		
		// EPTR_ASB_Automatically
		public virtual int GetASB_Automatically()
		{
			return m_iASB_Automatically;
		}
		
		// EPTR_ASB_Automatically
		public virtual void  SetASB_Automatically(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_Automatically;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Automatically = iASB_Bit;

                m_iUsingASB |= m_iASB_Automatically;
			}
		}
		
		// EPTR_ASB_JrnNearEnd
		public virtual int GetASB_JrnNearEnd()
		{
			return m_iASB_JrnNearEnd;
		}
		
		// EPTR_ASB_JrnNearEnd
		public virtual void  SetASB_JrnNearEnd(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_JrnNearEnd;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_JrnNearEnd = iASB_Bit;

                m_iUsingASB |= m_iASB_JrnNearEnd;
			}
		}
		
		// EPTR_ASB_JrnEnd
		public virtual int GetASB_JrnEnd()
		{
			return m_iASB_JrnEnd;
		}
		
		// EPTR_ASB_JrnEnd
		public virtual void  SetASB_JrnEnd(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_JrnEnd;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_JrnEnd = iASB_Bit;

                m_iUsingASB |= m_iASB_JrnEnd;
			}
		}
		
		// EPTR_ASB_RecNearEnd
		public virtual int GetASB_RecNearEnd()
		{
			return m_iASB_RecNearEnd;
		}
		
		// EPTR_ASB_RecNearEnd
		public virtual void  SetASB_RecNearEnd(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_RecNearEnd;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_RecNearEnd = iASB_Bit;

                m_iUsingASB |= m_iASB_RecNearEnd;
			}
		}
		
		// EPTR_ASB_RecEnd
		public virtual int GetASB_RecEnd()
		{
			return m_iASB_RecEnd;
		}
		
		// EPTR_ASB_RecEnd
		public virtual void  SetASB_RecEnd(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_RecEnd;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_RecEnd = iASB_Bit;

                m_iUsingASB |= m_iASB_RecEnd;
			}
		}
		
		// EPTR_ASB_TOF
		public virtual int GetASB_TOF()
		{
			return m_iASB_TOF;
		}
		
		// EPTR_ASB_TOF
		public virtual void  SetASB_TOF(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_TOF;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_TOF = iASB_Bit;

                m_iUsingASB |= m_iASB_TOF;
			}
		}
		
		// EPTR_ASB_BOF
		public virtual int GetASB_BOF()
		{
			return m_iASB_BOF;
		}
		
		// EPTR_ASB_BOF
		public virtual void  SetASB_BOF(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_BOF;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_BOF = iASB_Bit;

                m_iUsingASB |= m_iASB_BOF;
			}
		}
		
		// EPTR_ASB_SelectSlip
		public virtual int GetASB_SelectSlip()
		{
			return m_iASB_SelectSlip;
		}
		
		// EPTR_ASB_SelectSlip
		public virtual void  SetASB_SelectSlip(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_SelectSlip;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_SelectSlip = iASB_Bit;

                m_iUsingASB |= m_iASB_SelectSlip;
			}
		}
		
		// EPTR_ASB_PrintableSlip
		public virtual int GetASB_PrintableSlip()
		{
			return m_iASB_PrintableSlip;
		}
		
		// EPTR_ASB_PrintableSlip
		public virtual void  SetASB_PrintableSlip(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_PrintableSlip;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_PrintableSlip = iASB_Bit;

                m_iUsingASB |= m_iASB_PrintableSlip;
			}
		}
		
		// EPTR_ASB_Vali
		public virtual int GetASB_Vali()
		{
			return m_iASB_Vali;
		}
		
		// EPTR_ASB_Vali
		public virtual void  SetASB_Vali(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_Vali;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Vali = iASB_Bit;

                m_iUsingASB |= m_iASB_Vali;
			}
		}
		
		// EPTR_ASB_Ejection
		public virtual int GetASB_Ejection()
		{
			return m_iASB_Ejection;
		}
		
		// EPTR_ASB_Ejection
		public virtual void  SetASB_Ejection(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_Ejection;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Ejection = iASB_Bit;

                m_iUsingASB |= m_iASB_Ejection;
			}
		}
		
		// EPTR_ASB_SelectVali
		public virtual int GetASB_SelectVali()
		{
			return m_iASB_SelectVali;
		}
		
		// EPTR_ASB_SelectVali
		public virtual void  SetASB_SelectVali(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_SelectVali;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_SelectVali = iASB_Bit;

                m_iUsingASB |= m_iASB_SelectVali;
			}
		}
		
		// EPTR_ASB_PrintableVali
		public virtual int GetASB_PrintableVali()
		{
			return m_iASB_PrintableVali;
		}
		
		// EPTR_ASB_PrintableVali
		public virtual void  SetASB_PrintableVali(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_PrintableVali;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_PrintableVali = iASB_Bit;

                m_iUsingASB |= m_iASB_PrintableVali;
			}
		}
		
		
		// EPTR_ASB_WaitInsertion
		public virtual int GetASB_WaitInsertion()
		{
			return m_iASB_WaitInsertion;
		}
		
		// EPTR_ASB_WaitInsertion
		public virtual void  SetASB_WaitInsertion(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_WaitInsertion;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_WaitInsertion = iASB_Bit;

                m_iUsingASB |= m_iASB_WaitInsertion;
			}
		}
		
		
		// EPTR_ASB_WaitRemoval
		public virtual int GetASB_WaitRemoval()
		{
			return m_iASB_WaitRemoval;
		}
		
		// EPTR_ASB_WaitRemoval
		public virtual void  SetASB_WaitRemoval(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_WaitRemoval;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_WaitRemoval = iASB_Bit;

                m_iUsingASB |= m_iASB_WaitRemoval;
			}
		}
		
		
		// EPTR_ASB_Card
		public virtual int GetASB_Card()
		{
			return m_iASB_Card;
		}
		
		// EPTR_ASB_Card
		public virtual void  SetASB_Card(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_Card;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_Card = iASB_Bit;

                m_iUsingASB |= m_iASB_Card;
			}
		}
		
		
		// EPTR_ASB_PaperWidth
		public virtual int GetASB_PaperWidth()
		{
			return m_iASB_PaperWidth;
		}
		
		// EPTR_ASB_PaperWidth
		public virtual void  SetASB_PaperWidth(int iASB_Bit)
		{
			int iUsingASB = 0;
			lock (this)
			{
				iUsingASB = m_iUsingASB;
                try
                {
                    m_iUsingASB &= ~m_iASB_PaperWidth;
                    ConfirmASBBits(iASB_Bit);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    m_iUsingASB = iUsingASB;
                    throw ex;
                }

                m_iASB_PaperWidth = iASB_Bit;

                m_iUsingASB |= m_iASB_PaperWidth;
			}
		}
		
        // -------------------------------------------------------------
		// EPTR_ASB_SlipNearEnd
		public virtual int GetASB_SlipNearEnd()
		{
			return m_iASB_SlipNearEnd;
		}
		
		// EPTR_ASB_SlipNearEnd
		public virtual void  SetASB_SlipNearEnd(int iASB_Bit)
		{
			lock (this)
			{
				m_iASB_SlipNearEnd = iASB_Bit;
			}
		}
		
		
		// EPTR_ASB_LabelRemoval
		public virtual int GetASB_LabelRemoval()
		{
			return m_iASB_LabelRemoval;
		}
		
		// EPTR_ASB_LabelRemoval
		public virtual void  SetASB_LabelRemoval(int iASB_Bit)
		{
			lock (this)
			{
				m_iASB_LabelRemoval = iASB_Bit;
			}
		}
		
		// EPTR_ASB_LabelPeeler
		public virtual int GetASB_LabelPeeler()
		{
			return m_iASB_LabelPeeler;
		}
		
		// EPTR_ASB_LabelPeeler
		public virtual void  SetASB_LabelPeeler(int iASB_Bit)
		{
			lock (this)
			{
				m_iASB_LabelPeeler = iASB_Bit;
			}
		}
		
        // -------------------------------------------------------------
		// EPTR_EXT_ASB_SELECT_MICR
		public virtual int GetExtASB_SelectMICR()
		{
			return m_iExtASB_SelectMICR;
		}
		
		// EPTR_EXT_ASB_SELECT_MICR
		public virtual void  SetExtASB_SelectMICR(int iExtASB_Bit)
		{
			int iUsingExtASB = 0;
			lock (this)
			{
				iUsingExtASB = m_iUsingExtASB;
				try
				{
					// Drops the old MICR mask so that setting the same value again passes the
					// check.
					m_iUsingExtASB &= ~m_iExtASB_SelectMICR;
					// Example: SelectCard holds 0x02 and MICR is set to 0x02; the union after
					// clearing MICR is 0x02, so this throws and MICR keeps its old mask.
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (IllegalParameterException e)
				{
					// Restores the MICR bits removed above before rethrowing.
					m_iUsingExtASB = iUsingExtASB;
					throw e;
				}
				
				m_iExtASB_SelectMICR = iExtASB_Bit;
				
				m_iUsingExtASB |= m_iExtASB_SelectMICR;
			}
		}
		
		// EPTR_EXT_ASB_SELECT_CARD
		public virtual int GetExtASB_SelectCard()
		{
			return m_iExtASB_SelectCard;
		}
		
		// EPTR_EXT_ASB_SELECT_CARD
		public virtual void  SetExtASB_SelectCard(int iExtASB_Bit)
		{
			int iUsingExtASB = 0;
			lock (this)
			{
				iUsingExtASB = m_iUsingExtASB;
				try
				{
					m_iUsingExtASB &= ~m_iExtASB_SelectCard;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (IllegalParameterException e)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw e;
				}
				
				m_iExtASB_SelectCard = iExtASB_Bit;
				
				m_iUsingExtASB |= m_iExtASB_SelectCard;
			}
		}
		
		// EPTR_EXT_ASB_SELECT_REVERSE
		public virtual int GetExtASB_SelectReverse()
		{
			return m_iExtASB_SelectReverse;
		}
		
		// EPTR_EXT_ASB_SELECT_REVERSE
		public virtual void  SetExtASB_SelectReverse(int iExtASB_Bit)
		{
			int iUsingExtASB = 0;
			lock (this)
			{
				iUsingExtASB = m_iUsingExtASB;
				try
				{
					m_iUsingExtASB &= ~m_iExtASB_SelectReverse;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (IllegalParameterException e)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw e;
				}
				
				m_iExtASB_SelectReverse = iExtASB_Bit;
				
				m_iUsingExtASB |= m_iExtASB_SelectReverse;
			}
		}
		
		
		/// <summary>
		/// Compares the candidate only with m_iUsingASB, so callers must clear their own old mask
		/// first or re-setting an unchanged value would fail. Overridable, so a subclass may change
		/// what counts as a conflict for every checked standard setter.
		/// </summary>
		protected virtual void  ConfirmASBBits(int iASB_Bit)
		{
			// ASB setting that is already set copes Error .
			if ((m_iUsingASB & iASB_Bit) != 0)
			{
				// Error code -1004 with an empty message; the caller catches it only to restore
				// the union and then rethrows it.
				throw new IllegalParameterException(-1004, "");
			}
		}
		
		/// <summary>
		/// Extended-group counterpart of ConfirmASBBits, with the same rule that callers clear
		/// their own mask first.
		/// </summary>
		protected virtual void  ConfirmExtASBBits(int iExtASB_Bit)
		{
			// ExtASB setting that is already set copes Error .
			if ((m_iUsingExtASB & iExtASB_Bit) != 0)
			{
				// Same code -1004 and empty message as the standard check, so callers cannot tell
				// which group rejected the mask from the exception alone.
				throw new IllegalParameterException(-1004, "");
			}
		}
	}
}
