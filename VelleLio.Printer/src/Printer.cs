using System;
using System.EnterpriseServices;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

//http://stackoverflow.com/questions/26337540/how-to-install-and-register-a-c-sharp-dll

namespace VelleLio.Printer
{
[ComVisible(true),Guid("9FB09CFD-775B-4828-92EE-DFBC9BF1ACA7")]
public interface IMivolix{
    bool Imprimir(string nombreImpresora, string texto, string imgLogotipo = "", string imgQrCode = "");
}

[Guid("CC7E3FFA-7577-4767-BDA9-24E45364B01B")]
[ComVisible(true)]
public class Mivolix : ServicedComponent,IMivolix
{
	private const int MAX_LINE_WIDTHS = 2;
	private Microsoft.PointOfService.PosPrinter m_Printer;
	private Microsoft.PointOfService.CashDrawer m_Printer_cd;
	
	private string _mensaje;
    
    /// <summary>
    /// Devuele un mensaje de informacion en caso de no se imrpima correctamente
    /// </summary>
    public string Mensaje
	{
	    get{return _mensaje;}
	    set{_mensaje = value;}
	}
	
	public Mivolix()
	{}

	/// <summary>
	/// Imprimi el texto en el nombre de impresora que se le especifica
	/// </summary>
	/// <param name="imgLogotipo"></param>
	/// <param name="imgQrCode"></param>
	/// <param name="nombreImpresora">nombre de la impresora</param>
	/// <param name="texto">Texto a Imprimir en formato XML y con el siguiente formato
	/// 
	/// <Documento>
	///     <Linea size="3" align="center">EMPRESA</Linea>
	///     <Linea size="1" align="center">DIRECCION</Linea>
	///     <Linea size="2">Centro: CENTRO</Linea>  
	///     <Linea size="2" align="center">---------------------------------------</Linea>
	///     <Linea size="2" align="center">Ticket de Cobro</Linea>  
	///     <Linea size="2" align="center">---------------------------------------</Linea>
	///     <Linea size="1">Fecha: 11/06/2015   Hora: 15:10:56</Linea>     
  	///     <Linea size="2">Cajero: CAJERO</Linea>    
  	///     <Linea size="1">Ticket: 201511513390</Linea>      
  	///     <Linea size="1">Cliente: CLIENTE </Linea>            
  	///     <Linea size="1">Expediente: E1548</Linea>
	/// </Documento>
	/// </param>
	/// <returns></returns>
	public bool Imprimir(string nombreImpresora, string texto, string imgLogotipo = "", string imgQrCode = "")
	{
	    bool resultado = true; //Resultado de que si dio error en la impresion y no acabo imprimi
	    
	    string nombrecomImpresora = nombreImpresora;
        if(abrirPuerto(nombrecomImpresora))
        {
		    try 
		    {
		      #region definicion de variables
		    	//Obtenemos las caracteristicas del logo y creamos el image
		    	// si ocurria un error en la descarga lo eliminamos de la cadena a Impirmir
		      XmlDocument docXml = new XmlDocument();
		      // Accented vowels are replaced before parsing, so they never reach the printer.
		      docXml.InnerXml = reemplazoCaracteres(texto);
		      Bitmap imgLog = null;
		      Bitmap imgQr = null;
		      bool validarQr = false;
		      
		      string ruta = AppDomain.CurrentDomain.BaseDirectory + "logo.bmp";
		      string rutaQr = AppDomain.CurrentDomain.BaseDirectory + "qrCode.bmp";
		      #endregion
		      #region Descargar Logo y QrCode
		      if (imgLogotipo != "")
		      {
		      	try
		      	{
		      		// The old file is removed first so a failed download leaves no earlier image
		      		// at this path.
		      		if(File.Exists(ruta))
		      		{
		      			File.Delete(ruta);
		      		}
		      		WebClient wClient = new WebClient();
		          	var stream = wClient.OpenRead(imgLogotipo);
		          	imgLog = new Bitmap(stream);
	      			imgLog.Save(ruta, ImageFormat.Bmp);
	      			imgLog.Dispose();
		          	stream.Flush();
		          	stream.Close();
		      	}
		      	catch (Exception exImgLog) 
		      	{
		      		// Download errors are printed on the receipt instead of aborting the ticket;
		      		// imgLog stays null and the logo is skipped.
		      		m_Printer.PrintNormal(Microsoft.PointOfService.PrinterStation.Receipt, exImgLog.Message );
		      		imgLog = null;
		      	}
		      }
		      if (imgQrCode != "")
		      {
		      	try
		      	{
		      		if(File.Exists(rutaQr))
		      		{
		      			File.Delete(rutaQr);
		      		}
		      		WebClient wClient = new WebClient();
		          	var stream = wClient.OpenRead(imgQrCode);
		          	// Scales to fit inside 230x230 while keeping the aspect ratio, e.g. a 460x300
		          	// download gives factors 0.5 and 0.767, so 0.5 is used and the result is
		          	// 230x150.
		          	imgQr = resizeImage(new Bitmap(stream), new Size(230, 230));
		          	imgQr.Save(rutaQr, ImageFormat.Bmp);
	      			imgQr.Dispose();
		          	stream.Flush();
		          	stream.Close();
		      	}
		      	catch (Exception exImgQr) 
		      	{
		      		m_Printer.PrintNormal(Microsoft.PointOfService.PrinterStation.Receipt, exImgQr.Message );
		      		imgQr = null;
		      	}
		      }
		      #endregion
		      #region imprimir ticket
		      foreach (XmlNode documento in docXml.SelectNodes("//Documento")) 
		      {
		        
		        var sb = new StringBuilder();
		        var sbQr = new StringBuilder();
		        validarQr = false;
		        
		        foreach (XmlNode linea in documento.ChildNodes) 
		        {
		          string strLinea = "";
		          string align = "";
		          string img = "";
		          string size = "";
		          string bold = "";
		          foreach (XmlAttribute linedata in linea.Attributes) 
		          {
		            var sAtributo = linedata.Name;
		            var sValue = linedata.Value;
		            switch (linedata.Name) 
		            {
		              case "size":
		                int sizeFont = 0;
		                
		                if( !int.TryParse(sValue, out sizeFont) )
		                {
		                	// A size that is not a number prints at single size.
		                	size = "\x1b|1C";  
		                }
		                else
		                {
		                	switch(sizeFont)
			                {
			                	// Size 5 uses a different sequence from 1-4; any other number
			                	// falls back to single size.
			                	case 5: size = "\x1b|3vC";break;
			                	case 1:
			                	case 2:
			                	case 3:
			                	case 4:
			                		size = "\x1b|"+sizeFont+"C";break;
			                	default:
			                		size = "\x1b|1C";
			                		break;
			                }
			                if(sizeFont < 1 || sizeFont > 4)
			                {
			                	sizeFont = 1;
			                }
		                }
		                break;
		              case "align":
		                switch(sValue)
		                {
		                	case "center": align = "\x1b|cA";break;
		                	case "right": align = "\x1b|rA";break;
		                }
		                break;
		              case "bold":
		                if (sValue == "1") 
		                {
		                  bold = "\x1b|bC";
		                }
		                break;
		              case "underline":
		                if (sValue == "1") 
		                {
		                  strLinea = strLinea + "\x1b|uC";
		                }
		                break;
		              case "imagen":
		                img = sValue;
		                break;    
		                  
		            }
		          }
		          
		          // A marker line adds no text of its own; its content and other attributes are
		          // ignored.
		          if(img != "")
		          {
		          	// Once a line with an imagen attribute is seen, every later line of this
		          	// Documento goes to sbQr and is printed after the QR image, so the marker
		          	// line's position splits the ticket in two.
		          	validarQr = true;
		            continue;
		          }
		          else
		          {
		          	// The \x1b|N reset comes first so size, bold, alignment or underline from the
		          	// previous line do not carry over; the underline code set while reading
		          	// attributes follows it.
		          	strLinea = "\x1b|N" + size + bold + align + strLinea + linea.InnerText;
		          }
		          
		          if(!validarQr)
		          {
		          	sb.Append(strLinea + "\n");
		          }
		          else
		          {
		          	sbQr.Append(strLinea + "\n");
		          }
			    }
		        // The logo is printed once per Documento, before its text.
		        if (imgLog != null) 
		        {
		        	ImprimirImagen(ruta, 0);
		        }
		        // Uses the second entry of the printer's supported line widths, or the only one
		        // when the printer reports a single width.
		        m_Printer.RecLineChars = m_Printer.RecLineCharsList[m_Printer.RecLineCharsList.Length > 1 ? 1 : 0];
		        
		        if(validarQr)
		        {
		        	// Drops the last newline so the QR image follows the text without an extra
		        	// blank line.
		        	if(sb.Length > 0)
		        	{
		        		sb.Remove(sb.Length-1,1);
		        	}
			        m_Printer.PrintNormal(Microsoft.PointOfService.PrinterStation.Receipt, sb.ToString());
			        if(imgQr != null)
			        {
			        	ImprimirImagen(rutaQr, 1);
			        }
			        // The trailing sequence feeds paper and cuts, so it must stay on the last
			        // block printed for the Documento.
			        m_Printer.PrintNormal(Microsoft.PointOfService.PrinterStation.Receipt, sbQr.ToString() + "\x1b|200uF\x1b|P");
			        
		        }
		        else
		        {
			        m_Printer.PrintNormal(Microsoft.PointOfService.PrinterStation.Receipt, sb.ToString() + "\x1b|200uF\x1b|P");
		        }
		        
		        
		      }
		      #endregion
		      #region cerrar puertos
		      //liberar puerto (en el finally)
		      
		      #endregion
		    }
		    catch (Microsoft.PointOfService.PosControlException ex) 
		    {
		    	// Errors from the printer are printed on the receipt when possible and reported as false.
		    	try
		    	{
		    		m_Printer.PrintNormal(Microsoft.PointOfService.PrinterStation.Receipt, ex.Message );
		    	}
		    	catch (Microsoft.PointOfService.PosControlException)
		    	{}
				resultado = false;
		    }
		    finally
		    {
		    	cerrarPuerto();
		    }
		    
        }
        else
        {
        	_mensaje += "No se encontro la impresora";
        	resultado = false;
        }
        
		// The drawer is opened after every call, whether printing succeeded or the printer was not
		// found.
		OpenCashDrawer(nombreImpresora); 

		return resultado;
	}

