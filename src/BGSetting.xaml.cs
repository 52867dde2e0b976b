/*
 * Edits nine packed RGB display colors, the main and sub grid switches and the two grid step
 * sizes, keeping every value in Application.Current.Properties and passing changes to the App
 * object. OnLoad reads each value back, paints the nine swatch buttons and sets the three RGB
 * sliders for the selected entry. A swatch click changes _currentSelect and reloads the sliders.
 * Each slider change goes through ___color_change into the selected field, its button and its
 * Properties key, and the full settings set is then sent with Send__UpdateBGSetting; grid check
 * boxes and step text boxes follow the same store-then-send path. A user close only hides the
 * window, and a real close happens after a RequestClose event or when bAppClosing is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;
using Microsoft.Win32;

namespace RENMETEC
{
    /// <summary>
    /// BGSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class BGSetting : Window
    {
        #region define

        /// <summary>
        /// Upper clamp used by GridStepEdit_TextChanged; a parsed 9000 is rewritten as 8192.
        /// </summary>
        const uint MaximumGridStep = 8192;
        /// <summary>
        /// Same clamp for SubGridStepEdit_TextChanged.
        /// </summary>
        const uint MaximumSubGridStep = 8192;

        #endregion

        #region メンバ変数

        /// <summary>
        /// When true, OnClosing lets the close proceed instead of cancelling it and hiding the
        /// window.
        /// </summary>
        public bool bAppClosing = false;

        /// <summary>
        /// Set by the constructor; OnClosing subscribes its N2MEventProc to deliver the hide
        /// notice.
        /// </summary>
        public MainWindow refMainWindow = null;

        /// <summary>
        /// Labels shown in nameLabel, indexed by selection number; the order must match the swatch
        /// switch in OnLoad and the cases of ___color_change: 0 background, 1 solid grid, 2 dashed
        /// grid, 3 to 5 motion backgrounds, 6 and 7 parts list background and text, 8 timeline.
        /// </summary>
        String[] SettingNames =
            new String[] { "背景色",
                "実線グリッド色",
                "破線グリッド色",
                "モーション編集背景色",
                "モーション再生中背景色",
                "コンボモーション再生中背景色",
                "パーツ一覧背景色",
                "パーツ一覧文字色",
                "タイムライン色",
                };

        /// <summary>
        /// Selection number the sliders edit; ___color_change writes only into the entry it names,
        /// so it has to be set before slider values move.
        /// </summary>
        int _currentSelect = 0;

        /// <summary>
        /// Packed colors: red in bits 16 to 23, green 8 to 15, blue 0 to 7. Properties stores them
        /// as boxed uint, and color_unpack ignores the top byte.
        /// </summary>
        uint _bgColor;
        uint _MotionBGColor;
        uint _MotionPlayBGColor;
        uint _ComboMotionPlayBGColor;
        uint _gridColor;
        uint _subGridBGColor;
        uint _PTBaseColor;
        uint _PTGlyphColor;
        uint _TimeTableColor;

        /// <summary>
        /// Pixel steps; these defaults are replaced in OnLoad from GRID_STEP and SUB_GRID_STEP, and
        /// afterwards by the step text boxes.
        /// </summary>
        uint _gridStepPX = 64;
        uint _subGridStepPX = 16;

        /// <summary>
        /// While true, step text box edits update only the local fields and skip Properties and
        /// App; it is already true during InitializeComponent and stays true through the
        /// constructor's first text assignments.
        /// </summary>
        bool stop_for_updating = true;
        /// <summary>
        /// Set by _RequestClose so that OnClosing does not cancel the close.
        /// </summary>
        bool bCloseListener = false;
        #endregion

        #region プロパティー
        #endregion

        #region 初期化


        public BGSetting(MainWindow m)
        {
            refMainWindow = m;
            // Keeps the text assignments below from writing Properties or messaging App before
            // this window has been reported to App.
            stop_for_updating = true;

            InitializeComponent();
           
            // The step values are stored as boxed int and are unboxed as int; the assignment
            // raises the TextChanged handler, which here only updates _gridStepPX.
            GridStepEdit.Text = ((int)Application.Current.Properties["GRID_STEP"]).ToString();
            SubGridStepEdit.Text = ((int)Application.Current.Properties["SUB_GRID_STEP"]).ToString();
            stop_for_updating = false;

            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            // Reports the new window to App only after the controls exist and the guard has been
            // cleared.
            app.Send__CreatedBGSetting(this);

        }
        #endregion

        #region イベントハンドラー

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            
            // Selection remembered in Properties between openings; it indexes SettingNames, so a
            // stored value outside 0 to 8 throws IndexOutOfRangeException.
            int currentSelect = (int)Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"];
            nameLabel.Content = SettingNames[currentSelect];
            // Set before the loop so that slider ValueChanged events raised below repack into this
            // same entry.
            _currentSelect = currentSelect;

            // Each color key must hold a boxed uint, because unboxing to any other type throws.
            this._bgColor = (uint)Application.Current.Properties["BGSETTING_BGCOLOR"];
            this._MotionBGColor = (uint)Application.Current.Properties["BGSETTING_MOTION_BGCOLOR"];
            this._MotionPlayBGColor = (uint)Application.Current.Properties["BGSETTING_MOTION_PLAY_BGCOLOR"];
            this._ComboMotionPlayBGColor = (uint)Application.Current.Properties["BGSETTING_COMBO_MOTION_PLAY_BGCOLOR"];
            this._gridColor = (uint)Application.Current.Properties["BGSETTING_GRIDCOLOR"];
            this._subGridBGColor = (uint)Application.Current.Properties["BGSETTING_SUBGRIDBGCOLOR"];
            this._PTBaseColor = (uint)Application.Current.Properties["BGSETTING_PTBASE_COLOR"];
            this._PTGlyphColor = (uint)Application.Current.Properties["BGSETTING_PTGLYPH_COLOR"];
            this._TimeTableColor = (uint)Application.Current.Properties["BGSETTING_TIME_TABLE_COLOR"];

            // Unboxed as int and then converted, since unboxing a boxed int straight to uint
            // throws InvalidCastException.
            this._gridStepPX = (uint)(int)Application.Current.Properties["GRID_STEP"];
            this._subGridStepPX = (uint)(int)Application.Current.Properties["SUB_GRID_STEP"]; ;
            // A change of IsChecked raises Checked or Unchecked, which store the switch state and
            // send the settings to App.
            GridOn.IsChecked = (bool)Application.Current.Properties["GRID_ENABLE"];
            SubGridOn.IsChecked = (bool)Application.Current.Properties["SUB_GRID_ENABLE"];

            // With the guard now off, text that differs from what the constructor wrote runs the
            // TextChanged handlers, which push the step to Properties and App.
            GridStepEdit.Text = _gridStepPX.ToString();
            SubGridStepEdit.Text = _subGridStepPX.ToString();

            uint _test_color = _bgColor;
            Button _target = BGColorButton;
            
            // Paints each swatch with its stored color; the case numbers here are the selection
            // numbers used throughout the class.
            for (int i = 0; i < 9; i++)
            {
                switch (i)
                {
                    case 0: _test_color = this._bgColor; _target = BGColorButton; break;
                    case 1: _test_color = this._gridColor; _target = gridColorButton; break;
                    case 2: _test_color = this._subGridBGColor; _target = SubGridBGColorButton; break;
                    case 3: _test_color = this._MotionBGColor; _target = MotionBGColorButton; break;
                    case 4: _test_color = this._MotionPlayBGColor; _target = MotionPlayBGColorButton; break;
                    case 5: _test_color = this._ComboMotionPlayBGColor; _target = ComboMotionPlayBGColorButton; break;
                    case 6: _test_color = this._PTBaseColor; _target = PtBaseBGColorButton; break;
                    case 7: _test_color = this._PTGlyphColor; _target = PtBaseTextColorButton; break;
                    case 8: _test_color = this._TimeTableColor; _target = TimelineColorButton; break;
                }

                Color setcolor = new Color();

                // Example: 0x00336699 becomes A=255, R=0x33, G=0x66, B=0x99, which gives _tr=51,
                // _tg=102 and _tb=153.
                color_unpack(ref setcolor, _test_color);
                int _tr = (int)((_test_color & 0x00ff0000) >> 16);
                int _tg = (int)((_test_color & 0x0000ff00) >> 8);
                int _tb = (int)((_test_color) & 0x000000ff);

                SolidColorBrush sBrush = new SolidColorBrush();
                sBrush.Color = setcolor;
                _target.Background = sBrush;

                // Only the selected entry drives the labels and sliders. The sliders take
                // fractions, e.g. 153/255 = 0.6, and each slider that changes value raises
                // ValueChanged, which repacks and sends an update.
                if (i == currentSelect)
                {
                    ValueStackR.Content = _tr.ToString();
                    ValueStackG.Content = _tg.ToString();
                    ValueStackB.Content = _tb.ToString();

                    RSlider.Value = (double)_tr / 255;
                    GSlider.Value = (double)_tg / 255;
                    BSlider.Value = (double)_tb / 255;
                }

            }

        }

        /// <summary>
        /// A user close is cancelled and the window is collapsed, so the same instance can be shown
        /// again. A new NortifyToMainWindow, wired to the main window's N2MEventProc, carries the
        /// hide notice. The close goes through only after _RequestClose has set bCloseListener or
        /// when bAppClosing is true.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(bCloseListener == false && !bAppClosing)
            {
                e.Cancel = true;
                this.Visibility = Visibility.Collapsed;
                NortifyToMainWindow worker = new NortifyToMainWindow();
                worker._N2MEvent += new NortifyToMainWindow.N2M_Event(this.refMainWindow.N2MEventProc);
                worker.Send__Hide_BGSetting();
            }
        }

        //ChkGridOn_Checked
        void refresh_gripdata()
        {
            // Boxing the bool? gives a plain boxed bool while the box is checked or unchecked, and
            // OnLoad reads that back with a (bool) unbox. The (bool) casts below throw if a check
            // box is in the indeterminate state.
            Application.Current.Properties["GRID_ENABLE"] = this.GridOn.IsChecked;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__UpdateBGSetting(_bgColor,
                                        _MotionBGColor,
                                        _MotionPlayBGColor,
                                        _ComboMotionPlayBGColor,
                                        _gridColor,
                                        _subGridBGColor,
                                        _PTBaseColor,
                                        _PTGlyphColor,
                            _TimeTableColor,
                            (bool)GridOn.IsChecked,
                            (bool)SubGridOn.IsChecked,
                                        _gridStepPX,
                                        _subGridStepPX
                                        );
        }
        /// <summary>
        /// Both grid check handlers end in refresh_gripdata, which stores GRID_ENABLE and sends
        /// every current setting to App.
        /// </summary>
        private void ChkGridOn_Checked(object sender, RoutedEventArgs e)
        {
            refresh_gripdata();
        }

        private void ChkGridOn_Unchecked(object sender, RoutedEventArgs e)
        {
            refresh_gripdata();
        }

        private void ChkSubGridOn_Checked(object sender, RoutedEventArgs e)
        {
            // Stores the sub-grid state first; refresh_gripdata then stores the main grid state
            // and sends both switches.
            Application.Current.Properties["SUB_GRID_ENABLE"] = this.SubGridOn.IsChecked;
            refresh_gripdata();
        }

        private void ChkSubGridOn_Unchecked(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["SUB_GRID_ENABLE"] = this.SubGridOn.IsChecked;
            refresh_gripdata();
        }


        /// <summary>
        /// Selects entry 0 and loads its channels onto the sliders. Masking a channel and dividing
        /// by the same mask equals channel/255: red 0x80 gives 0x800000/0xFF0000 = 128/255. Each
        /// slider assignment that changes the value raises ValueChanged synchronously, which
        /// repacks this entry and sends it to App.
        /// </summary>
        private void BGColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 0;
            nameLabel.Content = SettingNames[0];
            this._currentSelect = 0;
            double r = (double)(this._bgColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._bgColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._bgColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            // Stores the field after the slider events above have repacked it.
            Application.Current.Properties["BGSETTING_BGCOLOR"] = this._bgColor;
        }

        /// <summary>
        /// Same steps as BGColorButton_Click, for entry 3 and _MotionBGColor.
        /// </summary>
        private void MotionBGColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 3;
            nameLabel.Content = SettingNames[3];
            this._currentSelect = 3;
            double r = (double)(this._MotionBGColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._MotionBGColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._MotionBGColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            Application.Current.Properties["BGSETTING_MOTION_BGCOLOR"] = this._MotionBGColor;

        }

        /// <summary>
        /// Same steps as BGColorButton_Click, for entry 4 and _MotionPlayBGColor.
        /// </summary>
        private void MotionPlayBGColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 4;
            nameLabel.Content = SettingNames[4];
            this._currentSelect = 4;
            double r = (double)(this._MotionPlayBGColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._MotionPlayBGColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._MotionPlayBGColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;


            Application.Current.Properties["BGSETTING_MOTION_PLAY_BGCOLOR"] = this._MotionPlayBGColor;
        }

        /// <summary>
        /// Same steps as BGColorButton_Click, for entry 5 and _ComboMotionPlayBGColor.
        /// </summary>
        private void ComboMotionPlayBGColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 5;
            nameLabel.Content = SettingNames[5];
            this._currentSelect = 5;
            double r = (double)(this._ComboMotionPlayBGColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._ComboMotionPlayBGColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._ComboMotionPlayBGColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;
            Application.Current.Properties["BGSETTING_COMBO_MOTION_PLAY_BGCOLOR"] = this._ComboMotionPlayBGColor;

        }

        /// <summary>
        /// Same steps as BGColorButton_Click, for entry 1 and _gridColor.
        /// </summary>
        private void gridColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 1;
            nameLabel.Content = SettingNames[1];
            this._currentSelect = 1;
            double r = (double)(this._gridColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._gridColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._gridColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            Application.Current.Properties["BGSETTING_GRIDCOLOR"] = this._gridColor;

        }

        /// <summary>
        /// Entry 2. It also writes the channel labels from the fractions, because a slider whose
        /// value does not change raises no ValueChanged, and ___color_change would then leave the
        /// labels as they were.
        /// </summary>
        private void SubGridBGColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 2;
            nameLabel.Content = SettingNames[2];
            this._currentSelect = 2;
            double r = (double)(this._subGridBGColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._subGridBGColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._subGridBGColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            ValueStackR.Content = ((r * 255)).ToString();
            ValueStackG.Content = ((g * 255)).ToString();
            ValueStackB.Content = ((b * 255)).ToString();

            Application.Current.Properties["BGSETTING_SUBGRIDBGCOLOR"] = this._subGridBGColor;
        }

        /// <summary>
        /// Entry 6, with the same slider and label steps as SubGridBGColorButton_Click.
        /// </summary>
        private void PtBaseBGColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 6;
            nameLabel.Content = SettingNames[6];
            this._currentSelect = 6;
            double r = (double)(this._PTBaseColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._PTBaseColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._PTBaseColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            ValueStackR.Content = ((r * 255)).ToString();
            ValueStackG.Content = ((g * 255)).ToString();
            ValueStackB.Content = ((b * 255)).ToString();

            Application.Current.Properties["BGSETTING_PTBASE_COLOR"] = this._PTBaseColor;
        }
        
        /// <summary>
        /// Entry 7, with the same slider and label steps as SubGridBGColorButton_Click.
        /// </summary>
        private void PtBaseTextColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 7;
            nameLabel.Content = SettingNames[7];
            this._currentSelect = 7;
            double r = (double)(this._PTGlyphColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._PTGlyphColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._PTGlyphColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            ValueStackR.Content = ((r * 255)).ToString();
            ValueStackG.Content = ((g * 255)).ToString();
            ValueStackB.Content = ((b * 255)).ToString();

            Application.Current.Properties["BGSETTING_PTGLYPH_COLOR"] = this._PTGlyphColor;
        }

        /// <summary>
        /// Entry 8, with the same slider and label steps as SubGridBGColorButton_Click.
        /// </summary>
        private void TimelineColorButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 8;
            nameLabel.Content = SettingNames[8];
            this._currentSelect = 8;
            double r = (double)(this._TimeTableColor & 0x00ff0000) / (double)0x00ff0000;
            double g = (double)(this._TimeTableColor & 0x0000ff00) / (double)0x0000ff00;
            double b = (double)(this._TimeTableColor & 0x000000ff) / (double)0x000000ff;

            RSlider.Value = r;
            GSlider.Value = g;
            BSlider.Value = b;

            ValueStackR.Content = ((r * 255)).ToString();
            ValueStackG.Content = ((g * 255)).ToString();
            ValueStackB.Content = ((b * 255)).ToString();

            Application.Current.Properties["BGSETTING_TIME_TABLE_COLOR"] = this._TimeTableColor;

        }
        /// <summary>
        /// Last channel values, 0 to 255, taken from the sliders. ___color_change packs all three,
        /// so a channel whose slider has not raised ValueChanged keeps its earlier value.
        /// </summary>
        uint R = 0;
        uint G = 0;
        uint B = 0;

        /// <summary>
        /// Converts the fraction to 0 to 255 by truncation, so 0.5 gives 127, then repacks the
        /// selected entry and sends the full settings to App. This runs for every change, including
        /// the ones made by swatch clicks and OnLoad.
        /// </summary>
        private void RSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double v = e.NewValue;

            R = (uint)(v * 255);
            ___color_change();

            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__UpdateBGSetting(_bgColor,
                                        _MotionBGColor,
                                        _MotionPlayBGColor,
                                        _ComboMotionPlayBGColor,
                                        _gridColor,
                                        _subGridBGColor,
                                        _PTBaseColor,
                                        _PTGlyphColor,
                            _TimeTableColor,
                            (bool)GridOn.IsChecked,
                            (bool)SubGridOn.IsChecked,
                                        _gridStepPX,
                                        _subGridStepPX
                                        );
        }

        /// <summary>
        /// Same path as RSlider_ValueChanged, for green.
        /// </summary>
        private void GSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double v = e.NewValue;
            G = (uint)(v * 255);
            ___color_change();
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__UpdateBGSetting(_bgColor,
                                        _MotionBGColor,
                                        _MotionPlayBGColor,
                                        _ComboMotionPlayBGColor,
                                        _gridColor,
                                        _subGridBGColor,
                                        _PTBaseColor,
                                        _PTGlyphColor,
                            _TimeTableColor,
                            (bool)GridOn.IsChecked,
                            (bool)SubGridOn.IsChecked,
                                        _gridStepPX,
                                        _subGridStepPX
                                        );

        }

        /// <summary>
        /// Same path as RSlider_ValueChanged, for blue.
        /// </summary>
        private void BSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double v = e.NewValue;
            B = (uint)(v * 255);
            ___color_change();
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__UpdateBGSetting(_bgColor,
                                        _MotionBGColor,
                                        _MotionPlayBGColor,
                                        _ComboMotionPlayBGColor,
                                        _gridColor,
                                        _subGridBGColor,
                                        _PTBaseColor,
                                        _PTGlyphColor,
                            _TimeTableColor,
                            (bool)GridOn.IsChecked,
                            (bool)SubGridOn.IsChecked,
                                        _gridStepPX,
                                        _subGridStepPX
                                        );

        }

        /// <summary>
        /// Expands a packed value into an opaque Color, discarding the top byte and forcing A to
        /// 255. Color is a struct, so it is passed by ref and the caller's variable receives the
        /// channels.
        /// </summary>
        private void color_unpack(ref Color col,uint p)
        {
            col.A = (byte)255;
            col.R = (byte)((p & 0x00ff0000) >> 16);
            col.G = (byte)((p & 0x0000ff00) >> 8);
            col.B = (byte)((p & 0x000000ff));

        }

        /// <summary>
        /// Packs R, G and B under alpha 0xFF, so R=255, G=128, B=0 gives 0xFFFF8000; the 0xFF masks
        /// keep each channel within its byte. It shows the channel numbers, then stores the color
        /// into the button, field and Properties key chosen by _currentSelect. An index outside 0
        /// to 8 matches no case, so only the labels change. App is not called here; the slider
        /// handlers do that afterwards.
        /// </summary>
        private void ___color_change()
        {
            uint _packed_col = (uint)0xff000000 |
            ((R & (uint)0x000000ff) << 16) |
            ((G & (uint)0x000000ff) << 8) |
            ((B & (uint)0x000000ff));

            Color tcol;
            tcol = new Color();
            color_unpack(ref tcol, _packed_col);

            SolidColorBrush sBrush = new SolidColorBrush();
            sBrush.Color = tcol;

            ValueStackR.Content = R.ToString();
            ValueStackG.Content = G.ToString();
            ValueStackB.Content = B.ToString();


            switch(_currentSelect)
            {
                case 0:
                    BGColorButton.Background = sBrush;
                    this._bgColor = _packed_col;
                    Application.Current.Properties["BGSETTING_BGCOLOR"] = _packed_col;
                    break;
                case 1:
                    gridColorButton.Background = sBrush;
                    this._gridColor = _packed_col;
                    Application.Current.Properties["BGSETTING_GRIDCOLOR"] = _packed_col;
                    break;
                case 2: 
                    SubGridBGColorButton.Background = sBrush;
                    this._subGridBGColor = _packed_col;
                    Application.Current.Properties["BGSETTING_SUBGRIDBGCOLOR"] = _packed_col;
                    break;
                case 3:
                    MotionBGColorButton.Background = sBrush;
                    this._MotionBGColor = _packed_col;
                    Application.Current.Properties["BGSETTING_MOTION_BGCOLOR"] = _packed_col;
                    break;
                case 4:
                    MotionPlayBGColorButton.Background = sBrush;
                    this._MotionPlayBGColor = _packed_col;
                    Application.Current.Properties["BGSETTING_MOTION_PLAY_BGCOLOR"] = _packed_col;
                    break;
                case 5: 
                    ComboMotionPlayBGColorButton.Background = sBrush;
                    this._ComboMotionPlayBGColor = _packed_col;
                    Application.Current.Properties["BGSETTING_COMBO_MOTION_PLAY_BGCOLOR"] = _packed_col;
                    break;
                case 6:
                    PtBaseBGColorButton.Background = sBrush;
                    this._PTBaseColor = _packed_col;
                    Application.Current.Properties["BGSETTING_PTBASE_COLOR"] = _packed_col;
                    break;
                case 7: 
                    PtBaseTextColorButton.Background = sBrush;
                    this._PTGlyphColor = _packed_col;
                    Application.Current.Properties["BGSETTING_PTGLYPH_COLOR"] = _packed_col;
                    break;
                case 8:
                    TimelineColorButton.Background = sBrush;
                    this._TimeTableColor = _packed_col;
                    Application.Current.Properties["BGSETTING_TIME_TABLE_COLOR"] = _packed_col;
                    break;
            }
        }

        /// <summary>
        /// Parses the text as uint, and any failure, such as empty text, letters, a minus sign or a
        /// number beyond uint range, becomes 0; values above 8192 are clamped. Writing back
        /// normalized text that differs, such as "0064" becoming "64", raises TextChanged again,
        /// and that second pass parses the same number. Properties and App are updated only once
        /// stop_for_updating is false, and the step is stored as int to match the int unboxing in
        /// the constructor and OnLoad.
        /// </summary>
        private void GridStepEdit_TextChanged(object sender, TextChangedEventArgs e)
        {

            uint outValue = 0;
            try
            {
                outValue = uint.Parse(GridStepEdit.Text);
            }
            catch
            {
                outValue = 0;
            }

            if (outValue > MaximumGridStep)
                outValue = MaximumGridStep;

            GridStepEdit.Text = outValue.ToString();

            _gridStepPX = outValue;
            if (stop_for_updating == false)
            {
                Application.Current.Properties["GRID_STEP"] = (int)outValue;
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__UpdateBGSetting(_bgColor,
                                            _MotionBGColor,
                                            _MotionPlayBGColor,
                                            _ComboMotionPlayBGColor,
                                            _gridColor,
                                            _subGridBGColor,
                                            _PTBaseColor,
                                            _PTGlyphColor,
                                _TimeTableColor,
                                (bool)GridOn.IsChecked,
                                (bool)SubGridOn.IsChecked,
                                            _gridStepPX,
                                            _subGridStepPX
                                            );
            }
        }

        /// <summary>
        /// Passes key presses to App.AppKeydown unless the event came from a TextBox, so typing in
        /// the step boxes stays local. The check compares exact types, so a class derived from
        /// TextBox is still passed on. Only the Shift and Control modifiers are read, and isAlt
        /// stays false.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            bool isAlt = false;
            bool isCtrl = false;
            bool isShift = false;

            ModifierKeys mod = Keyboard.Modifiers;
            isShift = !((mod & ModifierKeys.Shift) == ModifierKeys.None);
            isCtrl = !((mod & ModifierKeys.Control) == ModifierKeys.None);

            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (e.OriginalSource.GetType() != typeof(TextBox))
                app.AppKeydown(key, isAlt, isCtrl, isShift,false);
        }
        /// <summary>
        /// Same parse, clamp and write-back steps as GridStepEdit_TextChanged, for the sub-grid
        /// step stored under SUB_GRID_STEP.
        /// </summary>
        private void SubGridStepEdit_TextChanged(object sender, TextChangedEventArgs e)
        {
            uint outValue = 0;
            try
            {
                outValue = uint.Parse(SubGridStepEdit.Text);
            }
            catch
            {
                outValue = 0;
            }

            if (outValue > MaximumSubGridStep)
                outValue = MaximumSubGridStep;

            SubGridStepEdit.Text = outValue.ToString();

            _subGridStepPX = outValue;

            if (stop_for_updating == false)
            {
                Application.Current.Properties["SUB_GRID_STEP"] = (int)outValue;
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__UpdateBGSetting(_bgColor,
                                            _MotionBGColor,
                                            _MotionPlayBGColor,
                                            _ComboMotionPlayBGColor,
                                            _gridColor,
                                            _subGridBGColor,
                                            _PTBaseColor,
                                            _PTGlyphColor,
                                _TimeTableColor,
                                (bool)GridOn.IsChecked,
                                (bool)SubGridOn.IsChecked,
                                            _gridStepPX,
                                            _subGridStepPX
                                            );
            }

        }

            #endregion

        #region イベント

        /// <summary>
        /// Each request runs its work through Dispatcher.Invoke, which blocks the caller until the
        /// UI thread has run it, so callers on other threads are marshalled. A lock disables the
        /// window and, when Params is a boxed true, removes its chrome; Params must be a boxed bool
        /// or the unbox throws. An unlock restores the ToolWindow style and enables input, and
        /// RequestClose closes for real. Request types not listed are ignored.
        /// </summary>
        public void N2BGSEventProc(object sender, N2BGS_EventArgs e)
        {
            switch (e.Type)
            {
                case N2BGS_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            if ((bool)e.Params == true)
                            {
                                this.WindowStyle = WindowStyle.None;
                            }
                            IsEnabled = false;
                        }
                        ));
                    }
                    break;
                case N2BGS_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                    {
                        this.Dispatcher.Invoke(new Action(_UnlockControl));
                    }
                    break;
                case N2BGS_EventArgs.EVENT_TYPE.RequestClose:
                    {
                        this.Dispatcher.Invoke(new Action(_RequestClose));
                    }
                    break;
                case N2BGS_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    {
                        this.Dispatcher.Invoke(new Action(_ResetControl));
                    }
                    break;
            }
        }
        private void _UnlockControl()
        {
            // Sets ToolWindow whether or not the lock removed the chrome.
            this.WindowStyle = WindowStyle.ToolWindow;
            IsEnabled = true;
        }

        private void _RequestClose()
        {
            // Must be set before Close so that OnClosing does not cancel the close and hide the
            // window instead.
            bCloseListener = true;
            Close();
        }

        private static void _ResetControl()
        {

        }
        #endregion

        /// <summary>
        /// Reads the window's IsKeyboardFocused on the UI thread for a caller on any thread. The
        /// lambda writes the captured local, and Invoke returns only after it has run, so temp
        /// holds the value before it is returned.
        /// </summary>
        public bool Check_KBFocus()
        {
            bool temp = false;
            this.Dispatcher.Invoke(new Action(() =>
            {
                temp = this.IsKeyboardFocused;
            }));
            return temp;
        }

        #region 内部処理
#endregion
    }

}
