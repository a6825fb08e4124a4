/*
 * Designer collection editor that creates each new Item by adding it directly to the edited Bar's
 * Items collection.
 */
#region using

using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

#endregion

namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	public class ItemsCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public ItemsCollectionEditor(System.Type type) : base(type){}

		protected override object CreateInstance(Type itemType)
		{
			object oItem = null;
			// Any other requested type yields null.
			if( itemType == typeof(Item))
				oItem = ((Bar)this.Context.Instance).Items.Add("bar Item", -1);			
			return oItem;
		}
	}
}
