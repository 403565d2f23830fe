using System.Windows;
using System.Windows.Media;
using Privevex.Noah.InternalComponents.Extentions;

//Using "MessageBox" create ambiguity with type defined in this namespace = namespace of current MessageBox

namespace Privevex.Noah.JournalModule.Modules.View.Windows
{
	/// <summary>
	/// Interaction logic for SaveOrDiscardMessageBox.xaml
	/// </summary>
	public partial class SaveOrDiscardMessageBox : Window
	{
		/// <summary>
		/// Type of the message box button pressed by the user.
		/// </summary>
		public enum Results
		{
			OK,
			Discard,
			Cancel
		}

		/// <summary>
		/// Initialize a new instance of the <see cref="SaveOrDiscardMessageBox"/> class.
		/// </summary>
		public SaveOrDiscardMessageBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The selected result.
		/// </summary>
		public Results? Result { get; private set; }

		/// <summary>
		/// Builds, shows and waits for the dialog. Only the Question icon gets an image; other
		/// icons leave it blank.
		/// </summary>
		public static Results ShowDialog(string titleText, string captionText, string messageText,
				string okText, string discardText, string cancelText, MessageBoxImage icon)
		{
			SaveOrDiscardMessageBox mbox = new SaveOrDiscardMessageBox();

			mbox.Title = titleText;

			mbox.MessageTextBox.Text = messageText;
			mbox.CaptionTextBlock.Text = captionText;

			mbox.OKButton.Content = okText;
			mbox.DiscardButton.Content = discardText;
			mbox.CancelButton.Content = cancelText;

			mbox.imgIcon.Source = GetSystemImage(icon);

			mbox.ShowDialog();

			// Closing the window without a button leaves Result null, which is reported as Cancel.
			return mbox.Result ?? Results.Cancel;
		}

		/// <summary>
		/// Get an image source matching the given system icon.
		/// </summary>
		/// <param name="icon">The requested system icon.</param>
		/// <returns>The image source, if any.</returns>
		private static ImageSource GetSystemImage(MessageBoxImage icon)
		{
			switch (icon)
			{
				case MessageBoxImage.Question:
					return System.Drawing.SystemIcons.Question.ToImageSource();
				default:
					return null;
			}
		}

		/// <summary>
		/// Event handler for the "OK" button.
		/// </summary>
		private void ok_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the modal window. Result is still set in time, because
			// ShowDialog returns only after this handler finishes.
			this.DialogResult = true;
			Result = Results.OK;
		}

		/// <summary>
		/// Event handler for the "Cancel" button
		/// </summary>
		private void cancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			Result = Results.Cancel;
		}

		/// <summary>
		/// Event handler for the "Discard" button.
		/// </summary>
		private void discard_Click(object sender, RoutedEventArgs e)
		{
			// Discard also sets DialogResult to false, so callers must check Result rather than
			// the bool to tell Discard from Cancel.
			Result = Results.Discard;
			this.DialogResult = false;
		}
	}
}
