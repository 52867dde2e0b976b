/*
 * Reopens the information-window help on the tab the user last viewed, scrolled to the same place.
 * Unloaded records the selected tab index and that tab's scroll offset in two statics. Loaded
 * selects the stored tab and raises scrolling, and the following Loaded_LayoutUpdated scrolls the
 * matching document, doc_04, doc_06 or doc_08, then clears the flag. The statics are shared by
 * every instance of the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RENMETEC
{
    /// <summary>
    /// Help_InfoWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class Help_InfoWindow : UserControl
    {
        /// <summary>
        /// Raised in Loaded only when selected_tab matches a tab, and cleared after the first
        /// layout pass.
        /// </summary>
        private bool scrolling;
        
        /// <summary>
        /// Holds 0 to 2, for tab_01 to tab_03. The single scroll_var always belongs to this tab.
        /// </summary>
        static private uint selected_tab = 0;
        static private double scroll_var = 0;

        public Help_InfoWindow()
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
            // Selecting the tab here changes which document is laid out, so the scroll is deferred
            // to the next layout pass, when that viewer's template exists.
            switch (selected_tab)
            {
                case 0: this.tab_01.IsSelected = true; this.scrolling = true; break;
                case 1: this.tab_02.IsSelected = true; this.scrolling = true; break;
                case 2: this.tab_03.IsSelected = true; this.scrolling = true; break;
            }
        }


        /// <summary>
        /// メインウインドウのロード後に一度だけ呼び出される関数
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="e">イベント情報</param>
        private void Loaded_LayoutUpdated( object sender, EventArgs e )
        {
            if (this.scrolling == true)
            {
                FlowDocumentScrollViewer fv = null;
                // Maps the tab index to its document in the same order as the switch in
                // UserControl_Loaded.
                switch (selected_tab)
                {
                    case 0: fv = this.doc_04; break;
                    case 1: fv = this.doc_06; break;
                    case 2: fv = this.doc_08; break;
                }
                
                if (fv != null)
                {
                    ScrollViewer v = fv.Template.FindName("PART_ContentHost", fv) as ScrollViewer;
                    if (v != null) { v.ScrollToVerticalOffset(scroll_var); }
                }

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
            // If no tab is selected, v stays null and both statics keep their previous values.
            ScrollViewer v = null;
            if ( this.tab_01.IsSelected == true )
            {
                selected_tab = 0;
                v = this.doc_04.Template.FindName("PART_ContentHost", this.doc_04) as ScrollViewer;
            }
            else if ( this.tab_02.IsSelected == true )
            {
                selected_tab = 1;
                v = this.doc_06.Template.FindName("PART_ContentHost", this.doc_06) as ScrollViewer;
            }
            else if ( this.tab_03.IsSelected == true )
            {
                selected_tab = 2;
                v = this.doc_08.Template.FindName("PART_ContentHost", this.doc_08) as ScrollViewer;
            }

            // For example, leaving tab_02 at offset 300 makes the next load select tab_02 and
            // scroll doc_06 to 300.
            if (v != null) { scroll_var = v.VerticalOffset; }
        }
    }
}
