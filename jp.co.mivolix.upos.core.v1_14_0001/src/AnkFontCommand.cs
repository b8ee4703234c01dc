namespace jp.co.mivolix.upos.core.v1_14_0001
{
    /// <summary>
    /// ANK font selection (ESC M n).
    /// </summary>
    public class AnkFontCommand
    {
        /// <summary>
        /// ANK fonts, by the n of ESC M n (the font types the character information of the other models takes).
        /// </summary>
        public enum AnkFontType
        {
            FontA = 0,
            FontB = 1,
        }
    }
}
