/*
 * Holds the image view's zoom factor, pan offset, and the press positions and flags that the other
 * part of this window class uses for left-button drags and middle-button panning.
 */
using System.Windows;
using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// UVEdit.xaml の相互作用ロジック
    /// </summary>
    public partial class UVEdit : Window
    {
        private float mf_ImageViewZoomRate;

        //      ImageViewに表示される範囲、移動に関する変数群
        private float mf_ImageViewOffset_X;
        private float mf_ImageViewOffset_Y;

        private Point mp_ii_ctr_offset;
        private Point mp_ii_ctr_down_pos;
        private Point mp_mo_ctr_down_pos;
        private Point mp_mo_ivw_down_pos;
        private bool mb_ii_ctr_pushed;
        private bool mb_mo_ctr_pushed;
    }
}
