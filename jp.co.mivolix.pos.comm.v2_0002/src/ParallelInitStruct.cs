using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    using jp.co.mivolix.pos.comm.v3_0001;

    //------------------------------------------------------------------------------------
    /// <summary>
    ///     Parallel communication setting value manager.<br />
    /// </summary>
    /// <include file="../jp.co.mivolix.pos.comm_doc/ParallelInitStruct.xml" path='/Comment[@name="ParallelInitStruct"]/member[@name=""]'/>
    //------------------------------------------------------------------------------------
    public class ParallelInitStruct : PortInitStruct
    {
        //------------------------------------------------------------------------------------
        // Constructor.
        //------------------------------------------------------------------------------------

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/ParallelInitStruct.xml" path='/Comment[@name="constructor"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public ParallelInitStruct()
         : base()
        {

        }

        //------------------------------------------------------------------------------------
        // Method name.
        //------------------------------------------------------------------------------------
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
            //Comparator. Nothing to add
            bool bEq = false;
            // The type check is done here because the base class alone would accept any
            // PortInitStruct. Without it, a UsbInitStruct could equal a parallel one.
            if (objEquals is ParallelInitStruct)
            {
                // The parallel settings add no fields of their own, so equality is exactly the
                // base comparison once the type matches.
                bEq = base.Equals(objEquals);
            }
            // The result stays false for null or for any other type.
            return bEq;
        }
    }
}
