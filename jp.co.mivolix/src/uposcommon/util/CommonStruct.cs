using System;
using System.Reflection;

namespace jp.co.mivolix.uposcommon.util
{
	/// <summary> CommonStruct Class. </summary>
	public class CommonStruct
	{
		public CommonStruct()
		{
		}

		/// <summary>Checks all CommonStruct values.</summary>
		public override bool Equals(Object objTarget)
		{
			// Every public parameterless getter is compared, with no exclusions.
			return Equals(objTarget, null);
		}
		
		/// <summary> First of the two contents are the same, the two cannot be the same even if the hash value.
		/// For validation, since the hash value is not set a suitable value. 
		/// De facto same as the Equals method (Mc.) of this class, it is an action to achieve the purpose of a validation. </summary>
		public override int GetHashCode()
		{
			//return fixed value.
			//additional item values to retrieve a specific number value of part or all of the information may be used
			return 0;
		}
		
		/// <summary>Checks all CommonStruct values.</summary>
		/// <param name="objTarget">Being admitted to this class (the destination)</param>
		/// <param name="astrIgnore">Target characteristics Method</param>
		/// <returns>bool true match / false coincidence</returns>
		protected virtual bool Equals(Object objTarget, System.String[] astrIgnore)
		{
			// Objects are equal only when both have exactly the same runtime type, so a subclass
			// instance never equals its base.
			if (objTarget == null)
			{
				return false;
			}
			
			if (GetType() != objTarget.GetType())
			{
				return false;
			}
			
			System.Object objMine;
			System.Object objOther;

			// Every public method whose name starts with "Get" is invoked, inherited ones
			// included. A Get method that needs arguments throws on Invoke, and the catch below
			// then makes Equals return false. Subclasses must therefore keep such methods out of
			// public Get names.
			System.Reflection.MethodInfo[] objMethds = objTarget.GetType().GetMethods();
			
			try
			{
				for (System.Int32 i = 0; i < objMethds.Length; i++)
				{
					if (!objMethds[i].Name.StartsWith("Get"))
					{
						continue;
					}

					// Ignore names leave out the prefix, e.g. {"Timeout"} skips GetTimeout.
					if (astrIgnore != null && astrIgnore.Length != 0)
					{
						System.Boolean bFind = false;
						for (System.Int32 j = 0; j < astrIgnore.Length; j++)
						{
							if (objMethds[i].Name.Equals("Get" + astrIgnore[j]))
							{
								bFind = true;
								break;
							}
						}
						if (bFind)
						{
							continue;
						}
					}

					objMine = objMethds[i].Invoke(objTarget, null);
					objOther = objMethds[i].Invoke(this, null);
					
					// Determine whether or equality to NULL.
					if (objMine == null && objOther == null)
					{
						
					}
					else
					{
						// One of the NULL or not the same is unequal. But if the other when both are NULL is the same as 
						// empty element in the array structure.
						if (objMine == null || objOther == null)
						{
							
							return false;
						}
						
						// If the array is determined whether the array of the same value with each element
						if (objMine.GetType().IsArray)
						{
							// Object arrays are compared element by element through ArraysSupport.
							if (objMine is System.Object[])
							{
								System.Boolean bEqual = false;
								bEqual = ArraysSupport.IsArrayEqual((Object[])objMine, (Object[])objOther);
								if (bEqual)
								{
									continue;
								}
								else
								{
									return false;
								}
							}
							
							System.Type[] aobjParameterTypes;

							aobjParameterTypes = new System.Type[2] {typeof(System.Object), typeof(System.Object)};
							MethodInfo methodEqual = typeof(System.Collections.IEqualityComparer).GetMethod("Equals", aobjParameterTypes);

							object[] aobjParams = new object[2] {objMine, objOther};

							if ((System.Boolean) methodEqual.Invoke(System.Collections.StructuralComparisons.StructuralEqualityComparer, aobjParams))
							{
								continue;
							}
							else
							{
								return false;
							}
						}
						
						if (!((objOther.Equals(objMine))))
						{
							return false;
						}
					}
				}
			}
			catch (System.Exception)
			{
				// Any exception from a getter counts as unequal.
				return false;
			}
			
			return true;
		}
		
		/// <summary>Delivery duplicates CommonStruct object.</summary>
		/// <returns> Object object </returns>
		public virtual System.Object Clone()
		{
			// A public parameterless constructor is required. Without one the result stays a bare
			// Object and no values are copied.
			System.Object objStruct = new Object();
			try
			{
				foreach (System.Reflection.ConstructorInfo objConst in GetType().GetConstructors())
				{
					if (objConst.GetParameters().Length == 0)
					{
                        System.Type[] objDummy = new System.Type[0];
						objStruct = GetType().GetConstructor(objDummy).Invoke(new Object[0]);
						break;
					}
				}
			}
			catch (System.Exception)
			{
				return null;
            }
			
			MethodInfo[] objMethds = GetType().GetMethods();
			MethodInfo objSetMethod = null;
			
			try
			{
				for (int iMethTest = 0; iMethTest < objMethds.Length; iMethTest++)
				{
					if (objMethds[iMethTest].Name.StartsWith("Get"))
					{
                        Object objValue = null;
						try
						{
							// A getter that throws is skipped, and its property keeps the new
							// instance's default.
							objValue = objMethds[iMethTest].Invoke(this, null);
						}
						catch (System.Exception)
						{
							continue;
						}
						System.Type[] objDummyType = new System.Type[1];
						objDummyType[0] = objMethds[iMethTest].ReturnType;
						try
						{
							// The setter must be named Set plus the getter's suffix and must take
							// exactly the getter's return type.
							objSetMethod = GetType().GetMethod("Set" + objMethds[iMethTest].Name.Substring(3), objDummyType);
							if (objSetMethod == null)
							{
								continue;
							}
						}
						catch (System.Exception)
						{
							continue;
						}
						object[] objDummyObject = new Object[1];
						// Arrays are copied one level deep: a new array is made, but reference
						// elements are shared with the source.
						if (objValue != null && objValue.GetType().IsArray)
						{
							int iLengh = ((Array) objValue).Length;
							Object objNewValue = Array.CreateInstance(objValue.GetType().GetElementType(), iLengh);
							Array.Copy((Array) objValue, 0, (Array) objNewValue, 0, iLengh);
							objDummyObject[0] = objNewValue;
						}
						else
						{
							objDummyObject[0] = objValue;
						}
						
						objSetMethod.Invoke(objStruct, objDummyObject);
					}
				}
			}
			catch (System.Exception)
			{
			}
			
			return objStruct;
        }
    }
}
