using System;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.glyph
{
	///<summary>
	/// Glyph registration information management class<br>
	/// Manages registration information for Glyph data.<br>
	///</summary>
	public class GlyphRegistryInfo
	{
        /// <summary>
        /// Glyph登録情報
        /// </summary>
		protected System.Collections.Hashtable m_objMap;

        /// <summary>
        /// 登録可能な最大数
        /// </summary>
        protected int m_iMaxCount;

        /// <summary>
        /// 初期化関数
        /// </summary>
		public GlyphRegistryInfo()
		{
		}


        ///<summary>
		/// Creation all registered codes.
		///</summary>
		/// <returns>
		/// All the registered code list.
		/// </returns>
		public virtual int [] GetAllRegistryCode()
		{
			// Locks on the instance like every other member, so the key list is consistent with
			// concurrent Add and Remove calls.
			lock(this)
			{
				int iSize = m_objMap.Count;
				int [] intRegistCodes = new int[iSize];
				object [] code = new object[iSize];


				// Hashtable key order is unspecified, so the codes are copied out and sorted to
				// give a stable ascending list.
				m_objMap.Keys.CopyTo(code, 0);
				for (int i = 0; i < iSize; i++)
				{
					intRegistCodes[i] = (((System.Int32) code[i]));
				}
				
				System.Array.Sort(intRegistCodes);
				
				return (intRegistCodes);
			}
		}
		
		///<summary>
		/// Initialization processing of class instance.
		///</summary>
		/// <param name="iMaxCount">
		/// Maximum number of class.
		/// </param>
		public virtual void  InitializeInstance(int iMaxCount)
		{
			lock(this)
			{
                // Must be called before any other member; until then and after DeleteInstance the
                // map is null.
                m_objMap = new System.Collections.Hashtable();
                m_iMaxCount = iMaxCount;
            }
        }
		
		///<summary>
		/// Delete Instance.
		///</summary>
		public virtual void  DeleteInstance()
		{
			lock(this)
			{
                m_objMap.Clear();
                m_objMap = null;
			}
		}
		
		
		///<summary>
		/// Add Glyph registration code.
		///</summary>
		/// <param name="iCode">
		/// Registration Code of Glyph.
		/// </param>
		/// <param name="abyData">
		/// Binary data of Glyph.
		/// </param>
		public virtual void Add(int iCode, byte[] abyData)
		{
			//Cast
			int intCode = iCode;

			// The capacity check and insert run under one lock so two threads cannot both pass the
			// check and exceed the maximum.
			lock (this)
			{
				// Replacing an existing code is always allowed even when the registry is full,
				// because it does not increase the count.
				if (!CheckRegistrationCode(iCode))
				{
					throw new DisplayGlyphException(DisplayGlyphException.UCODE_USE_OVER,
						"Cannot register Glyphs any more.");
				}

				//Already registered code is replaced.
				if (m_objMap.ContainsKey(intCode))
				{
					m_objMap.Remove(intCode);
				}
				
				m_objMap.Add(intCode, abyData);
			}
		}
		
		///<summary>
		/// In IF specifying the registration code, deleting the Glyph binary data.
		///</summary>
		/// <param name="iCode">
		/// Registration Code of Glyph binary data that you want to remove.
		/// </param>
		public virtual void  Remove(int iCode)
		{
			//Cast
			int intCode = iCode;
			
			lock(this)
			{
				// Removing an unregistered code is a no-op.
				m_objMap.Remove(intCode);
			}
		}
		

		///<summary>
		/// Checks whether the registration code can be registered.
		///</summary>
		/// <param name="iCode">
		/// Registration Code of Glyph binary data to be checked.
		/// </param>
		/// <returns>
		/// True: registrationed its possible code false: Otherwise
		/// </returns>
		public virtual bool CheckRegistrationCode(int iCode)
		{
			lock(this)
			{
                bool bResult = true;
                int intCode = iCode;

                // A code is refused only when the registry is at capacity and the code is new.
                // Example: max 2, codes 1 and 2 stored, 1 is accepted and 3 is refused.
                if(m_objMap.Count >= m_iMaxCount)
				{
					if (!m_objMap.ContainsKey(intCode))
					{
                        bResult = false;
					}
				}
				
                return bResult;
			}
		}
		

		///<summary>
		/// Get the binary data of Glyph.
		///</summary>
		/// <param name="iCode">
		/// Registration Code of Glyph binary data that you want to get.
		/// </param>
		/// <returns>
		/// Glyphバイナリデータ
		/// </returns>
		public virtual byte[] GetGlyphData(int iCode)
		{
            lock (this)
            {
                //Cast
                int intCode = iCode;

                //Registrationationされていない場合
                if (!m_objMap.ContainsKey(intCode))
                {
                    // An unregistered code is reported as an illegal parameter rather than
                    // returning null.
                    throw new IllegalParameterException(1004, "iCode");
                }

                return (byte[])m_objMap[intCode];
            }
		}
	}
}
