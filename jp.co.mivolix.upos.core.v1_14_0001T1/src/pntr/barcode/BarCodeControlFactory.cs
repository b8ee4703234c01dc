/*
 * Creates a barcode command creator from device configuration. The first two overloads read class
 * and assembly names from BaseXMLDeviceInfo into a BarCodeNameStruct. The third overload builds
 * the named creator by reflection and passes that struct to its constructor. Every overload
 * returns null instead of throwing when the info is null, a key lookup fails or the type can't be
 * loaded or constructed.
 */
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	public class BarCodeControlFactory 
	{

		/// <summary>
		/// CrateメソッドのBarCodeCommandCreator、BarCodeCommandFactory用
		/// </summary>
		/// <returns></returns>
		public static BaseBarCodeCommandCreator Create(BaseXMLDeviceInfo deviceInfo)
		{
			if (deviceInfo == null)
			{
				return null;
			}
			BarCodeNameStruct nameStruct = new BarCodeNameStruct();
			try
			{
				nameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("BarCodeCommandCreator"));
				nameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("BarCodeCommandCreatorAssem"));
				nameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("BarCodeCommandFactory"));
				nameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("BarCodeCommandFactoryAssem"));
			}
			catch(System.Exception)
			{
				return null;
			}
			return Create(nameStruct);
		}

		/// <summary>
		/// CrateメソッドのBarCodeCommandCreator、BarCodeCommandFactory用
		/// </summary>
		/// <returns></returns>
		public static BaseBarCodeCommandCreator Create(int iStationIndex, BaseXMLDeviceInfo deviceInfo)
		{
			if (deviceInfo == null)
			{
				return null;
			}
			BarCodeNameStruct nameStruct = new BarCodeNameStruct();
			try
			{
				// Station index 0 reads the Rec keys and every other index reads the Slp keys. In
				// both cases the creator's assembly name comes from the
				// ...BarCodeCommandFactoryAssem key, the same key used for the factory's assembly.
				if (iStationIndex == 0)
				{
					nameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("RecBarCodeCommandCreator"));
					nameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("RecBarCodeCommandFactoryAssem"));
					nameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("RecBarCodeCommandFactory"));
					nameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("RecBarCodeCommandFactoryAssem"));
				}
				else
				{
					nameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("SlpBarCodeCommandCreator"));
					nameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("SlpBarCodeCommandFactoryAssem"));
					nameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("SlpBarCodeCommandFactory"));
					nameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("SlpBarCodeCommandFactoryAssem"));
				}
			}
			catch(System.Exception)
			{
				return null;
			}
			return Create(nameStruct);
		}

		/// <summary>
		/// inner argument create method
		/// </summary>
		/// <returns></returns>
		public static BaseBarCodeCommandCreator Create(BarCodeNameStruct classNameStruct)
		{
			if (classNameStruct == null)
			{
				return null;
			}
			BaseBarCodeCommandCreator objReturn = null;
			try
			{
				// The result is not kept. An exception here lands in the outer catch, and null is
				// returned.
				System.Type.GetType(classNameStruct.GetCommandFactoryClassName());
				try
				{
					// メインバーコードクラスのインスタンス生成
					if ((classNameStruct.GetCommandFactoryClassAssemName() == null) || 
						(classNameStruct.GetCommandFactoryClassAssemName().Equals("")))
					{
						// With no factory assembly name, the creator is looked up by class name
						// alone and built through its constructor that takes a BarCodeNameStruct.
						// A missing type or constructor throws, and the method returns null.
						System.Type[] argTypes1 = new System.Type[]
							{classNameStruct.GetType()};
						objReturn = (BaseBarCodeCommandCreator)System.Type.GetType
							(classNameStruct.GetCreateBarCodeClassName()).GetConstructor
							(argTypes1).Invoke(new System.Object[] {classNameStruct});
					}
					else
					{
						// Otherwise the creator is loaded as "class,assembly" using its own
						// assembly name. The test above checks the factory's assembly name, but
						// this branch uses the creator's.
						objReturn = 
							(BaseBarCodeCommandCreator)System.Activator.CreateInstance(
							System.Type.GetType(classNameStruct.GetCreateBarCodeClassName() + "," +
							classNameStruct.GetCreateBarCodeClassAssemName()), 
							new object[] {classNameStruct});
					}
				}
				catch (System.Exception)
				{
					return null;
				}
			}
			catch (System.Exception)
			{
			}
			return objReturn;
		}
	}
}