	/// <summary>
	/// Cambia el tamaño de un bitmap
	/// </summary>
    private static Bitmap resizeImage(Bitmap imgToResize, Size size)
    {
        int sourceWidth = imgToResize.Width;
        int sourceHeight = imgToResize.Height;

        float nPercent = 0;
        float nPercentW = 0;
        float nPercentH = 0;

        nPercentW = (size.Width / (float)sourceWidth);
        nPercentH = (size.Height / (float)sourceHeight);

        if (nPercentH < nPercentW)
        {
            nPercent = nPercentH;
        }
        else
        {
            nPercent = nPercentW;
        }
        int destWidth = (int)(sourceWidth * nPercent);
        int destHeight = (int)(sourceHeight * nPercent);

        System.Drawing.Bitmap b = new System.Drawing.Bitmap(destWidth, destHeight);
        
        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
        
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        
        g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
        
        g.Dispose();
        
        return b;
    }
    
    //imprime una imagen logo en caso que sea un directorio
    private void ImprimirImagen(string ruta, int tipoImagen)
    {
    	string cutA = Encoding.ASCII.GetString (new byte[] { 0x1b, 0x7C, 0x31, 0x42 });        
        //logo centrado
    	try
    	{
        	// First asks for the bitmap at its own width, centred; if the device rejects that, the
        	// catch retries with a fixed width.
        	m_Printer.SetBitmap (1, Microsoft.PointOfService.PrinterStation.Receipt, ruta, Microsoft.PointOfService.PosPrinter.PrinterBitmapAsIs, Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter);
        	m_Printer.PrintNormal (Microsoft.PointOfService.PrinterStation.Receipt, cutA); //codigo de ticket
    	}
    	catch 
    	{
    		try
    		{
    			// Width 150 is used for the logo and 87 for the QR image (tipoImagen 1).
    			int imgVal = 150;
    			if(tipoImagen == 1)
    			{
    				imgVal = 87;
    			}
	    		m_Printer.SetBitmap (1, Microsoft.PointOfService.PrinterStation.Receipt, ruta, imgVal, Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter);
		        m_Printer.PrintNormal (Microsoft.PointOfService.PrinterStation.Receipt, cutA); //codigo de ticket	
    		}
    		catch(Exception exImgLog)
			{
			  	m_Printer.PrintNormal (Microsoft.PointOfService.PrinterStation.Receipt, exImgLog.Message);
			}   		
    	}
    }
    
