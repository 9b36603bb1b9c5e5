/*
 * WPF style selector that picks FlagedStyle or NormalStyle according to the Flaged property of a
 * StringTripleWithFlag item; any other item falls back to the base selector, which returns null.
 */
using System.Windows;
using System.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs.Styles
{
	public class IntergrateScoreStyle : StyleSelector
	{
		private System.Windows.Style _flagedStyle = null;

		private System.Windows.Style _normalStyle = null;

		public override System.Windows.Style SelectStyle(object item, System.Windows.DependencyObject container)
		{
			if (item is StringTripleWithFlag)
			{
				if ((item as StringTripleWithFlag).Flaged)
				{
					return this.FlagedStyle;
				}
				// A null style is returned here if NormalStyle was never assigned.
				return this.NormalStyle;
			}
			return base.SelectStyle(item, container);
		}

		/// <summary>
		/// Both styles must be assigned before items are styled.
		/// </summary>
		public System.Windows.Style FlagedStyle
		{
			get
			{
				return this._flagedStyle;
			}
			set
			{
				this._flagedStyle = value;
			}
		}

		public System.Windows.Style NormalStyle
		{
			get
			{
				return this._normalStyle;
			}
			set
			{
				this._normalStyle = value;
			}
		}
	}
}
