/*
 * Dialog shown for an exception that lets the user close, continue, or mail a report. The caller
 * assigns AppException before showing it; the send handler reads that field, optionally checks for
 * a reply address, then sends and reports success or failure in a message box. Close and Continue
 * differ only in the dialog result they set, which the caller interprets.
 */
using System;
using System.Windows;
using Common.Net;

namespace yaanp.FunctionDialogs
{
	/// <summary>
	/// Interaction logic for WindowExceptionReport.xaml
	/// </summary>
	public partial class WindowExceptionReport
	{
		#region Public Properties

		public Exception AppException
		{
			get => _ex;
			set => _ex = value;
		}

		#endregion

		#region Fields

		private Exception _ex;

		#endregion

		#region Constructors and Destructors

		public WindowExceptionReport()
		{
			this.SetDefaultWindowSettings();
			InitializeComponent();

			// Starts null, so sending before an exception is assigned shows an error instead of
			// mailing.
			_ex = null;
		}

		#endregion

		#region Event Handling

		private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private void ButtonContinue_OnClick(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void ButtonSendReport_OnClick(object sender, RoutedEventArgs e)
		{
			string title;
			string text;
			string messageSendSuccess;
			string email;
			string messageSendError;
			string messageNoException;

			if (_ex == null)
			{
				title = Application.Current.Resources["lang_MessageBoxHeadlineSendException"].ToString();
				messageNoException = Application.Current.Resources["lang_MessageBoxTextNoException"].ToString();

				MessageBox.Show(this, messageNoException, title, MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			email = TextBoxEmail.Text.Trim();

			// An empty address prompts only when the checkbox is ticked; otherwise mail is sent
			// with whatever was typed, possibly empty.
			if (CheckBoxEmail.IsChecked == true)
			{
				if (email.Length == 0)
				{
					title = Application.Current.Resources["lang_MessageBoxHeadlineSendExceptionConfirm"].ToString();
					text = Application.Current.Resources["lang_MessageBoxTextNoEmailAddress"].ToString() +
						   "\r\n\r\n" +
						   Application.Current.Resources["lang_MessageBoxHeadlineSendExceptionConfirmText"].ToString();

					// Answering No aborts; Yes sends the report with an empty address.
					if (MessageBox.Show(this, text, title, MessageBoxButton.YesNo,
										MessageBoxImage.Question) == MessageBoxResult.No)
					{
						return;
					}
				}
			}

			try
			{
				Email.SendExceptionMail(email, _ex);

				title = Application.Current.Resources["lang_MessageBoxHeadlineOK"].ToString();
				messageSendSuccess = Application.Current.Resources["lang_MessageBoxTextSendExceptionSuccess"].ToString();

				MessageBox.Show(this, messageSendSuccess, title, MessageBoxButton.OK, MessageBoxImage.Information);
			}
			catch (Exception)
			{
				// Any failure from sending, or from loading the success texts, lands here and is
				// shown rather than rethrown.
				title = Application.Current.Resources["lang_MessageBoxHeadlineSendException"].ToString();
				messageSendError = Application.Current.Resources["lang_MessageBoxTextSendExceptionError"].ToString();

				MessageBox.Show(this, messageSendError, title, MessageBoxButton.OK,
								MessageBoxImage.Hand);
			}
		}
		#endregion
	}
}
