/*
 * Shows one help page in a dialog and keeps the dialog's size from one opening to the next. The
 * caller picks a page with SetType before showing the dialog. On Loaded, UpdateData adds the
 * matching help control to help_panel and applies the size stored in the application-wide HELP_W
 * and HELP_H properties. After that, SizeChanged tracks the current size, and Closing writes it
 * back as whole numbers. Enter and the OK button close the dialog with DialogResult true, and
 * Escape closes it with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENMETEC
{
    /// <summary>
    /// HelpDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class HelpDialog : Window
    {
        /// <summary>
        /// ヘルプウインドウのタイプ
        /// </summary>
        public enum HELP_TYPE
        {
            /// <summary>GMCMTのメインウインドウ</summary>
            MAIN_WINDOW = 0,
            /// <summary>モーションのSPPを編集するウインドウ</summary>
            SPP,
            /// <summary>モーションのタイムテーブルを編集するウインドウ</summary>
            TIME_TABLE,
            /// <summary>パーツツリーを編集するウインドウ</summary>
            PARTS_TREE,
            /// <summary>パーツの情報のタブ全体</summary>
            INFO_WINDOW,
            /// <summary>パーツの情報-パーツタブ</summary>
            INFO_PARTS_TAB,
            /// <summary>パーツの情報-画像タブ</summary>
            INFO_IMAGE_TAB,
            /// <summary>パーツの情報-当たり判定タブ</summary>
            INFO_COLLISION_TAB,
            /// <summary>コンボモーションパーツのモーション設定</summary>
            COMBO_MOTION,
            /// <summary>テクスチャ座標を編集するウインドウ</summary>
            UVE,
            /// <summary>バグ報告の対処方法</summary>
            BUG,
            /// <summary>リソース化</summary>
            RESOURCE,
            /// <summary>不明なタイプ</summary>
            UNKNOWN
        }

        /// <summary>
        /// Read only by UpdateData. The constructor sets MAIN_WINDOW, and SetType may replace it.
        /// </summary>
        private HELP_TYPE type = default(HELP_TYPE);

        /// <summary>
        /// Last known size, written back to HELP_W and HELP_H on Closing. UpdateData seeds it and
        /// SizeChanged keeps it current.
        /// </summary>
        private double width;
        private double height;
        /// <summary>
        /// Stays false until UpdateData has applied the stored size, so SizeChanged events raised
        /// before then leave width and height alone.
        /// </summary>
        private bool isOpened;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HelpDialog()
        {
            // Help for the main window is shown unless SetType is called before the window loads.
            this.type = HELP_TYPE.MAIN_WINDOW;

            this.InitializeComponent();
        }

        /// <summary>
        /// タイプの設定
        /// </summary>
        /// <param name="parent">親ウインドウ</param>
        /// <param name="type">ヘルプウインドウのタイプ</param>
        public void SetType( Window parent, HELP_TYPE type )
        {
            // Call before the window loads: type is read only in the Loaded handler, so a later
            // call changes nothing on screen.
            this.Owner = parent;
            this.type = type;
        }

        /// <summary>
        /// 表示の更新
        /// </summary>
        private void UpdateData()
        {
            // One help control is added per load. UNKNOWN, or any value without a case, matches
            // nothing and leaves the panel empty.
            switch (type)
            {
                case HELP_TYPE.MAIN_WINDOW:
                    this.help_panel.Children.Add(new Help_MainWindow());
                    break;
                case HELP_TYPE.SPP:
                    this.help_panel.Children.Add(new Help_SPP());
                    break;
                case HELP_TYPE.TIME_TABLE:
                    this.help_panel.Children.Add(new Help_TimeTable());
                    break;
                case HELP_TYPE.PARTS_TREE:
                    this.help_panel.Children.Add(new Help_PartsTree());
                    break;
                case HELP_TYPE.INFO_WINDOW:
                    this.help_panel.Children.Add(new Help_InfoWindow());
                    break;
                case HELP_TYPE.INFO_PARTS_TAB:
                    this.help_panel.Children.Add(new Help_InfoPartsTab());
                    break;
                case HELP_TYPE.INFO_IMAGE_TAB:
                    this.help_panel.Children.Add(new Help_InfoImageTab());
                    break;
                case HELP_TYPE.INFO_COLLISION_TAB:
                    this.help_panel.Children.Add(new Help_InfoCollisionTab());
                    break;
                case HELP_TYPE.COMBO_MOTION:
                    this.help_panel.Children.Add(new Help_ComboMotion());
                    break;
                case HELP_TYPE.UVE:
                    this.help_panel.Children.Add(new Help_UVEditor());
                    break;
                case HELP_TYPE.BUG:
                    this.help_panel.Children.Add(new Help_Bug());
                    break;
                case HELP_TYPE.RESOURCE:
                    this.help_panel.Children.Add(new Help_Res());
                    break;
            }

            // Both keys must already hold boxed int values. A missing key gives null, and the
            // unboxing cast then throws, as it does for any other stored type.
            int w = (int)App.Current.Properties["HELP_W"];
            int h = (int)App.Current.Properties["HELP_H"];

            // A negative stored value keeps the size from XAML. For example, HELP_W = -1 leaves
            // Width as it is, while HELP_H = 500 sets Height to 500.
            if (w >= 0) { this.Width = w; }
            if (h >= 0) { this.Height = h; }

            // Seeds the tracked size from the values just applied, so closing without any resize
            // writes the same numbers back.
            this.width = this.Width;
            this.height = this.Height;

            // From here on SizeChanged may update width and height.
            this.isOpened = true;
        }

        /// <summary>
        /// イベントのロード
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void HelpDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Choosing the page on Loaded rather than in the constructor lets a SetType call made
            // after construction take effect.
            this.UpdateData();
        }

        private void apply()            
        {

        }

        /// <summary>
        /// OKボタンを押した時の処理
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void ok_button_Click(object sender, RoutedEventArgs e)
        {
            this.apply();

            // Setting DialogResult is valid only for a window shown with ShowDialog; for a window
            // opened with Show it throws InvalidOperationException.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// キーダウン時の処理関数
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void HelpDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Return follows the same steps as the OK button and Escape closes with DialogResult
            // false; any other key is ignored.
            if (e.Key == Key.Return)
            {
                    this.apply();

                    this.DialogResult = true;
                    this.Close();
            }
            else if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
                this.Close();
            }
        }

        /// <summary>
        /// ウインドウを閉じる時にイベントを呼び出す
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void HelpDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The int cast truncates the size, so a width of 640.75 is stored as 640.
            App.Current.Properties["HELP_W"] = (int)this.width;
            App.Current.Properties["HELP_H"] = (int)this.height;
        }


        /// <summary>
        /// ウインドウサイズが変更された時に保存する
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void HelpDialog_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ActualWidth and ActualHeight give the rendered size after a user resize. Changes
            // that come before isOpened is set are ignored.
            if (this.isOpened)
            {
                this.width = this.ActualWidth;
                this.height = this.ActualHeight;
            }
        }
    }
}
