/*
 * Main editor window that owns the render area, the toolbar toggles and the menus, and creates
 * eight tool windows. Nearly every user action is forwarded to the App object stored in
 * Application.Current.Properties["APP_INSTANCE"] through its Send__ methods. View and edit flags
 * live in private fields whose toolbar icons are swapped on each toggle, and several of them are
 * mirrored into Application properties so they persist. The App talks back through N2MEventProc,
 * which runs each UI change on the window's thread with Dispatcher.Invoke. OnWindowLoaded must run
 * before most handlers, because it creates the tool windows, reports the render rectangle and
 * installs a Win32 hook that holds back WM_SIZE until a drag-resize ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace RENMETEC
{
    public partial class MainWindow : Window, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Win32 PostMessage queues a message for the window and returns without waiting for it to
        /// be processed. WndProc uses it to deliver a deferred WM_SIZE once a resize drag has
        /// ended.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(
            IntPtr hWnd,   // ハンドル
            int Msg,       // メッセージ
            IntPtr wParam, // ２つ目のメッセージ
            IntPtr lParam  // ３つめのメッセージ
            );

        /// <summary>
        /// Backing store for Handle. It is assigned from WindowInteropHelper in OnWindowLoaded and
        /// again on every UpdateWindows call, so it holds zero until the window has loaded.
        /// </summary>
        private nint _Handle;
        /// <summary>
        /// This is the handle passed to App.Send__CreatedMainWindow. Only this class or a subclass
        /// can assign it.
        /// </summary>
        public nint Handle
        {
            get { return _Handle; }
            protected set { _Handle = value; }
        }
        /// <summary>
        /// Explicit IWin32Window implementation. It is used whenever this window is cast to
        /// System.Windows.Forms.IWin32Window, as every Forms MessageBox.Show call here does, so
        /// those boxes are owned by this window. It looks the handle up from the live HwndSource on
        /// each call rather than reading the cached Handle field.
        /// </summary>
        nint System.Windows.Forms.IWin32Window.Handle
        {
            get
            {
                HwndSource source = (HwndSource)HwndSource.FromVisual(this);
                nint handle = source.Handle;
                return handle;
            }
        }
        /// <summary>
        /// Limits applied after wheel zooming and after the zoom buttons. zoomText truncates
        /// viewZoom*100 to int, so the maximum shows as 25600% and 1/32 (3.125) shows as 3%.
        /// </summary>
        private const float VIEW_ZOOM_MAX = 256.0f;
        private const float VIEW_ZOOM_MIN = 1.0f / 32.0f;
        /// <summary>
        /// Fourteen power-of-two stops from 1/32 to 256, used by the zoom buttons. The entries must
        /// stay ascending: OnZoomInClick takes the first larger entry scanning forward, and
        /// OnZoomOutClick takes the first smaller entry scanning backward.
        /// </summary>
        private static readonly ReadOnlyCollection<float> zoomSteps = Array.AsReadOnly(new float[]
        {
            1.0f/32.0f,1.0f/16.0f,1.0f/8.0f,1.0f/4.0f,1.0f/2.0f,1.0f,2.0f,4.0f,8.0f,16.0f,32.0f,64.0f,128.0f,256.0f
        });
        /// <summary>
        /// Pan math divides by this value, so it must stay above zero. The clamps keep it within
        /// VIEW_ZOOM_MIN..VIEW_ZOOM_MAX, except where SetViewParamsByAppInterface or the stored
        /// VIEW_ZOOM property assigns it directly.
        /// </summary>
        private float viewZoom = 1.0f;                  // ズーム値（小さいと縮小、大きいと拡大）
        /// <summary>
        /// The tool-window references are null until OnWindowLoaded creates them. The menu handlers
        /// and RerocdWindowShow read them without null checks and so must not run before the window
        /// has loaded. The minimize hide and restore paths do test for null.
        /// </summary>
        private SpritePalette spritePalette;            // スプライトパレットウィンドウハンドル
        private BGSetting bgSetting;                    // BG設定ウィンドウハンドル
        private TimeTableWindow timeTable;              // タイムテーブルウィンドウハンドル
        private PartsTreeWindow partsTree;              // パーツツリーウィンドウハンドル
        private ShortCutWindow shortCut;                // ショートカット一覧ウィンドウハンドル
        private DebugWindow debugWindow;                // デバッグウィンドウハンドル
        private ProjectInfoWindow projectInfo;          // プロジェクト情報ウィンドウハンドル
        private UVEdit uvEdit;                          // UVエディットウィンドウハンドル

        /// <summary>
        /// Set to 1 and back to 0 around the property writes in OnWindowClosed, and reset to 0
        /// after each focus-info update in N2MEventProc.
        /// </summary>
        private int updateCounter = 0;                  // 更新重複防止カウンタ
        /// <summary>
        /// View origin sent to Send__UpdateViewSetting. Middle-drag panning divides screen-pixel
        /// deltas by viewZoom before adding them here, and OnOriginResetClick sets it back to 0,0.
        /// </summary>
        private float viewPosX = 0.0f;                  // 表示原点Ｘ位置
        private float viewPosY = 0.0f;                  // 表示原点Ｙ位置

        /// <summary>
        /// Left and middle drags exclude each other. OnRenderAreaMouseDown starts either one only
        /// when neither flag is set, and OnRenderAreaMouseUp clears each flag when its button is
        /// released.
        /// </summary>
        private bool isLeftDown = false;                // 左クリック使用中フラグ
        /// <summary>
        /// Render-area position of the last left press. Every Send__MouseMove call passes it as the
        /// anchor, including hover moves long after that drag has ended.
        /// </summary>
        private Point leftDownPos;                      // 左クリック開始位置
        private Point leftUpPos;                        // 左クリック終了位置
        private bool isMiddleDown = false;              // 中クリック使用中フラグ
        private Point middleDownPos;                    // 中クリック開始位置
        /// <summary>
        /// View origin captured when a middle drag starts. Each move recomputes viewPosX/Y from
        /// this base plus the total offset since the press, so rounding errors do not build up
        /// across move events.
        /// </summary>
        private Point middleBaseOrigin;                 // 中クリック開始時の表示原点
        /// <summary>
        /// Set only by CloseByRequest. When it is true and the project has no unsaved changes,
        /// OnWindowClosing lets the close go through instead of handing it to the App.
        /// </summary>
        private bool closeRequested = false;            // アプリからの終了要求フラグ

        /// <summary>
        /// Each toggle below pairs a state field with the icons for its states. Its click handler
        /// flips the field, swaps the image and sends the new state to the App, so the field and
        /// the icon must always be changed together.
        /// </summary>
        private bool compColorMode;
        private BitmapImage compColorOnIcon;
        private BitmapImage compColorOffIcon;
        private bool ikMode;
        private BitmapImage ikOnIcon;
        private BitmapImage ikOffIcon;
        private bool soundOn;
        private BitmapImage soundOnIcon;
        private BitmapImage soundOffIcon;
        private bool mirrorH;
        private BitmapImage mirrorHOnIcon;
        private BitmapImage mirrorHOffIcon;
        private bool mirrorV;
        private BitmapImage mirrorVOnIcon;
        private BitmapImage mirrorVOffIcon;
        private bool showGrid;
        private BitmapImage gridOnIcon;
        private BitmapImage gridOffIcon;
        private bool showBoneLink;
        private BitmapImage boneLinkOnIcon;
        private BitmapImage boneLinkOffIcon;
        private bool reverseY;
        private BitmapImage yPlusIcon;
        private BitmapImage yMinusIcon;
        private bool reverseRotation;
        private BitmapImage rotationNormalIcon;
        private BitmapImage rotationReverseIcon;
        private bool showBones;
        private BitmapImage boneOnIcon;
        private BitmapImage boneOffIcon;
        private bool isPlaying;
        private BitmapImage playIcon;
        private BitmapImage stopIcon;
        private bool isPaused;
        private BitmapImage pauseIcon;
        private BitmapImage resumeIcon;
        /// <summary>
        /// Cycles 0, 1, 2 (white, black and red joint icons) in OnJointViewClick. The constructor
        /// starts it at 0, and it is not stored in any Application property.
        /// </summary>
        private uint jointViewState;
        private BitmapImage jointViewWhiteIcon;
        private BitmapImage jointViewBlackIcon;
        private BitmapImage jointViewRedIcon;
        /// <summary>
        /// Has four states, 0..3, kept in range by masking with 3 in OnCollisionRectViewClick and
        /// persisted in COLLISION_RECT_VIEW. If that property loads a value outside 0..3, no switch
        /// case matches and the previous icon stays in place.
        /// </summary>
        private uint collisionRectView;
        private BitmapImage collisionRectIcon0;
        private BitmapImage collisionRectIcon1;
        private BitmapImage collisionRectIcon2;
        private BitmapImage collisionRectIcon3;
        private bool allCollisionView;
        private BitmapImage allCollisionOffIcon;
        private BitmapImage allCollisionOnIcon;
        /// <summary>
        /// The three edit locks, both mirror flags, stepAxisMode and moveMode always travel
        /// together in one Send__UpdateEditLock call. Every handler that changes one of them
        /// therefore resends all seven values.
        /// </summary>
        private bool lockBone;
        private BitmapImage boneUnlockIcon;
        private BitmapImage boneLockIcon;
        private bool lockImage;
        private BitmapImage imageUnlockIcon;
        private BitmapImage imageLockIcon;
        private bool lockCollision;
        private BitmapImage collisionUnlockIcon;
        private BitmapImage collisionLockIcon;
        /// <summary>
        /// Cycles 0..4 in OnStepAxisClick: XY, X, Y, local X, local Y.
        /// </summary>
        private uint stepAxisMode;
        private BitmapImage stepAxisXYIcon;
        private BitmapImage stepAxisXIcon;
        private BitmapImage stepAxisYIcon;
        private BitmapImage stepAxisLocalXIcon;
        private BitmapImage stepAxisLocalYIcon;
        private bool moveMode;
        private BitmapImage moveModeWorldIcon;
        private BitmapImage moveModeParentIcon;
        private bool partsSelectionLock;
        private BitmapImage selectionUnlockIcon;
        private BitmapImage selectionLockIcon;
        /// <summary>
        /// Starts true. While it is true, each play or pause click, and each time this toggle is
        /// switched on, also asks the App to set the current frame.
        /// </summary>
        private bool lockEditUnderMotionPlay;
        private BitmapImage playEditOffIcon;
        private BitmapImage playEditOnIcon;
        private bool comboMotionPlay;
        private BitmapImage comboPlayOffIcon;
        private BitmapImage comboPlayOnIcon;
        private int spareCounter;

        /// <summary>
        /// Visibility snapshot taken by RerocdWindowShow just before minimizing hides the tool
        /// windows. RestoreShowWindows reopens only the windows that were visible.
        /// </summary>
        private bool spritePaletteWasVisible;
        private bool bgSettingWasVisible;
        private bool timeTableWasVisible;
        private bool partsTreeWasVisible;
        private bool shortCutWasVisible;
        private bool debugWasVisible;
        private bool projectInfoWasVisible;
        private bool uvEditWasVisible;

        /// <summary>
        /// Raised while RequestUpdateComboMotionSelector refills comboMotionSelector. Without it,
        /// the SelectionChanged events fired by Clear and by setting SelectedItem would send
        /// Send__Set_MotionSet.
        /// </summary>
        private bool suppressMotionSelection;
        /// <summary>
        /// The list last used to build the render-area context menu. Each MenuItem's Tag is an
        /// index into this list, so the list is replaced at the same time as the menu.
        /// </summary>
        private List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT> contextMenuItems;

        /// <summary>
        /// These are static because WndProc is a static hook. They are reset in OnWindowLoaded just
        /// before the hook is added.
        /// </summary>
        private static bool inSizeMove = false;
        private static IntPtr pendingSizeWParam = IntPtr.Zero;
        private static IntPtr pendingSizeLParam = IntPtr.Zero;

        /// <summary>
        /// IsPlay and IsPause report the two-flag state driven by OnPlayClick and OnStopClick. The
        /// flags are (false, true) at start and after a motion change or cleanup, (true, false)
        /// while running, (true, true) while paused, and (false, false) after stop.
        /// </summary>
        public bool IsPlay()
        {
            return isPlaying;
        }

        public bool IsPause()
        {
            return isPaused;
        }

        public bool IsLockEditUnderMotionPlay()
        {
            return lockEditUnderMotionPlay;
        }

        /// <summary>
        /// Builds a BitmapImage from a pack URI that points into the application's Image resource
        /// folder. BeginInit and EndInit bracket the UriSource assignment, so the image is
        /// initialized once with that source.
        /// </summary>
        private static BitmapImage LoadIcon(string fileName)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri("pack://application:,,,/Image/" + fileName);
            image.EndInit();
            return image;
        }

        /// <summary>
        /// Loads every toolbar icon, sets each toggle's default state and image, and reads
        /// SOUND_ON, COLLISION_RECT_VIEW and ALL_COLLISION_VIEW from Application properties. Those
        /// properties must already hold a boxed bool, a boxed uint and a boxed bool. An unboxing
        /// cast from null or from a different boxed type throws.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            boneOnIcon = LoadIcon("tool_bnon.png");
            boneOffIcon = LoadIcon("tool_bnof.png");
            playIcon = LoadIcon("tool_play.png");
            stopIcon = LoadIcon("tool_stop.png");
            pauseIcon = LoadIcon("tool_paus.png");
            resumeIcon = LoadIcon("tool_resm.png");
            jointViewWhiteIcon = LoadIcon("icon_fcwh.png");
            jointViewBlackIcon = LoadIcon("icon_fcbk.png");
            jointViewRedIcon = LoadIcon("icon_fcrd.png");
            collisionRectIcon0 = LoadIcon("icon_CCB0.png");
            collisionRectIcon1 = LoadIcon("icon_CCB1.png");
            collisionRectIcon2 = LoadIcon("icon_CCB2.png");
            collisionRectIcon3 = LoadIcon("icon_CCB3.png");
            boneUnlockIcon = LoadIcon("icon_ulkb.png");
            boneLockIcon = LoadIcon("icon_lokb.png");
            imageUnlockIcon = LoadIcon("icon_ulki.png");
            imageLockIcon = LoadIcon("icon_loki.png");
            collisionUnlockIcon = LoadIcon("icon_ulkc.png");
            collisionLockIcon = LoadIcon("icon_lokc.png");
            stepAxisXYIcon = LoadIcon("icon_xyok.png");
            stepAxisXIcon = LoadIcon("icon_x_ok.png");
            stepAxisYIcon = LoadIcon("icon_y_ok.png");
            stepAxisLocalXIcon = LoadIcon("icon_lxok.png");
            stepAxisLocalYIcon = LoadIcon("icon_lyok.png");
            moveModeWorldIcon = LoadIcon("icon_kmwd.png");
            moveModeParentIcon = LoadIcon("icon_kmpr.png");
            selectionUnlockIcon = LoadIcon("icon_ulsl.png");
            selectionLockIcon = LoadIcon("icon_lksl.png");
            gridOnIcon = LoadIcon("icon_gdon.png");
            gridOffIcon = LoadIcon("icon_gdof.png");
            boneLinkOnIcon = LoadIcon("icon_blkn.png");
            boneLinkOffIcon = LoadIcon("icon_blkf.png");
            yPlusIcon = LoadIcon("tool_ypls.png");
            yMinusIcon = LoadIcon("tool_ymns.png");
            rotationNormalIcon = LoadIcon("icon_rotn.png");
            rotationReverseIcon = LoadIcon("icon_rotr.png");
            allCollisionOffIcon = LoadIcon("icon_cva0.png");
            allCollisionOnIcon = LoadIcon("icon_cva1.png");
            playEditOffIcon = LoadIcon("icon_peof.png");
            playEditOnIcon = LoadIcon("icon_peon.png");
            comboPlayOffIcon = LoadIcon("icon_cbpf.png");
            comboPlayOnIcon = LoadIcon("icon_cbpn.png");
            mirrorHOnIcon = LoadIcon("icon_mrhn.png");
            mirrorHOffIcon = LoadIcon("icon_mrhf.png");
            mirrorVOnIcon = LoadIcon("icon_mrvn.png");
            mirrorVOffIcon = LoadIcon("icon_mrvf.png");
            ikOnIcon = LoadIcon("icon_ikon.png");
            ikOffIcon = LoadIcon("icon_ikof.png");
            soundOnIcon = LoadIcon("icon_snde.png");
            soundOffIcon = LoadIcon("icon_sndd.png");
            compColorOnIcon = LoadIcon("icon_ccon.png");
            compColorOffIcon = LoadIcon("icon_ccof.png");

            // Images are assigned before the state fields below, and the two must agree. For
            // example, gridOnIcon matches showGrid = true and yPlusIcon matches reverseY = true.
            showBonesImage.Source = boneOnIcon;
            playImage.Source = playIcon;
            stopImage.Source = stopIcon;
            gridImage.Source = gridOnIcon;
            reverseYImage.Source = yPlusIcon;
            reverseRotationImage.Source = rotationNormalIcon;
            boneLinkImage.Source = boneLinkOffIcon;
            lockEditImage.Source = playEditOffIcon;
            comboPlayImage.Source = comboPlayOffIcon;
            jointViewImage.Source = jointViewWhiteIcon;
            collisionRectImage.Source = collisionRectIcon0;
            allCollisionImage.Source = allCollisionOffIcon;
            lockBoneImage.Source = boneUnlockIcon;
            lockImageImage.Source = imageUnlockIcon;
            lockCollisionImage.Source = collisionUnlockIcon;
            stepAxisImage.Source = stepAxisXYIcon;
            moveModeImage.Source = moveModeWorldIcon;
            compColorImage.Source = compColorOffIcon;
            mirrorHImage.Source = mirrorHOffIcon;
            mirrorVImage.Source = mirrorVOffIcon;
            ikModeImage.Source = ikOffIcon;

            soundOn = (bool)Application.Current.Properties["SOUND_ON"];
            soundImage.Source = soundOn ? soundOnIcon : soundOffIcon;

            compColorMode = false;
            ikMode = false;
            showGrid = true;
            showBoneLink = false;
            // OnWindowLoaded overwrites reverseY with the REVERSE_Y property and reverseRotation
            // with REVERSE_ROTATION.
            reverseY = true;
            showBones = true;
            isPlaying = false;
            // Paused with nothing playing is the idle state. The first click in OnPlayClick moves
            // it to playing and unpaused.
            isPaused = true;
            mirrorH = false;
            mirrorV = false;
            suppressMotionSelection = false;

            collisionRectView = (uint)Application.Current.Properties["COLLISION_RECT_VIEW"];
            switch (collisionRectView)
            {
                case 0:
                    collisionRectImage.Source = collisionRectIcon0;
                    break;
                case 1:
                    collisionRectImage.Source = collisionRectIcon1;
                    break;
                case 2:
                    collisionRectImage.Source = collisionRectIcon2;
                    break;
                case 3:
                    collisionRectImage.Source = collisionRectIcon3;
                    break;
            }

            // jointViewState is set to 0 just above, so this switch always picks the white icon
            // here.
            jointViewState = 0;
            switch (jointViewState)
            {
                case 0:
                    jointViewImage.Source = jointViewWhiteIcon;
                    break;
                case 1:
                    jointViewImage.Source = jointViewBlackIcon;
                    break;
                case 2:
                    jointViewImage.Source = jointViewRedIcon;
                    break;
            }

            allCollisionView = (bool)Application.Current.Properties["ALL_COLLISION_VIEW"];
            if (allCollisionView == true)
            {
                allCollisionImage.Source = allCollisionOnIcon;
            }
            else
            {
                allCollisionImage.Source = allCollisionOffIcon;
            }

            lockBone = false;
            lockImage = false;
            lockCollision = false;
            partsSelectionLock = false;
            // Editing under playback starts locked, which matches the playEditOffIcon set above.
            lockEditUnderMotionPlay = true;
            comboMotionPlay = false;
            stepAxisMode = 0;
            moveMode = false;
            closeRequested = false;
            updateCounter = 0;
            spareCounter = 0;
            spritePaletteWasVisible = false;
            bgSettingWasVisible = false;
            timeTableWasVisible = false;
            partsTreeWasVisible = false;
            shortCutWasVisible = false;
            debugWasVisible = false;
            projectInfoWasVisible = false;
        }

        /// <summary>
        /// Refreshes the cached Handle and tells the App the main window has changed. Every
        /// tool-window visibility toggle calls this afterwards.
        /// </summary>
        public void UpdateWindows()
        {
            Handle = new WindowInteropHelper(this).Handle;

            var app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__UpdateMainWindow();
        }

        /// <summary>
        /// Like most menu handlers, this returns early while IsEnabled is false, which
        /// Request_LockControl sets.
        /// </summary>
        private void OnAboutClick(
            object sender,
            RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            AboutDialog dialog = new AboutDialog();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Fills the registration dialog with the stored UserID and UserCode. Only on an OK result
        /// does it store the edited values back and forward them to the App.
        /// </summary>
        private void OnRegeditClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            Regedit dialog = new Regedit();

            dialog.strRegID = (string)Application.Current.Properties["UserID"];
            dialog.strRegCode = (string)Application.Current.Properties["UserCode"];

            dialog.ShowDialog();

            if (dialog.DialogResult == true)
            {
                Application.Current.Properties["UserID"] = dialog.strRegID;
                Application.Current.Properties["UserCode"] = dialog.strRegCode;

                var app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__Regedit(dialog.strRegID, dialog.strRegCode);
            }
        }
        /// <summary> on_ShowSPP_右クリ </summary>
        private void OnShowSpritePaletteClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Each Show... handler copies its menu item's IsChecked into the matching tool
            // window's visibility (Collapsed when unchecked) and then calls UpdateWindows.
            // RequestWindowViewChange in N2MEventProc flips IsChecked first and raises Click, so
            // it reuses these handlers.
            spritePalette.Visibility = menuShowSpritePalette.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        /// <summary> on_ShowBGSetting_右クリック </summary>
        private void OnShowBGSettingClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            bgSetting.Visibility = menuShowBGSetting.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        /// <summary> on_ShowTimeTable_右クリック </summary>
        private void OnShowTimeTableClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            timeTable.Visibility = menuShowTimeTable.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        /// <summary> on_ShowPartsTree_右クリック </summary>
        private void OnShowPartsTreeClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            partsTree.Visibility = menuShowPartsTree.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        /// <summary> on_ShowDebug_右クリック </summary>
        private void OnShowDebugClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            debugWindow.Visibility = menuShowDebug.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        private void OnShowProjectInfoClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            projectInfo.Visibility = menuShowProjectInfo.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        private void OnShowShortCutClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            shortCut.Visibility = menuShowShortCut.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        private void OnShowUVEditClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            uvEdit.Visibility = menuShowUVEdit.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            UpdateWindows();
        }
        /// <summary>
        /// Places every tool window relative to the main window's current Left, Top and actual
        /// size, with 4-pixel gaps. The sprite palette goes to the right with the parts tree under
        /// it and UV edit beside it. The time table and project info go below. BG setting sits 32
        /// pixels in from the top-left corner, and the shortcut list 32 pixels left of it with the
        /// debug window beneath. With Left=100, Top=50 and ActualWidth=800, the palette lands at
        /// x=904, y=50.
        /// </summary>
        private void OnArrangeWindowsClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            double x, y;
            x = Left + ActualWidth + 4;
            y = Top;  //スプライトパレット
            spritePalette.Left = x;
            spritePalette.Top = y;


            x = Left + 32;
            y = Top + 32; // BG設定
            bgSetting.Left = x;
            bgSetting.Top = y;

            x = Left;
            y = Top + ActualHeight + 4;  //タイムテーブル
            timeTable.Left = x;
            timeTable.Top = y;

            x = Left + ActualWidth + 4;
            // Uses the palette's ActualHeight, so the parts tree sits 4 pixels under the palette
            // at whatever height the palette currently has.
            y = Top + spritePalette.ActualHeight + 4;  //パーツツリー
            partsTree.Left = x;
            partsTree.Top = y;

            x = Left - 32;
            y = Top + 32; // ショートカット一覧
            shortCut.Left = x;
            shortCut.Top = y;

            x = Left - 32;
            y = Top + 4 + 32 + shortCut.ActualHeight;  //デバッグウィンドウ
            debugWindow.Left = x;
            debugWindow.Top = y;

            // Project info starts 4 pixels right of the time table's ActualWidth, measured from
            // the main window's Left, on the same row as the time table.
            x = Left + timeTable.ActualWidth + 4;
            y = Top + ActualHeight + 4;  //プロジェクト情報
            projectInfo.Left = x;
            projectInfo.Top = y;

            x = Left + ActualWidth + 4 + spritePalette.ActualWidth + 4;
            y = Top;  //UVエディット
            uvEdit.Left = x;
            uvEdit.Top = y;
        }
        /// <summary>
        /// Runs once the window has loaded. It restores the main window size, creates and places
        /// all eight tool windows, sizes the render area, restores view settings, reports the
        /// render rectangle and handle to the App, and installs WndProc. The tool windows are
        /// created here because their default positions come from the main window's Left, Top,
        /// Width and Height.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            /// 関連ウィンドウの初期化
            bool bAppNoUserSetting = (bool)Application.Current.Properties["NO_USER_APP_SETTING"];

            ////自端の配置/////////////
            int nX = (int)Application.Current.Properties["MAIN_WINDOW_X"];
            int nY = (int)Application.Current.Properties["MAIN_WINDOW_Y"];
            int nW = (int)Application.Current.Properties["MAIN_WINDOW_W"];
            int nH = (int)Application.Current.Properties["MAIN_WINDOW_H"];
            // When NO_USER_APP_SETTING is true, the stored X/Y coordinates are applied to this
            // window and to each tool window. Otherwise positions come from the current Left/Top
            // and the offsets below. Width and height are applied whenever the stored value is not
            // negative, so a negative value keeps the size from XAML.
            if (bAppNoUserSetting)
            {
                Left = nX;
            }

            if (bAppNoUserSetting)
            {
                Top = nY;
            }

            if (nW >= 0)
            {
                Width = nW;
            }

            if (nH >= 0)
            {
                Height = nH;
            }

            /// スプライトパレットウィンドウ配置
            var dX = Left + Width + 4;
            var dY = Top;
            int nSppX = (int)Application.Current.Properties["SPP_WINDOW_X"];
            int nSppY = (int)Application.Current.Properties["SPP_WINDOW_Y"];
            if (bAppNoUserSetting)
            {
                dX = nSppX;
                dY = nSppY;
            }

            // The palette receives its position through its constructor. With the defaults,
            // Left=100 and Width=800 give x=904, 4 pixels past the outer edge.
            spritePalette = new SpritePalette(this, dX, dY);
            spritePalette.Visibility = Visibility.Visible;

            /// BG設定ウィンドウ配置
            bgSetting = new BGSetting(this);
            bgSetting.Visibility = Visibility.Visible;

            double dbasex, dbasey;
            /// ショートカット一覧ウィンドウ配置
            int nScX = (int)Application.Current.Properties["SC_WINDOW_X"];
            int nScY = (int)Application.Current.Properties["SC_WINDOW_Y"];
            // The shortcut list and the time table share the same default spot, 4 pixels below the
            // main window at its left edge. Only stored coordinates separate them.
            dbasex = Left;
            dbasey = Top + Height + 4;
            if (bAppNoUserSetting)
            {
                dbasex = nScX;
                dbasey = nScY;
            }

            shortCut = new ShortCutWindow(this, dbasex, dbasey);
            shortCut.Visibility = Visibility.Visible;

            /// タイムテーブルウィンドウ配置
            int nTTX = (int)Application.Current.Properties["TT_WINDOW_X"];
            int nTTY = (int)Application.Current.Properties["TT_WINDOW_Y"];
            double dtimebasex = Left;
            double dtimebasey = Top + Height + 4;
            if (bAppNoUserSetting)
            {
                dtimebasex = nTTX;
                dtimebasey = nTTY;
            }

            timeTable = new TimeTableWindow(this, dtimebasex, dtimebasey);
            timeTable.Visibility = Visibility.Visible;

            int nPTX = (int)Application.Current.Properties["PT_WINDOW_X"];
            int nPTY = (int)Application.Current.Properties["PT_WINDOW_Y"];
            double dPtreebasex = Left + Width + 4d;
            double dPtreebasey = Top + Height + 4d;
            if (bAppNoUserSetting)
            {
                // For the parts tree, the stored values are added to the main window's Left and
                // Top, so PT_WINDOW_X/Y act as offsets from it. The other tool windows use their
                // stored values as absolute positions.
                dPtreebasex = Left + nPTX;
                dPtreebasey = Top + nPTY;
            }

            partsTree = new PartsTreeWindow(this, dPtreebasex, dPtreebasey);
            partsTree.Visibility = Visibility.Visible;

            int nDBX = (int)Application.Current.Properties["DB_WINDOW_X"];
            int nDBY = (int)Application.Current.Properties["DB_WINDOW_Y"];
            double ddebugbasex = Left + Width + 4;
            double ddebugbasey = Top + Height + 4;
            if (bAppNoUserSetting)
            {
                ddebugbasex = nDBX;
                ddebugbasey = nDBY;
            }

            debugWindow = new DebugWindow(this, ddebugbasex, ddebugbasey);
            debugWindow.Visibility = Visibility.Visible;

            int nPJX = (int)Application.Current.Properties["PJ_WINDOW_X"];
            int nPJY = (int)Application.Current.Properties["PJ_WINDOW_Y"];
            // Project info defaults to the right of the parts tree using partsTree.ActualWidth, so
            // it has to be created after partsTree.
            double dprojinfobasex = dPtreebasex + partsTree.ActualWidth + 4d;
            double dprojinfobasey = dPtreebasey;
            if (bAppNoUserSetting)
            {
                dprojinfobasex = nPJX;
                dprojinfobasey = nPJY;
            }

            projectInfo = new ProjectInfoWindow(this, dprojinfobasex, dprojinfobasey);
            projectInfo.Visibility = Visibility.Visible;
            /// UVエディットウィンドウ配置
            double dUVX = Left + 64;
            double dUVY = Top + 64;
            int dUVWX = (int)Application.Current.Properties["UVE_WINDOW_X"];
            int dUVWY = (int)Application.Current.Properties["UVE_WINDOW_Y"];
            if (bAppNoUserSetting == true)
            {
                dUVX = dUVWX;
                dUVY = dUVWY;
            }
            uvEdit = new UVEdit(this, dUVX, dUVY);
            uvEdit.Visibility = Visibility.Visible;
            /// ステータスチェック
            menuShowSpritePalette.IsChecked = true;
            menuShowTimeTable.IsChecked = true;
            menuShowPartsTree.IsChecked = true;
            /// DirectX描画ウィンドウセットアップ
            renderArea.Width = ActualWidth;
            renderArea.Height = ActualHeight - mainMenu.ActualHeight - mainToolBar.ActualHeight;
            /// 描画ウィンドウの絶対位置を取得する
            uint GL_WindowX, GL_WindowY, GL_WindowW, GL_WindowH;
            var rc = Margin;
            // The rectangle handed to the App is truncated to uint. Its Y adds the menu and
            // toolbar Height (not ActualHeight) to the top margin.
            GL_WindowX = (uint)rc.Left;
            GL_WindowY = (uint)(Margin.Top + mainMenu.Height + mainToolBar.Height); // タイトルとメニューの分
            GL_WindowW = (uint)renderArea.Width;
            GL_WindowH = (uint)renderArea.Height;
            /// 設定値のリストア
            viewZoom = (float)Application.Current.Properties["VIEW_ZOOM"];
            viewPosX = (float)Application.Current.Properties["VIEW_POS_X"];
            viewPosY = (float)Application.Current.Properties["VIEW_POS_Y"];
            zoomText.Text = ((int)(viewZoom * 100.0f)).ToString() + "%";
            /// Y軸反転
            reverseY = (bool)Application.Current.Properties["REVERSE_Y"];
            reverseYImage.Source = reverseY ? yPlusIcon : yMinusIcon;
            /// 回転反転
            reverseRotation = (bool)Application.Current.Properties["REVERSE_ROTATION"];
            reverseRotationImage.Source = reverseRotation ? rotationReverseIcon : rotationNormalIcon;
            /// 画面上ボーンの表示状態
            switch (jointViewState)
            {
                case 0:
                    jointViewImage.Source = jointViewWhiteIcon;
                    break;
                case 1:
                    jointViewImage.Source = jointViewBlackIcon;
                    break;
                case 2:
                    jointViewImage.Source = jointViewRedIcon;
                    break;
            }
            /// 該当辺のみ当たり判定表示
            uint rectView = (uint)Application.Current.Properties["COLLISION_RECT_VIEW"];
            switch (rectView)
            {
                case 0:
                    collisionRectImage.Source = collisionRectIcon0;
                    break;
                case 1:
                    collisionRectImage.Source = collisionRectIcon1;
                    break;
                case 2:
                    collisionRectImage.Source = collisionRectIcon2;
                    break;
                case 3:
                    collisionRectImage.Source = collisionRectIcon3;
                    break;
            }
            /// 画面の当たり判定全表示
            allCollisionView = (bool)Application.Current.Properties["ALL_COLLISION_VIEW"];
            if (allCollisionView == true)
            {
                allCollisionImage.Source = allCollisionOnIcon;
            }
            else
            {
                allCollisionImage.Source = allCollisionOffIcon;
            }

            /// レンダリングウィンドウの初期化
            App app;
            // The handle is read after all tool windows exist. It is passed with the render
            // rectangle to Send__CreatedMainWindow before the mouse state is reset and before the
            // hook is added.
            Handle = (new WindowInteropHelper(this)).Handle;
            app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__CreatedMainWindow(this, Handle, GL_WindowW, GL_WindowH, GL_WindowX, GL_WindowY);  // アプリにレンダリングのウィンドウ位置等を教える
            isLeftDown = false;
            leftDownPos.X = 0;
            leftDownPos.Y = 0;
            leftUpPos.X = 0;
            leftUpPos.Y = 0;
            isMiddleDown = false;
            // Drag state starts cleared. middleBaseOrigin is rewritten on every middle press
            // anyway.
            middleBaseOrigin.X = viewPosX;
            middleBaseOrigin.Y = viewPosY;
            middleDownPos.X = 0;
            middleDownPos.Y = 0;

            /// パーツ選択中ロック
            app.Send__SetPartsSelectionLock(partsSelectionLock);
            UpdateWindows();

            // Deferred-size state is cleared before WndProc starts receiving this window's
            // messages.
            inSizeMove = false;
            pendingSizeWParam = IntPtr.Zero;
            pendingSizeLParam = IntPtr.Zero;

            var helper = new WindowInteropHelper(this);
            var source = HwndSource.FromHwnd(helper.Handle);

            // From here on, every message to this window passes through WndProc before WPF handles
            // it.
            source.AddHook(WndProc);
        }// Window_Loaded

        /// <summary>
        /// Defers window resizes while the user drags the frame. WM_ENTERSIZEMOVE (561) sets
        /// inSizeMove. Each WM_SIZE (5) during the drag is marked handled so WPF skips it, and only
        /// its wParam and lParam are kept. WM_EXITSIZEMOVE (562) posts one WM_SIZE with the last
        /// kept values. As a result, OnWindowSizeChanged and its App call run about once per drag
        /// rather than on every intermediate size. Returning IntPtr.Zero with handled left false
        /// lets all other messages continue normally.
        /// </summary>
        static IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 561:
                    // サイズ変更・移動の開始
                    inSizeMove = true;
                    break;
                case 562:
                    // サイズ変更・移動の終了、保留していたサイズ変更を通知する
                    inSizeMove = false;
                    // By this point inSizeMove is false, so the posted WM_SIZE passes through this
                    // hook to WPF. A plain move also ends here, and it posts whatever values the
                    // last resize stored, or zeros if none has happened since load.
                    PostMessage(hWnd, 0x0005, pendingSizeWParam, pendingSizeLParam);
                    break;
                case 5:
                    if (inSizeMove == true)
                    {
                        handled = true;
                        pendingSizeLParam = lParam;
                        pendingSizeWParam = wParam;
                    }
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Closing is a handshake with the App. A user close with unsaved changes asks whether to
        /// discard them; No cancels the close. With nothing unsaved and closeRequested false, the
        /// close is always cancelled here: the App is told through Send__CloseMainWindow and
        /// APP_CLOSING is set. The window actually closes only through CloseByRequest, which sets
        /// closeRequested first. While APP_CLOSING is true, the discard prompt is skipped.
        /// </summary>
        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool pProject_CHANGED = (bool)Application.Current.Properties["PROJECT_CHANGED"];
            bool pAPP_CLOSING = (bool)Application.Current.Properties["APP_CLOSING"];
            if (pProject_CHANGED == true && pAPP_CLOSING == false)
            {
                var rg = System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
                "プロジェクトの編集内容が保存されていません、編集内容を破棄しますか？",
                "プロジェクトの破棄確認",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning);
                if (rg == System.Windows.Forms.DialogResult.Yes)
                {
                    pProject_CHANGED = false;
                    Application.Current.Properties["PROJECT_CHANGED"] = pProject_CHANGED;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            if (pProject_CHANGED == false && closeRequested == false)
            {
                if (IsEnabled == false)
                {
                    e.Cancel = true;
                }
                var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                pApp.Send__CloseMainWindow();
                Application.Current.Properties["APP_CLOSING"] = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Saves position, size and the two axis-reverse flags into Application properties after
        /// the window has closed. Left, Top, ActualWidth and ActualHeight are truncated to int.
        /// </summary>
        private void OnWindowClosed(object sender, System.EventArgs e)
        {
            updateCounter = 1;
            Application.Current.Properties["MAIN_WINDOW_X"] = (int)Left;
            Application.Current.Properties["MAIN_WINDOW_Y"] = (int)Top;
            Application.Current.Properties["MAIN_WINDOW_W"] = (int)ActualWidth;
            Application.Current.Properties["MAIN_WINDOW_H"] = (int)ActualHeight;
            Application.Current.Properties["REVERSE_Y"] = reverseY;
            Application.Current.Properties["REVERSE_ROTATION"] = reverseRotation;
            updateCounter = 0;
        }

        private void OnWindowActivated(object sender, EventArgs e)
        {
            //on_Activated
        }

        private void OnInactive(object sender, EventArgs e)
        {
        }

        /// <summary> Handleの生成後に呼ばれます。 </summary>
        public void RerocdWindowShow()
        {
            /// アイコン押下
            spritePaletteWasVisible = (spritePalette.Visibility == Visibility.Visible);
            // Called by OnWindowDeactivated before hiding, so each flag records whether the window
            // was Visible, rather than Collapsed or Hidden, at the moment of minimizing. All eight
            // windows must exist here because their Visibility is read without null checks.
            bgSettingWasVisible = (bgSetting.Visibility == Visibility.Visible);
            timeTableWasVisible = (timeTable.Visibility == Visibility.Visible);
            partsTreeWasVisible = (partsTree.Visibility == Visibility.Visible);
            shortCutWasVisible = (shortCut.Visibility == Visibility.Visible);
            debugWasVisible = (debugWindow.Visibility == Visibility.Visible);
            projectInfoWasVisible = (projectInfo.Visibility == Visibility.Visible);
            uvEditWasVisible = (uvEdit.Visibility == Visibility.Visible);
        }

        /// <summary>
        /// Shows and activates each existing tool window whose flag was recorded as visible.
        /// Windows that were collapsed before minimizing stay hidden.
        /// </summary>
        public void RestoreShowWindows()
        /// 最小化から戻してもアイコンが押下状態のウィンドウを再表示します
        {
            if (spritePalette != null)
            {
                if (spritePaletteWasVisible)
                {
                    spritePalette.Show();
                    spritePalette.Activate();
                }
            }

            if (bgSetting != null)
            {
                if (bgSettingWasVisible)
                {
                    bgSetting.Show();
                    bgSetting.Activate();
                }
            }

            if (timeTable != null)
            {
                if (timeTableWasVisible)
                {
                    timeTable.Show();
                    timeTable.Activate();
                }
            }

            if (partsTree != null)
            {
                if (partsTreeWasVisible)
                {
                    partsTree.Show();
                    partsTree.Activate();
                }
            }

            if (shortCut != null)
            {
                if (shortCutWasVisible)
                {
                    shortCut.Show();
                    shortCut.Activate();
                }
            }

            if (debugWindow != null)
            {
                if (debugWasVisible)
                {
                    debugWindow.Show();
                    debugWindow.Activate();
                }
            }

            if (projectInfo != null)
            {
                if (projectInfoWasVisible)
                {
                    projectInfo.Show();
                    projectInfo.Activate();
                }
            }

            if (uvEdit != null)
            {
                if (uvEditWasVisible)
                {
                    uvEdit.Show();
                    uvEdit.Activate();
                }
            }
        }

        /// <summary>
        /// Acts only when the deactivation comes from minimizing. Each tool window is hidden only
        /// if it is enabled, so a disabled one stays on screen. The snapshot is taken first because
        /// Hide sets Visibility to Hidden, which would otherwise make every flag false.
        /// </summary>
        private void OnWindowDeactivated(object sender, EventArgs e)
        {
            // 最小化時ウィンドウ群を非表示にします
            if (WindowState == WindowState.Minimized)
            {
                RerocdWindowShow();

                if (spritePalette != null)
                {
                    if (spritePalette.IsEnabled)
                    {
                        spritePalette.Hide();
                    }
                }

                if (bgSetting != null)
                {
                    if (bgSetting.IsEnabled)
                    {
                        bgSetting.Hide();
                    }
                }

                if (timeTable != null)
                {
                    if (timeTable.IsEnabled)
                    {
                        timeTable.Hide();
                    }
                }

                if (partsTree != null)
                {
                    if (partsTree.IsEnabled)
                    {
                        partsTree.Hide();
                    }
                }

                if (shortCut != null)
                {
                    if (shortCut.IsEnabled)
                    {
                        shortCut.Hide();
                    }
                }

                if (debugWindow != null)
                {
                    if (debugWindow.IsEnabled)
                    {
                        debugWindow.Hide();
                    }
                }

                if (projectInfo != null)
                {
                    if (projectInfo.IsEnabled)
                    {
                        projectInfo.Hide();
                    }
                }

                if (uvEdit != null)
                {
                    if (uvEdit.IsEnabled)
                    {
                        uvEdit.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the render area to the new client size and reports the new rectangle to the App.
        /// It first sleeps 100 ms on the UI thread. Because WndProc holds back WM_SIZE during a
        /// drag, this usually runs once when the drag ends rather than on every step.
        /// </summary>
        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            System.Threading.Thread.Sleep(100);    // DirectX画面のウィンドウズのバランスをとるため
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];

            renderArea.Width = ActualWidth;
            renderArea.Height = ActualHeight - mainMenu.ActualHeight - mainToolBar.ActualHeight;

            uint GL_WindowX, GL_WindowY, GL_WindowW, GL_WindowH;
            var rc = Margin;
            GL_WindowX = (uint)rc.Left;
            GL_WindowY = (uint)(Margin.Top + mainMenu.Height + mainToolBar.Height); // タイトルとメニューの分
            GL_WindowW = (uint)renderArea.Width;
            GL_WindowH = (uint)renderArea.Height;
            pApp.Send__ResizedMainWindow(GL_WindowW, GL_WindowH, GL_WindowX, GL_WindowY);

            // The toolbar is kept 8 pixels narrower than the render width; for example, 800 gives
            // 792.
            mainToolBar.Width = (double)(GL_WindowW - 8u);
        }

        /// <summary>
        /// Asks before discarding unsaved work. On Yes, or when nothing is unsaved, the App first
        /// cleans up the current project and then creates a new one, in that order. On No, nothing
        /// is sent.
        /// </summary>
        private void OnNewProjectClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];

            bool pProject_CHANGED = (bool)Application.Current.Properties["PROJECT_CHANGED"];
            if (pProject_CHANGED == true)
            {
                var rg = System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
                "プロジェクトの編集内容が保存されていません、編集内容を破棄しますか？",
                "プロジェクトの破棄確認",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning);
                if (rg == System.Windows.Forms.DialogResult.Yes)
                {
                    pProject_CHANGED = false;
                    Application.Current.Properties["PROJECT_CHANGED"] = pProject_CHANGED;
                }
            }
            if (pProject_CHANGED == false)
            {
                pApp.Send__CleanupProject();
                pApp.Send__NewProject();
            }
        }

        /// <summary>
        /// Passes an empty path. The Initialize_LashPhase branch uses the same call with the
        /// startup file name.
        /// </summary>
        private void OnOpenProjectClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__OpenProject("");
        }

        private void OnSaveProjectClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SaveProject();
        }

        /// <summary>
        /// Always shows an information box about copying sprite images by hand, then asks the App
        /// to save under another name. The box has only OK, so it cannot cancel the save.
        /// </summary>
        private void OnSaveProjectAsClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
               "プロジェクトの保存フォルダを変更する場合は、使用するスプライトイメージを手動でコピーしてください",
               "プロジェクトを別名で保存",
               System.Windows.Forms.MessageBoxButtons.OK,
               System.Windows.Forms.MessageBoxIcon.Information);
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SaveProjectAsOtherName();
        }

        /// <summary>
        /// Uses the same discard prompt as New, but sends only the cleanup and does not create a
        /// new project.
        /// </summary>
        private void OnCloseProjectClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            bool pProject_CHANGED = (bool)Application.Current.Properties["PROJECT_CHANGED"];
            if (pProject_CHANGED == true)
            {
                var rg = System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
                "プロジェクトの編集内容が保存されていません、編集内容を破棄しますか？",
                "プロジェクトの破棄確認",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning);
                if (rg == System.Windows.Forms.DialogResult.Yes)
                {
                    pProject_CHANGED = false;
                    Application.Current.Properties["PROJECT_CHANGED"] = pProject_CHANGED;
                }
            }
            if (pProject_CHANGED == false)
            {
                pApp.Send__CleanupProject();
            }
        }

        /// <summary>
        /// Goes through OnWindowClosing, so the App handshake applies to this exit as well.
        /// </summary>
        private void OnExitClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// View-option toggles send the whole set in one Send__UpdateViewOptionSetting call: bones,
        /// reverse Y, collision rect mode, all-collision, joint view and reverse rotation. Each
        /// handler therefore passes the current values of the others.
        /// </summary>
        private void OnShowBonesClick(object sender, RoutedEventArgs e)
        {
            showBones = !showBones;
            showBonesImage.Source = showBones ? boneOnIcon : boneOffIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewOptionSetting(showBones, reverseY, collisionRectView, allCollisionView, jointViewState, reverseRotation);
        }

        /// <summary>
        /// Moves to the first zoomSteps entry strictly above the current zoom. From 1.0 that is
        /// 2.0, and from a wheel value such as 1.25 it is also 2.0. At 256 no entry is larger, so
        /// the zoom stays 256. The result is stored in VIEW_ZOOM and sent with the current origin,
        /// grid and bone-link flags.
        /// </summary>
        private void OnZoomInClick(object sender, RoutedEventArgs e)
        {
            float hogi;
            foreach (float num in zoomSteps)
            {
                hogi = num;
                if (viewZoom < hogi)
                {
                    viewZoom = hogi;
                    break;
                }
            }
            // Reached only when the zoom was already above 256, for example after
            // SetViewParamsByAppInterface. The scan itself never goes past the last step.
            if (viewZoom > VIEW_ZOOM_MAX)
            {
                viewZoom = VIEW_ZOOM_MAX;
            }

            Application.Current.Properties["VIEW_ZOOM"] = viewZoom;
            zoomText.Text = ((int)(viewZoom * 100.0f)).ToString() + "%";
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        /// <summary>
        /// Walks zoomSteps from the end and takes the first entry strictly below the current zoom.
        /// 1.0 becomes 0.5, a wheel value of 0.8 also becomes 0.5, and at 1/32 nothing is smaller
        /// so the zoom stays put.
        /// </summary>
        private void OnZoomOutClick(object sender, RoutedEventArgs e)
        {
            int iCount = zoomSteps.Count;
            for (int i = iCount - 1; i >= 0; --i)
            {
                float num = zoomSteps[i];
                if (viewZoom > num)
                {
                    viewZoom = num;
                    break;
                }
            }

            if (viewZoom < VIEW_ZOOM_MIN)
            {
                viewZoom = VIEW_ZOOM_MIN;
            }

            Application.Current.Properties["VIEW_ZOOM"] = viewZoom;
            zoomText.Text = ((int)(viewZoom * 100.0f)).ToString() + "%";
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        /// <summary>
        /// Resets only the zoom and leaves the origin untouched.
        /// </summary>
        private void OnZoomResetClick(object sender, RoutedEventArgs e)
        {
            viewZoom = 1.0f;
            Application.Current.Properties["VIEW_ZOOM"] = viewZoom;
            zoomText.Text = ((int)(viewZoom * 100.0f)).ToString() + "%";
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        /// <summary>
        /// The reset origin is sent to the App but not written to the VIEW_POS properties, whereas
        /// zoom changes go to VIEW_ZOOM.
        /// </summary>
        private void OnOriginResetClick(object sender, RoutedEventArgs e)
        {
            viewPosX = 0.0f;
            viewPosY = 0.0f;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        /// <summary>
        /// Grid and bone link belong to Send__UpdateViewSetting rather than the view-option set,
        /// and neither is persisted.
        /// </summary>
        private void OnGridClick(object sender, RoutedEventArgs e)
        {
            showGrid = !showGrid;
            gridImage.Source = showGrid ? gridOnIcon : gridOffIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        /// <summary>
        /// REVERSE_Y is written here on each toggle and again by OnWindowClosed.
        /// </summary>
        private void OnReverseYClick(object sender, RoutedEventArgs e)
        {
            reverseY = !reverseY;
            reverseYImage.Source = reverseY ? yPlusIcon : yMinusIcon;
            Application.Current.Properties["REVERSE_Y"] = reverseY;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewOptionSetting(showBones, reverseY, collisionRectView, allCollisionView, jointViewState, reverseRotation);
        }

        private void OnReverseRotationClick(object sender, RoutedEventArgs e)
        {
            reverseRotation = !reverseRotation;
            reverseRotationImage.Source = reverseRotation ? rotationReverseIcon : rotationNormalIcon;
            Application.Current.Properties["REVERSE_ROTATION"] = reverseRotation;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewOptionSetting(showBones, reverseY, collisionRectView, allCollisionView, jointViewState, reverseRotation);
        }

        /// <summary> QUICK_START初期化 </summary>
        private void ApplyQuickStartSettings()
        {
            // For each of the eight tool windows, reads its *_OPEN flag. When the flag is false,
            // it collapses the window and unchecks its menu item; when true, it only checks the
            // item. It ends by focusing the main window so keyboard shortcuts reach it.
            var pSppOpen = (bool)Application.Current.Properties["SPP_OPEN"];
            if (!pSppOpen)
            {
                spritePalette.Visibility = Visibility.Collapsed;
                menuShowSpritePalette.IsChecked = false; // StatusSpp
            }
            else
            {
                menuShowSpritePalette.IsChecked = true;
            }

            var pBgOpen = (bool)Application.Current.Properties["BG_OPEN"];
            if (!pBgOpen)
            {
                bgSetting.Visibility = Visibility.Collapsed;
                menuShowBGSetting.IsChecked = false; // StatusBg
            }
            else
            {
                menuShowBGSetting.IsChecked = true;
            }

            var pScOpen = (bool)Application.Current.Properties["SC_OPEN"];
            if (!pScOpen)
            {
                shortCut.Visibility = Visibility.Collapsed;
                menuShowShortCut.IsChecked = false; // StatusSc
            }
            else
            {
                menuShowShortCut.IsChecked = true;
            }

            var pTtOpen = (bool)Application.Current.Properties["TT_OPEN"];
            if (!pTtOpen)
            {
                timeTable.Visibility = Visibility.Collapsed;
                menuShowTimeTable.IsChecked = false; // StatusTt
            }
            else
            {
                menuShowTimeTable.IsChecked = true;
            }

            var pPtOpen = (bool)Application.Current.Properties["PT_OPEN"];
            if (!pPtOpen)
            {
                partsTree.Visibility = Visibility.Collapsed;
                menuShowPartsTree.IsChecked = false;
            }
            else
            {
                menuShowPartsTree.IsChecked = true;
            }

            var pDbOpen = (bool)Application.Current.Properties["DB_OPEN"];
            if (!pDbOpen)
            {
                debugWindow.Visibility = Visibility.Collapsed;
                menuShowDebug.IsChecked = false;
            }
            else
            {
                menuShowDebug.IsChecked = true;
            }

            var pPJOpen = (bool)Application.Current.Properties["PJ_OPEN"];
            if (!pPJOpen)
            {
                projectInfo.Visibility = Visibility.Collapsed;
                menuShowProjectInfo.IsChecked = false;
            }
            else
            {
                menuShowProjectInfo.IsChecked = true;
            }

            var pUVOpen = (bool)Application.Current.Properties["UVE_OPEN"];
            if (!pUVOpen)
            {
                uvEdit.Visibility = Visibility.Collapsed;
                menuShowUVEdit.IsChecked = false;
            }
            else
            {
                menuShowUVEdit.IsChecked = true;
            }

            Focus();
        }

        /// <summary>
        /// Receives notifications from the App. Almost every branch wraps its UI work in
        /// Dispatcher.Invoke, which runs the work on this window's thread and blocks the caller
        /// until it finishes, so its effects are complete when the handler returns.
        /// SetViewParamsByAppInterface writes fields directly, without the dispatcher.
        /// </summary>
        public void N2MEventProc(object sender, N2M_EventArgs e)
        {
            switch (e.Type)
            {
                case N2M_EventArgs.EVENT_TYPE.Initialize_LashPhase:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        ApplyQuickStartSettings();
                    }));


                    // Read outside Dispatcher.Invoke, after the quick-start settings have been
                    // applied. The property must hold a string, possibly empty; a null would throw
                    // on Length.
                    var startupFile = (string)Application.Current.Properties["Startup_Project"];
                    if (startupFile.Length > 0)
                    {
                        var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                        pApp.Send__OpenProject(startupFile);
                    }

                    break;

                // Each Hide_ event only unchecks the matching menu item. The tool window's
                // Visibility is not touched here.
                case N2M_EventArgs.EVENT_TYPE.Hide_SpritePalette:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckSpritePaletteMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_BGSetting:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckBGSettingMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_TimeTable:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckTimeTableMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_PartsTree:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckPartsTreeMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_ShortCut:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckShortCutMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_Debug:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckDebugMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_ProjectInfo:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckProjectInfoMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Hide_UVEditor:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UncheckUVEditMenu();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Update_ForusInfo:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // Formats both mouse positions with F0, which rounds to whole numbers: X
                        // 12.6 and Y -3.2 give SP(13,-3). The anonymous object replaces the whole
                        // DataContext and exposes the strings as Text1 and Text2.
                        var strct = (FOCUS_INFO)e.obj_param;
                        string delmp;
                        delmp = "SP(";
                        delmp += strct.fMousePosX_AtSP.ToString("F0");
                        delmp += ",";
                        delmp += strct.fMousePosY_AtSP.ToString("F0");
                        delmp += ")";

                        string pPartsing = "PT(";
                        pPartsing += strct.fMousePosX_AtParts.ToString("F0");
                        pPartsing += ",";
                        pPartsing += strct.fMousePosY_AtParts.ToString("F0");
                        pPartsing += ")";

                        DataContext = new { Text1 = delmp, Text2 = pPartsing };
                    }));
                    // Reset on the calling thread after the dispatcher call has returned.
                    updateCounter = 0;
                    break;
                case N2M_EventArgs.EVENT_TYPE.Request_LockControl:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // A true parameter also removes the title bar and focusability. IsEnabled
                        // is cleared either way, so most handlers here return early until
                        // Request_UnlockControl, which always restores SingleBorderWindow.
                        var eji = (bool)e.obj_param;
                        if (eji == true)
                        {
                            Focusable = false;
                            WindowStyle = WindowStyle.None;
                        }
                        IsEnabled = false;
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.Request_UnlockControl:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        UnlockControl();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestActivate:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        ActivateWindow();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestClose:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        CloseByRequest();
                    }));
                    break;

                case N2M_EventArgs.EVENT_TYPE.InformChangeMotionSelection:
                    {
                        // A true parameter disables play and stop and dims them to 0.3 opacity;
                        // false re-enables them at full opacity. Either way, playback returns to
                        // the idle state (not playing, paused, play icon) and the App is told to
                        // stop.
                        bool b_default_motion = (bool)e.obj_param;
                        Dispatcher.Invoke(new Action(() =>
                        {
                            playButton.IsEnabled = !b_default_motion;
                            stopButton.IsEnabled = !b_default_motion;
                            double val = 1.0f;
                            if (b_default_motion == true)
                            {
                                val = 0.3f;
                            }

                            playImage.Opacity = val;
                            stopButton.Opacity = val;
                            isPlaying = false;
                            isPaused = true; // 汚いハック
                            playImage.Source = isPaused ? playIcon : pauseIcon; // ボタンを無効化するとFocus失ってキー操作できなくなるのでこれで
                            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                            pApp.Send__PlayStopMotion(isPlaying);
                        }));
                    }
                    break;
                case N2M_EventArgs.EVENT_TYPE.FocusWindow:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        FocusWindow();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.UpdateBoneMetrices:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var title = (string)e.obj_param;
                        Title = title;
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        CleanupControl();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestFileMenuClick:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // Raising the Click routed event runs the same menu handlers as a real
                        // click, including their IsEnabled check and unsaved-changes prompt.
                        var function = (App.SHORT_CUT_TYPE)e.obj_param;
                        switch (function)
                        {
                            case App.SHORT_CUT_TYPE.NEW_PROJECT:
                                menuNewProject.RaiseEvent(new RoutedEventArgs(
                                    MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.OPEN_PROJECT:
                                menuOpenProject.RaiseEvent(new RoutedEventArgs(
                                    MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.SAVE_PROJECT:
                                menuSaveProject.RaiseEvent(new RoutedEventArgs(
                                    MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.SAVE_AS_NAME_PROJECT:
                                menuSaveProjectAs.RaiseEvent(new RoutedEventArgs(
                                    MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.CLOSE_PROJECT:
                                menuCloseProject.RaiseEvent(new RoutedEventArgs(
                                    MenuItem.ClickEvent));
                                break;
                        }
                    }));
                    break;

                case N2M_EventArgs.EVENT_TYPE.SaveFailed:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        ShowSaveFailed();
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestOpenEffectSetDialog:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                        // The second constructor argument is false for effects and true for
                        // sounds. Apart from that and the final Send__ call, the two dialog
                        // branches are identical.
                        var dialog = new SoundEditWindow(this, false);
                        string refIbuf;
                        List<string> refRES_pBuf;
                        List<string> refOMG_pBuf;
                        refIbuf = (string)e.obj_param;
                        refRES_pBuf = (List<string>)e.obj_param2;
                        refOMG_pBuf = (List<string>)e.obj_param3;
                        dialog.SetParams(refIbuf, refRES_pBuf, refOMG_pBuf);
                        dialog.ShowDialog();
                        if (dialog.DialogResult == true)
                        {
                            refIbuf = dialog.SE_file.Text;
                            // On OK, the lists the App passed in obj_param2 and obj_param3 are
                            // cleared and refilled in place with one name and one file per dialog
                            // row, and those same list objects are sent back. The string is only
                            // replaced locally. On cancel, nothing is changed or sent.
                            refRES_pBuf.Clear();
                            refOMG_pBuf.Clear();
                            foreach (SoundEditCell param in dialog.lstb_se.Items)
                            {
                                refRES_pBuf.Add(param.tb_name.Text);
                                refOMG_pBuf.Add(param.tb_file.Text);
                            }
                            pApp.Send__Set_EffectParams(refIbuf, refRES_pBuf, refOMG_pBuf);
                        }

                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestOpenSoundSetDialog:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                        var dialog = new SoundEditWindow(this, true);
                        string refIbuf;
                        List<string> refRES_pBuf;
                        List<string> refOMG_pBuf;
                        refIbuf = (string)e.obj_param;
                        refRES_pBuf = (List<string>)e.obj_param2;
                        refOMG_pBuf = (List<string>)e.obj_param3;
                        dialog.SetParams(refIbuf, refRES_pBuf, refOMG_pBuf);
                        dialog.ShowDialog();
                        if (dialog.DialogResult == true)
                        {
                            refIbuf = dialog.SE_file.Text;
                            refRES_pBuf.Clear();
                            refOMG_pBuf.Clear();
                            foreach (SoundEditCell param in dialog.lstb_se.Items)
                            {
                                refRES_pBuf.Add(param.tb_name.Text);
                                refOMG_pBuf.Add(param.tb_file.Text);
                            }
                            pApp.Send__Set_SoundParams(refIbuf, refRES_pBuf, refOMG_pBuf);
                        }

                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestOpenMotionSetDialog:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                        var dialog = new MotionSetDialog();
                        List<COMBO_MOTION> brefComboMoet;
                        List<string> bjjiabj;
                        string currentComboMotion;
                        brefComboMoet = (List<COMBO_MOTION>)e.obj_param;
                        bjjiabj = (List<string>)e.obj_param2;
                        currentComboMotion = (string)e.obj_param3;

                        // The dialog opens only when the App supplied at least one name in
                        // obj_param2. An empty list does nothing.
                        if ((bjjiabj.Count) > 0)
                        {
                            dialog.SetComboMotions(brefComboMoet, bjjiabj, currentComboMotion);
                            dialog.ShowDialog();
                            if (dialog.DialogResult == true)
                            {
                                pApp.Send__Set_MotionSet(dialog.aComboMotions, dialog.SelectedComboMotionName);
                            }
                        }

                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestUpdateComboMotionSelector:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                        var strArray = (string[])e.obj_param;
                        var nameComMotion = (string)e.obj_param2;
                        // Array.Sort orders the App's own array in place, so the caller sees it
                        // sorted too.
                        Array.Sort(strArray);
                        suppressMotionSelection = true;
                        comboMotionSelector.Items.Clear();
                        foreach (string dsIbidf in strArray)
                        {
                            comboMotionSelector.Items.Add(dsIbidf);
                        }
                        comboMotionSelector.SelectedItem = nameComMotion;
                        suppressMotionSelection = false;
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestClickIcon:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var shortCutType = (App.SHORT_CUT_TYPE)e.obj_param;
                        switch (shortCutType)
                        {
                            case App.SHORT_CUT_TYPE.VIEW_BONE:
                                // Each shortcut clicks its toolbar button only if that button is
                                // enabled, so shortcuts follow the same disabling as the mouse.
                                // Parts-tree and key shortcuts fall through without effect here.
                                if (showBonesButton.IsEnabled)
                                {
                                    showBonesButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_BONE_LINK_LINE:
                                if (boneLinkButton.IsEnabled)
                                {
                                    boneLinkButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_GRID:
                                if (gridButton.IsEnabled)
                                {
                                    gridButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.START_STOP:
                                if (playButton.IsEnabled)
                                {
                                    playButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.PAUSE:
                                if (stopButton.IsEnabled)
                                {
                                    stopButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.LOCK_BONE:
                                if (lockBoneButton.IsEnabled)
                                {
                                    lockBoneButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.LOCK_IMAGE:
                                if (lockImageButton.IsEnabled)
                                {
                                    lockImageButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.LOCK_COLLISION:
                                if (lockCollisionButton.IsEnabled)
                                {
                                    lockCollisionButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.STEP_AXIS_MOVE_MODE:
                                if (stepAxisButton.IsEnabled)
                                {
                                    stepAxisButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.SC_MOVE_MODE_CHANGE:
                                if (moveModeButton.IsEnabled)
                                {
                                    moveModeButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.MIRROR_MODE_H:
                                if (mirrorHButton.IsEnabled)
                                {
                                    mirrorHButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.MIRROR_MODE_V:
                                if (mirrorVButton.IsEnabled)
                                {
                                    mirrorVButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.IK_MODE:
                                if (ikModeButton.IsEnabled)
                                {
                                    ikModeButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.COMP_COLOR_MODE:
                                if (compColorButton.IsEnabled)
                                {
                                    compColorButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                }
                                break;
                            case App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_ALL:
                            case App.SHORT_CUT_TYPE.PARTS_TREE_CLOSE_ALL:
                            case App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_SELECTION:
                            case App.SHORT_CUT_TYPE.PARTS_TREE_AUTO_EXPAND:
                            case App.SHORT_CUT_TYPE.ADD_KEY:
                            case App.SHORT_CUT_TYPE.DEL_KEY:
                                break;
                        }
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.RequestWindowViewChange:
                    Dispatcher.Invoke(new Action(() =>
                    {
                        var window = (App.SHORT_CUT_TYPE)e.obj_param;
                        switch (window)
                        {
                            case App.SHORT_CUT_TYPE.VIEW_SPP:
                                // IsChecked is flipped first because raising ClickEvent directly
                                // does not toggle a checkable MenuItem. The Show handler then
                                // applies the new state.
                                menuShowSpritePalette.IsChecked = !menuShowSpritePalette.IsChecked;
                                menuShowSpritePalette.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_TIME_TABLE:
                                menuShowTimeTable.IsChecked = !menuShowTimeTable.IsChecked;
                                menuShowTimeTable.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_PARTS_TREE:
                                menuShowPartsTree.IsChecked = !menuShowPartsTree.IsChecked;
                                menuShowPartsTree.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_BG_SETTING:
                                menuShowBGSetting.IsChecked = !menuShowBGSetting.IsChecked;
                                menuShowBGSetting.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_SHORT_CUT:
                                menuShowShortCut.IsChecked = !menuShowShortCut.IsChecked;
                                menuShowShortCut.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_PROJECT_INFO:
                                menuShowProjectInfo.IsChecked = !menuShowProjectInfo.IsChecked;
                                menuShowProjectInfo.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_DEBUG:
                                menuShowDebug.IsChecked = !menuShowDebug.IsChecked;
                                menuShowDebug.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            case App.SHORT_CUT_TYPE.VIEW_UVE:
                                menuShowUVEdit.IsChecked = !menuShowUVEdit.IsChecked;
                                menuShowUVEdit.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                        }
                    }));
                    break;
                case N2M_EventArgs.EVENT_TYPE.SetViewParamsByAppInterface:
                    {
                        // The values arrive as X, Y and zoom in obj_param, obj_param2 and
                        // obj_param3. They are stored as given, without clamping, without
                        // persisting them, without sending them back and without updating
                        // zoomText.
                        float local1 = (float)e.obj_param;
                        float local2 = (float)e.obj_param2;
                        float local3 = (float)e.obj_param3;
                        viewZoom = local3;
                        viewPosX = local1;
                        viewPosY = local2;
                    }
                    break;
                case N2M_EventArgs.EVENT_TYPE.OpenContextMenu:
                    {
                        // The parameters are unpacked on the calling thread and captured by the
                        // dispatcher lambda.
                        var some_items = (List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT>)e.obj_param;
                        bool top_is_parts = (bool)e.obj_param2;
                        Dispatcher.Invoke(new Action(() =>
                        {
                            var cm = new ContextMenu();
                            var count = some_items.Count();
                            for (var i = 0; i < count; ++i)
                            {
                                var mi = new MenuItem();
                                mi.Header = some_items[i].strPartsName;
                                // Type codes 0, 1, 3 and 5 get the suffixes [B], [I],
                                // [C<CollisionIndex>] and [M]; any other type shows the bare name.
                                // For example, a type 3 entry with collision index 2 reads "name
                                // [C2]".
                                if (some_items[i].Type == 0u)
                                {
                                    mi.Header += " [B]";
                                }
                                else if (some_items[i].Type == 1u)
                                {
                                    mi.Header += " [I]";
                                }
                                else if (some_items[i].Type == 3u)
                                {
                                    mi.Header += " [C" + some_items[i].CollisionIndex.ToString() + "]";
                                }
                                else if (some_items[i].Type == 5u)
                                {
                                    mi.Header += " [M]";
                                }

                                mi.Click += new RoutedEventHandler(OnContextMenuItemClick);
                                // Tag holds the index into some_items, not into cm.Items, because
                                // the optional separator shifts menu positions. With three entries
                                // and top_is_parts, the menu is entry 0, separator, entry 1, entry
                                // 2, with tags 0, 1, 2.
                                mi.Tag = i;
                                cm.Items.Add(mi);
                                if (top_is_parts == true && i == 0)
                                {
                                    cm.Items.Add(new Separator());
                                }
                            }

                            // The list is stored with the menu so OnContextMenuItemClick can map a
                            // Tag back to a name, type and collision index. The menu is then
                            // opened from code.
                            renderArea.ContextMenu = cm;
                            contextMenuItems = some_items;
                            renderArea.ContextMenu.IsOpen = true;
                        }));
                    }
                    break;
            }
        }

        private void OnContextMenuLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Looks up the clicked entry by its Tag index in contextMenuItems and asks the App to
        /// select that part. An index at or past the end of the list is ignored.
        /// </summary>
        private void OnContextMenuItemClick(object sender, RoutedEventArgs e)
        {
            var mi = (MenuItem)sender;
            var intParam = (int)mi.Tag;
            if (contextMenuItems.Count() > intParam)
            {
                var partsName = contextMenuItems[intParam].strPartsName;
                var type = contextMenuItems[intParam].Type;
                var collisionIndex = contextMenuItems[intParam].CollisionIndex;
                App pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                pApp.Send__SelectPartsTreeItem(partsName, type, collisionIndex);
            }
        }

        private void OnRenderAreaContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
        }

        /// <summary>
        /// Each wheel event multiplies or divides the zoom by 1.25, whatever the delta's size, then
        /// clamps it to the limits. For example, 1.0 becomes 1.25 (125%) or 0.8 (80%). These values
        /// fall between zoomSteps entries; the zoom buttons then move to the next entry.
        /// </summary>
        private void OnRenderAreaMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            if (e.Delta > 0)
            {
                viewZoom *= 1.25f;
            }
            else
            {
                viewZoom /= 1.25f;
            }

            if (viewZoom > VIEW_ZOOM_MAX)
            {
                viewZoom = VIEW_ZOOM_MAX;
            }

            if (viewZoom < VIEW_ZOOM_MIN)
            {
                viewZoom = VIEW_ZOOM_MIN;
            }

            Application.Current.Properties["VIEW_ZOOM"] = viewZoom;
            zoomText.Text = ((int)(viewZoom * 100.0f)).ToString() + "%";
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        private void OnRenderAreaMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }
        }

        private void OnRenderAreaMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var modifiers = Keyboard.Modifiers;
            bool shi = ((modifiers & ModifierKeys.Shift) != 0);
            bool ctr = ((modifiers & ModifierKeys.Control) != 0);

            // With no button held, the current position is sent with both button flags false, so
            // the App receives plain hover movement. The anchor is still the last left-press
            // position.
            if (e.LeftButton == MouseButtonState.Released &&
                e.MiddleButton == MouseButtonState.Released &&
                e.RightButton == MouseButtonState.Released)
            {
                Point p = e.GetPosition(renderArea);
                var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                pApp.Send__MouseMove(true, (float)p.X, (float)p.Y, (float)leftDownPos.X, (float)leftDownPos.Y, false, false, shi, ctr);
            }

            ///------------------------
            /// 左クリック
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point p = e.GetPosition(renderArea);
                var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
                pApp.Send__MouseMove(true, (float)p.X, (float)p.Y, (float)leftDownPos.X, (float)leftDownPos.Y, true, true, shi, ctr);
            }
            ///------------------------
            /// 中クリック
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                // The pan offset is the press position minus the current position, divided by
                // zoom, then added to the origin saved at the press. For example, a press at
                // x=100, the cursor at x=140 and zoom 2 give dx = -20, so viewPosX = base - 20.
                Point p = e.GetPosition(this.renderArea);
                double dx = middleDownPos.X - (double)p.X;
                double dy = middleDownPos.Y - (double)p.Y;
                dx /= viewZoom; // ズームで割る
                dy /= viewZoom; // ズームで割る

                // 移動量を足して新しい原点を求める
                viewPosX = (float)(middleBaseOrigin.X + dx);
                viewPosY = (float)(middleBaseOrigin.Y + dy);

                var pApp = (App)Application.Current.Properties["APP_INSTANCE"];

                // ズーム設定を送出
                pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
            }
        }

        /// <summary>
        /// Starts a left or middle drag only when no drag is in progress, and always notifies the
        /// App of the press. It ends by requesting app data and taking keyboard focus, so later
        /// shortcuts reach OnWindowPreviewKeyDown.
        /// </summary>
        private void OnRenderAreaMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var modifiers = Keyboard.Modifiers;
            bool shi = ((modifiers & ModifierKeys.Shift) != 0);
            bool ctr = ((modifiers & ModifierKeys.Control) != 0);

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];

            ///------------------------
            /// マウスがクリックされ送信された
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && isLeftDown == false && isMiddleDown == false)
            {
                // A new left press sends zero current coordinates, the press position as anchor
                // and both flags true. Any other press (middle, right, or left during a drag)
                // sends the old anchor with true, false.
                leftDownPos = (e.GetPosition(renderArea));
                leftUpPos = leftDownPos;
                isLeftDown = true;
                pApp.Send__MouseMove(false, 0.0f, 0.0f, (float)leftDownPos.X, (float)leftDownPos.Y, true, true, shi, ctr);
            }
            else
            {
                pApp.Send__MouseMove(false, 0.0f, 0.0f, (float)leftDownPos.X, (float)leftDownPos.Y, true, false, shi, ctr);
            }

            ///------------------------
            /// マウスの移動処理開始
            if (e.MiddleButton == System.Windows.Input.MouseButtonState.Pressed && isLeftDown == false && isMiddleDown == false)
            {
                // Captures the press point and the current origin, which OnRenderAreaMouseMove and
                // OnRenderAreaMouseUp measure the pan from.
                middleDownPos = (e.GetPosition(renderArea));
                middleBaseOrigin.X = viewPosX;
                middleBaseOrigin.Y = viewPosY;
                isMiddleDown = true;
            }

            pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__RequestInformAppDAta(true, false);
            Keyboard.Focus(this);
        }

        private void OnRenderAreaMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var modifiers = Keyboard.Modifiers;
            bool shi = ((modifiers & ModifierKeys.Shift) != 0);
            bool ctr = ((modifiers & ModifierKeys.Control) != 0);

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            ///------------------------
            /// マウスが解放され送信された

            if (e.LeftButton == System.Windows.Input.MouseButtonState.Released && isLeftDown == true)
            {
                // Both flags false mark the left release for the App. This runs only for a left
                // drag that OnRenderAreaMouseDown started.
                pApp.Send__MouseMove(false, 0.0f, 0.0f, (float)leftDownPos.X, (float)leftDownPos.Y, false, false, shi, ctr);
                isLeftDown = false;
            }

            ///------------------------
            /// マウスの移動処理終了

            if (e.MiddleButton == System.Windows.Input.MouseButtonState.Released && isMiddleDown == true)
            {
                // Applies the final pan with the same formula as the move handler and sends it
                // once more before ending the drag. The origin is not written to the VIEW_POS
                // properties.
                Point p = e.GetPosition(renderArea);
                double dx = middleDownPos.X - (double)p.X;
                double dy = middleDownPos.Y - (double)p.Y;
                dx /= viewZoom;   // ズームで割る
                dy /= viewZoom;   // ズームで割る

                // 移動量を足して新しい原点を求める
                viewPosX = (float)(middleBaseOrigin.X + dx);
                viewPosY = (float)(middleBaseOrigin.Y + dy);
                pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);

                isMiddleDown = false;
            }

            pApp.Send__RequestInformAppDAta(true, false);
        }

        /// <summary> 
        /// ウィンドウズのキー入力 
        /// </summary>
        private void OnWindowPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keys go to App.AppKeydown unless the event's original source has exactly the type
            // TextBox, so typing in a text box is not taken as a shortcut. The test compares exact
            // types, so TextBox subclasses are not excluded. Alt is always passed as false. When
            // the App consumes the key, the event is marked handled, which stops it reaching other
            // controls.
            var pKey = e.Key;
            bool shi = false;
            bool ctr = false;
            bool alt = false;
            var modifiers = Keyboard.Modifiers;
            shi = ((modifiers & ModifierKeys.Shift) != 0);
            ctr = ((modifiers & ModifierKeys.Control) != 0);
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            if (e.OriginalSource.GetType() != typeof(TextBox) && pApp.AppKeydown(pKey, alt, ctr, shi, false))
            {

                pApp.Send__RequestInformAppDAta(true, false);
                e.Handled = true;

            }
        }

        private void OnJointViewClick(object sender, RoutedEventArgs e)
        {
            // Cycles 0, 1, 2 and back to 0. Unlike collisionRectView, it is not persisted.
            jointViewState++;
            if (jointViewState > 2)
            {
                jointViewState = 0;
            }

            switch (jointViewState)
            {
                case 0:
                    jointViewImage.Source = jointViewWhiteIcon;
                    break;
                case 1:
                    jointViewImage.Source = jointViewBlackIcon;
                    break;
                case 2:
                    jointViewImage.Source = jointViewRedIcon;
                    break;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewOptionSetting(showBones, reverseY, collisionRectView, allCollisionView, jointViewState, reverseRotation);
        }

        private void OnCollisionRectViewClick(object sender, RoutedEventArgs e)
        {
            // Masking with 3 wraps 3 back to 0, so the mode cycles 0..3. The result is persisted
            // in COLLISION_RECT_VIEW.
            collisionRectView = (collisionRectView + 1u) & 3u;
            switch (collisionRectView)
            {
                case 0:
                    collisionRectImage.Source = collisionRectIcon0;
                    break;
                case 1:
                    collisionRectImage.Source = collisionRectIcon1;
                    break;
                case 2:
                    collisionRectImage.Source = collisionRectIcon2;
                    break;
                case 3:
                    collisionRectImage.Source = collisionRectIcon3;
                    break;
            }
            Application.Current.Properties["COLLISION_RECT_VIEW"] = collisionRectView;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewOptionSetting(showBones, reverseY, collisionRectView, allCollisionView, jointViewState, reverseRotation);
        }

        private void OnAllCollisionViewClick(object sender, RoutedEventArgs e)
        {
            // The new state is persisted in ALL_COLLISION_VIEW before being sent.
            allCollisionView = !allCollisionView;
            if (allCollisionView == true)
            {
                allCollisionImage.Source = allCollisionOnIcon;
            }
            else
            {
                allCollisionImage.Source = allCollisionOffIcon;
            }
            Application.Current.Properties["ALL_COLLISION_VIEW"] = allCollisionView;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewOptionSetting(showBones, reverseY, collisionRectView, allCollisionView, jointViewState, reverseRotation);
        }

        /// <summary>
        /// These are called from the Hide_ events. They clear only the check mark and do not change
        /// any window's Visibility.
        /// </summary>
        private void UncheckSpritePaletteMenu()
        {
            menuShowSpritePalette.IsChecked = false; // StatusSpp
        }

        private void UncheckBGSettingMenu()
        {
            menuShowBGSetting.IsChecked = false; // StatusBg
        }

        private void UncheckTimeTableMenu()
        {
            menuShowTimeTable.IsChecked = false; // StatusTt
        }

        private void UncheckPartsTreeMenu()
        {
            menuShowPartsTree.IsChecked = false; // StatusPt
        }

        private void UncheckShortCutMenu()
        {
            menuShowShortCut.IsChecked = false; // StatusSc
        }

        private void UncheckDebugMenu()
        {
            menuShowDebug.IsChecked = false; // StatusDb
        }

        private void UncheckProjectInfoMenu()
        {
            menuShowProjectInfo.IsChecked = false; // StatusPj
        }

        private void UncheckUVEditMenu()
        {
            menuShowUVEdit.IsChecked = false; // StatusUv
        }

        /// <summary>
        /// Reverses Request_LockControl, restoring the title bar, focusability and input.
        /// </summary>
        private void UnlockControl()
        {
            WindowStyle = WindowStyle.SingleBorderWindow;
            Focusable = true;
            IsEnabled = true;
        }

        private void ActivateWindow()
        {
            Activate();
            Keyboard.Focus(this);
        }

        /// <summary>
        /// closeRequested must be set before Close so OnWindowClosing lets this close go through
        /// instead of cancelling it.
        /// </summary>
        private void CloseByRequest()
        {
            closeRequested = true;
            Close();
        }

        private void FocusWindow()
        {
            Focus();
            Keyboard.Focus(this);
        }

        /// <summary>
        /// Disables and dims play and stop, resets to the idle paused state and tells the App that
        /// playback stopped, the same as selecting the default motion.
        /// </summary>
        private void CleanupControl()
        {
            playButton.IsEnabled = false;
            stopButton.IsEnabled = false;
            double val = 0.3;
            playImage.Opacity = val;
            stopButton.Opacity = val;
            isPlaying = false;
            isPaused = true; // 汚いハック
            playImage.Source = isPaused ? playIcon : pauseIcon; // ボタンを無効化するとFocus失ってキー操作できなくなるのでこれで
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__PlayStopMotion(false);
        }

        private void ShowSaveFailed()
        {
            System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
                "ファイルの保存に失敗しました。",
                "エラー",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Hand);
        }

        private void OnBoneLinkClick(object sender, RoutedEventArgs e)
        {
            showBoneLink = !showBoneLink;                                   // 表示フラグトグル
            boneLinkImage.Source = showBoneLink ? boneLinkOnIcon : boneLinkOffIcon;   // ボタン表示更新
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateViewSetting(viewZoom, viewPosX, viewPosY, showGrid, showBoneLink);
        }

        /// <summary>
        /// The help handlers differ only in the HELP_TYPE they pass. OnHelpButtonClick uses the
        /// same MAIN_WINDOW type as this menu item.
        /// </summary>
        private void OnHelpMainWindowClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.MAIN_WINDOW);
            dialog.ShowDialog();
        }

        private void OnHelpSpritePaletteClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.SPP);
            dialog.ShowDialog();
        }

        private void OnHelpTimeTableClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.TIME_TABLE);
            dialog.ShowDialog();
        }

        private void OnHelpPartsTreeClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.PARTS_TREE);
            dialog.ShowDialog();
        }

        private void OnHelpInfoWindowClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.INFO_WINDOW);
            dialog.ShowDialog();
        }

        private void OnHelpInfoPartsTabClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.INFO_PARTS_TAB);
            dialog.ShowDialog();
        }

        private void OnHelpInfoImageTabClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.INFO_IMAGE_TAB);
            dialog.ShowDialog();
        }

        private void OnHelpInfoCollisionTabClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.INFO_COLLISION_TAB);
            dialog.ShowDialog();
        }

        /// <summary> on_TT_ComboMotionSelector </summary>
        private void OnHelpComboMotionClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.COMBO_MOTION);
            dialog.ShowDialog();
        }

        private void OnHelpUVEditClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            HelpDialog dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.UVE);
            dialog.ShowDialog();
        }

        /// <summary>
        /// The IK, sound and compare-color toggles each have their own Send__ call. Only sound is
        /// persisted, in SOUND_ON.
        /// </summary>
        private void OnIKModeClick(object sender, RoutedEventArgs e)
        {
            ikMode = !ikMode;
            ikModeImage.Source = ikMode ? ikOnIcon : ikOffIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SetIKMode(ikMode);

        }

        private void OnSoundClick(object sender, RoutedEventArgs e)
        {
            soundOn = !soundOn;
            soundImage.Source = soundOn ? soundOnIcon : soundOffIcon;
            Application.Current.Properties["SOUND_ON"] = soundOn;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SetSoundOnOff(soundOn);
        }

        private void OnCompColorClick(object sender, RoutedEventArgs e)
        {
            compColorMode = !compColorMode;
            compColorImage.Source = compColorMode ? compColorOnIcon : compColorOffIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SetCompColorMode(compColorMode);

        }

        /// <summary>
        /// Only OK sends the project-wide Y flip; Cancel does nothing.
        /// </summary>
        private void OnReverseProjectYAxisClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            var rg = (System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
                "プロジェクト内の全オブジェクトのY値の正負を反転します、よろしいですか？",
                "プロジェクトのＹ軸方向反転",
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Warning));
            if (rg == System.Windows.Forms.DialogResult.OK)
            {
                pApp.Send__ReverseProjectYAxis();
            }
        }

        /// <summary>
        /// Only OK sends the project-wide rotation flip; Cancel does nothing.
        /// </summary>
        private void OnReverseProjectRotationClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            var rg = (System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this,
                "プロジェクト内の全オブジェクトの回転方向を反転します、よろしいですか？",
                "プロジェクトの回転方向反転",
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Warning));
            if (rg == System.Windows.Forms.DialogResult.OK)
            {
                pApp.Send__ReverseProjectRotation();
            }
        }

        private void OnLicenseClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            License dialog = new License();
            dialog.ShowDialog();
        }

        private void OnHelpBugClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.BUG);
            dialog.ShowDialog();
        }

        private void OnHelpResourceClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.RESOURCE);
            dialog.ShowDialog();
        }

        private void OnWindowLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void OnWindowGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        /// <summary>
        /// Can be called from any thread: Dispatcher.Invoke runs the check on the UI thread and
        /// waits, so result is set before it is returned. It is true only when the window itself or
        /// the main menu itself holds keyboard focus; a focused child control does not count.
        /// </summary>
        public bool Check_KBFocus()
        {
            bool result = false;
            this.Dispatcher.Invoke(new Action(() =>
            {
                result = IsKeyboardFocused | mainMenu.IsKeyboardFocused;
            }));
            return result;
        }

        private void OnHelpButtonClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var dialog = new HelpDialog();
            dialog.SetType(this, HelpDialog.HELP_TYPE.MAIN_WINDOW);
            dialog.ShowDialog();
        }

        private void OnLockBoneClick(object sender, RoutedEventArgs e)
        {
            lockBone = !lockBone;
            lockBoneImage.Source = lockBone ? boneLockIcon : boneUnlockIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        private void OnLockImageClick(object sender, RoutedEventArgs e)
        {
            lockImage = !lockImage;
            lockImageImage.Source = lockImage ? imageLockIcon : imageUnlockIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        private void OnLockCollisionClick(object sender, RoutedEventArgs e)
        {
            lockCollision = !lockCollision;
            lockCollisionImage.Source = lockCollision ? collisionLockIcon : collisionUnlockIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        /// <summary>
        /// Cycles 0..4; for example, 4 + 1 reaches 5 and wraps to 0, the XY mode.
        /// </summary>
        private void OnStepAxisClick(object sender, RoutedEventArgs e)
        {
            stepAxisMode++;
            if (stepAxisMode == 5)
            {
                stepAxisMode = 0;
            }

            switch (stepAxisMode)
            {
                case 0:
                    stepAxisImage.Source = stepAxisXYIcon;
                    break;
                case 1:
                    stepAxisImage.Source = stepAxisXIcon;
                    break;
                case 2:
                    stepAxisImage.Source = stepAxisYIcon;
                    break;
                case 3:
                    stepAxisImage.Source = stepAxisLocalXIcon;
                    break;
                case 4:
                    stepAxisImage.Source = stepAxisLocalYIcon;
                    break;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        private void OnMirrorHClick(object sender, RoutedEventArgs e)
        {
            mirrorH = !mirrorH;
            mirrorHImage.Source = mirrorH ? mirrorHOnIcon : mirrorHOffIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        private void OnMirrorVClick(object sender, RoutedEventArgs e)
        {
            mirrorV = !mirrorV;
            mirrorVImage.Source = mirrorV ? mirrorVOnIcon : mirrorVOffIcon;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        /// <summary>
        /// Clears only IGNORE_WARN_CHECK__NEW_PROJECT.
        /// </summary>
        private void OnResetWarningsClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            Application.Current.Properties["IGNORE_WARN_CHECK__NEW_PROJECT"] = false;
        }

        /// <summary>
        /// From stopped, a click starts playback and unpauses; while playing, each click toggles
        /// pause. From idle: click 1 gives playing, unpaused, with the pause icon; click 2 gives
        /// paused with the resume icon; click 3 unpauses again. The pause state is sent on every
        /// click. When lockEditUnderMotionPlay is true, the App is also asked to set the current
        /// frame.
        /// </summary>
        private void OnPlayClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];

            if (!isPlaying)
            {
                pApp.Send__PlayStopMotion(true);
                isPaused = false; // 汚いハック
            }
            else
            {
                isPaused = !isPaused;
            }
            isPlaying = true;
            playImage.Source = isPaused ? resumeIcon : pauseIcon;
            pApp.Send__PauseMotion(isPaused);
            if (lockEditUnderMotionPlay == true)
            {
                pApp.Send__RequestSetCurrentFrame();
            }
        }

        /// <summary>
        /// Stop leaves isPaused false, unlike the idle state after a motion change. The next play
        /// click still takes the not-playing branch and unpauses.
        /// </summary>
        private void OnStopClick(object sender, RoutedEventArgs e)
        {
            isPlaying = false;
            isPaused = false; // 汚いハック
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__PlayStopMotion(isPlaying);
            playImage.Source = playIcon;
        }

        /// <summary>
        /// The icon is inverted relative to the flag: locked (true) shows playEditOffIcon.
        /// </summary>
        private void OnLockEditUnderPlayClick(object sender, RoutedEventArgs e)
        {
            lockEditUnderMotionPlay = !lockEditUnderMotionPlay;
            lockEditImage.Source = lockEditUnderMotionPlay ? playEditOffIcon : playEditOnIcon;

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SetLockEditUnderMotionPlay(lockEditUnderMotionPlay);
            if (lockEditUnderMotionPlay == true)
            {
                pApp.Send__RequestSetCurrentFrame();
            }
        }

        private void OnComboMotionPlayClick(object sender, RoutedEventArgs e)
        {
            comboMotionPlay = !comboMotionPlay;
            comboPlayImage.Source = comboMotionPlay ? comboPlayOnIcon : comboPlayOffIcon;

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SetComboMotionPlay(comboMotionPlay);
        }

        /// <summary>
        /// Ignores changes made by RequestUpdateComboMotionSelector. A user selection sends null
        /// for the combo list together with the selected name.
        /// </summary>
        private void OnComboMotionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (suppressMotionSelection == true)
            {
                return;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__Set_MotionSet(null, (string)comboMotionSelector.SelectedItem);
        }

        private void OnBmpExportClick(object sender, RoutedEventArgs e)
        {

            if (IsEnabled == false)
            {
                return;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__BMPExport();
        }

        /// <summary>
        /// Opens the config dialog modally. Afterwards, whatever its result, it pushes the
        /// auto-save, hex-write and volume settings from Application properties to the App.
        /// IMAGE_COLOR_WRITE_HEX must hold a boxed bool and SOUND_VOLUME a boxed float.
        /// </summary>
        private void OnConfigClick(object sender, RoutedEventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var dialog = new ConfigWindow();
            dialog.ShowDialog();
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__SetAutoSaveState();
            var hogi_b = (bool)Application.Current.Properties["IMAGE_COLOR_WRITE_HEX"];
            pApp.Send__SetSaveHexFlag(hogi_b);

            var z = (float)Application.Current.Properties["SOUND_VOLUME"];
            pApp.Send__SetSoundVolume(z);
        }

        /// <summary>
        /// The edit menu items reuse the App's shortcut dispatcher, so the menu and key paths run
        /// the same code.
        /// </summary>
        private void OnUndoClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.UNDO);
        }

        private void OnRedoClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.REDO);
        }

        private void OnCopyClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.COPY_TO_CLIPBOARD);
        }

        private void OnPasteAllClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.PASTE_ALL);
        }

        private void OnPasteBoneClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.PASTE_BONE);
        }

        private void OnPasteImageClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.PASTE_IMAGE);
        }

        private void OnPasteCollisionsClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.PASTE_COLLISIONS);
        }

        private void OnSelectAllPartsClick(object sender, RoutedEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.BootShortCutFunction(App.SHORT_CUT_TYPE.SELECT_ALL_PARTS);
        }

        /// <summary>
        /// false shows the world icon and true the parent icon. The mode is sent together with the
        /// other edit locks.
        /// </summary>
        private void OnMoveModeClick(object sender, RoutedEventArgs e)
        {
            moveMode = !moveMode;
            moveModeImage.Source = moveMode ? moveModeParentIcon : moveModeWorldIcon;

            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__UpdateEditLock(lockBone, lockImage, lockCollision, mirrorH, mirrorV, stepAxisMode, moveMode);
        }

        /// <summary>
        /// Always marks the event handled, so WPF never opens a context menu here on its own. With
        /// a project open and the window enabled, it sends the cursor position to the App. The menu
        /// shown on renderArea is built in the OpenContextMenu branch of N2MEventProc.
        /// </summary>
        private void OnRenderAreaContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            e.Handled = true;
            bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            if (IsEnabled == false || projectOpened == false)
            {
                return;
            }
            pApp.Send__RequestMainContextMenu(e.CursorLeft, e.CursorTop);
        }

        /// <summary>
        /// The motion, effect and sound set buttons do nothing without an open project. The dialogs
        /// themselves open from the RequestOpen...Dialog branches of N2MEventProc.
        /// </summary>
        private void OnMotionSetClick(object sender, RoutedEventArgs e)
        {
            bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            if (projectOpened == false)
            {
                return;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__PressMotionSetButton();
        }

        private void OnEffectSetClick(object sender, RoutedEventArgs e)
        {
            bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            if (projectOpened == false)
            {
                return;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__PressEffectSetButton();
        }

        private void OnSoundSetClick(object sender, RoutedEventArgs e)
        {
            bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            if (projectOpened == false)
            {
                return;
            }
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__PressSoundSetButton();
        }

        /// <summary>
        /// Reports every location change to the App as floats. Unlike WM_SIZE, moves are not
        /// deferred until a drag ends.
        /// </summary>
        private void OnWindowLocationChanged(object sender, EventArgs e)
        {
            float x = (float)Left;
            float y = (float)Top;
            var pApp = (App)Application.Current.Properties["APP_INSTANCE"];
            pApp.Send__MainWindowMoved(x, y);
        }
    }
}
