/*
 * Holds the class name and assembly name for each printer part: main, journal, receipt, slip,
 * validation, slip-reverse and the ink-level function. Each name is a separate string field with
 * its own getter and setter. The setters turn null into the empty string and store any other value
 * unchanged, so no getter ever returns null. No names are checked or loaded here, and no locking
 * is done.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state{
    /*
     *	プリンタ機構構造体
     */
    public class PrinterStateClassNameStruct:CommonStruct

    {
        /// <summary>
        /// Every name field starts as the empty string, and every setter maps null to empty, so
        /// these fields are never null.
        /// </summary>
        private string m_strMainClassName = "";

        /// <summary>
        /// Set and read apart from m_strMainClassName, so one can be filled while the other stays
        /// empty.
        /// </summary>
        private string m_strMainClassAssemName = "";

        private string m_strJournalClassName = "";

        private string m_strJournalClassAssemName = "";

        private string m_strReceiptClassName = "";

        private string m_strReceiptClassAssemName = "";

        private string m_strSlipClassName = "";

        private string m_strSlipClassAssemName = "";

        private string m_strValidationClassName = "";

        private string m_strValidationClassAssemName = "";

        private string m_strSlipReverseClassName = "";

        private string m_strSlipReverseClassAssemName = "";



        /// <summary>
        /// The ink pair follows the same rules as the other pairs, empty at start and null stored
        /// as empty.
        /// </summary>
        private string m_strInkClassName = "";

        private string m_strInkClassAssemName = "";


		public PrinterStateClassNameStruct()
		{
		}

        /*
         * MainクラスのClass名を返します。
         * <P>
         * @return MainクラスのClass名
         */
        public virtual string GetMainClassName()
        {
            return m_strMainClassName;
        }

        /*
         * MainクラスのClass名を格納する。
         * <P>
         * @param strClassName MainクラスのClass名
         */

        public virtual void SetMainClassName(string strClassName)
        {
            // Null becomes the empty string. Any other value, including "" or only whitespace, is
            // stored as given with no format check.
            if (strClassName == null)
            {
                m_strMainClassName = "";
            }
            else
            {
                m_strMainClassName = strClassName;
            }
        }

        /*
         * MainクラスのアセンブリのClass名を返します。
         * <P>
         * @return MainクラスのアセンブリのClass名
         */
        public virtual string GetMainClassAssemName()
        {
            return m_strMainClassAssemName;
        }

        /*
         * MainクラスのアセンブリClass名を格納する。
         * <P>
         * @param 	strClassName MainクラスのアセンブリClass名
         */

        public virtual void SetMainClassAssemName(string strClassAssemName)
        {
            // Same null-to-empty rule as the class name setter, applied to the assembly name.
            if (strClassAssemName == null)
            {
                m_strMainClassAssemName = "";
            }
            else
            {
                m_strMainClassAssemName = strClassAssemName;
            }
        }

        /*
         * JournalクラスのClass名を返します。
         * <P>
         * @return JournalクラスのClass名
         */
        public virtual string GetJournalClassName()
        {
            return m_strJournalClassName;
        }
        /*
         * JournalクラスのClass名を格納する。
         * <P>
         * @param strClassName JournalクラスのClass名
         */

        public virtual void SetJournalClassName(string strClassName)
        {
            // A null journal class name is stored as "", so GetJournalClassName returns "" rather
            // than null.
            if (strClassName == null)
            {
                m_strJournalClassName = "";
            }
            else
            {
                m_strJournalClassName = strClassName;
            }
        }

        /*
         * JournalクラスのアセンブリのClass名を返します。
         * <P>
         * @return JournalクラスのアセンブリのClass名
         */
        public virtual string GetJournalClassAssemName()
        {
            return m_strJournalClassAssemName;
        }

        /*
         * JournalクラスのアセンブリClass名を格納する。
         * <P>
         * @param 	strClassName JournalクラスのアセンブリClass名
         */

        public virtual void SetJournalClassAssemName(string strClassAssemName)
        {
            // Passing null after a real name replaces it with "", clearing the stored assembly
            // name.
            if (strClassAssemName == null)
            {
                m_strJournalClassAssemName = "";
            }
            else
            {
                m_strJournalClassAssemName = strClassAssemName;
            }
        }

        /*
         * ReceiptクラスのClass名を返します。
         * <P>
         * @return ReceiptクラスのClass名
         */
        public virtual string GetReceiptClassName()
        {
            return m_strReceiptClassName;
        }

        /*
         * ReceiptクラスのClass名を格納する。
         * <P>
         * @param strClassName ReceiptクラスのClass名
         */

        public virtual void SetReceiptClassName(string strClassName)
        {
            // Null maps to ""; a repeated call with the same name simply overwrites it with an
            // equal string.
            if (strClassName == null)
            {
                m_strReceiptClassName = "";
            }
            else
            {
                m_strReceiptClassName = strClassName;
            }
        }

        /*
         * ReceiptクラスのアセンブリのClass名を返します。
         * <P>
         * @return ReceiptクラスのアセンブリのClass名
         */
        public virtual string GetReceiptClassAssemName()
        {
            return m_strReceiptClassAssemName;
        }

        /*
         * ReceiptクラスのアセンブリClass名を格納する。
         * <P>
         * @param 	strClassName ReceiptクラスのアセンブリClass名
         */

        public virtual void SetReceiptClassAssemName(string strClassAssemName)
        {
            // Same null handling as the other assembly name setters.
            if (strClassAssemName == null)
            {
                m_strReceiptClassAssemName = "";
            }
            else
            {
                m_strReceiptClassAssemName = strClassAssemName;
            }
        }

        /*
         * SlipクラスのClass名を返します。
         * <P>
         * @return SlipクラスのClass名
         */

        public virtual string GetSlipClassName()
        {
            return m_strSlipClassName;
        }

        /*
         * SlipクラスのClass名を格納する。
         * <P>
         * @param strClassName SlipクラスのClass名
         */

        public virtual void SetSlipClassName(string strClassName)
        {
            // Null becomes ""; otherwise the slip class name is stored unchanged.
            if (strClassName == null)
            {
                m_strSlipClassName = "";
            }
            else
            {
                m_strSlipClassName = strClassName;
            }
        }

        /*
         * SlipクラスのアセンブリのClass名を返します。
         * <P>
         * @return SlipクラスのアセンブリのClass名
         */
        public virtual string GetSlipClassAssemName()
        {
            return m_strSlipClassAssemName;
        }

        /*
         * SlipクラスのアセンブリClass名を格納する。
         * <P>
         * @param 	strClassName SlipクラスのアセンブリClass名
         */

        public virtual void SetSlipClassAssemName(string strClassAssemName)
        {
            // No check ties this value to the slip class name; either may be set first.
            if (strClassAssemName == null)
            {
                m_strSlipClassAssemName = "";
            }
            else
            {
                m_strSlipClassAssemName = strClassAssemName;
            }
        }

        /*
         * ValidationクラスのClass名を返します。
         * <P>
         * @return ValidationクラスのClass名
         */
        public virtual string GetValidationClassName()
        {
            return m_strValidationClassName;
        }
        /*
         * ValidationクラスのClass名を格納する。
         * <P>
         * @param strClassName ValidationクラスのClass名
         */

        public virtual void SetValidationClassName(string strClassName)
        {
            // Null maps to "", so the validation class name getter never returns null.
            if (strClassName == null)
            {
                m_strValidationClassName = "";
            }
            else
            {
                m_strValidationClassName = strClassName;
            }
        }

        /*
         * ValidationクラスのアセンブリのClass名を返します。
         * <P>
         * @return ValidationクラスのアセンブリのClass名
         */
        public virtual string GetValidationClassAssemName()
        {
            return m_strValidationClassAssemName;
        }

        /*
         * ValidationクラスのアセンブリClass名を格納する。
         * <P>
         * @param 	strClassName ValidationクラスのアセンブリClass名
         */

        public virtual void SetValidationClassAssemName(string strClassAssemName)
        {
            // Same null-to-empty rule, applied to the validation assembly name.
            if (strClassAssemName == null)
            {
                m_strValidationClassAssemName = "";
            }
            else
            {
                m_strValidationClassAssemName = strClassAssemName;
            }
        }

         /*
         * SlipReverseクラスのClass名を返します。
         * <P>
         * @return SlipReverseクラスのClass名
         */
        public virtual string GetSlipReverseClassName()
        {
            return m_strSlipReverseClassName;
        }
        /*
         * SlipReverseクラスのClass名を格納する。
         * <P>
         * @param strClassName SlipReverseクラスのClass名
         */

        public virtual void SetSlipReverseClassName(string strClassName)
        {
            // Null becomes ""; any other string is kept as given.
            if (strClassName == null)
            {
                m_strSlipReverseClassName = "";
            }
            else
            {
                m_strSlipReverseClassName = strClassName;
            }
        }

        /*
         * SlipReverseクラスのアセンブリのClass名を返します。
         * <P>
         * @return SlipReverseクラスのアセンブリのClass名
         */

        public virtual string GetSlipReverseClassAssemName()
        {
            return m_strSlipReverseClassAssemName;
        }

        /*
         * SlipReverseクラスのアセンブリClass名を格納する。
         * <P>
         * @param 	strClassName SlipReverseクラスのアセンブリClass名
         */

        public void SetSlipReverseClassAssemName(string strClassAssemName)
        {
            // This setter is not virtual, unlike the others in this class, so subclasses cannot
            // override it; its null handling matches theirs.
            if (strClassAssemName == null)
            {
                m_strSlipReverseClassAssemName = "";
            }
            else
            {
                m_strSlipReverseClassAssemName = strClassAssemName;
            }
        }

        /*
         * インク残量測定機能実装クラスのClass名を返します。
         * <P>
         * @return Ink(インク)クラスのClass名
         */
        public virtual string GetInkClassName()
        {
            return m_strInkClassName;
        }

        /*
         * インク残量測定機能実装クラスのClass名を格納する。
         * <P>
         * @param strClassName Ink（インク）クラスのClass名
         */

        public virtual void SetInkClassName(string strClassName)
        {
            // Null maps to "", so GetInkClassName returns "" when no ink class has been named.
            if (strClassName == null)
            {
                m_strInkClassName = "";
            }
            else
            {
                m_strInkClassName = strClassName;
            }
        }

        /*
         * インク残量測定機能実装クラスのアセンブリのClass名を返します。
         * <P>
         * @return Ink(インク)クラスのアセンブリのClass名
         */

        public virtual string GetInkClassAssemName()
        {
            return m_strInkClassAssemName;
        }

        /*
         * インク残量測定機能実装クラスのアセンブリClass名を格納する。
         * <P>
         * @param strClassName Ink(インク)クラスのアセンブリClass名
         */

        public virtual void SetInkClassAssemName(string strClassAssemName)
        {
            // Same null-to-empty rule, applied to the ink assembly name.
            if (strClassAssemName == null)
            {
                m_strInkClassAssemName = "";
            }
            else
            {
                m_strInkClassAssemName = strClassAssemName;
            }
        }
    }
}
