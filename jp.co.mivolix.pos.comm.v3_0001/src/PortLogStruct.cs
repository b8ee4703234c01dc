/*
 * Holds logging settings: file, class and assembly names, log level and maximum size. It exposes
 * plain get/set accessors and value equality over four of those fields.
 */
using System;
namespace jp.co.mivolix.pos.comm.v3_0001
{
	
	public class PortLogStruct
	{
		protected string m_strLogFileName = "";
		
		protected string m_strLogClassName = "";
		
		protected string m_strLogAssemblyName = "";
		
		protected int m_iLogLevel = CommControlConst.PORT_LOG_LEVEL_1;
		protected int m_iLogMaxSize = 0x2800;
		
		public PortLogStruct()
		{
		}
		
		public virtual string GetLogFileName()
		{
			return m_strLogFileName;
		}
		
		public virtual void SetLogFileName(string strLogFileName)
		{
			// Each string setter calls ToString on its argument, so passing null throws
			// NullReferenceException instead of storing null.
			m_strLogFileName = strLogFileName.ToString();
			return ;
		}
		
		public virtual string GetLogClassName()
		{
			return m_strLogClassName;
		}
		
		public virtual void SetLogClassName(string strLogClassName)
		{
			m_strLogClassName = strLogClassName.ToString();
			return ;
		}
		
		public virtual string GetLogAssemblyName()
		{
			return m_strLogAssemblyName;
		}
		
		public virtual void SetLogAssemblyName(string strLogAssemblyName)
		{
			m_strLogAssemblyName = strLogAssemblyName.ToString();
			return ;
		}
		
		public virtual int GetLogLevel()
		{
			return m_iLogLevel;
		}
		
		public virtual void SetLogLevel(int iLevel)
		{
			m_iLogLevel = iLevel;
			return ;
		}
		
		public int GetLogMaxSize()
		{
			return m_iLogMaxSize;
		}
		
		public void SetLogMaxSize(int iMax)
		{
			m_iLogMaxSize = iMax;
		}
		
		/// 
		/// <summary>中身の比較</summary>
		/// <param name="objEquals">比較オブジェクト</param>
		/// <returns>true：一致 false：不一致</returns>
		/// 
		public override bool Equals(Object objEquals)
		{

			// Returns false for null or for any object that is not a PortLogStruct.
			if (!(objEquals is PortLogStruct))
			{
				return false;
			}
			else
			{
				PortLogStruct objLog = (PortLogStruct)objEquals;
				
				// The maximum size is not compared, so two instances that differ only in it, such
				// as 0x2800 against 0x4000, are equal.
				if (m_strLogFileName.Equals(objLog.m_strLogFileName) == false||
					m_strLogClassName.Equals(objLog.m_strLogClassName)== false ||
					m_strLogAssemblyName.Equals(objLog.m_strLogAssemblyName)== false ||
					m_iLogLevel != objLog.m_iLogLevel)
				{
					return false;
				}
				
				return true;
			}
		}
	}
}
