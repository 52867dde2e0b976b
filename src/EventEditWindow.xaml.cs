/*
 * Code-behind for a modal dialog. OK and Return set DialogResult to true, Cancel and Escape set it
 * to false, and each then closes the window. Checking the sync box disables and dims the
 * frame-number box, and unchecking it restores the box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENMETEC
{
	/// <summary>
	/// EventEditWindow.xaml の相互作用ロジック
	/// </summary>

	public partial class EventEditWindow : Window
	{
		public EventEditWindow()
		{
			InitializeComponent();
		}

		private void OnChecked_IsSync(object sender, RoutedEventArgs e)
		{
			TextBox_FrameNumber.IsEnabled = false;
			TextBox_FrameNumber.Opacity = 0.5;
		}

		private void OnUnchecked_IsSync(object sender, RoutedEventArgs e)
		{
			TextBox_FrameNumber.IsEnabled = true;
			TextBox_FrameNumber.Opacity = 1;
		}

		private void OnClick_OK(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void OnClick_Cancel(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		/// <summary>
		/// Handling keys in the preview phase catches Return and Escape before a focused text box
		/// can, so either key closes the dialog from any control.
		/// </summary>
		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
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
