/*
 * WPF style selector that picks between two assignable styles by the IsObjective flag of a
 * CriterionOfFceSurvey item; any other item falls back to the base StyleSelector, which returns
 * null.
 */
using System.Windows;
using System.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs.Styles
{
	public class CriterionTypeStyle : StyleSelector
	{
		private System.Windows.Style _objectionStyle = null;

		private System.Windows.Style _subjectiveStyle = null;

		public override System.Windows.Style SelectStyle(object item, System.Windows.DependencyObject container)
		{
			if (item is CriterionOfFceSurvey)
			{
				if ((item as CriterionOfFceSurvey).IsObjective)
				{
					return this.ObjectionStyle;
				}
				// A null style is returned here if SubjectiveStyle was never assigned.
				return this.SubjectiveStyle;
			}
			return base.SelectStyle(item, container);
		}

		/// <summary>
		/// Both styles must be set, usually from XAML, before SelectStyle is called.
		/// </summary>
		public System.Windows.Style ObjectionStyle
		{
			get
			{
				return this._objectionStyle;
			}
			set
			{
				this._objectionStyle = value;
			}
		}

		public System.Windows.Style SubjectiveStyle
		{
			get
			{
				return this._subjectiveStyle;
			}
			set
			{
				this._subjectiveStyle = value;
			}
		}
	}
}
