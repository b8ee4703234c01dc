using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// This is a class to create the instance.
	/// </summary>
	public class GS1_CodeFactory : CodeFactory
	{
		/// <summary>
		/// This method creates the instance.
		/// </summary>
		/// <param name= "iSymbologyType">the type for barcode's symbol</param>
		/// <returns>the instance</returns>
		public override BaseCode Create(int iSymbologyType)
		{
			String strClassName = null;

			// Codes with no case here leave the class name null, so the creation below throws and
			// the base factory handles the code.
			switch (iSymbologyType)
			{
				case 120:
				case 131:
				case 132:
				case 506:
				case 507:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataCreator";
					break;
				case 133:
				case 134:
				case 508:
				case 509:
				case 510:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataStackedCreator";
					break;
				case 13172837:
				case 13172838:
				case 13172839:
				case 13172840:
				case 13172856:
				case 13172867:
				case 13172868:
				case 13172869:
				case 13172870:
				case 13173242:
				case 13173243:
				case 13173244:
				case 13173245:
				case 13173246:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.CompositeCreator";
					break;
			}

			BaseCode code;
			try
			{
				// Any failure, including a null type name, falls back to the base mapping, which
				// may itself return null.
				code = (BaseCode)Activator.CreateInstance(Type.GetType(strClassName));
			}
			catch //When it does not fit GS1 barcode, I call a present function.
			{
				code = null;
				code = base.Create(iSymbologyType);
			}
			return code;
		}
	}
}
