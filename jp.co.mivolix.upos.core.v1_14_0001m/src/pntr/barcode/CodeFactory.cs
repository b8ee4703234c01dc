/*
 * Maps a symbology number to the fully qualified name of a creator class and builds an instance by
 * reflection through its public parameterless constructor. Several numbers share one creator; for
 * example 204 and 505 both give the QR2 creator. Unknown numbers, and any failure while loading,
 * constructing or casting the type, yield null instead of an exception, so callers have to check
 * the result.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
    public class CodeFactory
    {
        public CodeFactory()
        {
        }

        /// <summary>
        /// A new instance is built on every call; nothing is cached. Example: 502 selects
        /// Maxi4_5Creator, while 999 reaches the default case and returns null before any
        /// reflection runs.
        /// </summary>
        public virtual BaseCode Create(int iSymbologyType)
        {
            string strClassName = null;
            switch (iSymbologyType)
            {
                //Supported Symbols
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
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Normal1DCodeCreator";
                    break;

//PDF417
                case 201:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PDF417CreatorForMBC";
                    break;

//MAXICODE
                //Maxi2
                case 202:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi2Creator";
                    break;

                //Maxi3
                case 501:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi3Creator";
                    break;

                //Maxi4, Maxi5
                case 502:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi4_5Creator";
                    break;

                //Maxi6
                case 503:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi6Creator";
                    break;

//QR Code
                case 504:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.QR1CreatorForMBC";
                    break;

                // 204 and 505 share the QR2 creator, while only 504 selects the QR1 creator.
                case 204:
                case 505:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.QR2CreatorForMBC";
                    break;

//GS1 DataBar
                case 120:
                case 131:
                case 132:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.GS1DataCreator";
                    break;

                case 133:
                case 134:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.GS1DataStackedCreator";
                    break;

                // 506 and 507 go to the same single-row GS1 creator as 120, 131 and 132, and 508
                // to 510 go to the stacked creator used for 133 and 134.
                case 506:
                case 507:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.GS1DataCreator";
                    break;

                case 508:
                case 509:
                case 510:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.GS1DataStackedCreator";
                    break;
//Composite Code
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
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.CompositeCreator";
                    break;

//Aztec
                case 206:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.AztecCreator";
                    break;

                case 203:
                    strClassName = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.DatamatrixCreator";
                    break;

                default:
                    return null;
            }
            try
            {
                Type theType;
                BaseCode creator;
                // Type.GetType with a name that carries no assembly searches only the calling
                // assembly and the core library, so each named class must be in this assembly;
                // otherwise it returns null, the next line throws, and the catch returns null.
                theType = Type.GetType(strClassName);
                // A class that does not derive from BaseCode fails the cast, and one without a
                // public parameterless constructor gives a null constructor; both end in the
                // catch.
                creator = (BaseCode)theType.GetConstructor(Type.EmptyTypes).Invoke(new Object[] { });

                return creator;
            }
            catch (Exception)
            {
                // Because every exception is swallowed, load, constructor and cast failures look
                // the same to the caller as an unsupported symbology.
                return null;
            }
        }
    }
}
