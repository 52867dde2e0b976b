using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;

namespace RENMETEC
{
    /// <summary>
    /// PartsTreeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PartsTreeWindow : Window
    {
        #region Win32 API
        /// <summary>
        /// Used only by the window message hook, to repost a deferred message to this window's own
        /// handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        #endregion

        #region メインウィンドウとの位置関係保持変数
        /// <summary>
        /// Main window whose Left/Top are the origin of the stored relative offset and whose
        /// N2MEventProc receives the hide notice; it must be set before this window moves or
        /// closes.
        /// </summary>
        public MainWindow refMainWindow = null;
        /// <summary>
        /// Screen position given to the constructor; applied to Left/Top in PartsTreeWindow_Loaded.
        /// </summary>
        private double posX = 0.0;
        private double posY = 0.0;
        #endregion

        #region 表示ウィンドウの初期サイズとユーザー操作によるサイズ変更保持用の為の変数
        /// <summary>
        /// Size to restore when the window is shown again. It is set on load and whenever an
        /// ordinary close hides the window, and it is saved as PT_WINDOW_W/H on the real close when
        /// the window is not visible then.
        /// </summary>
        private double lastWindowExpand_W = 0.0;
        private double lastWindowExpand_H = 0.0;
        #endregion

        #region ウインドウ終了時の後始末要求フラグ
        /// <summary>
        /// Set from outside when the application is shutting down; the Closing handler then lets
        /// the close proceed and saves state instead of hiding.
        /// </summary>
        public bool bAppClosing = false;
        /// <summary>
        /// Set only by RequestClose just before Close(), so that one close request gets past the
        /// Closing handler.
        /// </summary>
        private bool bCloseWindow_Released = false;
        #endregion

        #region 直前に送信したフォーカスパーツ名等ID情報
        /// <summary>
        /// Busy flag for focus work, 0 for free and 1 for taken. It is claimed with
        /// Interlocked.CompareExchange and released by a plain write of 0; DoFocus and HoverTree
        /// skip their work while it is 1.
        /// </summary>
        private int lock_focus_lock = 0;
        /// <summary>
        /// Last focus reported by the application, as a part name, a type code 0–5 (the index into
        /// type_enum_list) and a collision index. HoverTree reuses them, InformData_Reload
        /// reapplies them after a rebuild, and the copy dialogs show the name as the source part.
        /// </summary>
        private string LastFocusPartsName = "";
        private uint LastFocusPartsType = 0;
        private uint LastFocusPartsCollisionIndex = 0;
        #endregion

        #region フォーカス種別番号からツリーノード種別への変換表
        //PartsTree typeint convert List
        private PartsTreeNode_ID.TYPE[] type_enum_list = new PartsTreeNode_ID.TYPE[]
        {
                PartsTreeNode_ID.TYPE.PARTS,
                PartsTreeNode_ID.TYPE.PARTS_IMAGE,
                PartsTreeNode_ID.TYPE.COLLISION_ROOT,
                PartsTreeNode_ID.TYPE.COLLISION,
                PartsTreeNode_ID.TYPE.MESHED_IMAGE_ROOT,
                PartsTreeNode_ID.TYPE.MESHED_IMAGE
        };
        #endregion

        #region 自動展開ボタンの画像
        /// <summary>
        /// The two icons for the auto-expand toggle, loaded once in the constructor from pack
        /// resources and swapped by ChangeExpand.
        /// </summary>
        private BitmapImage bmi_auton = null;
        private BitmapImage bmi_autoff = null;
        #endregion

        #region ビュー上のマウス操作状態とウインドウ移動中フラグ
        /// <summary>
        /// True while a middle-button drag is in progress in the view; ViewMouseMove forwards
        /// movement only while it is set.
        /// </summary>
        private bool b_mouse_down_now = false;
        /// <summary>
        /// Point in view coordinates where the current middle-button drag began; every forwarded
        /// move sends it as the drag origin.
        /// </summary>
        private System.Windows.Point p_mouse_down;
        /// <summary>
        /// Set while N2PTEventProc moves this window after the main window moved, so that the
        /// LocationChanged handler does not store a new offset from that move.
        /// </summary>
        private bool bLOCATION_move_Lock = false;
        #endregion

        #region ビューのウインドウハンドル
        /// <summary>
        /// Handle of the HwndSource hosting the view element, set in ViewPixcebender_Loaded and
        /// passed to the App; it stays zero until then.
        /// </summary>
        private IntPtr handle = IntPtr.Zero;
        public IntPtr Handle
        {
            get
            {
                return handle;
            }
            protected set
            {
                handle = value;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Stores the main window and the initial position, builds the XAML content, loads both
        /// auto-expand icons and starts with auto-expand off. InitializeComponent must run before
        /// ExpandAllButton is used, because that element is created by it.
        /// </summary>
        public PartsTreeWindow(MainWindow m, double x, double y)
        {
            refMainWindow = m;
            InitializeComponent();
            posX = x;
            posY = y;
            bCloseWindow_Released = false;

            // BeginInit and EndInit bracket the UriSource assignment, so the image is set up from
            // the pack URI only when EndInit runs.
            bmi_auton = new BitmapImage();
            bmi_auton.BeginInit();
            bmi_auton.UriSource = new Uri("pack://application:,,,/Image/tree_aton.png");
            bmi_auton.EndInit();

            bmi_autoff = new BitmapImage();
            bmi_autoff.BeginInit();
            bmi_autoff.UriSource = new Uri("pack://application:,,,/Image/tree_atof.png");
            bmi_autoff.EndInit();

            // Auto-expand starts off, so the off icon is shown and the manual expand buttons keep
            // their XAML enabled state.
            bAutoExpand = false;
            ExpandAllButton.Source = (ImageSource)bmi_autoff;

            LastFocusPartsName = "";
            LastFocusPartsType = 0;
            LastFocusPartsCollisionIndex = 0;
            lastWindowExpand_W = 0.0;
            lastWindowExpand_H = 0.0;

            b_mouse_down_now = false;
            p_mouse_down = new System.Windows.Point();
            bLOCATION_move_Lock = false;
        }
        #endregion

        #region パーツフォーカス変更通知時の再描画処理
        private void infromreload()
        {
        }
        #endregion

        #region アイテム選択反映の前準備(全選択状態の解除処理を前処理として行う)
        /// <summary>
        /// Clears IsSelected on the node and on every descendant, depth first.
        /// </summary>
        private void unselect_first(PartsTreeNode n)
        {
            n.IsSelected = false;
            foreach (PartsTreeNode node in n.Children)
            {
                unselect_first(node);
            }
        }
        #endregion

        #region アイテム選択状態の更新(アプリ側からどのパーツにフォーカスしているのかの通知)反映の為の処理
        /// <summary>
        /// Applies a focus notice. It returns at once unless bNewSelect is nonzero, records the
        /// focus while holding the busy flag, and calls HoverTree when auto-expand is on.
        /// InformData_Reload also calls it, with a FOCUS_INFO it builds itself after rebinding.
        /// </summary>
        private void DoFocus(FOCUS_INFO f_info)
        {
            if (f_info.bNewSelect == 0)
            {
                return;
            }

            //ロックが取れた場合のみフォーカス情報を更新する
            if (Interlocked.CompareExchange(ref lock_focus_lock, 1, 0) != 1)
            {
                // CompareExchange returned 0 here, so this call owns the flag; the three focus
                // fields are written as a unit while it is held.
                LastFocusPartsName = f_info.strFocusPartsName;
                LastFocusPartsType = f_info.FocusPartsType;
                LastFocusPartsCollisionIndex = f_info.FocusPartsCollisionIndex;

                infromreload();
                // Releases the flag before HoverTree, which claims it again; if it were left at 1,
                // HoverTree would return without doing anything.
                lock_focus_lock = 0;
            }

            //自動展開が指定されている場合は、選択項目までツリーを展開する
            if (this.bAutoExpand)
            {
                // HoverTree claims the busy flag itself and does nothing while another caller
                // holds it.
                HoverTree();
            }
        }
        /// <summary>
        /// Marks the first node in n's subtree that matches the focus and returns true once it has.
        /// FocusPartsType codes follow type_enum_list: 0 PARTS, 1 PARTS_IMAGE, 2 COLLISION_ROOT, 3
        /// COLLISION, 4 MESHED_IMAGE_ROOT and 5 MESHED_IMAGE. Only codes 2 and 3 also require the
        /// collision index to match, and a code outside 0–5 matches nothing. Example: name "arm",
        /// type 3, index 1 selects the COLLISION node of "arm" whose CollisionIndex is 1.
        /// </summary>
        private bool TreeSelectProc(FOCUS_INFO f_info, PartsTreeNode n)
        {
            //自分がフォーカス対象だった場合はtrueを返してループを抜ける
            if (f_info.strFocusPartsName == n.ID.PartsName)
            {
                if ((f_info.FocusPartsType == 0) && ((int)(n.ID.Type) == (int)(PartsTreeNode_ID.TYPE.PARTS)))
                {
                    n.IsSelected = true;
                    return true;
                }
                else if ((f_info.FocusPartsType == 1) && (n.ID.Type == PartsTreeNode_ID.TYPE.PARTS_IMAGE))
                {
                    n.IsSelected = true;
                    return true;
                }
                else if ((f_info.FocusPartsType == 2) && (n.ID.Type == PartsTreeNode_ID.TYPE.COLLISION_ROOT) && (f_info.FocusPartsCollisionIndex == n.ID.CollisionIndex))
                {
                    n.IsSelected = true;
                    return true;
                }
                else if ((f_info.FocusPartsType == 3) && (n.ID.Type == PartsTreeNode_ID.TYPE.COLLISION) && (f_info.FocusPartsCollisionIndex == n.ID.CollisionIndex))
                {
                    n.IsSelected = true;
                    return true;
                }
                else if ((f_info.FocusPartsType == 4) && (n.ID.Type == PartsTreeNode_ID.TYPE.MESHED_IMAGE_ROOT))
                {
                    n.IsSelected = true;
                    return true;
                }
                else if ((f_info.FocusPartsType == 5) && (n.ID.Type == PartsTreeNode_ID.TYPE.MESHED_IMAGE))
                {
                    n.IsSelected = true;
                    return true;
                }
            }
            // Each child is tested here, and the child's own children go to a recursive call that
            // tests them as n, so every depth is reached. The first match in child order wins and
            // stops the search. Earlier selections are not cleared here; unselect_first does that.
            foreach (PartsTreeNode node in n.Children)
            {
                //自分の子がフォーカス対象だった場合はtrueを返してループを抜ける
                if (f_info.strFocusPartsName == node.ID.PartsName)
                {
                    if ((f_info.FocusPartsType == 0) && ((int)(node.ID.Type) == (int)(PartsTreeNode_ID.TYPE.PARTS)))
                    {
                        node.IsSelected = true;
                        return true;
                    }
                    else if ((f_info.FocusPartsType == 1) && (node.ID.Type == PartsTreeNode_ID.TYPE.PARTS_IMAGE))
                    {
                        node.IsSelected = true;
                        return true;
                    }
                    else if ((f_info.FocusPartsType == 2) && (node.ID.Type == PartsTreeNode_ID.TYPE.COLLISION_ROOT) && (f_info.FocusPartsCollisionIndex == node.ID.CollisionIndex))
                    {
                        node.IsSelected = true;
                        return true;
                    }
                    else if ((f_info.FocusPartsType == 3) && (node.ID.Type == PartsTreeNode_ID.TYPE.COLLISION) && (f_info.FocusPartsCollisionIndex == node.ID.CollisionIndex))
                    {
                        node.IsSelected = true;
                        return true;
                    }
                    else if ((f_info.FocusPartsType == 4) && (node.ID.Type == PartsTreeNode_ID.TYPE.MESHED_IMAGE_ROOT))
                    {
                        node.IsSelected = true;
                        return true;
                    }
                    else if ((f_info.FocusPartsType == 5) && (node.ID.Type == PartsTreeNode_ID.TYPE.MESHED_IMAGE))
                    {
                        node.IsSelected = true;
                        return true;
                    }
                }

                //孫に対して再帰呼出を行う
                foreach (PartsTreeNode node2 in node.Children)
                {
                    // Returning true as soon as a deeper call matches stops the search from going
                    // through the remaining siblings.
                    if (TreeSelectProc(f_info, node2))
                    {
                        return true;
                    }
                }
            }
            //自分及び子がフォーカス対象ではなかった場合はfalseを返す
            return false;
        }
        #endregion

        #region 情報通知受信時に一覧ボックスの項目移動操作を行う為の準備処理
        private void prepare_TreeView(bool flag)
        {

        }
        #endregion

        #region 展開状態の変更処理(再帰でノードすべてに対して処理する)
        /// <summary>
        /// Sets IsExpanded to flag on n and its whole subtree: n and its children here, and the
        /// grandchildren through the recursive call, which treats each grandchild as its own root.
        /// </summary>
        private void ExpandTree(PartsTreeNode n, bool flag)
        {
            n.IsExpanded = flag;
            foreach (PartsTreeNode node in n.Children)
            {
                node.IsExpanded = flag;
                foreach (PartsTreeNode node2 in node.Children)
                {
                    ExpandTree(node2, flag);
                }
            }
        }
        #endregion

        #region 情報通知受信時に一覧ボックスの項目移動操作を行う為の処理
        #region 名前・種別・コリジョン番号が一致するノードを探索する
        /// <summary>
        /// Uses the same depth walk as TreeSelectProc, but a match needs name, node type and
        /// collision index all equal. The match is handed back through ref_node instead of being
        /// selected. When nothing matches, ref_node keeps the value it came in with.
        /// </summary>
        private bool ExpandTree2(ref PartsTreeNode ref_node, PartsTreeNode n, string name, PartsTreeNode_ID.TYPE type, uint col_index)
        {
            //自分が対象だった場合はtrueを返してループを抜ける
            if ((name == n.ID.PartsName) && (n.ID.Type == type) && (n.ID.CollisionIndex == col_index))
            {
                ref_node = n;
                return true;
            }
            foreach (PartsTreeNode node in n.Children)
            {                
                //自分の子が対象だった場合はtrueを返してループを抜ける
                if ((name == node.ID.PartsName) && (node.ID.Type == type) && (node.ID.CollisionIndex == col_index))
                {
                    ref_node = node;
                    return true;
                }
                //孫に対して再帰呼出を行う
                foreach (PartsTreeNode node2 in node.Children)
                {
                    if (ExpandTree2(ref ref_node, node2, name, type, col_index))
                    {
                        return true;
                    }
                }
            }
            //自分及び子が対象ではなかった場合はfalseを返す
            return false;
        }
        #endregion

        #region 移動対象の項目を取得する処理
        private void ExpandTree3(ref PartsTreeNode ret_node, string name, PartsTreeNode_ID.TYPE type, uint col_index)
        {

        }
        #endregion

        #region フォーカス中のパーツの項目までツリーを展開して選択する処理
        /// <summary>
        /// Expands the tree down to the remembered focus and selects it. It finds the target with
        /// ExpandTree3, expands every ancestor through Conv_Stack, then expands the target and
        /// those direct children that carry the same part name, and collapses children that belong
        /// to other parts. Once it has claimed the busy flag, both of its exits write 0 back.
        /// </summary>
        private void HoverTree()
        {
            // CompareExchange returns the old value, so 1 means DoFocus or another HoverTree call
            // holds the flag.
            if (Interlocked.CompareExchange(ref lock_focus_lock, 1, 0) == 1)
            {
                //ロックに失敗した場合は処理を行わない
                return;
            }

            //フォーカスされているパーツを取得する
            string name = LastFocusPartsName;
            // The stored type code must be 0–5, because it indexes the six-entry type_enum_list
            // below.
            uint numType = LastFocusPartsType;
            uint col_index = LastFocusPartsCollisionIndex;

            //パーツツリー一覧内の開閉管理情報群状態をクリアする
            prepare_TreeView(false);

            //移動対象の項目を探索して処理を行う
            PartsTreeNode ret_node = null;

            // ret_node stays null unless the lookup assigns it.
            ExpandTree3(ref ret_node, name, type_enum_list[numType], col_index);

            //移動対象のデータが無かった場合は処理を終了する
            if (ret_node == null)
            {
                // The flag is released on this early exit too; otherwise every later DoFocus and
                // HoverTree call would be skipped.
                lock_focus_lock = 0;
                return;
            }

            //親ノードをたどって展開する
            List<string> stack = new List<string>();
            // Ancestors are expanded as a side effect of this call; the collected name list is not
            // used further here.
            Conv_Stack(stack, ret_node);

            //項目を選択状態にする
            ret_node.IsExpanded = true;
            // The target is selected only when both its node type and its collision index match
            // the stored focus.
            if ((ret_node.ID.Type == type_enum_list[numType]) && (ret_node.ID.CollisionIndex == col_index))
            {
                ret_node.IsSelected = true;
            }

            //子ノードを展開する
            foreach (PartsTreeNode n2 in ret_node.Children)
            {
                // Children of the same part (its image label or collision root) are expanded and
                // may be selected; child parts with other names are collapsed. Example: with focus
                // type 0 on part "arm", the target is the PARTS node "arm", so its COLLISION_ROOT
                // child named "arm" is expanded while a child part "hand" is collapsed.
                if (n2.ID.PartsName == ret_node.ID.PartsName)
                {
                    n2.IsExpanded = true;
                    if ((n2.ID.Type == type_enum_list[numType]) && (n2.ID.CollisionIndex == col_index))
                    {
                        n2.IsSelected = true;
                    }
                }
                else
                {
                    n2.IsExpanded = false;
                }

                //コリジョンルートの場合は項目を展開する
                if (n2.ID.Type == PartsTreeNode_ID.TYPE.COLLISION_ROOT)
                {
                    // For a collision root, the same expand-or-collapse step and selection test
                    // are applied to n2 again, once for each collision child; n3 itself is not
                    // changed.
                    foreach (PartsTreeNode n3 in n2.Children)
                    {
                        if (n2.ID.PartsName == ret_node.ID.PartsName)
                        {
                            n2.IsExpanded = true;
                            if ((n2.ID.Type == type_enum_list[numType]) && (n2.ID.CollisionIndex == col_index))
                            {
                                n2.IsSelected = true;
                            }
                        }
                        else
                        {
                            n2.IsExpanded = false;
                        }
                    }

                }
            }
                
            // Releases the flag on the normal path.
            lock_focus_lock = 0;

        }
        #endregion

        #region スタックに親の情報を積み込む為の処理
        //親のラベル名をスタックに出力する再帰処理
        private void Conv_Stack(List<string> stack, PartsTreeNode n)
        {
            // Walks up through Parent; top-level nodes have a null Parent, which ends the
            // recursion. Names are added nearest parent first: for "hand" under "arm" under
            // "body", the list becomes [arm, body].
            PartsTreeNode temp = (PartsTreeNode)n.Parent;
            if (temp != null)
            {
                //親の要素名をスタックに積み込む
                stack.Add(temp.ID.PartsName);
                //項目を展開する
                temp.IsExpanded = true;
                //親の親に対して再帰を行う
                Conv_Stack(stack, temp);
            }
        }
        #endregion

        #region 展開中の項目を収集する処理と、収集した項目を再展開する処理
        /// <summary>
        /// Collects, depth first, the part names of the expanded nodes in alist, going down only
        /// into expanded nodes. It sets f once an expanded node named name has been seen. f is
        /// tested after the children are visited, so a match deeper in the tree sets it first. A
        /// name can be added more than once, because a part's image and collision nodes carry the
        /// same name.
        /// </summary>
        private void close_itemall(List<string> stack, List<PartsTreeNode> alist, string name, ref bool f)
        {
            foreach (PartsTreeNode n in alist)
            {
                if (n.IsExpanded)
                {
                    stack.Add(n.ID.PartsName);
                    close_itemall(stack, n.Children, name, ref f);
                    if (f == false)
                    {
                        if (n.ID.PartsName == name)
                        {
                            f = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reopens the nodes whose part name is in stack or equals name, and goes down only into
        /// the nodes it reopened; it never collapses anything. Nodes are matched by name, not by
        /// object identity.
        /// </summary>
        private void expand_openall(List<string> stack, List<PartsTreeNode> alist, string name)
        {
            foreach (PartsTreeNode n in alist)
            {
                if ((stack.IndexOf(n.ID.PartsName) != -1) || (n.ID.PartsName == name))
                {
                    n.IsExpanded = true;
                    expand_openall(stack, n.Children, name);
                }
            }
        }
        #endregion
        #endregion

        #region アプリからのモーション選択状態の通知によるボタンの有効無効切り替え処理
        /// <summary>
        /// Enables or disables the editing buttons according to the motion-selection notice and
        /// sets their opacity to 1.0 when enabled or 0.3 when disabled. The ClickIcon shortcuts
        /// check these IsEnabled values before raising a click.
        /// </summary>
        private void GetDefaultMotion(bool b_default_motion)
        {
            bAddStripParts.IsEnabled = b_default_motion;
            bAddStripFloatBone.IsEnabled = b_default_motion;
            bClickableItemButton.IsEnabled = b_default_motion;
            bAddMeshedImage.IsEnabled = b_default_motion;
            bAddCollision_Sphere.IsEnabled = b_default_motion;
            bAddCollision_Capsule.IsEnabled = b_default_motion;
            bCopyParts.IsEnabled = b_default_motion;
            bRemoveSelectedParts.IsEnabled = b_default_motion;
            bRemoveStripParts.IsEnabled = b_default_motion;
            bSetPartsParent.IsEnabled = b_default_motion;

            double f = 1.0;
            if (b_default_motion == false)
            {
                f = 0.3f;
            }

            bAddStripParts.Opacity = f;
            bAddStripFloatBone.Opacity = f;
            bClickableItemButton.Opacity = f;
            bAddMeshedImage.Opacity = f;
            bAddCollision_Sphere.Opacity = f;
            bAddCollision_Capsule.Opacity = f;
            bCopyParts.Opacity = f;
            bRemoveSelectedParts.Opacity = f;
            bRemoveStripParts.Opacity = f;
            ppParamsAppear.Opacity = f;
        }
        #endregion

        #region 操作ロック解除の処理
        /// <summary>
        /// Reverses REQUEST_LOCKCONTROL: restores the tool-window frame, which a lock carrying true
        /// removes, and turns input back on.
        /// </summary>
        private void UnlockControl()
        {
            WindowStyle = WindowStyle.ToolWindow;
            IsEnabled = true;
        }
        #endregion

        #region ウインドウクローズ要求の処理
        /// <summary>
        /// The flag must be set before Close(), so the Closing handler lets this close through and
        /// saves position, size and visibility instead of hiding the window.
        /// </summary>
        private void RequestClose()
        {
            bCloseWindow_Released = true;
            Close();
        }
        #endregion

        #region パーツ一覧ツリーの項目群を設定するバインド処理
        /// <summary>
        /// Rebuilds the bound tree from pt and then restores focus. Each top-level element becomes
        /// a part node of one of four classes chosen by bFloatBone and bImage; image parts get an
        /// image-label child, and ChildProc adds collisions and child parts. Elements flagged
        /// bMeshedImage are gathered under a single meshed-image root that is added after all
        /// parts. strOldName and strNewName describe a rename, so a focus on the old name moves to
        /// the new one. Nodes get opacity "1.0" when visible and "0.5" when hidden.
        /// </summary>
        private void InformData_Reload(PARTS_TREE_PARAMS pt, string strOldName, string strNewName)
        {
            List<PartsTreeNode> p = new List<PartsTreeNode>();

            //パーツがない場合はここで終了
            if (pt.aPartsTree.Count == 0)
            {
                // An empty list binds an empty tree and returns before focus is reapplied, so the
                // stored focus fields stay as they were.
                this.DataContext = new BindData_PartsTree { Tree = p };
                return;
            }

            //メッシュを作ったパーツがある場合は、メッシュ化のルート要素を設定する
            bool b_mesh = false;
            // Created on the first meshed element; b_mesh records that it exists, so later
            // elements reuse it and it is added to the list only once.
            PartsTreeNode_MeshedImageRoot n_meshRoot = null;

            //パーツ一覧ツリーの項目要素一覧を設定する
            int pt_count = pt.aPartsTree.Count;
            for (int i = 0; i < pt_count; ++i)
            {
                //パーツ名の設定
                string name = "";
                // A part's label is just the element name.
                GenerateLabel_Parts(ref name, pt.aPartsTree[i]);
                bool f_fb = pt.aPartsTree[i].bFloatBone;
                bool f_image = pt.aPartsTree[i].bImage;
                bool f_meshimage = pt.aPartsTree[i].bMeshedImage;
                //パーツ親要素
                if (f_meshimage == true)
                {
                    if (b_mesh == false)
                    {
                        //メッシュ化した画像ルート要素を作成する
                        n_meshRoot = new PartsTreeNode_MeshedImageRoot();
                        n_meshRoot.ID.Type = PartsTreeNode_ID.TYPE.MESHED_IMAGE_ROOT;
                        n_meshRoot.ID.PartsName = "";
                        n_meshRoot.ID.CollisionIndex = 0;
                        n_meshRoot.Parent = null;
                        b_mesh = true;
                    }
                    // Meshed-image nodes use the element name as both label and part name, with
                    // collision index 0. Their Parent is null even though they sit under the root,
                    // so Conv_Stack stops at them.
                    PartsTreeNode_MeshedImage n_mesh = new PartsTreeNode_MeshedImage();
                    n_mesh.Label = pt.aPartsTree[i].Name;
                    n_mesh.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";
                    n_mesh.ID.Type = PartsTreeNode_ID.TYPE.MESHED_IMAGE;
                    n_mesh.ID.PartsName = pt.aPartsTree[i].Name;
                    n_mesh.ID.CollisionIndex = 0;
                    n_mesh.Parent = null;
                    n_meshRoot.Children.Add(n_mesh);
                    // Meshed elements get no PARTS node and no ChildProc pass.
                    continue;
                }
                else
                {
                    //親ノードの設定
                    PartsTreeNode n;
                    if (f_fb == true)
                    {
                        //フロートボーンの場合のノードを作る
                        if (f_image == true)
                        {
                            // For a float-bone part with an image, the image-label child gets type
                            // PARTS_IMAGE, the same part name and collision index 0, so focus code
                            // 1 on this part selects it.
                            n = new PartsTreeNode_FloatBoneImage();
                            //子ノードイメージ名の設定
                            string image_name = "";

                            n.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";

                            PartsTreeNode tp = new PartsTreeNode_ImageLabel();
                            GenerateLabel_PartsImage(ref image_name, pt.aPartsTree[i]);
                            tp.Label = image_name;
                            tp.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";
                            tp.ID.Type = PartsTreeNode_ID.TYPE.PARTS_IMAGE;
                            tp.ID.PartsName = pt.aPartsTree[i].Name;
                            tp.ID.CollisionIndex = 0;
                            // Conv_Stack climbs through this Parent link; the Children list alone
                            // would not let it walk upward.
                            tp.Parent = n;
                            n.Children.Add(tp);                            
                        }
                        else
                        {
                            n = new PartsTreeNode_FloatBone();
                            n.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";
                        }     
                    }
                    else
                    {
                        //フロートボーンではない場合のノード設定をする
                        if (f_image == true)
                        {
                            n = new PartsTreeNode_FixBoneImage();
                            //子ノードイメージ名の設定
                            string image_name = "";

                            n.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";

                            PartsTreeNode tp = new PartsTreeNode_ImageLabel();
                            GenerateLabel_PartsImage(ref image_name, pt.aPartsTree[i]);
                            tp.Label = image_name;
                            tp.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";
                            tp.ID.Type = PartsTreeNode_ID.TYPE.PARTS_IMAGE;
                            tp.ID.PartsName = pt.aPartsTree[i].Name;
                            tp.ID.CollisionIndex = 0;
                            tp.Parent = n;
                            n.Children.Add(tp);
                        }
                        else
                        {
                            n = new PartsTreeNode_FixBone();
                            n.Opacity = pt.aPartsTree[i].bVisible ? "1.0" : "0.5";
                        }         
                    }

                    // Every top-level part node gets the same identity whatever its class: type
                    // PARTS, the element name, collision index 0 and no parent.
                    n.Label = name;

                    n.ID.Type = PartsTreeNode_ID.TYPE.PARTS;
                    n.ID.PartsName = pt.aPartsTree[i].Name;
                    n.ID.CollisionIndex = 0;

                    n.Parent = null;
                    p.Add(n);
                    //子ノードの派生要素を設定する
                    ChildProc(n, pt.aPartsTree[i]);
                }                
            }

            // Added last, so meshed images appear after all parts in the tree.
            if (b_mesh == true)
            {
                p.Add(n_meshRoot);
            }

            //ツリー一覧にバインドする
            this.DataContext = new BindData_PartsTree { Tree = p };

            //名前が変更されたパーツにフォーカスしていた場合は、変更後の名前でフォーカスを反映する
            FOCUS_INFO fi = new FOCUS_INFO();
            // Uses bNewSelect 1 so DoFocus does not ignore the notice. Example: with focus on
            // "arm" and a rename from "arm" to "arm2", the notice carries "arm2", and DoFocus
            // stores that as the focused name.
            fi.bNewSelect = 1;
            fi.strFocusPartsName = LastFocusPartsName;
            if (strOldName == LastFocusPartsName)
            {
                fi.strFocusPartsName = strNewName;
            }
            fi.FocusPartsType = LastFocusPartsType;
            fi.FocusPartsCollisionIndex = LastFocusPartsCollisionIndex;
            // Reselects through DoFocus, which also calls HoverTree when auto-expand is on.
            DoFocus(fi);
        }

        #region ツリーノードラベル名の設定
        //子要素
        public void ChildProc(PartsTreeNode parent_item, PARTS_TREE_PARAMS_ELEMENT parts_params)
        {
            //コリジョン要素
            int col_count = parts_params.aCollisions.Count;

            // When the element has collisions, one collision-root node is added before any child
            // parts. It carries the part's name and collision index 0, so focus code 2 with index
            // 0 matches it. Each collision becomes a COLLISION node whose CollisionIndex is its
            // position j in aCollisions.
            if (col_count > 0)
            {
                //コリジョンルート要素
                PartsTreeNode_CollisionRoot nc = new PartsTreeNode_CollisionRoot();
                nc.ID.Type = PartsTreeNode_ID.TYPE.COLLISION_ROOT;
                nc.ID.PartsName = parts_params.Name;
                nc.ID.CollisionIndex = 0;

                // Collision-root and collision nodes take the owning part's visibility for their
                // opacity.
                nc.Opacity = parts_params.bVisible ? "1.0" : "0.5";

                nc.Parent = parent_item;
                parent_item.Children.Add(nc);

                for (int j = 0; j < col_count; ++j)
                {
                    PARTS_TREE_COLLISION_PARAMS col_params = parts_params.aCollisions[j];

                    //コリジョンノードを作成する
                    if (col_params.IsSphere() == true)
                    {
                        PartsTreeNode_SphCol tc = new PartsTreeNode_SphCol();
                        PARTS_TREE_SPHERE_COLLISION_PARAMS ppp = (PARTS_TREE_SPHERE_COLLISION_PARAMS)col_params;

                        // The label has the form "(x , y):r", with one decimal, built from the
                        // first two centre coordinates. Example: centre (1.2, -3) and radius 4
                        // give "(1.2 , -3.0):4.0".
                        tc.Label = "(";
                        tc.Label += ppp.vCenterPos[0].ToString("F1");
                        tc.Label += " , ";
                        tc.Label += ppp.vCenterPos[1].ToString("F1");
                        tc.Label += "):";
                        tc.Label += ppp.fRadius.ToString("F1");
                        tc.Opacity = parts_params.bVisible ? "1.0" : "0.5";

                        tc.ID.Type = PartsTreeNode_ID.TYPE.COLLISION;
                        tc.ID.PartsName = parts_params.Name;
                        // Index into aCollisions, so focus codes 2 and 3 with this index identify
                        // the collision.
                        tc.ID.CollisionIndex = (uint)j;

                        tc.Parent = nc;
                        nc.Children.Add(tc);
                    }
                    else
                    {
                        PartsTreeNode_CapCol tc = new PartsTreeNode_CapCol();
                        // Any collision that IsSphere rejects is cast to the capsule type here; a
                        // value of another type would throw InvalidCastException.
                        PARTS_TREE_CAPSULE_COLLISION_PARAMS ppp = (PARTS_TREE_CAPSULE_COLLISION_PARAMS)col_params;

                        // The label has the form "(bx , by)->(ex , ey):r". Example: begin (0, 1),
                        // end (2, 3) and radius 0.5 give "(0.0 , 1.0)->(2.0 , 3.0):0.5".
                        tc.Label = "(";
                        tc.Label += ppp.vBeginPos[0].ToString("F1");
                        tc.Label += " , ";
                        tc.Label += ppp.vBeginPos[1].ToString("F1");
                        tc.Label += ")->(";
                        tc.Label += ppp.vEndPos[0].ToString("F1");
                        tc.Label += " , ";
                        tc.Label += ppp.vEndPos[1].ToString("F1");
                        tc.Label += "):";
                        tc.Label += ppp.fRadius.ToString("F1");

                        tc.Opacity = parts_params.bVisible ? "1.0" : "0.5";

                        tc.ID.Type = PartsTreeNode_ID.TYPE.COLLISION;
                        tc.ID.PartsName = parts_params.Name;
                        tc.ID.CollisionIndex = (uint)j;

                        tc.Parent = nc;
                        nc.Children.Add(tc);
                    }
                }
            }


            // Child parts follow the same four-class rule as top-level parts but are not checked
            // for bMeshedImage. Each one is linked to parent_item and handled recursively, so the
            // recursion depth follows the part hierarchy.
            int p_count = parts_params.aChildPrarts.Count;
            for (int j = 0; j < p_count; ++j)
            {
                //パーツ名の設定
                string name = "";
                GenerateLabel_Parts(ref name, parts_params.aChildPrarts[j]);

                bool f_fb = parts_params.aChildPrarts[j].bFloatBone;
                bool f_image = parts_params.aChildPrarts[j].bImage;
                PartsTreeNode n;

                if (f_fb == true)
                {
                    if (f_image == true)
                    {
                        n = new PartsTreeNode_FloatBoneImage();
                        //子ノードイメージ名の設定
                        string image_name = "";
                        PartsTreeNode tp = new PartsTreeNode_ImageLabel();
                        GenerateLabel_PartsImage(ref image_name, parts_params.aChildPrarts[j]);
                        tp.Label = image_name;
                        tp.Opacity = parts_params.aChildPrarts[j].bVisible ? "1.0" : "0.5";
                        tp.ID.Type = PartsTreeNode_ID.TYPE.PARTS_IMAGE;
                        tp.ID.PartsName = parts_params.aChildPrarts[j].Name;
                        tp.ID.CollisionIndex = 0;
                        tp.Parent = n;
                        n.Children.Add(tp);
                    }
                    else
                    {
                        n = new PartsTreeNode_FloatBone();
                    }
                }
                else
                {
                    if (f_image == true)
                    {
                        n = new PartsTreeNode_FixBoneImage();
                        //子ノードイメージ名の設定
                        string image_name = "";
                        PartsTreeNode tp = new PartsTreeNode_ImageLabel();
                        GenerateLabel_PartsImage(ref image_name, parts_params.aChildPrarts[j]);
                        tp.Label = image_name;
                        tp.Opacity = parts_params.aChildPrarts[j].bVisible ? "1.0" : "0.5";
                        tp.ID.Type = PartsTreeNode_ID.TYPE.PARTS_IMAGE;
                        tp.ID.PartsName = parts_params.aChildPrarts[j].Name;
                        tp.ID.CollisionIndex = 0;
                        tp.Parent = n;
                        n.Children.Add(tp);
                    }
                    else
                    {
                        n = new PartsTreeNode_FixBone();
                    }
                }

                // Label and opacity are set once here for all four classes, after the class has
                // been chosen.
                n.Label = name;
                n.Opacity = parts_params.aChildPrarts[j].bVisible ? "1.0" : "0.5";

                n.ID.Type = PartsTreeNode_ID.TYPE.PARTS;
                n.ID.PartsName = parts_params.aChildPrarts[j].Name;
                n.ID.CollisionIndex = 0;

                // Without this Parent link, Conv_Stack could not expand this part's ancestors.
                n.Parent = parent_item;
                parent_item.Children.Add(n);

                //子ノードの派生要素を設定する
                ChildProc(n, parts_params.aChildPrarts[j]);

            }
        }
        #endregion

        //親ノード文字列の処理関数
        public void GenerateLabel_Parts(ref string ret_text, PARTS_TREE_PARAMS_ELEMENT parts_params)
        {
            //パーツは名前だけ出力する
            ret_text = parts_params.Name;
        }

        //子ノードイメージ文字列の処理関数
        public void GenerateLabel_PartsImage(ref string ret_text, PARTS_TREE_PARAMS_ELEMENT parts_params)
        {
            // Leaves ret_text unchanged when the element has no image; callers use it only for
            // image parts, where it yields a fixed prefix followed by the sprite name.
            if (parts_params.bImage == true)
            {
                ret_text = "イメージ ";
                ret_text += parts_params.SpriteName;
            }
        }
        #endregion

        #region アプリからパーツツリー表示ウィンドウが受け取る通知の処理
        /// <summary>
        /// Entry point for notifications from the application side. It can be called off the UI
        /// thread, so every case does its UI work through Dispatcher.Invoke, which blocks the
        /// caller until the UI thread has run it. Event types not listed fall through the switch
        /// and are ignored.
        /// </summary>
        public void N2PTEventProc(object sender, N2PT_EventArgs e)
        {
            switch (e.Type)
            {
                case N2PT_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                    //操作をロックする
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        // obj_param must be a bool; true also removes the window frame, which
                        // UnlockControl restores.
                        if ((bool)e.obj_param == true)
                        {
                            WindowStyle = WindowStyle.None;
                        }
                        IsEnabled = false;
                    }));
                    return;
                case N2PT_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                    //操作のロックを解除する
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        UnlockControl();
                    }));
                    return;
                case N2PT_EventArgs.EVENT_TYPE.UPDATE_FORUSINFO:
                    {
                        //フォーカス情報を反映する
                        FOCUS_INFO f_info = (FOCUS_INFO)(e.obj_param);
                        // The payload was cast before Invoke, so a wrong type throws on the
                        // calling thread, not on the UI thread.
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            DoFocus(f_info);
                        }));
                    }
                    return;
                case N2PT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_LIST:
                    //一覧を更新する
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        // Rebuilds with the new list and with the rename pair that carries focus
                        // over to the new name.
                        InformData_Reload(e.NewListParams, e.strChangedNameParts_Old, e.strChangedNameParts_New);
                    }));
                    return;
                case N2PT_EventArgs.EVENT_TYPE.RequestClose:
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        RequestClose();
                    }));
                    return;
                case N2PT_EventArgs.EVENT_TYPE.InformChangeMotionSelection:
                    {
                        //ボタンの有効無効を切り替える
                        bool b_default_motion = (bool)e.obj_param;
                        // The bool is unboxed before Invoke; GetDefaultMotion then enables or dims
                        // the editing buttons.
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            GetDefaultMotion(b_default_motion);
                        }));
                    }
                    return;
                case N2PT_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    //後始末を行う許可が出た通知
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        // Clears the tree by rebuilding it from an empty parameter set.
                        InformData_Cleanup();
                    }));
                    return;
                case N2PT_EventArgs.EVENT_TYPE.MainWindowMoved:
                    //メインウインドウが移動したので、自分のウインドウとの相対位置を移動させる
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        //保持している相対位置を取得する
                        int x = (int)(Application.Current.Properties["PT_WINDOW_X"]);
                        // Both offsets must already be stored as boxed ints, or this unboxing cast
                        // throws. Example: offset (300, -20) with the main window now at (100, 50)
                        // moves this window to (400, 30).
                        int y = (int)(Application.Current.Properties["PT_WINDOW_Y"]);
                        // The guard around the two writes keeps LocationChanged from recomputing
                        // the offset from a position set here.
                        bLOCATION_move_Lock = true;
                        Left = e.MainWinX + x;
                        Top = e.MainWinY + y;
                        bLOCATION_move_Lock = false;
                    }));
                    return;
                // Shortcuts routed through the App arrive as App.SHORT_CUT_TYPE values and become
                // Click events on the matching controls, so the same handlers run as for a mouse
                // click.
                case N2PT_EventArgs.EVENT_TYPE.ClickIcon:
                    //ショートカットに対応するボタンを操作する
                    this.Dispatcher.Invoke((Action)(() =>
                    {                                         
                        switch ((App.SHORT_CUT_TYPE)(e.obj_param))
                        {
                            case App.SHORT_CUT_TYPE.APPLY_IMAGE:
                                // Editing shortcuts check IsEnabled first, so they do nothing
                                // while GetDefaultMotion has disabled the buttons.
                                if (this.bClickableItemButton.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bClickableItemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.ADD_PARTS:
                                if (this.bAddStripParts.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bAddStripParts.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.ADD_NULL_BONE:
                                if (this.bAddStripFloatBone.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bAddStripFloatBone.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.ADD_COLLISION_S:
                                if (this.bAddCollision_Sphere.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bAddCollision_Sphere.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.ADD_COLLISION_C:
                                if (this.bAddCollision_Capsule.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bAddCollision_Capsule.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.REMOVE_ITEM:
                                if (this.bRemoveSelectedParts.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bRemoveSelectedParts.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.REMOVE_PARTS_AND_CHILDREN:
                                if (this.bRemoveStripParts.IsEnabled == false)
                                {
                                    break;
                                }
                                this.bRemoveStripParts.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;

                            // Visibility-menu and tree-expansion shortcuts raise their clicks
                            // without checking IsEnabled.
                            case App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL:
                                this.partsSelAppear.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL:
                                this.partsSelRemove.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL_CHILDREN:
                                this.partsSelStripAppear.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL_CHILDREN:
                                this.partsSelStridpRemove.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_UNSEL:
                                this.partsUnselStripRemove.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_UNSEL:
                                this.partsUnselStripAppear.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;

                            case App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_ALL:                                
                                this.bOpenAll.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.PARTS_TREE_CLOSE_ALL:
                                this.bCloseAll.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_SELECTION:
                                this.bOpenSelectItem.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.PARTS_TREE_AUTO_EXPAND:
                                this.bAutoExpandSelectItem.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                break;

                        }
                    }));

                    return;
            }
        }
        #endregion

        #region 自分が表示された時に、位置と大きさを設定し、サイズ変更中のメッセージフックを登録する
        /// <summary>
        /// Applies the constructor position and the stored size, then installs the message hook. A
        /// stored size is applied only when it is non-negative, so a negative value keeps the XAML
        /// size. "PT_WINDOW_W" and "PT_WINDOW_H" must hold boxed ints.
        /// </summary>
        private void PartsTreeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Left = posX;
            Top = posY;

            int w = (int)(Application.Current.Properties["PT_WINDOW_W"]);
            int h = (int)(Application.Current.Properties["PT_WINDOW_H"]);

            if (w >= 0)
            {
                Width = w;
            }

            if (h >= 0)
            {
                Height = h;
            }

            // Seeds the remembered size, so a real close while hidden still saves a size even if
            // no ordinary close has happened.
            lastWindowExpand_W = Width;
            lastWindowExpand_H = Height;

            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            // Resets the hook's static state, which all instances share, so a new window starts
            // with nothing deferred.
            fiio = false;
            ww_Param = System.IntPtr.Zero;
            ll_Param = System.IntPtr.Zero;
            // The hook needs the window's HWND, which exists by the time Loaded fires.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(this);
            HwndSource hs = HwndSource.FromHwnd(windowInteropHelper.Handle);
            hs.AddHook(new HwndSourceHook(adad));
        }
        /// <summary>
        /// Hook state: whether deferral is active, and the wParam and lParam of the last deferred
        /// message.
        /// </summary>
        static bool fiio = false;
        static IntPtr ww_Param = System.IntPtr.Zero;
        static IntPtr ll_Param = System.IntPtr.Zero;
        /// <summary>
        /// Window procedure hook. Between message 0x0231 and message 0x0232 it swallows every
        /// 0x0005 message and keeps only the parameters of the last one. On 0x0232 it posts a
        /// single 0x0005 with those parameters, so the window handles one such message at the end
        /// instead of one per step. It always returns zero and leaves all other messages to WPF.
        /// </summary>
        private static IntPtr adad(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0231:
                    fiio = true;
                    break;
                case 0x0232:
                    fiio = false;
                    // PostMessage only queues the message, so it is handled after this hook
                    // returns with fiio already false and is not swallowed again.
                    PostMessage(hwnd, 0x0005, ww_Param, ll_Param);
                    break;
                case 0x0005:
                    if (fiio)
                    {
                        // Setting handled to true keeps WPF from processing this message.
                        handled = true;
                        ll_Param = lParam;
                        ww_Param = wParam;
                    }
                    break;
                    
            }
            return IntPtr.Zero;
        }
        #endregion

        #region ウインドウを閉じる時の処理
        
        // 通常の閉じる操作ではウインドウは非表示状態になるだけにする
        private void PartsTreeWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An ordinary close, with neither flag set, is cancelled and turned into hiding.
            // Otherwise the close goes ahead, and position, size and visibility are written to
            // application properties.
            if ((bAppClosing == false) && (bCloseWindow_Released == false))
            {
                //次回表示の為にウインドウの大きさを記録しておく
                lastWindowExpand_W = this.ActualWidth;
                lastWindowExpand_H = this.ActualHeight;

                // Cancelling keeps the window object alive, so it can be shown again with its tree
                // intact.
                e.Cancel = true;

                #region ウインドウを非表示にして、メインウインドウに非表示になったことを通知する
                this.Visibility = Visibility.Collapsed;
                // The hide notice goes through a new notifier that is wired to the main window's
                // N2MEventProc.
                NortifyToMainWindow ntm = new NortifyToMainWindow();

                ntm._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                ntm.Send__Hide_PartsTree();
                #endregion
            }
            else
            {
                //メインウインドウとの相対位置を保存する
                InformData_Expand();

                #region ウインドウの大きさを保存する
                // When visible, the current actual size is saved; when hidden, the size remembered
                // at load or at the last hide is saved. Both are truncated to int, the type the
                // Loaded handler unboxes.
                if ((Visibility)this.Visibility == Visibility.Visible)
                {
                    Application.Current.Properties["PT_WINDOW_W"] = (int)this.ActualWidth;
                    Application.Current.Properties["PT_WINDOW_H"] = (int)this.ActualHeight;
                }
                else
                {
                    Application.Current.Properties["PT_WINDOW_W"] = (int)lastWindowExpand_W;
                    Application.Current.Properties["PT_WINDOW_H"] = (int)lastWindowExpand_H;
                }
                #endregion
                
                //PartsTreeの表示状態を保存する
                Application.Current.Properties["PT_OPEN"] = (bool)(this.Visibility == Visibility.Visible);
            }
        }
        #endregion

        #region パーツ一覧ウインドウを動かした時に、メインウインドウと相対位置を計算して保持する
        /// <summary>
        /// Moves made by the user update the stored offset; moves made while following the main
        /// window are skipped through bLOCATION_move_Lock.
        /// </summary>
        private void PartsTreeWindow_LocationChanged(object sender, EventArgs e)
        {
            if(bLOCATION_move_Lock == false)
            {
                InformData_Expand();
            }
            
        }

        //MainWinの左上座標が画面絶対座標において負になることがない保証ができないので、ここでの計算は双方負の数も認める
        private void InformData_Expand()
        {
            float M_x = (float)this.Left;
            float M_y = (float)this.Top;
            // The offset is this window's position minus the main window's, truncated toward zero
            // when stored. Example: Left 412.7 with the main window's Left at 100 gives 312.7,
            // stored as 312; an offset of −10.6 is stored as −10.
            float M_oft_x = M_x - (float)(refMainWindow.Left);
            float M_oft_y = M_y - (float)(refMainWindow.Top);

            //相対座標を保持する
            Application.Current.Properties["PT_WINDOW_X"] = (int)M_oft_x;
            Application.Current.Properties["PT_WINDOW_Y"] = (int)M_oft_y;

        }

        #region 後始末要求が出たときにパーツ一覧PartsTreeのデータを消去する
        private void InformData_Cleanup()
        {
            PARTS_TREE_PARAMS pt = new PARTS_TREE_PARAMS();
            // Goes through InformData_Reload's empty-list branch, which binds an empty tree and
            // leaves the stored focus untouched.
            pt.aPartsTree.Clear();
            InformData_Reload(pt, "", "");
        }
        #endregion

        #endregion

        #region ツリー選択変更とウインドウサイズ変更のイベントハンドラ
        private void PartsTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        private void PartsTreeWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        #endregion

        #region ツリーの展開状態を変更する
        /// <summary>
        /// The expand and collapse buttons do not change the tree here; each one sends a
        /// tool-button request to the App.
        /// </summary>
        private void AppearLeftButton(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__PT_ToolButton(PARTS_TREE_TOOL_BUTTON_TYPE.ALL_OPEN);
        }

        private void CloseLeftButton(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__PT_ToolButton(PARTS_TREE_TOOL_BUTTON_TYPE.ALL_CLOSE);
        }


        private void OpenLeftButton(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__PT_ToolButton(PARTS_TREE_TOOL_BUTTON_TYPE.SELECT_OPEN);
        }

        private void AutoExpandOps(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region 自動展開処理を切り替える
        private bool bAutoExpand = false;
        /// <summary>
        /// Toggles auto-expand, swaps the icon, disables the three manual expand buttons while it
        /// is on, and sends AUTO_OPEN or AUTO_CLOSE to the App. DoFocus reads bAutoExpand to decide
        /// whether to call HoverTree.
        /// </summary>
        private void ChangeExpand(object sender, RoutedEventArgs e)
        {
            bAutoExpand = !bAutoExpand;
            if (bAutoExpand == true)
            {
                ExpandAllButton.Source = (ImageSource)bmi_auton;
            }
            else
            {
                ExpandAllButton.Source = (ImageSource)bmi_autoff;
            }

            bCloseAll.IsEnabled = !bAutoExpand;
            bOpenAll.IsEnabled = !bAutoExpand;
            bOpenSelectItem.IsEnabled = !bAutoExpand;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__PT_ToolButton((bAutoExpand == true) ? PARTS_TREE_TOOL_BUTTON_TYPE.AUTO_OPEN : PARTS_TREE_TOOL_BUTTON_TYPE.AUTO_CLOSE);

        }
        #endregion

        #region パーツ追加/削除関連のイベントハンドラ
        //パーツ追加ボタンのイベントハンドラ
        private void click_AddStrip(object sender, RoutedEventArgs e)
        {
            // Modal name prompt placed 32 units from this window's corner; the name is sent only
            // when the dialog result is true. Send__AddParts gets true here and false in the
            // float-bone handler below.
            StringInput s = new StringInput();
            s.Initialize(this, "追加するパーツ名を入力してください。空白の場合は適当な名前が自動設定されます。（半角英数、記号のみ）", "パーツ追加", "", this.Left + 32, this.Top + 32);
            s.ShowDialog();
            if (s.DialogResult == true)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__AddParts(true, s.GetValue());
            }
        }

        private void click_AddFloatBone(object sender, RoutedEventArgs e)
        {
            StringInput s = new StringInput();
            s.Initialize(this, "追加するヌルボーン名を入力してください。空白の場合は適当な名前が自動設定されます。（半角英数、記号のみ）", "ヌルボーン追加", "", this.Left + 32, this.Top + 32);
            s.ShowDialog();
            if (s.DialogResult == true)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__AddParts(false, s.GetValue());
            }
        }
        /// <summary>
        /// Sends the apply-image request with no check beyond the button being clickable.
        /// </summary>
        private void click_ClickableItemButton(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__ApplyImage();
        }

        /// <summary>
        /// true asks for a sphere collision; the capsule handler below passes false.
        /// </summary>
        private void click_AddCollisionSphere(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__AddCollision(true);
        }

        private void click_AddCollisionCapsule(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__AddCollision(false);
        }

        #region 選択項目の削除
        /// <summary>
        /// false removes only the selection; click_SelectItemRemoveStrip passes true to include
        /// child parts.
        /// </summary>
        private void click_SelectItemRemove(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__RemoveSelectItem(false);
        }

        private void click_SelectItemRemoveStrip(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            //子供パーツを含めて削除
            app.Send__RemoveSelectItem(true);
        }
        #endregion

        private void click_SelectParent(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetPartsParent();
        }

        #region パーツコピー
        /// <summary>
        /// The four copy handlers share one two-field dialog prefilled with the focused part name.
        /// They differ only in the two flags passed to Send__CopyParts: the first is true for the
        /// Strip handlers and the second is true for the Rename handlers.
        /// </summary>
        private void click_CopyPartsSelect(object sender, RoutedEventArgs e)
        {
            StringInput2 s = new StringInput2();
            s.Initialize(this, "パーツをコピーします。コピー先パーツ名の置換を行う場合は、上段のボックスに置換元文字列、下段のボックスに置換先の文字列を入力してください。コピー元パーツ名に置換処理をしてコピー先パーツメイトします（半角英数、記号のみ）。名前の置換指定を行わない場合は、下段のボックスを空白にして下さい。", "パーツコピー", LastFocusPartsName, "", this.Left + 32, this.Top + 32);
            s.ShowDialog();
            if (s.DialogResult == true)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__CopyParts(false, false, s.GetValue1(), s.GetValue2());
            }
        }

        private void click_CopyPartsStripSelect(object sender, RoutedEventArgs e)
        {
            StringInput2 s = new StringInput2();
            s.Initialize(this, "パーツをコピーします。コピー先パーツ名の置換を行う場合は、上段のボックスに置換元文字列、下段のボックスに置換先の文字列を入力してください。コピー元パーツ名に置換処理をしてコピー先パーツメイトします（半角英数、記号のみ）。名前の置換指定を行わない場合は、下段のボックスを空白にして下さい。", "パーツコピー", LastFocusPartsName, "", this.Left + 32, this.Top + 32);
            s.ShowDialog();
            if (s.DialogResult == true)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__CopyParts(true, false, s.GetValue1(), s.GetValue2());
            }
        }

        private void click_CopyPartsSelectRename(object sender, RoutedEventArgs e)
        {
            StringInput2 s = new StringInput2();
            s.Initialize(this, "パーツをコピーします。コピー先パーツ名の置換を行う場合は、上段のボックスに置換元文字列、下段のボックスに置換先の文字列を入力してください。コピー元パーツ名に置換処理をしてコピー先パーツメイトします（半角英数、記号のみ）。名前の置換指定を行わない場合は、下段のボックスを空白にして下さい。", "パーツコピー", LastFocusPartsName, "", this.Left + 32, this.Top + 32);
            s.ShowDialog();
            if (s.DialogResult == true)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__CopyParts(false, true, s.GetValue1(), s.GetValue2());
            }
        }

        private void click_CopyPartsStripSelectRename(object sender, RoutedEventArgs e)
        {
            StringInput2 s = new StringInput2();
            s.Initialize(this, "パーツをコピーします。コピー先パーツ名の置換を行う場合は、上段のボックスに置換元文字列、下段のボックスに置換先の文字列を入力してください。コピー元パーツ名に置換処理をしてコピー先パーツメイトします（半角英数、記号のみ）。名前の置換指定を行わない場合は、下段のボックスを空白にして下さい。", "パーツコピー", LastFocusPartsName, "", this.Left + 32, this.Top + 32);
            s.ShowDialog();
            if (s.DialogResult == true)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__CopyParts(true, true, s.GetValue1(), s.GetValue2());
            }
        }
        #endregion
        #endregion

        #region 表示切り替えメニューのイベントハンドラ
        /// <summary>
        /// Each visibility menu item sends its own fixed code, 1 to 6, to
        /// Send__SetItemImageVisible; the App decides what each code means.
        /// </summary>
        private void click_PartsSelAppear(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetItemImageVisible(1);
        }

        private void click_PartsSelRemove(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetItemImageVisible(2);
        }

        private void click_PartsSelStripAppear(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetItemImageVisible(3);
        }

        private void click_PartsSelStripRemove(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetItemImageVisible(4);
        }

        private void click_PartsUnselStripRemove(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetItemImageVisible(5);
        }

        private void click_PartsUnselStripAppear(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SetItemImageVisible(6);
        }
        #endregion

        #region キー操作・マウス操作のイベントハンドラ
        /// <summary>
        /// Forwards keys to the App unless the key came from a TextBox, so typing in a field is not
        /// treated as a shortcut. Alt is always passed as false. When the App reports the key as
        /// handled, application data is requested again.
        /// </summary>
        private void property_All_Key_Down(object sender, KeyEventArgs e)
        {
            Key k = e.Key;
            bool b_shift = false;
            bool b_alt = false;
            bool b_ctrl = false;
          
            ModifierKeys mk = Keyboard.Modifiers;
            b_shift = (mk & ModifierKeys.Shift) != 0;
            b_ctrl = (mk & ModifierKeys.Control) != 0;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if ((e.OriginalSource.GetType() != typeof(TextBox)) && (app.AppKeydown(k, b_alt, b_ctrl, b_shift, false)))
            {
                app.Send__RequestInformAppDAta(true, false);
            }

        }

        /// <summary>
        /// Can be called from another thread: the IsKeyboardFocused read runs on the UI thread
        /// through Invoke, which blocks until it is done.
        /// </summary>
        public bool  Check_KBFocus()
        {
            bool b_check = false;

            this.Dispatcher.Invoke((Action)(() =>
            {
                b_check = this.IsKeyboardFocused;
            }));

            return b_check;
        }

        /// <summary>
        /// A mouse press or release on the tree asks the App for its data again.
        /// </summary>
        private void PTTreeMouseDown(object sender, MouseButtonEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(true, false);
        }

        private void PTTreeMouseMove(object sender, MouseEventArgs e)
        {
        }

        private void PTTreeMouseUp(object sender, MouseButtonEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(true, false);
        }
        #endregion

        #region ヘルプ表示とメッシュ化画像追加

        /// <summary>
        /// Ignored while the window is disabled by a lock notice, so no modal help opens over a
        /// locked window.
        /// </summary>
        private void Loaded_HelpDialog(object sender, RoutedEventArgs e)
        {
            if (this.IsEnabled == false)
            {
                return;
            }

            HelpDialog hd = new HelpDialog();
            hd.SetType(this, HelpDialog.HELP_TYPE.PARTS_TREE);
            hd.ShowDialog();
        }

        /// <summary>
        /// Opens the division dialog and, unless it is cancelled, sends the chosen horizontal and
        /// vertical division counts and the name to the App.
        /// </summary>
        private void bAddMeshedImage_Click(object sender, RoutedEventArgs e)
        {
            App app = (App)(Application.Current.Properties["APP_INSTANCE"]);

            //画像を分割するウインドウを開く
            UVEditor_InitWindow uvidw = new UVEditor_InitWindow();
            uvidw.ShowDialog();
            
            //キャンセルされたら終了する
            if (uvidw.DialogResult != true)
            {
                return;
            }

            //ダイアログボックスに設定された分割数を取得し、アプリにエレメント追加を依頼する
            uint d_x = uvidw.Div_X;
            uint d_y = uvidw.Div_Y;
            string n = uvidw.strNemName;
            app.Send__AddMeshedImage(d_x, d_y, n);
        }
        #endregion

        #region パーツ表示ウインドウの内部ビューのイベント

        /// <summary>
        /// Sends the App the hosting handle, the view's size and its top-left offset inside the
        /// window. The offset comes from a round trip: the view's origin is converted to screen
        /// coordinates, then from screen to window coordinates. The uint casts drop fractions, so
        /// 12.6 becomes 12.
        /// </summary>
        private void ViewPixcebender_Loaded(object sender, RoutedEventArgs e)
        {
            HwndSource hwndSource = (HwndSource)PresentationSource.FromVisual(ViewPixcebender);

            IntPtr hwndTarget = hwndSource.Handle;
            Handle = hwndTarget;

            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            //ウインドウ内でのビューの相対座標
            System.Windows.Point local_p = ViewPixcebender.PointToScreen(new System.Windows.Point(0, 0));
            System.Windows.Point abst_p = this.PointFromScreen(local_p);

            uint x = (uint)abst_p.X;
            uint y = (uint)abst_p.Y;
            //ビュー自体のサイズ
            uint w = (uint)ViewPixcebender.ActualWidth;
            uint h = (uint)ViewPixcebender.ActualHeight;
            
            app.Send__CreatedPTWindow(this, Handle, w, h, x, y);
        }

        /// <summary>
        /// Repeats the load-time measurement on every size change of the view and sends it as a
        /// resize notice.
        /// </summary>
        private void SizeChange_ViewWindow(object sender, SizeChangedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];

            System.Windows.Point local_p = ViewPixcebender.PointToScreen(new System.Windows.Point(0, 0));
            System.Windows.Point abst_p = this.PointFromScreen(local_p);

            uint x = (uint)abst_p.X;
            uint y = (uint)abst_p.Y;
            //ビュー自体のサイズ
            uint w = (uint)ViewPixcebender.ActualWidth;
            uint h = (uint)ViewPixcebender.ActualHeight;

            app.Send__ResizedPTWindow(w, h, x, y);
        }

        #region ビューのマウスイベント実装
        /// <summary>
        /// A left press sends a click at the view-relative point, flagged as a double click when
        /// ClickCount is 2, and clears any drag. A middle press starts a drag from its point. Both
        /// branches reset b_mouse_down_now first, so a middle press always restarts the drag from
        /// the current point. Every press handled while the window is enabled ends by requesting
        /// application data.
        /// </summary>
        private void ViewMouseDown(object sender, MouseButtonEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (this.IsEnabled == false)
            {
                return;
            }
            ModifierKeys mk = Keyboard.Modifiers;
            bool b_shift = (mk & ModifierKeys.Shift) != 0;
            bool b_ctrl = (mk & ModifierKeys.Control) != 0;
            bool b_dbl = e.ClickCount == 2;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point p_down = e.GetPosition(ViewPixcebender);

                app.Send__PTMouseDown((uint)p_down.X, (uint)p_down.Y, true, false, b_shift, b_ctrl, b_dbl);
                b_mouse_down_now = false;
            }
            else
            {
                b_mouse_down_now = false;
            }
            if ((e.MiddleButton == MouseButtonState.Pressed) && (b_mouse_down_now == false))
            {
                p_mouse_down = e.GetPosition(ViewPixcebender);
                b_mouse_down_now = true;
                app.Send__PTMouseDown((uint)p_mouse_down.X, (uint)p_mouse_down.Y, false, true, b_shift, b_ctrl, false);
            }
            app.Send__RequestInformAppDAta(true, false);
        }

        private void ViewMouseUp(object sender, MouseButtonEventArgs e)
        {
            //アプリのインスタンスを得ておく
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (this.IsEnabled == false)
            {
                return;
            }

            // Releasing any button ends the drag.
            b_mouse_down_now = false;
        }

        private void ViewMouseMove(object sender, MouseEventArgs e)
        {
            //アプリのインスタンスを得ておく
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (this.IsEnabled == false)
            {
                return;
            }

            ModifierKeys mk = Keyboard.Modifiers;
            bool b_shift = (mk & ModifierKeys.Shift) != 0;
            bool b_ctrl = (mk & ModifierKeys.Control) != 0;
            
            System.Windows.Point p_move = e.GetPosition(ViewPixcebender);
            
            // Only middle drags are forwarded; each move carries the current point and the drag
            // origin, both truncated to uint.
            if (b_mouse_down_now)
            {
                app.Send__PTMouseMove((uint)p_move.X,
                    (uint)p_move.Y,
                    (uint)p_mouse_down.X,
                    (uint)p_mouse_down.Y,
                    true,
                    false,
                    b_shift,
                    b_ctrl);
            }
        }
        /// <summary>
        /// Leaving the view ends the drag, so after the pointer comes back no moves are sent until
        /// a new middle press.
        /// </summary>
        private void ViewMouseLeave(object sender, MouseEventArgs e)
        {
            //アプリのインスタンスを得ておく
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (this.IsEnabled == false)
            {
                return;
            }
            //マウスドラッグフラグをオフにする
            b_mouse_down_now = false;
        }

        /// <summary>
        /// Only the wheel direction is sent: true for a positive Delta, false otherwise, including
        /// zero.
        /// </summary>
        private void ViewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //アプリのインスタンスを得ておく
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (this.IsEnabled == false)
            {
                return;
            }
            app.Send__PTMouseWheel((e.Delta > 0));
        }

        #endregion

        #endregion
    }
}
