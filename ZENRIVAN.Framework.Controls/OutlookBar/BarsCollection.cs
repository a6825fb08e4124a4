/*
 * A typed list of Bar objects. Add builds the Bar from a caption, and IndexOf gives -1 for a bar
 * that is not held.
 */
namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	#region using
	using System.Collections;
	#endregion

	public class BarsCollection : CollectionBase
	{
		public Bar this[int index]
		{
			get { return (Bar)List[index]; }
		}

		public Bar Add(string caption)
		{
			Bar bar = new Bar(caption);
			List.Add(bar);
			return bar;
		}

		public int IndexOf(Bar bar)
		{
			return List.IndexOf(bar);
		}
	}
}
