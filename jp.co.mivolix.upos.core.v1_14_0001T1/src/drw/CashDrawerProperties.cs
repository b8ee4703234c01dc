using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.drw;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
    //#########################################################
    //
    //        C#Version
    //
    //#########################################################

    /// <summary>
    /// This class manages the properties of a CashDrawer.
    /// </summary>
    public class CashDrawerProperties : CommonProperties
    {
        //--------------------------------------------------------------
        //      Value of property (UPOS)
        //--------------------------------------------------------------
        // UPOSProperties
        private Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;

        // Status sensor support state (UPOS specification)
        private bool m_bCapStatus;

        // Availability of a multi drawer sensor (UPOS standard)
        private bool m_bCapStatusMultiDrawerDetect;

        // Open state of a drawer
        private bool m_bDrawerOpened;
        //--------------------------------------------------------------
        //      function
        //--------------------------------------------------------------
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="objProperties">CommonProperties</param>
        public CashDrawerProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties)
        {
            // CapPowerReporting is stored in this UPOS property object, not in a field of this
            // class.
            m_objProperties = objProperties;
        }

        /// <summary>
        /// Acquire CapPowerReporting.
        /// </summary>
        /// <returns>CapPowerReporting value.</returns>
        public override int GetCapPowerReporting()
        {
            return (int)m_objProperties.CapPowerReporting;
        }

        /// <summary>
        /// Set CapPowerReporting.
        /// </summary>
        /// <param name="iCapPowerReporting">Function of the power failure detection.</param>
        public override void SetCapPowerReporting(int iCapPowerReporting)
        {

            // The int is cast straight to PowerReporting, so callers must pass one of the PS_
            // constants from the UPOS set.
            m_objProperties.CapPowerReporting = (PowerReporting)iCapPowerReporting;
        }

        /// <summary>
        /// Acquire CapStatus(Corresponding to all of UPOS version).
        /// </summary>
        /// <returns>CapStatus value.</returns>
        public virtual bool GetCapStatus()
        {
            return m_bCapStatus;
        }

        /// <summary>
        /// CapStatus setup(UPOS1.8, UPOS1.11 corresponding).
        /// </summary>
        /// <param name="bSupport">true:corresponding,false:No corresponding</param>
        public virtual void SetCapStatus(bool bSupport)
        {
            // This value is held only in this class and is not pushed to the UPOS property object.
            m_bCapStatus = bSupport;
        }

        /// <summary>
        /// Acquire CapStatusMultiDrawerDetect.
        /// </summary>
        /// <returns>CapStatusMultiDrawerDetect value.</returns>
        public virtual bool GetCapStatusMultiDrawerDetect()
        {
            // FireDrawerEvent reads this to decide whether the pin 5 drawer bit can be used.
            return m_bCapStatusMultiDrawerDetect;
        }

        /// <summary>
        /// CapStatusMultiDrawerDetect setup.
        /// </summary>
        /// <param name="bSupport">true:corresponding,false:No corresponding</param>
        public virtual void SetCapStatusMultiDrawerDetect(bool bSupport)
        {
            m_bCapStatusMultiDrawerDetect = bSupport;
        }

        /// <summary>
        /// Acquire DrawerOpened.
        /// </summary>
        /// <returns>DrawerOpened value.</returns>
        public virtual bool GetDrawerOpened()
        {
            return m_bDrawerOpened;
        }

        /// <summary>
        /// DrawerOpened setup.
        /// </summary>
        /// <param name="bOpened">true:Open drawer, false:Open drawers do not exist</param>
        public virtual void SetDrawerOpened(bool bOpened)
        {
            // FireDrawerEvent does not update this property, so callers must set it themselves.
            m_bDrawerOpened = bOpened;
        }

        /// <summary>
        /// Set all properties to their default values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // After a reset, a status sensor is assumed, multi-drawer detection is off, and the
            // drawer is reported closed.
            m_bCapStatus = true;
            m_bCapStatusMultiDrawerDetect = false;
            m_bDrawerOpened = false;
        }
    }
};
