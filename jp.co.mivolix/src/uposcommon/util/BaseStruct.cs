/*
 * Gives subclasses value equality and copying through reflection over their public methods whose
 * names start with lowercase get. Equals invokes each such method on both objects and compares the
 * results, and it compares arrays element by element through ArraysSupport. Clone builds a new
 * instance with the parameterless constructor and passes each getter's result to the set method
 * that has the same suffix and type. Both expect the getters to take no arguments. Both stop at
 * the first exception: Equals then answers false, and Clone returns what it has filled so far.
 */
using System;
using System.Reflection;

namespace jp.co.mivolix.uposcommon.util
{
    public class BaseStruct
    {
        public override bool Equals(Object objTarget)
        {
            // Compares every get method, with nothing ignored.
            return Equals(objTarget, null);
        }

        public override int GetHashCode()
        {
            // Keeps the base object hash rather than one taken from the compared values, so two
            // instances that Equals finds equal need not share a hash code.
            return base.GetHashCode();
        }

        /// <summary>
        /// Each ignore entry is matched against the method name as get plus the entry, so the entry
        /// Name skips getName.
        /// </summary>
        protected virtual bool Equals(Object objTarget, string[] astrIgnore)
        {
            Object objTemp1, objTemp2;

            if (objTarget == null)
            {
                return false;
            }

            // Types must match exactly, so a subclass instance never equals a base-class instance.
            if (!this.GetType().Equals(objTarget.GetType()))
            {
                return false;
            }

            // GetMethods lists public methods, inherited ones included; GetType and GetHashCode
            // start with capital Get and are not matched, but property accessors such as get_Size
            // are, and skipping one needs the ignore entry _Size.
            MethodInfo[] mets = objTarget.GetType().GetMethods();

            try
            {
                for (int i = 0; i < mets.Length; i++)
                {
                    if (mets[i].Name.StartsWith("get"))
                    {
                        if (null != astrIgnore && 0 != astrIgnore.Length)
                        {
                            Boolean boCont = false;

                            for (int j = 0; j < astrIgnore.Length; j++)
                            {
                                if (mets[i].Name.Equals("get" + astrIgnore[j]))
                                {
                                    boCont = true;
                                    break;
                                }
                            }
                            if (boCont)
                            {
                                continue;
                            }
                        }

                        // A get method that needs parameters throws when invoked with none, and
                        // the catch below turns that into false.
                        objTemp1 = mets[i].Invoke(objTarget, null);
                        objTemp2 = mets[i].Invoke(this, null);
                        // Two nulls count as equal, and a single null is a mismatch.
                        if (objTemp1 != null || objTemp2 != null)
                        {
                            if (objTemp1 == null || objTemp2 == null)
                            {
                                return false;
                            }
                            else if (objTemp1.GetType().IsArray)
                            {
                                // Reference-type arrays such as string[] match Object[], and
                                // value-type arrays such as int[] take the general Array path; if
                                // the other side has a different array type the cast throws, which
                                // gives false.
                                if (objTemp1 is Object[])
                                {
                                    if (ArraysSupport.IsArrayEqual((Object[])objTemp1, (Object[])objTemp2))
                                    {
                                        continue;
                                    }
                                    return false;
                                }

                                if (ArraysSupport.IsArrayEqual((Array)objTemp1, (Array)objTemp2))
                                {
                                    continue;
                                }
                                return false;
                            }
                            else if (!objTemp2.Equals(objTemp1))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public virtual object Clone()
        {
            // If the type has no public parameterless constructor, this stays a plain object;
            // setter calls on it then throw, and the copy ends with that plain object.
            object res = new object();

            MethodInfo[] mets;
            MethodInfo metSetter;

            try
            {
                Type[] types = new Type[0];
                // GetConstructors returns only public instance constructors, so a non-public
                // parameterless constructor is not used.
                ConstructorInfo[] cons = this.GetType().GetConstructors();
                for (int i = 0; i < cons.Length; i++)
                {
                    if (cons[i].GetParameters().Length == 0)
                    {
                        res = this.GetType().GetConstructor(types).Invoke(new Object[0]);
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // A constructor that throws makes Clone return null.
                return null;
            }

            mets = this.GetType().GetMethods();
            metSetter = null;

            try
            {
                for (int i = 0; i < mets.Length; i++)
                {
                    if (mets[i].Name.StartsWith("get"))
                    {
                        Object objTemp = null;

                        try
                        {
                            // A getter that throws, such as one that needs arguments, is skipped
                            // and the copy goes on.
                            objTemp = mets[i].Invoke(this, null);
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        Type[] typs = { mets[i].ReturnType };
                        try
                        {
                            // The setter must have the getter's suffix and exactly the getter's
                            // return type, so getSize returning int needs setSize(int), and a
                            // property accessor get_Size maps to set_Size.
                            metSetter = this.GetType().GetMethod(
                                           "set" + mets[i].Name.Substring(3), typs);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (metSetter == null)
                        {
                            continue;
                        }

                        object[] setObj = new object[1];
                        // A null getter result is passed on to the setter as null.
                        if (objTemp != null)
                        {
                            if (objTemp.GetType().IsArray)
                            {
                                int iCount = ((Array)objTemp).Length;

                                if (iCount == 0)
                                {
                                    // An empty array is handed over as the same instance.
                                    setObj[0] = objTemp;
                                }
                                else if (objTemp is Object[])
                                {
                                    // Reference-type arrays go through CollectionSupport, and the
                                    // setter receives its ToArray result.
                                    Object[] objArray = CollectionSupport.ToCollectionSupport((Object[])objTemp).ToArray();
                                    setObj[0] = objArray;
                                }
                                else
                                {
                                    // The listed primitive element types get typed arrays. Other
                                    // element types get an array built from the element type.
                                    Object objArray = null;
                                    if (objTemp is sbyte[])
                                    {
                                        objArray = new sbyte[iCount];
                                    }
                                    else if (objTemp is int[])
                                    {
                                        objArray = new int[iCount];
                                    }
                                    else if (objTemp is short[])
                                    {
                                        objArray = new short[iCount];
                                    }
                                    else if (objTemp is long[])
                                    {
                                        objArray = new long[iCount];
                                    }
                                    else if (objTemp is char[])
                                    {
                                        objArray = new char[iCount];
                                    }
                                    else if (objTemp is double[])
                                    {
                                        objArray = new double[iCount];
                                    }
                                    else if (objTemp is float[])
                                    {
                                        objArray = new float[iCount];
                                    }
                                    else if (objTemp is bool[])
                                    {
                                        objArray = new bool[iCount];
                                    }
                                    else
                                    {
                                        // Covers element types not listed above, such as byte or a
                                        // struct, and creates an array of the same element type.
                                        objArray = Array.CreateInstance(objTemp.GetType().GetElementType(), iCount);
                                    }
                                    // Only value-type element arrays reach here, so the clone gets
                                    // its own array, and writes to it do not reach the original.
                                    Array.Copy((Array)objTemp, 0, (Array)objArray, 0, iCount);

                                    setObj[0] = objArray;
                                }
                            }
                            else
                            {
                                // Any other value, including a reference object, is passed as the
                                // same reference, so the clone shares it.
                                setObj[0] = objTemp;
                            }
                        }
                        // A getter with no matching setter was skipped above, so metSetter is set
                        // here.
                        metSetter.Invoke(res, setObj);
                    }
                }
            }
            catch (Exception)
            {
            }

            // An exception inside the loop ends copying without a signal, so res can come back
            // with only some values set.
            return res;
        }
    }
}
