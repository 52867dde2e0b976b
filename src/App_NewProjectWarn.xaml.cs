/*
 * Code-behind for a warning dialog: clicking the checkbox stores its checked state in the
 * application-wide Properties, and the OK button closes the dialog with a true result.
 */
using System.Windows;

namespace RENMETEC
{
    public partial class App_NewProjectWarn : Window
    {
        public App_NewProjectWarn()
        {
            InitializeComponent();
        }

        private void IgnoreWarnCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["IGNORE_WARN_CHECK__NEW_PROJECT"] = IgnoreWarnCheckBox.IsChecked;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
