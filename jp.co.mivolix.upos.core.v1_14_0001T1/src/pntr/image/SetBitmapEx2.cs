using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// <para> This class supports page mode. </para>
	/// <para lang="ja"> ページモードに対応したクラスです。 </para>
	/// </summary>
	public class SetBitmapEx2 : SetBitmap
	{
		/// <summary>Constructor</summary>
		public SetBitmapEx2()
			: base()
		{
		}

		/// <summary>
		/// <para>Returns information about the execution command corresponding to the registered number.
		/// Also it changes the print width in in page mode.</para>
		/// <para lang="ja">登録番号が示す実行用コマンド情報を返却します。
		/// またページモードの時は印刷幅を変更します。</para>
		/// </summary>
		/// <param name="iRegistNum">
		/// <para> Registration number </para>
		/// <para lang="ja"> 登録番号 </para>
		/// </param>
		/// <param name="iDirection">
		/// <para> Printing direction  (Effective in the page mode only)</para>
		/// <para lang="ja"> 印刷方向  (ページモード時のみ有効)</para>
		/// </param>
		/// <param name="iAlignment">
		/// <para> Alignment method (Effective in the page mode only) </para>
		/// <para lang="ja"> 配置方法　(ページモード時のみ有効) </para>
		/// </param>
		/// <param name="iMaxWidth">
		/// <para> Maximum printing width (Effective in the page mode only) </para>
		/// <para lang="ja"> 最大印刷幅　(ページモード時のみ有効) </para>
		/// </param>
		/// <returns>
		/// <para>Returns information about the execution command corresponding to the registered number.
		/// Returns null if none exist.</para>
		/// <para lang="ja">登録番号が示す実行用コマンド情報。
		/// 存在しない場合はnullを返却する。</para>
		/// </returns>
		public override PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth)
		{
			// Registration numbers run from 1 to 20 and map to slots 0 to 19.
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			int iPrintDirTmp = iDirection;
			bool bIsSideway = false;
			// Directions 1 and 3 both print unrotated; 4 and 2 are sideways with rotation codes
			// 257 and 258.
			switch (iDirection)
			{
				case 1:
					iPrintDirTmp = 1;
					bIsSideway = false;
					break;
				case 4:
					iPrintDirTmp = 257;
					bIsSideway = true;
					break;
				case 2:
					iPrintDirTmp = 258;
					bIsSideway = true;
					break;
				case 3:
					iPrintDirTmp = 1;
					bIsSideway = false;
					break;
				default:
					throw new IllegalParameterException(1004, "iRotateMode");
			}

			// The normal command corresponding to the registration number is acquired.
			SetBitmapStruct setBitmapStruct = m_SetBitmapStruct[iRegistNum - 1];
			ImageCommandStruct sideImageCommandStruct = null;
			if (bIsSideway)
			{
				sideImageCommandStruct = setBitmapStruct.GetSidewayImageCommandStruct();
				if (sideImageCommandStruct == null)
				{
					bIsSideway = false;
				}
				else if ((sideImageCommandStruct.GetCommandType() & 256) != 256 && sideImageCommandStruct.GetPageMode() == false)
				{
					bIsSideway = false;
				}
			}

			if (bIsSideway == false)
			{
				sideImageCommandStruct = setBitmapStruct.GetImageCommandStruct();
				if (sideImageCommandStruct == null)
				{
					return null;
				}


				if ((sideImageCommandStruct.GetCommandType() & 256) != 256 && sideImageCommandStruct.GetPageMode() == false)
				{
					// It is printing in the horizontal direction only when vertical printing command is unregistered.
					sideImageCommandStruct = setBitmapStruct.GetSidewayImageCommandStruct();
					if (sideImageCommandStruct == null)
					{
						return null;
					}
					// The sideways command is accepted as the fallback only with equal width and
					// height scale and page-mode support.
					if (sideImageCommandStruct.GetHeightScale() == sideImageCommandStruct.GetWidthScale())
					{
						if ((sideImageCommandStruct.GetCommandType() & 256) != 256 && sideImageCommandStruct.GetPageMode() == false)
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
			}


			// Alignment
			this.m_iPageModeAlignment = iAlignment;

			// Width of maximum printing
			this.m_iPageModeWidth = iMaxWidth;

			PageModeImageStruct pageModeImageStruct = null;
			try
			{
				// It notifies a command generate form that the command will register it.
				m_bPageModeCommandCreate = true;

				// Creates a PageModeImageStruct object.
				pageModeImageStruct = CreatePageModeImageStruct(setBitmapStruct, sideImageCommandStruct, iPrintDirTmp);
			}
			finally
			{
				// It informs a command generation part that this is not registration flow again.
				m_bPageModeCommandCreate = false;
			}
			return pageModeImageStruct;
		}
	}
}
