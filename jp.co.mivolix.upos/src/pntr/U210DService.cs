/*
 * Printer service for a model without a cutter. It keeps everything from U210Service, then after
 * the base receipt setup turns off the paper-cut capability, sets cutter type 0 and clears the
 * cutter command.
 */
using Microsoft.PointOfService; 
using jp.co.mivolix.pos.comm.v3_0001; 
using jp.co.mivolix.uposcommon; 
using jp.co.mivolix.upos.pntr; 
using jp.co.mivolix.uposcommon.util;
 
namespace jp.co.mivolix.upos.pntr 
{
    /// <summary>
    /// Registers the class with POS for .NET as a PosPrinter service object under the given name,
    /// for UPOS version 1.12.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-U210D", "MIVOLIX TM-U210D", 1, 12)]
    public class U210DService : U210Service 
    {
        public U210DService()
        {
            CommonProperties.ServiceObjectDescription = "TM-U210D Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
            CommonProperties.DeviceDescription = "MIVOLIX TM-U210D Printer";
            CommonProperties.DeviceName = "TM-U210D";
        }

        /// <summary>
        /// Receipt properties (model without cutter)
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // The base settings come first, so the values set after them replace the inherited
            // ones.
            base.InitializeReceiptProperties();
            m_objProperties.SetCapRecPapercut(false);
            m_objProperties.SetRecLinesToPaperCut(6);
        }

        /// <summary>
        /// Receipt command settings (model without cutter)
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            base.InitializeRecUsingCommand();
            int iStation = 0;
            m_objCapStruct.SetCutterType(0, iStation);
            try {
                // Index 0 matches the station passed to SetCutterType. A rejected command becomes
                // a PosControlException with code -1 that wraps the cause.
                m_aobjCommandSetter[iStation].SetCommandCutter("");
            } catch (IllegalParameterException e) {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }
    }
}
