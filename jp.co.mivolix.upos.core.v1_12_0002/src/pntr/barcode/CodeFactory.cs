/*
 * Maps a symbology number to a barcode creator class and builds that class by reflection. The
 * switch picks a fully qualified type name, Type.GetType resolves it, and its public parameterless
 * constructor is invoked. Unlisted numbers return null. Any failure during lookup or construction
 * also returns null, because a type that cannot be found makes GetType return null and the next
 * call throws into the catch. Callers must therefore treat null as unsupported. Several numbers
 * share one creator, and 204 and 505 both reach the same QR creator.
 */
using System;
using Opos.PointOfService.BasicShimServiceObjects;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	
	public class CodeFactory
	{
		public virtual BaseCode Create(int iSymbologyType)
		{
			string className = null;

			// HiResCodeFactory overrides this method, uses a different creator for the ten 1D
			// numbers and accepts a smaller set.
			switch (iSymbologyType)
			{
				//normal barcode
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
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Normal1DCodeCreator";
					break;
					
				//PDF417
				case 201:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PDF417Creator";
					break;

				//MAXICODE2D	
				case 202:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi2Creator";
					break;
	
				//MAXICODEOBJ
				case 501:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi3Creator";
					break;
				case 502:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi4_5Creator";
					break;
				case 503:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi6Creator";
					break;
					
				//QR Codeobj
				case 504:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.QR1Creator";
					break;
				case 204:
				case 505:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.QR2Creator";
					break;

				//GS1 Barcode
				case 120:
				case 131:
				case 132:
				case 506:
				case 507:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.GS1DataCreator";
					break;
				case 133:
				case 134:
				case 508:
				case 509:
				case 510:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.GS1DataStackedCreator";
					break;

				//Composite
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
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.CompositeCreator";
					break;
					
				//Aztec
				case 206:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.AztecCreator";
					break;
					
				//Datamatrix
				case 203:
					className = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.DatamatrixCreator";
					break;
					
				default:
					return null;
			}
			try
			{
				// Type.GetType with a bare name searches only the calling assembly and mscorlib,
				// so creator types must live in this assembly. A type that does not derive from
				// BaseCode fails the cast, which also ends in null.
				return (BaseCode) Type.GetType(className).GetConstructor(Type.EmptyTypes).Invoke(new object[]{});
			}
			catch(Exception)
			{
				return null;
			}
		}
	}
}
