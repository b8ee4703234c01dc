using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
    /// <summary>
    /// Este tipo define los parámetros utilizados en el análisis de la imagen.
    /// </summary>
    public class SharpnessConfigStruct : CommonStruct
    {
        /// <summary>
        /// Umbral de detección de color (valor de disparo)
        /// </summary>
        private int m_iBiTonalThreshold = 15;

        /// <summary>
        /// Umbral de detección de color negro (valor de disparo)
        /// </summary>
        private int m_iBlackThreshold = 30;

        /// <summary>
        /// Umbral de detección de color blanco (valor de disparo)
        /// </summary>
        private int m_iWhiteThreshold = 180;

        /// <summary>
        /// Tamaño de matriz analizado
        /// </summary>
        private int m_iMatrixSize = 3;

        /// <summary>
        /// Ponderación de píxel central
        /// </summary>
        private float m_fCenterWeight = 3.0f;

        /// <summary>
        ///Ponderación de los píxeles circundantes
        /// </summary>
        private float m_fBorderWeight = -0.5f;

        /// <summary>
        /// El constructor público sin argumentos
        /// </summary>
        public SharpnessConfigStruct()
        {
        }

        /// <summary>
        /// Obtenga el umbral de detección de imagen tonal medio
        /// </summary>
        /// <returns>Umbral</returns>
        public virtual int GetBiTonalThreshold()
        {
            // Default 15. No range check is made here or in the setter, so callers must supply a
            // usable value.
            return m_iBiTonalThreshold;
        }
        /// <summary>
        ///Se configuró el umbral de detección de imagen tonal medio
        /// </summary>
        /// <param name="iBiTonalThreshold">Umbral</param>
        public virtual void SetBiTonalThreshold(int iBiTonalThreshold)
        {
            // Stored as given, with no clamping. Negative or out-of-range values reach the
            // analysis unchanged.
            this.m_iBiTonalThreshold = iBiTonalThreshold;
        }

        /// <summary>
        /// Obtenga el umbral utilizado para la detección en blanco y negro de la imagen.
        /// </summary>
        /// <returns> Umbral</returns>
        public virtual int GetBlackThreshold()
        {
            // Default 30. It sits below the white threshold of 180, and callers changing either
            // should keep black under white.
            return m_iBlackThreshold;
        }
        /// <summary>
        ///Se configuró el umbral utilizado para la detección en blanco y negro de la imagen.
        /// </summary>
        /// <param name="iBlackThreshold">Umbral</param>
        public virtual void SetBlackThreshold(int iBlackThreshold)
        {
            this.m_iBlackThreshold = iBlackThreshold;
        }

        /// <summary>
        /// Obtenga el umbral para la detección de color blanco de la imagen.
        /// </summary>
        /// <returns>Umbral</returns>
        public virtual int GetWhiteThreshold()
        {
            // Default 180. See the note on the black threshold about keeping the two ordered.
            return m_iWhiteThreshold;
        }
        /// <summary>
        /// Checkea el umbral para detectar el color blanco de la imagen
        /// </summary>
        /// <param name="iWhiteThreshold">Umbral</param>
        public virtual void SetWhiteThreshold(int iWhiteThreshold)
        {
            this.m_iWhiteThreshold = iWhiteThreshold;
        }

        /// <summary>
        /// Obtenga el tamaño de la matriz analizado.
        /// </summary>
        /// <returns>Tamaño de la matriz (si se especifica el tamaño n de una matriz cuadrada de n veces n)</returns>
        public virtual int GetMatrixSize()
        {
            // Default 3, meaning a 3 x 3 window around each pixel.
            return m_iMatrixSize;
        }
        /// <summary>
        /// Establezca el tamaño de la matriz analizado.
        /// </summary>
        /// <param name="iMatrixSize">Tamaño de matriz (si se especifica n el tamaño de una matriz cuadrada de n veces n)</param>
        public virtual void SetMatrixSize(int iMatrixSize)
        {
            // Stored as given. Nothing here rejects even, zero or negative sizes.
            this.m_iMatrixSize = iMatrixSize;
        }
        /// <summary>
        /// Obtenga el peso del píxel central.
        /// </summary>
        /// <returns>El píxel central (por ejemplo, 3, -0.5) para ponderar la relación entre el peso de los píxeles circundantes.</returns>
        public virtual float GetCenterWeight()
        {
            // Default 3.0. It is paired with a border weight of -0.5.
            return m_fCenterWeight;
        }

        /// <summary>
        /// Establezca el peso del píxel central.
        /// </summary>
        /// <param name="fCenterWeight">El píxel central (por ejemplo, 3, -0.5) ponderando la relación entre el peso de los píxeles circundantes. Si los píxeles circundantes se ponderan con el número negativo</param>
        public virtual void SetCenterWeight(float fCenterWeight)
        {
            // The centre weight and the border weight are set independently, so a caller changing
            // one may need to adjust the other to keep the intended balance.
            this.m_fCenterWeight = fCenterWeight;
        }

        /// <summary>
        /// Obtenga el peso de los píxeles circundantes.
        /// </summary>
        /// <returns>Peso en el píxel central alrededor del píxel (por ejemplo, 3, -0.5) (-0.5) relación que pesa</returns>
        public virtual float GetBorderWeight()
        {
            // Default -0.5. A negative border weight subtracts the neighbours from the centre
            // pixel.
            return m_fBorderWeight;
        }

        /// <summary>
        /// Establezca el peso de los píxeles circundantes.
        /// </summary>
        /// <param name="fBorderWeight"> Peso en el píxel central alrededor del píxel (por ejemplo, 3, -0.5) (-0.5) relación que pesa, pesados los píxeles circundantes con número negativo</param>
        public virtual void SetBorderWeight(float fBorderWeight)
        {
            // Stored as given. Nothing checks its sign against the centre weight.
            this.m_fBorderWeight = fBorderWeight;
        }
    }
}
