using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.P80.pntr.state
{
	/// <summary>
	/// <para>It is a class that controls ASB in TM-P80 printer.</para>
	/// </summary>
	public class P80RollState : CommonRollState
	{
		// =========================================================
		//	Private,Internal,Protected,Public variabl(Sta)
		// =========================================================
		/// <summary>
		/// LabelRemoval Function envisaged ASB
		/// </summary>
		protected int m_iLabelRemovalASB;

		/// <summary>
		/// LabelPeeler Function envisaged ASB
		/// </summary>
		protected int m_iLabelPeelerASB;

		/// <summary>
		/// LabelRemoval State
		/// </summary>
		protected int m_iLabelRemovalState = -1;

		/// <summary>
		/// LabelPeeler State
		/// </summary>
		protected int m_iLabelPeelerState = -1;

		// =========================================================
		//	Constructor,Destructor
		// =========================================================
		#region Constructor,Destructor

		/// <summary>
		/// <para>The constructor that creates an instance of class.</para>
		/// </summary>
		public P80RollState(int iStation) : base(iStation)
		{
			// none.
		}

		#endregion

		// =========================================================
		//	Method
		// =========================================================
		#region Method description(Top)

		#region Preservation the underlying ASB

		/// <summary>
		/// <para>It preserves newest ASB.</para>
		/// <para>ASB of underlying (unique) handles the ASB of function jurisdictional custom area.</para>
		/// </summary>
		/// <param name="objCapStruct">Function structure of device</param>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			base.SetPrinterCapStruct(objCapStruct);

			m_iLabelRemovalASB = m_PrinterStateCapStruct.GetASB_LabelRemoval();
			m_iLabelPeelerASB = m_PrinterStateCapStruct.GetASB_LabelPeeler();

			// Interpretation if an already recently ASB exists.
			if (m_iNewASB != -1)
			{
				SetASB();
			}
		}

		#endregion

		#region Preservation actual instructions

		/// <summary>
		/// <para>It preserves the recently takes ASB.</para>
		/// <para>The underlying (unique) executes including with the LabelRemoval. If "True" is replaced, ASB which false preserves the internal variabl in OK and "False replaced.</para>
		/// </summary>
		/// <param name="iASB">ASB grasped from the device</param>
		public override void AnalyzeASB(int iASB)
		{
			int iOldLabelRemovalState = m_iLabelRemovalState;

			base.AnalyzeASB(iASB);

			if (iOldLabelRemovalState != m_iLabelRemovalState && m_iLabelRemovalState != -1)
			{
				if (m_iLabelRemovalState == 1023)
				{
					try
					{
						StateEvent objNotifyData = new StateEvent(
							4, m_iLabelRemovalState);
						m_objStateCallBack.UpdateState(objNotifyData, 256);
					}
					catch (IllegalParameterException)
					{
					}
				}
				else if (m_iLabelRemovalState == 0)
				{
					try
					{
						StateEvent objNotifyData =
							new StateEvent(4, m_iLabelRemovalState);
						m_objStateCallBack.UpdateState(objNotifyData, 256);
					}
					catch (IllegalParameterException)
					{
					}
				}
			}
		}

		#endregion

		#region Status check

		/// <summary>
		/// <para>It acts according to the printer state.</para>
		/// </summary>
		/// <exception cref="PrinterStateException"></exception>
		public override void ConfirmCondition()
		{
			base.ConfirmCondition();

			if (m_iLabelRemovalState == 1023)
			{
				throw new PrinterStateException(
					1023, "Waiting for the label form removal.");
			}
		}

		#endregion

		#endregion

		#region Method description(Pro-)

		/// <summary>
		/// <para>It interprets the newest ASB.</para>
		/// </summary>
		protected override void SetASB()
		{
			base.SetASB();

			// LabelRemoval ASB interpretation.
			if ((m_iLabelRemovalASB != 0)
				&& (m_iNewASB & m_iLabelRemovalASB) == m_iLabelRemovalASB)
			{
				m_iLabelRemovalState = 1023;
			}
			else
			{
				m_iLabelRemovalState = 0;
			}

			// LabelPeeler ASB interpretation.
			if ((m_iLabelPeelerASB != 0)
				&& (m_iNewASB & m_iLabelPeelerASB) == m_iLabelPeelerASB)
			{
				m_iLabelPeelerState = 1025;
			}
			else
			{
				m_iLabelPeelerState = 1026;
			}
		}

		#endregion
	}
}
