using System.Windows.Forms;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_12_0002.drw;
using jp.co.mivolix.upos.core.v1_14_0001T1.drw;

namespace jp.co.mivolix.upos.core.v1_12_0002.drw
{
    /// <summary>
	/// StandardService class.
	/// </summary>
	/// <remarks>
	/// This class is derived from CommonCashDrawerService class.<BR>
    /// This class performs control of CashDrawer's device driver.
    /// </remarks>
	
	//--------------------------------------------------------------------------
	// Standard service class
	//--------------------------------------------------------------------------
	[ServiceObject(DeviceType.CashDrawer, "Standard(v1_12_0002)", "Standard CashDrawer", 1, 12)]
	
	public class StandardService : CommonCashDrawerService 
	{
        //--------------------------------------------------------------------------
        //	Method
        //--------------------------------------------------------------------------
		//-----ConstructorService----------
		
		/// <summary>
        /// Constructor.
		/// </summary>
        ///
		/// <remarks>
		/// This function performs initializations of the instance variable.
        /// </remarks>

		public StandardService():base()
        {
            // Setting of the device name string
            CommonProperties.DeviceName = "Standard";
            // Description strings are set after base() so they replace whatever the common service
            // set up.
            CommonProperties.DeviceDescription = "Standard CashDrawer";

            // Reported as the service object description through the common properties.
            CommonProperties.ServiceObjectDescription = "Standard CashDrawer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
        }

        //--------------------------------------------------------------------------
        //	Method
        //--------------------------------------------------------------------------

        //--------------------------------------------------------------------
        /// <summary>
        ///   Initializes the member variables related to device.
        ///   <para>
        ///   This method initializes the member variables related to device. 
        ///   If member variables are initialized in this method,is necessary 
        ///   processing when device connect is executed can be executed again.
        ///   </para>
        ///   <para>
        ///   This is called when device connects. Please define this method
        ///   when insert the member variable initialization processing of 
        ///   the device part. Then, please do the member variables unique to 
        ///   the device initialization in this method.
        ///   </para>
        /// </summary>
        //--------------------------------------------------------------------
        protected override void InitializeDeviceConfig()
        {
        }

        //--------------------------------------------------------------------
        /// <summary>
        ///   Initializes the device properties.
        ///   <para>
        ///   This method initializes the device properties. It is executed 
        ///   in this method until to device connect(open->device process->close). 
        ///   </para>
        ///   <para>
        ///   When you want to return to the intial state at the close or the device close, 
        ///   Please write as necessary processing.( For example, the DrawerOpened property,
        ///   the event output queue. The OpenResult and ResultCode property when the device
        ///   occurs an error and so on. ) And, device property( For example, cancel the scanning
        ///   of the code when close. ) And, please define this method when you want to put the
        ///   device property initial processing( For example register the event handler and 
        ///   so on . ) of necessary devpart at the connection. 
        ///   </para>
        /// </summary>
        //--------------------------------------------------------------------
        protected override void InitializeDeviceProperties()
        {
        }
    }
}
