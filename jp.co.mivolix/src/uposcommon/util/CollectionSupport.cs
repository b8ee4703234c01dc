using System;
using System.Collections;

namespace jp.co.mivolix.uposcommon.util
{
    /// <summary>
    /// A list filled from an array, so the array can be copied with ToArray().
    /// </summary>
    public class CollectionSupport : ArrayList
    {
        /// <summary>
        /// A list holding the elements of the array, in order.
        /// </summary>
        public static CollectionSupport ToCollectionSupport(Object[] aobjArray)
        {
            CollectionSupport objCollection = new CollectionSupport();
            objCollection.AddRange(aobjArray);
            return objCollection;
        }
    }
}
