/*
 * Holds user-facing messages for check reading and handling: unreadable characters, no magnetic
 * signal, bad size, jam, check digit failure, open cover, no check inserted, a form being
 * inserted, and cleaning refused. Being const, the text is compiled into each referencing
 * assembly.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.micr
{
    public class MICRErrorStringConst
    {
        #region Public constants of class
        //[ Public constants of class ]*****************************************************************

        // [Cksum Descriptions]
        public const String ERROR_STR_MICR_BADDATA		= "Unrecognized characters in the check!!";
        public const String ERROR_STR_MICR_NODATA		= "Magnetic Wave Form not detected!!";
        public const String ERROR_STR_MICR_BADSIZE		= "Invalid check size!!";
        public const String ERROR_STR_MICR_JAM			= "Paper jam error!!";
        public const String ERROR_STR_MICR_CHECKDIGIT	= "Check digit error!!";

        public const String ERROR_STR_MICR_COVER_OPEN	= "The cover is open.";
        public const String ERROR_STR_MICR_NOCHECK		= "Check paper is not inserted.";
        public const String ERROR_STR_MICR_CHECK		= "A form is being inserted.";

        public const String ERROR_STR_CLEANING			= "Cleaning cannot be executed under the current condition.";

        #endregion
    }
}
