/*
 * Code-behind for a window that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// MotionSettingDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class MotionSettingDialog : Window
    {
        public MotionSettingDialog()
        {
            this.InitializeComponent();
        }
    }
}
