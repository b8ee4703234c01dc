using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.init {

  /// <summary>TM-U220A initialize setting class.</summary>
  public class U220A_Initialization:U220_Initialization {
    /// <summary>Constructor.</summary>
    /// <since>1.1.0</since>
    public U220A_Initialization() {
    }

  }
}
