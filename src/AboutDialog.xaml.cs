/*
 * Modal about window: when loaded it shows the build tag stored under the application property
 * REV_NUM, and its close button ends the dialog with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// AboutDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class AboutDialog : Window
    {
        public AboutDialog()
        {
            InitializeComponent();
            
        }

        // Close
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window that was opened with ShowDialog.
            DialogResult = true;
        }

        private void Loaded_AboutDialog(object sender, RoutedEventArgs e)
        {
            String Tag = Application.Current.Properties[ "REV_NUM" ].ToString();

            BuildLabel.Content = "Build " + Tag;
        }
    }
}
