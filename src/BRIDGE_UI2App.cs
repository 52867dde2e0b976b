/*
 * Defines the messages passed between the WPF user interface and the application side, plus two
 * notifier classes that raise typed events in the other direction. The UI2App_EventArgs subclasses
 * hold only fields: a sender fills them and other code reads them. NortifyToMainWindow and
 * NortifyToSpritePalette each expose one event and a set of Send and Request methods. Each of
 * these methods builds a new args object, sets its Type, and puts its arguments into typed fields
 * or the untyped obj_param slots. It then raises the event synchronously through OnEvent, so
 * subscribers must switch on Type and cast each slot to the type that method stored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;

namespace RENMETEC
{
	//WPF-UI2へのイベント伝搬クラス---------------------------
	public class UI2App_EventArgs__CreatedMainWindow : UI2App_EventArgs
	{
		/// <summary>
		/// MainWindow is typed as object, so a receiver must cast it back to the window type it
		/// expects; hWnd is passed alongside it.
		/// </summary>
		public object MainWindow;
		public IntPtr hWnd;
		/// <summary>
		/// Size and position are unsigned, so a sender can only pass non-negative values; the same
		/// four-field layout appears again in the other Created and Resize args below.
		/// </summary>
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	public class UI2App_EventArgs__CreatedSPPWindow : UI2App_EventArgs
	{
		public object SPPWindow;
		public IntPtr hWnd;
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	public class UI2App_EventArgs__CreatedTTWindow : UI2App_EventArgs
	{
		public object TTWindow;
		public IntPtr hWnd;
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	/// <summary>
	/// Carries only the new bounds, without the window object or handle that the Created args
	/// supply.
	/// </summary>
	public class UI2App_EventArgs__ResizeTTWindow : UI2App_EventArgs
	{
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	public class UI2App_EventArgs__CreatedBGSWindow : UI2App_EventArgs
	{
		/// <summary>
		/// Only the window object is passed here; unlike the other Created args, there is no handle
		/// and there are no bounds.
		/// </summary>
		public object BGSWindow;
	}

	public class UI2App_EventArgs__CreatedPTWindow : UI2App_EventArgs
	{
		public object PTWindow;
		public IntPtr hWnd;
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	public class UI2App_EventArgs__ResizePTWindow : UI2App_EventArgs
	{
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	/// <summary>
	/// Mouse coordinates here are unsigned integers, while the main-view MouseMove args use
	/// doubles.
	/// </summary>
	public class UI2App_EventArgs__PTMouseDown : UI2App_EventArgs
	{
		public uint MouseX;
		public uint MouseY;
		public bool bLeft;
		public bool bMiddle;
		public bool bShift;
		public bool bCtrl;
		public bool bLeftDoubleClick;
	}

	/// <summary>
	/// Both the current and the starting position are carried, so a handler can work out a drag
	/// offset without keeping its own state; for example, Begin (10,20) and Mouse (15,40) give
	/// (5,20). Convert to a signed type before subtracting, because uint subtraction wraps around
	/// when Mouse is below Begin.
	/// </summary>
	public class UI2App_EventArgs__PTMouseMove : UI2App_EventArgs
	{
		public uint MouseX;
		public uint MouseY;
		public uint BeginX;
		public uint BeginY;
		public bool bMiddleOn;
		public bool bLeft;
		public bool bShift;
		public bool bCtrl;
	}

	public class UI2App_EventArgs__PTMouseWheel : UI2App_EventArgs
	{
		/// <summary>
		/// Only the wheel direction is sent, as a bool, not the size of the wheel step.
		/// </summary>
		public bool bPlus;
	}

	public class UI2App_EventArgs__TTMouseDown : UI2App_EventArgs
	{
		public uint MouseX;
		public uint MouseY;
		public bool bLeft;
		public bool bRight;
		public bool bMiddle;
		public bool bShift;
		public bool bCtrl;
	}

	/// <summary>
	/// Has no fields; the type itself is the whole message.
	/// </summary>
	public class UI2App_EventArgs__TTMouseUp : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__TTMouseMove : UI2App_EventArgs
	{
		public uint MouseX;
		public uint MouseY;
		public uint BeginX;
		public uint BeginY;
		public bool bMiddleOn;
		public bool bLeft;
		public bool bShift;
		public bool bCtrl;
	}

	public class UI2App_EventArgs__TTMouseOut : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__TTMouseWheel : UI2App_EventArgs
	{
		public bool bPlus;
		/// <summary>
		/// Unlike the other TT mouse args, the position is a System.Windows.Point with double
		/// coordinates.
		/// </summary>
		public Point Pos;
		public bool bShift;
		public bool bCtrl;
	}

	public class UI2App_EventArgs__TTGridStep : UI2App_EventArgs
	{
		public uint GridStep;
	}

	public class UI2App_EventArgs__TTSetVolume : UI2App_EventArgs
	{
		public bool bZoomUp;
	}

	public class UI2App_EventArgs__TTContextMenu : UI2App_EventArgs
	{
		/// <summary>
		/// The command uses the enum nested in TimeTableWindow; the part name and frame travel in
		/// the same args object with it.
		/// </summary>
		public TimeTableWindow.CONTEXT_MENU_COMMAND MenuItem;
		public string SelectedPartsName_AtOpenMenu;
		public int SelectedPartsFrame_AtOpenMenu;
	}

	public class UI2App_EventArgs__TTEditModeButtonClick : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__CreatedSCWindow : UI2App_EventArgs
	{
		public object SCWindow;
	}

	public class UI2App_EventArgs__CreatedDBWindow : UI2App_EventArgs
	{
		public object DBWindow;
	}

	public class UI2App_EventArgs__CreatedPJWindow : UI2App_EventArgs
	{
		public object PJWindow;
	}

	public class UI2App_EventArgs__ResizeMainWindow : UI2App_EventArgs
	{
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	public class UI2App_EventArgs__ResizeSSPWindow : UI2App_EventArgs
	{
		public uint Width;
		public uint Height;
		public uint Left;
		public uint Top;
	}

	public class UI2App_EventArgs__CloseMainWindow : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__UpdateMainWindow : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__UpdateBGSetting : UI2App_EventArgs
	{
		/// <summary>
		/// Colors are sent as raw uint values, so the receiver decides how to unpack them.
		/// </summary>
		public uint BGColor;
		public uint MotionBGColor;
		public uint MotionPlayBGColor;
		public uint ComboMotionPlayBGColor;
		public uint GridColor;
		public uint SubGridColor;
		public uint PTBaseColor;
		public uint PTGlyphColor;
		public uint TTBGColor;
		public bool EG;
		public bool ESG;
		public uint GS;
		public uint SGS;
	}

	public class UI2App_EventArgs__UpdateViewSetting : UI2App_EventArgs
	{
		/// <summary>
		/// Position and zoom are doubles here, whereas Send_SetViewParamsByAppInterface sends
		/// values with similar names back as floats.
		/// </summary>
		public double fViewZoom;
		public double fViewPosX;
		public double fViewPosY;
		public bool bGridViewOn;
		public bool bBoneLinkView;
	}

	public class UI2App_EventArgs__MouseMove : UI2App_EventArgs
	{
		public bool bMove;
		/// <summary>
		/// Uses double coordinates, unlike the integer TT and PT mouse args.
		/// </summary>
		public double MouseX;
		public double MouseY;
		public double DragBeginX;
		public double DragBeginY;
		public bool bShift;
		public bool bCtrl;
		public bool bNowDrag;
		public bool bLeftDown;
	}

	public class UI2App_EventArgs__UpdateViewOptionSetting : UI2App_EventArgs
	{
		public bool bBoneView;
		public bool bYReverse;
		public uint ColRectView;
		public bool AllColView;
		public uint BoneForcusColor;
		public bool bRotationReverse;
	}

	public class UI2App_EventArgs__UpdateEditLock : UI2App_EventArgs
	{
		public bool bLockBone;
		public bool bLockImage;
		public bool bLockCollision;
		public bool bHMirrorOn;
		public bool bVMirrorOn;
		public uint AxisMoveMode;
		public bool bSCMoveModeIsParent;
	}

	public class UI2App_EventArgs__PlayStopMotion : UI2App_EventArgs
	{
		public bool bPlay;
	}

	public class UI2App_EventArgs__PauseMotion : UI2App_EventArgs
	{
		public bool bPause;
	}

	public class UI2App_EventArgs__SetLockEditUnderMotionPlay : UI2App_EventArgs
	{
		public bool bLockEditUnderMotionPlay;
	}

	public class UI2App_EventArgs__SetIKMode : UI2App_EventArgs
	{
		public bool bIKMode;
	}

	public class UI2App_EventArgs__SetSoundOnOff : UI2App_EventArgs
	{
		public bool bOn;
	}

	public class UI2App_EventArgs__SetCompColorMode : UI2App_EventArgs
	{
		public bool bCompColorMode;
	}

	public class UI2App_EventArgs__ReverseProjectYAxis : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__ReverseProjectRotation : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__RequestMainContextMenu : UI2App_EventArgs
	{
		public double PosX;
		public double PosY;
	}

	public class UI2App_EventArgs__OpenMainContextMenu : UI2App_EventArgs
	{
		/// <summary>
		/// Carries the same list-and-bool pair that Send__OpenContextMenu puts into obj_param and
		/// obj_param2.
		/// </summary>
		public List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT> aItems;
		public bool bTopIsSelectedParts;
	}



	//WPF-Appへイベント通知を行うクラス
	public class NortifyToMainWindow
	{
		//イベントハンドラを作成
		public delegate void N2M_Event( object sender, N2M_EventArgs e );
		/// <summary>
		/// Raised synchronously on the calling thread by OnEvent; when there are no subscribers,
		/// every send method below does nothing.
		/// </summary>
		public event N2M_Event _N2MEvent;

		//あとは知らん。そのイベントを実際に呼ぶ。
		protected virtual void OnEvent( N2M_EventArgs e )
		{
			// The null check skips the call when nothing is subscribed; otherwise each handler
			// runs, in subscription order, before the send method returns.
			if( _N2MEvent != null )
				_N2MEvent( this, e );
		}

public void Initialize_LashPhase()
{
	// Each send method creates a new args object, so handlers never see fields left over from an
	// earlier event; any slot a method does not set stays null.
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Initialize_LashPhase;
	OnEvent( e );
}

public void Send__Hide_SpritePalette()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_SpritePalette;
	OnEvent( e );
}

public void Send__Hide_BGSetting()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_BGSetting;
	OnEvent( e );
}

public void Send__Hide_TimeTable()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_TimeTable;
	OnEvent( e );
}

public void Send__Hide_PartsTree()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_PartsTree;
	OnEvent( e );
}

public void Send__Hide_ShortCut()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_ShortCut;
	OnEvent( e );
}

public void Send__Hide_Debug()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_Debug;
	OnEvent( e );
}

public void Send__Hide_ProjectInfo()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_ProjectInfo;
	OnEvent( e );
}

public void Send__Hide_UVEditor()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Hide_UVEditor;
	OnEvent( e );
}

/// <summary>
/// The Update_ForusInfo handler has to cast obj_param back to FOCUS_INFO, because the info argument
/// is what ends up stored there.
/// </summary>
public void Request_UpdateFocusInfo( FOCUS_INFO info )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Update_ForusInfo;
	e.obj_param = new FOCUS_INFO();
	e.obj_param = info;
	OnEvent( e );
}

public void Request_LockControl( bool b_hide_title )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Request_LockControl;
	// The bool is boxed into obj_param, so a handler must unbox it as bool.
	e.obj_param = b_hide_title;
	OnEvent( e );
}

public void Request_UnlockControl()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.Request_UnlockControl;
	OnEvent( e );
}

public void Request_Activate()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestActivate;
	OnEvent( e );
}

public void Send__RequestClose()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestClose;
	OnEvent( e );
}

public void Send_InformChangeMotionSelection( bool b_default_motion )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.InformChangeMotionSelection;
	// obj_param holds a boxed bool for InformChangeMotionSelection.
	e.obj_param = b_default_motion;
	OnEvent( e );
}

public void Send__FocusWindow()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.FocusWindow;
	OnEvent( e );
}

public void Send__UpdateBoneMetrices( string caption )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.UpdateBoneMetrices;
	// The caption string goes into obj_param for UpdateBoneMetrices.
	e.obj_param = caption;
	OnEvent( e );
}

public void Send__RequestCreanupControl()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestCreanupControl;
	OnEvent( e );
}

public void Send__RequestWindowViewChange( App.SHORT_CUT_TYPE type )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestWindowViewChange;
	// The three shortcut requests share this shape: an App.SHORT_CUT_TYPE value boxed in
	// obj_param, with only Type telling them apart.
	e.obj_param = type;
	OnEvent( e );
}

public void Send__RequestClickIcon( App.SHORT_CUT_TYPE type )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestClickIcon;
	e.obj_param = type;
	OnEvent( e );
}

public void Send__RequestFileMenuClick( App.SHORT_CUT_TYPE type )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestFileMenuClick;
	e.obj_param = type;
	OnEvent( e );
}

public void Send__SaveFailed()
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.SaveFailed;
	OnEvent( e );
}

/// <summary>
/// Slot layout: obj_param is the single file string, obj_param2 the names list and obj_param3 the
/// files list. The lists are passed by reference, so later changes by the caller are visible to a
/// handler that keeps them.
/// </summary>
public void Send__RequestOpenEffectSetDialog( string exclusive_file, List<string> a_common_names, List<string> a_common_files )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestOpenEffectSetDialog;
	e.obj_param = exclusive_file;
	e.obj_param2 = a_common_names;
	e.obj_param3 = a_common_files;
	OnEvent( e );
}

/// <summary>
/// Uses the same slot layout as the effect-set request; only Type tells the two apart.
/// </summary>
public void Send__RequestOpenSoundSetDialog( string exclusive_file, List<string> a_common_names, List<string> a_common_files )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestOpenSoundSetDialog;
	e.obj_param = exclusive_file;
	e.obj_param2 = a_common_names;
	e.obj_param3 = a_common_files;
	OnEvent( e );
}

/// <summary>
/// Slot types differ from the two dialog requests above: the COMBO_MOTION list is in obj_param and
/// the string moves to obj_param3. A handler must therefore cast according to Type, not according
/// to slot position.
/// </summary>
public void Send__RequestOpenMotionSetDialog( List<COMBO_MOTION> a_combo_motions, List<string> a_motion_names, string current_combo_motion_name )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestOpenMotionSetDialog;
	e.obj_param = a_combo_motions;
	e.obj_param2 = a_motion_names;
	e.obj_param3 = current_combo_motion_name;
	OnEvent( e );
}

/// <summary>
/// obj_param is a string array here, not a List, and obj_param2 holds the current name.
/// </summary>
public void Send__RequestUpdateComboMotionSelector( string[] a_combo_motion_names, string current_combo_motion_name )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.RequestUpdateComboMotionSelector;
	e.obj_param = a_combo_motion_names;
	e.obj_param2 = current_combo_motion_name;
	OnEvent( e );
}

/// <summary>
/// The floats are boxed, so a handler must unbox each slot as float; unboxing one directly to
/// double throws InvalidCastException.
/// </summary>
public void Send_SetViewParamsByAppInterface( float view_pos_x, float view_pos_y, float view_zoom )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.SetViewParamsByAppInterface;
	e.obj_param  = view_pos_x;
	e.obj_param2 = view_pos_y;
	e.obj_param3 = view_zoom;
	OnEvent( e );
}

public void Send__OpenContextMenu( List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT> a_items, bool b_top_is_selected_parts )
{
	N2M_EventArgs e = new N2M_EventArgs();
	e.Type = N2M_EventArgs.EVENT_TYPE.OpenContextMenu;
	e.obj_param = a_items;
	e.obj_param2 = b_top_is_selected_parts;
	OnEvent( e );
}

	}

	//WPF-Appへイベント通知を行うためのメンバを格納するクラス
	public class N2M_EventArgs : EventArgs
	{
		//イベント種別
		public enum EVENT_TYPE
		{
			/// <summary>
			/// Members are numbered from 0 in declaration order, so inserting a member shifts the
			/// number of every member after it.
			/// </summary>
			Initialize_LashPhase,			//すべてのコントロールが生成された（Appクラスから呼ぶイベント）

			Hide_SpritePalette,
			Hide_BGSetting,
			Hide_TimeTable,
			Hide_PartsTree,
			Hide_ShortCut,
			Hide_Debug,
			Hide_ProjectInfo,
			Hide_UVEditor,
			Request_LockControl,
			Request_UnlockControl,
			Update_ForusInfo,
			RequestActivate,
			RequestClose,
			InformChangeMotionSelection,	//モーションまたはモーションセットを切り替える（モーションは切り替わらずに再生位置のみ変える場合もあり）
			FocusWindow,					//Appからメインウィンドウをフォーカスさせる
			UpdateBoneMetrices,
			RequestCreanupControl,
			RequestWindowViewChange,
			RequestClickIcon,
			RequestFileMenuClick,
			SaveFailed,
			RequestOpenEffectSetDialog,
			RequestOpenSoundSetDialog,
			RequestOpenMotionSetDialog,
			RequestUpdateComboMotionSelector,	//コンボモーションドロップリストを更新する
			SetViewParamsByAppInterface,
			OpenContextMenu,					//コンテキストメニューを開く
			RequestCursor,
		}
		/// <summary>
		/// Identifies which send method raised the event, and so how the obj_param slots below must
		/// be cast.
		/// </summary>
		public EVENT_TYPE Type;

		/// <summary>
		/// Untyped payload slots whose types depend on Type; value types are boxed when stored, and
		/// slots a send method leaves unset are null.
		/// </summary>
		public object obj_param;
		public object obj_param2;
		public object obj_param3;
	}


	//Appで生成したバインド用クラスからの呼び出しで必要なもの---------------------------
	//WmainWindowへの通知--------------
	public class UI2App_EventArgs__SetSetComboMotionPlay : UI2App_EventArgs
	{
		public bool bSetComboMotionPlay;
	}

	public class UI2App_EventArgs__RequestSetCurrentFrame : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__SelectPartsTreeItem : UI2App_EventArgs
	{
		public string PartsName;
		public uint ItemType;
		public uint CollisionIndex;
	}

	public class UI2App_EventArgs__ChangeSSPSpriteSelection : UI2App_EventArgs
	{
		public string SpriteName;
	}

	public class UI2App_EventArgs__ReloadSpriteImage : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__RequestInformAppDAta : UI2App_EventArgs
	{
		public bool bForceUpdatePJInfo;
		public bool bMouseMoveEvent;
	}

	public class UI2App_EventArgs__EditMotion : UI2App_EventArgs
	{
		public bool bUniting;
		public uint UnitingMode;
		public uint EditFrame;
		public string strSelectedMotionName;
		public bool bDeleteDestMotion;
	}

	public class UI2App_EventArgs__SSPCurrentSpriteAnimationSetting : UI2App_EventArgs
	{
		/// <summary>
		/// Matches the parameter list of NortifyToSpritePalette.Request_UpdateAnimationState, down
		/// to the matrix animation row.
		/// </summary>
		public bool bAnimation;
		public uint FrameCT;
		public uint XStep;
		public uint YStep;
		public bool bSat;
		public bool bAA;
		public bool bRevH;
		public bool bRevV;
		public double fFrameTime;
		public bool bMatrixAnimation;
		public uint MatrixAnimationRow;
	}

	public class UI2App_EventArgs__SelectMotionParts : UI2App_EventArgs
	{
		public string PartsName;
	}

	public class UI2App_EventArgs__SelectMotionFrame : UI2App_EventArgs
	{
		public int Frame;
	}

	public class UI2App_EventArgs__SelectMotion : UI2App_EventArgs
	{
		public string MotionName;
	}

	public class UI2App_EventArgs__AddKeyFrame : UI2App_EventArgs
	{
		public string MotionName;
		public string PartsName;
		public int Frame;
	}

	public class UI2App_EventArgs__DeleteKeyFrame : UI2App_EventArgs
	{
		/// <summary>
		/// Alongside the motion, part and frame that identify the key, there are four flags, one
		/// for each kind of key that may be removed.
		/// </summary>
		public string MotionName;
		public string PartsName;
		public int Frame;
		public bool bDelBoneKey;
		public bool bDelImageKey;
		public bool bDelColKey;
		public bool bDelEventKey;
	}

	public class UI2App_EventArgs__SlideKeyFrame : UI2App_EventArgs
	{
		public string MotionName;
		public string PartsName;
		public int Frame;
		public bool bSlideToFront;
	}

	public class UI2App_EventArgs__AddMotion : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__CopyMotion : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__RemoveMotion : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__NewProject : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__OpenProject : UI2App_EventArgs
	{
		public string ProjectFullPath;
	}

	public class UI2App_EventArgs__SaveProject : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__SaveProjectAsOtherName : UI2App_EventArgs
	{
	}

	public class UI2App_EventArgs__CleanupProject : UI2App_EventArgs
	{
	}

	//SpritePaletteの更新
	public class NortifyToSpritePalette
	{
		//イベントハンドラを作成
		public delegate void N2SPP_Event( object sender, N2SPP_EventArgs e );
		/// <summary>
		/// As in the main-window notifier, the event is raised synchronously, and the send methods
		/// do nothing when there are no subscribers.
		/// </summary>
		public event N2SPP_Event _N2SPPEvent;

		//あとは知らん。そのイベントを実際に呼ぶ。
		protected virtual void OnEvent( N2SPP_EventArgs e )
		{
			if( _N2SPPEvent != null )
				_N2SPPEvent( this, e );
		}

public void Send__UpdateSpriteList( string[] sp_list, string current_list )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.UPDATE_SPRITE_LIST;
	// Cloning gives the handler its own array, so later changes to elements of the caller's array
	// do not reach it. String.Clone returns the same instance, which is enough because strings are
	// immutable. A null sp_list or current_list throws NullReferenceException before any event is
	// raised.
	e.SpriteList = (string[])sp_list.Clone();
	e.CurrentSprite = (string)current_list.Clone();
	OnEvent( e );
}

public void Send__InformCurrentSpriteSize( uint width, uint height )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.INFORM_CURRENT_SPRITE_SIZE;
	// Width and height use dedicated typed fields rather than the obj_param slots.
	e.Width = width;
	e.Height = height;
	OnEvent( e );
}

public void Send__InformProc( uint value )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.INFORM_PROC;
	// The value travels in the typed Value field, not in obj_param.
	e.Value = value;
	OnEvent( e );
}

public void Request_LockControl( bool b_hide_title )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
	e.obj_param = b_hide_title;
	OnEvent( e );
}

public void Request_UnlockControl()
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
	OnEvent( e );
}

public void Request_UpdateAnimationState( bool b_animation, uint frame_ct, uint x_step, uint y_step, bool b_sat, bool b_aa, bool b_rev_h, bool b_rev_v, double f_frame_time, bool b_matrix_animation, uint matrix_animation_row )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.UPDATE_ANIMATION_STATE;
	// Each argument is copied into its own typed field; note that b_rev_h and b_rev_v land in
	// bReverseH and bReverseV.
	e.bAnimation				= b_animation;
	e.FrameCT					= frame_ct;
	e.XStep						= x_step;
	e.YStep						= y_step;
	e.bSat						= b_sat;
	e.bAA						= b_aa;
	e.bReverseH					= b_rev_h;
	e.bReverseV					= b_rev_v;
	e.fFrameTime				= f_frame_time;
	e.bMatrixAnimation			= b_matrix_animation;
	e.MatrixAnimationRow		= matrix_animation_row;
	OnEvent( e );
}

public void Send_RequestClose()
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.RequestClose;
	OnEvent( e );
}

public void Send_InformChangeMotionSelection( bool b_default_motion )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.InformChangeMotionSelection;
	e.obj_param = b_default_motion;
	OnEvent( e );
}

public void Send__RequestCreanupControl()
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.RequestCreanupControl;
	OnEvent( e );
}

public void Send__RequestSPPClickIcon( App.SHORT_CUT_TYPE type )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	// The Type is ClickIcon, and the shortcut type is boxed in obj_param.
	e.Type = N2SPP_EventArgs.EVENT_TYPE.ClickIcon;
	e.obj_param = type;
	OnEvent( e );
}

public void Send__InformMainWindowMoved( double x, double y )
{
	N2SPP_EventArgs e = new N2SPP_EventArgs();
	e.Type = N2SPP_EventArgs.EVENT_TYPE.MainWindowMoved;
	// The coordinates are boxed doubles in obj_param and obj_param2, so a handler must unbox them
	// as double.
	e.obj_param = x;
	e.obj_param2 = y;
	OnEvent( e );
}
	}
}
