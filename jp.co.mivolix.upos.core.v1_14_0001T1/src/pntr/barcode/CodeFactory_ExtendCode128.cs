namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary> Command distinction class logic</summary>
	public class CodeFactory_ExtendCode128 : CodeFactory
	{
		
		/// <summary> Class construction to generate a creation object of Bar Cord the parameter type and in return</summary>
		/// <param name="iSymbologyType">Bar code type of object creation</param>
		/// <returns>Creation result</returns>
		public override BaseCode Create(int iSymbologyType)
		{
			// Set the class name which is correspond to iSymbologyType
			// Not disclosed to user
			System.String strClassName = "jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode."; //$NON-NLS-1$
			// Only 110 and 123 map to the extended Code 128 creator here; every other code follows
			// the base mapping unchanged.
			switch (iSymbologyType)
			{
				
				case 110: 
				case 123: 
					strClassName += "Normal1DCodeCreator_ExtendCode128"; //$NON-NLS-1$
					break;
				
				default: 
					// Codes not handled here keep the base behaviour, including null for unknown
					// codes.
					return base.Create(iSymbologyType);
				
			}
			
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
