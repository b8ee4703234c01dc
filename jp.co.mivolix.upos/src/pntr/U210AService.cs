/*
 * Registers the TM-U210A as a POS for .NET printer service object built on U210Service.
 */
using Microsoft.PointOfService; 
using jp.co.mivolix.pos.comm.v3_0001; 
using jp.co.mivolix.uposcommon; 
using jp.co.mivolix.upos.pntr; 
using jp.co.mivolix.uposcommon.util;
 
namespace jp.co.mivolix.upos.pntr 
{
    [ServiceObject(DeviceType.PosPrinter, "TM-U210A", "MIVOLIX TM-U210A", 1, 12)]
    public class U210AService : U210Service 
    {
        /// <summary>
        /// The U210Service constructor runs before this body, so these assignments replace any
        /// names it set.
        /// </summary>
        public U210AService()
        {
            // Only the names differ; all printer behaviour is inherited from U210Service.
            CommonProperties.ServiceObjectDescription = "TM-U210A Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
            CommonProperties.DeviceDescription = "MIVOLIX TM-U210A Printer";
            CommonProperties.DeviceName = "TM-U210A";
        }
    }
}
