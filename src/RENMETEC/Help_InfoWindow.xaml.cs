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
        private bool scrolling;
        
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
                switch (selected_tab)
                {
                    case 0: fv = this.doc_04; break;
                    case 1: fv = this.doc_06; break;
                    case 2: fv = this.doc_08; break;
                }
                
                if (fv != null)
                {
                    ScrollViewer v = VisualTreeHelper.GetChild(fv, 0) as ScrollViewer;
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
            ScrollViewer v = null;
            if ( this.tab_01.IsSelected == true )
            {
                selected_tab = 0;
                v = VisualTreeHelper.GetChild(this.doc_04, 0) as ScrollViewer;
            }
            else if ( this.tab_02.IsSelected == true )
            {
                selected_tab = 1;
                v = VisualTreeHelper.GetChild(this.doc_06, 0) as ScrollViewer;
            }
            else if ( this.tab_03.IsSelected == true )
            {
                selected_tab = 2;
                v = VisualTreeHelper.GetChild(this.doc_08, 0) as ScrollViewer;
            }

            if (v != null) { scroll_var = v.VerticalOffset; }
        }
    }
}
