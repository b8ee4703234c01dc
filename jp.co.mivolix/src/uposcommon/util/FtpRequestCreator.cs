/*
 * Builds a new FtpWebRequest for each URI passed to it, as an IWebRequestCreate factory.
 */
using System;
using System.Net;

namespace jp.co.mivolix.uposcommon.util
{
	public class FtpRequestCreator : System.Net.IWebRequestCreate
	{
		public System.Net.WebRequest Create(System.Uri uri)
		{
			return new FtpWebRequest(uri);
		}
	}
}
