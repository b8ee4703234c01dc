using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>Printer State class (L90 state process).
	/// 
	/// </summary>
	/// <seealso cref="CommonRollState">
	/// </seealso>
	public class L90RollState : CommonRollState
	{
		/// <summary>Represents the value of the state of print waiting for online,<br>
		/// Ture:print waiting, False:Not being the print waiting.   
		/// </summary>
		protected bool m_bWaitingOnline;
		
		/// <summary>Represents the offline state,<br>
		/// True:offline, False:online.  
		/// </summary>
		protected bool m_bOffline;
		
		
		protected int m_iLabelRemovalASB;
		
		
		protected int m_iLabelPeelerASB;
				
		protected int m_iWaitingOnlineASB;
		
		
		protected int m_iOfflineASB;
		
		
		protected int m_iLabelRemovalState = - 1;
		
		
		protected int m_iLabelPeelerState = - 1;
		
		
		protected int m_iPaperJamState = - 1;

		protected int m_iButtonOperation = - 1;
		
		
		/// <summary>Represents the button is valid or invalid,
		/// true:the button is valid, false:the button is invalid.
		/// </summary>
		protected volatile bool m_bRemoveButton;
		
		public L90RollState(int iStation):base(iStation)
		{
		}

		/// <summary>Cache StatusCapStruct.
		/// </summary>
		/// <param name="objCapStruct">The data of storing StatusCapStruct.</param>
		public override void  SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			base.SetPrinterCapStruct(objCapStruct);
			
			// The ASB masks are read after the base call, because they come from
			// m_PrinterStateCapStruct.
			m_iLabelRemovalASB = m_PrinterStateCapStruct.GetASB_LabelRemoval();
			
			m_iLabelPeelerASB = m_PrinterStateCapStruct.GetASB_LabelPeeler();
			
			m_iWaitingOnlineASB = m_PrinterStateCapStruct.GetASB_WaitOnline();
			
			m_iOfflineASB = m_PrinterStateCapStruct.GetASB_Offline();
			
			// A cached ASB of -1 means no status has been received yet, so the flags are derived
			// only when one is cached.
			if (m_iNewASB != - 1)
			{
				SetASB();
			}
		}

		/// <summary>Cache ASB, and set state of status.
		/// </summary>
		protected override void  SetASB()
		{
			base.SetASB();
			
			//オフライン
			if (m_iOfflineASB != 0 && (m_iNewASB & m_iOfflineASB) == m_iOfflineASB)
			{
				m_bOffline = true;
			}
			else
			{
				m_bOffline = false;
			}


			//PDF301:オンライン待ち
			if (m_iWaitingOnlineASB != 0 && (m_iNewASB & m_iWaitingOnlineASB) == m_iWaitingOnlineASB)
			{
				m_bWaitingOnline = true;
			}
			else
			{
				m_bWaitingOnline = false;
			}

			//PDF301:ラベル剥離ジャム
			if (m_iLabelRemovalASB != 0 && (m_iNewASB & m_iLabelRemovalASB) == m_iLabelRemovalASB)
			{
				m_iLabelRemovalState = 1023;
			}
			else
			{
				m_iLabelRemovalState = 0;
			}

			//PDF301:剥離ジャム
			if (m_iLabelPeelerASB != 0 && (m_iNewASB & m_iLabelPeelerASB) == m_iLabelPeelerASB)
			{
				m_iLabelPeelerState = 1025;
			}
			else
			{
				m_iLabelPeelerState = 1026;
			}
			//機械的エラー(共通部分)
			int iMechanicalASB = m_PrinterStateCapStruct.GetASB_Mechanical();
			// This only clears the jam state; setting 1022 happens in Analyze37Header.
			if ((m_iNewASB & iMechanicalASB) != iMechanicalASB)
			{
				m_iPaperJamState = 0;
			}

			//PDF301:Online復帰ボタン操作待ち
			if (m_iWaitingOnlineASB != 0 && (m_iNewASB & m_iWaitingOnlineASB) == m_iWaitingOnlineASB &&
				m_iOfflineASB != 0 && (m_iNewASB & m_iOfflineASB) == m_iOfflineASB)
			{
				m_iButtonOperation = 1024;
			}
			else
			{
				m_iButtonOperation = 0;
			}

			// The combined button state needs waiting-online, label removal and no peeler jam
			// (1026) all together.
			if (m_bWaitingOnline && m_iLabelRemovalState == 1023 && m_iLabelPeelerState == 1026)
			{
				m_bRemoveButton = true;
			}
			else
			{
				m_bRemoveButton = false;
			}
		}
		
		/// <summary>Check the details of cached ASB status and throw a state exception
		/// if the current ASB status value indicates that a problem (such as
		/// paper-out) will soon occur.
		/// </summary>
		/// <param name="iASB">The value of ASB state that is acquired from a printer.
		/// </param>
		/// <exception cref="PrinterStateException">It is thrown when there is a complaint.
		/// If it is assumed and a mechanical error occurs.
		/// </exception>
		public override void  CheckDetailsOfASB(int iASB)
		{
			base.CheckDetailsOfASB(iASB);
			
			bool bLabelRemoval = CheckASB(iASB, m_iLabelRemovalASB);
			bool bWaitingOnline = CheckASB(iASB, m_iWaitingOnlineASB);
			bool bOffline = CheckASB(iASB, m_iOfflineASB);
			
			if (bLabelRemoval)
			{
				throw new PrinterStateException(1023, "Waiting for the label form removal.");
			}
			// Both bits must be set; waiting-online alone does not throw.
			if (bWaitingOnline & bOffline)
			{
				throw new PrinterStateException(1027, "Waiting for the label form removal and \"Feed\" button to be pressed.");
			}
		}
		
		
		/// <summary>Returns the current paper jam state value.
		/// </summary>
		/// <returns> 0 : normal
		/// 1022 : mechanical error
		/// </returns>
		public override int GetPaperJamState()
		{
			return m_iPaperJamState;
		}
		
		/// <summary>Checks the status of cached ASB, throw a state exception
		/// when there is a complaint in the current status.
		/// </summary>
		/// <exception cref="PrinterStateException">It is thrown when there is a complaint.
		/// </exception>
		public override void  ConfirmCondition()
		{
			//ここに要素を追加するとき
			//必ず、base.ConfirmCondition()を呼び出さなければならない。
			base.ConfirmCondition();

			//PDF301:Onlineボタン待ち例外
			if (m_bRemoveButton)
			{
				throw new PrinterStateException(1027, "Waiting for the label form removal and \"Feed\" button to be pressed.");
			}
			//Onlineボタン待ち例外
			if (m_iButtonOperation == 1024)
			{
				throw new PrinterStateException(1027, "Waiting for the label form removal and \"Feed\" button to be pressed.");
			}

			//PDF301:ラベル剥離ジャム
			if (m_iLabelRemovalState == 1023)
			{
				throw new PrinterStateException(1023, "Waiting for the label form removal.");
			}
		}


		/// <summary>Analysis of the ASB, and report to State Change callback.<br>
		/// Report of the receipt layer is implemented with this method by F/W criteria.<br>
		/// It is not a subclass reporting customization.
		/// </summary>
		/// <param name="iASB">Analyzed ASB.
		/// </param>
		public override void  AnalyzeASB(int iASB)
		{
			// The old values are saved before the base call, so that changes made by the base
			// analysis can be compared.
			int iOldLabelRemoval = m_iLabelRemovalState;
			int iOldPaperJam = m_iPaperJamState;
			int iOldButtonOperation = m_iButtonOperation;
			
			base.AnalyzeASB(iASB);
			
			//PDF301:ラベル剥離ジャム
			if (iOldLabelRemoval != m_iLabelRemovalState && m_iLabelRemovalState != - 1)
			{
				try
				{
					// While the combined button state is active, the single removal and button
					// events are not sent, so the operator gets one report.
					if (m_bRemoveButton == false)
					{
						StateEvent eStateChange = new StateEvent(4, m_iLabelRemovalState);
						m_objStateCallBack.UpdateState(eStateChange, 256);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					//処理なし
				}
			}

			//機械的エラー
			if (iOldPaperJam != m_iPaperJamState && m_iPaperJamState == 1022)
			{
				try
				{
					StateEvent eStateChange = new StateEvent(4, m_iPaperJamState);
					m_objStateCallBack.UpdateState(eStateChange, 256);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					//処理なし
				}
			}

			//PDF301:Onlineボタン
			if (iOldButtonOperation != m_iButtonOperation && m_iButtonOperation == 1024)
			{
				try
				{
					if (m_bRemoveButton == false)
					{
						StateEvent eStateChange = new StateEvent(4, m_iButtonOperation);
						m_objStateCallBack.UpdateState(eStateChange, 256);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					//処理なし
				}
			}
		}

		
		/// <summary>Analyze state information of various types received as message 0x37.
		/// </summary>
		/// <param name="abyData">Status information of the message 0x37
		/// </param>
		public override void  Analyze37Header(byte[] abyData)
		{
			base.Analyze37Header(abyData);
			
			// Only an 8-byte message with 35 in its second byte carries the parameter error byte
			// at index 5; bit 0x08 there marks a mechanical error.
			if (abyData[1] == 35 && abyData.Length == 8)
			{
				//ParameterError was set in a command designated previously
				int paramError = abyData[5];
				int iOldPaperJam = m_iPaperJamState;
				//機械的エラー
				if ((paramError & 0x08) == 0x08)
				{
					m_iPaperJamState = 1022;
				}
				else
				{
					m_iPaperJamState = 0;
				}

				//機械的エラー
				if (iOldPaperJam != m_iPaperJamState && m_iPaperJamState == 1022)
				{
					try
					{
						StateEvent eStateChange = new StateEvent(4, m_iPaperJamState);
						m_objStateCallBack.UpdateState(eStateChange, 256);
					}
					catch (jp.co.mivolix.uposcommon.IllegalParameterException)
					{
						//処理なし
					}
				}
			}	
		}
	}
}
