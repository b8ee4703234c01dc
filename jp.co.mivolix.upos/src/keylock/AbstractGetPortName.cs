using System;
namespace jp.co.mivolix.upos.keylock
{
	/// <summary>
	/// Contain the port name from C language dll.
	/// </summary>
	public abstract class AbstractGetPortName : BaseGetPortName
	{

		/// <summary>
		/// Contain the port name from C language dll.
		/// </summary>
		/// <param name="iDeviceCategory">Keylock device classification</param>
		/// <param name="iCategoryNo">Serial number of SC Number Keylock</param>
		/// <returns>a return value of dll</returns>
		[System.Runtime.InteropServices.DllImport("EPOSINFO.dll")]
		protected static extern int EposGetComNumber(int iDeviceCategory, ref int iCategoryNo);

		/// <summary>
		/// Get the port name.
		/// </summary>
		/// <returns>the port name</returns>
		public virtual System.String GetComPortName()
		{
			//This method is implemented in a subclass.
			//It does not get the return value.
			return "COM1";
		}
	}
}
