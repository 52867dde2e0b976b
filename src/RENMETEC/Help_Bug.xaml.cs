// Help_Bug: HelpDialog に表示する「不具合情報」のヘルプ
using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// Help_Bug.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_Bug : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_Bug()
        {
            InitializeComponent();
        }
    }
}
