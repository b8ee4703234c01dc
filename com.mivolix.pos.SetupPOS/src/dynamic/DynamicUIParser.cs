using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.@dynamic.action;

namespace com.mivolix.pos.SetupPOS.@dynamic
{
	/// <summary>
	/// Summary description for Parser.
	/// </summary>
	/// <remarks>This class parses the xmlFile and creates a UIParent 
	/// for further use in creating the user Interface, saving to 
	/// Database etc.</remarks>
	internal sealed class DynamicUIParser
	{
		protected int m_nMajorVer;
		protected int m_nMinorVersion;
		protected int m_nRevision;
		protected int m_nBuildNumber;
 		protected string m_strServicePack;
		protected string m_strOS;

		// os resource limitation table
		static string m_iErrorMessage    = "";
		/// <summary>
		/// The limit state is static and only reset as nesting ends; if an earlier Parse call threw
		/// while inside a disabled limit, the next Parse starts with limiting still active.
		/// </summary>
		static bool limitercheck         = false;
		static string TM_check           = "";		//for TM-T81
		static string TM_T88III_check    = "";		//for TM-T88III(new TMOLD)
		static string TM_TMOLD_check     = "";		//for TM-OLD(TM-T88III, TM-L90)
		static int m_iNestNumber         = 0;
		/// <summary>
		/// Unlike the other device names, which come from settings, this one is fixed.
		/// </summary>
		static string TM_TMLD_check      = "TM-LD";	//for TM-LD(TM-L90LFII)
		static bool compatible_check     = false;
        static bool compatible_USB_Serial_check = false;
		SystemOS m_osID;
		
		static XmlSchemaCollection objSchemaCollection;

		internal enum PageEventType
		{
			EVT_LOAD_PAGE = events.PageEventArgs.EVENT_PAGE_LOAD,
			EVT_UNLOAD_PAGE = events.PageEventArgs.EVENT_PAGE_UNLOAD
		}
		
		static DynamicUIParser()
		{
			// The schema is loaded once per process; if it is missing, documents are read without
			// schema checking.
			objSchemaCollection = new XmlSchemaCollection();

			SetupPOSProps SetupPOSProperties    = SetupPOSProps.Instance;
			string strDevSupport                = SetupPOSProperties.GetString("Supported.device.TM-T81");
			string strOldDevSupport2            = SetupPOSProperties.GetString("Supported.device.TM-T88III");
			TM_T88III_check                     = strOldDevSupport2;
			TM_check                            = strDevSupport;
			string strOldDevSupport             = SetupPOSProperties.GetString("Supported.device.TM-OLD");
			TM_TMOLD_check                      = strOldDevSupport;
			compatible_check                    = SetupPOSProperties.GetBoolean("Upos.Spec_c");
			compatible_USB_Serial_check			= SetupPOSProperties.GetBoolean("Upos.USB_Serial");
			try
			{
				// Get the xsd from SetupXML directory, use this to validate set up xml files
				Stream nod = SetupPOSProperties.GetAssemblyHelper("Location.SetupXML").GetEntryInputStream("SetupXML.SetupPOS.xsd");
				if (nod == null)
				{
					Log.Warn("Schema not found");
				}
				else
					objSchemaCollection.Add(null,new XmlTextReader(nod));
			}
			catch (Exception e)
			{
				Log.Warn(e.Message);
			}
			finally
			{
				// The properties instance is released even when loading the schema fails.
				SetupPOSProperties.Release();
			}
		}

