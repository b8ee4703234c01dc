/*
 * Exception type that callers here catch, log as a warning and continue past.
 */
using System;

namespace com.mivolix.pos.SetupPOS.util
{
	public class SetupPOSException : System.Exception
	{		
		public SetupPOSException() 
		{
		}	

		public SetupPOSException(string message) :
			base(message)
		{
		}
	}
}
