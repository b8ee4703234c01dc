/*
 * Validates decoded card data and copies parsed track fields into the card struct. CheckData runs
 * the inherited account number, expiration date and service code checks in that order and records
 * the outcome in m_iCardStatus.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.msr;
using jp.co.mivolix.upos.msr.io;
using jp.co.mivolix.upos.msr.decode;

namespace jp.co.mivolix.upos.msr.decode
{
    public class ISO7813Verify : AbstractCheckMSRData 
    {
        public ISO7813Verify() : base()
        {
        }

        public override void CheckData()
        {
            // Status is -1 while the checks run; if an exception other than MSRDecoderException
            // escapes, it stays -1.
            m_iCardStatus = MSRDecoderConst.CARD_NOCHECK;
            try
            {
                AccountNumberCheck();
                ExpirationDateCheck();
                ServiceCodeCheck();
            }
            catch (MSRDecoderException e)
            {
                // The first failing check stops the rest; its error code becomes the card status
                // and the exception is passed on.
                m_iCardStatus = e.GetErrorCode();
                throw e;
            }
            m_iCardStatus = MSRDecoderConst.CARD_SUCCESS;
        }

        /// <summary>
        /// Track 1 supplies the account number, expiration date, name parts, service code and
        /// discretionary data.
        /// </summary>
        protected override void EditCardStructTrack1(MSRDecodeStruct objMSRDecodeStruct)
        {
            m_objMSRCardStruct.SetAccountNumber(objMSRDecodeStruct.GetAccountNumber());
            m_objMSRCardStruct.SetExpirationDate(objMSRDecodeStruct.GetExpirationDate());
            m_objMSRCardStruct.SetFirstName(objMSRDecodeStruct.GetFirstName());
            m_objMSRCardStruct.SetMiddleInitial(objMSRDecodeStruct.GetMiddleInitial());
            m_objMSRCardStruct.SetServiceCode(objMSRDecodeStruct.GetServiceCode());
            m_objMSRCardStruct.SetSuffix(objMSRDecodeStruct.GetSuffix());
            m_objMSRCardStruct.SetSurname(objMSRDecodeStruct.GetSurname());
            m_objMSRCardStruct.SetTitle(objMSRDecodeStruct.GetTitle());
            m_objMSRCardStruct.SetTrack1DiscretionaryData(objMSRDecodeStruct.GetDiscretionaryData());
        }

        /// <summary>
        /// From track 2 only the discretionary data is copied; this method leaves every other card
        /// field untouched.
        /// </summary>
        protected override void EditCardStructTrack2(MSRDecodeStruct objMSRDecodeStruct)
        {
            m_objMSRCardStruct.SetTrack2DiscretionaryData(objMSRDecodeStruct.GetDiscretionaryData());
        }
    }
}
