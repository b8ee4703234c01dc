namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.init {
  /// <summary>Printer restart information class.</summary>
  public class PrinterInitializeEvent {

    /// <summary>Count of printer restart.</summary>
    private int m_iResetCount;

    /// <summary>Get restart count.</summary>
    /// <returns>Restart count.</returns>
    /// <since>1.2.0</since>
    public virtual int GetResetCount() {
      // Number of printer restarts counted for this event.
      return m_iResetCount;
    }

    /// <summary>Set restart count.</summary>
    /// <param name="iResetCount">Restart count.</param>
    /// <since>1.2.0</since>
    public virtual void SetResetCount(int iResetCount) {
      m_iResetCount = iResetCount;
    }

  }
}
