////////////////////////////////////////////////////////////////////////////////
//
// ParallelInitStruct.cs
//
////////////////////////////////////////////////////////////////////////////////

using System;

namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// Init settings for a parallel port; it adds no fields, so equality rests entirely on the base
	/// class comparison.
	/// </summary>
	public class ParallelInitStruct : PortInitStruct
	{
        #region Public Methods

        public ParallelInitStruct() : base()
		{}

        /// <summary>
        /// Compares the specified Object to this instance.
        /// </summary>
        /// <param name="objEquals">The Object to compare with the current instance.</param>
        /// <returns>Returns true if objEquals and the current instance are both Parallel structure and equal.</returns>
        /// <remarks>The Equals method compares the value of the objEquals parameter to the current structure instance and
        /// returns a value that indicates their equality.</remarks>
        public override bool Equals(object objEquals) 
        {
            // Anything that is not a ParallelInitStruct, including null, is unequal without
            // calling the base. A subclass instance still passes the type test. GetHashCode is not
            // overridden here.
            bool bResult = false;

            // determine whether Class ParallelInitStruct or nothing
            if (objEquals is ParallelInitStruct) {
                bResult = base.Equals(objEquals);
            }

            return bResult;
        }

        #endregion
    }
}
