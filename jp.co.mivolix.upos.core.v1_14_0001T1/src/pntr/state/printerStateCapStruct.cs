/*
 * Keeps a printer's capability values and the ASB and ExtASB bit masks assigned to each status
 * condition, and stops two conditions from owning the same bit. Most mask setters lock the
 * instance and remove the property's current bits from a shared used-bits mask. They then check
 * the new value against what remains, and either restore the snapshot and throw, or store the
 * value and add it back to the mask. ASB and ExtASB have separate used masks, so one bit may
 * appear in both. The SlipNearEnd, LabelRemoval, PaperTakenSensorStatus,
 * PaperTakenSensorStatusState and LabelPeeler setters store their value with no overlap check.
 * Plain fields also hold a cartridge number, a power reporting level and two memory switch flags.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using common = jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state{
    /*
     *	プリンタ機構構造体
     */
    public class PrinterStateCapStruct:CommonStruct
	{
		/// <summary>
		/// Fields take their initializer values: every bit mask, both used-bit masks, the cartridge
		/// number and the power reporting level start at 0, and both switch flags start at false,
		/// so at first no ASB or ExtASB bit counts as used.
		/// </summary>
		public PrinterStateCapStruct()
		{
		}
        /// <summary>
        /// Stores the value as given, with no range check and without the instance lock that the
        /// mask setters take; GetCartridgeNumber returns it unchanged.
        /// </summary>
        public void SetCartridgeNumber(int iCartridgeNumber)
        {
            m_iCartridgeNumber = iCartridgeNumber;
        }


        //Device.CapPowerReporting
        //デバイスが電源状態を提供するかどうか

        /*
         * Device.CapPowerReporting プロパティを取得する。
         * <P>
         * @return Device.CapPowerReporting value
         */
        public virtual int GetCapPowerReporting()
        {
            return m_iCapPowerReporting;
        }

        /*
         * Device.CapPowerReporting プロパティを格納する。
         * 
         * @param Device.CapPowerReporting プロパティに設定する値
         */
        public virtual void SetCapPowerReporting(int iCapability)
        {
            // Only 0, 1 and 2 are accepted, and each is stored unchanged. Any other value, such as
            // 3 or -1, keeps the previous level and throws IllegalParameterException with code
            // 1004, which is positive, unlike the -1004 thrown by the bit-overlap checks.
            switch (iCapability)
            {
                case 0: //Pntr_PR_NONE
                    m_iCapPowerReporting = iCapability;
                    break;

                case 1: //Pntr_PR_STANDARD
                    m_iCapPowerReporting = iCapability;
                    break;

                case 2: //Epos_PR_ADVANCED
                    m_iCapPowerReporting = iCapability;
                    break;

                default:
                    throw new IllegalParameterException(1004);
            }
        }

		//ASB_Offline
		//オフラインにより終端状態になる場合のASBビットを指定する

		/*
		 * ASB_Offlineプロパティを取得する。
		 * <P>
		 * @return ASB_Offline value
		 */
		public virtual int GetASB_Offline()
		{
			// Returns the stored mask without locking; it stays 0 until a call to SetASB_Offline
			// gets past the overlap check.
			return m_iASB_Offline;
		}

		/*
		 * ASB_Offlineプロパティを格納する。
		 * 
		 * @param ASB_Offline プロパティに設定する値
		 */
		public virtual void SetASB_Offline(int iASB_Bit)
		{
            // Every mask setter locks this same instance, ExtASB ones included, so the save,
            // clear, check and commit steps on a used mask cannot interleave with another setter.
            lock (this)
            {
                // Snapshot of the used mask, so it can be put back if the new bits are rejected.
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // The property's own current bits are removed first, so the check below only
                    // tests the other properties. This also lets a value be set again: Offline at
                    // 0x01 set to 0x01 clears the mask to 0, passes, and adds 0x01 back.
                    m_iUsingASB &= ~m_iASB_Offline;

                    // Throws when any bit of the new value is already owned by another checked
                    // property. Example: Cover holds 0x02, so the used mask is 0x02; setting
                    // Offline to 0x06 gives 0x02 & 0x06 = 0x02, which is rejected.
                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    // Undoes the clear above. Without it the used mask would lose Offline's bits
                    // while m_iASB_Offline still held them, and another property could then claim
                    // those bits.
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                // Reached only after the check passes. A value of 0 always passes, because 0 &
                // anything is 0, and it leaves Offline owning no bits.
                m_iASB_Offline = iASB_Bit;
                m_iUsingASB |= m_iASB_Offline;
            }

		}


		//ASB_Cover
		//カバーオープンにより終端状態になる場合のASBビットを指定する



		/*
		 * ASB_Coverプロパティを取得する。
		 * <P>
		 * @return ASB_Cover value
		 */
		public virtual int GetASB_Cover()
		{
			return m_iASB_Cover;
		}

		/*
		 * ASB_Coverプロパティを格納する。
		 * 
		 * @param ASB_Cover プロパティに設定する値
		 */
		public void SetASB_Cover(int iASB_Bit)
		{
            // This is the only ASB property setter here that is not virtual, so subclasses cannot
            // override it. Its body repeats the lock, clear, check and restore-or-commit steps of
            // SetASB_Offline.
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Cover's bits leave the used mask only for a moment. They return either
                    // through the restore in the catch or as part of the new value on success.
                    m_iUsingASB &= ~m_iASB_Cover;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                // Commit order matters: the field is set before the OR, so the used mask is
                // rebuilt from the value just stored.
                m_iASB_Cover = iASB_Bit;
                m_iUsingASB |= m_iASB_Cover;
            }
		}

	

        /*
		 * ASB_PaperFeedプロパティを取得する。
		 
		 * <P>
		 * @return ASB_PaperFeed value
		 */
        public virtual int GetASB_PaperFeed()
		{
			return m_iASB_PaperFeed;
		}

		/*
		 * ASB_PaperFeed プロパティを格納する。
		 * 
		 * @param ASB_PaperFeed プロパティに設定する値
		 */
        public virtual void SetASB_PaperFeed(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // With Offline at 0x01 and Cover at 0x02 in use, PaperFeed set to 0x04 passes
                    // the check and the used mask becomes 0x07.
                    m_iUsingASB &= ~m_iASB_PaperFeed;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    // Restoring the snapshot puts PaperFeed's old bits back in the used mask,
                    // which matches m_iASB_PaperFeed because that field was not changed on this
                    // path.
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_PaperFeed = iASB_Bit;
                m_iUsingASB |= m_iASB_PaperFeed;
            }
		}

		/*
		 * ASB_WaitOnlineプロパティを取得する。
		
		 * <P>
		 * @return ASB_WaitOnline value
		 */
		public virtual int GetASB_WaitOnline()
		{
			return m_iASB_WaitOnline;
		}

		/*
		 * ASB_WaitOnline プロパティを格納する。
		 * 
		 * @param ASB_WaitOnline プロパティに設定する値
		 */
		public virtual void SetASB_WaitOnline(int iASB_Bit)
		{

            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Passing 0 removes WaitOnline's bits from the used mask and always passes the
                    // check, which frees those bits for other properties.
                    m_iUsingASB &= ~m_iASB_WaitOnline;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_WaitOnline = iASB_Bit;
                m_iUsingASB |= m_iASB_WaitOnline;
            }
		}

    	


		/*
		 * ASB_FeedButtonプロパティを取得する。
		
		 * <P>
		 * @return ASB_FeedButton value
		 */
		public virtual int GetASB_FeedButton()
		{
			return m_iASB_FeedButton;
		}

		/*
		 * ASB_FeedButton プロパティを格納する。
		 * 
		 * @param ASB_FeedButton プロパティに設定する値
		 */
		public virtual void SetASB_FeedButton(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // The check skips only bits this property already owns. Moving FeedButton from
                    // 0x10 to 0x30 fails if 0x20 belongs to another property, and succeeds
                    // otherwise.
                    m_iUsingASB &= ~m_iASB_FeedButton;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_FeedButton = iASB_Bit;
                m_iUsingASB |= m_iASB_FeedButton;
            }
		}

		/*
		 * ASB_Mechanicalプロパティを取得する。
		 
		 * <P>
		 * @return ASB_Mechanical value
		 */
		public virtual int GetASB_Mechanical()
		{
			return m_iASB_Mechanical;
		}

		/*
		 * ASB_Mechanical プロパティを格納する。
		 * 
		 * @param ASB_Mechanical プロパティに設定する値
		 */
		public virtual void SetASB_Mechanical(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // A negative value such as -1 has every bit set, so it passes only when no
                    // other checked ASB property owns any bit.
                    m_iUsingASB &= ~m_iASB_Mechanical;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                // On success Mechanical's mask fully replaces its old one; bits it held before but
                // not in the new value are no longer marked as used.
                m_iASB_Mechanical = iASB_Bit;
                m_iUsingASB |= m_iASB_Mechanical;
            }
		}

		/*
		 * ASB_Autocutterプロパティを取得する。
		 
		 * <P>
		 * @return ASB_Autocutter value
		 */
		public virtual int GetASB_Autocutter()
		{
			return m_iASB_Autocutter;
		}

		/*
		 * ASB_Autocutter プロパティを格納する。
		 * 
		 * @param ASB_Autocutter プロパティに設定する値
		 */
		public virtual void SetASB_Autocutter(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // A mask need not be a single bit. Autocutter may own several, such as 0x0300,
                    // and every one of them must be free for the call to succeed.
                    m_iUsingASB &= ~m_iASB_Autocutter;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_Autocutter = iASB_Bit;
                m_iUsingASB |= m_iASB_Autocutter;
            }
		}

		/*
		 * ASB_UnRecoverableプロパティを取得する。
		 
		 * <P>
		 * @return ASB_UnRecoverable value
		 */
		public virtual int GetASB_UnRecoverable()
		{
			return m_iASB_UnRecoverable;
		}

		/*
		 * ASB_UnRecoverable プロパティを格納する。
		 * 
		 * @param ASB_UnRecoverable プロパティに設定する値
		 */
		public virtual void SetASB_UnRecoverable(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // The check sees the union of all checked ASB masks minus this one. Masks set
                    // through the five unchecked setters further down are not in it.
                    m_iUsingASB &= ~m_iASB_UnRecoverable;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_UnRecoverable = iASB_Bit;
                m_iUsingASB |= m_iASB_UnRecoverable;
            }
		}



        /*
		 * ASB_Automatically プロパティを取得する。
		 
		 * <P>
		 * @return ASB_Automatically value
		 */
        public virtual int GetASB_Automatically()
		{
			return m_iASB_Automatically;
		}

		/*
		 * ASB_Automatically プロパティを格納する。
		 * 
		 * @param ASB_Automatically プロパティに設定する値
		 */
        public virtual void SetASB_Automatically(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // ConfirmASBBits is protected virtual, so a subclass override decides what
                    // counts as a clash for this and every other checked ASB setter.
                    m_iUsingASB &= ~m_iASB_Automatically;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_Automatically = iASB_Bit;
                m_iUsingASB |= m_iASB_Automatically;
            }
		}



		/*
		 * ASB_JrnNearEnd プロパティを取得する。
		
		 * <P>
		 * @return ASB_JrnNearEnd value
		 */
        public virtual int GetASB_JrnNearEnd()
		{
			return m_iASB_JrnNearEnd;
		}

		/*
		 * ASB_JrnNearEnd プロパティを格納する。
		 * 
		 * @param ASB_JrnNearEnd プロパティに設定する値
		 */
        public virtual void SetASB_JrnNearEnd(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Same sequence on m_iUsingASB, so JrnNearEnd and JrnEnd, like all checked ASB
                    // properties, end up with disjoint masks.
                    m_iUsingASB &= ~m_iASB_JrnNearEnd;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_JrnNearEnd = iASB_Bit;
                m_iUsingASB |= m_iASB_JrnNearEnd;
            }
		}

		/*
		 * ASB_JrnEndプロパティを取得する。
		 
		 * <P>
		 * @return ASB_JrnEnd value
		 */
		public virtual int GetASB_JrnEnd()
		{
			return m_iASB_JrnEnd;
		}

		/*
		 * ASB_JrnEnd プロパティを格納する。
		 * 
		 * @param ASB_JrnEnd プロパティに設定する値
		 */
		public virtual void SetASB_JrnEnd(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Example: JrnNearEnd holds 0x40. Setting JrnEnd to 0x40 gives 0x40 & 0x40 =
                    // 0x40, so the call throws -1004 and leaves JrnEnd and the used mask as they
                    // were.
                    m_iUsingASB &= ~m_iASB_JrnEnd;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_JrnEnd = iASB_Bit;
                m_iUsingASB |= m_iASB_JrnEnd;
            }
		}

        /*
		 * ASB_RecNearEnd プロパティを取得する。
		
		 * <P>
		 * @return ASB_RecNearEnd value
		 */
        public virtual int GetASB_RecNearEnd()
		{
			return m_iASB_RecNearEnd;
		}

        /*
		 * ASB_RecNearEnd プロパティを格納する。
		 * 
		 * @param ASB_RecNearEnd プロパティに設定する値
		 */
        public virtual void SetASB_RecNearEnd(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Re-setting RecNearEnd to its current value always succeeds, since its own
                    // bits are cleared before the check.
                    m_iUsingASB &= ~m_iASB_RecNearEnd;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_RecNearEnd = iASB_Bit;
                m_iUsingASB |= m_iASB_RecNearEnd;
            }
		}


        /*
		 * ASB_RecEndプロパティを取得する。
		
		 * <P>
		 * @return ASB_RecEnd value
		 */
		public virtual int GetASB_RecEnd()
		{
			return m_iASB_RecEnd;
		}

        /*
		 * ASB_RecEnd プロパティを格納する。
		 * 
		 * @param ASB_RecEnd プロパティに設定する値
		 */
		public virtual void SetASB_RecEnd(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Bits RecEnd drops on success, such as going from 0x03 to 0x01, become free
                    // for other properties straight away.
                    m_iUsingASB &= ~m_iASB_RecEnd;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_RecEnd = iASB_Bit;
                m_iUsingASB |= m_iASB_RecEnd;
            }
		}

		/*
		 * ASB_TOFプロパティを取得する。
		 
		 * <P>
		 * @return ASB_TOF value
		 */
		public virtual int GetASB_TOF()
		{
			return m_iASB_TOF;
		}

		/*
		 * ASB_TOF プロパティを格納する。
		 * 
		 * @param ASB_TOF プロパティに設定する値
		 */
		public virtual void SetASB_TOF(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // The catch restores the whole snapshot rather than re-adding TOF's bits, so
                    // the used mask returns to exactly its value before the call.
                    m_iUsingASB &= ~m_iASB_TOF;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_TOF = iASB_Bit;
                m_iUsingASB |= m_iASB_TOF;
            }
		}

	

		/*
		 * ASB_BOFプロパティを取得する。
		 
		 * <P>
		 * @return ASB_BOF value
		 */
		public virtual int GetASB_BOF()
		{
			return m_iASB_BOF;
		}

		/*
		 * ASB_BOF プロパティを格納する。
		 * 
		 * @param ASB_BOF プロパティに設定する値
		 */
		public virtual void SetASB_BOF(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Reads of m_iASB_BOF through GetASB_BOF do not take this lock.
                    m_iUsingASB &= ~m_iASB_BOF;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_BOF = iASB_Bit;
                m_iUsingASB |= m_iASB_BOF;
            }
		}


        /*
		 * ASB_SelectSlip プロパティを取得する。
		
		 * <P>
		 * @return ASB_SelectSlip value
		 */
		public virtual int GetASB_SelectSlip()
		{
			return m_iASB_SelectSlip;
		}

		/*
		 * ASB_SelectSlip プロパティを格納する。
		 * 
		 * @param ASB_SelectSlip プロパティに設定する値
		 */
		public virtual void SetASB_SelectSlip(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // SelectSlip takes part in the same used mask as the journal and receipt
                    // conditions, so a slip bit cannot also be used for a receipt condition.
                    m_iUsingASB &= ~m_iASB_SelectSlip;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_SelectSlip = iASB_Bit;
                m_iUsingASB |= m_iASB_SelectSlip;
            }
		}

		/*
		 * ASB_PrintableSlip プロパティを取得する。
		
		 * <P>
		 * @return ASB_PrintableSlip value
		 */
        public virtual int GetASB_PrintableSlip()
		{
			return m_iASB_PrintableSlip;
		}

		/*
		 * ASB_PrintableSlip プロパティを格納する。
		 * 
		 * @param ASB_PrintableSlip プロパティに設定する値
		 */
        public virtual void SetASB_PrintableSlip(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // If the check throws, m_iASB_PrintableSlip keeps its previous value; the
                    // assignment below runs only on success.
                    m_iUsingASB &= ~m_iASB_PrintableSlip;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_PrintableSlip = iASB_Bit;
                m_iUsingASB |= m_iASB_PrintableSlip;
            }
		}


		/*
		 * ASB_Vali プロパティを取得する。
		
		 * <P>
		 * @return ASB_Vali value
		 */
		public virtual int GetASB_Vali()
		{
			return m_iASB_Vali;
		}

		/*
		 * ASB_Vali プロパティを格納する。
		 * 
		 * @param ASB_Vali プロパティに設定する値
		 */
		public virtual void SetASB_Vali(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Vali is checked like the others even though its field has no descriptive
                    // comment.
                    m_iUsingASB &= ~m_iASB_Vali;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_Vali = iASB_Bit;
                m_iUsingASB |= m_iASB_Vali;
            }
		}

		/*
		 * ASB_Ejection プロパティを取得する。
		
		 * <P>
		 * @return ASB_Ejection value
		 */
        public virtual int GetASB_Ejection()
		{
			return m_iASB_Ejection;
		}

		/*
		 * ASB_Ejection プロパティを格納する。
		 * 
		 * @param ASB_Ejection プロパティに設定する値
		 */
        public virtual void SetASB_Ejection(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // A value sharing even one bit with another property, such as 0x11 when 0x01
                    // is taken, is rejected as a whole; nothing is partly applied.
                    m_iUsingASB &= ~m_iASB_Ejection;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_Ejection = iASB_Bit;
                m_iUsingASB |= m_iASB_Ejection;
            }
		}


		/*
		 * ASB_SelectVali  プロパティを取得する。
		
		 * <P>
		 * @return ASB_SelectVali value
		 */
		public virtual int GetASB_SelectVali()
		{
			return m_iASB_SelectVali;
		}

		/*
		 * ASB_SelectVali  プロパティを格納する。
		 * 
		 * @param ASB_SelectVali プロパティに設定する値
		 */
		public virtual void SetASB_SelectVali(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Same clear, check, restore-or-commit steps, applied to SelectVali's mask.
                    m_iUsingASB &= ~m_iASB_SelectVali;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_SelectVali = iASB_Bit;
                m_iUsingASB |= m_iASB_SelectVali;
            }
		}

		/*
		 * ASB_PrintableVali プロパティを取得する。
		
		 * <P>
		 * @return ASB_PrintableVali value
		 */
		public virtual int GetASB_PrintableVali()
		{
			return m_iASB_PrintableVali;
		}

		/*
		 * ASB_PrintableVali プロパティを格納する。
		 * 
		 * @param ASB_PrintableVali プロパティに設定する値
		 */
		public virtual void SetASB_PrintableVali(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // After success m_iUsingASB again equals the OR of all checked ASB masks, as
                    // it did before the call.
                    m_iUsingASB &= ~m_iASB_PrintableVali;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_PrintableVali = iASB_Bit;
                m_iUsingASB |= m_iASB_PrintableVali;
            }
		}



		/*
		 * ASB_WaitInsertion プロパティを取得する。
		 
		 * <P>
		 * @return ASB_WaitInsertion value
		 */
		public virtual int GetASB_WaitInsertion()
		{
			return m_iASB_WaitInsertion;
		}

		/*
		 * ASB_WaitInsertion プロパティを格納する。
		 * 
		 * @param ASB_WaitInsertion プロパティに設定する値
		 */
        public virtual void SetASB_WaitInsertion(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // With the used mask at 0x0F, WaitInsertion set to 0x10 passes (0x0F & 0x10 =
                    // 0), but 0x18 fails on bit 0x08.
                    m_iUsingASB &= ~m_iASB_WaitInsertion;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_WaitInsertion = iASB_Bit;
                m_iUsingASB |= m_iASB_WaitInsertion;
            }
		}



		/*
		 * ASB_WaitRemoval プロパティを取得する。
		 
		 * <P>
		 * @return ASB_WaitRemoval value
		 */
		public virtual int GetASB_WaitRemoval()
		{
			return m_iASB_WaitRemoval;
		}

		/*
		 * ASB_WaitRemoval プロパティを格納する。
		 * 
		 * @param ASB_WaitRemoval プロパティに設定する値
		 */
		public virtual void SetASB_WaitRemoval(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // The lock is held across the throw, so a concurrent setter never sees the
                    // mask with WaitRemoval's bits cleared.
                    m_iUsingASB &= ~m_iASB_WaitRemoval;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_WaitRemoval = iASB_Bit;
                m_iUsingASB |= m_iASB_WaitRemoval;
            }
        }



		/*
		 * ASB_Card プロパティを取得する。
		
		 * <P>
		 * @return ASB_Card value
		 */
		public virtual int GetASB_Card()
		{
			return m_iASB_Card;
		}

		/*
		 * ASB_Card プロパティを格納する。
		 * 
		 * @param ASB_Card プロパティに設定する値
		 */
		public virtual void SetASB_Card(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // Card's bits join the same used mask as the printer conditions, so a card
                    // condition cannot share a bit with one of them.
                    m_iUsingASB &= ~m_iASB_Card;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_Card = iASB_Bit;
                m_iUsingASB |= m_iASB_Card;
            }
		}

		/*
		 * ASB_PaperWidth プロパティを取得する。
		
		 * <P>
		 * @return ASB_PaperWidth value
		 */
		public virtual int GetASB_PaperWidth()
		{
			return m_iASB_PaperWidth;
		}

		/*
		 * ASB_PaperWidth プロパティを格納する。
		 * 
		 * @param ASB_PaperWidth プロパティに設定する値
		 */
		public virtual void SetASB_PaperWidth(int iASB_Bit)
		{
            lock (this)
            {
                int iRetUsingASB = m_iUsingASB;
                try
                {
                    // PaperWidth is the last setter that joins the overlap check; the ASB setters
                    // after it store their value directly.
                    m_iUsingASB &= ~m_iASB_PaperWidth;

                    ConfirmASBBits(iASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingASB = iRetUsingASB;
                    throw e;
                }

                m_iASB_PaperWidth = iASB_Bit;
                m_iUsingASB |= m_iASB_PaperWidth;
            }
		}
        /*
                 * ASB_SlipNearEnd プロパティを取得する。
                
                 * <P>
                 * @return ASB_SlipNearEnd value
                 */
        public virtual int GetASB_SlipNearEnd()
        {
            return m_iASB_SlipNearEnd;
        }

        /*
         * ASB_SlipNearEnd プロパティを格納する。
         * 
         * @param ASB_SlipNearEnd プロパティに設定する値
         */
        public virtual void SetASB_SlipNearEnd(int iASB_Bit)
        {
            lock (this)
            {
                // Stored without ConfirmASBBits and without touching m_iUsingASB, so this mask may
                // share bits with any checked ASB property, and the checked setters do not see
                // these bits as used.
                m_iASB_SlipNearEnd = iASB_Bit;
            }
        }

        /*
                 * ASB_LabelRemoval プロパティを取得する。
                
                 * <P>
                 * @return ASB_LabelRemoval value
                 */
        public virtual int GetASB_LabelRemoval()
        {
            return m_iASB_LabelRemoval;
        }

        /*
         * ASB_LabelRemoval プロパティを格納する。
         * 
         * @param ASB_LabelRemoval プロパティに設定する値
         */
        public virtual void SetASB_LabelRemoval(int iASB_Bit)
        {
            lock (this)
            {
                // Plain store under the lock; the value is never checked and never added to the
                // used mask.
                m_iASB_LabelRemoval = iASB_Bit;
            }
        }

        /*
                 * ASB_PaperTakenSensorStatus プロパティを取得する。
                
                 * <P>
                 * @return ASB_PaperTakenSensorStatus value
                 */
        public virtual int GetASB_PaperTakenSensorStatus()
        {
            return m_iASB_Paper_Taken_Sensor_Status;
        }

        /*
         * ASB_PaperTakenSensorStatus プロパティを格納する。
         * 
         * @param ASB_PaperTakenSensorStatus プロパティに設定する値
         */
        public virtual void SetASB_PaperTakenSensorStatus(int iASB_Bit)
        {
            lock (this)
            {
                // Any value is accepted, including one that overlaps a checked ASB mask, and the
                // used mask is left as it is.
                m_iASB_Paper_Taken_Sensor_Status = iASB_Bit;
            }
        }

        /*
                 * ASB_PaperTakenSensorStatusState プロパティを取得する。
                
                 * <P>
                 * @return ASB_PaperTakenSensorStatusState value
                 */
        public virtual int GetASB_PaperTakenSensorStatusState()
        {
            return m_iASB_Paper_Taken_Sensor_Status_State;
        }

        /*
         * ASB_PaperTakenSensorStatusState プロパティを格納する。
         * 
         * @param ASB_PaperTakenSensorStatusState プロパティに設定する値
         */
        public virtual void SetASB_PaperTakenSensorStatusState(int iASB_Bit)
        {
            lock (this)
            {
                // Plain store like the other unchecked ASB setters; its backing field has no
                // descriptive comment.
                m_iASB_Paper_Taken_Sensor_Status_State = iASB_Bit;
            }
        }

        /*
                 * ASB_LabelPeeler プロパティを取得する。
                
                 * <P>
                 * @return ASB_LabelPeeler value
                 */
        public virtual int GetASB_LabelPeeler()
        {
            return m_iASB_LabelPeeler;
        }

        /*
         * ASB_LabelPeeler プロパティを格納する。
         * 
         * @param ASB_LabelPeeler プロパティに設定する値
         */
        public virtual void SetASB_LabelPeeler(int iASB_Bit)
        {
            lock (this)
            {
                // Plain store; LabelPeeler bits are not tracked in m_iUsingASB.
                m_iASB_LabelPeeler = iASB_Bit;
            }
        }

        //ExtRealtimeStatus_MICR_SelectMICR
        //データ要求により終端状態になる場合のExtRealtimeStatusビットを指定する


		/*
		 * ExtASB_SelectMICR プロパティを取得する。
		
		 * <P>
		 * @return ExtASB_SelectMICR value
		 */
        public virtual int GetExtASB_SelectMICR()
		{
			return m_iExtASB_SelectMICR;
		}

		/*
		 * ExtASB_SelectMICR プロパティを格納する。
		 * 
		 * @param ExtASB_SelectMICR プロパティに設定する値
		 */
        public virtual void SetExtASB_SelectMICR(int iExtASB_Bit)
		{
            lock (this)
            {
                int iRetUsingExtASB = m_iUsingExtASB;
                try
                {
                    // ExtASB setters use m_iUsingExtASB and ConfirmExtASBBits instead of the ASB
                    // pair, so ExtASB masks are checked only against each other. SelectMICR may
                    // take 0x01 even while ASB_Offline also holds 0x01.
                    m_iUsingExtASB &= ~m_iExtASB_SelectMICR;

                    ConfirmExtASBBits(iExtASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    // Restores the ExtASB snapshot, putting SelectMICR's old bits back in the used
                    // mask.
                    m_iUsingExtASB = iRetUsingExtASB;
                    throw e;
                }

                // Reached only when no other ExtASB property owns any bit of the new value.
                m_iExtASB_SelectMICR = iExtASB_Bit;
                m_iUsingExtASB |= m_iExtASB_SelectMICR;
            }
		}


		/*
		 * ExtASB_SelectCard プロパティを取得する。
		
		 * <P>
		 * @return ExtASB_SelectCard value
		 */
		public virtual int GetExtASB_SelectCard()
		{
			return m_iExtASB_SelectCard;
		}

		/*
		 * ExtASB_SelectCard プロパティを格納する。
		 * 
		 * @param ExtASB_SelectCard プロパティに設定する値
		 */
		public virtual void SetExtASB_SelectCard(int iExtASB_Bit)
		{
            lock (this)
            {
                int iRetUsingExtASB = m_iUsingExtASB;
                try
                {
                    // The lock is the same instance lock the ASB setters use, so ExtASB and ASB
                    // updates are serialized together even though their masks are separate.
                    m_iUsingExtASB &= ~m_iExtASB_SelectCard;

                    ConfirmExtASBBits(iExtASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingExtASB = iRetUsingExtASB;
                    throw e;
                }

                m_iExtASB_SelectCard = iExtASB_Bit;
                m_iUsingExtASB |= m_iExtASB_SelectCard;
            }
		}


        /*
		 * ExtASB_SelectReverse プロパティを取得する。
		
		 * <P>
		 * @return ExtASB_SelectReverse value
		 */
        public virtual int GetExtASB_SelectReverse()
		{
			return m_iExtASB_SelectReverse;
		}

        /*
		 * ExtASB_SelectReverse プロパティを格納する。
		 * 
		 * @param ExtASB_SelectReverse プロパティに設定する値
		 */
        public virtual void SetExtASB_SelectReverse(int iExtASB_Bit)
		{
            lock (this)
            {
                int iRetUsingExtASB = m_iUsingExtASB;
                try
                {
                    // With SelectMICR at 0x01 and SelectCard at 0x02, SelectReverse set to 0x03
                    // throws -1004, while 0x04 passes and makes the ExtASB used mask 0x07.
                    m_iUsingExtASB &= ~m_iExtASB_SelectReverse;

                    ConfirmExtASBBits(iExtASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingExtASB = iRetUsingExtASB;
                    throw e;
                }

                m_iExtASB_SelectReverse = iExtASB_Bit;
                m_iUsingExtASB |= m_iExtASB_SelectReverse;
            }
		}

        /*
		 * ExtASB_OfflineExecute プロパティを格納する。
		 * 
		 * @param ExtASB_OfflineExecute プロパティに設定する値
		 */
        public virtual void SetExtASB_OfflineExecute(int iExtASB_Bit)
        {
            lock (this)
            {
                int iRetUsingExtASB = m_iUsingExtASB;
                try
                {
                    // Same clear, check, restore-or-commit steps over the ExtASB used mask.
                    m_iUsingExtASB &= ~m_iExtASB_OfflineExecute;

                    ConfirmExtASBBits(iExtASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingExtASB = iRetUsingExtASB;
                    throw e;
                }

                // Passing 0 releases every bit OfflineExecute held in the ExtASB used mask.
                m_iExtASB_OfflineExecute = iExtASB_Bit;
                m_iUsingExtASB |= m_iExtASB_OfflineExecute;
            }
        }
        /*
		 * ExtASB_OfflineExecute プロパティを取得する。
		 * 
		 * @return ExtASB_OfflineExecute value
		 */
        public virtual int GetExtASB_OfflineExecute()
        {
            return m_iExtASB_OfflineExecute;
        }


        /// <summary>
        /// Checked against the ExtASB used mask like the other ExtASB setters; a clash throws -1004
        /// and leaves the field and mask unchanged.
        /// </summary>
        public virtual void SetExtASB_RecOffline(int iExtASB_Bit)
        {
            lock (this)
            {
                int iRetUsingExtASB = m_iUsingExtASB;
                try
                {
                    m_iUsingExtASB &= ~m_iExtASB_RecOffline;

                    ConfirmExtASBBits(iExtASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingExtASB = iRetUsingExtASB;
                    throw e;
                }

                m_iExtASB_RecOffline = iExtASB_Bit;
                m_iUsingExtASB |= m_iExtASB_RecOffline;
            }
        }

        /// <summary>
        /// Returns the last value accepted by SetExtASB_RecOffline, or 0 if none was.
        /// </summary>
        public virtual int GetExtASB_RecOffline()
        {
            return m_iExtASB_RecOffline;
        }


        /// <summary>
        /// Same checked sequence as SetExtASB_RecOffline, so the two offline masks cannot share a
        /// bit with each other or with any other checked ExtASB mask.
        /// </summary>
        public virtual void SetExtASB_SlpOffline(int iExtASB_Bit)
        {
            lock (this)
            {
                int iRetUsingExtASB = m_iUsingExtASB;
                try
                {
                    m_iUsingExtASB &= ~m_iExtASB_SlpOffline;

                    ConfirmExtASBBits(iExtASB_Bit);
                }
                catch (IllegalParameterException e)
                {
                    m_iUsingExtASB = iRetUsingExtASB;
                    throw e;
                }

                m_iExtASB_SlpOffline = iExtASB_Bit;
                m_iUsingExtASB |= m_iExtASB_SlpOffline;
            }
        }

        /// <summary>
        /// Returns the last value accepted by SetExtASB_SlpOffline, or 0 if none was.
        /// </summary>
        public virtual int GetExtASB_SlpOffline()
        {
            return m_iExtASB_SlpOffline;
        }

        /*
         * Device.CartridgeNumberプロパティを取得する。
         */
        public virtual int GetCartridgeNumber()
        {
            return m_iCartridgeNumber;
        }

        /*
         * メモリスイッチ.オフラインコマンド実行機能のON/OFFを格納する。
         */
        public virtual void SetOfflineCommandExecuteFunction(bool bOfflineCommandExecuteFunction)
        {
            // Stored without lock or validation; the value has no effect on any mask.
            m_bOfflineCommandExecuteFunction = bOfflineCommandExecuteFunction;
        }

        /*
         * メモリスイッチ.オフラインコマンド実行機能のON/OFFを取得する。
         * <P>
         * @return メモリスイッチ.オフラインコマンド実行機能のON/OFF
         */
        public virtual bool GetOfflineCommandExecuteFunction()
        {
            return m_bOfflineCommandExecuteFunction;
        }


        /*
         * メモリスイッチ.バッファクリア機能のON/OFFを格納する。
         */
        public virtual void SetBufferClearingFunction(bool bBufferClearingFunction)
        {
            // Plain store like the offline command flag; nothing in this class reads it except its
            // getter.
            m_bBufferClearingFunction = bBufferClearingFunction;
        }

        /*
         * メモリスイッチ.バッファクリア機能のON/OFFを取得する。
         * <P>
         * @return メモリスイッチ.バッファクリア機能のON/OFF
         */
        public virtual bool GetBufferClearingFunction()
        {
            return m_bBufferClearingFunction;
        }
        /*
         * IllegalParameterExceptionをスローする
         */
        protected virtual	void ConfirmASBBits(int iASB_Bit)
		{
			// Any shared bit fails. With m_iUsingASB at 0x0C, a value of 0x04 gives 0x04 and
			// throws, while 0x03 gives 0 and passes. The method changes no state, so callers must
			// remove their own bits from the mask before calling it.
			if((m_iUsingASB & iASB_Bit) != 0)
			{
				throw new IllegalParameterException(-1004, "");
			}
		}

		/*
		 * IllegalParameterExceptionをスローする
		 */
		protected virtual	void ConfirmExtASBBits(int iExtASB_Bit)
		{
			// Same test over m_iUsingExtASB; it never looks at the ASB used mask.
			if((m_iUsingExtASB & iExtASB_Bit) != 0)
			{
				throw new IllegalParameterException(-1004, "");
			}
		}


        //ASB_Offline
        //オフラインにより終端状態になる場合のASBビットを指定する
        private int m_iASB_Offline = 0;

		//ASB_Cover
		//カバーオープンにより終端状態になる場合のASBビットを指定する
		private int m_iASB_Cover = 0;

        //ASB_PaperFeed
        //用紙送り途中により終端状態になる場合のASBビットを指定する
        private int m_iASB_PaperFeed = 0;

        //ASB_WaitOnline
        //プリンタ枠待ちにより終端状態になる場合のASBビットを指定する
        private int m_iASB_WaitOnline = 0;

        //ASB_FeedButton
        //紙送りスイッチによって終端状態になる場合のASBビットを指定する
        private int m_iASB_FeedButton = 0;

        //ASB_Mechanical
        //メカニカルエラーにより終端状態になる場合のASBビットを指定する
        private int m_iASB_Mechanical = 0;

        //ASB_Autocutter
        //オートカッタエラーにより終端状態になる場合のASBビットを指定する
        private int m_iASB_Autocutter = 0;

        //ASB_UnRecoverable
        //回復不可能エラーにより終端状態になる場合のASBビットを指定する
       private int m_iASB_UnRecoverable = 0;

        //ASB_Automatically
        //オートレスポンスによって終端状態になる場合のASBビットを指定する
        private int m_iASB_Automatically = 0;

        //ASB_JrnNearEnd
        //ジャーナル用紙ニアエンプティ検出により終端状態になる場合のASBビットを指定する
        private int m_iASB_JrnNearEnd = 0;

        //ASB_JrnEnd
        //ジャーナル用紙エンプティ検出により終端状態になる場合のASBビットを指定する
        private int m_iASB_JrnEnd = 0;

        //ASB_RecNearEnd
        //レシート用紙ニアエンプティにより終端状態になる場合のASBビットを指定する
        private int m_iASB_RecNearEnd = 0;

        //ASB_RecEnd
        //レシート用紙エンプティにより終端状態になる場合のASBビットを指定する
        private int m_iASB_RecEnd = 0;

        //ASB_TOF
        //レシートのトップマージン動作によって終端状態になる場合のASBビットを指定する
        private int m_iASB_TOF = 0;

        //ASB_BOF
        //伝票の原点復帰動作によって終端状態になる場合のASBビットを指定する
        private int m_iASB_BOF = 0;

        //ASB_SelectSlip
        //伝票動作により終端状態になる場合のASBビットを指定する
        private int m_iASB_SelectSlip = 0;

        //ASB_PrintableSlip
        //伝票印字開始により終端状態になる場合のASBビットを指定する
        private int m_iASB_PrintableSlip = 0;

        //ASB_Vali
        private int m_iASB_Vali = 0;

        //ASB_Ejection
        //伝票位置にて終端状態になる場合のASBビットを指定する
        private int m_iASB_Ejection = 0;

        //ASB_SelectVali
        //電子ジャーナル動作により終端状態になる場合のASBビットを指定する
        private int m_iASB_SelectVali = 0;

        //ASB_PrintableVali
        //電子ジャーナル原点復帰動作によって終端状態になる場合のASBビットを指定する
        private int m_iASB_PrintableVali = 0;

        //ASB_WaitInsertion
        //カード挿入待ち状態から開始された終端状態になる場合のASBビットを指定する
        private int m_iASB_WaitInsertion = 0;

        //ASB_WaitRemoval
        //カード取り出し待ち状態から開始された終端状態になる場合のASBビットを指定する
        private int m_iASB_WaitRemoval = 0;

        //ASB_Card
        //カードリーダのパワーフェールセンサの状態が変化し終端状態になる場合のASBビットを指定する
        private int m_iASB_Card = 0;

        //ASB_PaperWidth
        private int m_iASB_PaperWidth = 0;

        //ASB_SlipNearEnd
        private int m_iASB_SlipNearEnd = 0;

        //ASB_Label
        //ラベル位置にて終端状態になる場合のASBビットを指定する
        private int m_iASB_LabelRemoval = 0;

        //ASB_Paper_Taken_Sensor_Status
        //用紙取出しセンサ検出により終端状態になる場合のASBビットを指定する
        private int m_iASB_Paper_Taken_Sensor_Status = 0;

        /// <summary>
        /// Read and written only through its own accessor pair, with no overlap check and no entry
        /// in m_iUsingASB.
        /// </summary>
        private int m_iASB_Paper_Taken_Sensor_Status_State = 0;

        //ASB_LabelPeeler
        //ラベルピーラー位置にて終端状態になる場合のASBビットを指定する
        private int m_iASB_LabelPeeler = 0;

        //データ要求により終端状態になる場合のExtRealtimeStatusビットを指定する
        //ExtRealtimeStatus_MICR_SelectMICR
        private int m_iExtASB_SelectMICR = 0;

        //ExtRealtimeStatus_MICR_SelectCard
        private int m_iExtASB_SelectCard = 0;

        //ExtRealtimeStatus_MICR_SelectReverse
        private int m_iExtASB_SelectReverse = 0;

        //ExtRealtimeStatus_MICR_ExcutingOfflineMode
        //プリンタがオフラインコマンド実行モードになったことによって、ステータス通知コマンド<1C UP RS P1>は、1バイト固定で、<08>から始まるステータス情報が返る。
        private int m_iExtASB_OfflineExecute = 0;


        /// <summary>
        /// Both offline ExtASB masks are checked against m_iUsingExtASB by their setters.
        /// </summary>
        private int m_iExtASB_RecOffline = 0;
        private int m_iExtASB_SlpOffline = 0;


        private int m_iCartridgeNumber = 0;
        /// <summary>
        /// SetCapPowerReporting lets only 0, 1 or 2 into this field.
        /// </summary>
        private int m_iCapPowerReporting = 0;

        // 使用されたASBビット
        protected int m_iUsingASB = 0;
        /// <summary>
        /// Union of the six checked ExtASB masks, kept apart from m_iUsingASB. Both used masks are
        /// protected, so subclasses can read or change them outside the setters.
        /// </summary>
        protected int m_iUsingExtASB = 0;

        /// <summary>
        /// Plain flags with no lock or validation.
        /// </summary>
        private bool m_bOfflineCommandExecuteFunction = false;
        private bool m_bBufferClearingFunction = false;


    }
}