    //imprime una imagen desde un bitmap en memoria
    private void ImprimirImagen(Bitmap img, int tipoImagen)
    {
    	string cutA = Encoding.ASCII.GetString (new byte[] { 0x1b, 0x7C, 0x31, 0x42 });        
        //logo centrado
    	try
    	{
    		// Same fallback as the file-based overload, but prints from memory without registering
    		// a bitmap.
    		m_Printer.PrintMemoryBitmap (Microsoft.PointOfService.PrinterStation.Receipt, img, Microsoft.PointOfService.PosPrinter.PrinterBitmapAsIs, Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter);
    	}
    	catch 
    	{
    		try
    		{
    			int imgVal = 150;
    			if(tipoImagen == 1)
    			{
    				imgVal = 87;
    			}
    			m_Printer.PrintMemoryBitmap (Microsoft.PointOfService.PrinterStation.Receipt, img, imgVal, Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter);
    		}
    		catch(Exception exImgLog)
			{
			  	m_Printer.PrintNormal (Microsoft.PointOfService.PrinterStation.Receipt, exImgLog.Message);
			}   		
    	}
    }
    
    private string reemplazoCaracteres(string xml)
    {
    	// Only lowercase and uppercase a, e, i, o, u with acute accents are mapped; other
    	// non-ASCII characters pass through.
    	return xml.Replace('á','a').Replace('Á','A').Replace('é','e').Replace('É','E').Replace('í','i').Replace('Í','I').Replace('ó','o').Replace('Ó','O').Replace('ú','u').Replace('Ú','U');
    }
    
