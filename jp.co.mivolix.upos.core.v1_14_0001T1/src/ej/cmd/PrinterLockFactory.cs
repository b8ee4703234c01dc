using System.Collections;
using jp.co.mivolix.pos.comm.v4_0001;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Class to create printer lock classes per port.
    /// </summary>
    public class PrinterLockFactory
    {
        /// <summary>
        /// Table to hold printer locks with associated port.
        /// </summary>
        private static Hashtable g_MapTable = new Hashtable(0);
        
        /// <summary>
        /// Implicitly empty constructor to prevent instance creation.
        /// </summary>
        private PrinterLockFactory()
        {
        }
        
        /// <summary>
        /// Creates a new printer lock class using the passed port as the key.
        /// </summary>
        /// <param name="port">BasePortControl instance for which a PrinterLock instance is to be created.</param>
        /// <returns>PrinterLock if it already doesn't exist a new one is created and returned.</returns>
        public static PrinterLock CreateInstance(BasePortControl port)
        {
            // One PrinterLock is kept per port object, in a static table shared by every service
            // in the process; a null port returns null.
            PrinterLock prnLck = null;
            if(port == null)
                return null;
            lock(g_MapTable.SyncRoot)
            {
                try
                {
                    // Lookup and creation are synchronized on the table, so two services creating
                    // a lock for the same port at the same moment share one instance.
                    prnLck = (PrinterLock)g_MapTable[port];
                }
                catch(System.Exception)
                {
                }
                if(prnLck == null)
                {
                    prnLck = new PrinterLock();
                    g_MapTable.Add(port, prnLck);
                }
            }
            return prnLck;
        }
        
        /// <summary>
        /// Removes the printer lock associated with the BasePortControl.
        /// <param name="port">BasePortControl instance for which a PrinterLock instance is to be Destroyed.</param>
        /// </summary>
        public static void DeleteInstance(BasePortControl port)
        {
            PrinterLock prnLck = null;
            if(port == null)
                return;
            try
            {
                prnLck = (PrinterLock)g_MapTable[port];
            }
            catch(System.Exception)
            {
            }
            // Removing the table entry does not touch the locks held; services that already hold
            // the instance keep using it.
            if(prnLck != null)
            {
                g_MapTable.Remove(port);
            }
        }
    }
}
