/*
 * Sorts device entries for a tree view by turning each one into a TreePath through a subclass's
 * GetLeaf and comparing the paths level by level. Subclass constructors fill m_aastrPriority,
 * which lets fixed lists override alphabetical order at given depths. The Comparator property
 * picks the subclass from the persisted View.Option setting.
 */
using System;
using System.Collections;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.tree
{
	internal abstract class TreeComparator:IComparer
	{
        /// <summary>
        /// Raw, non-localized interface names, matched exactly and case-sensitively. "Unknown" is
        /// absent, so it counts as invalid.
        /// </summary>
        protected internal static readonly string[] m_astrInterfaces = new string[]{"Serial", "Parallel", "USB", "Keyboard", "Ethernet", "Wireless", "Bluetooth"};
		
		/// <summary>
		/// Indexed first by path depth, then by preference: at a depth where two paths differ, a
		/// name earlier in the inner array sorts first. Depths past its length fall back to string
		/// comparison.
		/// </summary>
		protected internal string[][] m_aastrPriority;
		
		
		abstract internal TreePath GetLeaf(Entry objEntry);
		
		/// <summary>
		/// Builds a new localized array on every read, in device-type priority order. It is null if
		/// a lookup throws.
		/// </summary>
		protected static string[] Devices
		{
			get
			{
                string[] deviceNames = null;
				
				// Localize the column data in advance.
                Localize localize = Localize.Instance;
				try
				{
                    deviceNames = new string[] { 
						localize.GetString("PosPrinter"), 
						localize.GetString("LineDisplay"), 
						localize.GetString("CashDrawer"), 
						localize.GetString("Micr"), 
						localize.GetString("CheckScanner"), 
						localize.GetString("Msr"), 
						localize.GetString("Keylock"), 
						localize.GetString("Scanner"), 
						localize.GetString("HardTotals"), 
						localize.GetString("BumpBar"), 
						localize.GetString("CashChanger"), 
						localize.GetString("Cat"), 
						localize.GetString("CoinDispenser"), 
						localize.GetString("FiscalPrinter"), 
						localize.GetString("PinPad"), 
						localize.GetString("POSKeyboard"), 
						localize.GetString("RemoteOrderDisplay"), 
						localize.GetString("Scale"), 
						localize.GetString("SignatureCapture"), 
						localize.GetString("ToneIndicator"),
						localize.GetString("ElectronicJournal")};
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}
				finally
				{
                    localize.Release();
				}
				
				return deviceNames;
			}
			
		}
		
		/// <summary>
		/// Returns the comparator.
		/// </summary>
		/// <returns> the comparator
		/// </returns>
		internal static TreeComparator Comparator
		{
			get
			{
				// The mode of device list sorting is
                // persisted as the option key 'View.Option'
                // The default value for this mode is DevCat.
                string strView = "DevCat";
				
                SetupPOSProps props = SetupPOSProps.Instance;
				try
				{
                    strView = props.GetString("View.Option");
				}
				catch (SetupPOSException e)
				{
					Log.Ignore(e);
					
					// Ignore, as we use the default value
				}
                finally
                {
                    props.Release();
                }
				
                // Any value other than Alphabetic or Connection, including the default, yields
                // DevCatComparator. A new comparator is created on each read.
                if ("Alphabetic".Equals(strView))
                {
                    return new AlphabeticComparator();
				}
                else if ("Connection".Equals(strView))
				{
					return new ConnectionComparator();
				}
				else
				{
					// Equals DevCat case.
					return new DevCatComparator();
				}
			}
			
		}
		
		public virtual int Compare(object objObject1, object objObject2)
		{
			TreePath objPath1 = null;
			TreePath objPath2 = null;
			
			// GetLeaf is rerun for every comparison. A TreePath is used as is, and any other type
			// throws.
			if (objObject1 is Entry)
			{
				objPath1 = GetLeaf((Entry) objObject1);
			}
			else
			{
				// Just in case
				if (objObject1 is TreePath)
					objPath1 = (TreePath) objObject1;
				else
					throw new System.InvalidCastException("Invalid types");
			}
			
			if (objObject2 is Entry)
			{
				objPath2 = GetLeaf((Entry) objObject2);
			}
			else
			{
				// Just in case
				if (objObject2 is TreePath)
					objPath2 = (TreePath) objObject2;
				else
					throw new System.InvalidCastException("Invalid types");
			}
			
			int iMin = System.Math.Min(objPath1.Size, objPath2.Size);
            for (int i = 0; i < iMin; i++)
            {
                if (!objPath1.GetDisplayName(i).Equals(objPath2.GetDisplayName(i)))
                {
                    int cmp;
                    // Only the first differing depth decides. With Serial before USB at depth 1,
                    // comparing USB to Serial matches Serial at j=0 on the second path and returns
                    // 1. A listed name also beats an unlisted one.
                    if (i < m_aastrPriority.Length)
                    {
                        for (int j = 0; j < m_aastrPriority[i].Length; j++)
                        {
                            if (objPath1.GetDisplayName(i).Equals(m_aastrPriority[i][j]))
                            {
                                return -1;
                            }
                            else if (objPath2.GetDisplayName(i).Equals(m_aastrPriority[i][j]))
                            {
                                return 1;
                            }
                        }
                    }

                    // Neither name is listed, so a case-sensitive culture comparison decides, with
                    // CompareTo as the tie-break when it reports equal.
                    cmp = System.String.Compare(objPath1.GetDisplayName(i), objPath2.GetDisplayName(i), false);
                    if(cmp == 0)
                        return objPath1.GetDisplayName(i).CompareTo(objPath2.GetDisplayName(i));
                    else
    					return cmp;
    			}
            }

			// All shared levels match, so the shorter path, being a prefix, sorts first: [port,
			// USB] comes before [port, USB, X].
			if (objPath1.Size < objPath2.Size)
				return -1;
			else if (objPath1.Size > objPath2.Size)
				return 1;
			else
				return 0;
		}
		
		/// <summary>
		/// Linear search. Null or any name not in m_astrInterfaces gives false.
		/// </summary>
		protected internal virtual bool IsValidInterface(string strInterface)
		{
			bool blnFound = false;
			for (int i = 0; i < m_astrInterfaces.Length; i++)
			{
				if (m_astrInterfaces[i].Equals(strInterface))
				{
					blnFound = true;
					break;
				}
			}
			
			return blnFound;
		}
		
		/* End TreeComparator */
	}
}
