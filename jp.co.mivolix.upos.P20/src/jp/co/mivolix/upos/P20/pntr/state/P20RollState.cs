using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
namespace jp.co.mivolix.upos.P20.pntr.state
{
    /// <summary>This class is the state check class for P20.</summary>
    //==============================================================================================
    /// <remarks>It manages state-related ASB and status information of the device.</remarks>
    //==============================================================================================
    public class P20RollState : CommonRollState
    {
        #region Variable
        /// <summary>Position state of Label form removal</summary>
        //==========================================================================
        /// <remarks>Setting : in SetASB.<BR>
        /// Reference : in AnalyzeASB, ConfirmCondition.</remarks>
        //==============================================================================
        protected int m_iLabelRemovalState = -1;

        /// <summary> Position state of Label Peeler ASB</summary>
        //==========================================================================
        /// <remarks>Setting : in SetASB.</remarks>
        //==============================================================================
        protected int m_iLabelPeelerState = -1;

        /// <summary>Position of ASB for Detect Label form removal.</summary>
        //==========================================================================
        /// <remarks>Setting : in SetPrinterCapStruct.<BR>
        /// Reference : in SetASB.</remarks>
        //==============================================================
        protected int m_iLabelRemovalASB = 0;

        /// <summary>Position of ASB for Detect Label peeler state.</summary>
        //==========================================================================
        /// <remarks>Setting : in SetPrinterCapStruct.<BR>
        /// Reference : in SetASB.</remarks>
        //==============================================================
        protected int m_iLabelPeelerASB = 0;
        #endregion

        #region Constructer/Destructer
        /// <summary>Initializes an instance of the P20RollState class.</summary>
        /// <param name="iStation">The Printer Station to deal with in the instance.</param>
        //========================================================================
        public P20RollState(int iStation) : base(iStation)
        {
        }
        #endregion

        /// <summary>This method stores capability information acquired to be managed by him and add initialization.</summary>
        /// <param name="objCapStruct">Capability information acquired from the device.</param>
        //===========================================================================================
        public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
        {
            // The ASB bit positions can only be read after the base class has stored the
            // capability struct.
            base.SetPrinterCapStruct(objCapStruct);

            m_iLabelRemovalASB = m_PrinterStateCapStruct.GetASB_LabelRemoval();
            m_iLabelPeelerASB = m_PrinterStateCapStruct.GetASB_LabelPeeler();

            // If an ASB arrived before the capabilities were known (m_iNewASB not -1), it is
            // decoded again now with the correct bit positions.
            if (m_iNewASB != -1)
            {
                SetASB();
            }
        }

        /// <summary>This method analyzes the ASB and notifies it.</summary>
        /// <param name="iASB">ASB status to notify OPOS<BR>
        /// <c>PTR_SUE_UF_PEELER(256)</c> : It is in a state which peels paper.<BR></param>
        //========================================================================
        public override void AnalyzeASB(int iASB)
        {
            // The previous removal state is captured before the base call, because the base call
            // can run SetASB and overwrite it.
            int iLastStatus = m_iLabelRemovalState;
            base.AnalyzeASB(iASB);
            // An event is sent only on a real transition, and never while the state is still -1,
            // meaning no ASB has been decoded yet.
            if (iLastStatus != m_iLabelRemovalState && m_iLabelRemovalState != -1)
            {
                if (m_iLabelRemovalState == 1023)
                {
                    try
                    {
                        // The removal-waiting and removed cases send the same event shape, type 4
                        // with the new state, using code 256.
                        StateEvent objStateEvent = new StateEvent(4, m_iLabelRemovalState);
                        m_objStateCallBack.UpdateState(objStateEvent, 256);
                    }
                    catch (uposcommon.IllegalParameterException)
                    {
                    }
                }
                else if (m_iLabelRemovalState == 0)
                {
                    try
                    {
                        StateEvent objStateEvent = new StateEvent(4, m_iLabelRemovalState);
                        m_objStateCallBack.UpdateState(objStateEvent, 256);
                    }
                    catch (uposcommon.IllegalParameterException)
                    {
                    }
                }
            }
        }

        /// <summary>Determine the operation of a device of this station with a mechanical control ASB.</summary>
        /// <exception cref="PrinterStateException">A printer has some troubles.<BR>
        /// <c>PTR_E_WAIT_REMOVE(1023)</c> : Label form removal waiting<BR></exception>
        //========================================================================
        public override void ConfirmCondition()
        {
            base.ConfirmCondition();
            if (m_iLabelRemovalState == 1023)
            {
                // This blocks further operation while a label is still waiting to be removed,
                // after the base checks have passed.
                throw new PrinterStateException(1023, "Waiting for the label form removal.");
            }
        }

        /// <summary>This method converts the ASB status into POS definition value.</summary>
        //========================================================================
        protected override void SetASB()
        {
            base.SetASB();
            // A zero mask means the device has no such sensor, so the state stays 0 or 1026
            // whatever bits the ASB holds. All of the mask's bits must be set.
            if (m_iLabelRemovalASB != 0 && (m_iNewASB & m_iLabelRemovalASB) == m_iLabelRemovalASB)
            {
                m_iLabelRemovalState = 1023;
            }
            else
            {
                m_iLabelRemovalState = 0;
            }

            if (m_iLabelPeelerASB != 0 && (m_iNewASB & m_iLabelPeelerASB) == m_iLabelPeelerASB)
            {
                m_iLabelPeelerState = 1025;
            }
            else
            {
                m_iLabelPeelerState = 1026;
            }
        }
    }
}
