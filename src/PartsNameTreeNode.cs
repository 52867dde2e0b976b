/*
 * A list box row with a part name as its label and a fixed height of 24 units. It holds a list of
 * child nodes of the same type, so rows can form a tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RENMETEC
{
    public class PartsNameTreeNode : ListBoxItem
    {
        public const double CELL_HEIGHT = 24.0;

        public List<PartsNameTreeNode> Children
        {
            get;
            set;
        }

        // コンストラクタ指定してのラベル変更
        public PartsNameTreeNode( String label )
        {
            this.Content = label;
            Children = new List<PartsNameTreeNode>();
            this.IsSelected = false;

            this.Height = CELL_HEIGHT;
        }
    }
}
