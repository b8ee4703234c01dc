// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/cmd/CharacterInformationStruct.cs).
namespace jp.co.mivolix.upos.pntr.cmd {
	/// <summary>
	/// <p>The character information structure.</p>
	/// </summary>
	/// <remarks>
	/// <p>The structure of the object for the POS for .NET specification. </p>
	/// </remarks>
	/// <since> Common-V1.0.0</since>
	public class CharacterInformationStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct {
		/// <summary> keep font type</summary>
		private int m_iFontType;

		/// <summary> keep alphanumeric character's width size</summary>
		private int m_iWidth;

		/// <summary> keep alphanumeic character's height size</summary>
		private int m_iHeight;

		/// <summary> keep alphanumeic character's unit</summary>
		private int m_iUnit;

		/// <summary> keep kanji character width size</summary>
		private int m_iKanjiWidth;

		/// <summary> keep kanji character height size</summary>
		private int m_iKanjiHeight;

		/// <summary> keep kanji character units</summary>
		private int m_iKanjiUnit;

		/// <since> Common-V1.0.0</since>
		public CharacterInformationStruct() : base() { 
			// Both unit fields start at 0; the other fields rely on the default int value, which
			// is also 0.
			m_iUnit = 0;
			m_iKanjiUnit = 0;
		}

		/// <summary>
		/// <p> Get font type</p>
		/// </summary>
		/// <returns>font type</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetFontType() {
			return m_iFontType;
		}

		/// <summary>
		/// <p>Set font type</p>
		/// </summary>
		/// <param name="iFontType">font type</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetFontType(int iFontType) {
			m_iFontType = iFontType;
		}

		/// <summary>
		/// <p>Get alphanumeric character's width size</p>
		/// </summary>
		/// <returns>alphanumeric character's width size</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetWidth() {
			return m_iWidth;
		}

		/// <summary>
		/// <p>Set alphanumeric character's width size</p>
		/// </summary>
		/// <param name="iWidth">alphanumeric character's width size</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetWidth(int iWidth) {
			m_iWidth = iWidth;
		}

		/// <summary>
		/// <p>Get alphanumeric character's height size</p>
		/// </summary>
		/// <returns>alphanumeric character's height size</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetHeight() {
			return m_iHeight;
		}

		/// <summary>
		/// <p>Set alphanumeric character's height size</p>
		/// </summary>
		/// <param name="iHeight">alphanumeric character's height size</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetHeight(int iHeight) {
			m_iHeight = iHeight;
		}

		/// <summary>
		/// <p>Get alphanumeic character unit</p>
		/// </summary>
		/// <returns>alphanumeic character unit</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetUnit() {
			return m_iUnit;
		}

		/// <summary>
		/// <p>Set alphanumeic unit</p>
		/// </summary>
		/// <param name="iUnit">alphanumeic unit</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetUnit(int iUnit) {
			m_iUnit = iUnit;
		}

		/// <summary>
		/// <p>Get kanji character width</p>
		/// </summary>
		/// <returns>kanji character width</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetKanjiWidth() {
			return m_iKanjiWidth;
		}

		/// <summary>
		/// <p>Set  kanji character width</p>
		/// </summary>
		/// <param name="iKanjiWidth">kanji character width</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetKanjiWidth(int iKanjiWidth) {
			m_iKanjiWidth = iKanjiWidth;
		}

		/// <summary>
		/// <p>Get kanji character height size</p>
		/// </summary>
		/// <returns>kanji character height size</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetKanjiHeight() {
			return m_iKanjiHeight;
		}

		/// <summary>
		/// <p>Set kanji character height size</p>
		/// </summary>
		/// <param name="iKanjiHeight">kanji character height size</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetKanjiHeight(int iKanjiHeight) {
			m_iKanjiHeight = iKanjiHeight;
		}

		/// <summary>
		/// <p>Get kanji character unit</p>
		/// </summary>
		/// <returns> kanji character unit</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetKanjiUnit() {
			return m_iKanjiUnit;
		}

		/// <summary>
		/// <p>Set kanji character unit</p>
		/// </summary>
		/// <param name="iKanjiUnit">kanji character unit</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetKanjiUnit(int iKanjiUnit) {
			m_iKanjiUnit = iKanjiUnit;
		}
	}
}
