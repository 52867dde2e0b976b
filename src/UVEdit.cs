/*
 * Implements the UV editor window: sixteen bone cells, vertex coordinate text boxes and an image
 * view whose native handle, size and view settings are passed to the App. The App pushes state in
 * through N2UVEEventProc: image parameters, focus and selection, the parts tree, lock, unlock,
 * close and main window moves. That handler copies the data into mII, mBoneNames and mUVEFocusInfo
 * and updates controls through Dispatcher.Invoke. User actions become Send__ calls on the App
 * instance stored in application properties, often followed by a request for fresh data. Window
 * position and image view size persist in application properties, and a user close normally hides
 * the window rather than closing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RENMETEC
{
    /// <summary>
    /// UVEdit.xaml の相互作用ロジック
    /// </summary>
    public partial class UVEdit : Window
    {
        /// <summary>
        /// Zoom stays within MIN_ZOOM_RATE to MAX_ZOOM_RATE, that is 1/32 to 256. The wheel handler
        /// multiplies or divides by 1.25 per event before clamping.
        /// </summary>
        private const float MAX_ZOOM_RATE = 256.0f;
        private const float MIN_ZOOM_RATE =  0.03125f;
        /// <summary>
        /// Local copy of the current meshed image: name, sprite path, grid size, per-point X/Y/U/V
        /// and 16 enable/weight pairs per point. Only InformMeshedImageParams fills it.
        /// </summary>
        private MESHED_IMAGE_UV_INFO mII = new MESHED_IMAGE_UV_INFO();
        /// <summary>
        /// Used as a 0/1 flag through Interlocked.CompareExchange by Window_SizeChanged and
        /// Window_Closing, so their bodies do not overlap. Each handler resets it to 0 when it
        /// finishes.
        /// </summary>
        int own;
        /// <summary>
        /// When true, Window_Closing lets a user close complete instead of collapsing the window.
        /// </summary>
        public bool bAppClosing;
        public MainWindow refMainWindow;
        /// <summary>
        /// Focus and selection from the last InformFocusParams, kept so the next one can tell what
        /// changed.
        /// </summary>
        private UVEFocusElement   mUVEFocusInfo = new UVEFocusElement();
        /// <summary>
        /// The sixteen bone cells in the order OnLoaded adds them. Index i matches weight slot i
        /// and attached bone name i everywhere below.
        /// </summary>
        private List<UVEditor_BoneCell> mBoneCells = new List<UVEditor_BoneCell>();
        /// <summary>
        /// Flattened parts tree. A cell's combo box selection index is an index into this list.
        /// </summary>
        private List<string> mBoneNames = new List<string>();
        /// <summary>
        /// Native handle found in ImageView_Loaded and passed to the App together with the image
        /// view rectangle.
        /// </summary>
        private IntPtr mh_image_view;
        private bool b_change_size;
        /// <summary>
        /// Parts of the window size that are not header or image view, measured once in OnLoaded
        /// and subtracted on every resize.
        /// </summary>
        private double mx_ii_ctr_dim_width;
        private double mx_ii_ctr_dim_height;
        private double mx_mo_ctr_dim_height;
        /// <summary>
        /// Position given to the constructor, applied in OnLoaded.
        /// </summary>
        private double left;
        private double top;
        /// <summary>
        /// Last known image view size, used by Window_Closed when the window is not visible.
        /// </summary>
        private double mxImageViewWidth;
        private double mxImageViewHeight;
        private bool mb_bone_paint_mode;
        private string mstr_edit_meshed_image_name;
        /// <summary>
        /// Lock state the user chose for the bone combo boxes, toggled by BoneLock_Click and
        /// honoured by ForceLockBoneComboBoxies.
        /// </summary>
        private bool _b_bone_box_lock_state;
        private BitmapImage bmp_img_lock_up;
        private BitmapImage bmp_img_lock_un;

        /// <summary>
        /// Used by ivwHookProc to put a deferred message back on the window's queue.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);



        /// <summary>
        /// Last wParam and lParam of a message 0x5 held back by ivwHookProc. These fields are
        /// static, so all instances share them, and OnLoaded resets them.
        /// </summary>
        static private IntPtr s_hWnd = IntPtr.Zero;
        static private IntPtr s_lp = IntPtr.Zero;


        /// <summary>
        /// Stores the requested position, which is applied only in OnLoaded. It also sets every
        /// zoom, pan and drag field to its neutral value.
        /// </summary>
        public UVEdit(MainWindow m, double x,double y)
        {
            refMainWindow = m;
            InitializeComponent();

            left = x;
            top = y;
            // False means a user close is turned into hiding. RequestClose sets it so that Close
            // completes.
            b_route_close_event = false;
            mxImageViewWidth = 0.0;
            mxImageViewHeight = 0;
            mf_ImageViewZoomRate = 1.0f;
            mf_ImageViewOffset_X = 0;
            mf_ImageViewOffset_Y = 0;
            mp_ii_ctr_offset.X = 0;
            mp_ii_ctr_offset.Y = 0;
            mp_ii_ctr_down_pos.X = 0;
            mp_ii_ctr_down_pos.Y = 0;
            mp_mo_ctr_down_pos.X = 0;
            mp_mo_ctr_down_pos.Y = 0;
            mp_mo_ivw_down_pos.X = 0;
            mp_mo_ivw_down_pos.Y = 0;
            mb_ii_ctr_pushed = false;
            mb_mo_ctr_pushed = false;
            mb_bone_paint_mode = false;
            mstr_edit_meshed_image_name = "";
            b_change_app_iv_size = false;
        }


       /// <summary>
       /// Runs after the first layout pass, so the ActualWidth and ActualHeight values used to
       /// measure the fixed window parts are valid.
       /// </summary>
       void OnLoaded(object sender, RoutedEventArgs e)
        {
            InitializeLockImages();
            Left = left;
            Top = top;
            // Example: a window 800 wide with a header 600 wide gives 200. A later resize to 1000
            // then makes the header and image view 800 wide.
            mx_ii_ctr_dim_width = this.ActualWidth - stackBaseHeader.ActualWidth;
            mx_ii_ctr_dim_height = this.ActualHeight - stackImageView.ActualHeight;
            mx_mo_ctr_dim_height = this.ActualHeight - stackBaseHeader.ActualHeight;
            mxImageViewWidth = stackImageView.ActualWidth;
            mxImageViewHeight = stackImageView.ActualHeight;
            AllowDrop = false;
            mf_ImageViewZoomRate = 1.0f;
            mf_ImageViewOffset_X = 0;
            mf_ImageViewOffset_Y = 0;
            mp_mo_ivw_down_pos.X = 0;
            mp_mo_ivw_down_pos.Y = 0;
            mp_ii_ctr_down_pos.X = 0;
            mp_ii_ctr_down_pos.Y = 0;
            mp_ii_ctr_offset.X = (double)mf_ImageViewOffset_X;
            mp_ii_ctr_offset.Y = (double)mf_ImageViewOffset_Y;
            mp_mo_ctr_down_pos.X = 0;
            mp_mo_ctr_down_pos.Y = 0;
            mb_ii_ctr_pushed = false;
            mb_mo_ctr_pushed = false;
            m_b_is_combo_box_change_trap = false;
            // The order matters: cell i drives slot i in ApplyBoneWeights, UpdateBoneCells and the
            // averaged weight display.
            mBoneCells.Add(QBox_0);
            mBoneCells.Add(QBox_1);
            mBoneCells.Add(QBox_2);
            mBoneCells.Add(QBox_3);
            mBoneCells.Add(QBox_4);
            mBoneCells.Add(QBox_5);
            mBoneCells.Add(QBox_6);
            mBoneCells.Add(QBox_7);
            mBoneCells.Add(QBox_8);
            mBoneCells.Add(QBox_9);
            mBoneCells.Add(QBox_10);
            mBoneCells.Add(QBox_11);
            mBoneCells.Add(QBox_12);
            mBoneCells.Add(QBox_13);
            mBoneCells.Add(QBox_14);
            mBoneCells.Add(QBox_15);
            mBoneNames.Clear();

            foreach( UVEditor_BoneCell b in mBoneCells )
            {
                // Gives each cell a reference to this window.
                b.SetParent(this);
            }
            // Clears the shared size-loop state before hooking the window procedure.
            bInSizeMove = false;
            s_hWnd = IntPtr.Zero;
            s_lp = IntPtr.Zero;
            // Hooks this window's message procedure so that size messages can be held back during
            // an interactive move or size.
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            var source = System.Windows.Interop.HwndSource.FromHwnd(helper.Handle);
            source.AddHook(ivwHookProc);

        }

        static private bool bInSizeMove = false;
        /// <summary>
        /// Message 0x0231 sets the flag. While it is set, each message 0x5 is marked handled, so
        /// WPF skips it, and its parameters are saved. Message 0x0232 clears the flag and posts one
        /// 0x5 with the saved parameters, so a single size change arrives after the loop ends.
        /// Always returns zero and leaves every other message to WPF.
        /// </summary>
        static private IntPtr ivwHookProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0231:
                    bInSizeMove = true;
                    break;
                case 0x0232:
                    bInSizeMove = false;
                    // The saved values are not cleared after posting. A loop that held back no 0x5
                    // therefore reposts the previous pair, or zeros after OnLoaded.
                    PostMessage(hWnd, 0x5, s_hWnd, s_lp);
                    break;
                case 0x5:
                    if(bInSizeMove == true)
                    {
                        handled = true;
                        s_lp = lParam;
                        s_hWnd = wParam;
                    }
                    break;
            }

            return IntPtr.Zero;
        }



        /// <summary>
        /// Undoes REQUEST_LOCKCONTROL by restoring the tool-window style and re-enabling input.
        /// </summary>
        private void UnlockControl()
        {
            WindowStyle = WindowStyle.ToolWindow;
            IsEnabled = true;
        }


        /// <summary>
        /// The flag must be set before Close, or Window_Closing would cancel the close and hide the
        /// window instead.
        /// </summary>
        private void RequestClose()
        {
            b_route_close_event = true;
            Close();
        }

        /// <summary>
        /// Empty body. Calling it through Dispatcher.Invoke only blocks the caller until the
        /// window's dispatcher reaches it.
        /// </summary>
        private static void DispatcherSync()
        {
        }

        /// <summary>
        /// Reads IsKeyboardFocused on the window's own thread through the synchronous Invoke, so
        /// the value can be returned to a caller on any thread.
        /// </summary>
        public bool Check_KBFocus()
        {
            bool b_focus = false;
            this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        b_focus = this.IsKeyboardFocused;
                    })
                );

            return b_focus;
        }





        /// <summary>
        /// Blanks the vertex fields, sets the split count to 1 and the type to L, and cleans every
        /// cell. Emptying mBoneNames makes the next parts list update repopulate the combo boxes,
        /// unless that list is also empty.
        /// </summary>
        private void CleanupControls()
        {
            textBox_0.Text = "";
            textBox_1.Text = "";
            textBox_2.Text = "";
            textBox_3.Text = "";
            SplitCount_Button.Content = "1";
            SubDivType_Button.Content = "L";

            foreach( UVEditor_BoneCell b in mBoneCells )
            {
                b.Cleanup();
            }
            mBoneNames.Clear();
        }




        /// <summary>
        /// Re-enables the header controls once image data has been accepted.
        /// </summary>
        private void EnableBaseHeader()
        {
                stackBaseHeader.IsEnabled = true;
        }


        /// <summary>
        /// Selects in each cell's combo box the position of its attached bone name within
        /// mBoneNames. A name not in the list gives IndexOf -1. This needs mII.aAttachedBoneNames
        /// to hold 16 entries, which InformMeshedImageParams guarantees.
        /// </summary>
        private void UpdateBoneCells()
        {
            for (int i = 0; i < 16; ++i)
            {
                string bName = mII.aAttachedBoneNames[i];
                int index = mBoneNames.IndexOf(bName);
                mBoneCells[i].SetBoneComboBox(index);
                    
            }


            SplitCount_Button.Content = mII.FixDistortion.ToString();
            // Type 0 shows L. Any other value shows S.
            SubDivType_Button.Content = (mII.SubMeshIPType == 0) ? "L" : "S";
        }

        /// <summary>
        /// Used when InformMeshedImageParams does not accept the data, so the header cannot act on
        /// stale values.
        /// </summary>
        private void DisableBaseHeader()
        {
            stackBaseHeader.IsEnabled = false;
        }



        private void ReplaceImage_Click(object sender, RoutedEventArgs e)
        {
            // Every handler below fetches the App instance from application properties under
            // APP_INSTANCE.
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            m_app.Send__ReplaceUVEImage();
        }

        private void SplitCount_Click(object sender, RoutedEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            StringInput dialog = new StringInput();
            UVEdit refUVEditor = m_app.refUVEditor;
            // The dialog is prefilled with the current split count and placed 32 px right of and
            // below the editor window that the App holds.
            dialog.Initialize(this, "補間分割数を入力してください(1～32)。", "補間分割数変更", mII.FixDistortion.ToString(), refUVEditor.Left + 32, refUVEditor.Top + 32);
            dialog.ShowDialog();

            if (dialog.DialogResult.GetValueOrDefault() && dialog.DialogResult.HasValue)
            {
                string strValue = dialog.GetValue();
                int cval = 0;
                try
                {
                    // Text that does not parse as an integer is sent as 1. Otherwise the parsed
                    // value goes to the App as text value slot 2, followed by a data refresh
                    // request.
                    cval = int.Parse(strValue);
                }
                catch
                {
                    cval = 1;
                }
                m_app.Send__UVE_SetTextValue(2, cval);
                m_app.Send__RequestInformAppDAta(false, false);
            }
        }
        private void SubDivType_Click(object sender, RoutedEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            // Cycles the type 0, then 1, then back to 0. Any value of 1 or more wraps to 0. mII is
            // not changed here, so the button label only follows on the next UpdateBoneCells.
            uint subtype = mII.SubMeshIPType;
            ++subtype;
            if (subtype > 1)
            {
                subtype = 0;
            }
            m_app.Send__UVE_SetSubMeshIPType((int)subtype);
            m_app.Send__RequestInformAppDAta(false, false);
        }


        /// <summary>
        /// Sends the bone name selected in the picked cell, or an empty name when its index is -1.
        /// It then turns off the selection frame of every other cell, so at most this one stays
        /// framed.
        /// </summary>
        public void InformSelectionPaintBone(UVEditor_BoneCell cell)
        {
            int nBoneIndex = cell.GetBoneComboBox_SelectionIndex();
            string bone = "";
            if (nBoneIndex > -1) { bone = mBoneNames[nBoneIndex]; }
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            m_app.Send__UVEBoneCellFocus(bone);
            foreach ( UVEditor_BoneCell v in mBoneCells )
            {
                if(cell != v) { v.ForceSelectionFrameOff(); }
            }
        }
        private void BonePaintMode_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the mode. Only the button's label and colour change here.
            mb_bone_paint_mode = !mb_bone_paint_mode;
            if(mb_bone_paint_mode == true)
            {
                BonePaintMode_Button.Content = "ペイント";
                BonePaintMode_Button.Background = Brushes.Red;
            }
            else
            {
                BonePaintMode_Button.Content = "移動/編集";
                BonePaintMode_Button.Background = Brushes.Blue;
            }
        }


        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            // Same path as Shift+Return in Window_PreviewKeyDown.
            ApplyBoneWeights();
        }

        private void Revert_Click(object sender, RoutedEventArgs e)
        {
            // Same path as Shift+Escape in Window_PreviewKeyDown.
            RevertBoneWeights();
        }

        /// <summary>
        /// Builds 16 entries from the cells. Enable is true only when the check box is checked, so
        /// unchecked or indeterminate gives false. A weight that does not parse becomes 0, and each
        /// combo index maps through mBoneNames, with -1 giving an empty name. After sending, it
        /// requests fresh data and sets the trap flag, so the next focus update redraws the fields
        /// and cells even if the selection has not changed.
        /// </summary>
        private void ApplyBoneWeights()
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> aWeights = new List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO>();
            int[] aBoneIndices = new int[16];
            for (int i = 0; i < 16; ++i)
            {
                bool b_enable = (mBoneCells[i].EnableCheckBox.IsChecked == true);
                string strWeight = mBoneCells[i].WeightTextBox.Text;
                float fWeight;
                if (!float.TryParse(strWeight, out fWeight))
                {
                    fWeight = 0.0f;
                }
                MESHED_IMAGE_POINT_ATTACHED_BONE_INFO info = new MESHED_IMAGE_POINT_ATTACHED_BONE_INFO();
                info.bEnable = b_enable;
                info.fWeight = fWeight;
                aWeights.Add(info);
                aBoneIndices[i] = mBoneCells[i].GetBoneComboBox_SelectionIndex();
            }
            List<string> aBoneNames = new List<string>();
            for (int i = 0; i < 16; ++i)
            {
                string bone = "";
                int index = aBoneIndices[i];
                if (index > -1) { bone = mBoneNames[index]; }
                aBoneNames.Add(bone);
            }
            m_app.Send__ApplyMeshedImageWeightParams(aWeights, aBoneNames);
            m_app.Send__RequestInformAppDAta(false, false);
            m_b_is_combo_box_change_trap = true;
        }

        /// <summary>
        /// Only asks the App to resend its data. No cell is changed here, so unapplied edits stay
        /// until that data arrives.
        /// </summary>
        private void RevertBoneWeights()
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            m_app.Send__RequestInformAppDAta(false, false);
        }

        /// <summary>
        /// Loads both lock icons from application resources and starts in the unlocked state.
        /// </summary>
        private void InitializeLockImages()
        {
            _b_bone_box_lock_state = false;
            bmp_img_lock_up = new BitmapImage();
            bmp_img_lock_up.BeginInit();
            bmp_img_lock_up.UriSource = new Uri("pack://application:,,,/Image/icon_lkub.png");
            bmp_img_lock_up.EndInit();
            bmp_img_lock_un = new BitmapImage();
            bmp_img_lock_un.BeginInit();
            bmp_img_lock_un.UriSource = new Uri("pack://application:,,,/Image/icon_ulub.png");
            bmp_img_lock_un.EndInit();
            Bone_Lock_Image.Source = bmp_img_lock_un;
        }


        private void BoneLock_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the user's lock and swaps the icon before applying it to every combo box.
            _b_bone_box_lock_state = !(_b_bone_box_lock_state);
            if (_b_bone_box_lock_state == true)
            {
                Bone_Lock_Image.Source = bmp_img_lock_up;
            }
            else
            {
                Bone_Lock_Image.Source = bmp_img_lock_un;
            }
            LockBoneComboBoxies(_b_bone_box_lock_state);
        }

        /// <summary>
        /// Runs through the synchronous Dispatcher.Invoke, so it can be called from the event
        /// handler as well as from UI code.
        /// </summary>
        private void LockBoneComboBoxies(bool b_lock)
        {
            this.Dispatcher.Invoke(
                new Action(() =>
                {
                    foreach (UVEditor_BoneCell cell in mBoneCells)
                    {
                        cell.LockBoneComboBox(b_lock);
                    }
                })
            );
        }


        /// <summary>
        /// A forced lock wins, and passing false falls back to the user's lock. Example: user
        /// locked and force false stays locked; user unlocked and force true locks.
        /// </summary>
        public void ForceLockBoneComboBoxies(bool b_force_lock)
        {
            LockBoneComboBoxies(b_force_lock || _b_bone_box_lock_state);
        }



        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // Ignored while the App has locked the window.
            if (IsEnabled == false) { return; }
            HelpDialog dlg = new HelpDialog();
            dlg.SetType(this, HelpDialog.HELP_TYPE.UVE);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Resets the background of every cell except the clicked one, and always returns true.
        /// </summary>
        public bool InformCellClick(UVEditor_BoneCell clicked_cell)
        {
            foreach(UVEditor_BoneCell cell in mBoneCells)
            {
                if(cell != clicked_cell)
                {
                    cell.ResetBG();
                }
            }
            return true;
        }



        /// <summary>
        /// Entry point for events from the App. UI work goes through Dispatcher.Invoke, which waits
        /// for the window's thread to run it, so code after each Invoke sees its effects. Each
        /// event type casts obj_param and the further parameters to the types it expects.
        /// </summary>
        public void N2UVEEventProc(object sender, N2UVE_EventArgs e)
        {
            switch (e.Type)
            {
                default:
                    break;
                case N2UVE_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                    this.Dispatcher.Invoke(new Action(()=>
                    {
                        // A true parameter also removes the window frame. UnlockControl later
                        // restores the ToolWindow style.
                        if((bool)e.obj_param == true)
                        {
                            WindowStyle = WindowStyle.None;
                        }
                        IsEnabled = false;
                    }));
                    break;
                case N2UVE_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                    this.Dispatcher.Invoke(new Action(UnlockControl));
                    break;
                case N2UVE_EventArgs.EVENT_TYPE.RequestClose:
                    this.Dispatcher.Invoke(new Action(RequestClose));
                    break;

                case N2UVE_EventArgs.EVENT_TYPE.InformChangeMeshedImageSelection:
                    {
                        string str_name = (string)e.obj_param;
                        App m_app = (App)App.Current.Properties["APP_INSTANCE"];
                        // Forwards the new selection to the App and records the name used to
                        // prefill the rename dialog.
                        m_app.Send__UVEChangeMeshedImageSelection( str_name );
                        mstr_edit_meshed_image_name = str_name;
                        // Blocks until the window's dispatcher has run the empty DispatcherSync.
                        this.Dispatcher.Invoke(new Action(DispatcherSync));
                        break;
                    }

                case N2UVE_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    this.Dispatcher.Invoke(new Action(CleanupControls));
                    break;


                case N2UVE_EventArgs.EVENT_TYPE.ClickIcon:
                    {
                        this.Dispatcher.Invoke(new Action(()=>
                        {
                            App.SHORT_CUT_TYPE type = (App.SHORT_CUT_TYPE)e.obj_param;
                        }));
                        break;
                    }

                case N2UVE_EventArgs.EVENT_TYPE.InformMeshedImageParams:
                    {
                        // obj_param is the image and obj_param2 says whether to load it.
                        // obj_param3 and obj_param4 hold the per-point bone weights and the 16
                        // attached names, and obj_param5 sets whether the bone combo boxes are
                        // enabled.
                        MeshedImageElement mie = (MeshedImageElement)e.obj_param;
                        bool b_event = ((bool)e.obj_param2);
                        // Stays true, so the header is disabled, unless the data below is
                        // accepted.
                        bool b_ok = true;
                        bool b_disable_bone_attch_edit = (bool)e.obj_param5;
                        if (e.obj_param3 != null)
                        {
                            List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]> aBones = (List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]>)e.obj_param3;
                            UVEFocusElement_BoneNames aNames = (UVEFocusElement_BoneNames)e.obj_param4;
                            if(b_event == true)
                            {
                                int nCount = (int)(mie.WidthPointCount * mie.HeightPointCount);
                                // The data is accepted only when the weight list has no more
                                // entries than WidthPointCount × HeightPointCount. For example, a
                                // 4 × 3 grid accepts up to 12.
                                if (aBones.Count() <= nCount)
                                {
                                    this.Dispatcher.Invoke(new Action(EnableBaseHeader));
                                    b_ok = false;

                                    string mielName = mie.Name;

                                    mII.strName = mielName;
                                    mII.strImagePath = mie.SpriteName;
                                    mII.DivH = mie.WidthPointCount;
                                    mII.DivV = mie.HeightPointCount;
                                    mII.FixDistortion = mie.FixDistortion;
                                    mII.SubMeshIPType = mie.SubMeshIPType;

                                    mII.aUVPoints.Clear();
                                    mII.aAttachedBoneNames.Clear();


                                    // Exactly 16 names are added, in BoneName_0 to BoneName_15
                                    // order, which UpdateBoneCells indexes by slot.
                                    if (aNames.BoneName_0.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_0); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_1.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_1); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_2.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_2); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_3.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_3); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_4.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_4); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_5.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_5); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_6.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_6); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_7.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_7); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_8.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_8); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_9.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_9); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_10.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_10); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_11.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_11); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_12.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_12); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_13.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_13); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_14.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_14); } else { mII.aAttachedBoneNames.Add(""); }
                                    if (aNames.BoneName_15.Length > 0) { mII.aAttachedBoneNames.Add(aNames.BoneName_15); } else { mII.aAttachedBoneNames.Add(""); }
                                    mstr_edit_meshed_image_name = mielName;
                                    // Copies DivH × DivV points. aVerticesXVUV holds four floats
                                    // per point, so point 2 reads indices 8 to 11 as X, Y, U and
                                    // V.
                                    uint PointCount = (mII.DivH * mII.DivV);
                                    for (int i = 0; i < PointCount; ++i)
                                    {
                                        MESHED_IMAGE_POINT_INFO p = new MESHED_IMAGE_POINT_INFO();
                                        p.fX = mie.aVerticesXVUV[i * 4 + 0];
                                        p.fY = mie.aVerticesXVUV[i * 4 + 1];
                                        p.fU = mie.aVerticesXVUV[i * 4 + 2];
                                        p.fV = mie.aVerticesXVUV[i * 4 + 3];

                                        // Copies the 16 enable/weight pairs for point i from
                                        // aBones[i] into its point record.
                                        for (int j = 0; j < 16; ++j)
                                        {
                                            p.aWeights[j].bEnable = aBones[i][j].bEnable;
                                            p.aWeights[j].fWeight = aBones[i][j].fWeight;
                                        }
                                        mII.aUVPoints.Add(p);
                                    }
                                    this.Dispatcher.Invoke(new Action(UpdateBoneCells));
                                    // Forces the next InformFocusParams to refresh the fields and
                                    // cells for the newly loaded image.
                                    m_b_is_combo_box_change_trap = true;
                                }
                            }
                        }
                        if (b_ok == true)
                        {
                             // Reached when obj_param3 is null, obj_param2 is false or the weight
                             // list is too long.
                             this.Dispatcher.Invoke(new Action(DisableBaseHeader));
                        }
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            foreach (UVEditor_BoneCell cell in mBoneCells)
                            {
                                // Each combo box is enabled exactly when obj_param5 is true,
                                // whether or not the data was accepted.
                                cell.BoneComboBox.IsEnabled = b_disable_bone_attch_edit;
                            }
                        }));
                        break;
                    }


                // Compares the new focus with mUVEFocusInfo to decide what to redraw. The vertex
                // text boxes are redrawn when the selection changed, and the bone cells when the
                // selection count or the focus vertex changed. A set trap flag forces both.
                case N2UVE_EventArgs.EVENT_TYPE.InformFocusParams:
                    {
                        UVEFocusElement ff = (UVEFocusElement)e.obj_param;

                        bool b_change_FocusIndex = false;
                        bool b_change_MultiSelection = false;
                        bool b_change_Selection = false;


                        int fVertInex = (int)ff.FocusVertexIndex;
                        b_change_FocusIndex = ((int)mUVEFocusInfo.FocusVertexIndex != fVertInex);
                        b_change_MultiSelection = ((int)mUVEFocusInfo.SelectedVerticesCount != (int)ff.SelectedVerticesCount);
                        b_change_Selection = false;
                        // With one selected vertex, a different first index counts as a change.
                        // Any change in the selection count counts as well.
                        if ((int)ff.SelectedVerticesCount == 1)
                        {
                            if(mUVEFocusInfo.aSelectedVertexIndices[0] != ff.aSelectedVertexIndices[0])
                            {
                                b_change_Selection = true;
                            }
                        }
                        if(mUVEFocusInfo.SelectedVerticesCount != ff.SelectedVerticesCount)
                        {
                            b_change_Selection = true;
                        }



                        // Replaced before the UI work, so the lambda below reads the new state.
                        mUVEFocusInfo = (UVEFocusElement)e.obj_param;
                        
                        
                        this.Dispatcher.Invoke(new Action(()=>
                            {
                                if(b_change_Selection == true || m_b_is_combo_box_change_trap == true)
                                {
                                    if( mUVEFocusInfo.SelectedVerticesCount == 1)
                                    {
                                        // Shows three decimals, so 0.5 becomes 0.500. Only the X
                                        // and Y fields become editable, and with any other
                                        // selection count the fields are blanked and locked.
                                        textBox_0.Text = (ff.fX).ToString("F3");
                                        textBox_1.Text = (ff.fY).ToString("F3");
                                        textBox_2.Text = (ff.fU).ToString("F3");
                                        textBox_3.Text = (ff.fV).ToString("F3");
                                        textBox_0.IsEnabled = true;
                                        textBox_1.IsEnabled = true;
                                    }
                                    else
                                    {
                                        textBox_0.Text = "";
                                        textBox_1.Text = "";
                                        textBox_2.Text = "";
                                        textBox_3.Text = "";
                                        textBox_0.IsEnabled = false;
                                        textBox_1.IsEnabled = false;

                                    }
                                }


                                if (b_change_MultiSelection == true || b_change_FocusIndex == true || m_b_is_combo_box_change_trap == true)
                                {
                                    foreach (UVEditor_BoneCell cell in mBoneCells)
                                    {
                                        // Weight entry is disabled when nothing is selected.
                                        cell.SetBoneWeightValueEnable(!(mUVEFocusInfo.SelectedVerticesCount == 0));
                                    }
                                    if (mUVEFocusInfo.SelectedVerticesCount != 0)
                                    {
                                        bool[] bEnables = new bool[16];
                                        float[] weights = new float[16];


                                        // For slot i, enable is the OR over the selected vertices
                                        // and the weight is their mean: weights 0.2 and 0.6 give
                                        // 0.4. An index past aUVPoints adds nothing but still
                                        // counts in the divisor, so 0.6 with one such index gives
                                        // 0.3.
                                        for (int i = 0; i < 16; ++i)
                                        {
                                            bEnables[i] = false;
                                            weights[i] = 0.0f;
                                            for (int j = 0; j < (int)mUVEFocusInfo.SelectedVerticesCount; ++j)
                                            {
                                                int index = (int)mUVEFocusInfo.aSelectedVertexIndices[j];

                                                if (index < mII.aUVPoints.Count())
                                                {
                                                    MESHED_IMAGE_POINT_INFO p = mII.aUVPoints[index];
                                                    bEnables[i] |= p.aWeights[i].bEnable;
                                                    weights[i] += p.aWeights[i].fWeight;
                                                }
                                            }
                                            weights[i] /= (float)mUVEFocusInfo.SelectedVerticesCount;
                                        }
                                        for (int i = 0; i < 16; ++i)
                                        {
                                            mBoneCells[i].SetBoneWeightValue((bool)bEnables[i], weights[i]);
                                        }
                                    }
                                }
                            })
                        );
                        // Cleared after the synchronous Invoke has read it, so a set flag forces
                        // exactly one full refresh.
                        m_b_is_combo_box_change_trap = false;
                        break;
                    }
                case N2UVE_EventArgs.EVENT_TYPE.REQUEST_UPDATE_PARTS_LIST:
                    {
                        // Flattens the parts tree, each part before its children. Every cell's
                        // combo box is rebuilt only when the flat list differs from mBoneNames in
                        // count or at any position.
                        MOTION_PARTS_TREE_PARAMS pr = (MOTION_PARTS_TREE_PARAMS)e.obj_param;

                        List<string> aNames = new List<string>();
                        aNames.Clear();

                        foreach(MOTION_PARTS_TREE_ELEMENT ee in pr.aMotionPartsTree)
                        {
                            RecursiveMotionPartsCollector(ee, aNames);
                        }

                        bool b_update = false;
                        if(aNames.Count() == mBoneNames.Count())
                        {
                            int N = aNames.Count();
                            for(int i=0; i <N; ++i)
                            {
                                if(aNames[i] != mBoneNames[i])
                                {
                                    b_update = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            b_update = true;
                        }
                        if(b_update == true)
                        {
                            this.Dispatcher.Invoke(
                                    new Action(() =>
                                    {
                                        foreach (UVEditor_BoneCell cell in mBoneCells)
                                        {
                                            cell.ClearBoneComboBox();
                                            foreach (string s in aNames)
                                            {
                                                cell.AddBoneToComboBox(s);
                                            }
                                        }

                                        // mBoneNames is replaced together with the combo contents,
                                        // so combo indices keep matching list positions.
                                        mBoneNames = aNames;
                                    })
                            );
                        }
                        break;
                    }
                case N2UVE_EventArgs.EVENT_TYPE.MainWindowMoved:
                {
                    this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            // Places the window at the main window position (obj_param,
                            // obj_param2) plus the stored relative offset. Main at (100, 50) with
                            // offset (20, 30) gives (120, 80).
                            int xX = (int)App.Current.Properties["UVE_WINDOW_X"];
                            int xY = (int)App.Current.Properties["UVE_WINDOW_Y"];
                            // Set around the move so Window_LocationChanged does not store the new
                            // position as a user offset.
                            b_change_app_iv_size = true;
                            Left = (double)e.obj_param + xX;
                            Top = (double)e.obj_param2 + xY;
                            b_change_app_iv_size = false;
                        }));
                    break;
                }
            }

        }
        /// <summary>
        /// Pre-order walk: adds this part's name, then each child subtree in turn.
        /// </summary>
        private void RecursiveMotionPartsCollector(MOTION_PARTS_TREE_ELEMENT pt, List<string> aParts)
        {
            aParts.Add(pt.PartsName);
            foreach(MOTION_PARTS_TREE_ELEMENT p in pt.aChildParts)
            {
                RecursiveMotionPartsCollector(p, aParts);
            }
        }




        /// <summary>
        /// Reports pointer movement over the image view with the last left-press position, sends a
        /// second message while the left button is down, and pans while the middle button is held.
        /// </summary>
        private void ImageViewControl_MouseMoveHandler(object sender, MouseEventArgs e)
        {
            if (IsEnabled == false) { return; }
            ModifierKeys kk = Keyboard.Modifiers;
            bool b_shift = ((kk & ModifierKeys.Shift) != 0);
            bool b_control = ((kk & ModifierKeys.Control) != 0);



            if ((e.LeftButton != MouseButtonState.Pressed) || (e.MiddleButton != MouseButtonState.Pressed) || (e.RightButton != MouseButtonState.Pressed))
            {
                Point p_2d = e.GetPosition(stackImageView);
                App m_app = (App)App.Current.Properties["APP_INSTANCE"];
                m_app.Send__UVE_MouseMove(true, (float)p_2d.X, (float)p_2d.Y, (float)mp_mo_ivw_down_pos.X, (float)mp_mo_ivw_down_pos.Y, false, false, b_shift, b_control);
            }


            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point p_2d = e.GetPosition(stackImageView);
                App m_app = (App)App.Current.Properties["APP_INSTANCE"];
                m_app.Send__UVE_MouseMove(true, (float)p_2d.X, (float)p_2d.Y, (float)mp_mo_ivw_down_pos.X, (float)mp_mo_ivw_down_pos.Y, true, true, b_shift, b_control);
            }

            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                Point p_2d = e.GetPosition(stackImageView);
                // Pan example: press at (100, 100) with offset (0, 0), then move to (140, 80) at
                // zoom 2. That gives dx 20 and dy 10, so the offset becomes (20, 10). Y is
                // inverted, so moving the pointer up raises the Y offset.
                double dx = p_2d.X - mp_ii_ctr_down_pos.X;
                double dy = (mp_ii_ctr_down_pos.Y - p_2d.Y);

                dx /= (double)mf_ImageViewZoomRate;
                dy /= (double)mf_ImageViewZoomRate;

                mf_ImageViewOffset_X = (float)(mp_ii_ctr_offset.X + dx);
                mf_ImageViewOffset_Y = (float)(mp_ii_ctr_offset.Y + dy);
                App m_app = (App)App.Current.Properties["APP_INSTANCE"];
                m_app.Send__UpdateUVEViewSetting(mf_ImageViewZoomRate, mf_ImageViewOffset_X, mf_ImageViewOffset_Y);
            }
        }





        /// <summary>
        /// Each wheel event is one 1.25 step whatever its Delta size. Zooming in goes 1, 1.25,
        /// 1.5625; zooming out goes 1, 0.8. The pan offset is kept.
        /// </summary>
        private void ImageViewControl_MouseWheelHandler(object sender, MouseWheelEventArgs e)
        {
            if (IsEnabled == false) { return; }

            if (e.Delta > 0)
            {
                mf_ImageViewZoomRate *= 1.25f;
            }
            else
            {
                mf_ImageViewZoomRate /= 1.25f;
            }

            if (mf_ImageViewZoomRate > MAX_ZOOM_RATE)
            {
                mf_ImageViewZoomRate = MAX_ZOOM_RATE;
            }
            if (mf_ImageViewZoomRate < MIN_ZOOM_RATE)
            {
                mf_ImageViewZoomRate = MIN_ZOOM_RATE;
            }
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            m_app.Send__UpdateUVEViewSetting(mf_ImageViewZoomRate, mf_ImageViewOffset_X, mf_ImageViewOffset_Y);
        }



        /// <summary>
        /// Starts a left drag or a middle pan only when neither is already active, and records the
        /// press position. It always takes keyboard focus, so Window_PreviewKeyDown receives the
        /// following keys.
        /// </summary>
        private void ImageViewControl_MouseDownHandler(object sender, MouseButtonEventArgs e)
        {

            if (IsEnabled == false) { return; }

            ModifierKeys kk = Keyboard.Modifiers;
            bool b_shift = ((kk & ModifierKeys.Shift) != 0);
            bool b_control = ((kk & ModifierKeys.Control) != 0);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if((mb_ii_ctr_pushed == false) && (mb_mo_ctr_pushed == false))
                {
                    mp_mo_ivw_down_pos = e.GetPosition(stackImageView);
                    mp_mo_ctr_down_pos = mp_mo_ivw_down_pos;
                    mb_mo_ctr_pushed = true;
                    App m_app = (App)App.Current.Properties["APP_INSTANCE"];
                    // A new left drag passes true, true as the sixth and seventh arguments. Every
                    // other press passes true, false.
                    m_app.Send__UVE_MouseMove(false, 0, 0, (float)mp_mo_ivw_down_pos.X, (float)mp_mo_ivw_down_pos.Y, true, true, b_shift, b_control);
                }
                else
                {
                    App m_app = (App)App.Current.Properties["APP_INSTANCE"];

                    m_app.Send__UVE_MouseMove(false, 0, 0,
                        (float)mp_mo_ivw_down_pos.X, (float)mp_mo_ivw_down_pos.Y, true, false, b_shift, b_control);
                }
            }
            else
            {
                App m_app = (App)App.Current.Properties["APP_INSTANCE"];
                m_app.Send__UVE_MouseMove(false, 0, 0, (float)mp_mo_ivw_down_pos.X, (float)mp_mo_ivw_down_pos.Y, true, false, b_shift, b_control);
            }
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                if ((mb_ii_ctr_pushed == false) && (mb_mo_ctr_pushed == false))
                {
                    mp_ii_ctr_down_pos = e.GetPosition(stackImageView);
                    // The offset at press time is kept, so each move computes from it rather than
                    // from the running offset.
                    mp_ii_ctr_offset.X = (double)mf_ImageViewOffset_X;
                    mp_ii_ctr_offset.Y = (double)mf_ImageViewOffset_Y;
                    mb_ii_ctr_pushed = true;
                }
            }
            Keyboard.Focus(this);
        }






        /// <summary>
        /// Releasing the left button during a left drag sends a message with false, false as the
        /// sixth and seventh arguments. Releasing the middle button during a pan applies the same
        /// formula as the move handler and sends the final view setting.
        /// </summary>
        private void ImageViewControl_MouseUpHandler(object sender, MouseButtonEventArgs e)
        {
            if (IsEnabled == false) { return; }

            ModifierKeys kk = Keyboard.Modifiers;
            bool b_shift = ((kk & ModifierKeys.Shift) != 0);
            bool b_control = ((kk & ModifierKeys.Control) != 0);

            App m_app = (App)App.Current.Properties["APP_INSTANCE"];

            if ((e.LeftButton != MouseButtonState.Pressed) && (mb_mo_ctr_pushed == true))
            {
                m_app.Send__UVE_MouseMove(false, 0, 0, (float)mp_mo_ivw_down_pos.X, (float)mp_mo_ivw_down_pos.Y, false, false, b_shift, b_control);
                mb_mo_ctr_pushed = false;
            }



            if ((e.MiddleButton != MouseButtonState.Pressed) && (mb_ii_ctr_pushed == true))
            {
                Point p_2d = e.GetPosition(stackImageView);
                double dx = p_2d.X - mp_ii_ctr_down_pos.X;
                double dy = (mp_ii_ctr_down_pos.Y - p_2d.Y);

                dx /= (double)mf_ImageViewZoomRate;
                dy /= (double)mf_ImageViewZoomRate;

                mf_ImageViewOffset_X = (float)(mp_ii_ctr_offset.X + dx);
                mf_ImageViewOffset_Y = (float)(mp_ii_ctr_offset.Y + dy);

                m_app.Send__UpdateUVEViewSetting(mf_ImageViewZoomRate, mf_ImageViewOffset_X, mf_ImageViewOffset_Y);

                mb_ii_ctr_pushed = false;
            }



        }







        private void ResetOffset_Click(object sender, RoutedEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            // Resets only the pan. Zoom is kept.
            mf_ImageViewOffset_X = 0;
            mf_ImageViewOffset_Y = 0;
            m_app.Send__UpdateUVEViewSetting(mf_ImageViewZoomRate, mf_ImageViewOffset_X, mf_ImageViewOffset_Y);
        }

        private void ResetZoom_Click(object sender, RoutedEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            // Resets only the zoom. The pan offset is kept.
            mf_ImageViewZoomRate = 1.0f;
            m_app.Send__UpdateUVEViewSetting(mf_ImageViewZoomRate, mf_ImageViewOffset_X, mf_ImageViewOffset_Y);
        }

        private void ResetUV_Click(object sender, RoutedEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            m_app.Send__UVE_ResetUVVertices();
        }


        /// <summary>
        /// The dialog starts with the current grid size and an insert position derived from the
        /// focus vertex: with DivH 4, index 9 gives column 1, row 2. The column is clamped to
        /// 0..DivH and the row to 0..DivV.
        /// </summary>
        private void ChangeDiv_Click(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false) { return; }
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];

            ChangeUVDivDlg dlg = new ChangeUVDivDlg();
            dlg.div_count_x = mII.DivH;
            dlg.div_count_y = mII.DivV;

            int xf = (int)mUVEFocusInfo.FocusVertexIndex % (int)mII.DivH;
            int yf = (int)mUVEFocusInfo.FocusVertexIndex / (int)mII.DivH;
            if (xf < 0) { xf = 0; }
            if (yf < 0) { yf = 0; }
            if (xf > mII.DivH) { xf = (int)mII.DivH; }
            if (yf > mII.DivV) { yf = (int)mII.DivV; }

            dlg.insert_pos_x = (uint)xf;
            dlg.insert_pos_y = (uint)yf;

            dlg.ShowDialog();
            if (dlg.DialogResult.GetValueOrDefault() && dlg.DialogResult.HasValue)
            {
                uint x; uint y; uint px; uint py;
                x = dlg.div_count_x;
                y = dlg.div_count_y;
                px = dlg.insert_pos_x;
                py = dlg.insert_pos_y;
                m_app.Send__UVE_ChangeDivCount(x, y, px, py);
            }
        }





        /// <summary>
        /// Return or Tab commits the X field. Text that does not parse becomes 0, the value is sent
        /// as slot 0, and the field is rewritten from the parsed float.
        /// </summary>
        private void textBox_0_KeyDown(object sender, KeyEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            if ((e.Key == Key.Return) || (e.Key == Key.Tab))
            {
                float f = 0;
                try 
                {
                    f = float.Parse(textBox_0.Text);
                }
                catch(Exception ex)
                {
                    f = 0;
                }
                m_app.Send__UVE_SetTextValue((int)0, f);
                textBox_0.Text = f.ToString();
            }
        }

        /// <summary>
        /// Same as the X field, committing Y as slot 1.
        /// </summary>
        private void textBox_1_KeyDown(object sender, KeyEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            if ((e.Key == Key.Return) ||(e.Key == Key.Tab))
            {
                float f = 0;
                try
                {
                    f = float.Parse(textBox_1.Text);
                }
                catch (Exception ex)
                {
                    f = 0;
                }
                m_app.Send__UVE_SetTextValue((int)1, f);
                textBox_1.Text = f.ToString();
            }
        }


        /// <summary>
        /// Return alone is left to the focused control, and Shift+Return applies the weights.
        /// Escape asks the App to resend its data, with or without Shift. Other keys go to the
        /// App's shortcut handler unless their source's exact type is TextBox, and are marked
        /// handled when the App accepts them. Alt is always passed as false.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            if (key == Key.Return)
            {
                bool b_shift_return = ((Keyboard.Modifiers & ModifierKeys.Shift) != 0);
                if (b_shift_return)
                {
                    ApplyBoneWeights();
                    return;
                }
                return;
            }
            if (key == Key.Escape)
            {
                bool b_shift_escape = ((Keyboard.Modifiers & ModifierKeys.Shift) != 0);
                if (b_shift_escape)
                {
                    RevertBoneWeights();
                    return;
                }
                App m_app_escape = (App)App.Current.Properties["APP_INSTANCE"];
                m_app_escape.Send__RequestInformAppDAta(false, false);
                return;
            }
            bool b_alt = false;
            ModifierKeys kk = Keyboard.Modifiers;
            bool b_shift = ((kk & ModifierKeys.Shift) != 0);
            bool b_control = ((kk & ModifierKeys.Control) != 0);
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.TextBox) && m_app.AppKeydown(key, b_alt, b_control, b_shift, true))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Set after weights are applied or image data is loaded. The next InformFocusParams reads
        /// and clears it to force a full refresh.
        /// </summary>
        private bool m_b_is_combo_box_change_trap;


        /// <summary>
        /// True while MainWindowMoved repositions the window.
        /// </summary>
        private bool b_change_app_iv_size;

        /// <summary>
        /// Sizes the header and image view to the window minus the fixed parts measured in
        /// OnLoaded, refits the window to its content, and reports the new image view rectangle to
        /// the App. Skipped before load, while disabled, and while own is held.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.IsLoaded == false) { return; }
            if (this.IsEnabled == false) { return; }
            if (System.Threading.Interlocked.CompareExchange(ref own, 1, 0) != 1)
            {
                if (b_change_size == false)
                {
                    b_change_size = true;
                    // Blocks the handler for 100 ms before measuring.
                    System.Threading.Thread.Sleep(100);

                    var ss_width = this.ActualWidth - mx_ii_ctr_dim_width;

                    if (!(stackBaseHeader.Width.Equals(ss_width)))
                    {
                        stackBaseHeader.Width = ss_width;
                        stackImageView.Width = ss_width;
                        group_box2.Width = ss_width - 16;
                        foreach (UVEditor_BoneCell cell in mBoneCells)
                        {
                            // Example: a width of 800 gives group_box2 784 and each bone cell 384.
                            cell.Width = (ss_width - 16)/ 2 - 8;
                        }
                    }
                    // The image view takes the window height minus its fixed part: a 600 tall
                    // window with a 400 view gives 200, so 700 tall yields 500.
                    var ss_height = this.ActualHeight - mx_ii_ctr_dim_height;
                    if (!(stackImageView.Height.Equals(ss_height)))
                    {
                        stackImageView.Height = ss_height;
                    }
                    ss_height = this.ActualHeight - mx_mo_ctr_dim_height;
                    if (!(stackBaseHeader.Height.Equals(ss_height)))
                    {
                        stackBaseHeader.Height = ss_height;
                    }
                    {
                        App m_app = (App)App.Current.Properties["APP_INSTANCE"];

                        // Margin and size are truncated to UInt32 before being sent.
                        UInt32 xX = (UInt32)stackImageView.Margin.Left;
                        UInt32 xY = (UInt32)stackImageView.Margin.Top;
                        UInt32 xW = (UInt32)stackImageView.Width;
                        UInt32 xH = (UInt32)stackImageView.Height;
                        // Clearing the explicit size and turning on SizeToContent makes the window
                        // wrap the resized panels.
                        Width = double.NaN;
                        Height = double.NaN;
                        SizeToContent = SizeToContent.WidthAndHeight;
                        m_app.Send__ResizedUVEWindow(xW, xH, xX, xY);
                        b_change_size = false;
                    }
                }

                mxImageViewWidth = stackImageView.ActualWidth;
                mxImageViewHeight = stackImageView.ActualHeight;
                // Cleared last, so any SizeChanged raised during the block finds own set and does
                // nothing.
                own = 0;
            }
        }



        private bool b_route_close_event;


        /// <summary>
        /// Closes started by RequestClose pass straight through. While disabled, the close is
        /// cancelled and only the image view size is cached. Otherwise, unless bAppClosing is set,
        /// the close is cancelled, the window is collapsed and the main window is told to hide the
        /// editor.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (b_route_close_event == false)
            {
                if (IsEnabled == false)
                {
                    e.Cancel = true;
                    mxImageViewWidth = stackImageView.ActualWidth;
                    mxImageViewHeight = stackImageView.ActualHeight;
                    return;
                }
                if (System.Threading.Interlocked.CompareExchange(ref own, 1, 0) != 1)
                {
                    if (bAppClosing == false)
                    {
                        e.Cancel = true;
                        Visibility = Visibility.Collapsed;
                        NortifyToMainWindow n2m = new NortifyToMainWindow();
                        // A fresh notifier is wired to the main window's handler for this one
                        // message.
                        n2m._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                        n2m.Send__Hide_UVEditor();
                    }
                    own = 0;
                }
            }
        }

        /// <summary>
        /// Finds the native handle of the window hosting the image view. It restores a saved image
        /// view size when the stored value is 0 or more, matches the header width to it, and
        /// registers the handle and rectangle with the App.
        /// </summary>
        private void ImageView_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Interop.HwndSource source = (System.Windows.Interop.HwndSource)PresentationSource.FromVisual(stackImageView);
            mh_image_view = source.Handle;
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            int ivw = (int)App.Current.Properties["UVE_WINDOW_IVW"];
            int ivh = (int)App.Current.Properties["UVE_WINDOW_IVH"];
            if (ivw >= 0)
            {
                stackImageView.Width = (double)ivw;
            }
            if (ivh >= 0)
            {
                stackImageView.Height = (double)ivh;
            }
            stackBaseHeader.Width = stackImageView.Width;
            UInt32 xX = (UInt32)stackImageView.Margin.Left;
            UInt32 xY = (UInt32)stackImageView.Margin.Top;
            UInt32 xW = (UInt32)stackImageView.Width;
            UInt32 xH = (UInt32)stackImageView.Height;
            m_app.Send__CreatedUVEWindow(this, mh_image_view, xW, xH, xX, xY);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Window_Closed writes absolute screen coordinates here, while RouteClosed writes an
            // offset from the main window to the same keys.
            App.Current.Properties["UVE_WINDOW_X"] = (int)Left;
            App.Current.Properties["UVE_WINDOW_Y"] = (int)Top;
            // The live image view size is saved when the window is visible. Otherwise the size
            // cached by earlier resizes or closes is saved.
            if((byte)Visibility == (byte)Visibility.Visible)
            {
                App.Current.Properties["UVE_WINDOW_IVW"] = (int)stackImageView.ActualWidth;
                App.Current.Properties["UVE_WINDOW_IVH"] = (int)stackImageView.ActualHeight;
            }
            else
            {
                App.Current.Properties["UVE_WINDOW_IVW"] = (int)mxImageViewWidth;
                App.Current.Properties["UVE_WINDOW_IVH"] = (int)mxImageViewHeight;
            }
            App.Current.Properties["UVE_OPEN"] = (Visibility == Visibility.Visible);
        }



        /// <summary>
        /// Any move not made by MainWindowMoved stores the new position relative to the main
        /// window.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            if(b_change_app_iv_size == false)
            {
                RouteClosed();
            }
        }
        private void RouteClosed()
        {
            // Example: editor at (500, 300) with the main window at (100, 50) stores (400, 250),
            // with fractions truncated.
            float PadWin_X = (float)Left;
            float PadWin_Y = (float)Top;

            {
                float fWixInMainWindow = PadWin_X - (float)refMainWindow.Left;
                float fWiyInMainWindow = PadWin_Y - (float)refMainWindow.Top;
                App.Current.Properties["UVE_WINDOW_X"] = (int)fWixInMainWindow;
                App.Current.Properties["UVE_WINDOW_Y"] = (int)fWiyInMainWindow;
            }
        }

        /// <summary>
        /// The dialog is prefilled with the current name and placed 32 px from this window. The new
        /// name is only sent to the App and is not stored here.
        /// </summary>
        private void RenameMeshedImage_Click(object sender, RoutedEventArgs e)
        {
            App m_app = (App)App.Current.Properties["APP_INSTANCE"];
            StringInput dialog = new StringInput();
            dialog.Initialize(this, "新しいメッシュイメージ名を入力してください。（半角英数、記号のみ。他のパーツ名との重複はできません。）", "メッシュイメージ名変更", mstr_edit_meshed_image_name, Left + 32, Top + 32);
            dialog.ShowDialog();

            if (dialog.DialogResult.GetValueOrDefault() && dialog.DialogResult.HasValue)
            {
                m_app.Send__SetMeshedImageName(dialog.GetValue());
            }
        }
    }
}
