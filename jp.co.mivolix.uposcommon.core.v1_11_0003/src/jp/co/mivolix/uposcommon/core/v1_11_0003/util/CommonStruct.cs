/*
 * Gives subclasses value-style equality and copying by reflecting over their public methods whose
 * names begin with "Get". Equals calls each such getter on both objects and compares the results,
 * with arrays compared element by element, and treats any exception as inequality. Clone creates
 * an instance through the public parameterless constructor and passes each getter's value to the
 * "Set" method of the same name. Both require getters that take no arguments and setters that take
 * exactly the getter's return type.
 */
namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util {

	using System;
	using System.Reflection;
	using jp.co.mivolix.uposcommon.util;

	/// <summary>
	/// <para>
	/// 構造体を継承するクラスになる。
	/// 
	/// 配列データの判定機能を持ち、配列の中身が違う場合は、falseを戻す
	/// </para>
	/// 
	/// <para>Since V1.0.0</para>
	/// </summary>
	public class CommonStruct {

		/// <summary>
		/// CommonStructクラスを継承するクラス同士の比較を行う
		/// </summary>
		/// <param name="objTarget">比較対象のオブジェクト</param>
		/// <returns>
		/// <para>true: 同一</para>
		/// <para>false: 上記以外</para>
		/// </returns>
		public override bool Equals(object objTarget) {
			// A null ignore list means every public Get method is compared, including inherited
			// ones such as GetType and GetHashCode.
			return Equals(objTarget, null);
		}

		/// <summary>
		/// ハッシュ コード値を返します。
		/// </summary>
		public override int GetHashCode() {
			// Every instance returns 0, so objects that Equals treats as equal always share a hash
			// code.
			return 0;
		}

		/// <summary>
		/// CommonStructクラスを継承するクラス同士の比較を行う
		/// 比較除外項目を指定することができる。
		/// </summary>
		/// <param name="objTarget">比較対象のオブジェクト</param>
		/// <param name="astrIgnore">比較除外項目の関数名。Get以後の文字列。</param>
		/// <returns>
		/// <para>true: 同一</para>
		/// <para>false: 上記以外</para>
		/// </returns>
		protected virtual bool Equals(object objTarget, string[] astrIgnore) {

			if (objTarget == null) {
				return false;
			}

			// Runtime types must match exactly, so a subclass instance never equals a base-class
			// instance.
			if (GetType().Equals(objTarget.GetType()) == false) {
				return false;
			}

			// GetMethods returns public methods only, inherited ones included; a Get method that
			// needs arguments makes Invoke throw, which the catch below turns into false.
			MethodInfo[] methods = objTarget.GetType().GetMethods();
			Object objThis;
			Object objComp;

			try {
				for (int i = 0; i < methods.Length; i++) {
					if (methods[i].Name.StartsWith("Get")) {
						if (astrIgnore != null && astrIgnore.Length > 0) {
							bool blnIgnore = false;
							for (int j = 0; j < astrIgnore.Length; j++) {
								// Ignore entries are the name after "Get": {"Data"} skips GetData
								// but not GetDataLength.
								if (methods[i].Name.Equals("Get" + astrIgnore[j])) {
									blnIgnore = true;
									break;
								}
							}
							if (blnIgnore) {
								continue;
							}
						}

						objComp = methods[i].Invoke(objTarget, null);
						objThis = methods[i].Invoke(this, null);

						if (objComp == null && objThis == null) {
							continue;
						}

						if (objComp != null && objThis != null) {
							// "is object[]" holds for reference-element arrays such as string[]
							// through array covariance, but not for value-type arrays such as
							// byte[].
							if (objComp.GetType().IsArray) {
								// Reference-element arrays are compared element by element;
								// primitive arrays are compared element by element as well.
								if (objComp is object[]) {
									if (ArraysSupport.IsArrayEqual((Array)objComp, (Array)objThis) == false) {
										return false;
									}
								} else {
									bool boolArrayCheck = IsPrimitiveArrayEqual((Array)objComp, (Array)objThis);
									if (boolArrayCheck == false) {
										return false;
									}
								}
							} else {
								if (objThis.Equals(objComp) == false) {
									return false;
								}
							}
						} else {
							return false;
						}
					}
				}
			} catch (Exception) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Object.Equals compares boxed elements by value and type, so int 1 never equals long 1.
		/// For two-dimensional arrays only rank and total length are checked before elements are
		/// enumerated in order, so a 2x3 and a 3x2 array holding the same sequence compare equal.
		/// </summary>
		private static bool IsPrimitiveArrayEqual(Array arrA, Array arrB) {
			if (arrA.Length != arrB.Length || arrA.Rank != arrB.Rank) {
				return false;
			}
			System.Collections.IEnumerator enumA = arrA.GetEnumerator();
			System.Collections.IEnumerator enumB = arrB.GetEnumerator();
			while (enumA.MoveNext() && enumB.MoveNext()) {
				if (Object.Equals(enumA.Current, enumB.Current) == false) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// CommonStructクラスを継承するクラスのDeepCopy。
		/// オブジェクトの、getとsetの関数名を割り出し、
		/// 同名のメソッドがあれば呼び出す
		/// </summary>
		/// <returns>このオブジェクトのコピー</returns>
		public virtual object Clone() {
			// If no public parameterless constructor exists, this stays a plain Object; the setter
			// calls below then throw on it, and the outer catch returns it.
			Object objReturn = new Object();

			try {
				Type[] typeTemp = new Type[0];
				ConstructorInfo[] objCInfo = GetType().GetConstructors();

				foreach (ConstructorInfo cInfo in objCInfo) {
					ParameterInfo[] pInfo = cInfo.GetParameters();
					if (pInfo.Length == 0) {
						objReturn = GetType().GetConstructor(typeTemp).Invoke(new object[0]);
						break;
					}
				}
			} catch (Exception) {
				return null;
			}

			// アウトプットの先とその参照するメソッドを精査する
			MethodInfo[] objTOutput = GetType().GetMethods();
			MethodInfo objTSetParm = null;

			try {
				for (int i = 0; i < objTOutput.Length; i++) {
					if (objTOutput[i].Name.StartsWith("Get")) // Getで始まっていれば
					{
						Object objParm = null;
						try {
							// A getter that throws is skipped and does not stop the copy.
							objParm = objTOutput[i].Invoke(this, null);
						} catch (Exception) {
							continue;
						}

						Type[] typePParm = { objTOutput[i].ReturnType };

						try {
							// The setter must take exactly the getter's return type; a getter
							// without a matching setter leaves objTSetParm null, and that value
							// is skipped.
							objTSetParm = GetType().GetMethod("Set" + objTOutput[i].Name.Substring(3), typePParm); // Getを除いた関数名+Setで探す
						} catch (Exception) {
							continue;
						}
						if (objTSetParm == null) {
							continue;
						}

						Object[] objParms = new Object[1];
						// An array is copied into a new one-dimensional array of the same element
						// type and length, but its reference elements are shared; non-array values
						// are passed on as the same reference.
						if (objParm != null && objParm.GetType().IsArray) {
							int length = ((Array)objParm).Length;
							Type t = objParm.GetType().GetElementType();
							Object copy = Array.CreateInstance(t, length);
							Array.Copy((Array)objParm, 0, (Array)copy, 0, length);
							objParms[0] = copy;
						} else {
							objParms[0] = objParm;
						}
						// An exception from any setter reaches the outer catch and stops the loop,
						// so later properties keep their constructor values.
						objTSetParm.Invoke(objReturn, objParms);
					}
				}
			} catch (Exception) {
			}

			return objReturn;
		}
	}

}
