namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd {

	/**
	 * Class for name of command creation class.
	 * @version 1.00
	 */
	public class PrinterCommandClassNameStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct {

		/// <summary>
		/// Both fields start as empty text, so a new instance returns "" rather than null before
		/// any setter runs.
		/// </summary>
		private string m_strCommandCreatorClassName = "";            
		private string m_strCommandCreatorClassAssemName = "";      

		/**
		 * Constructor.
		 */
		public PrinterCommandClassNameStruct() {
		}

		/**
		 * Get command class name.
		 * @return Command class name
		 */
		public virtual string GetCommandCreatorClassName() {
			return m_strCommandCreatorClassName;
		}

		/**
		 * Set command class name.
		 * @param strClassName          Command class name
		 */
		public virtual void SetCommandCreatorClassName(string strClassName) {
			// Null is stored as empty text, so GetCommandCreatorClassName never returns null and
			// callers need no null check.
			if(strClassName == null) {
				strClassName = "";
			}
			m_strCommandCreatorClassName = strClassName;
		}

		/**
		 * Set assembly name of command class.
		 * @param strClassAssemName          Assembly name of command class
		 */
		public virtual void SetCommandCreatorClassAssemName(string strClassAssemName) {
			if(strClassAssemName == null) {
				strClassAssemName = "";
			}
			m_strCommandCreatorClassAssemName = strClassAssemName;
		}

		/**
		 * Get assembly name of command class.
		 * @return Assembly name of command class
		 */
		public virtual string GetMainClassAssemName() {
			// Reads the value set by SetCommandCreatorClassAssemName, despite the different name;
			// it never returns null.
			return m_strCommandCreatorClassAssemName;
		}
	}
}
