/*
 * Compares and copies objects of derived types by reflection over their public methods whose names
 * start with lowercase "get". Equals pairs each such getter's result on both objects and compares
 * arrays element by element. Clone builds a new instance through the parameterless constructor and
 * passes each getter's value to the matching "set" method. GetHashCode depends only on the type,
 * which stays consistent with Equals because equal objects must share a type.
 */
using System;
using System.Reflection;

namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// 構造体の基底クラス
	/// </summary>
	public class BaseStruct
	{
		/// <summary>
		/// 内容比較(getXxでチェック) クラス存在チェック付
		/// </summary>
		/// <param name="objTarget"></param>
		/// <returns></returns>
		public override bool Equals(Object objTarget)
		{
			// A null ignore list means every "get" method is compared.
			return Equals(objTarget, null);
		}

		/// <summary>
		/// ハッシュコード取得
		/// NOTE Dictionaryのキーにインスタンスを使用する可能性があるので実装しておく
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// All instances of one derived type share this hash, so dictionary lookups among them
			// rely on Equals.
			return GetType().GetHashCode();
		}

		/// <summary>
		/// 内容比較(getXxでチェック) クラス存在チェック付
		/// </summary>
		/// <param name="objTarget"></param>
		/// <param name="astrIgnore"></param>
		/// <returns></returns>
		protected virtual bool Equals(Object objTarget, string[] astrIgnore)
		{
			if (objTarget == null)
			{
				return false;
			}
			// The runtime types must match exactly, so a derived instance never equals a base
			// instance.
			if (!GetType().Equals(objTarget.GetType()))
			{
				return false;
			}
			MethodInfo[] ms = objTarget.GetType().GetMethods();
			try
			{
				for (int i = 0; i < ms.Length; ++i)
				{
					if (ms[i].Name.StartsWith("get"))
					{
						if (astrIgnore != null && astrIgnore.Length != 0)
						{
							bool ignorecheck = false;
							for (int j = 0; j < astrIgnore.Length; ++j)
							{
								// Ignore entries omit the prefix: the entry "Name" skips the
								// method "getName".
								if (ms[i].Name.Equals("get" + astrIgnore[j]))
								{
									ignorecheck = true;
									break;
								}
							}
							if (ignorecheck)
							{
								continue;
							}
						}
						// Getters are invoked with no arguments, and any exception from them
						// reaches the catch below and gives false.
						Object objGetTarget = ms[i].Invoke(objTarget, null);
						Object objGetRecord = ms[i].Invoke(this, null);
						// Two null results count as equal, while exactly one null means unequal.
						if (objGetTarget != null || objGetRecord != null)
						{
							if (objGetTarget == null || objGetRecord == null)
							{
								return false;
							}
							if (objGetTarget.GetType().IsArray)
							{
								// Reference-element arrays go to ArraysSupport.IsArrayEqual. Other
								// arrays use the structural equality comparer, so two int arrays
								// {1,2} and {1,2} count as equal.
								if (objGetTarget is Object[])
								{
									if (!jp.co.mivolix.uposcommon.util.ArraysSupport.IsArrayEqual((Array)objGetTarget, (Array)objGetRecord))
										return false;
									continue;
								}

								Type[] methodArgTypes = new Type[] { objGetTarget.GetType(), objGetTarget.GetType() };
								MethodInfo equalsMethod = typeof(Array).GetMethod("equals", methodArgTypes);
								object[] param = new object[] { objGetTarget, objGetRecord };
								if (((System.Collections.IStructuralEquatable)objGetTarget).Equals(objGetRecord, System.Collections.StructuralComparisons.StructuralEqualityComparer))
								{
									continue;
								}
								return false;
							}
							if (!objGetRecord.Equals(objGetTarget))
							{
								return false;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// クローン作成
		/// </summary>
		/// <returns></returns>
		public virtual Object Clone()
		{
			// If no public parameterless constructor exists, objNew stays a plain Object, and that
			// is what Clone returns.
			Object objNew = new Object();

			try
			{
				Type[] argTypes = new Type[] { };
				foreach (ConstructorInfo ci in GetType().GetConstructors())
				{
					if (ci.GetParameters().Length == 0)
					{
						// コンストラクタを使ってインスタンス化
						objNew = GetType().GetConstructor(argTypes).Invoke(new object[] { });
						break;
					}
				}
			}
			catch (Exception e)
			{
				return null;
			}

			MethodInfo[] ms = GetType().GetMethods();
			MethodInfo mSet = null;
			try
			{
				for (int i = 0; i < ms.Length; ++i)
				{
					if (ms[i].Name.StartsWith("get"))
					{
						Object objTarget = null;
						try
						{
							// A getter that throws is skipped, so its property keeps the new
							// instance's default.
							objTarget = ms[i].Invoke(this, null);
						}
						catch (Exception e)
						{
							continue;
						}
						Type[] argTypes = new Type[] { ms[i].ReturnType };
						// The setter is "set" plus the getter's suffix and takes the getter's
						// return type, so "getCount" returning int pairs with "setCount(int)".
						// GetMethod returns null when no such setter exists.
						try
						{
							// セットメソッドの取得
							mSet = GetType().GetMethod("set" + ms[i].Name.Substring(3), argTypes);
						}
						catch (Exception e)
						{
							continue;
						}

						Object[] args = new Object[1];
						if (objTarget != null && objTarget.GetType().IsArray)
						{
							// クローン作成時の配列の扱いについて：
							// 配列の代入対象を渡されたインスタンスと同じ長さの配列として代入する
							int iLength = ((Array)objTarget).Length;
							// An empty array is passed on as the same instance.
							if (iLength == 0)
							{
								args[0] = objTarget;
							}
							else if (objTarget is Object[])
							{
								Object[] cloneObjs = jp.co.mivolix.uposcommon.util.CollectionSupport.ToCollectionSupport((Object[])objTarget).ToArray();
								args[0] = cloneObjs;
							}
							else
							{
								// 代入先配列の動的生成
								Object cloneArrayObj = null;
								if (objTarget is sbyte[])
								{
									cloneArrayObj = new sbyte[iLength];
								}
								else if (objTarget is byte[])
								{
									cloneArrayObj = new byte[iLength];
								}
								else if (objTarget is int[])
								{
									cloneArrayObj = new int[iLength];
								}
								else if (objTarget is short[])
								{
									cloneArrayObj = new short[iLength];
								}
								else if (objTarget is long[])
								{
									cloneArrayObj = new long[iLength];
								}
								else if (objTarget is char[])
								{
									cloneArrayObj = new char[iLength];
								}
								else if (objTarget is double[])
								{
									cloneArrayObj = new double[iLength];
								}
								else if (objTarget is float[])
								{
									cloneArrayObj = new float[iLength];
								}
								else if (objTarget is bool[])
								{
									cloneArrayObj = new bool[iLength];
								}
								else
								{
									// Other arrays get a new array of the same element type and
									// length, and Array.Copy fills it, so the clone does not share
									// the source's array instance.
									cloneArrayObj = Array.CreateInstance(objTarget.GetType().GetElementType(), iLength);
								}

								// 代入
								Array.Copy((Array)objTarget, 0, (Array)cloneArrayObj, 0, iLength);
								args[0] = cloneArrayObj;
							}
						}
						else
						{
							// Non-array values, including null, are passed as is, so
							// reference-type values are shared by the source and the clone.
							args[0] = objTarget;
						}

						if (mSet == null)
						{
							continue;
						}
						try
						{
							// A setter that throws is skipped, leaving that property at its
							// default.
							mSet.Invoke(objNew, args);
						}
						catch (Exception e)
						{
							continue;
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return objNew;
		}

	}
}
