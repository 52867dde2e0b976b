using System.Windows;

namespace RENMETEC
{
    /// <summary>
    /// WARNING_POPUP.xaml の相互作用ロジック
    /// </summary>
    public partial class WARNING_POPUP : Window
    {
        /// <summary>
        /// ボタンの種類
        /// </summary>
        public enum aka
        {
            /// <summary>OKボタンのみ</summary>
            OKONLY
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <param name="title">ウインドウのタイトル</param>
        /// <param name="type">ボタンの種類（OKONLY のみ）</param>
        public WARNING_POPUP(string message, string title, aka type)
        {
            InitializeComponent();

            this.Title = title;
            this.MessageText.Text = message;
        }

        // OK
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
