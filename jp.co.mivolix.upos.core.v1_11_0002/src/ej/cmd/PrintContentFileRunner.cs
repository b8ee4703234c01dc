/*
 * Loads a query content file through QueryIO and hands the work to a PrintLogImplementor, which
 * runs either on the caller's thread or as a started thread. InitializeInstance supplies the
 * implementor and QueryIO, and SetRunnerSpecifics supplies the file, mode and output ID, so both
 * must be called before Run.
 */
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
    /// <summary> メソッドを実装するインナ型のクラスです。
    /// 
    /// </summary>
    public class PrintContentFileRunner:OutputRunner
    {

    	protected QueryIO m_objQueryIO;

    	/// <summary> パス付きファイル名</summary>
    	protected string m_fileNameFullPath;

    	/// <summary> 出力管理番号</summary>
    	protected int m_OutputID;
    	
    	public virtual void  InitializeInstance(PrintLogImplementor implementor, QueryIO QueryIO)
    	{
    		m_RunnerImplementor = implementor;
    		m_objQueryIO = QueryIO;
    	}

    	public virtual void  SetRunnerSpecifics(string filename, bool bAsync, int OutputID)
    	{
    		m_bAsync = bAsync;
    		m_OutputID = OutputID;
    		m_fileNameFullPath = filename;
    	}

    	public override void  Run()
    	{
    		try
    		{
                m_objQueryIO.LoadFile(m_fileNameFullPath, true);
    		}
    		catch (System.Exception ex)
    		{
    			// Any file QueryIO holds is closed before the failure is reported.
    			m_objQueryIO.CloseCurrentFile();
    			if (m_bAsync)
    			{
    				// エラー情報をUPOSイベントに変換してイベントを発生させる
    				((PrintLogImplementor) m_RunnerImplementor).AnalyzeandFireErrorEvent(ex);
    				// In async mode the failure is reported only through the error event, so the
    				// implementor is neither configured nor started.
    				return ;
    			}
    			else
    			{
    				// エラーの場合同期処理での処理結果を返す
    				throw ;
    			}
    		}
    		
    		((PrintLogImplementor) m_RunnerImplementor).SetAsync(m_bAsync, m_OutputID);
    		
    		if (m_bAsync)
    		{
    			// 起動
    			m_RunnerImplementor.Start();
    		}
    		else
    		{
    			// 実行
    			m_RunnerImplementor.Run();
    		}
    	}
    }
}
