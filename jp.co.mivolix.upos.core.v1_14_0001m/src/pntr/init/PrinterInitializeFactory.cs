using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
	/// <summary>
	/// Factory class for PrinterInitialization class.
	/// PrinterInitializeFactory class is singleton.
	/// </summary>
	public class PrinterInitializeFactory
	{
        #region Variables

        /// <summary>
        /// Per-port entry. It holds the shared initialization object and the number of opens still
        /// using it.
        /// </summary>
        private class PrinterInitializeStruct
        {
            private PrinterInitializeFactory enclosingInstance;
            public PrinterInitializeFactory getEnclosing_Instance()
            {
                return enclosingInstance;
            }

            private int m_iOpenCounter;

            private BasePrinterInitialization m_Object;

            public PrinterInitializeStruct(PrinterInitializeFactory enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }

            public virtual bool IsOpenCounterEmpty()
            {
                return (m_iOpenCounter == 0);
            }

            public virtual BasePrinterInitialization GetObject()
            {
                return m_Object;
            }

            public virtual void SetObject(BasePrinterInitialization obj)
            {
                m_Object = obj;
            }

            public virtual void IncrementOpenCounter()
            {
                m_iOpenCounter++;
            }

            public virtual void DecrementOpenCounter()
            {
                m_iOpenCounter--;
            }
        }

        /// <summary>
        /// Maps each port to its shared entry. Hashtable access is not locked here.
        /// </summary>
        private static System.Collections.Hashtable g_MapTable = new System.Collections.Hashtable(0);

        #endregion

        #region Methods

        private PrinterInitializeFactory()
		{
			// nothing.
		}
        private PrinterInitializeStruct GetResponseStruct()
        {
            return new PrinterInitializeStruct(this);
        }

        /// <summary>
        /// Create PrinterInitialization Object and return it.
        /// </summary>
        /// <param name="port">jp.co.mivolix.pos.comm.BasePortControl given by PrinterServiceManager class.</param>
        /// <param name="strClassName">A class name of PrinterInitialization Object is created.</param>
        /// <param name="strClassAssem">Delegation class when making a PrinterInitialization Object.</param>
        /// <returns>Return new created PrinterInitialization Object</returns>
        public static BasePrinterInitialization CreateInstance(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port, string strClassName, string strClassAssem)
        {
            BasePrinterInitialization init = null;
            PrinterInitializeStruct structInit = null;
            if (port == null)
            {
                return null;
            }
            // Issue if the target does not exist.
            try
            {
                structInit = (PrinterInitializeStruct)g_MapTable[port];
            }
            catch (System.Exception e)
            {
                // not do.
            }
            if (structInit == null)
            {
                try
                {
                
                    // With no assembly name, the class is looked up by type name and its
                    // parameterless constructor is called. The loop body always runs at most once.
                    if (strClassAssem == null || strClassAssem.Equals(""))
                    {
                        System.Type targetType = System.Type.GetType(strClassName);
                        System.Reflection.ConstructorInfo[] ci = targetType.GetConstructors();
                        System.Type[] pt = new System.Type[0];
                        for (int i = 0; i < ci.Length; i++)
                        {
                            System.Reflection.ParameterInfo[] pi = ci[i].GetParameters();
                            init = (BasePrinterInitialization)targetType.GetConstructor(pt).Invoke(new Object[] { });
                            break;
                        }
                    }
                    else
                    {
                        init = (BasePrinterInitialization)System.Activator.CreateInstance(strClassAssem, strClassName).Unwrap();
                    }
                    structInit = new PrinterInitializeFactory().GetResponseStruct();
                    structInit.SetObject(init);
                    structInit.IncrementOpenCounter();
                    init.SetPortControl(port);
                }
                catch (System.Exception e)
                {
                    return null;
                }
                // The entry is added only after creation succeeded, so a failed attempt leaves no
                // entry in the map.
                g_MapTable.Add(port, structInit);
            }
            else
            {
                init = structInit.GetObject();
                // It compares the class name, and returns null when it is a difference.
                if (!(init.GetType().FullName.Equals(strClassName)))
                {
                    return null;
                }
                // The count adds it.
                structInit.IncrementOpenCounter();
            }

            // Return the PrinterInitialization object.
            return init;
        }

        /// <summary>
        /// It leaves it off the Hash Map when asked.
        /// </summary>
        /// <param name="port">jp.co.mivolix.pos.comm.BasePortControl given by PrinterServiceManager class.</param>
        public static void DeleteInstance(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port)
        {
            PrinterInitializeStruct structInit = null;
            if (port == null)
            {
                return ;
            }
            // Issue if the target does not exist.
            try
            {
                structInit = (PrinterInitializeStruct)g_MapTable[port];
            }
            catch (System.Exception e)
            {
                // Nothing to do.
            }
            if (structInit != null)
            {
                structInit.DecrementOpenCounter();

                // It closes it when the count reaches 0 cases.
                if (structInit.IsOpenCounterEmpty())
                {
                    structInit.GetObject().Close();
                    structInit.SetObject(null);
                    g_MapTable.Remove(port);
                }
            }
            return ;
        }
        #endregion
    }
}