		private string CheckOsVersion()
		{
			try
			{
				m_osID = SystemOS.WinErr;
				OperatingSystem ox = Environment.OSVersion;
				// The compatibility flag is read again on every OS check, so a setting changed
				// after startup is used.
				compatible_check = com.mivolix.pos.SetupPOS.prop.SetupPOSProps.Instance.GetBoolean("Upos.Spec_c");
				Version vx = ox.Version;
				m_nMajorVer = vx.Major;
				m_nMinorVersion = vx.Minor;
				m_nRevision = vx.Revision;
				m_nBuildNumber = vx.Build;
				int os = vx.Major;
				
				// Every Windows version 6 or later is reported as "Vista" and m_osID stays WinErr.
				if (os >= 6)
				{
					return "Vista";
				}
				
				if (ox.Platform == PlatformID.Win32NT && vx.Major == 5)
				{
					m_osID = SystemOS.WinXP;
				}
				
				if (m_osID == SystemOS.WinXP)
				{
					m_strOS =  "Windows XP";
					return m_strOS;
				}
				m_strOS =  "Unknown";
				return m_strOS;

			}

			catch (Exception e)
			{
				Trace.WriteLine(e.Message);
			}
			return m_strOS;
		}

		/// <summary>
		/// Parses the file and sets up a UIParent object eventually.
		/// </summary> 
		/// <param name="objFileStream">XML file stream</param>
		internal static void Parse(System.IO.Stream objFileStream, UIParent objUIParent)
		{
			m_iErrorMessage                  = "";
			XmlValidatingReader objXMlReader = null;
			
			m_iNestNumber                    = 0;

			// OS Limitation part and else
			try
			{
				objXMlReader = new XmlValidatingReader(new XmlTextReader(objFileStream));
				objXMlReader.Schemas.Add(objSchemaCollection);
				objXMlReader.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);

				Stack stackElements       = new Stack();
				//for action combining
				Stack stackAttributes     = new Stack();
				NameValueCollection nvc   = null;
				stackAttributes.Push(nvc);

				while(objXMlReader.Read())
				{
					switch(objXMlReader.NodeType)
					{
						case XmlNodeType.Element:
							Element EleObject = null;
							switch(objXMlReader.Name)
							{

								case "limit":
									if(!limitercheck)
									{
										// XmlReader.Value is an empty string, not null, for an
										// element, so this branch is always taken.
										if(objXMlReader.Value != null)
										{
											// check the OS name first
											DynamicUIParser dutp = new DynamicUIParser();
											string strOS = dutp.CheckOsVersion();
								
											if(objXMlReader.HasAttributes)
											{
												while(objXMlReader.MoveToNextAttribute())
												{
													if(objXMlReader.Name == "backwardsComp")
													{
														if (!compatible_check)
														{
															// Both branches make backwardsComp disable the
															// section exactly when compatibility mode is on.
															limitercheck = compatible_check;
														}
														else
														{
															limitercheck = true;
														}
													}
													if(objXMlReader.Name == "os.name")
													{
														string disker = objXMlReader.Value;
														// Names are compared as substrings in both
														// directions, so "Windows XP" in the document
														// matches this OS.
														if(disker.IndexOf(strOS) == -1 && strOS.IndexOf(disker) == -1)
														{
															limitercheck = true;
														}
													}
													// The devsupport attribute overrides the earlier
													// attributes of the same element: a listed device
													// enables the section and any other value disables
													// it.
													if(objXMlReader.Name == "devsupport")
													{
														// reset limitercheck
														string disker = objXMlReader.Value;
														if (disker == TM_check)
														{
															limitercheck = false;
														}
														else if (disker == TM_T88III_check)
														{
															limitercheck = false;
														}
														else if (disker == TM_TMOLD_check)
														{
															limitercheck = false;
														}
														else if (disker == TM_TMLD_check)
														{
															limitercheck = false;
														}
														else
														{
															limitercheck = true;
														}
													}		
												}
											}
											else
											{
												// A limit element with no attributes never disables
												// anything.
												limitercheck = false;
											}
										}
										else
										{
											limitercheck = false;
										}
									}

									// The counter only runs while a section is disabled, so limit
									// elements inside an enabled section are not counted.
									if(limitercheck)
									{
										m_iNestNumber ++;
									}
									// nested limit elements are counted: when an element is not allowed, count ++;
									// when there's a limit end, count --; when count = 0, the limit ends.
									// we dont need to record anything when the element is disabled

									break;

								case "action":
									if(!limitercheck)
									{
										nvc = new System.Collections.Specialized.NameValueCollection();
								
										if(objXMlReader.HasAttributes)
										{
											while (objXMlReader.MoveToNextAttribute())
											{
												nvc[objXMlReader.Name] = objXMlReader.Value;
											}
									
											objXMlReader.MoveToElement();
										}
										// The attributes of each enabled action are pushed so that
										// actions nested inside take them; the null pushed first
										// marks the bottom of the stack.
										stackAttributes.Push(nvc);
									}
									break;
							
								case "xmlroot":
								default:
									if(!limitercheck)
									{
										if(objXMlReader.Name == "xmlroot")
										{
											//root object == parent object
											EleObject           = objUIParent;
										}
										else
										{
											EleObject = (Element)(UIFactory.GetObject(objXMlReader.Name));
										}
									}

									if(!limitercheck)
									{
										//section needed for nested action
										if(EleObject != null && stackElements.Count != 0)
										{
											Element parent = (Element)stackElements.Peek();

											//at this moment, should call preProssess for initialization
											EleObject.Add(objUIParent); 

											//read the attributes from parser.
											if(objXMlReader.HasAttributes)
											{
												while (objXMlReader.MoveToNextAttribute())
												{
													EleObject.SetAttributes(objXMlReader.Name, objXMlReader.Value);
												}
											}
										
											parent.Add(EleObject);

											// An Action element also takes the attributes of the
											// innermost enclosing action element.
											if (EleObject is com.mivolix.pos.SetupPOS.@dynamic.action.Action)
											{
												// Add act's part...
												foreach (string tmpStr in nvc)
													EleObject.SetAttributes(tmpStr, nvc[tmpStr]);
											}
										}
									
										objXMlReader.MoveToElement();
									
										//for elements that's not full start&end. we dont have to push it into the stack.
										//so check it out
										bool kl = objXMlReader.IsEmptyElement;

										// Empty elements have no end tag, so pushing them would
										// leave stackElements out of step with the end-element
										// pops.
										if(!kl)
										{	
											stackElements.Push(EleObject);
										}
									}

									break;
							}
							break;
					
						case XmlNodeType.EndElement:
							switch(objXMlReader.Name)
							{
								case "limit":
									//if limitercheck is true, return m_iNestNumber --,when it becomes 0, limitecheck is false
									// value in the stack = peek, dont need to pop
									if(limitercheck)
									{
										//nestnumber decrease
										m_iNestNumber --;
										//check
										if(m_iNestNumber == 0)
										{	
											limitercheck = false;
										}
									}
									break;

								// for action combining
								case "action":
									if(!limitercheck)
									{
										// clear the nvc
										nvc.Clear();
										
										// Clearing before popping empties the shared collection
										// that child Action elements received, unless
										// SetAttributes copied the values.
										stackAttributes.Pop();
										// notify that the nv begins its element
										nvc = (System.Collections.Specialized.NameValueCollection)stackAttributes.Peek();
									}
									break;
		
								default:
									if(!limitercheck)
									{
										//object better to pop
										Element pop_ele = (Element)stackElements.Pop();
									}
									break;
							}
							break;
					}
				}
			}
			catch (Exception e)
			{
				Log.Warn("Exception during parsing:" + e.ToString());
				throw new SetupPOSException("Exception during parsing:" + e.Message);
			}
			finally
			{
				if(objXMlReader != null)
				{
					objXMlReader.Close();
				}
			}
			if (m_iErrorMessage.Length > 0)
			{
				Log.Warn("Error Messages= " + m_iErrorMessage);
				// Validation errors do not stop the read; they are collected by ValidationHandler
				// and raised together once the whole document has been read.
				throw new SetupPOSException("Exception during parsing:" + m_iErrorMessage);
			}
			
			Log.Info("Parsing completed.");
		}
		
		internal static void ValidationHandler(object objSender, ValidationEventArgs objValidationEventArgs)
		{
			m_iErrorMessage = m_iErrorMessage + objValidationEventArgs.Message + "\r\n";
		}
	}
}
