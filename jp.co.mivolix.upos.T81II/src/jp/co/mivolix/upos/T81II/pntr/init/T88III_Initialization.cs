using System;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;


namespace jp.co.mivolix.upos.T81II.pntr.init
{
	// 
	/// <summary>
	/// This class is a subordinate class of <c>PrinterInitializer</c>.
	/// This is specialized for initialization processing of T88III printer.
	/// </summary>
	/// 
	public class T88III_Initialization : T88II_Initialization
	{
		/// <summary>
		/// This holds the authentication result. GetDeviceSetting(-1) returns it, and it stays true
		/// unless a check is run and fails.
		/// </summary>
		private bool m_bFlag = true;

		// 
		/// <summary>
		/// Constructor (This method doen't do anything)
		/// </summary>
		///
		public T88III_Initialization() 
		{
		}

    	#region  Implementation of abstract method of Basic Class

		///
		/// <summary>
		/// Firmware is analyzed.
		/// </summary>
		///
		protected override void AnalyzeFirmwareVersionByID() 
		{
			// Since T88III does not support DipSW, do nothing.
		}

		///
		/// <summary>
		/// Device is initialized.
		/// </summary>
		/// <remarks>Since responses, excluding self-certification responses, are received by the receive thread as normal responses, data to be received as self-certification responses is received by mistake, exclusion control regulation.</remarks>
		///
		protected override void InitializePOSPrinter() 
		{
			// Common initialize process
			base.InitializePOSPrinter();

			// Authentication of device " MIVOLIX "
			m_bFlag = true;
			// The check uses the runtime type name, so subclasses whose type names do not contain
			// this name skip it.
			if (this.GetType().ToString().IndexOf("T88III_Initialization") != -1) 
			{
				if (m_strDeviceName != null)
				{
					if (m_strDeviceName == "TM-T88IV") 
					{
						Random rnd = new Random();
						// Masking with 0x7F7F keeps two 7-bit bytes. When the value is a multiple
						// of 10, the check runs, roughly one start in ten.
						int nRange = rnd.Next() & 0x7F7F;

						if (nRange % 10 == 0)
						{
							Verifiability verify = new Verifiability();
							// After this mask the value fits in 8 bits, so the shift below always
							// gives nRange2 = 0.
							nRange &= 0xFF;
							int nRange2 = nRange >> 8;
							byte[] verifyConfirmData = verify.GetVerifiabilityCommand(0x31, nRange, nRange2);

							// The lock keeps other senders from taking the response meant for this
							// check.
							lock (m_lockResponse)
							{
								try
								{
									SetWaitResponceMode(10);
									OutputData(verifyConfirmData,true);
									WaitResponse(10, m_lTimeout);
								}
								catch (PosControlException ex)
								{
									// On failure the wait mode is cleared before rethrowing, so
									// later responses are handled normally.
									ResetWaitResponceMode();
									throw ex;
								}

								// A reply shorter than 20 bytes, or none at all, marks the device
								// as unverified without throwing.
								if (m_abyResponseData == null || m_abyResponseData.Length < 20)
								{
									m_bFlag = false;
								}
								else 
								{
									// Sixteen characters are taken starting at offset 3 of the
									// reply.
									string resultRespData = Encoding.GetEncoding("UTF-8").GetString(m_abyResponseData).Substring(3, 16);
									if (!verify.CheckPattern(1, nRange, resultRespData))
									{
										m_bFlag = false;
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		///
		/// <summary>
		/// Method acquired from device
		/// </summary>
		/// <param name="iID"></param>
		/// <returns>
		/// true  : The acquisition value is valid.
		/// Otherwise : The acquisition value is invalid.
		/// </returns>
		///
		public override object GetDeviceSetting(int iID) 
		{
			
			if (this.GetType().ToString().IndexOf("T88III_Initialization") != -1) 
			{
				// The negative IDs are reserved here. -1 returns the authentication result and -2
				// returns the device name. Any other ID goes to the base class.
				if (iID == -1) 
				{
					return m_bFlag;
				}
				if (iID == -2) 
				{
					return m_strDeviceName;
				}
			}
			return base.GetDeviceSetting(iID);
		}
	}
}
