/*
 * Captures one keyboard shortcut in a modal dialog. Initialize shows the current combination, and
 * each accepted key press replaces it; the caller reads the result from Setting_Key and the
 * modifier flags after the dialog closes. Every captured combination is checked against the App's
 * other shortcuts through ShortCutKeys_FindKeyPattern. A clash is shown in tbDup/tbDup_v and
 * remembered in DupKeyType, and confirming with Return clears the clashing shortcut through
 * SetCSKey. The OK and NG buttons close with true or false, and DEL closes with true and an empty
 * key.
 */
namespace RENMETEC
{
    using GMCMTI;
    using System.CodeDom.Compiler;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using System.Windows.Controls.Primitives;
    using System.Xaml;
    using System.Windows.Interop;
    using srExt;

    /// <summary>
    /// SCSettingDlg.xaml の相互作用ロジック
    /// </summary>
    public partial class SCSettingDlg : Window
    {
        public Key Setting_Key { get; private set; }
        public bool bAlt { get; private set; }
        public bool bCtrl { get; private set; }
        public bool bShift { get; private set; }

        /// <summary>
        /// -1 means no clash; any other value is what FindKeyPattern returned for the shortcut that
        /// uses the same combination.
        /// </summary>
        public int DupKeyType;
        /// <summary>
        /// Value given to Initialize; it is passed to FindKeyPattern with each captured combination
        /// and stays -1 until then.
        /// </summary>
        int _mine_type;

        public SCSettingDlg()
        {
            InitializeComponent();

            Setting_Key = Key.None;
            bAlt = false;
            bCtrl = false;
            bShift = false;
            DupKeyType = -1;
            _mine_type = -1;
        }

        private void MainWin_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(btOK);
        }

        /// <summary>
        /// Call before showing the dialog. The old combination is only displayed; Setting_Key and
        /// the flags keep their constructor values until a key is captured or DEL is pressed.
        /// Modifiers are listed as Alt, Ctrl, Shift, so Ctrl and Shift with F5 give "Ctrl + Shift +
        /// F5".
        /// </summary>
        public void Initialize(int mine_type, Key old_key, bool b_old_alt, bool b_old_ctrl, bool b_old_shift)
        {
            this.tbKeys.Text = (b_old_alt ? "Alt + " : "") + (b_old_ctrl ? "Ctrl + " : "") + (b_old_shift ? "Shift + " : "") + old_key;
            this.tbDup.Visibility = Visibility.Hidden;
            this.tbDup_v.Visibility = Visibility.Hidden;
            _mine_type = mine_type;
            DupKeyType = -1;
        }

        private void SCSettingDlg_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;

            if (key == Key.Return)
            {
                DialogResult = true;

                // When a clash was found for the accepted combination, the other shortcut is set
                // to Key.None so the two do not share one key.
                if (DupKeyType != -1)
                {
                    App mainApp = (App)Application.Current.Properties["APP_INSTANCE"];
                    mainApp.SetCSKey(DupKeyType, Key.None, false, false, false); // ダメなショートカットキー指定をアウトにする
                }

                this.Close();
                return;
            }

            // 設定がキャンセルされた場合
            if (key == Key.Escape)
            {
                // DialogResult is not set here, so ShowDialog does not report a confirmation.
                this.Close();
                return;
            }

            // TABキーが押されたときは、入力されなかったものとして扱う
            if (key == Key.Tab)
            {
                return;
            }

            // それ以外に押されていいキー
            if (key == Key.LeftShift)
            {
                return;
            }
            if (key == Key.RightShift)
            {
                return;
            }
            if (key == Key.LeftCtrl)
            {
                return;
            }
            if (key == Key.RightCtrl)
            {
                return;
            }
            if (key == Key.LeftAlt)
            {
                return;
            }
            if (key == Key.RightAlt)
            {
                return;
            }
            // WPF reports keys pressed with Alt as Key.System, so these are dropped along with
            // lone modifier presses. None of these early returns set e.Handled.
            if (key == Key.System)
            {
                return;
            }

            this.tbDup.Visibility = Visibility.Hidden;
            this.tbDup_v.Visibility = Visibility.Hidden;
            // b_alt is never set from the modifiers, so a captured combination always stores bAlt
            // as false.
            bool b_alt = false;
            bool b_ctrl = false;
            bool b_shift = false;
            ModifierKeys mf_keys = System.Windows.Input.Keyboard.Modifiers;

            b_shift = ((mf_keys & ModifierKeys.Shift) != 0);
            b_ctrl = ((mf_keys & ModifierKeys.Control) != 0);
            // For example, Shift held with A gives "Shift + A".
            tbKeys.Text = (b_ctrl ? "Ctrl + " : "") + (b_shift ? "Shift + " : "") + key;
            Setting_Key = key;
            bAlt = b_alt;
            bCtrl = b_ctrl;
            bShift = b_shift;
            DupKeyType = -1;

            // キーの重複チェック内部分
            App mainApp2 = (App)Application.Current.Properties["APP_INSTANCE"];
            string s_name = "";
            // Returns -1 when no other shortcut uses this combination; otherwise it fills s_name
            // with the name shown in tbDup_v.
            int ty = mainApp2.ShortCutKeys_FindKeyPattern(ref s_name, _mine_type, Setting_Key, bAlt, bCtrl, bShift);
            if (ty != -1)
            {
                // 重複内容が見つかった
                this.tbDup.Visibility = Visibility.Visible;
                this.tbDup_v.Visibility = Visibility.Visible;
                this.tbDup_v.Text = "「" + s_name + "」";
                DupKeyType = ty;
            }

            // Only captured keys are marked handled; the keys returned early above continue
            // routing.
            e.Handled = true;
        }

        // OKボタン
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        // NGボタン
        private void NO_click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        // DELボタン
        private void DEL_Click(object sender, RoutedEventArgs e)
        {
            // Clearing to Key.None with a true result tells the caller to store no shortcut.
            Setting_Key = Key.None;
            this.bAlt = false;
            this.bCtrl = false;
            this.bShift = false;
            DupKeyType = -1;
            this.DialogResult = true;
            this.Close();
        }
    }
}
