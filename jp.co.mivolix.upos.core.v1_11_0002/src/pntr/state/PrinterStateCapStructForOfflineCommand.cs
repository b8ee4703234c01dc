namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	/// <summary> Class that defines the Printer State Structure </summary>
	public class PrinterStateCapStructForOfflineCommand:PrinterStateCapStruct
	{
		// ASB status bit definition addition of for each module which is for management for Offline state [13200-27.5.2:2007/03/08]
		// state bit "ExtASB_OfflineExecute"
		private int m_iExtASB_OfflineExecute = 0;			// Offline command bit pattern for update ASB status　[13200-27.5.2:2007/03/08]
		// state bit "ExtASB_RecOffline"
		private int m_iExtASB_RecOffline = 0;					// ReciptStation Offline command bit pattern for update ASB status　[13200-27.5.2:2007/03/08]
		// state bit "ExtASB_SlpOffline"
		private int m_iExtASB_SlpOffline = 0;					// SlipStation Offline command bit pattern for update ASB status　[13200-27.5.2:2007/03/08]

		/// <summary> Method to set the updated status of "ExtASB_OfflineExecute" for acquiring the corresponding module of ASB. </summary>
		/// <param name="iExtASB_Bit">
		/// The updated status of "ExtASB_OfflineExecute" for acquiring the corresponding module of ASB. (Constant)
		/// </param>
		public virtual void  SetExtASB_OfflineExecute(int iExtASB_Bit)
		{
			// The clear, check and set steps below must happen as one unit. Otherwise another
			// setter could change m_iUsingExtASB halfway through.
			lock (this)
			{
				// Saved so that a rejected bit pattern leaves the shared mask exactly as it was
				// before the call.
				int iASBUsingTmp = m_iUsingExtASB;
				// This command's old bits are removed before the check. A new pattern that repeats
				// its own earlier bits is then not treated as a clash with itself.
				try
				{
					// erase updating bit of ASB "ExtASB_OfflineExecute" from management bit of ASB [13200-27.5.3-2007/03/08]
					m_iUsingExtASB &= (~ m_iExtASB_OfflineExecute);
					// register for updating ASB or not?　[13200-27.5.3-2007/03/08]
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (IllegalParameterException e)
				{
					// Puts the old bits back, and the exception is passed on.
					// m_iExtASB_OfflineExecute was not changed yet, so the object keeps its
					// earlier state.
					m_iUsingExtASB = iASBUsingTmp;
					throw e;
				}
				
				// registration of bit for updating ASB [13200-27.5.3-2007/03/08]
				m_iExtASB_OfflineExecute = iExtASB_Bit;
				// update bit of ASB into management bit of ASB
				//            [13200-27.5.3-2007/03/08]
				m_iUsingExtASB |= m_iExtASB_OfflineExecute;
			}
		}

		/// <summary> Method to acquire the updated status of "ExtASB_OfflineExecute" for acquiring the corresponding module of ASB. </summary>
		/// <returns> The updated status of "ExtASB_OfflineExecute" for acquiring the corresponding module of ASB. (Constant)
		/// </returns>
		public virtual int GetExtASB_OfflineExecute()
		{
			// Gives the bit pattern last accepted by SetExtASB_OfflineExecute, or 0 if none has
			// been set.
			return m_iExtASB_OfflineExecute;
		}
		
		/// <summary> Method to set the updated status of "ExtASB_RecOffline" for acquiring the corresponding module of ASB. </summary>
		/// <param name="iExtASB_Bit">
		/// The updated status of "ExtASB_RecOffline" for acquiring the corresponding module of ASB. (Constant)
		/// </param>
		public virtual void  SetExtASB_RecOffline(int iExtASB_Bit)
		{
			// Follows the same rule as SetExtASB_OfflineExecute: old bits are cleared, the new
			// ones checked, and the mask rolled back if they are rejected. The difference is that
			// it works on the receipt-station pattern.
			lock (this)
			{
				int iASBUsingTmp = m_iUsingExtASB;
				try
				{
					// erase the updated bit of ASB "ExtASB_RecOffline" from the managemenet bit of ASB [13200-27.5.3-2007/03/08]
					m_iUsingExtASB &= (~ m_iExtASB_RecOffline);
					// judge whether register for updating ASB [13200-27.5.3-2007/03/08]
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (IllegalParameterException e)
				{
					// Restores the mask from before the call, so a failed set changes nothing.
					m_iUsingExtASB = iASBUsingTmp;
					throw e;
				}
				
				// [13200-27.5.3-2007/03/08]
				m_iExtASB_RecOffline = iExtASB_Bit;
				// update the register bit of ASB into management bit of ASB
				m_iUsingExtASB |= m_iExtASB_RecOffline;
			}
		}
		
		/// <summary> Method to acquire the updated status of "ExtASB_RecOffline" for acquiring the corresponding module of ASB. </summary>
		/// <returns> The updated status of "ExtASB_RecOffline" for acquiring the corresponding module of ASB. (Constant)
		/// </returns>
		public virtual int GetExtASB_RecOffline()
		{
			// Gives 0 until a pattern for the receipt station has been accepted.
			return m_iExtASB_RecOffline;
		}
		
		/// <summary> Method to set the updated status of "ExtASB_SlpOffline" for acquiring the corresponding module of ASB. </summary>
		/// <param name="iExtASB_Bit">
		/// The updated status of "ExtASB_SlpOffline" for acquiring the corresponding module of ASB. (Constant)
		/// </param>
		public virtual void  SetExtASB_SlpOffline(int iExtASB_Bit)
		{
			// Works the same way for the slip-station pattern. The bits of all three offline
			// commands and the other users are held together in m_iUsingExtASB.
			lock (this)
			{
				int iASBUsingTmp = m_iUsingExtASB;
				try
				{
					// erase the updated bit of ASB "ExtASB_SlpOffline" from the managemenet bit of ASB [13200-27.5.3-2007/03/08]
					m_iUsingExtASB &= (~ m_iExtASB_SlpOffline);
					// judge whether register for updating ASB [13200-27.5.3-2007/03/08]
					ConfirmExtASBBits(iExtASB_Bit);
				}
				catch (IllegalParameterException e)
				{
					// Restores the mask from before the call, so a failed set changes nothing.
					m_iUsingExtASB = iASBUsingTmp;
					throw e;
				}
				
				// [13200-27.5.3-2007/03/08]
				m_iExtASB_SlpOffline = iExtASB_Bit;
				// update the register bit of ASB into management bit of ASB
				m_iUsingExtASB |= m_iExtASB_SlpOffline;
			}
		}

		/// <summary> Method to acquire the updated status of "ExtASB_SlpOffline" for acquiring the corresponding module of ASB. </summary>
		/// <returns> The updated status of "ExtASB_SlpOffline" for acquiring the corresponding module of ASB. (Constant)
		/// </returns>
		public virtual int GetExtASB_SlpOffline()
		{
			// Gives 0 until a pattern for the slip station has been accepted.
			return m_iExtASB_SlpOffline;
		}
	}
}
