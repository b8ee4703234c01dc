using System;

namespace jp.co.mivolix.pos.comm.v3_0001 {
	/// <summary>
	/// パラレルポートのパラメータを保持するクラス
	/// </summary>
	public class ParallelInitStruct : PortInitStruct {
		
		/// <summary>
		/// 初期設定情報が同値であるか比較を行う。
		/// </summary>
		/// <param name="objEquals">比較対象となるクラス参照</param>
		/// <returns>true : 同値、 false : 同値でない</returns>
		public override bool Equals(object objEquals) {
            bool result = false;
            // A ParallelInitStruct is equal only to another ParallelInitStruct, even when the base
            // fields match.
            if (objEquals is ParallelInitStruct) {
                result = base.Equals(objEquals);
            }
			return result;
		}
	}
}
