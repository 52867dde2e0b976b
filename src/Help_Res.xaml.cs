using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// Help_Res.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_Res : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_Res()
        {
            // This page has no code state, and no scroll position is kept between openings.
            InitializeComponent();
        }
    }
}
