using System;

namespace jp.co.mivolix.upos.H6000IV.pntr.init
{
	/// <summary>
	/// TM-H6000IV の初期化クラス
	/// </summary>
	/// <remarks>
	/// <para lang="ja">
	/// Written from its caller H6000IV_InitializationForOfflineCommand, which derives from it and
	/// overrides only what it changes, and from its sibling H6000III_Initialization of core
	/// v1_14_0001m, whose slip, status and image handling the TM-H6000IV shares.
	/// </para>
	/// </remarks>
	public class H6000IV_Initialization : jp.co.mivolix.upos.core.v1_14_0001m.pntr.init.H6000III_Initialization
	{
		//--------------------------------------------------------------------------
		//	コンストラクタ
		//--------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public H6000IV_Initialization()
		{
		}
	}
}
