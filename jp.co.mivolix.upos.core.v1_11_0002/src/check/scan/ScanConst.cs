using System.IO;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary>
	/// clase constante de poll
	/// </summary>
	public class ScanConst
	{
		#region Check Relacionado Constantes

		#region Tipo De Entrada Y Salida Del Check

		/// <summary>
		/// Constante de Tipo De Entrada Y Salida De Imagen Check
		/// </summary>
		public const int CHECK_IO_TYPE_IMAGE_CHECK = 1;

		/// <summary>
		/// Tipos De Entrada Y Salida Constantes De Imagen De Tarjeta De Check
		/// </summary>
		public const int CHECK_IO_TYPE_IMAGE_CARD = 2;

		/// <summary>
		/// Tipo De Entrada Y Salida Constantes De Imagen De Memoria De Check
		/// </summary>
		public const int CHECK_IO_TYPE_IMAGE_MEMORY = 3;

		#endregion

		#region Cara Del Check

		/// <summary>
		/// Cara De Check Tipo El No Es Claro
		/// </summary>
		public const int CHECK_IO_SIDE_UNKNOWN = 0;

		/// <summary>
		/// Tipo de constante de cara de check: anverso
		/// </summary>
		public const int CHECK_IO_SIDE_OBVERSE = 1;

		/// <summary>
		/// Tipo de constante de cara de check: reverso
		/// </summary>
		public const int CHECK_IO_SIDE_REVERSE = 2;

		#endregion

		#region Color de análisis (archivo)

		/// <summary>
		/// Constante de color de análisis de archivo sin identificar.
		/// </summary>
		public const int CHECK_COLOR_UNKNOWN = 0;

		/// <summary>
		/// Constante de color de análisis de archivo monocromático.
		/// </summary>
		public const int CHECK_COLOR_MONO = 1;

		/// <summary>
		/// Constante de color de análisis de archivo escala de grises.
		/// </summary>
		public const int CHECK_COLOR_GRAYSCALE = 2;

		#endregion

		#region Tipo De Formato Del Análisis (File)

		/// <summary>
		/// Tipo De Archivo De Análisis Constante Formato Unknown
		/// </summary>
		public const int CHECK_FORMAT_UNKNOWN = 0;

		/// <summary>
		/// Sin Archivo De Análisis Constante: Formato Ninguno
		/// </summary>
		public const int CHECK_FORMAT_NONE = 1;

		/// <summary>
		/// Formato Constante De Archivo De Análisis: BMP
		/// </summary>
		public const int CHECK_FORMAT_BMP = 2;

		/// <summary>
		/// Formato Constante De Archivo De Análisis: TIFF
		/// </summary>
		public const int CHECK_FORMAT_TIFF = 3;

		/// <summary>
		/// Formato Constante De Archivo De Análisis: JPEG
		/// </summary>
		public const int CHECK_FORMAT_JPEG = 4;

		#endregion

		#region Check Escaneo Del Código De Error

		/// <summary>
		/// Check La Lectura En El Área De Lectura De Imagen (Admisión De Tarjeta Vacía)
		/// Error Constante
		/// </summary>
		public const int CHECK_ERROR_NODATA = 1;


		/// <summary>
		/// Error Constante Debido Al Método De Cancelación. (Antes De Lectura)
		/// </summary>
		public const int CHECK_ERROR_CANCEL = 2;

		/// <summary>
		/// Error Constante Debido A La Apertura De La Tapa De Protección (Antes De Lectura)
		/// </summary>
		public const int CHECK_ERROR_COVEROPEN = 3;

		/// <summary>
		/// Error Constante Debido A Lectura De Comprobación De Error (Antes De Lectura)
		/// </summary>
		public const int CHECK_ERROR_PTRERROR = 4;


		/// <summary>
		/// Error Constante Debido Al Tamaño De Comprobación De Error Incorrecto. (Antes De Lectura)
		/// </summary>
		public const int CHECK_ERROR_BADSIZE = 5;

		/// <summary>
		/// Error Constante Debido A La Carga Incorrecta De Check (Antes De Lectura)
		/// </summary>
		public const int CHECK_ERROR_INSERTION = 6;

		/// <summary>
		/// COMPRIMIR COMPROBAR LAS OPERACIONES DE FORMATO
		/// </summary>
		public const int CHECK_ERROR_COMPRESS = 7;

		/// <summary>
		/// FEED COMPROBAR LAS OPERACIONES DE ERROR
		/// </summary>
		public const int CHECK_ERROR_FEED = 8;

		/// <summary>
		/// Método (Cancelar ()) Cancelar
		/// </summary>
		public const int CHECK_ERROR_PROCESS_CANCELED = -1;

		/// <summary>
		/// MEMORIA ESPACIO COMPROBAR LAS OPERACIONES
		/// </summary>
		public const int CHECK_ERROR_MEMORY_SPACE = 9;

		/// <summary>
		/// MEMORIA ESCRIBIR FUNCIONAMIENTO COMPROBACIÓN
		/// </summary>
		public const int CHECK_ERROR_MEMORY_WRITE = 10;

		/// <summary>
		/// Comprobación De Funcionamiento-Borrado De Memoria
		/// </summary>
		public const int CHECK_ERROR_MEMORY_DELETE = 11;

		/// <summary>
		/// MEMORIA COMPROBAR LAS OPERACIONES DE LECTURA
		/// </summary>
		public const int CHECK_ERROR_MEMORY_READ = 12;

		/// <summary>
		/// Método SendRequestScannImage ()
		/// Tiempo de espera agotado para escanear solicitudes
		/// Error Constante
		/// </summary>
		public const int CHECK_ERROR_TIMEOUT = 101;

		/// <summary>
		/// Método SendRequestScannImage ()
		/// Recibir solicitar constante de error de escaneo
		/// </summary>
		public const int CHECK_ERROR_RECEIVE = 102;
		#endregion

		#region Errores Relacionados Con El Estado De La Impresora

		/// <summary>
		/// Método BreakResponseScanImage ()
		/// Error Constante Durante El Análisis De Respuesta De Escaneo Durante El Análisis
		/// </summary>
		public const int CHECK_EXCEPTION_TIMEOUT = 201;

		/// <summary>
		/// Método BreakResponseScanImage ()
		/// Tipo De Solicitud Para Buscar O Escanear Después De Solicitar Los Datos De Imagen
		/// Error Constante
		/// </summary>
		public const int CHECK_EXCEPTION_INVALID_MODE = 202;

		/// <summary>
		/// Método BreakResponseScanImage ()
		/// Tipo De Respuesta De Estado De Impresión En El Bloque De Imagen Escaneada Cambiar Y
		/// Error Constante
		/// </summary>
		public const int CHECK_EXCEPTION_RESPONSE_ERROR = 203;

		/// <summary>
		/// CHECK_EXCEPTION_POWER_OFF
		/// </summary>
		public const int CHECK_EXCEPTION_POWER_OFF = 204;

		/// <summary>
		/// CHECK_EXCEPTION_NOT_INSERT
		/// </summary>
		public const int CHECK_EXCEPTION_NOT_INSERT = 205;
		#endregion

		#region Control De Impresora Errores Relacionados

		/// <summary>
		/// Control De Impresora
		/// Error Constante De La Unidad De Impresión De Solicitud Respuesta Inválida
		/// </summary>
		public const int CHECK_EXCEPTION_INNER_COMM = 301;


		/// <summary>
		/// Dispositivo De Impresión Durante El Procesamiento De La Impresora
		/// Error De Estado Constante
		/// </summary>
		public const int CHECK_EXCEPTION_INNER_STATE = 302;

		#endregion

		#region Comprobar La Respuesta Del Error Constante

		/// <summary>
		/// Comprobar Cancelar
		/// </summary>
		public const int CHECK_ERROR_RESPONSE_CANCEL = 1;

		/// <summary>
		/// Comprobar Continuar
		/// </summary>
		public const int CHECK_ERROR_RESPONSE_CONTINUE = 2;

		/// <summary>
		/// Comprobar Reintentar
		/// </summary>
		public const int CHECK_ERROR_RESPONSE_RETRY = 3;

		#endregion


		#region Comprobar El Tipo De Paquete Recibido Constante

		/// <summary>
		/// Comprobar El Tipo De Paquete Recibido Tipo Constante Unknown
		/// </summary>
		public const int CHECK_PACKET_TYPE_UNKNOWN = 0;

		/// <summary>
		/// Comprobar El Tipo De Paquete Recibido De Tipo De Archivo Constante
		/// </summary>
		public const int CHECK_PACKET_TYPE_FILE = 1;

		/// <summary>
		/// Constante De Ranura De Tipo De Paquete De Comprobación Recibido Tipo
		/// </summary>
		public const int CHECK_PACKET_TYPE_SIZE = 2;

		/// <summary>
		/// Comprobar El Tipo De Paquete Recibido Tipo DE Datos Contante
		/// </summary>
		public const int CHECK_PACKET_TYPE_DATA = 3;

		#endregion


		#region Comprueba La Constante De Espera De Respuesta

		/// <summary>
		/// Comprueba La Precorrida RESPONSE_PRESCAN
		/// </summary>
		public const int CHECK_WAIT_RESPONSE_PRESCAN = 1;

		/// <summary>
		/// Comprueba EL ESPACIO LIBRE DE RESPONSE_FREE_MEMORY
		/// </summary>
		public const int CHECK_WAIT_RESPONSE_FREE_MEMORY = 2;

		/// <summary>
		/// COMPROBAR LA LISTA DE ESPERANZA RESPONSE_LIST
		/// </summary>
		public const int CHECK_WAIT_RESPONSE_LIST = 3;

		/// <summary>
		/// COMPROBAR RESPONSE_SCAN_FEASIBLE VIABLE
		/// </summary>
		public const int CHECK_WAIT_RESPONSE_SCAN_FEASIBLE = 4;

		#endregion

		#region Comprueba Analyze () Devolver El Valor De Retorno

		/// <summary>
		/// Comprobar ANALIZAR Resultados No Válidos
		/// </summary>
		public const int CHECK_ANALYZE_INVALID = 0;

		/// <summary>
		/// Devuelve El Resultado ANALYZE De ANALYZE_NEXT Pegado A Los Datos De La Imagen
		/// </summary>
		public const int CHECK_ANALYZE_NEXT = 1;

		/// <summary>
		/// COMPROBAR ANALIZAR CONTANTANT RESULTADO END
		/// </summary>
		public const int CHECK_ANALYZE_END = 2;

		/// <summary>
		/// Comprobar ANALIZAR CONTANTANT ERROR RESULTADO
		/// </summary>
		public const int CHECK_ANALYZE_ERROR = 3;

		/// <summary>
		/// Comprobar ANALIZAR CONTANTANT RESULTADO STORAGE_SUCCESS
		/// </summary>
		public const int CHECK_ANALYZE_STORAGE_SUCCESS = 4;

		#endregion

		#region  Comprobar Constante Del Final De Ajuste De Procesamiento

		/// <summary>
		/// Comprobar El Final De La Posición Del Procesamiento
		/// </summary>
		public const int CHECK_PROCESS_END = 0;

		/// <summary>
		/// Comprobar La Continuación Del Ajuste De Procesamiento
		/// </summary>
		public const int CHECK_PROCESS_CONTINUE = 1;

		/// <summary>
		/// Checkear El Procesamiento De Los Ajustes Para Cancelar
		/// </summary>
		public const int CHECK_PROCESS_CANCEL = 2;

		#endregion

		#region Comprobar Constante Tipo De Hoja De Papel

		/// <summary>
		/// Comprobar CHECK_SELECT_SHEET_RECEIPT
		/// </summary>
		public const int CHECK_SELECT_SHEET_RECEIPT = 0;

		/// <summary>
		/// Comprobar CHECK_SELECT_SHEET_SLIP_SIDE1
		/// </summary>
		public const int CHECK_SELECT_SHEET_SLIP_SIDE1 = 1;

		/// <summary>
		/// Comprobar CHECK_SELECT_SHEET_SLIP_SIDE2
		/// </summary>
		public const int CHECK_SELECT_SHEET_SLIP_SIDE2 = 2;

		/// <summary>
		/// Comprobar CHECK_SELECT_SHEET_CHECK
		/// </summary>
		public const int CHECK_SELECT_SHEET_CHECK = 3;

		/// <summary>
		/// Comprobar CHECK_SELECT_SHEET_CARD
		/// </summary>
		public const int CHECK_SELECT_SHEET_CARD = 4;

		#endregion
		#endregion //End of #region Check Relacionado Constantes

		// Written for core v1_11_0002 from ScanningControl, which names these: the numbers of this class's CHECK_*
		// constants of the same meaning, which are also the numbers (or UposConst names) core v1_14_0001m's
		// ScanningControl uses at the same places; the colours and formats by the number their names give.
		public const bool REQUIRED_EXCLUSIVE = true;
		public const int PROCESS_FINISH = CHECK_PROCESS_END;
		public const int PROCESS_CONTINUE = CHECK_PROCESS_CONTINUE;
		public const int PROCESS_EXIT = CHECK_PROCESS_CANCEL;
		public const int TYPE_PAPER = CHECK_IO_TYPE_IMAGE_CHECK;
		public const int TYPE_CARD = CHECK_IO_TYPE_IMAGE_CARD;
		public const int TYPE_RETRIEVE = CHECK_IO_TYPE_IMAGE_MEMORY;
		public const int SIDE_FBONT = CHECK_IO_SIDE_OBVERSE;
		public const int SIDE_BACK = CHECK_IO_SIDE_REVERSE;
		public const int SLIP_SIDE_FRONT = jp.co.mivolix.uposcommon.UposConst.PTR_SS_SLIP_FACEUP;
		public const int SLIP_SIDE_BACK = jp.co.mivolix.uposcommon.UposConst.PTR_SS_SLIP_FACEDOWN;
		public const int SCAN_TARGET_NONE = jp.co.mivolix.uposcommon.UposConst.PTR_S_UNKNOWN;
		public const int SCAN_TARGET_PREPARE = 3;
		public const int SCAN_TARGET_CARD = CHECK_SELECT_SHEET_CARD;
		public const int STORAGE_ID_DEFAULT = 1;
		public const int STORAGE_ID_OVER_WRITE = 0xFFFF;
		public const int COLOR_ONE = 1;
		public const int COLOR_TWO = 2;
		public const int FORMAT_THREE = 3;
		public const int FORMAT_FOUR = 4;
		public const int FORMAT_FIVE = 5;
		public const int MODE_ENDORSE = 1;
		public const int ERR_LOCUS_OUTSIDE = 1;
	}
	//end of class ScanConst
}
//end of namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
