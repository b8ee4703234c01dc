// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/check/image/IntersectionTrimImage.cs).
using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_12_0002.check.scan;
using System.Drawing;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	/// <summary>
	/// Una clase para recortar la intersección de la imagen original en blanco.
	/// </summary>
	public class IntersectionTrimImage : CommonComponent, BaseTrimImage
	{

		/// <summary>
		/// Miembro privado que almacena la configuración de TRIM
		/// </summary>
		protected TrimConfigStruct m_objConfig = null;
		/// <summary>
		/// Miembro privado que almacena el rango de omisión
		/// </summary>
		protected int[][] m_aiOmitRange = null;

		/// <summary>
		/// Miembro privado que almacena los puntos de intersección
		/// </summary>
		protected Point[] m_point = null;
		/// <summary>
		/// Imagen Miembro privado que almacena la  anchura
		/// </summary>
		protected int m_iImageWidth = 0;
		/// <summary>
		/// Imagen de miembro privado que almacena  Altura
		/// </summary>
		protected int m_iImageHeight = 0;
		/// <summary>
		/// Compienza a almacenar el Recuado de la imagen
		/// </summary>
		protected int m_iImageByteWidth = 0;
		/// <summary>
		/// Miembro privado que almacena pendiente
		/// </summary>
		protected double[] m_adSlope = null;
		/// <summary>
		/// Miembro privado que almacena la compensación
		/// </summary>
		protected double[] m_adOffset = null;
		/// <summary>
		/// miembro privado que almacena compensacion Mínimo
		/// </summary>
		protected int m_iMinOffset = 0;
		/// <summary>
		/// Miembro privado que almacena la compensación Máxima
		/// </summary>
		protected int m_iMaxOffset = 0;
		/// <summary>
		/// Miembro privado que almacena la Cerciorese Tamaño
		/// </summary>
		protected int m_iConstTrimSize = 0;
		/// <summary>
		/// Miembro privado que almacena el Color de la Imagen
		/// </summary>
		protected int m_iColor = 0;
		/// <summary>
		/// Número de Compra de la muestra de distribución de miembros privados se almacena
		/// </summary>
		protected int m_iDistributionCount = 100;
		/// <summary>
		/// Miembro privado que almacena la  umbral de determinación del Píxel Negro
		/// </summary>
		protected int m_iThreshold = 80;

		/// <summary>
		/// Constructor con arg
		/// </summary>
		/// <param name="objFactory">Factory only Parameter</param>
		public IntersectionTrimImage(ImageComponentFactory objFactory) : base(objFactory)
		{
			// The four slots of each array are indexed 0 top, 1 bottom, 2 left and 3 right. Line
			// codes 1, 2, 4 and 8 map to these slots.
			m_adOffset = new double[]{0,0,0,0};
			m_adSlope = new double[]{0,0,0,0};
			m_point = new Point[]{Point.Empty,Point.Empty,Point.Empty,Point.Empty};
			m_objConfig = new TrimConfigStruct();
		}

		/// <summary>
		/// Obtiene la configuración para efectuar la recorte.
		/// </summary>
		/// <param name="objConfig">El ajuste de recorte</param>
		public virtual void SetTrimConfig(TrimConfigStruct objConfig)
		{
			if (objConfig != null)
			{
				m_objConfig = (TrimConfigStruct)objConfig.Clone(); //.NET
			}
			else
			{
				m_objConfig = new TrimConfigStruct(); //.NET
			}
			// The threshold is clamped to 1..254, so the greyscale test "> threshold" can never
			// match every byte and never match none.
			m_iThreshold = m_objConfig.GetThreshold();
			if (m_iThreshold < 1)
			{
				m_iThreshold = 1;
			}
			if (m_iThreshold > 254)
			{
				m_iThreshold = 254;
			}
			// Skip areas apply only when skip-over is enabled. Otherwise CheckOmitRange sees null
			// and skips nothing.
			if (m_objConfig.GetSkipOver())
			{
				m_aiOmitRange = m_objConfig.GetSkipAreas();
			}
			else
			{
				m_aiOmitRange = null;
			}
			// The frame size is clamped to 0..10 pixels. Every edge scan starts this far in from
			// the image border.
			m_iConstTrimSize = m_objConfig.GetFrameSize();
			if (m_iConstTrimSize < 0)
			{
				m_iConstTrimSize = 0;
			}
			if (m_iConstTrimSize > 10)
			{
				m_iConstTrimSize = 10;
			}
		}

		/// <summary>
		/// Recortar la Imagen
		/// </summary>
		/// <param name="objImage">Recortar La Imagen</param>
		public virtual void ExecuteTrim(ImageData objImage)
		{
			if (objImage == null)
			{
				return ;
			}
			m_iColor = objImage.GetColor();
			byte[] abyData = objImage.GetRawData().GetData(); //.NET
			int iWidth = objImage.GetWidth();
			int iHeight = objImage.GetHeight();
			// The trim result is stored on the image itself. A null image is ignored.
			objImage.SetImageArea(GetImageSize(abyData, iWidth, iHeight));
		}

		/// <summary>
		/// Devuelve la información del área de la imagen del rectángulo delimitador.
		/// </summary>
		/// <param name="iWidht">Tamaño de la imagen (horizontal)</param>
		/// <param name="iHeight">El tamaño de la imagen (verticalmente)</param>
		/// <param name="iX">Interceptar la X del punto de inicio antes del recorte</param>
		/// <param name="iY">Interceptar Y coordenada de inicio antes del recorte</param>
		/// <param name="iCX">Intersección X coordenada final antes del recorte</param>
		/// <param name="iCY">Intersección de Y coordenada final antes del recorte</param>
		/// <returns>Información de intersección después del recorte del área de imagen Rectángulo</returns>
		protected virtual Rectangle CreateImageRect(int iWidht, int iHeight, int iX,int iY,int iCX,int iCY )
		{
			int iMaxTop = 0, iMaxBottom = iHeight, iMaxLeft = 0, iMaxRight = iWidht;
			int iSide = 0, iVMargin = 0, iHMargin = 0;
			if (m_objConfig != null)
			{
				iSide = m_objConfig.GetTrimSide();
				// TrimSide bits are 1 top, 2 bottom, 4 left and 8 right. Only sides whose bit is
				// set take their configured maximum.
				if (m_objConfig.GetMaxTop() > 0 && ((iSide & 0x1) != 0))
				{
					iMaxTop = m_objConfig.GetMaxTop();
				}
				if (m_objConfig.GetMaxBottom() < iHeight && ((iSide & 0x2) != 0))
				{
					iMaxBottom = iHeight - m_objConfig.GetMaxBottom();
				}
				if (m_objConfig.GetMaxLeft() > 0 && ((iSide & 0x4) != 0))
				{
					iMaxLeft = m_objConfig.GetMaxLeft();
				}
				if (m_objConfig.GetMaxRight() < iWidht && ((iSide & 0x8) != 0))
				{
					iMaxRight = iWidht - m_objConfig.GetMaxRight();
				}
				iVMargin = m_objConfig.GetVMargin();
				iHMargin = m_objConfig.GetHMargin();
			}
			// The detected box is only ever widened to reach the max bounds, never shrunk by them.
			int top = iY, bottom = iCY, left = iX, right = iCX;
			if (iY > iMaxTop)
			{
				top = iMaxTop;
			}
			if (iCY < iMaxBottom)
			{
				bottom = iMaxBottom;
			}
			if (iX > iMaxLeft)
			{
				left = iMaxLeft;
			}
			if (iCX < iMaxRight)
			{
				right = iMaxRight;
			}
			Rectangle rctRect = new Rectangle(left, top, right - left, 
											  bottom - top);
			
			// Margins are capped below half the box size so that Inflate leaves a positive size.
			// For example, a height of 100 with a vertical margin of 60 gives 49.
			if (iVMargin >= rctRect.Height / 2)
			{
				iVMargin = rctRect.Height / 2 - 1;
			}
			if (iHMargin >= rctRect.Width / 2)
			{
				iHMargin =  rctRect.Width / 2 - 1;
			}
			rctRect.Inflate(-iHMargin, -iVMargin);
			return rctRect;
		}

		/// <summary>
		/// obtiene el tamaño de la imagen
		/// <update>
		/// 2007/12/20	Changed to return Trimming Size
		/// </update>
		/// </summary>
		/// <param name="abyRawData">Un flujo de bytes del área de memoria que se tomará</param>
		/// <param name="iImageWidth">Ancho de imagen</param>
		/// <param name="iImageHeight">Altura de la imagen</param>
		/// <returns>El rectángulo de la imagen</returns>
		public virtual Rectangle GetImageSize(byte[] abyRawData, int iImageWidth, int iImageHeight)
		{
			m_iImageWidth = iImageWidth;
			m_iImageHeight = iImageHeight;

			// Mono rows are packed 8 pixels per byte and rounded up. A width of 100 gives 13 bytes
			// per row.
			m_iImageByteWidth = (m_iImageWidth + 7) / 8;
			Rectangle tmpRect = Rectangle.Empty;
			try
			{
				m_iMinOffset = m_iConstTrimSize;

				// The pass run first uses scan bounds taken from the frame size. Its SetOffset
				// call then narrows m_iMinOffset and m_iMaxOffset for the second pass. Swapping
				// the two calls changes which edges get the tighter range.
				if (m_iImageWidth < m_iImageHeight)
				{
					m_iMaxOffset = m_iImageHeight - m_iConstTrimSize;
					CheckHorizontalSlope(abyRawData);
					CheckVerticalSlope(abyRawData);
				}
				else
				{
					m_iMaxOffset = m_iImageWidth - m_iConstTrimSize;
					CheckVerticalSlope(abyRawData);
					CheckHorizontalSlope(abyRawData);
				}

				// Corner codes are ORs of the line bits: 5 = top|left, 9 = top|right, 6 =
				// bottom|left, 10 = bottom|right.
				m_point[0] = GetCrossPoint(5);
				m_point[1] = GetCrossPoint(9);
				m_point[2] = GetCrossPoint(6);
				m_point[3] = GetCrossPoint(10);

				int i_iX, i_iY, i_icX, i_icY;
				i_iX = m_point[0].X;
				i_iY = m_point[0].Y;
				i_icX = m_point[3].X;
				i_icY = m_point[3].Y;

				// Of each pair of corners, the outermost coordinate is kept, so the box encloses
				// all four intersections.
				if (m_point[0].X > m_point[2].X)
				{
					i_iX = m_point[2].X;
				}
				if (m_point[0].Y > m_point[1].Y)
				{
					i_iY = m_point[1].Y;
				}
				if (m_point[1].X > m_point[3].X)
				{
					i_icX = m_point[1].X;
				}
				if (m_point[2].Y > m_point[3].Y)
				{
					i_icY = m_point[2].Y;
				}
				// The right and bottom corners are the check's last column and row: the rectangle ends past them.
				tmpRect = CreateImageRect(iImageWidth,iImageHeight,i_iX,i_iY,i_icX + 1,i_icY + 1);
			}
			catch
			{
				tmpRect = new Rectangle(0,0,iImageWidth,iImageHeight);
			}
			return tmpRect;
		}

		/// <summary>
		/// Comprobar Pendiente Vertical
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		protected virtual void CheckVerticalSlope(byte[] abyData)
		{
			int[] aiDistribution = new int[m_iDistributionCount];
			int[] aiDistValue = new int[m_iDistributionCount];
			int[] aiBuffY = new int[m_iImageWidth];
			int[] aiBuffX = new int[m_iImageWidth];

			// The histogram buckets cover equal bands. With a height of 1000 and 100 buckets, the
			// upper bounds are 10, 20, up to 1000.
			int i_iDepth = m_iImageHeight / m_iDistributionCount;
			int i_iSize = 0;

			for (i_iSize=0; i_iSize<m_iDistributionCount; i_iSize++)
			{
				aiDistValue[i_iSize] = i_iDepth * (i_iSize+1);
			}
			// The last bound is forced to the full height, so rows left over by integer division
			// fall into the final bucket.
			aiDistValue[m_iDistributionCount-1] = m_iImageHeight;

			switch (m_iColor)
			{
				case ScanConst.CHECK_COLOR_MONO:
					i_iSize = GetTopPixelsForMono(abyData, aiBuffX,
													aiBuffY, m_iImageWidth, 
													aiDistribution, aiDistValue);
					break;

				case ScanConst.CHECK_COLOR_GRAYSCALE:
					i_iSize = GetTopPixelsForGrayScale(abyData, aiBuffX,
														aiBuffY, m_iImageWidth, 
														aiDistribution, aiDistValue);
					break;
				default:
					i_iSize = 0;
					break;
			}

			// When no edge pixel is found, the line gets a default position instead of a fitted
			// one.
			if ( i_iSize == 0 )
			{
				SetVoidSlope(1);
			}
			else
			{
				i_iSize = CheckRange(aiBuffY, aiBuffX, 
										i_iSize, aiDistribution, 
										aiDistValue, m_iDistributionCount);
				CheckSlope(aiBuffX, aiBuffY, i_iSize, 1);
			}

			// A fresh histogram is used for the second edge. The bucket bounds are reused
			// unchanged.
			aiDistribution = new int[m_iDistributionCount];

			switch (m_iColor)
			{
				case ScanConst.CHECK_COLOR_MONO:
					i_iSize = GetBottomPixelsForMono(abyData, aiBuffX,
													aiBuffY, m_iImageWidth,
													aiDistribution, aiDistValue);
					break; 
				case ScanConst.CHECK_COLOR_GRAYSCALE:
					i_iSize = GetBottomPixelsForGrayScale(abyData, aiBuffX,
															aiBuffY, m_iImageWidth,
															aiDistribution, aiDistValue);
					break; 
				default:
					i_iSize = 0;
					break;
			}

			if ( i_iSize == 0 )
			{
				SetVoidSlope(2);
			}
			else
			{
				i_iSize = CheckRange(aiBuffY, aiBuffX,
										i_iSize, aiDistribution,
										aiDistValue, m_iDistributionCount);
				CheckSlope(aiBuffX, aiBuffY, i_iSize, 2);
			}
			// This narrows the scan range used by the horizontal pass that may follow.
			SetOffset(1,2);
		}

		/// <summary>
		/// Comprobar Pendiente Horizontal
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		protected virtual void CheckHorizontalSlope(byte[] abyData)
		{
			int[] aiDistribution = new int[m_iDistributionCount];
			int[] aiDistValue = new int[m_iDistributionCount];
			int[] aiBuffY = new int[m_iImageHeight];
			int[] aiBuffX = new int[m_iImageHeight];

			int i_iDepth = m_iImageWidth/m_iDistributionCount;
			int i_iSize = 0;

			for (i_iSize=0; i_iSize<m_iDistributionCount; i_iSize++)
			{
				aiDistValue[i_iSize] = i_iDepth * (i_iSize+1);
			}
			aiDistValue[m_iDistributionCount-1] = m_iImageWidth;

			switch (m_iColor)
			{
				case ScanConst.CHECK_COLOR_MONO:
					i_iSize = GetLeftPixelsForMono(abyData, aiBuffY,
													aiBuffX, m_iImageHeight,
													aiDistribution, aiDistValue);
					break;
				case ScanConst.CHECK_COLOR_GRAYSCALE:
					i_iSize = GetLeftPixelsForGrayScale(abyData, aiBuffY,
														aiBuffX, m_iImageHeight,
														aiDistribution, aiDistValue);
					break; 
				default:
					i_iSize = 0;
					break; 
			}

			if (i_iSize == 0)
			{
				SetVoidSlope(4);
			}
			else
			{
				i_iSize = CheckRange(aiBuffY, aiBuffX,
										i_iSize, aiDistribution,
										aiDistValue, m_iDistributionCount); 
				CheckSlope(aiBuffX, aiBuffY, i_iSize, 4); 
			}

			aiDistribution = new int[m_iDistributionCount];
			switch (m_iColor)
			{
				case ScanConst.CHECK_COLOR_MONO:
					i_iSize = GetRightPixelsForMono(abyData, aiBuffY,
													aiBuffX, m_iImageHeight, 
													aiDistribution, aiDistValue);
					break;
				case ScanConst.CHECK_COLOR_GRAYSCALE:
					i_iSize = GetRightPixelsForGrayScale(abyData, aiBuffY,
															aiBuffX, m_iImageHeight,
															aiDistribution, aiDistValue);
					break;
				default:
					i_iSize = 0;
					break;
			}
			
			if (i_iSize == 0)
			{
				SetVoidSlope(8);
			}
			else
			{
				i_iSize = CheckRange(aiBuffY, aiBuffX,
										i_iSize, aiDistribution,
										aiDistValue, m_iDistributionCount);
				CheckSlope(aiBuffX, aiBuffY, i_iSize, 8);
			}
			// This narrows the scan range used by the vertical pass that may follow.
			SetOffset(4,8);
		}

		/// <summary>
		/// Comprobar Rev que esta dentro del alcance del ajuste de detección
		/// </summary>
		/// <param name="aiSrc">Enumeración de valores cuya pendiente está establecida</param>
		/// <param name="aiSub">Utilice la fórmula de constante de pendiente del origen para el valor detectado.</param>
		/// <param name="iSize">Número de valores para calcular la pendiente</param>
		/// <param name="aiDistribution">Posición</param>
		/// <param name="aiValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <param name="iCount">Número de índices de Densidad.</param>
		/// <returns> Número de posiciones y densidad detectadas en el área de detección.</returns>
		protected virtual int CheckRange(int[] aiSrc, int[] aiSub, int iSize, int[] aiDistribution, int[] aiValue, int iCount)
		{
			// This finds the fullest bucket. Ties keep the earlier bucket.
			int i_iRev = 0;
			int i_iCheck = 0;
			for (i_iCheck = 1;i_iCheck < iCount; i_iCheck++ )
			{
				if (aiDistribution[i_iRev] < aiDistribution[i_iCheck])
				{
					i_iRev = i_iCheck;
				}
			}
			int i_iFrom = 0, i_iTo = aiValue[i_iRev];
			if ((i_iRev-1) >= 0)
			{
				i_iFrom = aiValue[i_iRev-1];
				// A neighbour bucket holding more than a third of the peak widens the accepted
				// band by one bucket on that side. For example, with counts 12, 30, 8 around peak
				// bucket 5, 12 > 10 so the band starts at bucket 3's bound, while 8 is not greater
				// than 10 so it ends at bucket 5's bound.
				if (aiDistribution[i_iRev-1] > aiDistribution[i_iRev]/3)
				{
					i_iFrom = 0;
					if ((i_iRev-2)>=0)
					{
						i_iFrom = aiValue[i_iRev-2];
					}
				}
			}
			if ((i_iRev+1) < iCount)
			{
				if (aiDistribution[i_iRev+1] > aiDistribution[i_iRev]/3)
				{
					i_iTo = aiValue[i_iRev+1];
				}
			}
			i_iRev = 0;
			// Points outside the band are dropped by compacting both arrays in place. The returned
			// count is the new valid length.
			for (i_iCheck = 0; i_iCheck < iSize; i_iCheck++)
			{
				if (aiSrc[i_iCheck] >= i_iFrom && aiSrc[i_iCheck] < i_iTo)
				{
					aiSrc[i_iRev] = aiSrc[i_iCheck];
					aiSub[i_iRev] = aiSub[i_iCheck];
					i_iRev++;
				}
			}
			return i_iRev;
		}

		/// <summary>
		/// Seleccione la tendencia de la línea de detección
		/// </summary>
		/// <param name="aiX">Posición X</param>
		/// <param name="aiY">Posiciones de Y</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="iLineIndex">Número de línea a detectar</param>
		protected virtual void CheckSlope(int[] aiX, int[] aiY, int iSize, int iLineIndex)
		{
			// Least-squares fit of y = slope * x + offset over the first iSize points. aiY holds
			// the dependent coordinate for every edge.
			int i_iCheck;
			int i_iTotal;
			double[] i_adAve = new double[2];

			i_iTotal = 0;
			for (i_iCheck = 0; i_iCheck < iSize; i_iCheck++)
			{
				i_iTotal = i_iTotal + aiY[i_iCheck];
			}

			i_adAve[0] = i_iTotal / (double)(iSize);

			i_iTotal = 0;
			for (i_iCheck = 0; i_iCheck < iSize; i_iCheck++)
			{
				i_iTotal = i_iTotal + aiX[i_iCheck];
			}
			i_adAve[1] = i_iTotal / (double)(iSize);

			double i_dXY = 0;
			double i_dX2 = 0;
			for (i_iCheck = 0; i_iCheck < iSize; i_iCheck++)
			{
				i_dXY = i_dXY + (aiX[i_iCheck] - i_adAve[1]) * (aiY[i_iCheck] - i_adAve[0]);
				i_dX2 = i_dX2 + (aiX[i_iCheck] - i_adAve[1]) * (aiX[i_iCheck] - i_adAve[1]);
			}
			int i = 0;
			switch (iLineIndex)
			{
				case 0x1:
					i=0;
					break;
				case 0x2:
					i=1;
					break;
				case 0x4:
					i=2;
					break;
				case 0x8:
					i=3;
					break;
				case 0x3:
					break;
			}


			// If x never varies, the line is taken as constant at the mean y.
			if(Math.Abs(i_dX2 - 0) < Double.Epsilon) {
				m_adSlope[i] = 0;
				m_adOffset[i] = i_adAve[0];
			}
			else
			{
				m_adSlope[i] = i_dXY/i_dX2;
				m_adOffset[i] = i_adAve[0] - m_adSlope[i] * i_adAve[1];
			}
		}

		/// <summary>
		/// Obtenga el intersecto de cada línea de detección.
		/// </summary>
		/// <param name="iPoint">Conmutador de línea de punto de intersección (constante privada)</param>
		/// <returns>Puntos potenciales</returns>
		protected virtual Point GetCrossPoint(int iPoint)
		{
			Point pnt = new Point(0,0);
			double slope1 = 0;
			double Offset1 = 0;
			double slope2 = 0;
			double Offset2 = 0;

			switch (iPoint)
			{
				case 0x5: // Arriba-Izquierda
					slope1 = m_adSlope[0];
					Offset1 = m_adOffset[0];
					slope2 = m_adSlope[2];
					Offset2 = m_adOffset[2];
					break;
				case 0x9: // Arriba-Derecha
					slope1 = m_adSlope[0];
					Offset1 = m_adOffset[0];
					slope2 = m_adSlope[3];
					Offset2 = m_adOffset[3];
					break;
				case 0x6: // Abajo-Izquierda
					slope1 = m_adSlope[1];
					Offset1 = m_adOffset[1];
					slope2 = m_adSlope[2];
					Offset2 = m_adOffset[2];
					break;
				case 0xA: // Abajo-Derecha
					slope1 = m_adSlope[1];
					Offset1 = m_adOffset[1];
					slope2 = m_adSlope[3];
					Offset2 = m_adOffset[3];
					break;
			}
			pnt.Y = Convert.ToInt32(( slope1 * Offset2 + Offset1) /(1 - slope1 * slope2)); // .NET
			pnt.X = Convert.ToInt32((slope2 * Offset1 + Offset2 ) / ( 1 - slope1 * slope2)); // .NET
	
			return pnt;
		}

		/// <summary>
		/// Establecer Compensación
		/// </summary>
		/// <param name="iMinLine">Configuración mínima de la línea de compensación</param>
		/// <param name="iMaxLine">Configuración máxima de la línea de compensación</param>
		protected virtual void SetOffset(int iMinLine, int iMaxLine)
		{
			// Each line's two end values are its value at 0 and at the far side. The smaller end
			// becomes the lower scan bound, never below the frame size.
			int i_iLeft1 = 0;
			int i_iRight1 = 0;
			int i_iCheck = 0;
	
			switch (iMinLine)
			{
				case 0x1:
					i_iLeft1 = Convert.ToInt32(m_adOffset[0]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[0] * m_iImageWidth + m_adOffset[0])); // .NET
					break;
				case 0x2:
					i_iLeft1 = Convert.ToInt32(m_adOffset[1]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[1] * m_iImageWidth + m_adOffset[1])); // .NET
					break;
				case 0x4:
					i_iLeft1 = Convert.ToInt32(m_adOffset[2]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[2] * m_iImageHeight + m_adOffset[2])); // .NET
					break;
				case 0x8:
					i_iLeft1 = Convert.ToInt32(m_adOffset[3]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[3] * m_iImageHeight + m_adOffset[3])); // .NET
					break;
				case 0x3:
					break;
			}
			m_iMinOffset = i_iRight1;
			if (i_iLeft1 < i_iRight1)
			{
				m_iMinOffset = i_iLeft1;
			}
			if (m_iMinOffset < m_iConstTrimSize)
			{
				m_iMinOffset = m_iConstTrimSize;
			}
			i_iCheck = 0;
			switch (iMaxLine)
			{
				case 0x1:
					i_iLeft1 = Convert.ToInt32(m_adOffset[0]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[0] * m_iImageWidth + m_adOffset[0])); // .NET
					i_iCheck = m_iImageHeight;
					break;
				case 0x2:
					i_iLeft1 = Convert.ToInt32(m_adOffset[1]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[1] * m_iImageWidth + m_adOffset[1])); // .NET
					i_iCheck = m_iImageHeight;
					break;
				case 0x4:
					i_iLeft1 = Convert.ToInt32(m_adOffset[2]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[2] * m_iImageHeight + m_adOffset[2])); // .NET
					i_iCheck = m_iImageWidth;
					break;
				case 0x8:
					i_iLeft1 = Convert.ToInt32(m_adOffset[3]); 
					i_iRight1 = Convert.ToInt32((m_adSlope[3] * m_iImageHeight + m_adOffset[3])); // .NET
					i_iCheck = m_iImageWidth;
					break;
				case 0x3:
					break;
			}
			// The larger end becomes the upper scan bound, capped at the matching image dimension
			// minus the frame size.
			m_iMaxOffset = i_iLeft1;
			if (i_iLeft1 < i_iRight1)
			{
				m_iMaxOffset = i_iRight1;
			}
			if (m_iMaxOffset > (i_iCheck - m_iConstTrimSize))
			{
				m_iMaxOffset = i_iCheck - m_iConstTrimSize;
			}
		}

		/// <summary>
		/// Obtiene la posición de la posición del píxel por encima de la parte superior de la imagen en blanco y negro.
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX"> Posición del píxel detectada</param>
		/// <param name="aiY"> Posición del píxel detectada</param>
		/// <param name="iSize"> Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetTopPixelsForMono(byte[] abyData, 
													int[] aiX, 
													int[] aiY,
													int iSize,
													int[] aiDistribution, 
													int[] aiDistValue)
		{       
			int i_iCount = 0;
			int i_iRev;
			int i_iRev2;
			int i_iCheck;

			i_iCheck = m_iImageHeight - m_iConstTrimSize;
			for (i_iRev = m_iMinOffset; i_iRev < m_iMaxOffset; i_iRev++ )
			{
				for (i_iRev2 = m_iConstTrimSize; i_iRev2 < i_iCheck; i_iRev2++ )
				{
					// The most significant bit is the leftmost pixel of each byte. A clear bit
					// counts as an edge hit. Only the first hit per column is kept.
					if ( (abyData[i_iRev2 * m_iImageByteWidth + (i_iRev/8)] 
						& ((1 << (7-(i_iRev%8))))) == 0 ) // .NET
					{
						aiY[i_iCount] = i_iRev2;
						aiX[i_iCount] = i_iRev;
						CheckDistributionRange(aiY[i_iCount],aiDistribution,aiDistValue);
						i_iCount++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtiene la posición del píxel debajo de la parte superior de la imagen en blanco y negro.
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX"> Posición del píxel detectada</param>
		/// <param name="aiY"> Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution"> Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>  Número de píxeles detectados</returns>
		protected virtual int GetBottomPixelsForMono(byte[] abyData,
														int[] aiX, 
														int[] aiY,
														int iSize,
														int[] aiDistribution,
														int[] aiDistValue)
		{
			int i_iCount = 0;
			int i_iRev; 
			int i_iRev2;
			int i_iRev3;
			int i_iCheck;

			i_iCheck = m_iImageHeight - m_iConstTrimSize; 
			for (i_iRev = m_iMaxOffset - 1; i_iRev >= m_iMinOffset; i_iRev-- )
			{
				// Columns falling in a skip area are jumped over. The loop's decrement then
				// continues below the skipped span.
				i_iRev3 = CheckOmitRange(i_iRev, m_iImageWidth);
				if (i_iRev3 != i_iRev)
				{
					i_iRev = i_iRev3;
					continue;
				}
				for (i_iRev2 = i_iCheck-1; i_iRev2 >= m_iConstTrimSize; i_iRev2-- )
				{
					if ( (abyData[i_iRev2 * m_iImageByteWidth + (i_iRev/8) ] & (1 << (7-(i_iRev%8))) ) == 0 )
					{ 
						aiY[i_iCount] = i_iRev2;
						aiX[i_iCount] = i_iRev;
						CheckDistributionRange(aiY[i_iCount],aiDistribution,aiDistValue);
						i_iCount++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtenga la posición del píxel que es mayor que mar la izquierda de la imagen blanco y negro. 
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX">Posición del píxel detectada</param>
		/// <param name="aiY">Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición</param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetLeftPixelsForMono(byte[] abyData, 
													int[] aiX, 
													int[] aiY, 
													int iSize,
													int[] aiDistribution,
													int[] aiDistValue)
		{
			int i_iCount = 0;    
			int i_iRev; 
			int i_iRev2;
			int i_iCheck;

			i_iCheck = m_iImageWidth - m_iConstTrimSize;
			for (i_iRev = m_iMaxOffset - 1; i_iRev >= m_iMinOffset; i_iRev-- )
			{ 
				for (i_iRev2 = m_iConstTrimSize; i_iRev2 < i_iCheck; i_iRev2++ )
				{
					if ( (abyData[i_iRev * m_iImageByteWidth + (i_iRev2/8)] 
						& ((1 << (7-(i_iRev2%8))))) == 0 ) // .NET
					{
						aiY[i_iCount] = i_iRev; 
						aiX[i_iCount] = i_iRev2;
						CheckDistributionRange(aiX[i_iCount],aiDistribution,aiDistValue);
						i_iCount++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtenga la posición del píxel que está más a la derecha de la imagen blanco y negro. 
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX">Posición del píxel detectada</param>
		/// <param name="aiY">Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetRightPixelsForMono(byte[] abyData, 
													int[] aiX, 
													int[] aiY, 
													int iSize,
													int[] aiDistribution,
													int[] aiDistValue)
		{
			int i_iCount = 0;    
			int i_iRev; 
			int i_iRev2;
			int i_iCheck;

			i_iCheck = m_iImageWidth - m_iConstTrimSize;
			for (i_iRev = m_iMinOffset; i_iRev < m_iMaxOffset; i_iRev++ )
			{ 
				for (i_iRev2 = i_iCheck-1; i_iRev2 >= m_iConstTrimSize; i_iRev2-- )
				{
					if ( (abyData[i_iRev * m_iImageByteWidth + (i_iRev2/8)]
						& ((1 << (7-(i_iRev2%8))))) == 0 ) // .NET
					{
						aiY[i_iCount] = i_iRev; 
						aiX[i_iCount] = i_iRev2;
						CheckDistributionRange(aiX[i_iCount],aiDistribution,aiDistValue);
						i_iCount++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtenga la posición del píxel detectado en la parte superior de una imagen escala de grises.
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX">Posición del píxel detectada</param>
		/// <param name="aiY">Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetTopPixelsForGrayScale(byte[] abyData, 
														int[] aiX,
														int[] aiY,
														int iSize,
														int[] aiDistribution,
														int[] aiDistValue)
		{
			int i_iCount = 0;
			int i_iRev; 
			int i_iRev2;
			int i_iCheck;

			i_iCheck = m_iImageHeight - m_iConstTrimSize;
			for (i_iRev = m_iMinOffset; i_iRev < m_iMaxOffset; i_iRev++ )
			{
				for (i_iRev2 = m_iConstTrimSize; i_iRev2 < i_iCheck; i_iRev2++ )
				{
					// Greyscale data is one byte per pixel, so the row stride is the pixel width.
					// A byte above the threshold counts as a hit.
					if (abyData[i_iRev2 * m_iImageWidth + i_iRev]  > m_iThreshold)
					{
						aiY[i_iCount] = i_iRev2;
						aiX[i_iCount] = i_iRev;
						CheckDistributionRange(aiY[i_iCount],aiDistribution,aiDistValue);
						i_iCount++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtenga la posición del píxel detectado debajo de la parte superior de la imagen de escala de grises.
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX">Posición del píxel detectada</param>
		/// <param name="aiY">Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetBottomPixelsForGrayScale(byte[] abyData, 
															int[] aiX, 
															int[] aiY, 
															int iSize,
															int[] aiDistribution,
															int[] aiDistValue)
		{
			int i_iCount = 0;    
			int i_iRev; 
			int i_iRev2;
			int i_iRev3;
			int i_iCheck;

			i_iCheck = m_iImageHeight - m_iConstTrimSize;

			for (i_iRev = m_iMaxOffset - 1; i_iRev >= m_iMinOffset; i_iRev-- )
			{ 
				i_iRev3 = CheckOmitRange(i_iRev, m_iImageWidth);
				if (i_iRev3 != i_iRev)
				{
					i_iRev = i_iRev3;
					continue;
				}    

				for (i_iRev2 = i_iCheck -1; i_iRev2 >= m_iConstTrimSize; i_iRev2-- )
				{ 
					if (abyData[i_iRev2 * m_iImageWidth + i_iRev]  > m_iThreshold)
					{
						aiY[i_iCount] = i_iRev2; 
						aiX[i_iCount] = i_iRev;
						CheckDistributionRange(aiY[i_iCount],aiDistribution,aiDistValue);
						i_iCount ++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtenga la posición del píxel detectado en el lado izquierdo de una imagen escala de grises.
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX">Posición del píxel detectada</param>
		/// <param name="aiY">Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetLeftPixelsForGrayScale(byte[] abyData, 
														int[] aiX, 
														int[] aiY, 
														int iSize,
														int[] aiDistribution,
														int[] aiDistValue)
		{
			int i_iCount = 0;    
			int i_iRev; 
			int i_iRev2;
			int i_iCheck; 

			i_iCheck = m_iImageWidth - m_iConstTrimSize; 
			for (i_iRev = m_iMaxOffset - 1; i_iRev >= m_iMinOffset; i_iRev-- )
			{ 
				for (i_iRev2 = m_iConstTrimSize; i_iRev2 < i_iCheck; i_iRev2++ )
				{ 
					if (abyData[i_iRev * m_iImageWidth + i_iRev2]  > m_iThreshold)
					{
						aiY[i_iCount] = i_iRev; 
						aiX[i_iCount] = i_iRev2;
						CheckDistributionRange(aiX[i_iCount],aiDistribution,aiDistValue);
						i_iCount ++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Obtenga la posición del píxel detectado en el lado derecho de la imagen de escala de grises.
		/// </summary>
		/// <param name="abyData">Dato de imagen sin procesar</param>
		/// <param name="aiX">Posición del píxel detectada</param>
		/// <param name="aiY">Posición del píxel detectada</param>
		/// <param name="iSize">Número de píxeles detectados</param>
		/// <param name="aiDistribution">Posición </param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		/// <returns>Número de píxeles detectados</returns>
		protected virtual int GetRightPixelsForGrayScale(byte[] abyData, 
															int[] aiX, 
															int[] aiY, 
															int iSize,
															int[] aiDistribution,
															int[] aiDistValue)
		{
			int i_iCount = 0;    
			int i_iRev; 
			int i_iRev2;
			int i_iCheck; // .NET

			i_iCheck = m_iImageWidth - m_iConstTrimSize;

			for (i_iRev = m_iMinOffset; i_iRev < m_iMaxOffset; i_iRev++ )
			{ 
				for (i_iRev2 = i_iCheck-1; i_iRev2 >= m_iConstTrimSize; i_iRev2-- )
				{ 
					if (abyData[i_iRev * m_iImageWidth + i_iRev2] > m_iThreshold)
					{
						aiY[i_iCount] = i_iRev; 
						aiX[i_iCount] = i_iRev2;
						CheckDistributionRange(aiX[i_iCount],aiDistribution,aiDistValue);
						i_iCount ++;
						break;
					}
				}
			}
			return i_iCount;
		}

		/// <summary>
		/// Calcular el número de posiciones y densidades detectadas
		/// </summary>
		/// <param name="iValue">Posición a la que desea calcular la densidad</param>
		/// <param name="aiDistribution"> Posición</param>
		/// <param name="aiDistValue">Densidad Número de valores enumerados alrededor de una posición dada.</param>
		protected virtual void CheckDistributionRange(int iValue, int[] aiDistribution, int[] aiDistValue)
		{
			for (int i = 0; i < m_iDistributionCount; i++)
			{
				// The value is counted in the first bucket whose upper bound exceeds it. Values at
				// or past the last bound are not counted.
				if (iValue < aiDistValue[i])
				{
					aiDistribution[i]++;
					break;
				}
			}
		}

		/// <summary>
		/// Checkear High-omit range
		/// </summary>
		/// <param name="iX">Posición para detectar</param>
		/// <param name="iWidth">Tamaño horizontal de la imagen</param>
		/// <returns>Posición de la imagen después de la omisión.</returns>
		protected virtual int CheckOmitRange(int iX, int iWidth)
		{
			if (m_aiOmitRange == null || m_aiOmitRange.Length == 0)
			{
				return iX;
			}
			// Skip areas are measured from the right edge as {start, length} pairs. Entries
			// without exactly two values are ignored.
			int i_iX = iWidth - iX;
			int i_iNext = iX;
			for (int i = 0; i < m_aiOmitRange.Length; i++)
			{
				if (m_aiOmitRange[i].Length == 2)
				{ 
					if (m_aiOmitRange[i][0] <= i_iX && m_aiOmitRange[i][0] + m_aiOmitRange[i][1] > i_iX)
					{
						// The result is the column just left of the skip area. Since it differs
						// from iX, the caller continues from there.
						i_iNext = iWidth - (m_aiOmitRange[i][0]+m_aiOmitRange[i][1]);
						break;
					}
				}
			}
			return i_iNext;
		}
	
		/// <summary>
		/// establece Pendiente
		/// </summary>
		/// <param name="iLine">Número de línea para establecer</param>
		protected virtual void SetVoidSlope(int iLine)
		{
			int i_iCheck = 0, i_iArry = 0;
			switch (iLine)
			{
				// A missing top line defaults to the full height and a missing left line to the
				// full width, while bottom and right default to 0. The corner selection then
				// prefers the line that was found.
				case 0x1:
					i_iArry = 0;
					i_iCheck = m_iImageHeight;
					break;
				case 0x2:
					i_iArry = 1;
					i_iCheck = 0;
					break;
				case 0x4:
					i_iArry = 2;
					i_iCheck = m_iImageWidth;
					break;
				case 0x8:
					i_iArry = 3;
					i_iCheck = 0;
					break;
				case 0x3:
					break;
			}
			m_adSlope[i_iArry] = 0;
			m_adOffset[i_iArry] = i_iCheck;
		}
	}
}
