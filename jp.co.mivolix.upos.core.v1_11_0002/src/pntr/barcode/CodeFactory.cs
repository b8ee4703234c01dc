/*
 * Maps a symbology number to the full name of a creator class, then builds that class by
 * reflection through its public parameterless constructor and returns it as BaseCode. Unknown
 * numbers give null, and so does any failure to find, construct or cast the class.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// This is a class to create the instance.
	/// </summary>
	public class CodeFactory
	{
		/// <summary>
		/// This method creates the instance.
		/// </summary>
		/// <param name= "iSymbologyType">the type for barcode's symbol</param>
		/// <returns>the instance</returns>
		public virtual BaseCode Create(int iSymbologyType)
		{
			String strClassName = null;

			// Ten one-dimensional numbers share a single creator; each remaining number maps to
			// its own class.
			switch (iSymbologyType)
			{
				case 101:
				case 102:
				case 103:
				case 104:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 123:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.Normal1DCodeCreator";
					break;
				case 201:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.PDF417Creator";
					break;
				case 202:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.Maxi2Creator";
					break;
				case 501:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.Maxi3Creator";
					break;
				case 502:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.Maxi4_5Creator";
					break;
				case 503:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.Maxi6Creator";
					break;
				case 504:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.QR1Creator";
					break;
				case 505:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.QR2Creator";
					break;
				// Unlisted numbers, such as 105, return null before any reflection is tried.
				default:
					return null;
			}

			BaseCode code = null;
			try
			{
				// Type.GetType returns null for an unresolved name, so the chained call then
				// throws, and the catch below turns that into null.
				code = (BaseCode)Type.GetType(strClassName).GetConstructor(Type.EmptyTypes).Invoke(new object[]{});
			}
			catch (Exception)
			{
				code = null;
			}
			return code;
		}
	}
}
