/*
 * A combo box entry for a motion name. Its label and initial selection come from the constructor,
 * and LabelString reads the label back from Content.
 */
using System;
using System.Windows.Controls;

namespace RENMETEC
{
    public class MotionNameComboBoxItems : ComboBoxItem
    {
        // コンストラクタ指定してのラベル変更
        public MotionNameComboBoxItems( String label , bool b_selected )
        {
            this.Content = label;
            this.IsSelected = b_selected;
        }

        // ゲッター
        public String LabelString
        {
            get
            {
                return this.Content.ToString();
            }
        }
    }
}
