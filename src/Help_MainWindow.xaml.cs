/*
 * Restores which of five help tabs was open and how far its document was scrolled when this
 * control is shown again. Grid_Unloaded saves the selected tab index (0 to 4) and that tab's
 * scroll offset in statics shared by all instances. Grid_Loaded reselects the tab and sets flag.
 * The next Grid_LayoutUpdated finds the ScrollViewer of the matching document, doc_03, doc_05,
 * doc_07, doc_09 or doc_11, applies the offset and clears flag, so the restore runs once per load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RENMETEC
{
    /// <summary>
    /// Help_MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_MainWindow : UserControl
    {
        /// <summary>
        /// Index 0 to 4, matching tab_01 to tab_05. scroll_var holds the offset of this tab only,
        /// since just the tab open at unload is remembered.
        /// </summary>
        static private uint selected_tab = 0;
        static private double scroll_var = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Help_MainWindow()
        {
            InitializeComponent();
        }



        /// <summary>
        /// メインウインドウのロード
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベント情報</param>
        private void Grid_Loaded( object sender, RoutedEventArgs e )
        {
            // A stored index outside 0 to 4 selects nothing and leaves flag false, so no scroll is
            // restored.
            switch (selected_tab)
            {
                case 0: this.tab_01.IsSelected = true; this.flag = true; break;
                case 1: this.tab_02.IsSelected = true; this.flag = true; break;
                case 2: this.tab_03.IsSelected = true; this.flag = true; break;
                case 3: this.tab_04.IsSelected = true; this.flag = true; break;
                case 4: this.tab_05.IsSelected = true; this.flag = true; break;
            }
        }


        /// <summary>
        /// Set only by Grid_Loaded and cleared by the first Grid_LayoutUpdated after it. Without
        /// the reset, every later layout pass would pull the view back to the saved offset.
        /// </summary>
        bool flag = false;

        /// <summary>
        /// メインウインドウのロード後に一度だけ呼び出される関数
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベント情報</param>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            if (flag == true)
            {
                FlowDocumentScrollViewer fv = null;
                // Uses the same index-to-document order as Grid_Unloaded, so the offset goes to
                // the document it was read from.
                switch (selected_tab)
                {
                    case 0: fv = this.doc_03; break;
                    case 1: fv = this.doc_05; break;
                    case 2: fv = this.doc_07; break;
                    case 3: fv = this.doc_09; break;
                    case 4: fv = this.doc_11; break;
                }

                if (fv != null)
                {
                    // PART_ContentHost is the ScrollViewer inside the viewer's template. The
                    // lookup returns null until the template is applied, which is why it waits for
                    // a layout pass.
                    ScrollViewer v = fv.Template.FindName("PART_ContentHost", fv) as ScrollViewer;
                    if (v != null) { v.ScrollToVerticalOffset(scroll_var); }
                }

                // Cleared even when no ScrollViewer was found, so the restore is not retried.
                this.flag = false;
            }
        }





        /// <summary>
        /// この「ユーザーコントロール」を閉じる時の動作
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベントデータ</param>
        private void Grid_Unloaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer v = null;
            // Checked in tab order; if no tab is selected, v stays null and both statics are left
            // unchanged.
            if ( this.tab_01.IsSelected == true )
            {
                selected_tab = 0;
                v = this.doc_03.Template.FindName("PART_ContentHost", this.doc_03) as ScrollViewer;
            }
            else if ( this.tab_02.IsSelected == true )
            {
                selected_tab = 1;
                v = this.doc_05.Template.FindName("PART_ContentHost", this.doc_05) as ScrollViewer;
            }
            else if ( this.tab_03.IsSelected == true )
            {
                selected_tab = 2;
                v = this.doc_07.Template.FindName("PART_ContentHost", this.doc_07) as ScrollViewer;
            }
            else if (this.tab_04.IsSelected == true)
            {
                selected_tab = 3;
                v = this.doc_09.Template.FindName("PART_ContentHost", this.doc_09) as ScrollViewer;
            }
            else if (this.tab_05.IsSelected == true)
            {
                selected_tab = 4;
                v = this.doc_11.Template.FindName("PART_ContentHost", this.doc_11) as ScrollViewer;
            }

            // For example, closing with tab_04 open at offset 180 stores 3 and 180, and the next
            // load selects tab_04 and scrolls doc_09 to 180.
            if (v != null) { scroll_var = v.VerticalOffset; }
        }





    }
}
