using System;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
    using System.Reflection;

    // **********************************************************************
    // BaseStructクラス
    //
    // 説明:
    //	 Cloneメソッドを持つクラスの基底クラス
    // **********************************************************************

	
	public class BaseStruct
	{
        /// <summary>
        /// 内部情報すべてを比較して判定する
        /// </summary>
        /// <param name="objTarget">比較対象</param>
        /// <returns>真否</returns>
        public override bool Equals(Object objTarget)
        {
            return (this.Equals(objTarget, null));
        }

        /// <summary>
        /// ハッシュコード取得（Objectのオーバーライド）
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            return (base.GetHashCode());
        }

        /// <summary>
        /// 内部情報を除外情報をもたせて比較する
        /// </summary>
        /// <param name="objTarget">比較対象：本クラス</param>
        /// <param name="astrIgnore">除外情報</param>
        /// <returns>等価真否情報</returns>
        protected virtual bool Equals(Object objTarget, String[] astrIgnore)
        {
	        if(objTarget == null)
	        {
		        return false;
	        }
	        if(!this.GetType().Equals(objTarget.GetType()))
	        {
		        return false;
	        }
            
	        System.Reflection.MethodInfo[] objMethods = (objTarget.GetType()).GetMethods();
	        try
	        {
		        for(int i=0; i<objMethods.Length; i++)
		        {
			        // get to method
			        if(objMethods[i].Name.StartsWith("get"))
			        {
				        if((astrIgnore != null) && (astrIgnore.Length > 0))
				        {
					        bool bJmp = false;
					        for(int j=0; j<astrIgnore.Length; j++)
					        {
						        if(objMethods[i].Name.Equals("get" + astrIgnore[j]))
						        {
							        bJmp = true;
							        break;
						        }
					        }
					        if(bJmp)
					        {
						        continue;
					        }
				        }
				        Object objTg = objMethods[i].Invoke(objTarget, null);
				        Object objSs = objMethods[i].Invoke(this, null);
				        if((objTg != null) || (objSs != null))
				        {
					        if((objTg == null) || (objSs == null))
					        {
						        return false;
					        }
					        // array
					        if(objTg.GetType().IsArray)
					        {
						        if(objTg is Object[])
						        {
							        if(ArraysSupport.IsArrayEqual((Array) objTg, (Array) objSs))
							        {
								        continue;
							        }
							        else
							        {
								        return false;
							        }
						        }
						        else
						        {
							        bool bRet = ((System.Collections.IStructuralEquatable)objTg).Equals(objSs, System.Collections.StructuralComparisons.StructuralEqualityComparer);
							        if(bRet)
							        {
								        continue;
							        }
							        else
							        {
								        return false;
							        }
						        }
					        }
					        else
					        {
						        if(!objSs.Equals(objTg))
						        {
							        return false;
						        }
					        }
				        }
			        }
		        }
	        }
	        catch(System.Exception)
	        {
		        return false;
	        }
	        return true;
        }

        // **********************************************************
        // Clone
        // クローンを作って返す
        // 戻り値(null):インスタンス生成失敗
        // **********************************************************
        public virtual System.Object Clone()
        {
            System.Object obj = new System.Object();
            //コンストラクタを実行してエラーが発生すれば返す値はNULL
            try
            {
                Type[] constructors;
                constructors = new Type[0];

                foreach (ConstructorInfo con in GetType().GetConstructors())
                {
                    ParameterInfo[] param = con.GetParameters();
                    if (param.Length == 0)
                    {
                        obj = this.GetType().GetConstructor(constructors).Invoke(new object[] { });
                        break;
                    }
                }
            }
            catch (System.Exception)
            {
                // 失敗した場合NULL
                return null;
            }

	        MethodInfo[] objMethds = this.GetType().GetMethods();
	        MethodInfo objMethd = null;

	        try
	        {
		        for(int i=0; i<objMethds.Length; i++)
		        {

			        // get to method and not Set Method
			        if(objMethds[i].Name.StartsWith("get"))
			        {
				        object objVal = null;

				        try
				        {
					        objVal = objMethds[i].Invoke(this, null);
				        }
				        catch(Exception)
				        {
					        continue;
				        }

                        Type[] objParms = new Type[1];
						objParms[0] = objMethds[i].ReturnType;

						try
						{
							objMethd = this.GetType().GetMethod("set" + objMethds[i].Name.Substring(3), objParms);
						}
						catch(Exception)
						{
							continue;
						}
						if (objMethd == null)
						{
							continue;
						}
				        object[] objInst = new object[1];

						// arrayの例外対応
						if ((objVal != null) && objVal.GetType().IsArray)
						{
							// 配列をコピーする
							int iLen = ((Array)objVal).Length;

							// 配列が０の場合はそのまま格納
							if(iLen == 0)
							{
								objInst[0] = objVal;
							}
							else
							{
								// Object型配列の場合の処理
								if(objVal is Object[])
								{
									// コレクション対応の配列のクローンを取る
									object[] objArray = CollectionSupport.ToCollectionSupport((Object[])objVal).ToArray();
									objInst[0] =  objArray;
								}
								else
								{
									// それ以外の型はその都度作る(6.1J_LN03-043 対応)
									object objNew = null;

									if(objVal is sbyte[])
									{
										objNew = new sbyte[iLen];
									}
									
									if(objVal is int[])
									{
										objNew = new int[iLen];
									}
									
									if(objVal is System.Int16[])
									{
										objNew = new System.Int16[iLen];
									}
									
									if(objVal is System.Int64[])
									{
										objNew = new System.Int64[iLen];
									}
									
									if(objVal is System.Char[])
									{
										objNew = new System.Char[iLen];
									}
									
									if(objVal is System.Double[])
									{
										objNew = new System.Double[iLen];
									}
									
									if(objVal is System.Single[])
									{
										objNew = new System.Single[iLen];
									}
									
									if(objVal is System.Boolean[])
									{
										objNew = new System.Boolean[iLen];
									}

									if(objNew == null)
									{
										objNew = Array.CreateInstance(objVal.GetType().GetElementType(), iLen);
									}

									Array.Copy((Array)objVal, 0, (Array)objNew, 0, iLen);
									objInst[0] = objNew;
								}
							}
						}
						else
						{
							objInst[0] = objVal;
						}
				        objMethd.Invoke(obj, objInst);
			        }
		        }
	        }
	        catch(Exception)
	        {
		        // 失敗した場合はそこまでの内容で返す
	        }

            return obj;
        }
	}
}
