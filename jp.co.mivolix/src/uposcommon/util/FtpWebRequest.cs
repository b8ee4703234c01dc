using System;
using System.Net;
using System.Reflection;

namespace jp.co.mivolix.uposcommon.util
{
    /// <summary>
    /// The request FtpRequestCreator hands out for ftp addresses. Method "get" (FtpCommandType
    /// FtpDataReceiveCommand) downloads the file through the framework's FTP client, which is
    /// created directly because the ftp prefix may be registered to FtpRequestCreator itself.
    /// </summary>
    public class FtpWebRequest : WebRequest
    {
        private Uri m_objUri;
        private String m_strMethod = "get";
        private ICredentials m_objCredentials;
        private bool m_bPassive = true;

        public FtpWebRequest(Uri uri)
        {
            m_objUri = uri;
        }

        public override Uri RequestUri
        {
            get { return m_objUri; }
        }

        public override String Method
        {
            get { return m_strMethod; }
            set { m_strMethod = value; }
        }

        public override ICredentials Credentials
        {
            get { return m_objCredentials; }
            set { m_objCredentials = value; }
        }

        /// <summary>
        /// Passive mode of the data connection.
        /// </summary>
        public bool Passive
        {
            get { return m_bPassive; }
            set { m_bPassive = value; }
        }

        /// <summary>
        /// Kind of the current method.
        /// </summary>
        private FtpCommandType GetCommandType()
        {
            switch (m_strMethod.ToLower())
            {
                case "get":
                case "retr":
                    return FtpCommandType.FtpDataReceiveCommand;
                default:
                    return FtpCommandType.FtpCommandNotSupported;
            }
        }

        public override WebResponse GetResponse()
        {
            if (GetCommandType() != FtpCommandType.FtpDataReceiveCommand)
            {
                throw new NotSupportedException("The FTP command is not supported. (" + m_strMethod + ")");
            }
            System.Net.FtpWebRequest objRequest = (System.Net.FtpWebRequest)Activator.CreateInstance(
                typeof(System.Net.FtpWebRequest), BindingFlags.Instance | BindingFlags.NonPublic,
                null, new Object[] { m_objUri }, null);
            objRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            objRequest.UseBinary = true;
            objRequest.UsePassive = m_bPassive;
            if (m_objCredentials != null)
            {
                objRequest.Credentials = m_objCredentials;
            }
            return objRequest.GetResponse();
        }
    }
}
