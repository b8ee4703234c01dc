using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
    /// <summary>
    /// This class includes various constant values for use in CashDrawerService class.
    /// </summary>
    public class CashDrawerServiceConst
    {
        public const int PIN_NUMBER_2 = 0;
        /// <summary>
        /// Pin 5 selects the second drawer bit only when multi-drawer detection is supported.
        /// </summary>
        public const int PIN_NUMBER_5 = 1;

        /// <summary>
        /// These are bit masks tested against the ASB value by FireDrawerEvent. A drawer counts as
        /// open when its bit is set, after the low-pulse inversion.
        /// </summary>
        public const int ASB_OPEN_DRW1 = 0x04000000;
        public const int ASB_OPEN_DRW2 = 0x00000040;

        /// <summary>
        /// A low-level pulse means every ASB bit is inverted before the drawer bit is tested.
        /// </summary>
        public const int DRAWER_OPEN_PULSE_LOW = 0;
        public const int DRAWER_OPEN_PULSE_HI = 1;

        /// <summary>
        /// These are the inclusive pulse-time ranges for real-time and normal pulse commands: 1 to
        /// 8 and 1 to 255.
        /// </summary>
        public const int COMMAND_REAL_PULSE_MAXTIME = 8;
        public const int COMMAND_REAL_PULSE_MINTIME = 1;
        public const int COMMAND_NOMAL_PULSE_MAXTIME = 255; 
        public const int COMMAND_NOMAL_PULSE_MINTIME = 1;

        // During a device activate, and a fm strike over event -- drw It is the event obtained.
        // And a forced event driver--drw is generated when an event is canceled.
        public const int FORCE_EVENT_DRAWER = 1;

        //A fm strike over event is obtained during a device activate.
        // And a forced event power--pntr is generated when an event is canceled.
        public const int FORCE_EVENT_POWER = 2;

    }//End of class
}//End of namespace
