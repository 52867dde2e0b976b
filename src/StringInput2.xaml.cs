/*
 * Modal dialog asking for two text values. A caller creates it, calls Initialize to set owner,
 * position, title, message and starting texts, shows it with ShowDialog, then reads GetValue1 and
 * GetValue2. Enter accepts and Escape cancels from anywhere in the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENMETEC
{
    /// <summary>
    /// StringInput2.xaml の相互作用ロジック
    /// </summary>
    public partial class StringInput2 : Window
    {
        public StringInput2()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Call this before showing the window; it only copies the arguments onto the window and
        /// its controls.
        /// </summary>
        public void Initialize(Window parent, string message, string title, string first_value1, string first_value2, double left, double top)
        {
            Owner = parent;
            Left = left;
            Top = top;
            text1.Text = first_value1;
            text2.Text = first_value2;
            Title = title;
            message_block.Text = message;
        }

	    void dialog_Loaded(object sender, RoutedEventArgs e)
	    {
            // Selecting the first box's initial text lets typing replace it right away.
            text1.SelectAll();
            text1.Focus();
	    }

	    void ok_button_Click(object sender, RoutedEventArgs e)
	    {
            // Setting DialogResult works only on a window opened with ShowDialog.
            DialogResult = true;
		    Close();
	    }

	    void cancel_button_Click(object sender, RoutedEventArgs e)
	    {
            DialogResult = false;
		    Close();
	    }

        public string GetValue1()
        {
            return text1.Text;
        }

        public string GetValue2()
        {
            return text2.Text;
        }

        /// <summary>
        /// Return stops here after accepting, so the Escape check never runs on the same key.
        /// </summary>
        private void dialog_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                DialogResult = true;
                Close();
                return;
            }
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }
    }
}
