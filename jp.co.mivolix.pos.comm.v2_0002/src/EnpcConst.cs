namespace jp.co.mivolix.pos.comm.v2_0002
{
    //------------------------------------------------------------------------------------
    /// <summary>
    /// ENPC constant class
    /// </summary>
    //------------------------------------------------------------------------------------
    public class EnpcConst
    {
        // ENPC Header length
        public const int ENPC_HEADER_LENGTH = 14;

        // ENPC_ID_Value Definition
        public const int ENPC_ID_PRINTER_BASIC_INFO         = 0x01; //Printer information acquisition
        /// <summary>
        /// Each ID is a distinct single bit, in powers of two from 0x01 to 0x100. This lets the IDs
        /// be OR-combined into one mask.
        /// </summary>
        public const int ENPC_ID_PRINTER_STATUS             = 0x02; //Printer status acquisition
        public const int ENPC_ID_FORCED_SEND                = 0x04; //Spooling data forced send
        public const int ENPC_ID_PRINTER_RESET              = 0x08; //Printer reset
        public const int ENPC_ID_FLUSH_BUFFER               = 0x10; //Spool data buffer clear
        public const int ENPC_ID_BUFFER_DATA_SIZE           = 0x20; //Buffer data size
        public const int ENPC_ID_FLOW_TYPE_SETTING          = 0x40; //Setting of Flow control
        public const int ENPC_ID_CONNECTION_TIMER_CLEAR     = 0x80; //Connecting timer reset
        /// <summary>
        /// This is the only ID above one byte, so a mask holding every ID needs at least 9 bits.
        /// </summary>
        public const int ENPC_ID_CONNECTION_IP              = 0x100; //Connecting IP Confirmation
    }
}
