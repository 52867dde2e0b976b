/*
 * Runs a dialog that collects bitmap export settings: size mode, width, height, scale, margin,
 * folder options and output path. The constructor stores the initial values, Loaded copies them
 * into the controls, and OK validates and copies the control values back into the fields. OK
 * closes with a true DialogResult, and Cancel or Escape close with false. The caller then reads
 * the settings through GetAutoState.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace RENMETEC
{
    public partial class BMPExportWindow : Window
    {
        private int mWidth;
        private int mHeight;
        private float mScale;
        private bool bAutoSize;
        private int mMargin;
        /// <summary>
        /// Stays false until Loaded finishes, so radio Checked events raised while the XAML is
        /// applied, or while Loaded sets AutoSizeRadio, do nothing; Loaded applies the size mode
        /// itself.
        /// </summary>
        private bool bLoaded;
        private bool bMakeMotionFolder;
        private bool bAdjustCenterAtAutoSize;
        private bool bExportAllMotion;
        private string mPath = "";

        public BMPExportWindow(int width, int height, float zoom, string path)
        {
            mWidth = width;
            mHeight = height;
            mScale = zoom;
            bLoaded = false;
            mPath = path;
            InitializeComponent();
        }

        private void BMPExportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WidthTextBox.Text = mWidth.ToString();
            HeightTextBox.Text = mHeight.ToString();
            ScaleTextBox.Text = mScale.ToString();
            MarginTextBox.Text = "2";
            mMargin = 2;
            // When the XAML leaves FixedSizeRadio unchecked, auto size becomes the default.
            // Setting AutoSizeRadio here does not reach ApplySizeMode through its handler because
            // bLoaded is still false, so the explicit call is needed.
            if (FixedSizeRadio.IsChecked == true)
            {
                ApplySizeMode(false);
            }
            else
            {
                AutoSizeRadio.IsChecked = true;
                ApplySizeMode(true);
            }
            PathTextBox.Text = mPath;
            // These defaults are what GetAutoState reports if the dialog is cancelled; OK replaces
            // them with the checkbox states.
            bMakeMotionFolder = false;
            bAdjustCenterAtAutoSize = true;
            bExportAllMotion = false;
            bLoaded = true;
        }

        // サイズ指定/自動サイズに応じて入力欄の有効状態を切り替える.
        private void ApplySizeMode(bool autoSize)
        {
            WidthTextBox.IsEnabled = !autoSize;
            WidthTextBox.Opacity = autoSize ? 0.5 : 1.0;
            HeightTextBox.IsEnabled = !autoSize;
            HeightTextBox.Opacity = autoSize ? 0.5 : 1.0;
            MarginTextBox.IsEnabled = autoSize;
            MarginTextBox.Opacity = autoSize ? 1.0 : 0.5;
            MakeMotionFolderCheckBox.IsEnabled = autoSize;
            MakeMotionFolderCheckBox.Opacity = autoSize ? 1.0 : 0.5;
            bAutoSize = autoSize;
        }

        private void FixedSizeRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (bLoaded) ApplySizeMode(false);
        }

        private void AutoSizeRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (bLoaded) ApplySizeMode(true);
        }

        private void BMPExportWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }

        /// <summary>
        /// Shows the message in red and leaves the dialog open so the user can correct the input.
        /// </summary>
        private void ShowError(string message)
        {
            MessageText.Text = message;
            MessageText.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Parses width, height, scale and margin in that order, and the first failure stops with a
        /// message. Each value is stored as soon as it parses, so a failed height still leaves the
        /// new mWidth in place. Negative inputs are made positive, so "-640" becomes 640. Margin is
        /// checked even in fixed-size mode, where its box is disabled.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            int intValue;
            float floatValue;

            if (!int.TryParse(WidthTextBox.Text, out intValue))
            {
                ShowError("幅の指定値が異常です");
                return;
            }
            mWidth = Math.Abs(intValue);

            if (!int.TryParse(HeightTextBox.Text, out intValue))
            {
                ShowError("高さの指定値が異常です");
                return;
            }
            mHeight = Math.Abs(intValue);

            if (!float.TryParse(ScaleTextBox.Text, out floatValue))
            {
                ShowError("拡大率の指定値が異常です");
                return;
            }
            mScale = Math.Abs(floatValue);

            bAutoSize = AutoSizeRadio.IsChecked == true;

            if (!int.TryParse(MarginTextBox.Text, out intValue))
            {
                ShowError("余白の指定値が異常です");
                return;
            }
            mMargin = Math.Abs(intValue);

            // Only a completely empty path is rejected here; a non-empty path is accepted as
            // typed.
            if (PathTextBox.Text == "")
            {
                ShowError("保存フォルダを指定してください");
                return;
            }

            bMakeMotionFolder = MakeMotionFolderCheckBox.IsChecked == true;
            bAdjustCenterAtAutoSize = AdjustCenterCheckBox.IsChecked == true;
            bExportAllMotion = ExportAllMotionCheckBox.IsChecked == true;
            mPath = PathTextBox.Text;
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Copies every setting out through the ref parameters. It is meant to be read after
        /// ShowDialog returns true; after a cancel it holds the starting values, or whatever a
        /// rejected OK had already stored.
        /// </summary>
        public void GetAutoState(ref bool b_auto_size, ref int width, ref int height, ref float scale, ref int margin, ref bool b_make_motion_folder, ref bool b_adjust_center_at_auto_size, ref string path, ref bool b_exp_all_mot)
        {
            b_auto_size = bAutoSize;
            width = mWidth;
            height = mHeight;
            scale = mScale;
            margin = mMargin;
            b_make_motion_folder = bMakeMotionFolder;
            b_adjust_center_at_auto_size = bAdjustCenterAtAutoSize;
            path = mPath;
            b_exp_all_mot = bExportAllMotion;
        }

        /// <summary>
        /// The Windows Forms folder browser opens at mPath, which is the constructor path, not the
        /// current text box content. The chosen folder replaces the text only when the user
        /// confirms with OK.
        /// </summary>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = mPath;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    PathTextBox.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Export-all-motion is offered only while adjust-center is checked. Unchecking
        /// adjust-center also clears it, so OK cannot read a true value from a disabled box.
        /// </summary>
        private void AdjustCenterCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (AdjustCenterCheckBox.IsChecked == true)
            {
                ExportAllMotionCheckBox.IsEnabled = true;
                return;
            }
            ExportAllMotionCheckBox.IsEnabled = false;
            ExportAllMotionCheckBox.IsChecked = false;
        }
    }
}
