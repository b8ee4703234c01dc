using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.msr.io;

namespace jp.co.mivolix.upos.msr.decode
{
    public class MSRDecoderConst
    {
        // track status (success)
        /// <summary> Track Success of decoding (Error code) </summary>
        public const Int32 TRACK_SUCCESS = 0x00;

        // cardstatus  (success)
        /// <summary> Card Success of decoding (Error code) </summary>
        public const Int32 CARD_SUCCESS = 0x00;

        // track status  (error in MIVOLIX extended)
        /// <summary>	Account number error (Error code)  </summary> 
        public const Int32 ERROR_ACCOUNTNUMBER = 0x64;
        /// <summary> Account number length error (Error code)  </summary>
        public const Int32 ERROR_ACCOUNTNUMBER_LENGTH = 0x65;
        /// <summary>	Second field error (Error code)    </summary>
        public const Int32 ERROR_SECONDFIELD = 0x66;
        /// <summary> Second field length error (Error code) </summary> 
        public const Int32 ERROR_SECONDFIELD_LENGTH = 0x67;
        /// <summary> Expiration date length error (Error code) </summary> 
        public const Int32 ERROR_EXPIRATION_DATE_LENGTH = 0x68;
        /// <summary> Expiration date digit error (Error code) </summary> 
        public const Int32 ERROR_EXPIRATION_DATE_DIGIT = 0x69;
        /// <summary> Service code lenght error (Error code) </summary>
        public const Int32 ERROR_SERVICE_CODE_LENGTH = 0x6a;
        /// <summary> Service code digit error (Error code) </summary> 
        public const Int32 ERROR_SERVICE_CODE_DIGIT = 0x6b;
        /// <summary>	Sername error (Error code)    </summary>
        public const Int32 ERROR_SERNAME = 0x6c;
        /// <summary>	Track length error (Error code)    </summary>
        public const Int32 ERROR_TRACK_INVALID_LENGTH = 0x6d;

        // track status (terminate error)
        /// <summary>	Track Failure of decoding (Error code) </summary>
        public const Int32 ERROR_TRACK_FAILURE = 0xc8;

        // track status (no error flag)
        /// <summary>	Not verification on track data (Error code)    </summary>
        public const Int32 TRACK_NOCHECK = -1;

        // card status (no error flag)
        /// <summary>	Not verification on card data (Error code)    </summary>
        public const Int32 CARD_NOCHECK = -1;

        // card status (error in MIVOLIX extended)
        /// <summary>	Track error    </summary>
        public const Int32 ERROR_WRONG_TRACK = 0x3E8;

        // card status (comparison error) ※ compare errors
        /// <summary>	Account number error (Error code)    </summary>
        public const Int32 ERROR_NOT_EQUAL_ACCOUNTNUMBER = 0x3E9;
        /// <summary>	Expiration date error (Error code)    </summary>
        public const Int32 ERROR_NOT_EQUAL_EXPIRATION_DATE = 0x3EA;    
        /// <summary>	Service code error (Error code)    </summary>
        public const Int32 ERROR_NOT_EQUAL_SERVICE_CODE = 0x3EB;

        // Track
        /// <summary>	Track1 </summary> 
        public const Int32 TRACK1_NUMBER = 1;
        /// <summary>	Track2 </summary> 
        public const Int32 TRACK2_NUMBER = 2;
        /// <summary>	Track3 </summary> 
        public const Int32 TRACK3_NUMBER = 3;
        /// <summary>	Track4 </summary> 
        public const Int32 TRACK4_NUMBER = 4;
        /// <summary>	Number of sentinals</summary> 
        public const Int32 SENTINEL_COUNT = 4;

        // MSR read track
        /// <summary>	MSR read track 1-3 </summary> 
        public const Int32 MSR_TR_1_2_3 = 7;
        // MSR status
        /// <summary>	Wrong card </summary>        
        public const Int32 MSR_ERT_CARD = 0;
        /// <summary>	Wrong track </summary>          
        public const Int32 MSR_ERT_TRACK = 1;
    }
}
