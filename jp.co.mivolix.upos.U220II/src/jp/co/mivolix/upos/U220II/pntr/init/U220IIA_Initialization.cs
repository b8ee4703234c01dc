namespace jp.co.mivolix.upos.U220II.pntr.init
{
    ///<summary>
    /// <para> Class  that  carries  out  initializing  process   to  the  printer  for  compatible  device  </para>
    /// <para> U220IIA </para>
    ///</summary>
    /// <remarks>  initializes  the  printer  by  inheriting  the  AbstractPrinterInitialization  class.  </remarks>
    /// <since> 1.4.0000</since>
    //-------------------------------------------------------------------------
    public class U220IIA_Initialization : U220II_Initialization
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// <para> demande  of  construction  de  classe  </para>
        /// </summary>
        /// <since>  1.4.0000 </since>
        //-------------------------------------------------------------------------
        public U220IIA_Initialization()
        {
        }
    }
}
