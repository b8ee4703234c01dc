/*
 * Carries the byte payloads of one network I/O control request: the caller sets the output data,
 * and the driver wraps it in a command and stores the unparsed reply as input data.
 */
namespace jp.co.mivolix.pos.comm.v4_0001
{
  /// <summary>
  /// IOControl structure for a Network I/F
  /// </summary>
  public class NetIOStruct : CommonIOStruct
  {
    
    protected byte[] m_abyOutput = null;
    /// <summary>
    /// After a control call, an empty array here means no matching reply arrived.
    /// </summary>
    protected byte[] m_abyInput = null;
    
    public NetIOStruct() : base()
    {
      
    }
    
    public virtual byte[] GetOutputData()
    {
      return m_abyOutput;
    }
    
    public virtual void SetOutputData( byte[] abyData )
    {
      m_abyOutput = abyData;
    }
    
    public virtual byte[] GetInputData()
    {
      return m_abyInput;
    }
    
    public virtual void SetInputData( byte[] abyData )
    {
      m_abyInput = abyData;
    }
  }
}
