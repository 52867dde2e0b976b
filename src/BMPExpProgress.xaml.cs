/*
 * The constructor only loads this window's XAML-defined layout and contents.
 */
using System.Windows;

namespace RENMETEC
{
	/// <summary>
	/// BMPExpProgress.xaml の相互作用ロジック
	/// </summary>

	public partial class BMPExpProgress : Window
	{
		public BMPExpProgress()
		{
			InitializeComponent();
		}
	}
}
