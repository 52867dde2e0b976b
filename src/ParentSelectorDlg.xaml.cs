/*
 * Lets the user choose a parent name or detach. Initialize fills the combo box and preselects the
 * current parent, and the detach check box disables the combo. OK or Return records Result and
 * NewParent, which is empty when detached. Cancel or Escape sets only Result to CANCEL and leaves
 * NewParent as it was.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENMETEC
{
	/// <summary>
	/// ParentSelectorDlg.xaml の相互作用ロジック
	/// </summary>
	public partial class ParentSelectorDlg : Window
	{
		public ParentSelectorDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// First resets the combo to enabled, then selects the entry equal to current_parent; if
		/// several names match, the last match wins.
		/// </summary>
		public void Initialize(System.Collections.Generic.List<string> a_parent_names, string current_parent)
		{
			ParentCombo.IsEnabled = true;
			ParentCombo.Opacity = 1;
			int i = 0;
			ParentCombo.Items.Clear();
			foreach (string name in a_parent_names)
			{
				ParentCombo.Items.Add(name);
				if (current_parent == name)
				{
					ParentCombo.SelectedIndex = i;
				}
				++i;
			}

			// 親がない場合
			if (current_parent == "" || ParentCombo.Items.Count == 0)
			{
				// Reached when current_parent is empty or the list is empty; detach mode is forced
				// even if a name matched.
				ParentCombo.IsEnabled = false;
				ParentCombo.Opacity = 0.5;
				CheckBox_Detach.IsChecked = true;
			}
			else
			{
				CheckBox_Detach.IsChecked = false;
				// A non-empty current_parent with no match falls back to the first entry: names
				// [A, B] with current C select A.
				if (ParentCombo.SelectedIndex < 0)
				{
					ParentCombo.SelectedIndex = 0;
				}
			}
		}

		private void OnClick_Detach(object sender, RoutedEventArgs e)
		{
			if (CheckBox_Detach.IsChecked == true)
			{
				ParentCombo.IsEnabled = false;
				ParentCombo.Opacity = 0.5;
			}
			else
			{
				if (ParentCombo.Items.Count > 0)
				{
					ParentCombo.IsEnabled = true;
					ParentCombo.Opacity = 1;
					ParentCombo.SelectedIndex = 0;
				}
				else
				{
					// With no names to choose from, unticking detach is undone at once, so OK
					// never reads from an empty combo.
					CheckBox_Detach.IsChecked = true;
					ParentCombo.IsEnabled = false;
					ParentCombo.Opacity = 0.5;
				}
			}
		}

		private void OnClick_OK(object sender, RoutedEventArgs e)
		{
			Result = RESULT.OK;
			// When detach is off, Initialize or OnClick_Detach has set SelectedIndex to at least
			// 0, and this index read depends on that.
			NewParent = CheckBox_Detach.IsChecked.Value ? "" : ParentCombo.Items[ParentCombo.SelectedIndex].ToString();
			Close();
		}

		private void OnClick_Cancel(object sender, RoutedEventArgs e)
		{
			Result = RESULT.CANCEL;
			Close();
		}

		/// <summary>
		/// Starts empty and is written only on OK or Return.
		/// </summary>
		public string NewParent = "";

		public RESULT Result;

		public enum RESULT
		{
			OK,
			CANCEL,
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				Result = RESULT.OK;
				NewParent = CheckBox_Detach.IsChecked.Value ? "" : ParentCombo.Items[ParentCombo.SelectedIndex].ToString();
				Close();
			}
			else if (e.Key == Key.Escape)
			{
				Result = RESULT.CANCEL;
				Close();
			}
		}
	}
}
