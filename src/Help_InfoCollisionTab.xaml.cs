using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// Help_InfoCollisionTab.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_InfoCollisionTab : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_InfoCollisionTab()
        {
            // InitializeComponent loads the XAML, and named elements stay null until it returns.
            InitializeComponent();
        }
    }
}
