using jp.co.mivolix.upos.keylock;
namespace jp.co.mivolix.upos.keylock
{

	/// <summary>
	/// It acquires it.
	/// </summary>
	public class DMKX060GetPortName : AbstractGetPortName
	{

		/// <summary>
		/// constructor (empty)
		/// </summary>
		public DMKX060GetPortName()
		{
		}

		/// <summary>
		/// Get the Port name
		/// </summary>
		/// <returns>Port name</returns>
		public override System.String GetComPortName()
		{
			int iDeviceCategory = 1;
			int iCategoryNo = 1;
			int iReturn = 0;
			System.String strPortName = "";
			
			iReturn = EposGetComNumber(iDeviceCategory, ref iCategoryNo);
			if (iReturn != -1)
			{
				strPortName = "\\\\.\\" + "COM" + iReturn;
			}
			
			return strPortName;
		}

	}
}
