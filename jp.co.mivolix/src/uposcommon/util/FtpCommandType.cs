namespace jp.co.mivolix.uposcommon.util
{
    /// <summary>
    /// Ftp command type 
    /// </summary>
    public enum FtpCommandType
    {
        /// <summary>
        /// Ftp command to control ftp server. It indicates not to need to read/write data into server.
        /// </summary>
        FtpControlCommand = 1,

        /// <summary>
        /// Ftp command to receive data from server
        /// </summary>
        FtpDataReceiveCommand = 2,

        /// <summary>
        /// Ftp command to send data to server
        /// </summary>
        FtpDataSendCommand = 3,

        /// <summary>
        /// No support command designated
        /// </summary>
        FtpCommandNotSupported = 4,
    }
}
