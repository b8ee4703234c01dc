/*
 * Holds the message text for a failure to load the JAI.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
    public class ImageErrorStringConst
    {
        // -- ERROR_STR_LOAD_JAI --
        public const System.String ERROR_STR_LOAD_JAI = "Failed to load the JAI.";
    }
}
