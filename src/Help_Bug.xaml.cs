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
            // InitializeComponent loads the XAML, and named elements stay null until it returns.
            InitializeComponent();
        }
    }
}
