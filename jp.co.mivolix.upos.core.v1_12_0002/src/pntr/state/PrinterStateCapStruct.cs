using System;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state {
	/// <summary> <p>Holds stateus information per printer type.</p>
	/// </summary>
	/// <since> Version 1.00 </since>
	public class PrinterStateCapStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		// Written for core v1_12_0002 from this class's own use: the power reporting capabilities SetCapPowerReporting
		// accepts (UPOS PR_NONE, PR_STANDARD, PR_ADVANCED). Nested here so that it does not hide POS for .NET's
		// PowerReporting from the files that import this namespace.
		private class PowerReporting
		{
			public const int FPTR_PR_NONE = 0;
			public const int OPOS_PR_STANDARD = 1;
			public const int OPOS_PR_ADVANCED = 2;
		}

		/// <summary><p>The status of ASB bit.</p> </summary>
		private int m_iASB_Offline = 0;
		private int m_iASB_Cover = 0;
		private int m_iASB_PaperFeed = 0;
		private int m_iASB_WaitOnline = 0;
		private int m_iASB_FeedButton = 0;
		private int m_iASB_Mechanical = 0;
		private int m_iASB_Autocutter = 0;
		private int m_iASB_UnRecoverable = 0;
		private int m_iASB_Automatically = 0;
		private int m_iASB_JrnNearEnd = 0;
		private int m_iASB_JrnEnd = 0;
		private int m_iASB_RecNearEnd = 0;
		private int m_iASB_RecEnd = 0;
		private int m_iASB_TOF = 0;
		private int m_iASB_BOF = 0;
		private int m_iASB_SelectSlip = 0;
		private int m_iASB_PrintableSlip = 0;
		private int m_iASB_Vali = 0;
		private int m_iASB_Ejection = 0;
		private int m_iASB_SelectVali = 0;
		private int m_iASB_PrintableVali = 0;
		private int m_iASB_WaitInsertion = 0;
		private int m_iASB_WaitRemoval = 0;
		private int m_iASB_Card = 0;
		private int m_iASB_PaperWidth = 0;
		private int m_iASB_SlipNearEnd = 0;
		private int m_iASB_LabelRemoval = 0; /* Label Removal Detection*/
		private int m_iASB_LabelPeeler = 0;  /* Label Peeler Detection*/

		/// <summary><p>The status of extend ASB bit.</p> </summary>
		private int m_iExtASB_SelectMICR = 0;
		private int m_iExtASB_SelectCard = 0;
		private int m_iExtASB_SelectReverse = 0;
		private int m_iExtASB_OfflineExecute = 0;
		private int m_iExtASB_RecOffline = 0;
		private int m_iExtASB_SlpOffline = 0;

		/// <summary><p>Number of cartridge</p> </summary>
		private int m_iCartridgeNumber = 0;

		/// <summary><p>Support power report</p> </summary>
		private int m_iCapPowerReporting = PowerReporting.FPTR_PR_NONE;

		/// <summary><p>Function processing of OfflineCommandExecute method</p> </summary>
		private bool m_bOfflineCommandExecuteFunction = false;

		/// <summary><p>Contain the informatio whitch flag is beeing used.</p> </summary>
		protected int m_iUsingASB = 0;
		protected int m_iUsingExtASB = 0;

		/// <summary><p>The default constructor.</p> </summary>
		/// <since> Version 1.00 </since>
		public PrinterStateCapStruct() : base()
		{
		}

		/// <summary><p>Get the support information of a power report.</p></summary>
		/// <returns>.Power reporting function</returns>
		/// <since> Version 1.00 </since>
		public virtual int GetCapPowerReporting()
		{
			// Returns the value stored by SetCapPowerReporting, or FPTR_PR_NONE if it was never
			// set.
			return m_iCapPowerReporting;
		}

		/// <summary><p>Setting support information of a power report.</p></summary>
		/// <param name = "iCapability"> .Power reporting function</param>
		/// <since> Version 1.00 </since>
		public virtual void SetCapPowerReporting(int iCapability)
		{
			// Only the three listed power-reporting values are accepted. Any other value throws
			// and leaves the stored capability unchanged.
			switch (iCapability)
			{
                case PowerReporting.FPTR_PR_NONE:
                case PowerReporting.OPOS_PR_STANDARD:
                case PowerReporting.OPOS_PR_ADVANCED:

					m_iCapPowerReporting = iCapability;
					break;

				default:

					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004); /* Illegal data */
			}
		}

		/// <summary><p>Get Number of cartridge.</p></summary>
		/// <returns>.Number of cartridge</returns>
		public virtual int GetCartridgeNumber()
		{
			return (m_iCartridgeNumber);
		}

		/// <summary><p>Setting Number of cartridge.</p></summary>
		/// <param name = "iCartridgeNumber"> .Number of cartridge</param>
		/// <since> Version 1.00 </since>
		public void SetCartridgeNumber(int iCartridgeNumber)
		{
			// No range check is done here. Any int, including zero or a negative value, is stored
			// as given.
			m_iCartridgeNumber = iCartridgeNumber;
		}

		/// <summary><p>set OfflineCommandExecuteFunction.</p></summary>
		/// <param name = "bOfflineCommandExecuteFunction"></param>
		/// <since> Version 1.00 </since>
		public virtual void SetOfflineCommandExecuteFunction(bool bOfflineCommandExecuteFunction)
		{
			m_bOfflineCommandExecuteFunction = bOfflineCommandExecuteFunction;
		}

		/// <summary><p>Get OfflineCommandExecuteFunction.</p></summary>
		/// <returns>true:Use false:Not use</returns>
		public virtual bool GetOfflineCommandExecuteFunction()
		{
			return m_bOfflineCommandExecuteFunction;
		}

		/// <summary><p>Get the status of ASB_Offline bit.</p></summary>
		/// <returns>request to shift to offline State</returns>
		/// <since> Version 1.00 </since>
		public virtual int GetASB_Offline()
		{
			return m_iASB_Offline;
		}

		/// <summary><p>Setting the status of ASB_Offline bit.</p></summary>
		/// <param name = "iASB_Bit"> request to shift to offline State</param>
		/// <since> Version 1.00 </since>
		public virtual void SetASB_Offline(int iASB_Bit)
		{
			// Every ASB setter locks this object so that reading, clearing, checking and re-adding
			// bits in m_iUsingASB is one step. The lock only works if every writer of m_iUsingASB
			// takes the same lock.
			lock (this)
			{
				// Snapshot of the used-bit mask, kept so it can be put back if the new bit
				// collides with another field.
				int iUsingASB = m_iUsingASB;

				try
				{
					// Releases this field's own old bits before the duplicate check. Without this
					// step, re-assigning the same value to the same field would count as a
					// collision with itself. Example: the mask is 0x0C and Offline holds 0x04.
					// Clearing gives 0x08. Setting Offline to 0x08 then throws, because Cover or
					// another field owns 0x08. Setting it to 0x10 passes, and the mask becomes
					// 0x18.
					m_iUsingASB &= ~m_iASB_Offline;
					// Throws if any bit of iASB_Bit is already owned by another ASB field. A value
					// of zero never throws, and it removes this field from the mask.
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					// Restores the snapshot so a rejected value does not leave this field's old
					// bits released in the mask.
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				// The field and the mask are only updated after the check passes, so a rejected
				// call changes neither.
				m_iASB_Offline = iASB_Bit;
				// The mask holds the union of all bits assigned through the checked setters. It is
				// the only record ConfirmASBBits uses to spot duplicates.
				m_iUsingASB |= m_iASB_Offline;
			}
		}

		/// <summary><p>Get the status of ASB_Cover bit.</p></summary>
		/// <returns>open cover request</returns>
		public virtual int GetASB_Cover()
		{
			return m_iASB_Cover;
		}

		/// <summary><p>Setting the status of ASB_Cover bit.</p></summary>
		/// <param name = "iASB_Bit"> open cover request</param>
		public void SetASB_Cover(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Cover;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Cover = iASB_Bit;
				m_iUsingASB |= m_iASB_Cover;
			}
		}

		/// <summary><p>Get the status of ASB_PaperFeed bit.</p></summary>
		/// <returns>status of paper insertion (for dot-impact printer)</returns>
		/// <since> Version 1.00 </since>
		public virtual int GetASB_PaperFeed()
		{
			return m_iASB_PaperFeed;
		}

		/// <summary><p>Setting the status of ASB_PaperFeed bit.</p></summary>
		/// <param name = "iASB_Bit"> status of paper insertion (for dot-impact printer)</param>
		/// <since> Version 1.00 </since>
		public virtual void SetASB_PaperFeed(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_PaperFeed;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_PaperFeed = iASB_Bit;
				m_iUsingASB |= m_iASB_PaperFeed;
			}
		}

		/// <summary><p>Get the status of ASB_WaitOnline bit.</p></summary>
		/// <returns>It is the request to shift to online from Wait Online(for thermal printer)</returns>
		public virtual int GetASB_WaitOnline()
		{
			return m_iASB_WaitOnline;
		}

		/// <summary><p>Setting the status of ASB_WaitOnline bit.</p></summary>
		/// <param name = "iASB_Bit"> . It is the request to shift to online from Wait Online
		/// (for thermal printer)</param>
		public virtual void SetASB_WaitOnline(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_WaitOnline;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_WaitOnline = iASB_Bit;
				m_iUsingASB |= m_iASB_WaitOnline;
			}
		}

		/// <summary><p>Get the status of ASB_FeedButton bit.</p></summary>
		/// <returns>is put on feed button</returns>
		public virtual int GetASB_FeedButton()
		{
			return m_iASB_FeedButton;
		}

		/// <summary><p>Setting the status of ASB_FeedButton bit.</p></summary>
		/// <param name = "iASB_Bit"> is put on feed button</param>
		public virtual void SetASB_FeedButton(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
				
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_FeedButton;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_FeedButton = iASB_Bit;
				m_iUsingASB |= m_iASB_FeedButton;
			}
		}

		/// <summary><p>Get the status of ASB_Mechanical bit.</p></summary>
		/// <returns>mechanical error</returns>
		public virtual int GetASB_Mechanical()
		{
			return m_iASB_Mechanical;
		}

		/// <summary><p>Setting the status of ASB_Mechanical bit.</p></summary>
		/// <param name = "iASB_Bit">mechanical error</param>
		public virtual void SetASB_Mechanical(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Mechanical;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Mechanical = iASB_Bit;
				m_iUsingASB |= m_iASB_Mechanical;
			}
		}

		/// <summary><p>Get the status of ASB_Autocutter bit.</p></summary>
		/// <returns>auto cutter error</returns>
		public virtual int GetASB_Autocutter()
		{
			return m_iASB_Autocutter;
		}

		/// <summary><p>Setting the status of ASB_Autocutter bit.</p></summary>
		/// <param name = "iASB_Bit">auto cutter error</param>
		public virtual void SetASB_Autocutter(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Autocutter;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Autocutter = iASB_Bit;
				m_iUsingASB |= m_iASB_Autocutter;
			}
		}

		/// <summary><p>Get the status of ASB_UnRecoverable bit.</p></summary>
		/// <returns>irrecoverable error</returns>
		public virtual int GetASB_UnRecoverable()
		{
			return m_iASB_UnRecoverable;
		}

		/// <summary><p>Setting the status of ASB_UnRecoverable bit.</p></summary>
		/// <param name = "iASB_Bit">irrecoverable error</param>
		public virtual void SetASB_UnRecoverable(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;

				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_UnRecoverable;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_UnRecoverable = iASB_Bit;
				m_iUsingASB |= m_iASB_UnRecoverable;
			}
		}

		/// <summary><p>Get the status of ASB_Automatically bit.</p></summary>
		/// <returns>automatically recoverable error</returns>
		public virtual int GetASB_Automatically()
		{
			return m_iASB_Automatically;
		}

		/// <summary><p>Setting the status of ASB_Automatically bit.</p></summary>
		/// <param name = "iASB_Bit">automatically recoverable error</param>
		public virtual void SetASB_Automatically(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Automatically;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Automatically = iASB_Bit;
				m_iUsingASB |= m_iASB_Automatically;
			}
		}

		/// <summary><p>Get the status of ASB_JrnNearEnd bit.</p></summary>
		/// <returns>journal paper near end</returns>
		public virtual int GetASB_JrnNearEnd()
		{
			return m_iASB_JrnNearEnd;
		}

		/// <summary><p>Setting the status of ASB_JrnNearEnd bit.</p></summary>
		/// <param name = "iASB_Bit">journal paper near end</param>
		public virtual void SetASB_JrnNearEnd(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_JrnNearEnd;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_JrnNearEnd = iASB_Bit;
				m_iUsingASB |= m_iASB_JrnNearEnd;
			}
		}

		/// <summary><p>Get the status of ASB_JrnEnd bit.</p></summary>
		/// <returns>journal paper end</returns>
		public virtual int GetASB_JrnEnd()
		{
			return m_iASB_JrnEnd;
		}

		/// <summary><p>Setting the status of ASB_JrnEnd bit.</p></summary>
		/// <param name = "iASB_Bit">journal paper end</param>
		public virtual void SetASB_JrnEnd(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_JrnEnd;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_JrnEnd = iASB_Bit;
				m_iUsingASB |= m_iASB_JrnEnd;
			}
		}

		/// <summary><p>Get the status of ASB_RecNearEnd bit.</p></summary>
		/// <returns>receipt paper nearly end</returns>
		public virtual int GetASB_RecNearEnd()
		{
			return m_iASB_RecNearEnd;
		}


		/// <summary><p>Setting the status of ASB_RecNearEnd bit.</p></summary>
		/// <param name = "iASB_Bit">receipt paper nearly end</param>
		public virtual void SetASB_RecNearEnd(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_RecNearEnd;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_RecNearEnd = iASB_Bit;
				m_iUsingASB |= m_iASB_RecNearEnd;
			}
		}

		/// <summary><p>Get the status of ASB_RecEnd bit.</p></summary>
		/// <returns>receipt paper end</returns>
		public virtual int GetASB_RecEnd()
		{
			return m_iASB_RecEnd;
		}

		/// <summary><p>Setting the status of ASB_RecEnd bit.</p></summary>
		/// <param name = "iASB_Bit">receipt paper end</param>
		public virtual void SetASB_RecEnd(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_RecEnd;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_RecEnd = iASB_Bit;
				m_iUsingASB |= m_iASB_RecEnd;
			}
		}

		/// <summary><p>Get the status of ASB_TOF bit.</p></summary>
		/// <returns>It is detecting Start Of Form</returns>
		public virtual int GetASB_TOF()
		{
			return m_iASB_TOF;
		}

		/// <summary><p>Setting the status of ASB_TOF bit.</p></summary>
		/// <param name = "iASB_Bit">It is detecting Start Of Form</param>
		public virtual void SetASB_TOF(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_TOF;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_TOF = iASB_Bit;
				m_iUsingASB |= m_iASB_TOF;
			}
		}

		/// <summary><p>Get the status of ASB_BOF bit.</p></summary>
		/// <returns>It is detecting Bottom Of Form</returns>
		public virtual int GetASB_BOF()
		{
			return m_iASB_BOF;
		}

		/// <summary><p>Setting the status of ASB_BOF bit.</p></summary>
		/// <param name = "iASB_Bit">It is detecting Bottom Of Form</param>
		public virtual void SetASB_BOF(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_BOF;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_BOF = iASB_Bit;
				m_iUsingASB |= m_iASB_BOF;
			}
		}

		/// <summary><p>Get the status of ASB_SelectSlip bit.</p></summary>
		/// <returns>slip mode</returns>
		public virtual int GetASB_SelectSlip()
		{
			return m_iASB_SelectSlip;
		}

		/// <summary><p>Setting the status of ASB_SelectSlip bit.</p></summary>
		/// <param name = "iASB_Bit">slip mode</param>
		public virtual void SetASB_SelectSlip(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_SelectSlip;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_SelectSlip = iASB_Bit;
				m_iUsingASB |= m_iASB_SelectSlip;
			}
		}

		/// <summary><p>Get the status of ASB_PrintableSlip bit.</p></summary>
		/// <returns>printable slip mode</returns>
		public virtual int GetASB_PrintableSlip()
		{
			return m_iASB_PrintableSlip;
		}

		/// <summary><p>Setting the status of ASB_PrintableSlip bit.</p></summary>
		/// <param name = "iASB_Bit">printable slip mode</param>
		public virtual void SetASB_PrintableSlip(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_PrintableSlip;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_PrintableSlip = iASB_Bit;
				m_iUsingASB |= m_iASB_PrintableSlip;
			}
		}

		/// <summary><p>Get the status of ASB_Vali bit.</p></summary>
		/// <returns>It is detecting valid bit</returns>
		public virtual int GetASB_Vali()
		{
			return m_iASB_Vali;
		}

		/// <summary><p>Setting the status of ASB_Vali bit.</p></summary>
		/// <param name = "iASB_Bit">It is detecting valid bit</param>
		public virtual void SetASB_Vali(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Vali;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Vali = iASB_Bit;
				m_iUsingASB |= m_iASB_Vali;
			}
		}

		/// <summary><p>Get the status of ASB_Ejection bit.</p></summary>
		/// <returns>waiting for vertification</returns>
		public virtual int GetASB_Ejection()
		{
			return m_iASB_Ejection;
		}

		/// <summary><p>Setting the status of ASB_Ejection bit.</p></summary>
		/// <param name = "iASB_Bit">waiting for vertification</param>
		public virtual void SetASB_Ejection(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Ejection;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Ejection = iASB_Bit;
				m_iUsingASB |= m_iASB_Ejection;
			}
		}

		/// <summary><p>Get the status of ASB_SelectVali bit.</p></summary>
		/// <returns>vertification mode</returns>
		public virtual int GetASB_SelectVali()
		{
			return m_iASB_SelectVali;
		}

		/// <summary><p>Setting the status of ASB_SelectVali bit.</p></summary>
		/// <param name = "iASB_Bit">vertification mode</param>
		public virtual void SetASB_SelectVali(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_SelectVali;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_SelectVali = iASB_Bit;
				m_iUsingASB |= m_iASB_SelectVali;
			}
		}

		/// <summary><p>Get the status of ASB_PrintableVali bit.</p></summary>
		/// <returns>printable vertification mode</returns>
		public virtual int GetASB_PrintableVali()
		{
			return m_iASB_PrintableVali;
		}

		/// <summary><p>Setting the status of ASB_PrintableVali bit.</p></summary>
		/// <param name = "iASB_Bit">printable vertification mode</param>
		public virtual void SetASB_PrintableVali(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_PrintableVali;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_PrintableVali = iASB_Bit;
				m_iUsingASB |= m_iASB_PrintableVali;
			}
		}

		/// <summary><p>Get the status of ASB_WaitInsertion bit.</p></summary>
		/// <returns>waiting for inserting validation</returns>
		public virtual int GetASB_WaitInsertion()
		{
			return m_iASB_WaitInsertion;
		}

		/// <summary><p>Setting the status of ASB_WaitInsertion bit.</p></summary>
		/// <param name = "iASB_Bit">waiting for inserting validation</param>
		public virtual void SetASB_WaitInsertion(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_WaitInsertion;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_WaitInsertion = iASB_Bit;
				m_iUsingASB |= m_iASB_WaitInsertion;
			}
		}

		/// <summary><p>Get the status of ASB_WaitRemoval bit.</p></summary>
		/// <returns>waiting for removal validation</returns>
		public virtual int GetASB_WaitRemoval()
		{
			return m_iASB_WaitRemoval;
		}

		/// <summary><p>Setting the status of ASB_WaitRemoval bit.</p></summary>
		/// <param name = "iASB_Bit">waiting for removal validation</param>
		public virtual void SetASB_WaitRemoval(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_WaitRemoval;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_WaitRemoval = iASB_Bit;
				m_iUsingASB |= m_iASB_WaitRemoval;
			}
		}

		/// <summary><p>Get the status of ASB_Card bit.</p></summary>
		/// <returns>detected the validation</returns>
		public virtual int GetASB_Card()
		{
			return m_iASB_Card;
		}

		/// <summary><p>Setting the status of ASB_Card bit.</p></summary>
		/// <param name = "iASB_Bit">detected the validation</param>
		public virtual void SetASB_Card(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_Card;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_Card = iASB_Bit;
				m_iUsingASB |= m_iASB_Card;
			}
		}

		/// <summary><p>Get the status of ASB_PaperWidth bit.</p></summary>
		/// <returns>Paper width</returns>
		public virtual int GetASB_PaperWidth()
		{
			return m_iASB_PaperWidth;
		}

		/// <summary><p>Setting the status of ASB_PaperWidth bit.</p></summary>
		/// <param name = "iASB_Bit">Paper width</param>
		public virtual void SetASB_PaperWidth(int iASB_Bit)
		{
			lock (this)
			{
				int iUsingASB = m_iUsingASB;
	
				try
				{
					// Same clear, check and restore pattern as SetASB_Offline.
					m_iUsingASB &= ~m_iASB_PaperWidth;
					ConfirmASBBits(iASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingASB = iUsingASB;
					throw eox;
				}

				m_iASB_PaperWidth = iASB_Bit;
				m_iUsingASB |= m_iASB_PaperWidth;
			}
		}
		
		/// <summary><p>Get the status of ASB_SlipNearEnd bit.</p></summary>
		/// <returns>slip paper nearly end</returns>
		public virtual int GetASB_SlipNearEnd()
		{
			return m_iASB_SlipNearEnd;
		}

		/// <summary><p>Setting the status of ASB_SlipNearEnd bit.</p></summary>
		/// <param name = "iASB_Bit">slip paper nearly end</param>
		public virtual void SetASB_SlipNearEnd(int iASB_Bit)
		{
			lock (this)
			{
				// This setter neither checks nor records its bits in m_iUsingASB. Its value can
				// overlap other ASB fields, and other fields can later take its bits without an
				// error.
				m_iASB_SlipNearEnd = iASB_Bit;
			}
		}

		/// <summary><p>Get the status of ASB_LabelRemoval bit.</p></summary>
		/// <returns>Label Removal Detection</returns>
		public virtual int GetASB_LabelRemoval()
		{
			return m_iASB_LabelRemoval;
		}

		/// <summary><p>Setting the status of ASB_LabelRemoval bit.</p></summary>
		/// <param name = "iASB_Bit">Label Removal Detection</param>
		public virtual void SetASB_LabelRemoval(int iASB_Bit)
		{
			lock (this)
			{
				// Like SlipNearEnd, this value is stored without a duplicate check and is not
				// added to m_iUsingASB.
				m_iASB_LabelRemoval = iASB_Bit;
			}
		}

		/// <summary><p>Get the status of ASB_LabelPeeler bit.</p></summary>
		/// <returns>Label Peeler Detection</returns>
		public virtual int GetASB_LabelPeeler()
		{
			return m_iASB_LabelPeeler;
		}

		/// <summary><p>Setting the status of ASB_LabelPeeler bit.</p></summary>
		/// <param name = "iASB_Bit">Label Peeler Detection</param>
		public virtual void SetASB_LabelPeeler(int iASB_Bit)
		{
			lock (this)
			{
				// Like SlipNearEnd, this value is stored without a duplicate check and is not
				// added to m_iUsingASB.
				m_iASB_LabelPeeler = iASB_Bit;
			}
		}

		/// <summary><p>Get the status of ExtASB_SelectMICR bit.</p></summary>
		/// <returns>.</returns>
		public virtual int GetExtASB_SelectMICR()
		{
			return m_iExtASB_SelectMICR;
		}
		

		/// <summary><p>Setting the status of ExtASB_SelectMICR bit.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <since>Version 1.00</since>
		public virtual void SetExtASB_SelectMICR(int iExtASB_Bit)
		{
			lock (this)
			{
				// Extended ASB bits are tracked in a separate mask. An extended bit may therefore
				// equal a plain ASB bit without conflict; only the extended fields are checked
				// against each other.
				int iUsingExtASB = m_iUsingExtASB;
	
				try
				{
					// Same clear, check and restore pattern as the ASB setters, applied to
					// m_iUsingExtASB.
					m_iUsingExtASB &= ~m_iExtASB_SelectMICR;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw eox;
				}
				m_iExtASB_SelectMICR = iExtASB_Bit;
				m_iUsingExtASB |= m_iExtASB_SelectMICR;
			}
		}

		/// <summary><p>Get the status of ExtASB_SelectCard bit.</p></summary>
		/// <returns>.</returns>
		public virtual int GetExtASB_SelectCard()
		{
			return m_iExtASB_SelectCard;
		}
		

		/// <summary><p>Setting the status of ExtASB_SelectCard bit.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <since>Version 1.00</since>
		public virtual void SetExtASB_SelectCard(int iExtASB_Bit)
		{
			lock (this)
			{
				int iUsingExtASB = m_iUsingExtASB;
	
				try
				{
					// Same clear, check and restore pattern as SetExtASB_SelectMICR.
					m_iUsingExtASB &= ~m_iExtASB_SelectCard;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw eox;
				}

				m_iExtASB_SelectCard = iExtASB_Bit;
				m_iUsingExtASB |= m_iExtASB_SelectCard;
			}
		}


		/// <summary><p>Get the status of ExtASB_SelectReverse bit.</p></summary>
		/// <returns>.</returns>
		public virtual int GetExtASB_SelectReverse()
		{
			return m_iExtASB_SelectReverse;
		}
		

		/// <summary><p>Setting the status of ExtASB_SelectReverse bit.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <since>Version 1.00</since>
		public virtual void SetExtASB_SelectReverse(int iExtASB_Bit)
		{
			lock (this)
			{
				int iUsingExtASB = m_iUsingExtASB;
	
				try
				{
					// Same clear, check and restore pattern as SetExtASB_SelectMICR.
					m_iUsingExtASB &= ~m_iExtASB_SelectReverse;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw eox;
				}

				m_iExtASB_SelectReverse = iExtASB_Bit;
				m_iUsingExtASB |= m_iExtASB_SelectReverse;
			}
		}


		/// <summary><p>Setting the status of ExtASB_OfflineExecute bit.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <since>Version 1.00</since>
		public virtual void SetExtASB_OfflineExecute(int iExtASB_Bit)
		{
			lock (this)
			{
				int iUsingExtASB = m_iUsingExtASB;
	
				try
				{
					// Same clear, check and restore pattern as SetExtASB_SelectMICR.
					m_iUsingExtASB &= ~m_iExtASB_OfflineExecute;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw eox;
				}

				m_iExtASB_OfflineExecute = iExtASB_Bit;
				m_iUsingExtASB |= m_iExtASB_OfflineExecute;
			}
		}


		/// <summary><p>Get the status of ExtASB_OfflineExecute bit.</p></summary>
		/// <returns>.</returns>
		public virtual int GetExtASB_OfflineExecute()
		{
			return m_iExtASB_OfflineExecute;
		}
		

		/// <summary><p>Setting the status of ExtASB_RecOffline bit.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <since>Version 1.00</since>
		public virtual void SetExtASB_RecOffline(int iExtASB_Bit)
		{
			lock (this)
			{
				int iUsingExtASB = m_iUsingExtASB;
	
				try
				{
					// Same clear, check and restore pattern as SetExtASB_SelectMICR.
					m_iUsingExtASB &= ~m_iExtASB_RecOffline;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw eox;
				}

				m_iExtASB_RecOffline = iExtASB_Bit;
				m_iUsingExtASB |= m_iExtASB_RecOffline;
			}
		}


		/// <summary><p>Get the status of ExtASB_RecOffline bit.</p></summary>
		/// <returns>.</returns>
		public virtual int GetExtASB_RecOffline()
		{
			return m_iExtASB_RecOffline;
		}
		

		/// <summary><p>Setting the status of ExtASB_SlpOffline bit.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <since>Version 1.00</since>
		public virtual void SetExtASB_SlpOffline(int iExtASB_Bit)
		{
			lock (this)
			{
				int iUsingExtASB = m_iUsingExtASB;
	
				try
				{
					// Same clear, check and restore pattern as SetExtASB_SelectMICR.
					m_iUsingExtASB &= ~m_iExtASB_SlpOffline;
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException eox)
				{
					m_iUsingExtASB = iUsingExtASB;
					throw eox;
				}

				m_iExtASB_SlpOffline = iExtASB_Bit;
				m_iUsingExtASB |= m_iExtASB_SlpOffline;
			}
		}


		/// <summary><p>Get the status of ExtASB_SlpOffline bit.</p></summary>
		/// <returns>.</returns>
		public virtual int GetExtASB_SlpOffline()
		{
			return m_iExtASB_SlpOffline;
		}
		

		/// <summary><p>Check if the bits duplicates.</p></summary>
		/// <param name = "iASB_Bit">.</param>
		/// <exception>jp.co.mivolix.uposcommon.IllegalParameterException if the bit is being used already.</exception>
		/// <since>Version 1.00</since>
		protected virtual void ConfirmASBBits(int iASB_Bit)
		{
			// Any shared bit counts as a duplicate, even if only one bit of a multi-bit value
			// overlaps. Example: with a used mask of 0x06 and a new value of 0x03, the result is
			// 0x02, which is not zero, so the call throws. Callers must have already removed the
			// field's own old bits, or re-setting a field to its current value would throw.
			if ( (m_iUsingASB & iASB_Bit) != 0 )
			{
				// Uses the negated code -1004, which differs from the 1004 thrown by
				// SetCapPowerReporting. Callers telling the two apart must match the sign.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1004, "");
			}
		}

		/// <summary><p>Check if the bits duplicates.</p></summary>
		/// <param name = "iExtASB_Bit">.</param>
		/// <exception>jp.co.mivolix.uposcommon.IllegalParameterException if the bit is being used already.</exception>
		/// <since>Version 1.00</since>
		protected virtual void ConfirmExtASBBits(int iExtASB_Bit)
		{
			// Same overlap rule as ConfirmASBBits, checked against the extended-bit mask only.
			if ( (m_iUsingExtASB & iExtASB_Bit) != 0 )
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1004, "");
			}
		}

		// Added from core v1_14_0001T1's copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/printerStateCapStruct.cs):
		// the memory switch's buffer clearing function that the printer state (CommonPrinterState, taken over from
		// there) asks for; no initialization of this core sets it.
		private bool m_bBufferClearingFunction = false;

		public virtual bool GetBufferClearingFunction()
		{
			return m_bBufferClearingFunction;
		}
	}
}
