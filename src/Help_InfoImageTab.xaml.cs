/*
 * Restores the help document's vertical scroll position when this control is shown again. Loaded
 * raises scrolling, and the next Grid_LayoutUpdated scrolls doc_01's inner ScrollViewer to
 * scroll_var and then clears the flag. Unloaded stores the current offset back into scroll_var.
 * Because scroll_var is static, the position carries over to every later instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RENMETEC
{
    /// <summary>
    /// Help_InfoImageTab.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_InfoImageTab : UserControl
    {
        /// <summary>
        /// True only from Loaded until the next layout pass. LayoutUpdated fires many times, and
        /// this flag limits the restore to one pass.
        /// </summary>
        private bool scrolling;

        static private double scroll_var = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_InfoImageTab()
        {
            InitializeComponent();
        }


        /// <summary>
        /// メインウインドウのロード
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベント情報</param>
        private void UserControl_Loaded( object sender, RoutedEventArgs e )
        {
            this.scrolling = true;
        }


        /// <summary>
        /// メインウインドウのロード後に一度だけ呼び出される関数
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベント情報</param>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            if (this.scrolling == true)
            {
                FlowDocumentScrollViewer fv = this.doc_01;
                if (fv != null)
                {
                    // PART_ContentHost is the named ScrollViewer inside the viewer's template. The
                    // as-cast gives null if it is absent or of another type, and then nothing
                    // scrolls.
                    ScrollViewer v = fv.Template.FindName("PART_ContentHost", fv) as ScrollViewer;
                    if (v != null) { v.ScrollToVerticalOffset(scroll_var); }
                }

                // Cleared even when the lookup failed, so later layout passes do not retry.
                this.scrolling = false;
            }
        }



        /// <summary>
        /// この「ユーザーコントロール」を閉じる時の動作
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer v = null;

            v = this.doc_01.Template.FindName("PART_ContentHost", this.doc_01) as ScrollViewer;

            if (v != null) { scroll_var = v.VerticalOffset; }
        }
    }
}
