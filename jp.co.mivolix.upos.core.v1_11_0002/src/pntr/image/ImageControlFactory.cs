/*
 * Turns printer device settings into image-printing helper objects by reading class names from
 * configuration and creating instances of them through reflection. Each entry point that takes
 * device info reads the same eight keys into an ImageClassNameStruct and passes it to the matching
 * overload. That overload resolves the PrintBitmap or SetBitmap type, builds it with its
 * parameterless constructor and hands it the whole struct. Exceptions along this path are caught,
 * so callers get null instead of an exception.
 */
using System;
using System.Reflection;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image {
	/// <summary>
	/// 画像プリント制御の処理を行う機能のインスタンスを生成する機能を提供します。
	/// </summary>
	public class ImageControlFactory {

        /// <summary>
        /// XMLDeviceInfoを指定して、画像プリント制御の処理を行う機能のインスタンスを生成する機能を提供する処理で
        /// 行われているのと同様の情報を取得する
		/// 情報を利用して画像プリント制御の処理を行うクラスのインスタンスを生成して、そのインスタンスを
		/// 返します。
		/// </summary>
		/// <param name="deviceInfo">XMLDeviceInfo</param>
		/// <returns>画像プリント制御の処理を行うクラスのインスタンス</returns>
		public virtual BasePrintBitmap CreatePrintBitmap(BaseXMLDeviceInfo deviceInfo) {
			if (deviceInfo == null) {
				return null;
			}	
			// All eight keys are stored, not just the PrintBitmap pair, because the whole struct
			// is passed on to the created object through SetClassNameStruct.
			ImageClassNameStruct classNameStruct = new ImageClassNameStruct();
			try {
				classNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
				classNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
				classNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
				classNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
				classNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
				classNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));
			}
			catch (Exception) {
				// Any exception while reading a value stops creation and returns null, so a partly
				// filled struct is never used.
				return null;
			}
			return CreatePrintBitmap(classNameStruct);
        }

        /// <summary>
        /// ImageClassNameStructを指定して画像プリント制御の処理を行うためのクラスの情報を利用して、
        /// printBitmapクラスを生成する
		/// </summary>
		/// <param name="classNameStruct">画像プリント制御の処理を行うためのクラスの情報</param>
		/// <returns>画像プリント制御の処理を行うクラスのインスタンス</returns>
		public virtual BasePrintBitmap CreatePrintBitmap(ImageClassNameStruct classNameStruct) {
			if (classNameStruct == null) {
				return null;
			}
			BasePrintBitmap printBitmap = null;
			try {
				// A null or empty assembly name selects a bare-name lookup. Type.GetType with a
				// name that is not assembly-qualified searches only the calling assembly and
				// mscorlib, so the class must be found there.
				if (classNameStruct.GetPrintBitmapClassAssemName() == null || classNameStruct.GetPrintBitmapClassAssemName().Equals("")) {
					Type classType = Type.GetType(classNameStruct.GetPrintBitmapClassName());
					ConstructorInfo[] constructorInfoList = classType.GetConstructors();
					Type[] paramType = new Type[]{};
					ParameterInfo[] pramInfoList = constructorInfoList[0].GetParameters();
					// Only a public parameterless constructor is used. If the type is not found,
					// has no such constructor, or does not derive from BasePrintBitmap, the
					// exception is caught and null is returned.
					printBitmap = (BasePrintBitmap)classType.GetConstructor(paramType).Invoke(new object[]{});
				}
				else {
					// Builds an assembly-qualified name so the type can come from another
					// assembly. For example, PrintBitmap "Foo.Bmp" with PrintBitmapAssem "FooLib"
					// gives "Foo.Bmp,FooLib".
					Type classType = Type.GetType(classNameStruct.GetPrintBitmapClassName() + "," + classNameStruct.GetPrintBitmapClassAssemName());
					printBitmap = (BasePrintBitmap)Activator.CreateInstance(classType, new object[]{});
				}
				Type checkType = Type.GetType(classNameStruct.GetCheckImageFileClassName());
				Type cmdType = Type.GetType(classNameStruct.GetCommandFactoryClassName());			
				// If this call throws, the already-built instance is still returned, because
				// printBitmap was assigned before it.
				printBitmap.SetClassNameStruct(classNameStruct);				
			}
			catch (Exception) {
			}			
			return printBitmap;
		}
	
        /// <summary>
        /// XMLDeviceInfoを指定して、画像プリント制御の処理を行う機能のインスタンスを生成する機能を提供する処理で
        /// 行われているのと同様の情報を取得する
		/// 情報を利用して画像プリント制御の処理を行うクラスのインスタンスを生成して、そのインスタンスを
		/// 返します。
		/// </summary>
		/// <param name="deviceInfo">XMLDeviceInfo</param>
		/// <returns>画像プリント制御の処理を行うクラスのインスタンス</returns>
		public virtual BaseSetBitmap CreateSetBitmap(BaseXMLDeviceInfo deviceInfo) {
			if (deviceInfo == null) {
				return null;
			}	
			// Reads the same keys as the PrintBitmap path, so one device configuration describes
			// both helpers.
			ImageClassNameStruct classNameStruct = new ImageClassNameStruct();
			try {
				classNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
				classNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
				classNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
				classNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
				classNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
				classNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));
			}
			catch (Exception) {
				return null;
			}
			return CreateSetBitmap(classNameStruct);
        }

        /// <summary>
        /// ImageClassNameStructを指定して画像プリント制御の処理を行うためのクラスの情報を利用して、
        /// setBitmapクラスを生成する
		/// </summary>
		/// <param name="classNameStruct">画像プリント制御の処理を行うためのクラスの情報</param>
		/// <returns>画像プリント制御の処理を行うクラスのインスタンス</returns>
		public virtual BaseSetBitmap CreateSetBitmap(ImageClassNameStruct classNameStruct) {
			if (classNameStruct == null) {
				return null;
			}
			BaseSetBitmap setBitmap = null;
			try {
				// Follows the same resolution rules as CreatePrintBitmap, driven by the SetBitmap
				// and SetBitmapAssem values instead.
				if (classNameStruct.GetSetBitmapClassAssemName() == null || classNameStruct.GetSetBitmapClassAssemName().Equals("")) {
					Type classType = Type.GetType(classNameStruct.GetSetBitmapClassName());
					ConstructorInfo[] constructorInfoList = classType.GetConstructors();
					Type[] paramType = new Type[]{};
					ParameterInfo[] pramInfoList = constructorInfoList[0].GetParameters();
					// The type must derive from BaseSetBitmap; otherwise the cast fails and null
					// is returned.
					setBitmap = (BaseSetBitmap)classType.GetConstructor(paramType).Invoke(new object[]{});
				}
				else {
					Type classType = Type.GetType(classNameStruct.GetSetBitmapClassName() + "," + classNameStruct.GetSetBitmapClassAssemName());
					setBitmap = (BaseSetBitmap)Activator.CreateInstance(classType, new object[]{});
				}
				Type checkType = Type.GetType(classNameStruct.GetCheckImageFileClassName());
				Type cmdType = Type.GetType(classNameStruct.GetCommandFactoryClassName());			
				setBitmap.SetClassNameStruct(classNameStruct);				
			}
			catch (Exception) {
			}			
			return setBitmap;
		}
	}
}
