using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.P60II.pntr.cmd
{
	/// <summary>
	/// 紙ラベル情報を表すクラスです。
	/// </summary>
	/// <since>1.9</since>
	public class PaperLayoutStruct : CommonStruct
	{
		
		/// <summary>
		///紙の位置情報を保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLabelSa;
		
		/// <summary>
		///紙の位置情報を保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLabelSd;
		
		/// <summary>
		///用紙タイプを保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iPaperType = P60IIPeelerPaperTypeConst.PAPER_TYPE_LABEL;
		
		/// <summary>
		///紙の位置情報を保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLabelSb = 15;
		
		/// <summary>
		///紙の位置情報を保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLabelSc = 15;
		
		/// <summary>
		///紙の位置情報を保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLabelSe = -15;
		
		/// <summary>
		///紙の位置情報を保持するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLabelSf = 580;
		
		/// <summary>
		///用紙の左右マージンを除いた印刷幅を1/720インチで格納するメンバ
		/// </summary>
		/// <since>1.9</since>
		private int m_iLineWidth = 388;

		/// <summary>
		/// 用紙タイプを取得します。
		/// </summary>
		/// <returns>用紙タイプ 
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_ROLL
		///        (ロールペーパー)</para>
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_LABEL
		///        (ラベルペーパー)</para>
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_BM_LABEL
		///        (ブラックマークなしラベルペーパー)</para>
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_BM_ROLL
		///        (ブラックマークなしロールペーパー)</para></returns>
		/// <since>1.9</since>
		public virtual int GetPaperType() {
			// The default paper type is PAPER_TYPE_LABEL (0x31).
			return m_iPaperType;
		}

		/// <summary>
		/// 用紙タイプを設定します。
		/// </summary>
		/// <param name="iPaperType">用紙タイプ
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_ROLL
		///		   (ロールペーパー)</para>
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_LABEL
		///        (ラベルペーパー)</para>
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_BM_LABEL
		///        (ブラックマークなしラベルペーパー)</para>
		/// <para>P60IIPeelerPaperTypeConst.PAPER_TYPE_BM_ROLL
		///        (ブラックマークなしロールペーパー)</para></param>
		/// <since>1.9</since>
		public virtual void SetPaperType(int iPaperType) {
			// No range check is done; any value is stored.
			m_iPaperType = iPaperType;
		}

		/// <summary>
		///Saを取得します。
		///</summary>
		/// <returns>Sa</returns>
		/// <since>1.9</since>
		public virtual int GetLabelSa() {
			return m_iLabelSa;
		}

		/// <summary>
		/// Saを設定します。
		/// </summary>
		/// <param name="iLabelSa">設定するSa(0-999)
		/// </param>
		/// <since>1.9</since>
		public virtual void SetLabelSa(int iLabelSa)
		{
			// The documented range 0-999 is not enforced here.
			m_iLabelSa = iLabelSa;
		}

		/// <summary>
		///Sbを取得します。
		///</summary>
		/// <returns>Sb</returns>
		/// <since>1.9</since>
		public virtual int GetLabelSb() {
			return m_iLabelSb;
		}

		/// <summary>
		/// Sbを設定します。
		/// </summary>
		/// <param name="iLabelSb">設定するSb</param>
		/// <since>1.9</since>
		public virtual void SetLabelSb(int iLabelSb) {
			m_iLabelSb = iLabelSb;
		}

		/// <summary>
		///Scを取得します。
		///</summary>
		/// <returns>Sc</returns>
		/// <since>1.9</since>
		public virtual int GetLabelSc() {
			return m_iLabelSc;
		}

		/// <summary>
		/// Scを設定します。
		/// </summary>
		/// <param name="iLabelSc">設定するSc</param>
		/// <since>1.9</since>
		public virtual void SetLabelSc(int iLabelSc) {
			m_iLabelSc = iLabelSc;
		}

		/// <summary>
		///Sdを取得します。
		///</summary>
		/// <returns>Sd</returns>
		/// <since>1.9</since>
		public virtual int GetLabelSd() {
			return m_iLabelSd;
		}

		/// <summary>
		///Sdを設定します。
		/// </summary>
		/// <param name="iLabelSd">設定するSd(0-999)
		/// </param>
		/// <since>1.9</since>
		public virtual void SetLabelSd(int iLabelSd) {
			// The documented range 0-999 is not enforced here.
			m_iLabelSd = iLabelSd;
		}

		/// <summary>
		///Seを取得します。
		///</summary>
		/// <returns>Se</returns>
		/// <since>1.9</since>
		public virtual int GetLabelSe() {
			return m_iLabelSe;
		}

		/// <summary>
		/// Seを設定します。
		/// </summary>
		/// <param name="iLabelSe">設定するSe</param>
		/// <since>1.9</since>
		public virtual void SetLabelSe(int iLabelSe) {
			// The default Se is negative (-15), so negative values are expected.
			m_iLabelSe = iLabelSe;
		}

		/// <summary>
		///Sfを取得します。
		///</summary>
		/// <returns>Sf</returns>
		/// <since>1.9</since>
		public virtual int GetLabelSf() {
			return m_iLabelSf;
		}

		/// <summary>
		/// Sfを設定します。
		/// </summary>
		/// <param name="iLabelSf">設定するSf</param>
		/// <since>1.9</since>
		public virtual void SetLabelSf(int iLabelSf) {
			m_iLabelSf = iLabelSf;
		}

		/// <summary>
		///用紙の左右マージンを除いた印刷幅を1/720インチを取得します。
		///</summary>
		/// <returns>用紙の左右マージンを除いた印刷幅を1/720インチを格納するメンバを取得する
		/// <para>注 レシートプロパティの「RecLineWidth」プロパティの
		/// には左右マージンを含まない。</para></returns>
		/// <since>1.9</since>
		public virtual int GetLineWidth() {
			// The default is 388 in 1/720 inch, excluding the left and right margins.
			return m_iLineWidth;
		}

		/// <summary>
		///用紙の左右マージンを除いた印刷幅を1/720インチを設定します。
		/// </summary>
		/// <param name="iLineWidth">
		/// 設定する用紙の左右マージンを除いた印刷幅を1/720インチ
		/// <para>
		/// 注 設定値は左右マージンを含まない。</para></param>
		/// <since>1.9</since>
		public virtual void SetLineWidth(int iLineWidth) {
			// The value is stored without checks and excludes the margins.
			m_iLineWidth = iLineWidth;
		}

	}//PaperLayoutStruct
}
