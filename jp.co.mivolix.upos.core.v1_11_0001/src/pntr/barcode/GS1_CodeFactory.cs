namespace jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode {
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;

	using System;
	
	/// <summary>
	/// Tries the GS1 DataBar, stacked and composite creators first and falls back to the base
	/// factory for every other symbology.
	/// </summary>
	public class GS1_CodeFactory : CodeFactory {
		public override BaseCode Create(int iSymbologyType) {

			// Left null for unlisted types; GetType then throws on the null name, which sends
			// control to the base factory fallback.
			String strClassName = null;
			//Judge the Class to create
			switch (iSymbologyType)
			{

				// GS1_128
				case 120:											// 120:GS1-128
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataCreator";
					break;
				case 131:								// 131: GS1 DataBar OmniDirectional (formerly RSS-14)
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataCreator";
					break;
				case 132:									// 132: GS1 DataBar Truncated (formerly RSS-14 Truncated)
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataCreator";
					break;
				case 133:										// 133: GS1 DataBar Stacked (formerly RSS-14 Stacked)
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				case 134:						// 134: GS1 DataBar Stacked OmniDirectional (formerly RSS-14 Stacked OmniDirectional)
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				case 506:										// 506: GS1 DataBar Limited
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataCreator";
					break;
				case 507:										// 507: GS1 DataBar Expanded
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataCreator";
					break;
				case 508:								// 508: GS1 DataBar Expanded Stacked
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				// 509 and 510 carry no label but use the stacked creator like the other stacked
				// variants.
				case 509:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataStackedCreator";
					break;
				case 510:
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.GS1DataStackedCreator";
					break;

				// CC-A
				case 13172839:											// 13172839: UPC-A
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13172840:											// 13172840: UPC-E
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13172837:											// 13172837: EAN8
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13172838:											// 13172838: EAN13
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13172867:									// 13172867: GS1-128
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13173242:					// 13173242: GS1 DataBar OmniDirectional
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13173244:							// 13173244: GS1 DataBar Limited
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				// Case labels falling through share one creator.
				case 13172869:							// 13172869: GS1 DataBar Extended/ GS1 DataBar Extended Stacked
				case 13173245:					// 13173245: GS1 DataBar Extended Stacked Omnidirectional
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13173243:							// 13173243: GS1 DataBar Truncate
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13172868:							// 13172868: GS1 DataBar Stacked
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;
				case 13172870:				// 13172870: GS1 DataBar Stacked Omnidirectional
				case 13173246:				// 13173246: GS1 DataBar Expanded Stacked Linear
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;

				// CC-B
				case 13172856:									// 13172856: GS1-128
					strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.CompositeCreator";
					break;

			}

			BaseCode clsBase;

			try
			{
				// The full namespace is part of the string, so renaming the namespace silently
				// routes these types to the fallback.
				Type t = System.Type.GetType(strClassName);
				clsBase = (BaseCode)System.Activator.CreateInstance(t);
			}
			catch
			{
				// Any failure, including an unlisted type or an unloadable class, defers to the
				// base factory, so its result (possibly null) is returned instead.
				clsBase = base.Create(iSymbologyType);
			}

			return clsBase;
		}
	}
}
