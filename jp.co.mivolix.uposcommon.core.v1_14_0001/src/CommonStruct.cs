/*
 * Compares and copies derived objects by reflection over their public methods that start with
 * uppercase "Get". Equals compares each getter's result on both objects, and Clone passes each
 * result to the matching "Set" method of a new instance made by the parameterless constructor.
 * GetHashCode returns the constant 0, so objects that compare equal always share a hash.
 */
using System;
using System.Reflection;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// Summary description for CommonStruct.
	/// </summary>
	public class CommonStruct
	{
		/// <summary>
		/// 内容比較(getXxでチェック) クラス存在チェック付
		/// </summary>
		/// <param name="objTarget"></param>
		/// <returns></returns>
		public override bool Equals(Object objTarget)
		{
			// A null ignore list means every "Get" method is compared.
			return Equals(objTarget, null);
		}

		/// <summary>
		/// ハッシュコード取得
		/// NOTE Dictionaryのキーにインスタンスを使用する可能性があるので実装
		/// 内容比較と矛盾しないよう、同値を返す
		/// </summary>
		public override int GetHashCode()
		{
			// Every instance lands in the same dictionary bucket, so lookups fall back to Equals.
			return 0;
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
			if (!GetType().Equals(objTarget.GetType()))
			{
				return false;
			}
			// The "Get" prefix also matches inherited public methods such as GetType and
			// GetHashCode. An exception from any matched method gives false through the catch
			// below.
			MethodInfo[] ms = objTarget.GetType().GetMethods();
			try
			{

				for (int i = 0; i < ms.Length; ++i)
				{
					if (ms[i].Name.StartsWith("Get"))
					{
						if (astrIgnore != null && astrIgnore.Length != 0)
						{
							bool ignorecheck = false;
							for (int j = 0; j < astrIgnore.Length; ++j)
							{
								// Ignore entries omit the prefix: "Id" skips "GetId".
								if (ms[i].Name.Equals("Get" + astrIgnore[j]))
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
						Object objGetTarget = ms[i].Invoke(objTarget, null);
						Object objGetRecord = ms[i].Invoke(this, null);
						if (objGetTarget != null || objGetRecord != null)
						{
							if (objGetTarget == null || objGetRecord == null)
							{
								return false;
							}
							if (objGetTarget.GetType().IsArray)
							{
								if (objGetTarget is Object[])
								{
									if (!ArraysSupport.IsArrayEqual((Array)objGetTarget, (Array)objGetRecord))
										return false;
									continue;
								}

								Type[] methodArgTypes = new Type[] { objGetTarget.GetType(), objGetTarget.GetType() };
								MethodInfo equalsMethod = typeof(Array).GetMethod("Equals", methodArgTypes);
								object[] param = new object[] { objGetTarget, objGetRecord };
								// Value-element arrays compare element by element, so {1,2} equals
								// {1,2}. Object[] values go to ArraysSupport.IsArrayEqual instead.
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
				// A throwing constructor makes Clone return null.
				return null;
			}

			MethodInfo[] ms = GetType().GetMethods();
			MethodInfo mSet = null;
			try
			{
				for (int i = 0; i < ms.Length; ++i)
				{
					if (ms[i].Name.StartsWith("Get"))
					{
						Object objTarget = null;
						try
						{
							objTarget = ms[i].Invoke(this, null);
						}
						catch (Exception e)
						{
							continue;
						}
						// The setter is "Set" plus the getter's suffix and takes the getter's
						// return type. For GetType this looks for "SetType(Type)".
						Type[] argTypes = new[] { ms[i].ReturnType };
						try
						{
							// セットメソッドの取得
							mSet = GetType().GetMethod("Set" + ms[i].Name.Substring(3), argTypes);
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
							// Every array, including Object[] and empty ones, is copied into a new
							// array of the same element type and length.
							Object cloneArrayObj = Array.CreateInstance(objTarget.GetType().GetElementType(), iLength);
							Array.Copy((Array)objTarget, 0, (Array)cloneArrayObj, 0, iLength);
							args[0] = cloneArrayObj;
						}
						else
						{
							args[0] = objTarget;
						}

						// If no matching setter exists, this getter is skipped.
						if (mSet == null)
						{
							continue;
						}
						// A throwing setter is not caught here. The outer catch ends the loop, and
						// the partly filled instance is returned.
						mSet.Invoke(objNew, args);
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
