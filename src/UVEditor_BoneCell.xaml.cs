/*
 * Represents one row of a bone-weight editor: a bone picker combo box, an enable check box, and a
 * weight shown both on a slider and in a text box, which are kept in step with each other and with
 * CurrentWeight. The owning UVEdit is registered through SetParent. It is told through
 * InformSelectionPaintBone whenever the cell gains or loses focus or is clicked, while a red frame
 * built in code marks the selected cell. Code-driven updates raise bInformCalled so that the
 * slider's change handler does not write back into the text box in the middle of an update.
 * Weights coming from the slider or the text box are clamped to the range 0 to 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RENMETEC
{
    /// <summary>
    /// UVEditor_BoneCell.xaml の相互作用ロジック
    /// </summary>
    public partial class UVEditor_BoneCell : UserControl
    {
        /// <summary>
        /// Red 2-pixel outline built here rather than in XAML; it is only added to SelectionGrid
        /// and sized to the control on Loaded.
        /// </summary>
        Rectangle FocusFrame = new Rectangle();

        /// <summary>
        /// Must be set through SetParent before any focus or click event arrives, since those
        /// handlers call into it without a check.
        /// </summary>
        UVEdit refUVEdit;

        /// <summary>
        /// Last accepted weight; Escape or an unparsable entry restores the text box and slider
        /// from this value.
        /// </summary>
        public double CurrentWeight;
        /// <summary>
        /// True while code is writing the slider or text box itself, so WeightSlider_ValueChanged
        /// returns early instead of overwriting the text and CurrentWeight.
        /// </summary>
        Boolean bInformCalled = false;

        // ウエイト値の記録はボーンセルで実績いったん

        public UVEditor_BoneCell()
        {
            InitializeComponent();
        }
        public void SetParent( UVEdit parent )
        {
            refUVEdit = parent;
        }

        // GotFocusが関連ないと思ったら他のプロパティフレームが描画の邪魔している
        private void Enter( object sender, RoutedEventArgs e )
        {
            FocusFrame.Visibility = Visibility.Visible;
            refUVEdit.InformSelectionPaintBone( this );
        }

        // エレメントの外にフォーカスが行きました。
        private void Exit( object sender, RoutedEventArgs e )
        {
            FocusFrame.Visibility = Visibility.Hidden;
            refUVEdit.InformSelectionPaintBone( this );
        }


        // 初期化
        public void Cleanup()
        {
            // ウエイトをoffにして、ボーン名を初期化状態にして0.0

            EnableCheckBox.IsChecked = false;
            BoneComboBox.Items.Clear();

            // Index 0 is this placeholder, which is why bone indices are shifted by one in
            // SetBoneComboBox and GetBoneComboBox_SelectionIndex.
            BoneComboBox.Items.Add( "----------" );
            BoneComboBox.SelectedIndex = 0;

            // Setting the slider here fires ValueChanged without the guard raised, which writes
            // "0" into the text box and sets CurrentWeight; the next two lines then blank the text
            // and set the weight again.
            WeightSlider.Value = 0.0;
            WeightTextBox.Text = "";
            CurrentWeight = 0.0;
        }

        public void LockBoneComboBox( bool b_lock )
        {
            BoneComboBox.IsEnabled = !b_lock;
        }

        public void ClearBoneComboBox()
        {
            BoneComboBox.Items.Clear();
            BoneComboBox.Items.Add( "----------" );
            BoneComboBox.SelectedIndex = 0;

        }

        public void AddBoneToComboBox( String bone_name )
        {
            BoneComboBox.Items.Add( bone_name );
        }

        public void SetBoneComboBox( int sel_index )
        {
            // Skips the placeholder: bone index 2 selects combo item 3, and -1 selects the
            // placeholder.
            BoneComboBox.SelectedIndex = sel_index + 1;
        }

        public int GetBoneComboBox_SelectionIndex()
        {
            // Returns -1 while the placeholder is selected, and -2 when nothing is selected at
            // all.
            return BoneComboBox.SelectedIndex - 1;
        }

        public void SetBoneWeightValueEnable( bool b_enable )
        {
            EnableCheckBox.IsEnabled = b_enable;
            WeightSlider.IsEnabled = b_enable;
            WeightTextBox.IsEnabled = b_enable;
        }

        public void SetBoneWeightValue( bool b_enable , float f_weight )
        {
            // The guard keeps the slider handler from replacing the F3 text below with its own
            // unformatted value.
            bInformCalled = true;

            EnableCheckBox.IsChecked = b_enable;
            WeightSlider.Value = f_weight;
            // Three decimals, so 0.5 shows as 0.500, whereas the slider and key handlers write the
            // default ToString form.
            WeightTextBox.Text = f_weight.ToString("F3");
            CurrentWeight = f_weight;

            bInformCalled = false;
        }

        public void ResetBG()
        {
            BackgroundGrid.Background = SystemColors.ControlBrush;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ResetBG();

            FocusFrame.Width = (int)this.ActualWidth;
            FocusFrame.Height = (int)this.ActualHeight;
            FocusFrame.Stroke = new SolidColorBrush( Color.FromRgb(255,0,0));
            FocusFrame.StrokeThickness = 2;
            FocusFrame.Visibility = Visibility.Hidden;

            SelectionGrid.Children.Add( FocusFrame );
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the frame matched to the control after a resize, truncated to whole units, so
            // a width of 120.6 becomes 120.
            FocusFrame.Width = (int)this.ActualWidth;
            FocusFrame.Height = (int)this.ActualHeight;
            FocusFrame.Stroke = new SolidColorBrush( Color.FromRgb(255,0,0));
            FocusFrame.StrokeThickness = 2;
        }

        private void WeightSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // 0-1
            if( bInformCalled )
            {
                return;
            }

            // Clamps to 0 to 1 before copying into the text box and CurrentWeight; for example,
            // 1.25 becomes 1.0.
            double val = WeightSlider.Value;
            if( val > 1.0 )
            {
                val = 1.0;
            }
            if( val < 0.0 )
            {
                val = 0.0;
            }

            bInformCalled = true;
            WeightTextBox.Text = val.ToString();
            CurrentWeight = val;
            bInformCalled = false;
        }

        private void _TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return or Tab commits the typed text and Escape discards it; other keys are left to
            // the text box.
            if( e.Key == System.Windows.Input.Key.Return ||
                e.Key == System.Windows.Input.Key.Tab
                )
            {
                bool b_error_buf = false;
                double val = 0.0;
                try
                {
                    // 数値だと判断できるならスライダーに設定
                    val = Double.Parse( WeightTextBox.Text );
                }
                catch
                {
                    b_error_buf = true;
                }

                // The guard stays raised across both branches so that setting the slider does not
                // echo back into the text box.
                bInformCalled = true;

                if( !b_error_buf )
                {
                    // 0-1
                    if( val > 1.0 )
                    {
                        val = 1.0;
                    }
                    if( val < 0.0 )
                    {
                        val = 0.0;
                    }

                    WeightSlider.Value = val;

                    // Rewrites the text with the clamped value, so typing 3 leaves 1 in the box.
                    WeightTextBox.Text = val.ToString();
                    CurrentWeight = val;
                }
                else
                {
                    // 戻す
                    val = CurrentWeight;

                    // 0-1
                    if( val > 1.0 )
                    {
                        val = 1.0;
                    }
                    if( val < 0.0 )
                    {
                        val = 0.0;
                    }

                    WeightSlider.Value = val;

                    WeightTextBox.Text = val.ToString();
                }

                bInformCalled = false;
            }
            // エスケープで戻す
            else if( e.Key == System.Windows.Input.Key.Escape )
            {
                bInformCalled = true;

                // 戻す
                double val = CurrentWeight;

                // 0-1
                if( val > 1.0 )
                {
                    val = 1.0;
                }
                if( val < 0.0 )
                {
                    val = 0.0;
                }

                WeightSlider.Value = val;

                WeightTextBox.Text = val.ToString();

                bInformCalled = false;
            }
        }
        /// <summary>
        /// Acts like Enter: it shows the frame and passes this cell to the owning UVEdit.
        /// </summary>
        private void Click_Cell(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            FocusFrame.Visibility = Visibility.Visible;
            refUVEdit.InformSelectionPaintBone( this );
        }

        /// <summary>
        /// Hides the frame without calling back into the parent, unlike Exit.
        /// </summary>
        public void ForceSelectionFrameOff()
        {
            FocusFrame.Visibility = Visibility.Hidden;
        }

    }
}
