/*
 * Array helpers: an element-wise equality test, and a fill routine that converts the value to the
 * array's element type and then writes a range.
 */
using System;

namespace jp.co.mivolix.uposcommon.util
{
    public class ArraysSupport
    {
        public ArraysSupport()
        {
        }

        /// <summary>
        /// Lengths must match, then boxed elements are compared with Equals, so int 1 and long 1
        /// differ; a null element in array1 throws.
        /// </summary>
        public static bool IsArrayEqual(Array array1, Array array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int i = 0; i < array1.Length; i++)
            {
                if (!array1.GetValue(i).Equals(array2.GetValue(i)))
                {
                    return false;
                }
            }

            return true;
        }

        /*
         * The implementation of this method is
         * and based on the original implementation of
         * Arrays.fill(Object[] a, int fromIndex, int toIndex, Object val)
         *
         * in Java
         */
        public static void FillArray(Array array, int fromindex, int toindex, Object val)
        {
            Object castVal = val;
            Type elementType = array.GetType().GetElementType();

            // The conversion runs before the range checks, and a null val throws at GetType.
            if (elementType != val.GetType())
            {
                castVal = Convert.ChangeType(val, elementType);
            }

            if (array.Length == 0)
            {
                throw new NullReferenceException();
            }

            if (fromindex > toindex)
            {
                throw new ArgumentException();
            }

            if (fromindex < 0 || array.Length < toindex)
            {
                throw new IndexOutOfRangeException();
            }

            // The postfix decrement yields the old value, so i starts at fromindex either way;
            // with 2 and 5, slots 2, 3 and 4 are set.
            for (int i = (fromindex <= 0) ? fromindex : fromindex--; i < toindex; i++)
            {
                array.SetValue(castVal, i);
            }
        }

        /// <summary>
        /// An empty array throws NullReferenceException from the check above.
        /// </summary>
        public static void FillArray(Array array, object val)
        {
            FillArray(array, 0, array.Length, val);
        }
    }
}
