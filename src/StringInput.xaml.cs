/*
 * Provides a text-prompt dialog. Initialize sets the owner, position, title, message and starting
 * text before the dialog is shown. On load, the text is selected and focused so that typing
 * replaces it. OK and Return set DialogResult to true, Cancel and Escape set it to false, and
 * GetValue returns the current text.
 */
using System.Windows;
using System.Windows.Input;

namespace RENMETEC
{
	/// <summary>
	/// StringInput.xaml の相互作用ロジック
	/// </summary>

	public partial class StringInput : Window
	{
		public StringInput()
		{
			InitializeComponent();
		}

		public void Initialize(Window parent, string message, string title, string first_value, double left, double top)
		{
			Owner = parent;
			Left = left;
			Top = top;
			StringInputText.Text = first_value;
			Title = title;
			StringInputMessage.Text = message;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			StringInputText.SelectAll();
			StringInputText.Focus();
		}

		private void OnClick_StringInputOK(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void OnClick_StringInputCancel(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		/// <summary>
		/// Reads the live text box, so it returns the edited text even after Cancel.
		/// </summary>
		public string GetValue()
		{
			return StringInputText.Text;
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				DialogResult = true;
				Close();
			}
			else if (e.Key == Key.Escape)
			{
				DialogResult = false;
				Close();
			}
		}
	}
}