    private void GuardarLog(string strlog)
	{
		string ruta = System.AppDomain.CurrentDomain.BaseDirectory;
        if(File.Exists(ruta +"errorlog.txt"))
	      {}else{File.Create(ruta +"errorlog.txt").Dispose();}
	      // Appends one timestamped line per call, in UTF-8.
	      StreamWriter sw = new StreamWriter(ruta +"errorlog.txt", true, Encoding.UTF8);
	      sw.WriteLine(System.DateTime.Now.ToString() + ": " + strlog);
	    sw.Flush();
	    sw.Close();
	    sw.Dispose();
	}
    
    //Abrir puerto
    public bool abrirPuerto(string nombreImpresora) 
    {
    //OpenPort permite corregir la forma plateada de usar puertos abrir, liberar ,activar impreseora y en caso de error 
    //cerrar puerto por cada return, dejando solo un return final de resultado. 
    //Para poder liberar el puerto se termino usando internamente Explorer que permitio usar 
    //Claim, Release y DeviceEnabled sobrellevando la forma no funcional de PosCommon que no permitia usar estas características
    //de por si.
	bool resultado = true; //Resultado de abrir puerto
	
	  	string nombrecomImpresora = nombreImpresora;
	  	
      	try 
     	{    
		  Microsoft.PointOfService.PosExplorer explorer =  new Microsoft.PointOfService.PosExplorer(); //Crear Explorador

	      Microsoft.PointOfService.DeviceInfo deviceInfo  = null;  //Creamos un informacion de dispositivo para obtener la
	      
  	        try  {
	          // A missing or uncreatable device yields false instead of an exception.
	          deviceInfo = explorer.GetDevice("PosPrinter", nombrecomImpresora); //informacion del dispositivo

	          m_Printer = (Microsoft.PointOfService.PosPrinter)explorer.CreateInstance(deviceInfo); //Creamos la instancia
	        }catch(Exception) {
	          resultado = false;
	        }
	
	        if (resultado)
	        {
	        m_Printer.Open(); //Puerto Abierto

	        // Waits up to 500 ms for exclusive access; a timeout raises PosControlException and
	        // returns false.
	        m_Printer.Claim(500); //Apropiar dispositivo

	        // The device must be enabled after Claim before anything can be printed.
	        m_Printer.DeviceEnabled = true; //Utiliza Dispositivo
	        }


	    }
	    catch(Microsoft.PointOfService.PosControlException ) 
	    { 	resultado = false; 
	    	
	    } 
	    return resultado;
 
    }
    
