namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary> Command distinction class logic</summary>
	public class CodeFactory
	{
		
		/// <summary> Class construction to generate a creation object of Bar Cord the parameter type and in return</summary>
		/// <param name="iSymbologyType">Bar code type of object creation</param>
		/// <returns>Creation result</returns>
		public virtual BaseCode Create(int iSymbologyType)
		{
			
			// Set the class name which is correspond to iSymbologyType
			// Not disclosed to user
			System.String strClassName = "jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode."; //$NON-NLS-1$
			// Each symbology code maps to a creator class name in this namespace; several codes
			// share one creator, such as 204 and 505 both using the model 2 QR creator.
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
					strClassName += "Normal1DCodeCreator"; //$NON-NLS-1$
					break;
				
				case 201: 
					strClassName += "PDF417CreatorForMBC"; //$NON-NLS-1$
					break;
				
				case 202: 
					strClassName += "Maxi2Creator"; //$NON-NLS-1$
					break;
				
				case 501: 
					strClassName += "Maxi3Creator"; //$NON-NLS-1$
					break;
				
				case 502: 
					strClassName += "Maxi4_5Creator"; //$NON-NLS-1$
					break;
				
				case 503: 
					strClassName += "Maxi6Creator"; //$NON-NLS-1$
					break;
				
			    case 504: 
			        strClassName += "QR1CreatorForMBC"; //$NON-NLS-1$
			        break;
				case 204:
				case 505: 
					strClassName += "QR2CreatorForMBC"; //$NON-NLS-1$
					break;
				
				case 120: 
					strClassName += "GS1DataCreator"; //$NON-NLS-1$
					break;
				
				case 131: 
				case 132: 
					strClassName += "GS1DataCreator"; //$NON-NLS-1$
					break;
				
				case 133: 
				case 134: 
					strClassName += "GS1DataStackedCreator"; //$NON-NLS-1$
					break;
				
				case 506: 
				case 507: 
					strClassName += "GS1DataCreator"; //$NON-NLS-1$
					break;
				
				case 508: 
				case 509: 
				case 510: 
					strClassName += "GS1DataStackedCreator"; //$NON-NLS-1$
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
					strClassName += "CompositeCreator"; //$NON-NLS-1$
					break;
				
				case 205: 
					strClassName += "MicroQRCreatorForMBC"; //$NON-NLS-1$
					break;
				
				case 206: 
					strClassName += "AztecCreator"; //$NON-NLS-1$
					break;
				
				case 203: 
					strClassName += "DatamatrixCreator"; //$NON-NLS-1$
					break;
				
				// Unknown codes return null, so callers must check for null rather than expect an
				// exception.
				default: 
					// Corresponding class name doesn't exist
					// The setting of the creation object of Bar code isn't performed
					return null;
				
			}
			
			// Type.GetType with a bare name only finds types in the calling assembly or mscorlib,
			// and the class needs a public parameterless constructor.
			try
			{
				// Call the constructor and construct the creation object of Bar code
				return (BaseCode) System.Type.GetType(strClassName).GetConstructor(System.Type.EmptyTypes).Invoke(new object[]{});
			}
			catch (System.Exception)
			{
				// In the case of the error
				// The ObjectCreation didn't complete
				// Not disclosed because null is returned
				return null;
			}
		}
	}
}
