using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// Help_UVEditor.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_UVEditor : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_UVEditor()
        {
            // This page keeps no scroll state and is defined wholly in XAML.
            InitializeComponent();
        }
    }
}
