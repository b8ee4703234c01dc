/*
 * Keeps one printer output object per port object, shared by every caller that opens that port,
 * and counts how many callers hold it. CreateInstance looks the port up in a static table. On
 * first use it creates the object by reflection; otherwise it returns the stored one after
 * checking its class name. Each successful call adds one to the open count. DeleteInstance
 * subtracts one, and when the count reaches zero it closes the object and drops the entry, so each
 * CreateInstance needs a matching DeleteInstance.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Reflection;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
    public class OutputToPrinterFactory
    {
        /// <summary>
        /// Private constructor: only CreateInstance makes a factory, and only to build table
        /// entries.
        /// </summary>
        OutputToPrinterFactory()
        {
        }

        OutputToPrinterStruct GetOutputStruct()
        {
            return new OutputToPrinterStruct(this);
        }

        /// <summary>
        /// Table entry pairing the shared output object with the number of opens not yet matched by
        /// a DeleteInstance call.
        /// </summary>
        class OutputToPrinterStruct
        {
            public OutputToPrinterStruct(OutputToPrinterFactory enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            public OutputToPrinterFactory getEnclosing_Instance()
            {
                return enclosingInstance;
            }
            public virtual bool IsOpenCounterEmpty()
            {
                return m_iOpenCounter == 0;
            }

            public virtual BaseOutputToPrinter GetObject()
            {
                return m_Object;
            }

            public virtual void SetObject(BaseOutputToPrinter obj)
            {
                m_Object = obj;
            }

            public virtual void IncrementOpenCounter()
            {
                m_iOpenCounter++;
            }

            public virtual void DecrementOpenCounter()
            {
                m_iOpenCounter--;
            }
            private OutputToPrinterFactory enclosingInstance;
            private int m_iOpenCounter;
            private BaseOutputToPrinter m_Object;
        }

        /// <summary>
        /// Static, so one port-to-entry mapping is shared by all callers in the process; ports are
        /// keyed by the object itself through its Equals and GetHashCode.
        /// </summary>
        private static Hashtable g_MapTable = new Hashtable(0);

		//-----------------------------------------------------------------------//
		// 機　能　説　明　：　物理デバイスへプリンタ制御コマンドを送信する機能	//
		//					クラスのサブクラスのインスタンスを作成する。		//
		//-----------------------------------------------------------------------//
		// 関　数　説　明　：　引数の数により、クラスをインスタンス化する方法が	//
		//					異なるため、メソッドをオーバーロードしている。		//
		//-----------------------------------------------------------------------//
		// 引　数　説　明　：　BasePortControl objPortControl						//
		//					物理デバイスと通信する機能をカプセル化したオブジェ//
		//					クト						【I:有効範囲(null以外)】//
		//					String strClassName										//
		//					インスタンス化するクラスのパッケージ名を含めたクラス//
		//					名							【I:有効範囲(null不可)】//
		//					String strClassAssem									//
		//					クラスの所在するアセンブリファイル名				//
		//												【I:有効範囲(null可)】		//
		//																			//
		//-----------------------------------------------------------------------//
		// 戻　り　値　説　明　：　BaseOutputToPrinter型							//
		//-----------------------------------------------------------------------//
		// 機　能　説　明　：　同じポートインデックスで何回もインスタンスを取得する場合、//
		//				新規インスタンスを生成せず、同じポートインデックスで以前に//
		//				取得したインスタンスを取得する。						//
		//-----------------------------------------------------------------------//
		// コ　ミ　ッ　ト　　　：　有り											//
		// バ　ー　ジ　ョ　ン　：　U01.00										//
		//-----------------------------------------------------------------------//
		public static BaseOutputToPrinter CreateInstance(BasePortControl port, string strClassName, string strClassAssem)
        {
            BaseOutputToPrinter InstanceOutputPrinter = null;
            OutputToPrinterStruct objOutputToPrinterStruct = null;

            // A null port gets null back without touching the table.
            if (null == port)
            {
                // ポート制御クラスがnullの場合は、nullを返す
                return null;
            }

            // The Hashtable indexer returns null for a missing key, so an unknown port leaves the
            // entry null and leads to creation below.
            try
            {
                // テーブルからポートインデックス下のObjectStructインスタンスを取得する
                objOutputToPrinterStruct = (OutputToPrinterStruct)g_MapTable[port];
            }
            catch (Exception)
            {
                // テーブルが空の場合、処理を継続する
            }

            if (null == objOutputToPrinterStruct)
            {
                // 指定ポートに対応するHasTableがない場合、新規にインスタンスを生成する
                try
                {
                    // A non-empty assembly name loads the class from that assembly. Otherwise
                    // Type.GetType resolves the name alone, and if it returns null the next call
                    // throws, which the catch turns into a null result.
                    if ((null != strClassAssem) && (!strClassAssem.Equals(""))) 
                    {
                        // アセンブリ名が指定された場合
                        ObjectHandle objHandle = null;

                        objHandle = Activator.CreateInstance(strClassAssem, strClassName);
                        object objTmp = objHandle.Unwrap();
                        InstanceOutputPrinter = (BaseOutputToPrinter)objTmp;
                    }
                    else
                    {
                        // アセンブリ名がnullの場合
                        Type objTargetType = null;

                        // クラス名からインスタンス化するクラスの型を取得する
                        objTargetType = Type.GetType(strClassName);
                        // コンストラクタ情報を取得する
                        ConstructorInfo[] objConstructorInfoArr = objTargetType.GetConstructors();
                        // コンストラクタの引数の型リストを設定するオブジェクト配列（指定しない）
                        Type[] objParameterTypeArr = new Type[] {};

                        // コンストラクタの引数の型リストと一致する場所のコンストラクタから
                        // Object型でインスタンスを生成(インスタンスの引数にはコンストラクタの引数値を指定)
                        for (int i = 0; i < objConstructorInfoArr.Length; i++)
                        {
                            // The loop body runs at most once, and it always takes the public
                            // parameterless constructor, whatever the constructor list holds.
                            objConstructorInfoArr[i].GetParameters();
                            InstanceOutputPrinter = ((BaseOutputToPrinter)objTargetType.GetConstructor(objParameterTypeArr).Invoke(new object[] { }));
                            break;
                        }
                    }

                    // ObjectStructインスタンスを生成
                    objOutputToPrinterStruct = new OutputToPrinterFactory().GetOutputStruct();
                    // A new entry starts at count 1 for this caller. The table entry is added only
                    // after creation succeeds, so a failed attempt leaves nothing registered.
                    objOutputToPrinterStruct.SetObject(InstanceOutputPrinter);
                    // カウンタ加算
                    objOutputToPrinterStruct.IncrementOpenCounter();
                }
                catch (Exception)
                {
                    // 上記の処理でエラーした場合、例外処理は行わずにnullを返す
                    return null;
                }

                // テーブルに生成したObjectStructを登録
                g_MapTable.Add(port, objOutputToPrinterStruct);
            }
            else
            {
                // ポートインデックスに対応するHasTableがある場合
                // テーブルからObectを取得
                InstanceOutputPrinter = objOutputToPrinterStruct.GetObject();

                // インスタンスのクラス名と引数のクラス名が異なる場合は、nullを返す
                if (!InstanceOutputPrinter.GetType().FullName.Equals(strClassName))
                {
                    // A request for a different class on an already registered port gets null and
                    // does not raise the count, so that caller must not call DeleteInstance for
                    // it.
                    return null;
                }

                // OpenCounterをインクリメントして、Objectを返す
                objOutputToPrinterStruct.IncrementOpenCounter();
            }

            return InstanceOutputPrinter;
        }

		//-----------------------------------------------------------------------//
		// 機　能　説　明　：　指定ポートインデックスに登録してあるインスタンスを//
		//					削除する。											//
		//-----------------------------------------------------------------------//
		// 説　　　　　明　：　CreateInstanceによる取得回数分DeleteInstanceを	//
		//					呼ばないと、結果的にCreateInstanceで新規にインスタンス//
		//					を生成してしまう。									//
		//-----------------------------------------------------------------------//
		// 引　数　説　明　：　BasePortControl objPortControl						//
		//					物理デバイスと通信する機能をカプセル化したオブジェ//
		//					クト						【I:有効範囲(null以外)】//
		//																			//
		//-----------------------------------------------------------------------//
		public static void DeleteInstance(BasePortControl port)
        {
            BaseOutputToPrinter OutputPrinterInstance = null;
            OutputToPrinterStruct objOutputToPrinterStruct = null;

            // ポートインデックスがnullの場合はリターン
            if (null == port)
            {
                return;
            }

            // A port with no entry is ignored, so a DeleteInstance call after the entry is removed
            // does nothing.
            try
            {
                // テーブルからポートインデックスキーワード下のObjectStructクラスのインスタンスを取得する
                objOutputToPrinterStruct = (OutputToPrinterStruct)g_MapTable[port];
            }
            catch (Exception)
            {
                // 処理を継続
            }

            // ポートインデックスキーワード下にObjectStructクラスのインスタンスを取得できたか確認する
            if (null != objOutputToPrinterStruct)
            {
                // Two CreateInstance calls on a port give count 2. The first DeleteInstance lowers
                // it to 1 and keeps the object, and the second lowers it to 0 and closes it.
                objOutputToPrinterStruct.DecrementOpenCounter();
                // ポートインデックスで開いているかどうかを判定する
                // OpenCounterが0である場合は、ポートがすべて閉じられている
                if (objOutputToPrinterStruct.IsOpenCounterEmpty())
                {
                    // Close runs before the entry is removed, so the next CreateInstance for this
                    // port builds a new object.
                    OutputPrinterInstance = objOutputToPrinterStruct.GetObject();
                    // Closeメソッドを呼び出す
                    OutputPrinterInstance.Close();
                    // 登録してあるObjectStructクラスを削除する
                    objOutputToPrinterStruct.SetObject(null);
                    g_MapTable.Remove(port);
                }
            }

            return;
        }
    }
}
