namespace jp.co.mivolix.upos.core.v1_11_0002.check.image {
	/// <summary>
	/// <p> Printer Image Handler Base Class</p>
	/// <p> Entry point for image management/printing logo</p>
	/// </summary>
	public abstract class CommonComponent {










		/// <summary>
		/// Set only by the constructor.
		/// </summary>
		protected ImageComponentFactory m_objFactory;



		/// <summary>
		/// <p> The constructor</p>
		/// </summary>
		public CommonComponent(ImageComponentFactory objFactory) {
			m_objFactory = objFactory;
		}
	}
}
