using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Used to write binary files.
    /// </summary>
    public class BinaryFileWriteRunner : OutputRunner
    {
        /// <summary>
        /// IO class to load the print data.
        /// </summary>
        protected BinaryIO m_objBinaryIO;
        /// <summary>
        /// IO Class to load the markers
        /// </summary>
        protected MarkerIO m_objMarkerIO;
        
        /// <summary>
        /// Instantiates the runner.
        /// </summary>
        public BinaryFileWriteRunner()
        {
            //Async methods only.
            m_bAsync = true;
        }
        
        /// <summary>
        /// Sets the references to the implementor instance being used.
        /// </summary>
        /// <param name="implementor"></param>
        /// <param name="BinaryIO"></param>
        /// <param name="MarkerIO"></param>
        public virtual void InitializeInstance(BinaryFileWriteImplementor implementor, BinaryIO BinaryIO, MarkerIO MarkerIO)
        {
            m_RunnerImplementor = implementor;
            m_objBinaryIO = BinaryIO;
            m_objMarkerIO = MarkerIO;
        }
        
        /// <summary>
        /// This method is just for sychronicity of use. Async doesn't need any additional sets, but still has to exist for abstract implementation.
        /// </summary>
        public virtual void SetRunnerSpecifics()
        {
            
        }

        /// <summary>
        /// Loads the data files into memory and starts the thread to have the print data written.
        /// </summary>
        public override void Run()
        {
            try
            {
                // The EJ file must load first; if it fails, an error event is fired and the writer
                // thread is never started.
                m_objBinaryIO.LoadFile();
            }
            catch(Exception ex)
            {
                (((BinaryFileWriteImplementor)m_RunnerImplementor)).AnalyzeandFireErrorEvent(ex);
                return;
            }
            try
            {
                // Markers are loaded only once and reused by later runs.
                if(!m_objMarkerIO.GetIsLoaded())
                {
                    m_objMarkerIO.LoadMarkerContents();
                }
            }
            catch(Exception ex)
            {
                (((BinaryFileWriteImplementor)m_RunnerImplementor)).AnalyzeandFireErrorEvent(ex);
                return;
            }
            // Writing continues from the last stored transaction, not from the start of the file.
            m_objBinaryIO.SetCurrentTransaction(m_objBinaryIO.GetLastTransaction());
            m_RunnerImplementor.Start();
        }
    }
}
