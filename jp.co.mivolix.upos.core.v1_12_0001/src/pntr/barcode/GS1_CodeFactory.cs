/*
 * Picks a barcode creator class for a symbology code and builds it by reflection, falling back to
 * the base CodeFactory when that fails. Create maps each listed code to one of three class names.
 * It resolves the name with Type.GetType, instantiates it with Activator.CreateInstance and casts
 * the result to BaseCode. Codes that are not listed leave the name null, so they also end in the
 * base factory.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	public class GS1_CodeFactory:CodeFactory
	{
		public override BaseCode Create(int iSymbologyType)
		{
			string strClassName = null;
			
			// Several codes share one creator. Adding a symbology means adding a case with the
			// full namespace-qualified class name; because no assembly name is given, Type.GetType
			// looks only in the calling assembly and the core library.
			switch (iSymbologyType)
			{
				case 120:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataCreator";
					break;
				
				case 131:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataCreator";
					break;
				
				case 132:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataCreator";
					break;
				
				case 133:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				
				case 134:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				
				case 506:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataCreator";
					break;
				
				case 507:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataCreator";
					break;
				
				case 508:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				
				case 509:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				
				case 510:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				
				case 13172839:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172840:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172837:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172838:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172867:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13173242:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13173244:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				// Two codes share this case, as they also do at the second combined case below.
				case 13172869:
				case 13173245:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13173243:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172868:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172870:
				case 13173246:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
				
				case 13172856:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.CompositeCreator";
					break;
			}
			
			BaseCode baseCode;
			Type tCreator;
			try
			{
				// A null name makes GetType throw ArgumentNullException. An unknown name makes
				// GetType return null, so CreateInstance throws. A type that does not implement
				// BaseCode fails the cast. Each of these goes to the catch.
				tCreator = Type.GetType(strClassName);
				baseCode = (BaseCode) System.Activator.CreateInstance(tCreator);
			}
			catch
			{
				baseCode = null;
				// Any failure, including an exception from the creator's constructor, is
				// swallowed, and the base factory's result for the same code is returned in its
				// place.
				baseCode = base.Create(iSymbologyType);
			}
			return baseCode;
		}
	}
}
