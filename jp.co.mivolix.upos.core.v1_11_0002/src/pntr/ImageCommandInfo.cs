/*
 * Holds four print-capability flags next to an ImageCommandStruct that receives some of them. Each
 * getter returns false until a struct has been attached through SetImageCommandStruct, whatever
 * flag was stored. SetNormal and SetSideway also push the new value into the attached struct, with
 * SetSideway going to its SetPageMode. These two flags reach the struct only if it is attached
 * before the setters run. SetPrintBitmap and SetSetBitmap only store the value locally.
 */
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// ImageCommandStructクラス保存用クラス
	/// </summary>
	public class ImageCommandInfo
	{
		/// <summary>
		/// ImageCommandStructクラスのsetNormal設定値
		/// </summary>
		protected bool m_bNormal;

		/// <summary>
		/// ImageCommandStructクラスのsetSideway設定値
		/// </summary>
		protected bool m_bSideway;

		/// <summary>
		/// ImageCommandStructクラスのsetPrintBitmap設定値
		/// </summary>
		protected bool m_bPrintBitmap;

		/// <summary>
		/// ImageCommandStructクラスのsetSetBitmap設定値
		/// </summary>
		protected bool m_bSetBitmap;

		/// <summary>
		/// ImageCommandStructクラス
		/// </summary>
		protected ImageCommandStruct m_objImageCommandStruct;


		/// <summary>
		/// 印刷可能なイメージデータであるかのプロパティ
		/// </summary>
		public virtual bool GetNormal()
		{
			// A missing struct hides the stored flag: SetNormal(true) followed by GetNormal()
			// still yields false while the struct is null.
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bNormal;
		}

		/// <summary>
		/// 印刷可能なイメージデータであるかの設定プロパティ
		/// </summary>
		public virtual void SetNormal(bool bCan)
		{
			m_bNormal = bCan;
			if (m_objImageCommandStruct != null)
			{
				m_objImageCommandStruct.SetNormal(m_bNormal);
			}
		}

		/// <summary>
		/// 横に印刷可能なイメージデータであるかのプロパティ
		/// </summary>
		public virtual bool GetSideway()
		{
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bSideway;
		}

		/// <summary>
		/// 横に印刷可能なイメージデータであるかの設定プロパティ
		/// </summary>
		public virtual void SetSideway(bool bCan)
		{
			m_bSideway = bCan;
			if (m_objImageCommandStruct != null)
			{
				// The sideway flag is forwarded as the struct's page mode setting, not through a
				// setter of the same name.
				m_objImageCommandStruct.SetPageMode(m_bSideway);
			}
		}

		/// <summary>
		/// 印刷可能なビットイメージであるかのプロパティ
		/// </summary>
		public virtual bool GetPrintBitmap()
		{
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bPrintBitmap;
		}

		/// <summary>
		/// 印刷可能なビットイメージであるかの設定プロパティ
		/// </summary>
		public virtual void SetPrintBitmap(bool bCan)
		{
			m_bPrintBitmap = bCan;
		}

		/// <summary>
		/// イメージデータの設定を行うことだけが可能か否かのプロパティ
		/// </summary>
		public virtual bool GetSetBitmap()
		{
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bSetBitmap;
		}

		/// <summary>
		/// イメージデータの設定を行うことだけが可能か否かの設定プロパティ
		/// </summary>
		public virtual void SetSetBitmap(bool bCan)
		{
			m_bSetBitmap = bCan;
		}

		/// <summary>
		/// ImageCommandStructを得るプロパティ
		/// </summary>
		public virtual ImageCommandStruct GetImageCommandStruct()
		{
			return m_objImageCommandStruct;
		}

		/// <summary>
		/// ImageCommandStructを設定するプロパティ
		/// </summary>
		public virtual void SetImageCommandStruct(ImageCommandStruct
			objImageCommandStruct)
		{
			// Attaching a struct does not replay flags set earlier; values set before this call
			// stay only in the fields.
			m_objImageCommandStruct = objImageCommandStruct;
		}
	}
}
