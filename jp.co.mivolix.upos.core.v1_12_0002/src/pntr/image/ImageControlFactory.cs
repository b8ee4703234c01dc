/*
 * Creates the print-side and set-side bitmap objects by reflection from configured class and
 * assembly names. Each kind has two entry points. One reads eight names from device information
 * into an ImageClassNameStruct. The other takes that struct, resolves the class for its kind,
 * calls the parameterless constructor and hands the whole struct to the new object. Failures are
 * never thrown to the caller; they come back as null or as a partly set up instance.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	//*******************************************************************/
	//   概   要：画像データ処理クラスを生成するクラス 
	//*******************************************************************/
	/// <summary>画像データ処理を行うクラス</summary>
	public class ImageControlFactory
	{
		//===========================================
		//          publicメソッド
		//===========================================
		/// <summary>印刷用画像データクラスを生成する</summary>
		/// <param name="deviceInfo">出力パス情報</param>
		/// <returns>印刷用画像データクラス</returns>
		public virtual BasePrintBitmap CreatePrintBitmap(BaseXMLDeviceInfo deviceInfo)
		{
			if (deviceInfo == null)
			{
				return null;
			}
			
			ImageClassNameStruct classNameStruct = new ImageClassNameStruct();
			
			try
			{
				// All eight keys are read because the complete struct goes to SetClassNameStruct
				// on the new object; any exception from GetValue makes the method return null.
				classNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
				classNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
				classNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
				classNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
				classNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
				classNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));
			}
			catch (System.Exception)
			{
				return null;
			}
			
			return CreatePrintBitmap(classNameStruct);
		}
		
		/// <summary>印刷用画像データクラスを生成する</summary>
		/// <param name="classNameStruct">出力パス情報</param>
		/// <returns>印刷用画像データクラス</returns>
		public virtual BasePrintBitmap CreatePrintBitmap(ImageClassNameStruct classNameStruct)
		{
			if (classNameStruct == null)
			{
				return null;
			}
			
			BasePrintBitmap retBasePrintBitmap = null;
			
			try
			{
                // With no assembly name, Type.GetType gets the bare class name. That resolves only
                // if the string is assembly-qualified or the type lives in the executing assembly
                // or mscorlib; otherwise it returns null and the next line throws.
                if (classNameStruct.GetPrintBitmapClassAssemName() == null || classNameStruct.GetPrintBitmapClassAssemName().Equals(""))
                {
					Type classType = System.Type.GetType(classNameStruct.GetPrintBitmapClassName());
					System.Reflection.ConstructorInfo[] constructors =  classType.GetConstructors();
					Type[] parameterTypes = new Type[0];
					System.Reflection.ParameterInfo[] parameterInfos = constructors[0].GetParameters();
					// The constructor is looked up by an empty parameter list. A class with no
					// public parameterless constructor, or with no public constructors at all (so
					// constructors[0] fails), throws into the catch below.
					retBasePrintBitmap = (BasePrintBitmap) classType. GetConstructor(parameterTypes).Invoke(new object[0]);
                }
                else
                {
					// Class and assembly are joined into an assembly-qualified name; "A.B" and "C"
					// give "A.B,C".
					Type classType = System.Type.GetType(classNameStruct.GetPrintBitmapClassName() + "," + classNameStruct.GetPrintBitmapClassAssemName());
					retBasePrintBitmap = (BasePrintBitmap) System.Activator.CreateInstance(classType, new object[0]);
				}
				
				Type checkImageType = System.Type.GetType(classNameStruct.GetCheckImageFileClassName());
				Type commandType = System.Type.GetType(classNameStruct.GetCommandFactoryClassName());
				
				//イメージ情報のクラス情報をセットする
				retBasePrintBitmap.SetClassNameStruct(classNameStruct);
			}
			catch (System.Exception)
			{
			}
			
			// Every exception in the try block is swallowed. A failure before the assignment,
			// including a failed cast, returns null; a failure after it, such as in
			// SetClassNameStruct, returns the instance without its struct.
			return retBasePrintBitmap;
		}
		
		/// <summary>設定用画像データクラスを生成する</summary>
		/// <param name="deviceInfo">出力パス情報</param>
		/// <returns>設定用画像データクラス</returns>
		public virtual BaseSetBitmap CreateSetBitmap(BaseXMLDeviceInfo deviceInfo)
		{
			if (deviceInfo == null)
			{
				return null;
			}
			
			ImageClassNameStruct classNameStruct = new ImageClassNameStruct();
			
			try
			{
				// Same key reading as the print-side overload; only the class created later
				// differs.
				classNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
				classNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
				classNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
				classNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
				classNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
				classNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));
			}
			catch (System.Exception)
			{
				return null;
			}
			
			return CreateSetBitmap(classNameStruct);
		}
		
		/// <summary>設定用画像データクラスを生成する</summary>
		/// <param name="classNameStruct">出力パス情報</param>
		/// <returns>設定用画像データクラス</returns>
		public virtual BaseSetBitmap CreateSetBitmap(ImageClassNameStruct classNameStruct)
		{
			if (classNameStruct == null)
			{
				return null;
			}
			
			BaseSetBitmap retBaseSetBitmap = null;
			
			try
			{
                // Mirrors the print-side overload using the SetBitmap names, with the same
                // resolution and failure rules.
                if (classNameStruct.GetSetBitmapClassAssemName() == null || classNameStruct.GetSetBitmapClassAssemName().Equals(""))
                {
					Type classType = System.Type.GetType(classNameStruct.GetSetBitmapClassName());
					System.Reflection.ConstructorInfo[] constructors =  classType.GetConstructors();
					System.Type[] parameterTypes = new System.Type[0];
					System.Reflection.ParameterInfo[] parameterInfos = constructors[0].GetParameters();
					retBaseSetBitmap = (BaseSetBitmap) classType. GetConstructor(parameterTypes).Invoke(new object[0]);
                }
                else
                {
					Type classType = System.Type.GetType(classNameStruct.GetSetBitmapClassName() + "," + classNameStruct.GetSetBitmapClassAssemName());
					retBaseSetBitmap = (BaseSetBitmap) System.Activator.CreateInstance(classType, new object[0]);
				}
				
				Type checkImageType = System.Type.GetType(classNameStruct.GetCheckImageFileClassName());
				Type commandType = System.Type.GetType(classNameStruct.GetCommandFactoryClassName());
				
				//イメージ情報のクラス情報をセットする
				retBaseSetBitmap.SetClassNameStruct(classNameStruct);
			}
			catch (System.Exception)
			{
			}
			
			return retBaseSetBitmap;
		}
	}
}
