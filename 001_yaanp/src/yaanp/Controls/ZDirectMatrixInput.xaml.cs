/*
 * A WPF user control that shows one bordered row for each entry in ElementWeights, and each row
 * holds a DirectInputItemCtrl for entering one weight. Assigning ElementWeights rebuilds the grid
 * and raises the bubbling ElementWeightsUpdated event. When a row starts editing, every other row
 * stops editing and the control re-raises BeginEdit. When a row finishes editing with a valid
 * value, the control re-raises EndEdit with the edited weight and moves editing to the next row,
 * wrapping to the first. Each row's index travels in its Tag as a RowColumn, which the edit
 * handlers use to look up the matching entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.Controls
{
	/// <summary>
	/// Interaction logic for ZDirectMatrixInput.xaml
	/// </summary>
	public partial class ZDirectMatrixInput : UserControl
	{
		#region Private variables

		/// <summary>
		/// Row controls in display order; index i here matches the row number in the control's Tag
		/// and index i in _elementWeights.
		/// </summary>
		private List<DirectInputItemCtrl> _inputCtrls = new List<DirectInputItemCtrl>();
		/// <summary>
		/// Elements in row order, filled during each rebuild; EndEdit reads Id and Text from it and
		/// SetValues writes weights into it.
		/// </summary>
		private List<ElementWeight> _elementWeights = new List<ElementWeight>();
		/// <summary>
		/// The default value is a single empty list object shared by every instance; changes go
		/// through the callback below.
		/// </summary>
		public static readonly DependencyProperty ElementWeightsProperty =
			DependencyProperty.Register("ElementWeights", typeof(List<ElementWeight>), typeof(ZDirectMatrixInput),
				new FrameworkPropertyMetadata(new List<ElementWeight>(), ElementWeightsPropertyChangedCallback));
		public static readonly RoutedEvent ElementWeightsUpdatedEvent =
			EventManager.RegisterRoutedEvent("ElementWeightsUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<List<ElementWeight>>), typeof(ZDirectMatrixInput));
		public static readonly RoutedEvent BeginEditEvent =
			EventManager.RegisterRoutedEvent("BeginEdit", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ZDirectMatrixInput));
		public static readonly RoutedEvent EndEditEvent =
			EventManager.RegisterRoutedEvent("EndEdit", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ZDirectMatrixInput));
		#endregion
		#region Public properties
		[System.ComponentModel.Description("Get or set the pairwise values.")]
		[System.ComponentModel.Category("Judgement Matrix Properties")]
		public List<ElementWeight> ElementWeights
		{
			get => (List<ElementWeight>)GetValue(ElementWeightsProperty);
			set
			{
				SetValue(ElementWeightsProperty, value);
				// The grid is rebuilt here and also in the property-changed callback, so a value
				// set by binding or SetValue rebuilds the rows as well.
				InitCtrlByElements();
			}
		}

		/// <summary>
		/// WPF calls this only when the stored value changes, so assigning the same list instance
		/// again rebuilds through the CLR setter alone and raises no ElementWeightsUpdated.
		/// </summary>
		private static void ElementWeightsPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
		{
			if (null == sender) return;
			if (sender is ZDirectMatrixInput)
			{
				(sender as ZDirectMatrixInput).InitCtrlByElements();
				(sender as ZDirectMatrixInput).OnElementWeightsUpdated((List<ElementWeight>)arg.OldValue, (List<ElementWeight>)arg.NewValue);
			}
		}

		[System.ComponentModel.Description("Occurs after the elements weight propertie updated!")]
		public event RoutedPropertyChangedEventHandler<List<ElementWeight>> ElementWeightsUpdated
		{
			add { AddHandler(ElementWeightsUpdatedEvent, value); }
			remove { RemoveHandler(ElementWeightsUpdatedEvent, value); }
		}
		protected virtual void OnElementWeightsUpdated(List<ElementWeight> oldValue, List<ElementWeight> newValue)
		{
			RoutedPropertyChangedEventArgs<List<ElementWeight>> args = new RoutedPropertyChangedEventArgs<List<ElementWeight>>(oldValue, newValue, ElementWeightsUpdatedEvent);
			RaiseEvent(args);
		}
		public event RoutedPropertyChangedEventHandler<object> BeginEdit
		{
			add { AddHandler(BeginEditEvent, value); }
			remove { RemoveHandler(BeginEditEvent, value); }
		}
		public void OnBeginEdit(object oldValue, object newValue)
		{
			RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, BeginEditEvent);
			RaiseEvent(args);
		}
		public event RoutedPropertyChangedEventHandler<object> EndEdit
		{
			add { AddHandler(EndEditEvent, value); }
			remove { RemoveHandler(EndEditEvent, value); }
		}
		public void OnEndEdit(object oldValue, object newValue)
		{
			RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, EndEditEvent);
			RaiseEvent(args);
		}
		#endregion
		public ZDirectMatrixInput()
		{
			InitializeComponent();
		}
		#region Private Methods

		/// <summary>
		/// A null list leaves the current rows in place; otherwise the old rows are discarded and
		/// one 26-pixel row is built per element, so three elements give rows 0 to 2 with tags
		/// (0,0), (1,0) and (2,0).
		/// </summary>
		private void InitCtrlByElements()
		{
			if (ElementWeights == null) return;
			GridMain.RowDefinitions.Clear();
			GridMain.Children.Clear();
			_inputCtrls.Clear();
			_elementWeights.Clear();
			int i = 0;
			foreach (ElementWeight ele in ElementWeights)
			{
				RowDefinition rd = new RowDefinition();
				rd.Height = new GridLength(26);
				GridMain.RowDefinitions.Add(rd);
			}
			i = 0;

			foreach (ElementWeight ele in ElementWeights)
			{
				Border bd = new Border();
				// The first row has no top edge; each later row draws all four edges.
				if (i == 0)
					bd.BorderThickness = new Thickness(1, 0, 1, 1);
				else
					bd.BorderThickness = new Thickness(1, 1, 1, 1);
				bd.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

				DirectInputItemCtrl re = new DirectInputItemCtrl();
				re.ElementId = ele.Id;
				re.TextName = ele.Text;
				re.Value = ele.Weight;
				re.Tag = new RowColumn(i, 0);

				re.BeginEdit += Dic_BeginEdit;
				re.EndEdit += Dic_EndEdit;

				GridMain.Children.Add(bd);
				Grid.SetRow(bd, i);
				GridMain.Children.Add(re);
				Grid.SetRow(re, i);

				_inputCtrls.Add(re);
				_elementWeights.Add(ele);
				i++;
			}
		}
		/// <summary>
		/// A value below zero or within 0.00001 of zero, such as -2 or 0, is replaced by the old
		/// value and the method returns, so no EndEdit is raised and focus stays put.
		/// </summary>
		private void Dic_EndEdit(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (sender is DirectInputItemCtrl)
			{
				DirectInputItemCtrl Ctrl = (DirectInputItemCtrl)sender;
				if ((double)e.NewValue < 0 || Math.Abs((double)e.NewValue) < 0.00001d)
				{
					Ctrl.SetValue((double)e.OldValue);
					return;
				}
				if (((DirectInputItemCtrl)sender).Tag != null)
				{
					RowColumn tag = (RowColumn)((DirectInputItemCtrl)sender).Tag;
					// The event carries a new ElementWeight built from the row's Id and Text with
					// the entered weight, passed as both old and new value.
					ElementWeight edited = new ElementWeight(_elementWeights[tag.Row].Id, _elementWeights[tag.Row].Text, (double)e.NewValue);
					OnEndEdit(edited, edited);
					int nextTag = -1;
					// With three rows, finishing row 1 activates row 2, and finishing row 2 wraps
					// to row 0.
					if (tag.Row == _inputCtrls.Count - 1)
						nextTag = 0;
					else nextTag = tag.Row + 1;
					_inputCtrls[nextTag].ActiveEdit();
				}
			}
		}
		/// <summary>
		/// Only one row edits at a time: every row except the sender is told to end editing before
		/// BeginEdit is re-raised with the sender's new value.
		/// </summary>
		private void Dic_BeginEdit(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (sender is DirectInputItemCtrl)
			{
				DirectInputItemCtrl Ctrl = (DirectInputItemCtrl)sender;
				if (Ctrl.Tag != null)
				{
					RowColumn rc = (RowColumn)Ctrl.Tag;
					int count = 0;
					foreach (DirectInputItemCtrl r in _inputCtrls)
					{
						if (count != rc.Row)
						{
							r.EndEditManual();
						}
						count++;
					}

					double valueCtrl = (double)e.NewValue;
					OnBeginEdit(valueCtrl, valueCtrl);
				}
			}
		}
		#endregion
		public void SetValues(List<double> values)
		{
			// Values apply only when there is exactly one per displayed row, matched by position;
			// otherwise nothing changes.
			if (values == null || (values.Count != _inputCtrls.Count))
				return;
			for (int i = 0; i < values.Count; i++)
			{
				_inputCtrls[i].SetValue(values[i]);
				// Keeps the stored weights in step with the displayed values.
				_elementWeights[i].Weight = values[i];
			}
		}
		/// <summary>
		/// Only the displayed rows and the internal lists are emptied; the ElementWeights property
		/// still holds its list.
		/// </summary>
		public void ClearMatrix()
		{
			GridMain.RowDefinitions.Clear();
			GridMain.Children.Clear();
			_inputCtrls.Clear();
			_elementWeights.Clear();
		}
	}
}
