/*
 * Action that collects Item children and, on Execute, adds each one to the UI object named by its
 * ID in the order they were added, then refreshes that object once.
 */
using System.Collections;

namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.dynamic.data;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal class ActionAdd : Action
	{
		public ActionAdd() : base()
		{
		}

		/// <summary>
		/// Calls base first so a UIParent child is still captured.
		/// </summary>
		public override void Add(Element objNew)
		{
			base.Add(objNew);
			if (objNew is Item)
			{
				m_listOfItems.Add((Item)objNew);
			}
		}

		public override void Execute()
		{
			UIObject objChildUIObject = GetObject(m_strID);
			foreach (Item objItem in m_listOfItems)
			{
				objChildUIObject.Add( objItem );
			}
			objChildUIObject.Refresh();
		}

		public String GetUIObjectID(){
			return this.m_strID;
		}

		public ArrayList GetListAddedItems(){
			return m_listOfItems;
		}

		private ArrayList m_listOfItems = new ArrayList();

	}
}
