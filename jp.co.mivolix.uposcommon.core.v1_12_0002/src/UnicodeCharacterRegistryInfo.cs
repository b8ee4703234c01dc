using System;
using System.Collections;

namespace jp.co.mivolix.uposcommon.core.v1_12_0002.util {
	//----------------------------------------------
	// Registered Unicode character information class
	//----------------------------------------------
	/// <summary>
	/// Holds the user-defined characters registered by UnicodeCharacterControl: the command data
	/// that prints each character, keyed by its Unicode number. A registered character is a
	/// 16x16 dot character, so it prints as a word (two-byte wide) character.
	/// </summary>
	public class UnicodeCharacterRegistryInfo {
		#region variables

		/// <summary>
		/// Command data by Unicode number
		/// </summary>
		protected Hashtable m_objCharacters;

		#endregion

		#region public method

		/// <summary>
		/// the instance initialization process.
		/// </summary>
		public virtual void InitializeInstance() {
			this.m_objCharacters = Hashtable.Synchronized(new Hashtable());
		}

		/// <summary>
		/// the instance discarding process.
		/// </summary>
		public virtual void DeleteInstance() {
			this.m_objCharacters.Clear();
		}

		/// <summary>
		/// registers a character; a character registered again gets the new data.
		/// </summary>
		/// <param name="iCode">Unicode number</param>
		/// <param name="abyCommand">command data of the character</param>
		public virtual void Add(int iCode, byte[] abyCommand) {
			this.m_objCharacters[iCode] = abyCommand;
		}

		/// <summary>
		/// number of registered characters.
		/// </summary>
		public virtual int GetCount() {
			return this.m_objCharacters.Count;
		}

		/// <summary>
		/// whether the character is registered.
		/// </summary>
		/// <param name="iCode">Unicode number</param>
		public virtual bool IsRegistered(int iCode) {
			return this.m_objCharacters.ContainsKey(iCode);
		}

		/// <summary>
		/// command data of a registered character.
		/// </summary>
		/// <param name="iCode">Unicode number</param>
		/// <exception cref="IllegalParameterException">the character is not registered</exception>
		public virtual byte[] GetCommand(int iCode) {
			if (!IsRegistered(iCode)) {
				throw new IllegalParameterException(ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE, "iCode");
			}
			return (byte[]) this.m_objCharacters[iCode];
		}

		/// <summary>
		/// whether the registered character is a word character.
		/// </summary>
		/// <param name="iCode">Unicode number</param>
		/// <exception cref="IllegalParameterException">the character is not registered</exception>
		public virtual bool IsWordChar(int iCode) {
			if (!IsRegistered(iCode)) {
				throw new IllegalParameterException(ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE, "iCode");
			}
			return true;
		}

		#endregion
	}
}
