using System;

namespace jp.co.mivolix.uposcommon.util
{
    /// <summary>
    /// Splits a string into tokens separated by any of the delimiter characters. Runs of
    /// delimiters separate like one, and a string of only delimiters has no tokens: for example
    /// "12 - 34" with delimiters " -" gives "12" and "34".
    /// </summary>
    public class Tokenizer
    {
        private String m_strSource;
        private String m_strDelimiters;
        private int m_iPosition = 0;

        /// <param name="strSource">String to split</param>
        /// <param name="strDelimiters">Each character of it is a delimiter</param>
        public Tokenizer(String strSource, String strDelimiters)
        {
            m_strSource = strSource;
            m_strDelimiters = strDelimiters;
        }

        /// <summary>
        /// Number of tokens not yet read.
        /// </summary>
        public int Count
        {
            get
            {
                int iCount = 0;
                int iPosition = m_iPosition;
                while ((iPosition = SkipDelimiters(iPosition)) < m_strSource.Length)
                {
                    iPosition = SkipToken(iPosition);
                    iCount++;
                }
                return iCount;
            }
        }

        public bool HasMoreTokens()
        {
            return SkipDelimiters(m_iPosition) < m_strSource.Length;
        }

        /// <exception cref="InvalidOperationException">No token is left.</exception>
        public String NextToken()
        {
            int iStart = SkipDelimiters(m_iPosition);
            if (iStart >= m_strSource.Length)
            {
                throw new InvalidOperationException("No more tokens.");
            }
            m_iPosition = SkipToken(iStart);
            return m_strSource.Substring(iStart, m_iPosition - iStart);
        }

        private int SkipDelimiters(int iPosition)
        {
            while (iPosition < m_strSource.Length && m_strDelimiters.IndexOf(m_strSource[iPosition]) >= 0)
            {
                iPosition++;
            }
            return iPosition;
        }

        private int SkipToken(int iPosition)
        {
            while (iPosition < m_strSource.Length && m_strDelimiters.IndexOf(m_strSource[iPosition]) < 0)
            {
                iPosition++;
            }
            return iPosition;
        }
    }
}
