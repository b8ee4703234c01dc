/*
 * Builds a barcode command creator from class and assembly names read out of device configuration.
 * The two configuration-driven overloads fill a BarCodeNameStruct from keyed values and pass it to
 * the struct overload. That overload uses reflection to construct the named type, handing it the
 * same struct as its only constructor argument. A null input, a lookup exception or a reflection
 * error yields null instead of an exception, so callers must check the result.
 */
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{

	public class BarCodeControlFactory
	{

		/// <summary>
		/// Create BaseBarCodeCommandCreator
		/// </summary>
		/// <param name="deviceInfo">Device Information</param>
		/// <returns>Returns instance of BaseBarCodeCommandCreator child class.</returns>
		public static BaseBarCodeCommandCreator Create(BaseXMLDeviceInfo deviceInfo)
		{

			// A missing device description gives null, the same result as every other failure in
			// this class.
			if (null == deviceInfo)
			{
				return null;
			}

			BarCodeNameStruct nameStruct = new BarCodeNameStruct();
			// Any exception while reading the four keys is swallowed and turned into a null
			// result.
			try
			{
				nameStruct.SetCreateBarCodeClassName(deviceInfo.GetValue("BarCodeCommandCreator"));
				nameStruct.SetCreateBarCodeClassAssemName(deviceInfo.GetValue("BarCodeCommandCreatorAssem"));
				nameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("BarCodeCommandFactory"));
				nameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("BarCodeCommandFactoryAssem"));
			}
			catch (System.Exception)
			{
				return null;
			}

			return Create(nameStruct);
		}

		/// <summary>
		/// Create BaseBarCodeCommandCreator
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		/// <param name="deviceInfo">Device Information</param>
		/// <returns>Returns instance of BaseBarCodeCommandCreator child class.</returns>
		public static BaseBarCodeCommandCreator Create(int iStationIndex, BaseXMLDeviceInfo deviceInfo)
		{

			if (null == deviceInfo)
			{
				return null;
			}

			BarCodeNameStruct nameStruct = new BarCodeNameStruct();
			try
			{
				// Station index 0 reads the keys prefixed "Rec"; every other index, negatives
				// included, reads the "Slp" keys.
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
			catch (System.Exception)
			{
				return null;
			}

			return Create(nameStruct);
		}
		/// <summary>
		/// Create BaseBarCodeCommandCreator
		/// </summary>
		/// <param name="classNameStruct">Child class name</param>
		/// <returns>Returns instance of BaseBarCodeCommandCreator child class.</returns>
		public static BaseBarCodeCommandCreator Create(BarCodeNameStruct classNameStruct)
		{
			if (null == classNameStruct)
			{
				return null;
			}
			BaseBarCodeCommandCreator createCommandCreator = null;

			try
			{
				System.Type.GetType(classNameStruct.GetCommandFactoryClassName());

				// Whether the factory assembly name is null or empty decides how the creator type
				// is resolved, although the creator's own assembly name is stored separately.
				if (null == classNameStruct.GetCommandFactoryClassAssemName() ||
				   (classNameStruct.GetCommandFactoryClassAssemName()).Equals(""))
				{
					// The constructor is looked up by the struct's runtime type, so the creator
					// class needs a public constructor taking exactly that type.
					System.Type[] types = new System.Type[1]{
						classNameStruct.GetType()
					};

					System.Reflection.ConstructorInfo cInfo = System.Type.GetType(classNameStruct.GetCreateBarCodeClassName()).GetConstructor(types);
					//Create the instance
					createCommandCreator = (BaseBarCodeCommandCreator)cInfo.Invoke(new object[]{
						classNameStruct
					});
				}
				else
				{
					// Qualifying the name as "Class,Assembly" lets Type.GetType find a type
					// outside the calling assembly; if it resolves to null or the cast fails, the
					// catch below returns null.
					System.Type type2 = System.Type.GetType(classNameStruct.GetCreateBarCodeClassName() + "," + classNameStruct.GetCreateBarCodeClassAssemName());
					// New Instance
					createCommandCreator = (BaseBarCodeCommandCreator)System.Activator.CreateInstance(type2, new object[]{
						classNameStruct
					});
				}
			}
			catch (System.Exception)
			{
				// Reflection failures, such as an unresolved type or a missing constructor, end
				// here with null.
				return null;
			}

			return createCommandCreator;
		}
	}
}
