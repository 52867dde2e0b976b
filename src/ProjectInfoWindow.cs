/*
 * A tool window that shows the attributes of the main window's current selection (project, motion,
 * bone, image or collision) and sends the user's edits back through the App instance stored in
 * Application.Current.Properties["APP_INSTANCE"]. Incoming notifications arrive in N2PJEventProc;
 * each case runs its work on the UI thread with Dispatcher.Invoke, fills text boxes and check
 * boxes, and places one of three reusable tab controls into m_MeshedTab. Outgoing edits start from
 * Return keys, buttons and dialogs: text is parsed, with a fallback value where parsing fails, and
 * passed to an App Send__ method. The window's placement is shared through the PJ_WINDOW_X/Y/W/H
 * properties, where X/Y hold this window's offset from the main window while it runs. When the
 * user closes the window it is only hidden; it really closes once bAppClosing is true or a
 * RequestClose event has set m_SendingToMainWindow.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RENMETEC
{
	/// <summary>
	/// ProjectInfoWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class ProjectInfoWindow : System.Windows.Window
	{
		/// <summary>
		/// Motion name used until an INFORM_MOTION_INFO event supplies the real one.
		/// </summary>
		const String DEFAULT_MOTION_NAME = "Default";

		/// <summary>
		/// Public flag; while it is true, Closing lets the window close and saves its placement
		/// instead of hiding it.
		/// </summary>
		public bool bAppClosing = false;
		/// <summary>
		/// Main window that position offsets are measured from and whose N2MEventProc receives the
		/// hide notice.
		/// </summary>
		public MainWindow refMainWindow = null;
		/// <summary>
		/// Screen position given to the constructor; it is applied in Loaded, not in the
		/// constructor.
		/// </summary>
		Double m_init_x, m_init_y;
		/// <summary>
		/// Last known size, kept so that Closing can save a meaningful size while the window is
		/// hidden.
		/// </summary>
		Double m_windowWidth, m_windowHeight;
		/// <summary>
		/// True only while MainWindowMoved is moving this window, so that LocationChanged does not
		/// overwrite the stored offset.
		/// </summary>
		bool m_callFromHook = false;
		/// <summary>
		/// The three tab controls are created once and reused; focus events clear m_MeshedTab and
		/// add whichever one fits the selection.
		/// </summary>
		private ProjectInfoPartsTab m_PartsTab;
		private ProjectInfoImageTab m_ImageTab;
		private ProjectInfoCollisionTab m_CollisionTab;
		/// <summary>
		/// Holds the most recent flag from InformChangeMotionSelection.
		/// </summary>
		private bool m_bDefaultMotion = false;
		/// <summary>
		/// Remembers whether the motion-name tab was selected when leaving the default motion, so
		/// the same tab can be reselected on return.
		/// </summary>
		private bool m_bLastDefaultTab = false;
		/// <summary>
		/// Current motion name, used as the initial text of the rename dialog.
		/// </summary>
		private String m_sMotionName = DEFAULT_MOTION_NAME;
		/// <summary>
		/// Current frame count, handed to FrameCountDlg as its starting value.
		/// </summary>
		private UInt32 m_MotionFramecount = 1;
		/// <summary>
		/// Set by RequestClose just before Close so that Closing takes the real-close path instead
		/// of cancelling.
		/// </summary>
		private bool m_SendingToMainWindow = false;

		public ProjectInfoWindow(MainWindow m, double x, double y)
		{
			// Stored before InitializeComponent, so refMainWindow is already set by the time any
			// handler wired in XAML runs.
			refMainWindow = m;
			InitializeComponent();

			m_init_x = x;
			m_init_y = y;
			m_SendingToMainWindow = false;

			m_windowWidth = 0.0;
			m_windowHeight = 0.0;
			// params
			m_PartsTab = new ProjectInfoPartsTab();
			m_ImageTab = new ProjectInfoImageTab();
			m_CollisionTab = new ProjectInfoCollisionTab();

			// Starts with an empty detail area; a tab appears only after the first focus event.
			m_MeshedTab.Children.Clear();

			m_bDefaultMotion = true;
			m_bLastDefaultTab = true;
			m_MotionFramecount = 1;
			m_sMotionName = DEFAULT_MOTION_NAME;

			m_callFromHook = false;
		}

		private void ProjectInfoWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// The window is placed at the constructor's coordinates here, once it has loaded.
			Left = m_init_x;
			Top = m_init_y;

			// 初回のみ横幅が与えられているので保存する
			int wid = (int)System.Windows.Application.Current.Properties["PJ_WINDOW_W"];
			// Both keys must already hold boxed ints; a negative value keeps the XAML size in that
			// dimension.
			int hit = (int)System.Windows.Application.Current.Properties["PJ_WINDOW_H"];
			if (wid >= 0)
			{
				Width = (Double)wid;
			}
			if (hit >= 0)
			{
				Height = (Double)hit;
			}
			// The size is recorded now so Closing has a value even if the window is never resized.
			m_windowWidth = Width;
			m_windowHeight = Height;

			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
			// Registers this window with the App.
			app.Send__CreatedPJWindow(this);
		}

		private void ProjectInfoWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// User close: keep the window alive and hide it. App shutdown or RequestClose: let it
			// close and save its placement.
			if (!bAppClosing && !m_SendingToMainWindow)
			{
				// The size is captured before hiding, while ActualWidth and ActualHeight still
				// reflect the visible window.
				m_windowWidth = ActualWidth;
				m_windowHeight = ActualHeight;

				// Cancelling the close keeps the instance, so the main window can show it again
				// with all its state intact.
				e.Cancel = true;
				this.Visibility = Visibility.Hidden;

				// メインウィンドウへ通知
				NortifyToMainWindow n2m = new NortifyToMainWindow();
				// A new notifier is created for each hide and wired directly to the main window's
				// handler.
				n2m._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
				n2m.Send__Hide_ProjectInfo();
			}
			else
			{
				// This path stores the window's current Left and Top into PJ_WINDOW_X and
				// PJ_WINDOW_Y.
				Application.Current.Properties["PJ_WINDOW_X"] = (int)Left;
				Application.Current.Properties["PJ_WINDOW_Y"] = (int)Top;
				// A hidden window's actual size is not used; the size recorded while it was
				// visible is saved instead.
				if(this.Visibility == Visibility.Visible)
				{
					Application.Current.Properties["PJ_WINDOW_W"] = (int)ActualWidth;
					Application.Current.Properties["PJ_WINDOW_H"] = (int)ActualHeight;
				}
				else
				{
					Application.Current.Properties["PJ_WINDOW_W"] = (int)m_windowWidth;
					Application.Current.Properties["PJ_WINDOW_H"] = (int)m_windowHeight;
				}
				// PJ_OPEN records whether the window was visible at close time.
				Application.Current.Properties["PJ_OPEN"] = (Visibility == Visibility.Visible) ? true : false;
			}
		}

		/// <summary>
		/// Moves made by the user update the stored offset; moves made by MainWindowMoved are
		/// skipped through m_callFromHook.
		/// </summary>
		private void ProjectInfoWindow_LocationChanged(object sender, EventArgs e)
		{
			// メインウィンドウのサイズ・位置変更時にフックで実行中 (途中で回ってくると、現在の親ウィンドウ位置が既に過去の位置になるので、見つけたときには(原因が分からない)誤差が発生している
			if (!m_callFromHook)
			{
				UpdateRelativePosition();
			}
		}
		/// <summary>
		/// Stores this window's offset from the main window as ints, which MainWindowMoved later
		/// adds back to the main window's new position.
		/// </summary>
		private void UpdateRelativePosition()
		{
			float py = (float)Top;
			float my = (float)refMainWindow.Top;
			float dy = py - my;

			float px = (float)Left;
			float mx = (float)refMainWindow.Left;
			float dx = px - mx;

			// Casting to int truncates toward zero: for example, Left 850.6 minus main Left 100.2
			// gives 750.4, stored as 750, and -10.7 would be stored as -10.
			int xx = (int)dx;
			int yy = (int)dy;
			Application.Current.Properties["PJ_WINDOW_X"] = xx;
			Application.Current.Properties["PJ_WINDOW_Y"] = yy;
		}

		// メインウィンドウからの通知
		public void N2PJEventProc(System.Object sender, N2PJ_EventArgs e)
		{
			switch (e.Type)
			{
				case N2PJ_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
				{
					// コントロールロック依頼
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// Params is a bool; when it is true the title bar is removed as well
							// as input being disabled.
							if((bool)e.Params)
							{
								WindowStyle = WindowStyle.None;
							}
							IsEnabled = false;
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
				{
					// コントロールアンロック依頼
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// Unlocking always restores ToolWindow style, whether or not the lock
							// removed the title bar.
							WindowStyle = WindowStyle.ToolWindow;
							IsEnabled = true;
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.RequestClose:
				{
					// ウィンドウクローズ依頼
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// This flag must be set before Close; otherwise Closing would cancel
							// and just hide the window.
							m_SendingToMainWindow = true;
							Close();
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.INFORM_OBJECT_INFO:
				{
					// オブジェクト属性受信
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// The hex check box decides the radix at the moment of display;
							// toggling it re-requests the data, so the fields are redrawn in the
							// new format.
							bool bHex = (bool)m_Check_HexMode.IsChecked;
							PROJECT_TAG_INFO pi = (PROJECT_TAG_INFO)e.Params;
							m_TagNameTextBox.Text = pi.Name;
							// Priority is shown as five lowercase hex digits, which
							// RequestProjectSetting parses back as hex.
							m_PriorityTextBox.Text = pi.Priority.ToString("x5");
							m_Check_SATMode.IsChecked = pi.bForceSat;
							m_Check_AA.IsChecked = pi.bForceAA;
							m_Check_Alpha.IsChecked = pi.bForceAlpha;
							m_Check_NOAA.IsChecked = pi.bForceNoAA;
							m_Check_ReverseH.IsChecked = pi.bReverseH;
							m_Check_ReverseV.IsChecked = pi.bReverseV;
							m_ScaleTextBox.Text = pi.fScale.ToString("F4");
							m_FPSTextBox.Text = pi.fFps.ToString("F4");

							// For example, 255 is shown as "000000ff" in hex mode and "255"
							// otherwise. Both arrays must have at least eight entries.
							String sFmt = (bHex) ? "x8" : "d";
							m_MetaInt0TextBox.Text = pi.aMetaData_IntParams[0].ToString(sFmt);
							m_MetaInt1TextBox.Text = pi.aMetaData_IntParams[1].ToString(sFmt);
							m_MetaInt2TextBox.Text = pi.aMetaData_IntParams[2].ToString(sFmt);
							m_MetaInt3TextBox.Text = pi.aMetaData_IntParams[3].ToString(sFmt);
							m_MetaInt4TextBox.Text = pi.aMetaData_IntParams[4].ToString(sFmt);
							m_MetaInt5TextBox.Text = pi.aMetaData_IntParams[5].ToString(sFmt);
							m_MetaInt6TextBox.Text = pi.aMetaData_IntParams[6].ToString(sFmt);
							m_MetaInt7TextBox.Text = pi.aMetaData_IntParams[7].ToString(sFmt);
							m_MetaFloat0TextBox.Text = pi.aMetaData_FloatParams[0].ToString("F4");
							m_MetaFloat1TextBox.Text = pi.aMetaData_FloatParams[1].ToString("F4");
							m_MetaFloat2TextBox.Text = pi.aMetaData_FloatParams[2].ToString("F4");
							m_MetaFloat3TextBox.Text = pi.aMetaData_FloatParams[3].ToString("F4");
							m_MetaFloat4TextBox.Text = pi.aMetaData_FloatParams[4].ToString("F4");
							m_MetaFloat5TextBox.Text = pi.aMetaData_FloatParams[5].ToString("F4");
							m_MetaFloat6TextBox.Text = pi.aMetaData_FloatParams[6].ToString("F4");
							m_MetaFloat7TextBox.Text = pi.aMetaData_FloatParams[7].ToString("F4");
							m_MetaStringTextBox.Text = pi.MetaData_StringParams;
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.INFORM_MOTION_INFO:
				{
					// モーション属性受信
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							MOTION_TAG_INFO mi = (MOTION_TAG_INFO)e.Params;
							m_MotionNameTextBox.Text = mi.MotionName;
							m_MotionFrameCountTextBox.Text = mi.MotionFrameCount.ToString();

							m_Check_BoneSPIP.IsChecked = mi.Check_Motion_Bone_SPIP;
							m_Check_ImageSPIP.IsChecked = mi.Check_Motion_Image_SPIP;
							m_Check_Loop.IsChecked = mi.Check_Motion_Loop;
							m_MotionFPSScale.Text = mi.MotionFPSScale.ToString("F4");
							m_Check_CollisionEnable.IsChecked = mi.Check_Motion_Collision_Enable;
							m_Check_DisableLastFrame.IsChecked = mi.Check_Motion_Disable_Last_Frame;
							// Disable-last-frame can be edited only for looping motions, the same
							// rule that CheckBoxLoopSwitch applies.
							m_Check_DisableLastFrame.IsEnabled = mi.Check_Motion_Loop;

							m_Check_IK_Enable.IsChecked = mi.Check_Motion_Enable_IK;

							// The name and frame count are cached for the rename and frame-count
							// dialogs.
							m_sMotionName = mi.MotionName;
							m_MotionFramecount = mi.MotionFrameCount;
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.FOCUS_VOID:
				{
					// フォーカスVOID
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// No selection, so no detail tab is shown.
							m_MeshedTab.Children.Clear();

						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.FOCUS_BONE:
				{
					// フォーカスBONE
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							bool bHex = (bool)m_Check_HexMode.IsChecked;
							m_MeshedTab.Children.Clear();
							m_MeshedTab.Children.Add(m_PartsTab);

							BONE_TAG_INFO bt = (BONE_TAG_INFO)e.Params;
							m_PartsTab.SetPartsName_Button_Edit.Text = bt.Name;
							m_PartsTab.SetPartsParent_Edit.Text = bt.ParentName;
							m_PartsTab.TransMove_TextBoxX.Text = bt.MoveX.ToString("F4");
							m_PartsTab.TransMove_TextBoxY.Text = bt.MoveY.ToString("F4");
							m_PartsTab.TransRotate_TextBox.Text = bt.Rotation.ToString("F4");
							m_PartsTab.TransBoneLength_TextBox.Text = bt.BoneLength.ToString("F4");
							// All four width radios are cleared first, so a BoneWidth outside 0 to
							// 3 leaves none of them checked.
							m_PartsTab.RadioUnitNone01.IsChecked = false;
							m_PartsTab.RadioUnit01.IsChecked = false;
							m_PartsTab.RadioUnit02.IsChecked = false;
							m_PartsTab.RadioUnit03.IsChecked = false;
							switch(bt.BoneWidth)
							{
								case 0:
								m_PartsTab.RadioUnitNone01.IsChecked = true;
								break;
								case 1:
								m_PartsTab.RadioUnit01.IsChecked = true;
								break;
								case 2:
								m_PartsTab.RadioUnit02.IsChecked = true;
								break;
								case 3:
								m_PartsTab.RadioUnit03.IsChecked = true;
								break;
							}
							// The arm and float radios are set as opposites, so exactly one of
							// them is checked.
							m_PartsTab.RadioBoneTypeArm.IsChecked = !bt.bFloatBone;
							m_PartsTab.SetBoneType_Float_RadioButton.IsChecked = bt.bFloatBone;

							m_PartsTab.CollisionEnable_Parts_CheckBox.IsChecked = bt.bCollisionEnable_Parts;
							m_PartsTab.CollisionEnable_KeyframeParts_CheckBox.IsChecked = bt.bCollisionEnable_KeyframeParts;
							m_PartsTab.DisableKeyframe_CheckBox.IsChecked = bt.bDisableKeyFrame;
							// The IK tab is dimmed to half opacity when IK is off for the bone.
							m_PartsTab.IK_TabItem.Opacity = (bt.bIKEnable) ? 1.0 : 0.5;
							m_PartsTab.UseIK_CheckBox.IsChecked = bt.bIKEnable;
							m_PartsTab.IKLimitAngle_CheckBox.IsChecked = bt.bIKLimitBoneRotate;
							m_PartsTab.IKVariableLength_CheckBox.IsChecked = bt.bIKVariableBoneLength;
							m_PartsTab.IKLimitAngleP_TextBox.Text = bt.fIKLimitRotateP.ToString("F8");
							m_PartsTab.IKLimitAngleM_TextBox.Text = bt.fIKLimitRotateM.ToString("F8");
							m_PartsTab.IKVariableLengthMax_TextBox.Text = bt.fIKLimitBoneLengthMax.ToString("F8");
							m_PartsTab.IKVariableLengthMin_TextBox.Text = bt.fIKLimitBoneLengthMin.ToString("F8");
							m_PartsTab.IKWeight_TextBox.Text = bt.fIKWeight.ToString("F8");
							// The slider mirrors the same weight shown in the text box.
							m_PartsTab.IKWeightAdjustSlider.Value = (Double)bt.fIKWeight;

							String sFmt = (bHex) ? "x8" : "d";
							m_PartsTab.MetaData_IntParams0.Text = bt.aMetaData_IntParams[0].ToString(sFmt);
							m_PartsTab.MetaData_IntParams1.Text = bt.aMetaData_IntParams[1].ToString(sFmt);
							m_PartsTab.MetaData_IntParams2.Text = bt.aMetaData_IntParams[2].ToString(sFmt);
							m_PartsTab.MetaData_IntParams3.Text = bt.aMetaData_IntParams[3].ToString(sFmt);
							m_PartsTab.MetaData_IntParams4.Text = bt.aMetaData_IntParams[4].ToString(sFmt);
							m_PartsTab.MetaData_IntParams5.Text = bt.aMetaData_IntParams[5].ToString(sFmt);
							m_PartsTab.MetaData_IntParams6.Text = bt.aMetaData_IntParams[6].ToString(sFmt);
							m_PartsTab.MetaData_IntParams7.Text = bt.aMetaData_IntParams[7].ToString(sFmt);
							m_PartsTab.MetaData_FloatParams0.Text = bt.aMetaData_FloatParams[0].ToString("F4");
							m_PartsTab.MetaData_FloatParams1.Text = bt.aMetaData_FloatParams[1].ToString("F4");
							m_PartsTab.MetaData_FloatParams2.Text = bt.aMetaData_FloatParams[2].ToString("F4");
							m_PartsTab.MetaData_FloatParams3.Text = bt.aMetaData_FloatParams[3].ToString("F4");
							m_PartsTab.MetaData_FloatParams4.Text = bt.aMetaData_FloatParams[4].ToString("F4");
							m_PartsTab.MetaData_FloatParams5.Text = bt.aMetaData_FloatParams[5].ToString("F4");
							m_PartsTab.MetaData_FloatParams6.Text = bt.aMetaData_FloatParams[6].ToString("F4");
							m_PartsTab.MetaData_FloatParams7.Text = bt.aMetaData_FloatParams[7].ToString("F4");
							m_PartsTab.MetaData_StringParams.Text = bt.MetaData_StringParams;
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.FOCUS_IMAGE:
				{
					// フォーカスIMAGE
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							m_MeshedTab.Children.Clear();
							m_MeshedTab.Children.Add(m_ImageTab);
							// A plain image uses SetMode(false), and its frame-count button is
							// both disabled and hidden.
							m_ImageTab.SetMode(false);
							m_ImageTab.ChangeFrameCount.IsEnabled = false;
							m_ImageTab.ChangeFrameCount.Visibility = Visibility.Hidden;

							IMAGE_TAG_INFO mt = (IMAGE_TAG_INFO)e.Params;
							m_ImageTab.ImageNameTextBox.Text = mt.ImageName;
							m_ImageTab.textBoxMoveX.Text = mt.MoveX.ToString("F4");
							m_ImageTab.textBoxScaleX.Text = mt.ScaleX.ToString("F4");
							m_ImageTab.textBoxMoveY.Text = mt.MoveY.ToString("F4");
							m_ImageTab.textBoxScaleY.Text = mt.ScaleY.ToString("F4");
							m_ImageTab.textBoxRotation.Text = mt.Rotation.ToString("F4");
							// Priority is shown as three hex digits here, unlike the project's
							// five.
							m_ImageTab.textBoxPriority.Text = mt.Priority.ToString("x3");

							// Color is packed as ARGB in a uint; for example, 0x80FF4020 unpacks
							// to A 128, R 255, G 64, B 32.
							uint cc = mt.Color;
							uint aa = (cc & 0xFF000000) >> 24;
							uint rr = (cc & 0x00FF0000) >> 16;
							uint gg = (cc & 0x0000FF00) >> 8;
							uint bb = (cc & 0x000000FF);
							m_ImageTab.textBoxColorA.Text = aa.ToString("d");
							m_ImageTab.textBoxColorR.Text = rr.ToString("d");
							m_ImageTab.textBoxColorG.Text = gg.ToString("d");
							m_ImageTab.textBoxColorB.Text = bb.ToString("d");

							m_ImageTab.checkBoxVisible.IsChecked = mt.bVisible;

							// This check box is inverted: checked means automatic animation is
							// off.
							m_ImageTab.ImageDisableAutoAnime.IsChecked = !mt.bAutoAnimation;
							m_ImageTab.textBoxAnimationFrame.Text = mt.AnimationFrame.ToString("d");
							m_ImageTab.checkBoxAnimationRewind.IsChecked = mt.AnimationIP;
							m_ImageTab.ImageCheckSATMode.IsChecked = mt.bSatulation;
							m_ImageTab.ImageCheckAAMode.IsChecked = mt.bAA;
							m_ImageTab.checkBoxReverseH.IsChecked = mt.bReverseH;
							m_ImageTab.checkBoxReverseV.IsChecked = mt.bReverseV;

							m_ImageTab.ImageAnimation.IsChecked = mt.bAnimation;
							m_ImageTab.ImageAnimationXStep.Text = mt.AnimationXStep.ToString("d");
							m_ImageTab.ImageAnimationYStep.Text = mt.AnimationYStep.ToString("d");
							m_ImageTab.ImageAnimationMaxFrame.Text = mt.AnimationMaxFrame.ToString("d");
							m_ImageTab.ImageAnimationFPSscale.Text = mt.fAnimation_TimePerFrame.ToString("F4");

							m_ImageTab.ImageCheckMatrixAnimeEnable.IsChecked = mt.bMatrixAnimation;
							m_ImageTab.textBoxMatrixAnimationRow.Text = mt.MatrixAnimationRow.ToString("d");
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.FOCUS_COLLISION:
				{
					// フォーカスCOLLISION
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							bool bHex = (bool)m_Check_HexMode.IsChecked;
							m_MeshedTab.Children.Clear();
							m_MeshedTab.Children.Add(m_CollisionTab);

							COLLISION_TAG_INFO ct = (COLLISION_TAG_INFO)e.Params;
							// Capsule and line are shown as exclusive and made read-only here,
							// though InformChangeMotionSelection later sets their enabled state
							// from the motion flag.
							m_CollisionTab.CheckCapsule.IsChecked = ct.bCapsule;
							m_CollisionTab.CheckLine.IsChecked = !ct.bCapsule;
							m_CollisionTab.CheckCapsule.IsEnabled = false;
							m_CollisionTab.CheckLine.IsEnabled = false;
							m_CollisionTab.textBoxCollisionBeginPointX.Text = ct.fBeginX.ToString("F4");
							m_CollisionTab.textBoxCollisionBeginPointY.Text = ct.fBeginY.ToString("F4");
							m_CollisionTab.textBoxCollisionEndPointX.Text = ct.fEndX.ToString("F4");
							m_CollisionTab.textBoxCollisionEndPointY.Text = ct.fEndY.ToString("F4");
							m_CollisionTab.textBoxCollisionRadius.Text = ct.fRadius.ToString("F4");
							m_CollisionTab.collisonCheckBoxEnable.IsChecked = ct.bEnable;
							m_CollisionTab.collisonCheckBoxEnableKeyframe.IsChecked = ct.bEnable_Keyframe;

							String sFmt = (bHex) ? "x8" : "d";
							// Only the first two int and first two float metadata values are
							// shown, across four text boxes.
							m_CollisionTab.textBoxMetaData0.Text = ct.aMetaData_IntParams[0].ToString(sFmt);
							m_CollisionTab.textBoxMetaData1.Text = ct.aMetaData_IntParams[1].ToString(sFmt);
							m_CollisionTab.textBoxMetaData2.Text = ct.aMetaData_FloatParams[0].ToString("F4");
							m_CollisionTab.textBoxMetaData3.Text = ct.aMetaData_FloatParams[1].ToString("F4");
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.InformChangeMotionSelection:
				{
					// Params is read on the calling thread; true means the default motion is
					// selected.
					bool b_default_motion = (bool)e.Params;
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// The motion-name and motion tabs can be used only for the default
							// motion, and the model tab only for other motions.
							m_MotionNameTab.IsEnabled = b_default_motion;
							m_MotionTab.IsEnabled = b_default_motion;
							m_ModelTab.IsEnabled = !b_default_motion;

							// 状態変更
							m_bDefaultMotion = b_default_motion;
							// On returning to the default motion, whichever of the two tabs was
							// selected when leaving it is selected again.
							if (b_default_motion)
							{
								m_MotionTab.IsSelected = !m_bLastDefaultTab;
								m_MotionNameTab.IsSelected = m_bLastDefaultTab;
							}
							else
							{
								// The selected tab is recorded before switching to the model tab,
								// which would otherwise lose it.
								m_bLastDefaultTab = m_MotionNameTab.IsSelected;
								m_ModelTab.IsSelected = true;
							}

							// Parts設定
							m_PartsTab.BasePositionGroup.IsEnabled = b_default_motion;		// 基本座標
							m_PartsTab.DirectionGroup.IsEnabled = b_default_motion;		// 向き座標
							m_PartsTab.RadioBoneTypeArm.IsEnabled = b_default_motion;
							m_PartsTab.RadioUnitNone01.IsEnabled = b_default_motion;
							m_PartsTab.RadioUnit01.IsEnabled = b_default_motion;
							m_PartsTab.RadioUnit02.IsEnabled = b_default_motion;
							m_PartsTab.RadioUnit03.IsEnabled = b_default_motion;
							m_PartsTab.SetBoneType_Float_RadioButton.IsEnabled = b_default_motion;
							m_PartsTab.FloatBoneSlider.IsEnabled = b_default_motion;		// FLOATボーン有効化スライダー
							m_PartsTab.CollisionEnable_Parts_CheckBox.IsEnabled = b_default_motion;
							m_PartsTab.CollisionEnable_KeyframeParts_CheckBox.IsEnabled = !b_default_motion;
							m_PartsTab.DisableKeyframe_CheckBox.IsEnabled = !b_default_motion;
							m_PartsTab.IK_Grid.IsEnabled = b_default_motion;

							// Image
							m_ImageTab.ImageDisableAutoAnime.IsEnabled = b_default_motion;
							m_ImageTab.ImageCheckSATMode.IsEnabled = b_default_motion;
							m_ImageTab.ImageCheckAAMode.IsEnabled = b_default_motion;
							m_ImageTab.ImageAnimation.IsEnabled = b_default_motion;
							m_ImageTab.ImageAnimationXStep.IsEnabled = b_default_motion;
							m_ImageTab.ImageAnimationYStep.IsEnabled = b_default_motion;
							m_ImageTab.ImageAnimationMaxFrame.IsEnabled = b_default_motion;
							m_ImageTab.ImageAnimationFPSscale.IsEnabled = b_default_motion;
							m_ImageTab.ImageCheckMatrixAnimeEnable.IsEnabled = b_default_motion;
							m_ImageTab.ImageAnimationGroup.IsEnabled = b_default_motion;

							// Collision
							m_CollisionTab.CheckCapsule.IsEnabled = b_default_motion;
							m_CollisionTab.CheckLine.IsEnabled = b_default_motion;
							m_CollisionTab.textBoxMetaData0.IsEnabled = b_default_motion;
							m_CollisionTab.textBoxMetaData1.IsEnabled = b_default_motion;
							m_CollisionTab.textBoxMetaData2.IsEnabled = b_default_motion;
							m_CollisionTab.textBoxMetaData3.IsEnabled = b_default_motion;
							m_CollisionTab.collisonCheckBoxEnable.IsEnabled = b_default_motion;
							m_CollisionTab.collisonCheckBoxEnableKeyframe.IsEnabled = !b_default_motion;

						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.RequestCreanupControl:
				{
					Dispatcher.Invoke(	new Action(() =>
					{
					}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.FOCUS_MESHED_IMAGE:
				{
					// フォーカスFOCUS_MESHED_IMAGE
					bool b_default_motion = (bool)e.Params2;
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							m_MeshedTab.Children.Clear();
							m_MeshedTab.Children.Add(m_ImageTab);
							// SetMode receives the inverse of the default-motion flag.
							m_ImageTab.SetMode(!b_default_motion);
							m_ImageTab.ChangeFrameCount.IsEnabled = false;
							m_ImageTab.ChangeFrameCount.Visibility = Visibility.Visible;

							IMAGE_TAG_INFO mt = (IMAGE_TAG_INFO)e.Params;
							m_ImageTab.ImageNameTextBox.Text = mt.ImageName;
							m_ImageTab.textBoxMoveX.Text = mt.MoveX.ToString("F4");
							m_ImageTab.textBoxScaleX.Text = mt.ScaleX.ToString("F4");
							m_ImageTab.textBoxMoveY.Text = mt.MoveY.ToString("F4");
							m_ImageTab.textBoxScaleY.Text = mt.ScaleY.ToString("F4");
							m_ImageTab.textBoxRotation.Text = mt.Rotation.ToString("F4");
							m_ImageTab.textBoxPriority.Text = mt.Priority.ToString("x3");

							uint cc = mt.Color;
							uint aa = (cc & 0xFF000000) >> 24;
							uint rr = (cc & 0x00FF0000) >> 16;
							uint gg = (cc & 0x0000FF00) >> 8;
							uint bb = (cc & 0x000000FF);
							m_ImageTab.textBoxColorA.Text = aa.ToString("d");
							m_ImageTab.textBoxColorR.Text = rr.ToString("d");
							m_ImageTab.textBoxColorG.Text = gg.ToString("d");
							m_ImageTab.textBoxColorB.Text = bb.ToString("d");

							m_ImageTab.checkBoxVisible.IsChecked = mt.bVisible;

							m_ImageTab.ImageDisableAutoAnime.IsChecked = !mt.bAutoAnimation;
							m_ImageTab.textBoxAnimationFrame.Text = mt.AnimationFrame.ToString("d");
							m_ImageTab.checkBoxAnimationRewind.IsChecked = mt.AnimationIP;
							m_ImageTab.ImageCheckSATMode.IsChecked = mt.bSatulation;
							m_ImageTab.ImageCheckAAMode.IsChecked = mt.bAA;
							m_ImageTab.checkBoxReverseH.IsChecked = mt.bReverseH;
							m_ImageTab.checkBoxReverseV.IsChecked = mt.bReverseV;

							m_ImageTab.ImageAnimation.IsChecked = mt.bAnimation;
							m_ImageTab.ImageAnimationXStep.Text = mt.AnimationXStep.ToString("d");
							m_ImageTab.ImageAnimationYStep.Text = mt.AnimationYStep.ToString("d");
							m_ImageTab.ImageAnimationMaxFrame.Text = mt.AnimationMaxFrame.ToString("d");
							m_ImageTab.ImageAnimationFPSscale.Text = mt.fAnimation_TimePerFrame.ToString("F4");

							m_ImageTab.ImageCheckMatrixAnimeEnable.IsChecked = mt.bMatrixAnimation;
							m_ImageTab.textBoxMatrixAnimationRow.Text = mt.MatrixAnimationRow.ToString("d");
						}
					));
				}
				break;

				case N2PJ_EventArgs.EVENT_TYPE.MainWindowMoved:
				{
					// メインウィンドウ移動にサブウィンドウをシンクロ
					Dispatcher.Invoke
					(
						new Action(() =>
						{
							// The offsets stored by UpdateRelativePosition are added to the main
							// window's new left and top, passed as doubles in Params and Params2;
							// for example, main at (200, 100) with offset (750, -20) places this
							// window at (950, 80).
							int wx = (int)System.Windows.Application.Current.Properties["PJ_WINDOW_X"];
							int wy = (int)System.Windows.Application.Current.Properties["PJ_WINDOW_Y"];
							// コールバック抑制開始
							m_callFromHook = true;
							// While the flag is set, a LocationChanged that comes from these
							// assignments skips recomputing the offset.
							Left = (double)e.Params + wx;
							Top = (double)e.Params2 + wy;
							// コールバック抑制終了
							m_callFromHook = false;
						}
					));
				}
				break;
			}
		}

		private void ProjectInfoWindow_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Keeps the saved size current whenever the window is resized.
			m_windowWidth = ActualWidth;
			m_windowHeight = ActualHeight;
		}

		private void ProjectInfoWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if(IsVisible)
			{
				// On becoming visible, the layout size is recorded in case no SizeChanged follows.
				m_windowWidth = Width;
				m_windowHeight = Height;
			}
		}

		////////////////////////////////////////////////////////
		private void CheckBoxHexModeSwitch(object sender, RoutedEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
			// Asking the App to resend its data redraws the metadata fields in the newly chosen
			// radix.
			app.Send__RequestInformAppDAta(true, false);
		}

		private void RequestProjectInfo(object sender, RoutedEventArgs e)
		{
			RequestProjectInfo();
		}

		private void RequestProjectInfo()
		{
			bool bHex = (bool)m_Check_HexMode.IsChecked;
			SELECT_OBJECT_INFO tag = new SELECT_OBJECT_INFO();
			// Exactly eight int and eight float metadata slots are sent, matching the eight text
			// boxes of each kind.
			tag.aMetaData_IntParams = new int[8];
			tag.afMetaData_FloatParams = new float[8];

			// In hex mode, text such as "ffffffff" parses to -1 as a two's-complement value; any
			// text that fails to parse becomes 0.
			System.Globalization.NumberStyles istyle = (bHex) ? System.Globalization.NumberStyles.HexNumber : System.Globalization.NumberStyles.Integer;

			// meta int
			try { tag.aMetaData_IntParams[0] = int.Parse(m_MetaInt0TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[0] = 0; }
			try { tag.aMetaData_IntParams[1] = int.Parse(m_MetaInt1TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[1] = 0; }
			try { tag.aMetaData_IntParams[2] = int.Parse(m_MetaInt2TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[2] = 0; }
			try { tag.aMetaData_IntParams[3] = int.Parse(m_MetaInt3TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[3] = 0; }
			try { tag.aMetaData_IntParams[4] = int.Parse(m_MetaInt4TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[4] = 0; }
			try { tag.aMetaData_IntParams[5] = int.Parse(m_MetaInt5TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[5] = 0; }
			try { tag.aMetaData_IntParams[6] = int.Parse(m_MetaInt6TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[6] = 0; }
			try { tag.aMetaData_IntParams[7] = int.Parse(m_MetaInt7TextBox.Text, istyle); } catch { tag.aMetaData_IntParams[7] = 0; }

			// meta float
			try { tag.afMetaData_FloatParams[0] = float.Parse(m_MetaFloat0TextBox.Text); } catch { tag.afMetaData_FloatParams[0] = 0.0f; }
			// Float parsing uses the current culture; any failure stores 0.0f for that slot.
			try { tag.afMetaData_FloatParams[1] = float.Parse(m_MetaFloat1TextBox.Text); } catch { tag.afMetaData_FloatParams[1] = 0.0f; }
			try { tag.afMetaData_FloatParams[2] = float.Parse(m_MetaFloat2TextBox.Text); } catch { tag.afMetaData_FloatParams[2] = 0.0f; }
			try { tag.afMetaData_FloatParams[3] = float.Parse(m_MetaFloat3TextBox.Text); } catch { tag.afMetaData_FloatParams[3] = 0.0f; }
			try { tag.afMetaData_FloatParams[4] = float.Parse(m_MetaFloat4TextBox.Text); } catch { tag.afMetaData_FloatParams[4] = 0.0f; }
			try { tag.afMetaData_FloatParams[5] = float.Parse(m_MetaFloat5TextBox.Text); } catch { tag.afMetaData_FloatParams[5] = 0.0f; }
			try { tag.afMetaData_FloatParams[6] = float.Parse(m_MetaFloat6TextBox.Text); } catch { tag.afMetaData_FloatParams[6] = 0.0f; }
			try { tag.afMetaData_FloatParams[7] = float.Parse(m_MetaFloat7TextBox.Text); } catch { tag.afMetaData_FloatParams[7] = 0.0f; }

			tag.MetaData_StringParams = m_MetaStringTextBox.Text;

			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
			// The whole metadata set is sent at once, including slots left at 0 because of bad
			// input.
			app.Send__SetProjectMetaData(tag);
		}

		private void SetProjectSetting(object sender, RoutedEventArgs e)
		{
			RequestProjectSetting();
		}

		private void RequestProjectSetting()
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// Priority is parsed as hex and falls back to 0; each check box maps to 1 only when it
			// is exactly true, so an unset state sends 0.
			SELECT_OBJECT_INFO tag = new SELECT_OBJECT_INFO();
			// モード
			try { tag.Priority = System.UInt32.Parse(m_PriorityTextBox.Text, System.Globalization.NumberStyles.HexNumber); } catch { tag.Priority = 0; }
			tag.bForceSat = (m_Check_SATMode.IsChecked == true) ? (uint)1 : (uint)0;
			tag.bForceAlpha = (m_Check_Alpha.IsChecked == true) ? (uint)1 : (uint)0;
			tag.bForceAA = (m_Check_AA.IsChecked == true) ? (uint)1 : (uint)0;
			tag.bForceNoAA = (m_Check_NOAA.IsChecked == true) ? (uint)1 : (uint)0;
			tag.bReverseH = (m_Check_ReverseH.IsChecked == true) ? (uint)1 : (uint)0;
			tag.bReverseV = (m_Check_ReverseV.IsChecked == true) ? (uint)1 : (uint)0;
			// スケール
			try { tag.fScale = float.Parse(m_ScaleTextBox.Text); } catch { tag.fScale = 0.0f; }
			// FPS
			try { tag.fFps = float.Parse(m_FPSTextBox.Text); } catch { tag.fFps = 0.0f; }

			// Scale and FPS that fail to parse are sent as 0.0f.
			app.Send__SetProjectSetting(tag);
		}

		private void TagRename(object sender, RoutedEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			StringInput si = new StringInput();
			// The dialog opens 32 pixels right of and below this window's top-left corner,
			// prefilled with the current name.
			si.Initialize(this, "新しい定義名を入力してください", "定義名変更", m_TagNameTextBox.Text, Left + 32, Top + 32);
			{
				si.ShowDialog();
				if (si.DialogResult == true)
				{
					String input = si.GetValue();
					// A name containing '/' is rejected with an error box, and nothing is sent.
					if (input.IndexOf('/') >= 0)
					{
						System.Windows.Forms.MessageBox.Show(null, "定義名に文字'/'は使えません", "定義名変更",
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
					app.Send__SetDefineName(input);
				}
			}

		}

		///////////////////////////////////////////////
		private void TagInfoWindow_KeyDown(object sender, KeyEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// KEYS
			Key key = e.Key;
			// alt stays false, so the App always receives false for Alt.
			bool alt = false;
			bool ctrl = false;
			bool shift = false;
			ModifierKeys modifierKeys = Keyboard.Modifiers;
			if ((modifierKeys & ModifierKeys.Shift) != 0) shift = true;
			if ((modifierKeys & ModifierKeys.Control) != 0) ctrl = true;
			// AppKeydown
			if (e.OriginalSource.GetType() != typeof(TextBox))
			{
				// Keys are forwarded only when the original source's exact type is not TextBox, so
				// typing in a text box is not taken as a shortcut; e.Handled is set only when the
				// App reports that it used the key.
				if (app.AppKeydown(key, alt, ctrl, shift, false))
				{
					e.Handled = true;
				}
			}
		}

		private void TagInfoWindow_TabItem_Project_KeyDown(object sender, KeyEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// KEYS
			Key key = e.Key;
			// On the project tab, Return applies the project settings, and Escape re-requests the
			// current data, which redisplays it over unsent edits.
			if (key == Key.Return)
			{
				// SET Project Setting
				RequestProjectSetting();
				e.Handled = true;
			} else
			if (key == Key.Escape)
			{
				// INFOR CURRENT
				app.Send__RequestInformAppDAta(true, false);
				e.Handled = true;
			}
		}

		private void TagInfoWindow_TabItem_Motion_KeyDown(object sender, KeyEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// KEYS
			Key key = e.Key;
			// On this tab, Return sends the metadata through RequestProjectInfo.
			if (key == Key.Return)
			{
				// SET Project Meta Data
				RequestProjectInfo();
				e.Handled = true;
			} else
			if (key == Key.Escape)
			{
				// INFOR CURRENT
				app.Send__RequestInformAppDAta(true, false);
				e.Handled = true;
			}
		}

		private void TagInfoWindow_TabItem_Model_KeyDown(object sender, KeyEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// KEYS
			Key key = e.Key;
			// On this tab, Return sends the motion parameters through RequestMotionInfo.
			if (key == Key.Return)
			{
				// SET Motion Setting
				RequestMotionInfo();
				e.Handled = true;
			} else
			if (key == Key.Escape)
			{
				// INFOR CURRENT
				app.Send__RequestInformAppDAta(true, false);
				e.Handled = true;
			}
		}

		private void RequestMotionInfo(object sender, RoutedEventArgs e)
		{
			RequestMotionInfo();
		}

		private void RequestMotionInfo()
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			bool bBoneSPIP = (m_Check_BoneSPIP.IsChecked == true);
			bool bImageSPIP = (m_Check_ImageSPIP.IsChecked == true);
			bool bLoop = (m_Check_Loop.IsChecked == true);
			float fFPSScale = 1.0f;
			// An FPS scale that cannot be parsed falls back to 1.0, not to 0 as the project scale
			// does.
			try { fFPSScale = float.Parse(m_MotionFPSScale.Text); } catch { fFPSScale = 1.0f; }
			bool bCollisionEnable = (m_Check_CollisionEnable.IsChecked == true);
			bool bDisableLastFrame = (m_Check_DisableLastFrame.IsChecked == true);

			bool bEnableIK = (m_Check_IK_Enable.IsChecked == true);

			// All motion flags are sent together, each true only when its check box is exactly
			// checked.
			app.Send__SetMotionParams(bBoneSPIP, bImageSPIP, bLoop, fFPSScale, bCollisionEnable, bDisableLastFrame, bEnableIK);
		}



		private void m_MotionNameButton_Click(object sender, RoutedEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			StringInput si = new StringInput();
			// The dialog starts from the cached motion name; the entered value is sent without
			// further checks.
			si.Initialize(this, "新しいモーション名を入力してください", "モーション名変更", m_sMotionName, Left + 32, Top + 32);
			{
				si.ShowDialog();
				if (si.DialogResult == true)
				{
					// モーション名変更
					app.Send__SetMotionName(si.GetValue());
				}
			}

		}

		private void m_MotionFrameCountButt_Click(object sender, RoutedEventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// The dialog opens with the cached frame count; v and w are preset to 1 and 0 before
			// GetValues fills them.
			FrameCountDlg fcd = new FrameCountDlg(m_MotionFramecount);
			{
				bool? result = fcd.ShowDialog();
				if (result == true)
				{
					uint v, w;
					v = 1;
					w = 0;
					fcd.GetValues(ref v, ref w);

					// フレーム数変更
					app.Send__SetMotionFrame(v, w);
				}
			}
		}

		/// <summary>
		/// Can be called from any thread. The read runs on the UI thread, and the caller waits for
		/// it to finish.
		/// </summary>
		public bool Check_KBFocus()
		{
			bool kb=false;
			Dispatcher.Invoke
			(
				new Action(() =>
				{
					// IsKeyboardFocused is true only when the window itself holds keyboard focus,
					// not when one of its child controls does.
					kb = IsKeyboardFocused;
				}
			));
			return kb;
		}

		private void CheckBoxLoopSwitch(object sender, RoutedEventArgs e)
		{
			// Unchecking loop also clears disable-last-frame and disables it, so that option is
			// never left on for a motion that does not loop.
			bool bEnable = (bool)m_Check_Loop.IsChecked;
			m_Check_DisableLastFrame.IsEnabled = bEnable;
			if (!bEnable)
			{
				m_Check_DisableLastFrame.IsChecked = false;
			}
		}


		// window activated
		private void Window_Activated(object sender, System.EventArgs e)
		{
			// アプリケーション参照
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

			// 通知要求
			app.Send__RequestInformAppDAta(true, false);
		}

		private void Window_GotFocus(object sender, RoutedEventArgs e)
		{
		}

		private void Window_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
		}

		private void Window_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
		{
		}

		private void Window_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// Each time the pointer enters the window, the App is asked to resend the current
			// data.
			App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
			app.Send__RequestInformAppDAta(true, false);
		}

		// ヘルプ表示
		private void ShowHelp(object sender, RoutedEventArgs e)
		{
			// No help is shown while the window is locked by REQUEST_LOCKCONTROL.
			if(!IsEnabled)
			{
				return;
			}
			HelpDialog hd = new HelpDialog();
			hd.SetType(this, HelpDialog.HELP_TYPE.INFO_WINDOW);
			hd.ShowDialog();
		}
	}
}
