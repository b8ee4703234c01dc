/*
 * Holds USB connection settings on top of the common port settings inherited from PortInitStruct.
 * It adds three integers: the output transfer endpoint (default 0), the interrupt transfer
 * endpoint (default 1) and a port name type (default 0). Each has a virtual getter and setter that
 * store any int without checks. Equality first requires the other object to be a UsbInitStruct,
 * then compares the three USB fields, and only if all three match does it defer to the base class
 * comparison.
 */
using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    using jp.co.mivolix.pos.comm.v3_0001;

    //------------------------------------------------------------------------------------
    /// <summary>
    ///     USB communication setting value management class.<br />
    /// </summary>
    /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="UsbInitStruct"]/member[@name=""]'/>
    //------------------------------------------------------------------------------------
    public class UsbInitStruct : PortInitStruct
    {
        //------------------------------------------------------------------------------------
        // Constructor.
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Output transfer endpoint.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected internal int m_iOutPipe = 0;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Interrupt transfer endpoint.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected internal int m_iInPipe = 1;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Port Name type.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected internal int m_iPortNameType = 0;

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="constructor"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public UsbInitStruct()
         : base()
        {

        }

        //------------------------------------------------------------------------------------
        // Method name.
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="GetOutPipe"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public virtual int GetOutPipe() => m_iOutPipe;
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="SetOutPipe"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public virtual void SetOutPipe(int iOutPipe) => m_iOutPipe = iOutPipe;
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="GetInPipe"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public virtual int GetInPipe() => m_iInPipe;
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="SetInPipe"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public virtual void SetInPipe(int iInPipe) => m_iInPipe = iInPipe;

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="GetPortNameType"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public virtual int GetPortNameType() => m_iPortNameType;

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/UsbInitStruct.xml" path='/Comment[@name="SetPortNameType"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public virtual void SetPortNameType(int iPortNameType) => m_iPortNameType = iPortNameType;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Compares object.
        /// </summary>
        /// <param name = "objEquals">
        /// Compare the object specified by argument.<br />
        /// </param>
        /// <return>
        /// Determines whether the comparison is equal.
        /// </return>
        //------------------------------------------------------------------------------------
        public override bool Equals(object objEquals)
        {
            // type check
            if (!(objEquals is UsbInitStruct))
            {
                // The is test is false for null and for any object that is not a UsbInitStruct,
                // such as a plain PortInitStruct or a ParallelInitStruct. Either one is unequal
                // here even if its common settings match.
                return false;
            }
            // cast type
            UsbInitStruct objUsbInitStruct = (UsbInitStruct)objEquals;

            //Compare member.

            if (m_iOutPipe != objUsbInitStruct.m_iOutPipe)
            {
                // Returns at the first mismatch without checking later fields. Example: this
                // object has out pipe 0 and the other has out pipe 2, so the result is false and
                // neither the in pipe nor the base settings are compared.
                return false;
            }
            // Two newly built objects both hold the default in pipe of 1, so this check passes
            // unless a setter has changed either value.
            if (m_iInPipe != objUsbInitStruct.m_iInPipe)
            {
                // Mismatched interrupt endpoints make the objects unequal even when the output
                // endpoints and port name types match.
                return false;
            }

            // The port name type takes part in equality, so two objects with the same endpoints
            // but different name types compare as different.
            if (m_iPortNameType != objUsbInitStruct.m_iPortNameType)
            {
                // Reached only after both endpoints have matched; this check is the last one on
                // the USB-only fields.
                return false;
            }
            // All three USB fields matched, so the result now depends only on the inherited
            // settings. The original object is passed unchanged, so the base comparison sees the
            // full UsbInitStruct rather than a narrowed copy.
            return base.Equals(objEquals);
        }


    }
}
