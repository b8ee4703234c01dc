/*
 * Runs one print-from-file request. InitializeInstance supplies the implementor and query IO,
 * SetRunnerSpecifics supplies the file path, async flag and output ID, and Run must come after
 * both. Run loads the file through the query IO. If loading fails, it closes the current file and
 * then either reports the exception through the implementor's error event (async) or rethrows it
 * (sync). If loading succeeds, it hands the async flag and output ID to the implementor and runs
 * it. m_RunnerImplementor and m_bAsync are inherited fields.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io;

//**************************************************************
//* PrintContentFile
//*
//* ファイルから印刷処理を行うクラス（入力可能・不可判断はこのクラス以下で判定する）
//**************************************************************

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
    /// <summary>
    /// ファイルから印刷処理を行うクラス（入力可能・不可判断はこのクラス以下で判定する）
    /// </summary>
    public class PrintContentFileRunner : OutputRunner
    {
        /// <summary>
        /// クエリー解析クラス
        /// </summary>
        protected QueryIO m_objQueryIO;

        /// <summary>
        /// ファイルパス
        /// </summary>
        protected String m_fileNameFullPath;

        /// <summary>
        /// 出力ID(非同期出力の時にのみ使用)
        /// </summary>
        protected int m_OutputID;


        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        /// <param name="implementor">ファイル内容出力実装クラス</param>
        /// <param name="QueryIO">クエリー解析IOクラスのインスタンス</param>
        public virtual void InitializeInstance(PrintLogImplementor implementor, QueryIO QueryIO)
        {
            this.m_RunnerImplementor = implementor;
            this.m_objQueryIO = QueryIO;
        }


        /// <summary>
        /// 個別の値を設定します。
        /// </summary>
        /// <param name="filename">出力ファイル名（フルパス）</param>
        /// <param name="bAsync">true:非同期 false:同期</param> 
        public virtual void SetRunnerSpecifics(String filename, bool bAsync, int OutputID)
        {
            this.m_bAsync = bAsync;
            this.m_OutputID = OutputID;
            this.m_fileNameFullPath = filename;
        }

        /// <summary>
        /// スレッド実行時に呼ばれるメソッドです。
        /// </summary>
        public override void Run()
        {
            try
            {
                this.m_objQueryIO.LoadFile(this.m_fileNameFullPath, true);
            }
            catch (Exception e)
            {
                // Closing before the branch means both the reporting path and the rethrow path
                // release the file.
                this.m_objQueryIO.CloseCurrentFile();

                if (m_bAsync)       // 非同期出力時
                {
                    ((PrintLogImplementor)this.m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
                    return;
                }
                else                // 非同期以外の場合
                {
                    // 同期の場合は外でExceptionをキャッチするのでスロー
                    throw;
                }
            }

            ((PrintLogImplementor)this.m_RunnerImplementor).SetAsync(m_bAsync, m_OutputID);

            // Sync output calls the implementor's Run directly within this call, so its exceptions
            // reach this method's caller; async output goes through Start instead.
            if (m_bAsync)
                m_RunnerImplementor.Start();
            else
                m_RunnerImplementor.Run();
        }
    }
}
