/*
 * Builds the bitmap-printing and bitmap-setting objects from class names held in a device info
 * object. Each Create method that takes a device info copies eight name and assembly values into
 * an ImageClassNameStruct: CheckImageFile, ImageCommandFactory, PrintBitmap and SetBitmap, each
 * with its ...Assem partner. It then hands that struct to the overload that creates the class by
 * reflection. The new object then receives the same struct through SetClassNameStruct, so it can
 * build its own helpers from it. Failures here end in a null result or a swallowed exception, not
 * in an exception reaching the caller.
 */
using System;
using System.Reflection;

using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary> 
	/// I/UnitインスタンスにファクトリメソッドでObject作成を行う
	/// </summary>
	public class ImageControlFactory
	{
		/// <summary> 
		/// PrintBitmap生成を行う
		/// </summary>
		public virtual BasePrintBitmap CreatePrintBitmap(BaseXMLDeviceInfo deviceInfo)
		{
			// A null device info gives null before any reflection is attempted.
			if (null == deviceInfo)
			{
				return null;
			}
			
			// 画像処理(Bitmap系)ユニットのクラス名と
			// そのクラスが入っているアセンブリ(dll等)のセットを
			// SetClassNameStructメソッドでBasePrintBitmapに設定する
			ImageClassNameStruct classNameStruct = new ImageClassNameStruct();
			// All four name pairs are read even though only one product class is created, because
			// the whole struct is passed on to that object for its own helpers; any exception from
			// GetValue makes the method return null.
			try
			{
				classNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
				classNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
				
				classNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
				classNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
				
				classNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
				classNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));
			}
			catch (System.Exception e)
			{
				return null;
			}
			return CreatePrintBitmap(classNameStruct);
		}

		public virtual BasePrintBitmap CreatePrintBitmap(ImageClassNameStruct classNameStruct)
		{
			if (null == classNameStruct)
			{
				return null;
			}
			
			// System.Type型のオブジェクトを使ってクラス名から、インスタンスを生成する
			BasePrintBitmap newbp = null;
			try
			{
				// With no assembly name, Type.GetType looks the bare name up only in the calling
				// assembly and the core library; an unknown name makes GetType return null, the
				// next call throws, and the catch swallows it.
				if (classNameStruct.GetPrintBitmapClassAssemName() == null ||
					classNameStruct.GetPrintBitmapClassAssemName().Equals(""))
				{
					// アセンブリ名が無い場合はフルパスでのクラス名となる
					// コンストラクタに渡す引数はないので、コンストラクタ引数なしのものを使用する
					newbp = (BasePrintBitmap)
						System.Type.GetType(
						classNameStruct.GetPrintBitmapClassName()).GetConstructor(new System.Type[] {}).Invoke(new Object[] {});
				}
				else
				{
					// アセンブリ名がある場合はアセンブリ修飾名
					newbp = (BasePrintBitmap)System.Activator.CreateInstance(
						System.Type.GetType(classNameStruct.GetPrintBitmapClassName() +
						"," + classNameStruct.GetPrintBitmapClassAssemName()));
				}
				newbp.SetClassNameStruct(classNameStruct);
			}
			catch (System.Exception e)
			{
			}
			// Null when the type lookup, cast or construction failed before newbp was assigned.
			return newbp;
		}// メソッド CreatePrintBitmap の終了

		/// <summary>
		/// Same flow as the PrintBitmap pair, but the class created is the one named under the
		/// SetBitmap keys.
		/// </summary>
		public virtual BaseSetBitmap CreateSetBitmap(BaseXMLDeviceInfo deviceInfo)
		{
			if (null == deviceInfo)
			{
				return null;
			}
			
			// 画像処理(Bitmap系)ユニットのクラス名と
			// そのクラスが入っているアセンブリ(dll等)のセットを
			// SetClassNameStructメソッドでBaseSetBitmapに設定する
			ImageClassNameStruct classNameStruct = new ImageClassNameStruct();
			try
			{
				classNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
				classNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
				classNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
				classNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
				
				classNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
				classNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
				
				classNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
				classNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));
			}
			catch (System.Exception e)
			{
				return null;
			}
			return CreateSetBitmap(classNameStruct);
		}
		
		public virtual BaseSetBitmap CreateSetBitmap(ImageClassNameStruct classNameStruct)
		{
			if (null == classNameStruct)
			{
				return null;
			}
			
			// System.Type型のオブジェクトを使ってクラス名から、インスタンスを生成する
			BaseSetBitmap newbp = null;
			try
			{
				// Same rule as for PrintBitmap: a null or empty assembly name means the class name
				// alone must resolve.
				if (classNameStruct.GetSetBitmapClassAssemName() == null ||
					classNameStruct.GetSetBitmapClassAssemName().Equals(""))
				{
					// アセンブリ名が無い場合はフルパスでのクラス名となる
					// コンストラクタに渡す引数はないので、コンストラクタ引数なしのものを使用する
					newbp = (BaseSetBitmap)
						System.Type.GetType(
						classNameStruct.GetSetBitmapClassName()).GetConstructor(new System.Type[] {}).Invoke(new Object[] {});
				}
				else
				{
					// アセンブリ名がある場合はアセンブリ修飾名
					newbp = (BaseSetBitmap)System.Activator.CreateInstance(
						System.Type.GetType(classNameStruct.GetSetBitmapClassName() +
						"," + classNameStruct.GetSetBitmapClassAssemName()));
				}
				newbp.SetClassNameStruct(classNameStruct);
			}
			catch (System.Exception e)
			{
			}
			return newbp;
		}// メソッド CreateSetBitmap の終了
	}
}
