/*
 * A cell control that tells its owning dialog it is the selected cell whenever it is clicked or
 * gets focus. The dialog must be attached through SetParentDialog first.
 */
namespace RENMETEC
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class MotionSetCell : UserControl
    {
        /// <summary>
        /// Stays null until SetParentDialog runs, and both handlers then do nothing.
        /// </summary>
        MotionSetDialog parentDialog = null;

        public MotionSetCell()
        {
            InitializeComponent();
        }

        public void SetParentDialog(MotionSetDialog dlg)
        {
            this.parentDialog = dlg;
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.parentDialog != null)
            {
                this.parentDialog.SetSelection(this);
            }
        }

        /// <summary>
        /// Focus from the keyboard selects the cell just as a click does.
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.parentDialog != null)
            {
                this.parentDialog.SetSelection(this);
            }
        }
    }
}