    public void cerrarPuerto()
    {
	    //estrategia para liberar ambos puertos (paper and cash drawer en un try finallky bien estructurado)
	    if(m_Printer != null)
	    {
		    try 
		    {	
			    // Disable and release happen before Close; Close runs in finally so the port is
			    // closed even if releasing fails.
			    m_Printer.DeviceEnabled = false;
			    m_Printer.Release();
			    try
			    {
				    // Cash drawer errors are swallowed so they never stop the printer from
				    // closing.
				    if(m_Printer_cd != null)
				    {
				    	m_Printer_cd.DeviceEnabled = false;
				        m_Printer_cd.Release();
				     }
			    }
			    catch{}
		    }
		    catch (Microsoft.PointOfService.PosControlException) 
		    {}
		    finally
		    {
		    	m_Printer.Close();
		    }
	    }
    }
    
    
	private void OpenCashDrawer(string strLogicalName)
    {
    	try
    	{
            Microsoft.PointOfService.PosExplorer explorer =  new Microsoft.PointOfService.PosExplorer(); //crear Explorer
            // The cash drawer is looked up by the printer's logical name with "_CD" appended, so
            // both devices must be configured under matching names.
            Microsoft.PointOfService.DeviceInfo deviceInfo  = explorer.GetDevice("CashDrawer", strLogicalName + "_CD"); //obtener información de dispositivo
            
          
            m_Printer_cd = (Microsoft.PointOfService.CashDrawer)explorer.CreateInstance(deviceInfo); //crear instancia
            	
            // The drawer is claimed, enabled and opened in that order, then closed; any failure is
            // ignored and leaves the ticket result unchanged.
            if(m_Printer_cd != null)
            {
            	m_Printer_cd.Open();//Puerto Abierto
        		m_Printer_cd.Claim(500);//Apropiar
        		m_Printer_cd.DeviceEnabled = true; //Utiliza Dispositivo
        		
	            m_Printer_cd.OpenDrawer(); //abrir el cajon
	            m_Printer_cd.Close(); //cerrar puerto
			}
        }
    	catch{}
    }
    
    
    //funcion para obtener el valor de RecLineChars de la impresora
    //int[] RecLineChars -> En donde se obtendrá el valor, para pasarlo a la propiedad RecLineCharsList de la impresora
    private long GetRecLineChars(ref int[] RecLineChars) {
      // Copies at most MAX_LINE_WIDTHS entries, so RecLineChars needs room for that many; the
      // return value is how many were copied, 0 when the list is empty.
      long totalLines = 0;
      long lineCount = m_Printer.RecLineCharsList.GetLength(0);

      if (lineCount == 0) {
        totalLines = 0;
      } else {
        if(lineCount >MAX_LINE_WIDTHS){
          lineCount = MAX_LINE_WIDTHS;
        }
        for (int i = 0; i < lineCount; i++) {
          RecLineChars[i] = m_Printer.RecLineCharsList[i];
        }
        totalLines = lineCount;
      }
      return totalLines;
    }

    /// <summary>
    /// Método que se encarga de definir la posición inicial de la cadena 
    /// tomando como referencia el espacio maximo que el texto deberia tener
    /// y el alineamiento de la cadena
    /// </summary>
    /// <param name="chars"> Canititad de characters totales, maximo 42</param>
    /// <param name="align"> left, center, right </param>
    /// <param name="strLine"> Cadena a modificar </param>
    /// <returns></returns>
    private string getFormatLine(int chars, string align, string strLine)
    {
        string sResult = strLine;
        switch(align)
        {
            case "center":
                // Strings as long as chars or longer are returned unchanged; any align other than
                // center or right also leaves the string unchanged.
                if (strLine.Length < chars)
                {
                    sResult = "";
                    int spaceLeft = chars - strLine.Length;
                    if (spaceLeft >= 1)
                    {			
                        // The left padding is half the free space rounded down, e.g. chars 42 and
                        // "ABC" gives 39 / 2 = 19 spaces; no padding is added on the right.
                        spaceLeft /= 2;
                        for (int i = 0; i < spaceLeft; i++)
                        {
                            sResult += " ";
                        }
                    }
                    sResult += strLine;
                }
            break;
            case "right":
                if (strLine.Length < chars)
                {
                    sResult = "";
                    // Right alignment pads with the full free space, e.g. chars 42 and "ABC" gives
                    // 39 spaces.
                    int spaceLeft = chars - strLine.Length;
                    for (int i = 0; i < spaceLeft; i++)
                    {
                        sResult += " ";
                    }
                    sResult += strLine;
                }
            break;
        }
        return sResult;
    }
}
}
