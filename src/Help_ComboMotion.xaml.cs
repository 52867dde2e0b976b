using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// Help_ComboMotion.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_ComboMotion : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_ComboMotion()
        {
            // InitializeComponent loads the XAML, and named elements stay null until it returns.
            InitializeComponent();
        }
    }
}
