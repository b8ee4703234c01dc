/*
 * Maps a symbology code to the full name of a GS1 DataBar or composite creator class, then builds
 * that class by reflection through its parameterless constructor. The switch has no default case,
 * so an unlisted code leaves the name null. Type.GetType then throws, and the catch passes the
 * code to the base CodeFactory.Create. A name that matches no type gives a null Type, and
 * Activator.CreateInstance throws into the same fallback. The result is cast to BaseCode, so every
 * class named here must implement it.
 */
using System;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// It creates an instance such BaseCode-System.and The interface.
	/// </summary>
	//----------------------------------------------------------------------------
	public class GS1_CodeFactory : CodeFactory
	{
		//----------------------------------------------------------------------------
		/// <summary>
		/// I can create a with iSimbologyType specified class instance .
		/// And I create a class instance for two-dimension and one-dimension.
		/// </summary>
		//----------------------------------------------------------------------------
		public override BaseCode Create(int iSymbologyType)
		{
			// A null name marks a code this factory does not handle, and the catch below turns
			// that into a call to the base factory.
			string strClassName = null;

			switch (iSymbologyType)
			{
                /////// GS1 Databar
                case 120:
                    // Codes 120, 131, 132, 506 and 507 all select GS1DataCreator. Only the class
                    // name comes out of the switch, so the new instance is not told which of these
                    // codes was asked for.
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataCreator";
                    break;

                case 131:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataCreator";
                    break;

                case 132:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataCreator";
                    break;

                // GS1 Databar-stacked omnidirectional barcode
                case 133:
                    // Codes 133, 134, 508, 509 and 510 select GS1DataStackedCreator. These are the
                    // same five values its SetSymbologyType accepts. Nothing here passes the code
                    // on, so the instance keeps its field's starting value of 133 until a caller
                    // sets another.
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataStackedCreator";
                    break;

                // GS1 Databar-expanded-stacked barcode
                case 134:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataStackedCreator";
                    break;

                case 506:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataCreator";
                    break;

                case 507:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataCreator";
                    break;

                case 508:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataStackedCreator";
                    break;

                case 509:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataStackedCreator";
                    break;

                case 510:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.GS1DataStackedCreator";
                    break;

                /////// Composite
                case 13172839:
                    // Every composite code, including merged labels such as 13172869 with
                    // 13173245, resolves to the same CompositeCreator name.
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172840:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172837:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172838:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172867:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13173242:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13173244:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172869:
                case 13173245:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13173243:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172868:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172870:
                case 13173246:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
                case 13172856:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.CompositeCreator";
                    break;
            }//end switch

            // Generate a BaseCode
            try
            {
                // A name with no assembly part is looked up only in the calling assembly and the
                // core library, so each named creator must be reachable from there.
                Type tmp = Type.GetType(strClassName);
                // The catch takes any Exception, so a named type that is not a BaseCode also falls
                // back to the base factory instead of failing.
                return (BaseCode)Activator.CreateInstance(tmp);
            }
            catch(Exception)
            {
                // One-dimensional barcode or shows an error
                return base.Create(iSymbologyType);
            }
        }
	}
}
