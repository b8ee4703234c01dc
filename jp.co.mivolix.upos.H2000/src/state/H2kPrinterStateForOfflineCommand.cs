namespace jp.co.mivolix.upos.H2000.pntr.state
{
	/// <summary>
	/// OFFLINE R}hł̏Ԃ̐܂
	/// </summary>
	public class H2kPrinterStateForOfflineCommand : jp.co.mivolix.upos.core.v1_12_0002.pntr.state.CommonPrinterState
	{
		/// <summary> tA[h\ȂԂԂ擾</summary>
		/// <returns><c>true</c>̏ꍇ tA[h\<br>
		///			<c>false</c>̏ꍇ tA[hs\(ʏjԂ)
		/// </returns>
		public virtual bool GetSlipPrintable()
		{
			// Reports false when no slip state exists, instead of failing.
			if(this.m_SlipState == null){
				return false;
			}

			// The cast assumes that the current slip state is always an
			// H2kSlipStateForOfflineCommand.
			return ((H2kSlipStateForOfflineCommand)m_SlipState).GetSlipPrintable();
		}
	}
}
