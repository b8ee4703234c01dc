/*
 * Holds message fragments for decoder errors: a suffix for mismatch messages and one phrase per
 * format failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.msr.io;

namespace jp.co.mivolix.upos.msr.decode
{
    public class MSRDecoderErrorStringConst
    {
        // MIVOLIX extended (error description)
        public const String ERROR_STR_NOT_EQUAL_TRACK_DATA = " is Illegal";

        // Formatting errors (error description)
        public const String ERROR_STR_ACCOUNTNUMBER = "account number error";
        public const String ERROR_STR_ACCOUNTNUMBER_LENGTH = "account number length error";
        public const String ERROR_STR_SECONDFIELD = "second field error";
        public const String ERROR_STR_SECONDFIELD_LENGTH = "second field length error";
        /// <summary>
        /// Expiration date and service code each have a single string here, while MSRDecoderConst
        /// has separate length and digit codes for them.
        /// </summary>
        public const String ERROR_STR_EXPIRATION_DATE = "expiration date error";
        public const String ERROR_STR_SERVICE_CODE = "service code error";
        public const String ERROR_STR_SERNAME = "sername error";
        public const String ERROR_STR_TRACK_INVALID_LENGTH = "track length error";
    }
}
