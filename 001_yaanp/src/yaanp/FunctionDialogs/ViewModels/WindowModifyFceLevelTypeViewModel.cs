/*
 * Holds the state a window binds to for editing a collection of AFceLevel items, along with a flag
 * that tells whether anything was changed. Setting Dirty or FceLevels stores the value and then
 * raises PropertyChanged through OnPropertyChanged. Handlers are added to and removed from
 * _propertyChanged by a compare-and-swap loop that retries when another thread changed the chain
 * first.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs.ViewModels
{
	public class WindowModifyFceLevelTypeViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// False by default, and only changes when a caller assigns Dirty; no member here sets it.
		/// </summary>
		private bool _dirty;
		/// <summary>
		/// Replacing the collection raises FceLevels; adding to or removing from it raises the
		/// collection's own CollectionChanged instead.
		/// </summary>
		private ObservableCollection<AFceLevel> _fceLevels;
		private PropertyChangedEventHandler _propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				PropertyChangedEventHandler propertyChangedEventHandler;
				// Removal retries the same way as add: rebuild the chain from the latest snapshot
				// until CompareExchange confirms no concurrent change intervened.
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

		public bool Dirty
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _dirty;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_dirty = value;
				// Notifies even when the new value equals the old one.
				OnPropertyChanged("Dirty");
			}
		}

		public ObservableCollection<AFceLevel> FceLevels
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fceLevels;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fceLevels = value;
				OnPropertyChanged("FceLevels");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnPropertyChanged(string propertyName)
		{
			if (this._propertyChanged != null)
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Leaves _fceLevels null and _dirty false; callers assign them after construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WindowModifyFceLevelTypeViewModel()
		{
		}
	}
}
