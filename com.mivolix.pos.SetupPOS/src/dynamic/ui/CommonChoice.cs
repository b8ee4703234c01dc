using System;
using System.Collections;
using com.mivolix.pos.SetupPOS.dynamic.data;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// Base class for choice widgets holding a list of items.
	/// </summary>
	
	internal abstract class CommonChoice
	{
		protected ChoiceItemList objItems = new ChoiceItemList();

		/// <summary>
		/// this function fills the combobox with the
		/// values read from xml file.
		/// </summary>
		/// <param name="objItem">Item object</param>
		/// <returns>Unique ID </returns>
		internal int Add(Item objItem)
		{
			// Device-class items are dropped (returning -1, like an unlabelled item) when they
			// carry no actions, so the list never offers a device entry that would do nothing.
			if(objItem.Value =="PosPrinter"
				|| objItem.Value == "LineDisplay"
				|| objItem.Value == "CashDrawer"
				|| objItem.Value == "Micr"
				|| objItem.Value == "CheckScanner"
				|| objItem.Value == "Msr"
				|| objItem.Value == "Keylock"
				|| objItem.Value == "Scanner")
			{
				if(objItem.ListOfActions.Count == 0)
				{
					return -1;
				}
			}
			// The returned index is the item's position in objItems, which must match the widget's
			// row index for selection to line up.
			int i = objItems.AddItem(objItem);

			// Add the label only when the item was accepted
			if(i != -1)
			{
				AddString(objItem.Label);
			}

			return i;
		}

		/// <summary>
		/// this function empties the list along with the
		/// contents in the widget.
		/// </summary>
		internal void Empty()
		{
			objItems.Clear();
			// Regenerate rebuilds the widget rows from objItems, keeping rows and items
			// index-aligned after the change.
			Regenerate();
		}

		/// <summary>
		/// this function removes a specific item in the list.
		/// </summary>
		/// <param name="objItem">Item to be removed</param>
		internal void Remove(Item objItem)
		{
			// Removing shifts the index of every later item down by one; indexes returned earlier
			// by Add are stale afterwards.
			objItems.RemoveItem(objItem);
			Regenerate();
		}
		#region abstract_methods

		internal abstract bool Visible
		{
			get;
			set;
		}
		internal abstract bool Enabled
		{
			get;
			set;
		}

		internal abstract void Unload();

		/// <summary>
		/// selects the item of the dropdown specified by the Item object
		/// </summary>
		/// <param name="objItem">Item object to be selected</param>
		internal abstract void Select(Item objItem);

		protected abstract void AddString(String strLabel);

		protected abstract void Regenerate();
		#endregion

		/// <summary>
		/// internal class to hold the list of items in the combobox
		/// </summary>
		protected class ChoiceItemList
		{
			private ArrayList listofItems = new ArrayList();

			/// <summary>
			/// constructor
			/// </summary>
			internal ChoiceItemList()
			{
				Clear();
			}

			/// <summary>
			/// clear the list.
			/// </summary>
			internal void Clear()
			{
				listofItems.Clear();
			}

			/// <summary>
			/// add a new item with its label to list.
			/// </summary>
			/// <param name="objItem">item to be added.</param>
			/// <returns>uniqueid of item just added</returns>
			internal int AddItem(Item objItem)
			{
				// Items with an empty label are rejected with -1 rather than stored.
				if(objItem.Label.Length == 0)
				{
					return -1;
				}
				listofItems.Add(objItem);
				// The index is only valid until an earlier item is removed; e.g. adding to a list
				// of 3 returns 3, which becomes 2 after removing item 0.
				return listofItems.Count - 1;
			}

			/// <summary>
			/// removes an item from the list.
			/// </summary>
			/// <param name="objItem">the item to be removed</param>
			/// <returns>the unique id of the item removed.</returns>
			internal int RemoveItem(Item objItem)
			{
				int i = this[objItem];
				if(i != -1)
				{
					listofItems.RemoveAt(i);
				}
				return i;
			}

			/// <summary>
			/// returns the label of the item denoted by its unique id.
			/// </summary>
			/// <param name="iIndex">uniqueid of the item</param>
			/// <returns>the label for the item denoted by the unique id.</returns>
			internal string GetLabel(int iIndex)
			{
				Item objItem = this[iIndex];
				if(objItem == null)
					return null;
				return objItem.Label;
			}

			/// <summary>
			/// returns the value (of the xml attribute) of the item
			/// specified by the unique id
			/// </summary>
			/// <param name="iIndex">unique id of the item</param>
			/// <returns>the value of the xml attribute </returns>
			internal string GetValue(int iIndex)
			{
				Item objItem = this[iIndex];
				if(objItem == null)
					return null;
				return objItem.Value;
			}

			/// <summary>
			/// overloaded Indexer
			/// </summary>
			internal Item this[int iIndex]
			{
				get
				{
					// Out-of-range indexes, including -1 for no selection, yield null instead of
					// throwing.
					if(iIndex < 0 || iIndex >= listofItems.Count)
						return null;
					return listofItems[iIndex] as Item;
				}
			}

			/// <summary>
			/// Lookup uses the list's equality, so the first equal item wins if duplicates were
			/// added.
			/// </summary>
			internal int this[Item objItem]
			{
				get
				{
					if(listofItems.Contains(objItem))
						return listofItems.IndexOf(objItem);
					return -1;
				}
			}
			internal int Count
			{
				get
				{
					return listofItems.Count;
				}
			}
		}
	}
}
