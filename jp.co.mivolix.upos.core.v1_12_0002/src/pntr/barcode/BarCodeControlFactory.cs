using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary>To acquire the instance of the thing than the bar cord  generates a command.</summary>
	public class BarCodeControlFactory
	{
		/// <summary> To acquire the instance mistake of the thing of a generates a bar cord  command by analyzing the class information of BarCodeXMLDeviceInfo.</summary>
		/// <param name="deviceInfo">XML device file reading structure
		/// </param>
		/// <returns> The instance of the thing of a generates a bar cord  command
		/// </returns>
		public static BaseBarCodeCommandCreator Create(jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo deviceInfo)
		{
			// Null device information gives null instead of throwing; callers must check for null.
			if (deviceInfo == null)
			{
				return null;
			}
			
			BarCodeNameStruct classNameStruct = new BarCodeNameStruct();
			try
			{
				classNameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("BarCodeCommandCreator"));
				classNameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("BarCodeCommandCreatorAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("BarCodeCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("BarCodeCommandFactoryAssem"));
			}
			catch (System.Exception e)
			{
				// Any failure reading the four keys gives null.
				System.Diagnostics.Debug.WriteLine(e);
				return null;
			}
			
			return Create(classNameStruct);
		}
		
		/// <summary> It is a method determining the barcode printing command class to be used and it obtains the instance of the class. <br>
		/// Class information is defined in the device file.</br> .<br>
		/// The definition of Japan is a little different from that of Europe and other countries. </br></summary>
		/// <param name="iStationIndex">Station  number  (0=>Receipt, 1=>Slip)
		/// </param>
		/// <param name="deviceInfo">Class information
		/// </param>
		/// <returns> The barcode printing command class to be used
		/// </returns>
		public static BaseBarCodeCommandCreator Create(int iStationIndex, jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo deviceInfo)
		{
			if (deviceInfo == null)
			{
				return null;
			}
			
			BarCodeNameStruct classNameStruct = new BarCodeNameStruct();
			try
			{
				if (iStationIndex == 0)
				{
					//receipt
					classNameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("RecBarCodeCommandCreator"));
					// The creator assembly is read from the factory assembly key, so creator and
					// factory must live in the same assembly.
					classNameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("RecBarCodeCommandFactoryAssem"));
					classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("RecBarCodeCommandFactory"));
					classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("RecBarCodeCommandFactoryAssem"));
				}
				else
				{
					//slip
					classNameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("SlpBarCodeCommandCreator"));
					// Like the receipt case, the creator assembly comes from the factory assembly
					// key.
					classNameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("SlpBarCodeCommandFactoryAssem"));
					classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("SlpBarCodeCommandFactory"));
					classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("SlpBarCodeCommandFactoryAssem"));
				}
			}
			catch (System.Exception)
			{
				return null;
			}
			
			return Create(classNameStruct);
		}
		
		/// <summary> To acquire the instance mistake of the thing of a generates a bar cord  command from an affirmation column, if it exists.
		/// <para>Acquired by the instance, the name of the class of the person of the thing of the bar cord format command is specified in the affirmation column.The relevant class is made, and the instance is acquired.
		/// If a thing specified with the affirmation column does not exist, a standard format command is acquired .At this time, G0 on/off.No command-, setright-side space command -, a height command is selected come would probably out to the command format.
		/// </para></summary>
		/// <param name="classNameStruct">The name of a class of the data Struct of the person of the thing of a bar ord command type.
		/// </param>
		/// <returns> The instance of the thing of a generates a bar cord  command
		/// </returns>
		public static BaseBarCodeCommandCreator Create(BarCodeNameStruct classNameStruct)
		{
			if (classNameStruct == null)
			{
				return null;
			}
			
			BaseBarCodeCommandCreator control = null;
			try
			{
				// This type is looked up but not used further.
				System.Type classType = System.Type.GetType(classNameStruct.GetCommandFactoryClassName());
				
				// Create creator - Create the object that doesn't have the assemble name, like the case of the object in Core layer.
				try
				{
					// With no assembly name the creator must be resolvable by type name alone and
					// have a public constructor taking BarCodeNameStruct.
					if (classNameStruct.GetCommandFactoryClassAssemName() == null || classNameStruct.GetCommandFactoryClassAssemName().Equals(""))
					{
						System.Type[] types = new System.Type[]{classNameStruct.GetType()};
						System.Reflection.ConstructorInfo ctor = System.Type.GetType(classNameStruct.GetCreateBarCodeClassName()).GetConstructor(types);
						System.Object[] param = new System.Object[]{ classNameStruct};
						control = (BaseBarCodeCommandCreator) ctor.Invoke(param);
					}
					else
					{
						// Create the object that has the assemble name like the case of the object in Product layer.
						// Please define DLL in the bin folder or under project folder of the debug as an target file.
						System.Type createBCType = System.Type.GetType(classNameStruct.GetCreateBarCodeClassName() + ',' + classNameStruct.GetCreateBarCodeClassAssemName());
						
						System.Object[] param = new System.Object[]{ classNameStruct};
						control = (BaseBarCodeCommandCreator) System.Activator.CreateInstance(createBCType, param);
					}
				}
				catch (System.Exception e)
				{
					// A missing type or constructor gives null rather than an exception.
					System.Diagnostics.Debug.WriteLine(e);
					return null;
				}
			}
			catch (System.Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e);
			}
			
			return control;
		}
	}
}
