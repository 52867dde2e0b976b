/*
 * Code-behind for a license window whose close button ends it as a dialog.
 */
using System.Windows;

namespace RENMETEC
{
    /// <summary>
    /// License.xaml の相互作用ロジック
    /// </summary>
    public partial class License : Window
    {
        public License()
        {
            InitializeComponent();
        }

        // Close
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window that was opened with ShowDialog.
            DialogResult = true;
        }
    }
}
