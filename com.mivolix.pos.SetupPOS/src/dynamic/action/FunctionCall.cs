/*
 * Invokes a named method by reflection on a new instance of a named class, passing the collected
 * Param children in order as one array. Resolved types are cached in a static table shared by all
 * instances.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.dynamic.data;

namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	/// <summary>
	/// Summary description for FunctionCall.
	/// </summary>
	internal class FunctionCall : Action
	{
		private const string PACKAGE_DYNAMIC_FUNCTIONCALL = "com.mivolix.pos.SetupPOS.dynamic.util";

		private ArrayList m_ListofParams = new ArrayList();

		public override void SetAttributes( string strName, string strValue )
		{
			base.SetAttributes( strName, strValue );
			if ( strName == "className" )
			{
				m_strClassName = strValue;
			}
			else if ( strName == "functionName" )
			{
				m_strFunctionName = strValue;
			}		
		}

		public override void Add( Element objNew )
		{
			base.Add( objNew );
			if ( objNew is Param )
			{
				m_ListofParams.Add(objNew as Param );
			}
		}

		public override void Execute()
		{
			// Only class names beginning with the util namespace prefix are accepted; any other
			// name throws before any type lookup.
			if ( !m_strClassName.StartsWith( PACKAGE_DYNAMIC_FUNCTIONCALL ) )
			{
				throw new SetupPOSException( "Invalid function call. The class being called is - " + m_strClassName );
			}
			try
			{
				Type objClassType = null;
				if ( m_objHashTable.Contains( m_strClassName ) )
				{
					objClassType = m_objHashTable[ m_strClassName ] as Type;
				}
				else
				{
					objClassType = System.Type.GetType( m_strClassName );
					// A failed lookup caches null too, so later calls for that name skip GetType
					// and still throw below.
					m_objHashTable.Add( m_strClassName, objClassType );
				}
				if ( objClassType == null )
				{
					throw new SetupPOSException( "Class could not be found - " + m_strClassName );
				}
				Param[] aParams = new Param[ m_ListofParams.Count ];
				m_ListofParams.CopyTo( aParams );
				// The Param array is wrapped in an object array so the method receives it as its
				// single argument.
				objClassType.InvokeMember( m_strFunctionName,
					BindingFlags.InvokeMethod,
					null,
					Activator.CreateInstance( objClassType ),
					new object[] { aParams } );
			}
			catch ( Exception objEx )
			{
				// Every failure inside the try, including the class-not-found exception above, is
				// rewrapped with its full text.
				throw new SetupPOSException( objEx.ToString() );
			}
		}
		private static Hashtable m_objHashTable = new Hashtable(5); 

		private string m_strClassName = "";
		private string m_strFunctionName = "";
	}
}
