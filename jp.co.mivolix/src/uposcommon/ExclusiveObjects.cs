/*
 * Holds one shared static object, created when the type is initialised; the constructor does
 * nothing.
 */
namespace jp.co.mivolix.uposcommon
{
    public class ExclusiveObjects
    {
        public ExclusiveObjects()
        {
        }

        public static object g_objUnicodeModuleLockObject = new object();
    }
}
