/*
 * A modal WPF dialog that collects settings for one of two actions: uniting a chosen motion with
 * the current one, or the action on the tabFindFirstTime tab. Initialize fills the motion list and
 * the frame boxes and resets the public result fields. The caller reads those fields after the
 * dialog closes with DialogResult true. The Unite button, the Find button, or Return on the
 * selected tab writes the fields and closes with true; Cancel or Escape closes with false. Both
 * frame boxes are clamped into range on every edit.
 */
namespace RENMETEC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class MotionEditDlg : Window
    {
        /// <summary>
        /// Upper bound for both frame boxes, which are clamped to 0..maxFrame-1. While it is still
        /// 0, any text clamps to 0.
        /// </summary>
        int maxFrame = 0;
        int currentFrame = 0;
        string currentMotionName;

        /// <summary>
        /// Result fields read by the caller: true means the Unite path filled them, false means the
        /// Find path did.
        /// </summary>
        public bool bUniting;
        /// <summary>
        /// 0 for radioAddTo, 1 for radioReplaceToEnd, 2 for radioReplace.
        /// </summary>
        public uint UnitingMode = 0;
        /// <summary>
        /// Frame parsed from tbFrame1 on the Unite path and from tbFrame2 on the Find path.
        /// </summary>
        public uint EditFrame = 0;
        public string strSelectedMotionName;
        public bool bDeleteDestMotion = false;

        public MotionEditDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the dialog is shown. The list leaves out "Default" and the current
        /// motion, so a motion is never offered for uniting with itself.
        /// </summary>
        public void Initialize(List<string> a_motions, string current_motion_name, int current_frame, int max_frame)
        {
            int count_motion = a_motions.Count();

            cbMotionName.Items.Clear();
            foreach (string name in a_motions)
            {
                if ((name != "Default") && (name != current_motion_name))
                {
                    cbMotionName.Items.Add(name);
                }
            }

            // The refilled list has no selection yet, so Unite stays disabled until
            // cbMotionName_SelectionChanged sees a pick.
            string motion_name = (string)cbMotionName.SelectedItem;
            if ((motion_name == null) || (motion_name == ""))
            {
                buttonUnite.IsEnabled = false;
            }

            maxFrame = max_frame;
            currentFrame = current_frame;
            this.currentMotionName = current_motion_name;

            // maxFrame is set above first because this assignment raises tbFrame1_TextChanged,
            // which clamps against it. For example, current_frame 120 with max_frame 100 shows as
            // 99.
            this.tbFrame1.Text = currentFrame.ToString();
            tbFrame2.Text = currentFrame.ToString();

            tbCurrnetMotion.Text = this.currentMotionName;
            // With no other motion to pick, Unite stays disabled.
            if (cbMotionName.Items.Count == 0)
            {
                buttonUnite.IsEnabled = false;
            }

            // Resets every result field so that values from an earlier use of the dialog are not
            // read back.
            this.bUniting = true;
            this.UnitingMode = 0;
            this.EditFrame = 0;
            this.strSelectedMotionName = "";
            this.bDeleteDestMotion = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts in add mode. This also raises radioAddTo_Checked.
            radioAddTo.IsChecked = true;

            // The frame box starts dimmed and disabled because only replace-to-end mode uses it.
            tbEditFrame1.Opacity = 0.5;
            tbFrame1.IsEnabled = false;

            checkDeleteOldMotion.IsChecked = false;
        }

        private void radioAddTo_Checked(object sender, RoutedEventArgs e)
        {
            // All three radio handlers enable tbFrame1 only when radioReplaceToEnd is checked, and
            // only that mode shows the label at full opacity.
            bool bChecked = ((radioReplaceToEnd.IsChecked != null) && (bool)radioReplaceToEnd.IsChecked);

            tbEditFrame1.Opacity = 0.5;
            tbFrame1.IsEnabled = bChecked;
        }

        private void radioReplaceToEnd_Checked(object sender, RoutedEventArgs e)
        {
            bool bChecked = ((radioReplaceToEnd.IsChecked != null) && (bool)radioReplaceToEnd.IsChecked);

            tbEditFrame1.Opacity = 1.0;
            tbFrame1.IsEnabled = bChecked;
        }

        private void radioReplace_Checked(object sender, RoutedEventArgs e)
        {
            bool bChecked = ((radioReplaceToEnd.IsChecked != null) && (bool)radioReplaceToEnd.IsChecked);

            tbEditFrame1.Opacity = 0.5;
            tbFrame1.IsEnabled = bChecked;
        }

        private void buttonUnite_Click(object sender, RoutedEventArgs e)
        {
            int frame = 0;
            try
            {
                // Empty or non-numeric text becomes frame 0.
                frame = int.Parse(tbFrame1.Text);
            }
            catch
            {
                frame = 0;
            }

            this.bUniting = true;
            // The checks run in order, so if more than one reads as checked the last one wins. If
            // none is checked, UnitingMode keeps its previous value.
            if (radioAddTo.IsChecked != null && (bool)radioAddTo.IsChecked)
            {
                this.UnitingMode = 0;
            }
            if (radioReplaceToEnd.IsChecked != null && (bool)radioReplaceToEnd.IsChecked)
            {
                this.UnitingMode = 1;
            }
            if (radioReplace.IsChecked != null && (bool)radioReplace.IsChecked)
            {
                this.UnitingMode = 2;
            }
            // The clamping in tbFrame1_TextChanged keeps the text non-negative, so the cast to
            // uint does not wrap.
            this.EditFrame = (uint)frame;
            string selectedItem = (string)cbMotionName.SelectedItem;
            // No selection is reported as an empty name rather than null.
            if (selectedItem == null)
            {
                this.strSelectedMotionName = "";
            }
            else
            {
                this.strSelectedMotionName = selectedItem;
            }
            this.bDeleteDestMotion = (checkDeleteOldMotion.IsChecked != null && (bool)checkDeleteOldMotion.IsChecked);

            this.DialogResult = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The Find path clears bUniting and UnitingMode but leaves strSelectedMotionName as
        /// Initialize set it.
        /// </summary>
        private void buttonFindFirst_Click(object sender, RoutedEventArgs e)
        {
            int frame = 0;
            try
            {
                frame = int.Parse(tbFrame2.Text);
            }
            catch
            {
                frame = 0;
            }

            this.bUniting = false;
            this.UnitingMode = 0;
            this.EditFrame = (uint)frame;
            this.bDeleteDestMotion = (checkDeleteOldMotion.IsChecked != null && (bool)checkDeleteOldMotion.IsChecked);

            this.DialogResult = true;
            this.Close();
        }

        private void buttonCancel2_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Return repeats the button logic for whichever tab is selected. On the uniting tab it
        /// acts only while buttonUnite is enabled, matching what a click could do. Escape cancels.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // uniting
                if (tabMotionUnitingTime.IsSelected)
                {
                    if (true == buttonUnite.IsEnabled)
                    {
                        int frame = 0;
                        try
                        {
                            frame = int.Parse(tbFrame1.Text);
                        }
                        catch
                        {
                            frame = 0;
                        }

                        this.bUniting = true;
                        if (radioAddTo.IsChecked != null && (bool)radioAddTo.IsChecked)
                        {
                            this.UnitingMode = 0;
                        }
                        if (radioReplaceToEnd.IsChecked != null && (bool)radioReplaceToEnd.IsChecked)
                        {
                            this.UnitingMode = 1;
                        }
                        if (radioReplace.IsChecked != null && (bool)radioReplace.IsChecked)
                        {
                            this.UnitingMode = 2;
                        }
                        this.EditFrame = (uint)frame;
                        string selectedItem = (string)cbMotionName.SelectedItem;
                        if (selectedItem == null)
                        {
                            this.strSelectedMotionName = "";
                        }
                        else
                        {
                            this.strSelectedMotionName = selectedItem;
                        }
                        this.bDeleteDestMotion = (checkDeleteOldMotion.IsChecked != null && (bool)checkDeleteOldMotion.IsChecked);

                        this.DialogResult = true;
                        this.Close();
                    }
                }
                // old motion finding
                else if (tabFindFirstTime.IsSelected)
                {
                    int frame = 0;
                    try
                    {
                        frame = int.Parse(tbFrame2.Text);
                    }
                    catch
                    {
                        frame = 0;
                    }

                    // Same values as buttonFindFirst_Click.
                    this.bUniting = false;
                    this.UnitingMode = 0;
                    this.EditFrame = (uint)frame;
                    this.bDeleteDestMotion = (checkDeleteOldMotion.IsChecked != null && (bool)checkDeleteOldMotion.IsChecked);

                    this.DialogResult = true;
                    this.Close();
                }
            }
            else if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
                this.Close();
            }
        }

        /// <summary>
        /// Clamps the typed value into 0..maxFrame-1. For example, with maxFrame 100, "150" becomes
        /// 99, "-5" becomes 0, and "abc" becomes 0. Writing Text back raises this handler again,
        /// but the value is then already in range.
        /// </summary>
        private void tbFrame1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int frame_num = 0;
            try
            {
                frame_num = int.Parse(tbFrame1.Text);
            }
            catch
            {
                frame_num = 0;
            }

            // The upper clamp runs before the lower one. So with maxFrame 0, -1 is raised to 0 and
            // the box never shows a negative frame.
            if (frame_num >= maxFrame)
            {
                frame_num = maxFrame - 1;
            }
            if (frame_num <= 0)
            {
                frame_num = 0;
            }

            tbFrame1.Text = frame_num.ToString();
        }

        /// <summary>
        /// Same clamping as tbFrame1_TextChanged, applied to the Find tab's box.
        /// </summary>
        private void tbFrame2_TextChanged(object sender, TextChangedEventArgs e)
        {
            int frame_num = 0;
            try
            {
                frame_num = int.Parse(tbFrame2.Text);
            }
            catch
            {
                frame_num = 0;
            }

            if (frame_num >= maxFrame)
            {
                frame_num = maxFrame - 1;
            }
            if (frame_num <= 0)
            {
                frame_num = 0;
            }

            tbFrame2.Text = frame_num.ToString();
        }

        /// <summary>
        /// Keeps Unite enabled only while a non-empty motion name is selected.
        /// </summary>
        private void cbMotionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedItem = (string)cbMotionName.SelectedItem;
            if ((selectedItem == null) || (selectedItem == ""))
            {
                buttonUnite.IsEnabled = false;
            }
            else
            {
                buttonUnite.IsEnabled = true;
            }
        }
    }
}
