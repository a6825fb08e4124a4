namespace ZENRIVAN.Framework.Controls
{
	#region using
	using System;
	#endregion

	/// <summary>
	/// Event data for ViewStyleChangedEventHandler.
	/// </summary>
	public class ViewStyle_EventArgs : EventArgs
	{
	}
}
