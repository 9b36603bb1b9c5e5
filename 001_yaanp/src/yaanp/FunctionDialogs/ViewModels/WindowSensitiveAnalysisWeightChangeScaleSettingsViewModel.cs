/*
 * Holds the collection of StringTripleWithFlag rows that a settings window binds to, and notifies
 * views when the whole collection is replaced. The Strings setter stores the value and calls
 * OnPropertyChanged, which invokes the handlers in _propertyChanged. Those handlers are added and
 * removed through a compare-and-swap loop, so that concurrent subscribers do not overwrite each
 * other.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs.ViewModels
{
	public class WindowSensitiveAnalysisWeightChangeScaleSettingsViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Null until assigned; item-level changes show up through ObservableCollection's own
		/// CollectionChanged event, not through PropertyChanged here.
		/// </summary>
		private ObservableCollection<StringTripleWithFlag> _strings;
		private PropertyChangedEventHandler _propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Retry until CompareExchange confirms the field still held the snapshot that the
				// new chain was built from.
				PropertyChangedEventHandler propertyChangedEventHandler;
				PropertyChangedEventHandler propertyChangedEventHandler2 = this._propertyChanged;
				do
				{
					propertyChangedEventHandler = propertyChangedEventHandler2;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler, value);
					propertyChangedEventHandler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, propertyChangedEventHandler);
				}
				while ((object)propertyChangedEventHandler2 != propertyChangedEventHandler);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PropertyChangedEventHandler propertyChangedEventHandler;
				PropertyChangedEventHandler propertyChangedEventHandler2 = this._propertyChanged;
				do
				{
					propertyChangedEventHandler = propertyChangedEventHandler2;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler, value);
					propertyChangedEventHandler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, propertyChangedEventHandler);
				}
				while ((object)propertyChangedEventHandler2 != propertyChangedEventHandler);
			}
		}

		public ObservableCollection<StringTripleWithFlag> Strings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _strings;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_strings = value;
				// Raised on every assignment, including one that sets the same collection again.
				OnPropertyChanged("Strings");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnPropertyChanged(string propertyName)
		{
			// Without subscribers the field is null, and the call does nothing.
			if (this._propertyChanged != null)
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Leaves _strings null; the caller has to assign Strings before the window shows any rows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WindowSensitiveAnalysisWeightChangeScaleSettingsViewModel()
		{
		}
	}
}
