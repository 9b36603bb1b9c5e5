/*
 * Holds the state a window binds to for showing one error text and a list of error messages, and
 * notifies bound views when either property is replaced. Each setter stores its value and then
 * calls OnPropertyChanged, which invokes the handler chain held in _propertyChanged. The custom
 * event accessors add and remove handlers on that chain with a compare-and-swap retry loop rather
 * than a lock.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace yaanp.FunctionDialogs.ViewModels
{
	public class WindowListboxMessageBoxViewModel : INotifyPropertyChanged
	{
		private string _errorMessageText;
		/// <summary>
		/// Starts as null; assigning ErrorMessages swaps the whole list and notifies, but adding to
		/// the existing List&lt;string&gt; raises no notification.
		/// </summary>
		private List<string> _errorMessages;
		private PropertyChangedEventHandler _propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				PropertyChangedEventHandler propertyChangedEventHandler;
				// Take a snapshot of the handler chain, build the combined chain from it, and
				// publish it only if the field still holds the snapshot; otherwise retry with the
				// value CompareExchange returned, so concurrent subscriptions do not overwrite
				// each other.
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WindowListboxMessageBoxViewModel()
		{
			// Gives the bound text a non-null start value; _errorMessages stays null until
			// assigned.
			_errorMessageText = "";
		}

		public string ErrorMessageText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _errorMessageText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_errorMessageText = value;
				// Raised on every assignment, including one that sets the same string again.
				OnPropertyChanged("ErrorMessageText");
			}
		}

		public List<string> ErrorMessages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _errorMessages;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_errorMessages = value;
				OnPropertyChanged("ErrorMessages");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnPropertyChanged(string propertyName)
		{
			// With no subscribers the field is null and nothing is raised.
			if (this._propertyChanged != null)
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
