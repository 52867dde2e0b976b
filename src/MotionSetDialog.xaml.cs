/*
 * A dialog for editing a list of combo motions, each a named sequence of motion entries with
 * enable, loop-count and IP-frame values plus a total-loop flag. The caller hands over the lists
 * through SetComboMotions before the window loads, because dialog_Loaded fills the selector combo
 * box from them and builds one MotionSetCell row per entry through SetMotionControls. Row edits
 * stay in the controls until Apply_MotionParams_FromControls copies them into the selected
 * COMBO_MOTION, which happens on switching combo motions and on OK or Enter. The bCombo flag makes
 * the selection handler skip one event when code sets the selector itself. Window size is read
 * from and saved to Application.Current.Properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace RENMETEC
{
    /// <summary>
    /// MotionSetDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class MotionSetDialog : Window
    {
        /// <summary>
        /// Stays false until dialog_Loaded has measured the layout, so Window_SizeChanged does no
        /// resizing before width_lt exists.
        /// </summary>
        bool bStartTimer;

        /// <summary>
        /// Holds the caller's own list reference, so adding, deleting or renaming combo motions
        /// changes the caller's list directly.
        /// </summary>
        public List<COMBO_MOTION> aComboMotions;
        List<string> aMotionNames;

        /// <summary>
        /// Name of the combo motion whose entries are shown as rows; "" after the last combo motion
        /// is deleted.
        /// </summary>
        public string SelectedComboMotionName = "";

        /// <summary>
        /// Horizontal and vertical space in parts_panel not taken by the row list, measured at load
        /// and reused on resize.
        /// </summary>
        double width_lt;
        double height_lt;
        /// <summary>
        /// Last known window size, written back to the application properties on closing.
        /// </summary>
        double w;
        double h;

        /// <summary>
        /// Set just before code assigns combo_combo.SelectedItem, so the SelectionChanged handler
        /// consumes it once and returns instead of applying and rebuilding again.
        /// </summary>
        bool bCombo;

        public MotionSetDialog()
        {
            this.InitializeComponent();

            bStartTimer = false;
        }

        private void dialog_Loaded(object sender, RoutedEventArgs e)
	    {
            // Both keys must already hold an int before the dialog loads, since the values are
            // unboxed directly; a negative value keeps the size set in XAML.
            int w = (int)Application.Current.Properties["MOTION_SET_W"];
            int h = (int)Application.Current.Properties["MOTION_SET_H"];

            if (w >= 0)
            {
                this.Width = w;
            }
            if (h >= 0)
            {
                this.Height = h;
            }
            this.w = this.Width;
            this.h = this.Height;

            // Height left for the row list under the image panel and grid stack, clamped at 0 when
            // the window is too small.
            double control_area_h = parts_panel.ActualHeight - dialog_image_panel.ActualHeight - grid_stack.ActualHeight;
            if (control_area_h < 0)
            {
                control_area_h = 0;
            }
            motion_data_window.Height = control_area_h;
            // Width outside the list plus a 40 margin; for example parts 800 wide and list 500
            // gives 260, kept for later resizes.
            width_lt = parts_panel.ActualWidth - motion_data_window.ActualWidth - 40;
            height_lt = parts_panel.ActualHeight - motion_data_window.Height;

            // Only selects in the combo box when the requested name exists; otherwise the selector
            // stays empty.
            bool bSC = false;
            combo_combo.Items.Clear();
            foreach (COMBO_MOTION cm in aComboMotions)
            {
                combo_combo.Items.Add(cm.strName);
                if (cm.strName == SelectedComboMotionName)
                {
                    bSC = true;
                }
            }
            if (bSC)
            {
                bCombo = true;
                combo_combo.SelectedItem = SelectedComboMotionName;
            }

            SetMotionControls();

            bStartTimer = true;
        }

        /// <summary>
        /// Rebuilds all rows from the selected combo motion, so any unapplied row edits are
        /// discarded; callers apply first when they need them kept.
        /// </summary>
        public void SetMotionControls()
        {
            motion_data.Items.Clear();
            int n = aComboMotions.Count();
            int nSel = 0;
            // With no combo motions the list is left empty and the total-loop box is untouched.
            if (n == 0)
            {
                return;
            }
            // If no name matches, nSel stays 0 and the first combo motion is shown; for example
            // name "" with [a, b] shows a.
            for (int i = 0; i < n; i++)
            {
                if (aComboMotions[i].strName == SelectedComboMotionName)
                {
                    nSel = i;
                    break;
                }
            }

            int n_ = aComboMotions[nSel].aMotions.Count();
            for (int i_ = 0; i_ < n_; i_++)
            {
                MotionSetCell msc = new MotionSetCell();
                msc.SetParentDialog(this);
                msc.cb_enable.IsChecked = aComboMotions[nSel].aMotions[i_].bEnable;

                // Each row's name box lists every known motion name in sorted order, then selects
                // the stored name.
                msc.a_combo_name.Items.Clear();
                string strName = aComboMotions[nSel].aMotions[i_].strMotionName;
                int b_n = aMotionNames.Count();
                for (int b_i = 0; b_i < b_n; b_i++)
                {
                    msc.a_combo_name.Items.Add(aMotionNames[b_i]);
                }
                msc.a_combo_name.SelectedItem = strName;

                msc.tb_loop.Text = aComboMotions[nSel].aMotions[i_].LoopCount.ToString();
                msc.tb_ip.Text = aComboMotions[nSel].aMotions[i_].IPFrame.ToString();

                motion_data.Items.Add(msc);
            }
            // Rows get the list's current width and are numbered from 0 in display order.
            int c = 0;
            double w = motion_data_window.ActualWidth;
            foreach (MotionSetCell m in this.motion_data.Items)
            {
                m.Width = w;
                m.tb_index.Text = c.ToString();
                c++;
            }

            cb_total_loop.IsChecked = aComboMotions[nSel].bTotalLoop;
        }

        /// <summary>
        /// Replaces the selected combo motion's entries wholesale with one element per row, in row
        /// order, so deleted rows vanish from the model.
        /// </summary>
        public void Apply_MotionParams_FromControls(string combo_motion_name)
        {
            foreach(COMBO_MOTION cm in aComboMotions)
            {
                if (cm.strName == SelectedComboMotionName)
                {
                    // IsChecked is nullable; comparing with true turns an indeterminate or null
                    // state into false.
                    cm.bTotalLoop = cb_total_loop.IsChecked == true;

                    cm.aMotions.Clear();

                    foreach (MotionSetCell m in this.motion_data.Items)
                    {
                        COMBO_MOTION_ELEMENT cme = new COMBO_MOTION_ELEMENT();

                        // Reads the displayed text of the name box rather than its selected item.
                        cme.strMotionName = m.a_combo_name.Text;
                        cme.bEnable = m.cb_enable.IsChecked == true;
                        // Unparsable text becomes 0; for example "abc" gives loop 0, and "-1" in
                        // the IP box fails the unsigned parse and gives 0.
                        try
                        {
                            cme.LoopCount = int.Parse(m.tb_loop.Text);
                        }
                        catch
                        {
                            cme.LoopCount = 0;
                        }
                        try
                        {
                            cme.IPFrame = uint.Parse(m.tb_ip.Text);
                        }
                        catch
                        {
                            cme.IPFrame = 0;
                        }
                        cm.aMotions.Add(cme);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts both of the caller's lists in place with their default ordering before storing
        /// them, so the combo box and row name boxes appear sorted.
        /// </summary>
        public void SetComboMotions(List<COMBO_MOTION> a_combo_motions, List<string> a_motion_names, string first_sel_combo_motion_name)
        {
            aComboMotions = a_combo_motions;
            aComboMotions.Sort();
            aMotionNames = a_motion_names;
            aMotionNames.Sort();
            SelectedComboMotionName = first_sel_combo_motion_name;
        }

        /// <summary>
        /// A user change first saves the old combo motion's rows under the old name, then switches
        /// the name and rebuilds rows for the new one.
        /// </summary>
        private void combo_combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bCombo)
            {
                bCombo = false;
                return;
            }
            Apply_MotionParams_FromControls(SelectedComboMotionName);
            string selected = (string)this.combo_combo.SelectedItem;
            SelectedComboMotionName = selected;
            SetMotionControls();
        }

        /// <summary>
        /// Picks the first unused name from new_000 to new_999; for example with new_000 and
        /// new_001 taken it picks new_002, and if all 1000 are taken nothing is added.
        /// </summary>
        private void button_combo_add_Click(object sender, RoutedEventArgs e)
        {
            string new_name = "";
            for (uint i = 0; i < 1000; i++)
            {
                string test_name = "new_" + i.ToString("000");
                bool test_bb = true;
                foreach (COMBO_MOTION combo_motion in aComboMotions)
                {
                    if (combo_motion.strName == test_name)
                    {
                        test_bb = false;
                        break;
                    }
                }
                if (test_bb)
                {
                    new_name = test_name;
                    break;
                }
            }
            
            if (new_name != "")
            {
                // The new combo motion starts with no entries and total loop off, and is appended
                // unsorted at the end of the list.
                COMBO_MOTION c = new COMBO_MOTION();
                c.aMotions = new List<COMBO_MOTION_ELEMENT>();
                c.aMotions.Clear();
                c.bTotalLoop = false;
                c.strName = new_name;
                aComboMotions.Add(c);
                this.combo_combo.Items.Clear();
                foreach (COMBO_MOTION combo_motion in this.aComboMotions)
                {
                    this.combo_combo.Items.Add(combo_motion.strName);
                }
                // Rows are rebuilt directly below, so the selection event raised by the next line
                // is skipped.
                bCombo = true;
                this.combo_combo.SelectedItem = new_name;
                SelectedComboMotionName = new_name;
                SetMotionControls();
            }
        }

        /// <summary>
        /// Removes the selected combo motion from the shared list, then selects the first remaining
        /// one, or clears the name and rows when none remain.
        /// </summary>
        private void button_combo_delete_Click(object sender, RoutedEventArgs e)
        {
            COMBO_MOTION del = null;
            foreach (COMBO_MOTION combo_motion in aComboMotions)
            {
                if (combo_motion.strName == SelectedComboMotionName)
                {
                    del = combo_motion;
                    break;
                }
            }
            if (del != null)
            {
                aComboMotions.Remove(del);
                this.combo_combo.Items.Clear();
                foreach (COMBO_MOTION combo_motion in this.aComboMotions)
                {
                    this.combo_combo.Items.Add(combo_motion.strName);
                }
                if (aComboMotions.Count > 0)
                {
                    SelectedComboMotionName = aComboMotions[0].strName;
                    bCombo = true;
                    this.combo_combo.SelectedItem = SelectedComboMotionName;
                }
                else
                {
                    SelectedComboMotionName = "";
                }
                SetMotionControls();
            }
        }

        /// <summary>
        /// Asks for a new name through StringInput placed 32 pixels right of and below this
        /// window's top-left corner.
        /// </summary>
        private void button_combo_name_edit_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedComboMotionName != "")
            {
                StringInput sinput = new StringInput();
                sinput.Initialize(this,"新しいコンボモーション名を入力してください","コンボモーション名変更", SelectedComboMotionName, Left + 32, Top + 32);
                sinput.Owner = this;
                sinput.ShowDialog();

                if (sinput.DialogResult == true)
                {
                    string check_str = sinput.GetValue();
                    bool bEdit = true;
                    // Any match, including the unchanged current name, counts as a duplicate,
                    // shows an error and cancels the rename.
                    foreach (COMBO_MOTION combo_motion in aComboMotions)
                    {
                        if (combo_motion.strName == check_str)
                        {
                            System.Windows.Forms.MessageBox.Show(null, "名前が重複しています。", "コンボモーション名変更", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            bEdit = false;
                        }
                    }
                    if (bEdit)
                    {
                        foreach (COMBO_MOTION combo_motion in aComboMotions)
                        {
                            if (combo_motion.strName == SelectedComboMotionName)
                            {
                                combo_motion.strName = check_str;
                                SelectedComboMotionName = check_str;
                                break;
                            }
                        }
                        // Re-sorts after renaming so the selector keeps sorted order, then refills
                        // it and reselects the renamed entry.
                        aComboMotions.Sort();
                        
                        bCombo = true;
                        combo_combo.Items.Clear();
                        foreach (COMBO_MOTION combo_motion in this.aComboMotions)
                        {
                            this.combo_combo.Items.Add(combo_motion.strName);
                        }

                        combo_combo.SelectedItem = SelectedComboMotionName;
                        SetMotionControls();
                    }
                }
            }
        }
        /// <summary>
        /// Only runs after load; the list height fills the space under the fixed panels and its
        /// width keeps the margin from load, so with width_lt 260 and parts now 900 wide the list
        /// becomes 600 wide.
        /// </summary>
        void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bStartTimer)
            {
                double control_area_h = parts_panel.ActualHeight - dialog_image_panel.ActualHeight - grid_stack.ActualHeight;
                if (control_area_h < 0)
                {
                    control_area_h = 0;
                }
                motion_data_window.Height = control_area_h;
                height_lt = parts_panel.ActualHeight - motion_data_window.Height;

                motion_data_window.Width = parts_panel.ActualWidth - width_lt - 40;
                motion_data_window.Height = parts_panel.ActualHeight - height_lt;
                // Every row is stretched to the new list width.
                double w = motion_data_window.ActualWidth;
                foreach (MotionSetCell m in this.motion_data.Items)
                {
                    m.Width = w;
                }

                this.w = this.ActualWidth;
                this.h = this.ActualHeight;
            }
        }

	    void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	    {
            // Window size is truncated to whole pixels; for example 640.7 is saved as 640.
            Application.Current.Properties["MOTION_SET_W"] = (int)w;
            Application.Current.Properties["MOTION_SET_H"] = (int)h;
	    }

        /// <summary>
        /// Selects the row whose item is the given cell, compared by reference.
        /// </summary>
        public void SetSelection(MotionSetCell cell)
	    {
		    int n = this.motion_data.Items.Count;
		    for(int i = 0; i<n; i++)
		    {
			    if(this.motion_data.Items[i] == cell)
			    {
				    this.motion_data.SelectedIndex = i;
			    }
		    }
	    }

        /// <summary>
        /// Inserts a default row above the selected row, or at the top when nothing is selected,
        /// then renumbers all rows.
        /// </summary>
        private void add_button_Click(object sender, RoutedEventArgs e)
        {
            // Rows are only added while a named combo motion is selected.
            if (combo_combo.SelectedItem == null)
            {
                return;
            }
            if ((string)combo_combo.SelectedItem == "")
            {
                return;
            }

            int index = this.motion_data.SelectedIndex;
            if (index < 0)
            {
                index = 0;
            }
            MotionSetCell new_msc = new MotionSetCell();
            new_msc.SetParentDialog(this);
            new_msc.cb_enable.IsChecked = true;
            new_msc.a_combo_name.Items.Clear();
            int n = aMotionNames.Count();
            for (int i = 0; i < n; i++)
            {
                new_msc.a_combo_name.Items.Add(aMotionNames[i]);
            }
            // A new row is enabled, uses the first sorted motion name when any exist, and has loop
            // and IP frame 0.
            if (n > 0) new_msc.a_combo_name.SelectedItem = aMotionNames[0];
            new_msc.Width = motion_data_window.ActualWidth;
            new_msc.tb_loop.Text = "0";
            new_msc.tb_ip.Text = "0";
            this.motion_data.Items.Insert(index, new_msc);

            int c = 0;
            foreach (MotionSetCell m in this.motion_data.Items)
            {
                m.tb_index.Text = c.ToString();
                c++;
            }
        }

        /// <summary>
        /// Same default row as add_button_Click, but appended after the last row.
        /// </summary>
        private void button_down_Click(object sender, RoutedEventArgs e)
        {
            if (combo_combo.SelectedItem == null)
            {
                return;
            }
            if ((string)combo_combo.SelectedItem == "")
            {
                return;
            }

            MotionSetCell new_msc = new MotionSetCell();
            new_msc.SetParentDialog(this);
            new_msc.cb_enable.IsChecked = true;
            new_msc.a_combo_name.Items.Clear();
            int n = aMotionNames.Count();
            for (int i = 0; i < n; i++)
            {
                new_msc.a_combo_name.Items.Add(aMotionNames[i]);
            }
            if (n > 0) new_msc.a_combo_name.SelectedItem = aMotionNames[0];
            new_msc.Width = motion_data_window.ActualWidth;
            new_msc.tb_loop.Text = "0";
            new_msc.tb_ip.Text = "0";
            this.motion_data.Items.Add(new_msc);

            int c = 0;
            foreach (MotionSetCell m in this.motion_data.Items)
            {
                m.tb_index.Text = c.ToString();
                c++;
            }
        }

        /// <summary>
        /// Removes only the row in the list; the model changes on the next apply.
        /// </summary>
        private void button_delete_Click(object sender, RoutedEventArgs e)
        {
            int index = this.motion_data.SelectedIndex;
            if (index >= 0)
            {
                this.motion_data.Items.RemoveAt(index);
            }
        }

        /// <summary>
        /// Clears every row; saved to the model only when applied, for example by OK or by
        /// switching combo motions.
        /// </summary>
        private void button_delete_all_Click(object sender, RoutedEventArgs e)
        {
            this.motion_data.Items.Clear();
        }

        /// <summary>
        /// Row edits are not applied, but combo motion additions, deletions and renames and edits
        /// applied on switching were already made on the caller's list.
        /// </summary>
        private void button_cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
		    Close();
        }

        void ApplyParamsFromControls()
        {
            Apply_MotionParams_FromControls(SelectedComboMotionName);
        }

        /// <summary>
        /// Writes the current rows into the selected combo motion before closing with a true
        /// result.
        /// </summary>
        private void button_ok_Click(object sender, RoutedEventArgs e)
        {
            this.ApplyParamsFromControls();
            DialogResult = true;
		    Close();
        }

        /// <summary>
        /// Enter behaves like OK and Escape like Cancel.
        /// </summary>
        private void dialog_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.ApplyParamsFromControls();
                DialogResult = true;
                Close();
                return;
            }
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }

        private void button_help_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing while this window is disabled; otherwise opens the combo motion help
            // page modally.
            if (!this.IsEnabled)
            {
                return;
            }
            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.COMBO_MOTION);
            dialog.ShowDialog();
        }
    }
}
