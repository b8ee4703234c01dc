using System;
using System.Collections;
using System.Text;
using System.Reflection;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>Generate a statistics (subclass of Statistics) according to the conditions.
    /// When all the instances are closed and the counter reaches zero,
    /// the statistics are closed and removed from the table.
    /// </summary>
    /// <since>  1.2.7 </since>
    public class StatisticsFactory
    {
        /// <summary>
        /// This pairs one shared statistics object with the number of open sessions that use it.
        /// </summary>
        private class DeviceStatisticsStruct
        {
            private int m_iOpenCounter;
            private BaseStatistics m_objStatistics;
            private StatisticsFactory m_objFactory;

            /// <summary> 
            /// Get whether the instance counter is zero.
            /// </summary>
            /// <returns>Zero . true , Not Zero . false</returns>
            /// <since>  1.2.7 </since>
            public virtual bool IsOpenCounterEmpty()
            {
                return m_iOpenCounter == 0;
            }

            /// <summary> 
            /// The statistics that are in the structure to return.
            /// </summary>
            /// <returns>Statistics</returns>
            /// <since>  1.2.7 </since>
            public virtual BaseStatistics GetObject()
            {
                return m_objStatistics;
            }

            /// <summary> 
            /// Set the statistics that are in the structure.
            /// </summary>
            /// <param name = "objStatistics">statistics</param>
            /// <since>  1.2.7 </since>
            public virtual void SetObject(BaseStatistics objStatistics)
            {
                m_objStatistics = objStatistics;
            }

            /// <summary> 
            /// Instance to perform the counter is incremented.
            /// </summary>
            /// <since>  1.2.7 </since>
            public virtual void IncrementOpenCounter()
            {
                m_iOpenCounter++;
            }

            /// <summary> 
            /// Perform down the counter to an instance close process.
            /// </summary>
            /// <since>  1.2.7 </since>
            public virtual void DecrementOpenCounter()
            {
                // The counter is clamped at zero, so extra closes cannot push it below zero.
                m_iOpenCounter--;
                if (m_iOpenCounter < 0)
                {
                    m_iOpenCounter = 0; 
                }
            }
    
            /// <summary> 
            /// Constructor
			/// </summary>
			/// <param name = "objFactory">Saving the factory in the value to enable me to access.</param>
			/// <since>  1.2.7 </since>
            public DeviceStatisticsStruct(StatisticsFactory objFactory)
            {
                m_objFactory    = objFactory;
            }
        }


		/// <summary>
		/// The table maps a save file name to its shared statistics entry. It is not locked, so
		/// callers must serialize access.
		/// </summary>
		public static Hashtable g_objSaveFile;

        static StatisticsFactory()
        {
            g_objSaveFile = new Hashtable(0);
        }

        private StatisticsFactory()
        {
        }

        /// <summary>
        /// Generate a statistical dedicated file name.
        /// </summary>
        /// <param name = "strCategoryName">The name of the category as specified by the property files.</param>
        /// <param name = "objDataStruct">Device information structure.</param>
        /// <returns>file name</returns>
        /// <since>  1.2.7 </since>
        public static string GetSaveFileName(string strCategoryName, StatisticsDataStruct objDataStruct)
        {
            string strSaveFileName = "";
            StatisticsCategory Category = new StatisticsCategory(objDataStruct.GetPhysicalName());
            string strCategoryGroup = Category.GetCategoryGroup(strCategoryName);

            // The name has the form group.physicalName, with .serialNumber added only when a
            // serial number is present.
            strSaveFileName = strCategoryGroup + "." + objDataStruct.GetPhysicalName();
            if (objDataStruct.GetSerialNumber().Length > 0)
            {
                strSaveFileName = strSaveFileName + "." + objDataStruct.GetSerialNumber();
            }

            Category = null;
            return strSaveFileName;
        }

        /// <summary> 
        /// See notes below CreateInstance <see cref="CreateInstance" />
        /// </summary>
        /// <param name = "strSaveFileName">See notes below method names CreateInstance <see cref="CreateInstance" />.</param>
        /// <param name = "strCategoryName">See notes below method names CreateInstance <see cref="CreateInstance" />.</param>
        /// <param name = "objDataStruct">See notes below method names CreateInstance <see cref="CreateInstance" />.</param>
        /// <param name = "objPortControl">See notes below method names CreateInstance <see cref="CreateInstance" />.</param>
        /// <returns>Examples of statistics classes</returns>
        /// <since>  1.2.7 </since>
        public static BaseStatistics CreateInstance(string strSaveFileName, 
                                                    string strCategoryName, 
                                                    StatisticsDataStruct objDataStruct, 
                                                    BasePortControl objPortControl)
        {
            return CreateInstance(strSaveFileName, strCategoryName, objDataStruct, objPortControl, false);
        }

        /// <summary> 
        /// See notes below CreateInstance <see cref="CreateInstance" />
        /// </summary>
        /// <returns>Examples of statistics classes</returns>
        /// <since>  1.2.7 </since>
        public static BaseStatistics CreateInstance(string strSaveFileName, 
													string strCategoryName, 
                                                    StatisticsDataStruct objDataStruct, 
                                                    BasePortControl objPortControl,
													bool bOfflineCommandExecute)
        {
            BaseStatistics objStatistics = null;
            DeviceStatisticsStruct objInstance = null;

            if (objDataStruct == null)
            {
                return null;
            }

            // An empty class name or physical name produces no instance.
            if (objDataStruct.GetClassName().Equals("") || objDataStruct.GetPhysicalName().Equals(""))
            {
                return null;
            }

            // Confirm whether the instance is already generated.
            objInstance = (DeviceStatisticsStruct)g_objSaveFile[strSaveFileName];
            StringBuilder strClassName = new StringBuilder(objDataStruct.GetClassName());
            if (bOfflineCommandExecute)
            {
                // OfflineControlPort use the only if it is a separate statistical class.
                strClassName.Append("ForOfflineCommand");
            }

            if (objInstance == null)
            {
                try
                {
                    StatisticsCategory Category = new StatisticsCategory(objDataStruct.GetPhysicalName());
                    string strCategoryGroup = Category.GetCategoryGroup(strCategoryName);
                    string [] strCategoryData = Category.GetCategories(strCategoryGroup);

                    // Without an assembly name, the type is loaded by name and built through its
                    // parameterless constructor.
                    if (objDataStruct.GetAssemName() == null || objDataStruct.GetAssemName().Equals(""))
                    {
                        //   If there is no AssemblyName
                        Type type = System.Type.GetType( strClassName.ToString() );
                        ConstructorInfo ctor = type.GetConstructor(System.Type.EmptyTypes);
                        object[] args = null;
                        objStatistics = (BaseStatistics)ctor.Invoke(args);
                    }
                    else
                    {
                        //    If there is AssemblyName
                        System.Runtime.Remoting.ObjectHandle hObject = null;  
                        hObject = Activator.CreateInstance( objDataStruct.GetAssemName(), strClassName.ToString() );
                        Object wrapped = hObject.Unwrap();
                        objStatistics = (BaseStatistics)wrapped;
                    }
                    objStatistics.Open(objDataStruct, objPortControl, strCategoryData, strSaveFileName);

                    // Save the statistics in the structure and set the open count to 1.
                    objInstance = new StatisticsFactory().GetStatisticsStruct();
                    objInstance.SetObject(objStatistics);			// Save the statistics
                    objInstance.IncrementOpenCounter();             // Gets the number of object.

                    Category = null;  
                }
                catch (Exception)
                {
                    return null;
                }

                // The table entry is added only after Open succeeds, with a count of 1.
                g_objSaveFile[strSaveFileName] = objInstance;    // The entry for the Save file
            }
            else
            {
                // Gets the stored statistical information.
                objStatistics = objInstance.GetObject();
                // An existing entry whose class does not match is rejected and its count is left
                // unchanged.
                if (!objStatistics.GetType().FullName.Equals( strClassName.ToString() ))
                {
                    return null;
                }

                // Gets the number of object.
                objInstance.IncrementOpenCounter();
            }

            return objStatistics;
        }


        /// <summary> 
        /// Delete the instance.
        /// </summary>
        /// <param name="strSaveFileName">See notes below method names CreateInstance. <see cref="CreateInstance"/></param>
        /// <since>  1.2.7 </since>
        public static void DeleteInstance(string strSaveFileName)
        {
            BaseStatistics objStatistics = null;
            DeviceStatisticsStruct objInstance = null;

            if (strSaveFileName == null || strSaveFileName.Length == 0)
            {
                return;
            }

            // Close the statistics
            objInstance = (DeviceStatisticsStruct)g_objSaveFile[strSaveFileName];
            if (objInstance != null)
            {
                // Decrease the number of reference objects 
                objInstance.DecrementOpenCounter();

                // When the number of objects reaches 0
                if (objInstance.IsOpenCounterEmpty())                              
                {
                    // Close process
                    objStatistics = objInstance.GetObject();
                    objStatistics.Close();
                    objInstance.SetObject(null);

                    // Remove the Save file entry from the table
                    g_objSaveFile.Remove(strSaveFileName);
                }
            }
        }

        /// <summary> 
        /// I generate instance of structural body for holding the Save file, statistical information.
        /// </summary>
        /// <returns>Instance of a structural body</returns>
        /// <since>  1.2.7 </since>
        private DeviceStatisticsStruct GetStatisticsStruct()
        {
            return new DeviceStatisticsStruct(this);
        }
    }
}
