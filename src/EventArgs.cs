/*
 * Declares the payload types that go with this program's events, together with several plain
 * property records. Six N2*_EventArgs classes each pair a nested EVENT_TYPE enum with payload
 * fields, most of them typed object. Many subclasses of UI2App_EventArgs and App2UI_EventArgs each
 * carry the fields for a single kind of message. The *_TAG_INFO classes hold property sets for a
 * project, a motion, a bone, an image and a collision. There is no behaviour beyond three
 * constructors that size metadata arrays, so a receiver picks which fields to read from Type or
 * from the runtime class.
 */
using System;
using System.Collections.Generic;

namespace RENMETEC
{
    /// <summary>
    /// Type tells which event this is. The ten Params slots are typed object, so each consumer must
    /// cast them to whatever the sender stored. A value type such as an int or bool arrives boxed
    /// and must be unboxed to its exact type. Slots the sender leaves unset stay null.
    /// </summary>
    public class N2TT_EventArgs : EventArgs
    {
        /// <summary>
        /// Members take implicit values counted from zero in declaration order, so
        /// REQUEST_LOCKCONTROL is 0, RequestClose is 8 and MainWindowMoved is 15. Inserting a
        /// member in the middle renumbers everything after it, which matters wherever the numeric
        /// value is stored, compared or cast.
        /// </summary>
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,

            REQUEST_UPDATE_MOTION_LIST,
            REQUEST_UPDATE_PARTS_LIST,
            REQUEST_UPDATE_TIME_TABLE,
            REQUEST_UPDATE_MOTION_INFO,
            REQUEST_UPDATE_MOTION_FRAME,

            UPDATE_FORUSINFO,

            RequestClose,
            InformChangeMotionSelection,
            RequestChangeMotionSelection,

            RequestCreanupControl,
            RequestChangeCursor,

            TimelyParamsUpdate,

            REQUEST_CHANGE_MODE_BUTTON,

            MainWindowMoved,
        }

        /// <summary>
        /// A new instance whose Type is never assigned holds the zero member, REQUEST_LOCKCONTROL,
        /// so an unset Type reads as a lock request.
        /// </summary>
        public EVENT_TYPE Type;
        public object Params;
        public object Params2;
        public object Params3;
        public object Params4;
        public object Params5;
        public object Params6;
        public object Params7;
        public object Params8;
        public object Params9;
        public object Params10;
    }
    /// <summary>
    /// Unlike the other N2 classes, this one carries dedicated typed fields: a parts tree, an old
    /// and new name pair, and two coordinates. These sit alongside a single untyped obj_param.
    /// </summary>
    public class N2PT_EventArgs : EventArgs
    {
        /// <summary>
        /// Shared names do not share numbers. RequestClose is 4 here, 8 in N2TT_EventArgs and 3 in
        /// N2SC_EventArgs, so converting one nested enum to another through int lands on a
        /// different member.
        /// </summary>
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,

            REQUEST_UPDATE_LIST,
            UPDATE_FORUSINFO,

            RequestClose,
            InformChangeMotionSelection,
            RequestCreanupControl,

            ClickIcon,

            MainWindowMoved,
        }

        public EVENT_TYPE Type;
        public object obj_param;

        public PARTS_TREE_PARAMS NewListParams;

        /// <summary>
        /// The old and new names are read as a pair. Both stay null when the sender sets neither,
        /// so a receiver has to allow for null.
        /// </summary>
        public string strChangedNameParts_Old;
        public string strChangedNameParts_New;

        public double MainWinX;
        public double MainWinY;
    }
    /// <summary>
    /// SubType is a bare int beside the enum, and nothing here constrains it. It is 0 when unset,
    /// which a receiver cannot tell apart from a deliberate 0.
    /// </summary>
    public class N2SC_EventArgs : EventArgs
    {
        /// <summary>
        /// This is its own enum type, distinct from the other nested EVENT_TYPE enums despite the
        /// shared name. Here REQUEST_SET_BUTTON_TEXT is 2 and MainWindowMoved is 5.
        /// </summary>
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,

            REQUEST_SET_BUTTON_TEXT,

            RequestClose,
            RequestCreanupControl,
            MainWindowMoved,
        }

        public EVENT_TYPE Type;
        public int SubType;
        public object Params;
        public object Params2;
    }
    /// <summary>
    /// Params0 and Params1 are both object, so a list or string placed in either needs a cast when
    /// the event is handled.
    /// </summary>
    public class N2DB_EventArgs : EventArgs
    {
        /// <summary>
        /// UPDATE_HISTORY_LABELS is 2 and UPDATE_CLIPBOARD_LABEL is 3 in this numbering.
        /// </summary>
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,

            UPDATE_HISTORY_LABELS,
            UPDATE_CLIPBOARD_LABEL,

            RequestClose,
            RequestCreanupControl,
            MainWindowMoved,
        }

        public EVENT_TYPE Type;
        public object Params0;
        public object Params1;
    }
    public class N2PJ_EventArgs : EventArgs
    {
        /// <summary>
        /// The five FOCUS_ members are the consecutive values 4 through 8. A range test from
        /// FOCUS_VOID to FOCUS_MESHED_IMAGE therefore covers exactly them, but only while that
        /// order is kept.
        /// </summary>
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,

            INFORM_OBJECT_INFO,
            INFORM_MOTION_INFO,

            FOCUS_VOID,
            FOCUS_BONE,
            FOCUS_IMAGE,
            FOCUS_COLLISION,
            FOCUS_MESHED_IMAGE,

            RequestClose,
            InformChangeMotionSelection,

            RequestCreanupControl,

            MainWindowMoved,
        }

        public EVENT_TYPE Type;
        public object Params;
        public object Params2;
    }
    /// <summary>
    /// Five untyped slots, obj_param through obj_param5. As in the other N2 classes there is no
    /// constructor, so any slot left unset is null.
    /// </summary>
    public class N2UVE_EventArgs : EventArgs
    {
        /// <summary>
        /// REQUEST_UPDATE_PARTS_LIST is 8 here but 3 in N2TT_EventArgs.
        /// </summary>
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,

            RequestClose,
            InformChangeMeshedImageSelection,

            RequestCreanupControl,
            ClickIcon,

            InformMeshedImageParams,
            InformFocusParams,

            REQUEST_UPDATE_PARTS_LIST,

            MainWindowMoved,
        }

        public EVENT_TYPE Type;
        public object obj_param;
        public object obj_param2;
        public object obj_param3;
        public object obj_param4;
        public object obj_param5;

    }
    /// <summary>
    /// Subclasses with empty bodies add no fields, so the event is told apart only by its runtime
    /// type. A receiver tests it with is or a type switch, and renaming such a class changes what
    /// those tests match.
    /// </summary>
    public class UI2App_EventArgs__BMPExport : UI2App_EventArgs { }
    public class UI2App_EventArgs__SetAutoSaveState : UI2App_EventArgs { }
    public class UI2App_EventArgs__SetDefineName : UI2App_EventArgs 
    {
        public string NewDefineName;
    }
    /// <summary>
    /// SetProjectSetting and SetProjectMetaData carry the same field type, SELECT_OBJECT_INFO. Only
    /// the class tells the two messages apart.
    /// </summary>
    public class UI2App_EventArgs__SetProjectSetting : UI2App_EventArgs 
    {
        public SELECT_OBJECT_INFO Params;
    }
    public class UI2App_EventArgs__SetProjectMetaData : UI2App_EventArgs 
    {
        public SELECT_OBJECT_INFO Params;
    }
    /// <summary>
    /// With no constructor, every flag starts false and fMotionFPS starts at 0 when the sender
    /// leaves them unset. A receiver cannot tell an unset flag from a deliberate false.
    /// </summary>
    public class UI2App_EventArgs__SetMotionParams : UI2App_EventArgs 
    {
        public bool bBoneIP;
        public bool bImageIP;
        public bool bLoop;
        public float fMotionFPS;
        public bool bCollisionEnable;
        public bool bDisableLastFrame;
        public bool bEnableIK;
    }
    public class UI2App_EventArgs__SetMotionName : UI2App_EventArgs 
    {
        public string strName;
    }
    /// <summary>
    /// Both fields are uint, so a negative value cannot be stored. Casting -1 to uint in an
    /// unchecked context gives 4294967295.
    /// </summary>
    public class UI2App_EventArgs__SetMotionFrame : UI2App_EventArgs
    {
        public uint FrameCount;
        public uint AddType;
    }
    public class UI2App_EventArgs__SetPartsName : UI2App_EventArgs
    {
        public string NewPartsName;
    }
    /// <summary>
    /// SetPartsBoneParams, SetPartsIKParams and SetPartsBoneMetaData share one field type,
    /// SELECT_BONE_INFO. Which part of it applies is signalled only by the class.
    /// </summary>
    public class UI2App_EventArgs__SetPartsBoneParams : UI2App_EventArgs
    {
        public SELECT_BONE_INFO BoneParams;
    }
    public class UI2App_EventArgs__SetPartsIKParams : UI2App_EventArgs 
    {
        public SELECT_BONE_INFO BoneParams;
    }
    public class UI2App_EventArgs__SetPartsBoneMetaData : UI2App_EventArgs
    {
        public SELECT_BONE_INFO BoneParams;
    }
    public class UI2App_EventArgs__SetPartsImageParams : UI2App_EventArgs 
    {
        public SELECT_IMAGE_INFO ImageParams;
    }
    public class UI2App_EventArgs__SetPartsCollisionParams : UI2App_EventArgs 
    {
        public SELECT_COLLISION_INFO CollisionParams;
    }
    public class UI2App_EventArgs__SetPartsParent : UI2App_EventArgs { }
    public class UI2App_EventArgs__PT_ToolButton : UI2App_EventArgs 
    {
        public PARTS_TREE_TOOL_BUTTON_TYPE ButtonType;
    }
    public class UI2App_EventArgs__AddParts : UI2App_EventArgs 
    {
        public bool bImage;
        public string strNewName;
    }
    public class UI2App_EventArgs__RemoveSelectItem : UI2App_EventArgs {
        public bool bRemoveChildren;
    }
    public class UI2App_EventArgs__ApplyImage : UI2App_EventArgs { }
    public class UI2App_EventArgs__AddCollision : UI2App_EventArgs 
    {
        public bool bSphere; 
    }
    public class UI2App_EventArgs__CopyParts : UI2App_EventArgs 
    {
        public bool bCopyChildren;
        public bool bCopyKeyFrame;
        public string strReplaceSrc;
        public string strReplaceDest;
    }
    public class UI2App_EventArgs__SetItemImageVisible : UI2App_EventArgs 
    {
        public uint ItemImageVisible;
    }
    /// <summary>
    /// DivX and DivY are uint, so their smallest value is 0. Nothing in this class rejects 0.
    /// </summary>
    public class UI2App_EventArgs__AddMeshedImage : UI2App_EventArgs 
    {
        public uint DivX;
        public uint DivY;
        public string NewName;
    }
    public class UI2App_EventArgs__SetPartsSelectionLock : UI2App_EventArgs 
    {
        public bool bLock;
    }
    public class UI2App_EventArgs__SetSaveHexFlag : UI2App_EventArgs 
    {
        public bool bHex;
    }
    public class UI2App_EventArgs__SetSoundVolume : UI2App_EventArgs 
    {
        public float fVolume;
    }
    public class UI2App_EventArgs__FixPartsPriority : UI2App_EventArgs { }
    public class UI2App_EventArgs__MainWindowMoved : UI2App_EventArgs 
    {
        public double X;
        public double Y;
    }
    public class UI2App_EventArgs__PressEffectSetButton : UI2App_EventArgs { }
    public class UI2App_EventArgs__PressSoundSetButton : UI2App_EventArgs { }
    public class UI2App_EventArgs__PressMotionSetButton : UI2App_EventArgs { }
    /// <summary>
    /// Assigning a List to this field stores a reference, not a copy. If the sender goes on
    /// changing aComboMotions after raising the event, the receiver sees those changes.
    /// </summary>
    public class UI2App_EventArgs__Set_MotionSet : UI2App_EventArgs 
    {
        public List<COMBO_MOTION> aComboMotions;
        public String SelectedComboMotionName;
    }
    /// <summary>
    /// The effect and sound messages use identical field layouts. aNames and aFiles are separate
    /// lists, and nothing here ties their lengths together.
    /// </summary>
    public class UI2App_EventArgs__Set_EffectParams : UI2App_EventArgs
    {
        public List<string> aNames;
        public List<string> aFiles;
        public string strExclusivePath;
    }
    public class UI2App_EventArgs__Set_SoundParams : UI2App_EventArgs 
    {
        public List<string> aNames;
        public List<string> aFiles;
        public string strExclusivePath;
    }
    public class UI2App_EventArgs__Regedit : UI2App_EventArgs 
    {
        public string ID;
        public string Code;
    }
    /// <summary>
    /// hWnd is an IntPtr, 4 bytes in a 32-bit process and 8 in a 64-bit one. UVEWindow is typed
    /// Object and needs a cast. The size and position fields are uint, so negative coordinates
    /// cannot be represented.
    /// </summary>
    public class UI2App_EventArgs__CreatedUVEWindow : UI2App_EventArgs
    {
        public Object UVEWindow;
        public IntPtr hWnd;
        public uint Width;
        public uint Height;
        public uint Left;
        public uint Top;
    }
    public class UI2App_EventArgs__ResizeUVEWindow : UI2App_EventArgs 
    {
        public uint Width;
        public uint Height;
        public uint Left;
        public uint Top;
    }
    public class UI2App_EventArgs__UVEChangeMeshedImageSelection : UI2App_EventArgs 
    {
        public string NewSelectionSpriteName;
    }
    public class UI2App_EventArgs__UpdateUVEViewSetting : UI2App_EventArgs 
    {
        public double fViewZoom;
        public double fViewPosX;
        public double fViewPosY;
    }
    public class UI2App_EventArgs__UVE_ResetUVVertices : UI2App_EventArgs { }
    public class UI2App_EventArgs__UVE_ChangeDivCount : UI2App_EventArgs 
    {
        public uint DivCount_X;
        public uint DivCount_Y;
        public uint InsertPos_X;
        public uint InsertPos_Y;
    }
    /// <summary>
    /// Value is object, so a float or uint assigned here is boxed and must be unboxed to exactly
    /// that type. For example, unboxing a boxed uint as int throws InvalidCastException.
    /// </summary>
    public class UI2App_EventArgs__UVE_SetTextValue : UI2App_EventArgs 
    {
        public uint ValueType;
        public object Value;
    }
    public class UI2App_EventArgs__UVE_SetSubMeshIPType : UI2App_EventArgs 
    {
        public int Value;
    }
    /// <summary>
    /// Carries both the current pointer position and the drag start position, along with modifier
    /// and button state. When unset, the doubles are 0 and the bools are false.
    /// </summary>
    public class UI2App_EventArgs__UVE_MouseMove : UI2App_EventArgs 
    {
        public bool bMove;
        public double MouseX;
        public double MouseY;
        public double DragBeginX;
        public double DragBeginY;
        public bool bShift;
        public bool bCtrl;
        public bool bNowDrag;
        public bool bLeftDown;
    }
    public class UI2App_EventArgs__SetMeshedImageName : UI2App_EventArgs 
    {
        public string NewMeshedImageName;
    }
    /// <summary>
    /// aWeights and aAttachedBoneNames are separate lists, and nothing in this class keeps their
    /// lengths in step.
    /// </summary>
    public class UI2App_EventArgs__ApplyMeshedImageWeightParams : UI2App_EventArgs 
    {
        public List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> aWeights;
        public List<string> aAttachedBoneNames;
    }
    public class UI2App_EventArgs__UVEBoneCellFocus : UI2App_EventArgs 
    {
        public string BoneName;
    }
    public class UI2App_EventArgs__RequestInformMeshedImageParamsForUVE : UI2App_EventArgs { }
    public class UI2App_EventArgs__ReplaceUVEImage : UI2App_EventArgs { }


    /// <summary>
    /// SpriteNames is an array, while CurrentSpriteName is a single string. Nothing here requires
    /// the current name to appear in the array, or the array to be non-null.
    /// </summary>
    public class App2UI_EventArgs__UpdateSpriteList : App2UI_EventArgs 
    {
        public string[] SpriteNames;
        public string CurrentSpriteName;
        public uint CurrentSpriteImageWidth;
        public uint CurrentSpriteImageHeight;
    }
    public class App2UI_EventArgs__InformCurrentSpriteSize : App2UI_EventArgs 
    {
        public uint CurrentSpriteImageWidth;
        public uint CurrentSpriteImageHeight;
    }
    public class App2UI_EventArgs__InformSpritePaletteProc : App2UI_EventArgs
    {
        public uint Value;
    }
    public class App2UI_EventArgs__InitializeLastPhase : App2UI_EventArgs { }
    public class App2UI_EventArgs__UpdatePartsList : App2UI_EventArgs 
    {
        public PARTS_TREE_PARAMS PartsList;

        public string strChangedNameParts_Old;
        public string strChangedNameParts_New;
    }
    public class App2UI_EventArgs__UpdateTimeTableMotionList : App2UI_EventArgs 
    {
        public List<string> aMotionNames;
        public string FocusName;
    }
    public class App2UI_EventArgs__UpdateTimeTableEditModeButton : App2UI_EventArgs 
    {
        public bool bEventMode;
    }
    public class App2UI_EventArgs__RequestChangeMotionSelection : App2UI_EventArgs 
    {
        public string MotionName;
        public bool bCancelControlChangeEvent;
    }
    public class App2UI_EventArgs__UpdateTimeTablePartsList : App2UI_EventArgs
    {
        public MOTION_PARTS_TREE_PARAMS MotionPartsList;
    }
    public class App2UI_EventArgs__ChangeMotionSelection : App2UI_EventArgs
    {
        public bool bDefaultMotion;
    }
    public class App2UI_EventArgs__UpdateTimeTableMotionInfo : App2UI_EventArgs
    {
        public MOTION_INFO MotionInfo;
    }
    public class App2UI_EventArgs__UpdateTimeTableMotionFrame : App2UI_EventArgs 
    {
        public uint MotionFrame;
        public bool bOnlyChangeFrame;
    }
    public class App2UI_EventArgs__UpdateTimeTable : App2UI_EventArgs
    {
        public UpdateTimeTableParams TimeTableParams;
    }
    /// <summary>
    /// aVertexWeights is a list of arrays, so each element can have its own length or be null.
    /// SelectItemInfo is typed Object and needs a cast, unlike the other, typed fields.
    /// </summary>
    public class App2UI_EventArgs__UpdateFocusInfo : App2UI_EventArgs 
    {
        public FOCUS_INFO FocusInfo;
        public SELECT_OBJECT_INFO SelectObjectInfo;
        public MOTION_INFO_BRIDGE SelectMotionInfo;
        public Object SelectItemInfo;
        public bool bEnableMeshedImageInfo;
        public MeshedImageElement SelectMeshedImageInfo;
        public UVEFocusElement_BoneNames AttachedBoneNames;
        public List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]> aVertexWeights;
        public bool bForcePJInfoUpdate;
    }
    /// <summary>
    /// Holds plain values for one project record. The constructor is the only code, and all it does
    /// is size the metadata arrays.
    /// </summary>
    public class PROJECT_TAG_INFO
    {
        public string Name;
        public uint Priority;
        public bool bForceSat;
        public bool bForceAA;
        public bool bForceAlpha;
        public bool bForceNoAA;
        public bool bReverseH;
        public bool bReverseV;
        public float fScale;

        public float fFps;

        public Int32[] aMetaData_IntParams;
        public float[] aMetaData_FloatParams;
        public string MetaData_StringParams;

        /// <summary>
        /// Allocates eight-element arrays filled with zero, with valid indices 0 to 7; index 8
        /// throws IndexOutOfRangeException. Name and MetaData_StringParams stay null because
        /// nothing assigns them. The arrays are public fields, so later code can replace either
        /// with one of another length, or with null.
        /// </summary>
        public PROJECT_TAG_INFO()
        {
            this.aMetaData_IntParams = new Int32[8];
            this.aMetaData_FloatParams = new float[8];
        }

    }
    /// <summary>
    /// There is no constructor, so MotionName starts null, MotionFrameCount and MotionFPSScale
    /// start at 0, and every flag starts false.
    /// </summary>
    public class MOTION_TAG_INFO
    {
        public string MotionName;
        public uint MotionFrameCount;

        public bool Check_Motion_Bone_SPIP;
        public bool Check_Motion_Image_SPIP;
        public bool Check_Motion_Loop;
        public float MotionFPSScale;
        public bool Check_Motion_Collision_Enable;
        public bool Check_Motion_Disable_Last_Frame;
        public bool Check_Motion_Enable_IK;
    }
    public class BONE_TAG_INFO
    {
        public string Name;
        public string ParentName;
        public float MoveX;
        public float MoveY;
        public float Rotation;
        public float BoneLength;
        public uint BoneWidth;
        public bool bFloatBone;
        public bool bCollisionEnable_Parts;
        public bool bCollisionEnable_KeyframeParts;
        public bool bDisableKeyFrame;

        public bool bIKEnable;
        public bool bIKLimitBoneRotate;
        public bool bIKVariableBoneLength;
        public float fIKLimitRotateP;
        public float fIKLimitRotateM;
        public float fIKLimitBoneLengthMin;
        public float fIKLimitBoneLengthMax;
        public float fIKWeight;

        public Int32[] aMetaData_IntParams;
        public float[] aMetaData_FloatParams;
        public string MetaData_StringParams;


        /// <summary>
        /// Sizes the arrays as the project record does, with eight int slots and eight float slots.
        /// Both record types therefore index metadata from 0 to 7.
        /// </summary>
        public BONE_TAG_INFO() 
        {
            this.aMetaData_IntParams = new Int32[8];
            this.aMetaData_FloatParams = new float[8];
        }
    }
    /// <summary>
    /// There are no metadata arrays and no constructor, so every field starts at its default:
    /// Priority and Color 0, bVisible false and ImageName null.
    /// </summary>
    public class IMAGE_TAG_INFO
    {
        public string ImageName;
        public float MoveX;
        public float MoveY;
        public float ScaleX;
        public float ScaleY;
        public float Rotation;
        public uint Priority;
        public uint Color;
        public bool bVisible;

        public bool bAutoAnimation;
        public uint AnimationFrame;
        public bool AnimationIP;

        public bool bSatulation;
        public bool bAA;
        public bool bReverseH;
        public bool bReverseV;

        public bool bAnimation;
        public uint AnimationXStep;
        public uint AnimationYStep;
        public uint AnimationMaxFrame;

        public float fAnimation_TimePerFrame;

        public bool bMatrixAnimation;
        public uint MatrixAnimationRow;
    }
    public class COLLISION_TAG_INFO
    {
        public bool bCapsule;
        public float fBeginX;
        public float fBeginY;
        public float fEndX;
        public float fEndY;
        public float fRadius;
        public bool bEnable;
        public bool bEnable_Keyframe;


        public Int32[] aMetaData_IntParams;
        public float[] aMetaData_FloatParams;

        /// <summary>
        /// Only two slots each here, indices 0 and 1, unlike the eight in the project and bone
        /// records. A loop to 8 that works on those records throws on a collision record.
        /// </summary>
        public COLLISION_TAG_INFO() 
        {
            this.aMetaData_IntParams = new Int32[2];
            this.aMetaData_FloatParams = new float[2];
        }
    }
    public class App2UI_EventArgs__SPPAnimationControlUpdate : App2UI_EventArgs
    {
        public bool bAnimation;
        public uint FrameCount;
        public uint XStep;
        public uint YStep;
        public bool bSat;
        public bool bAA;
        public bool bReverseH;
        public bool bReverseV;
        public double fFrameTime;
        public bool bMatrixAnimation;
        public uint MatrixAnimationRow;
    }
    public class App2UI_EventArgs__UpdateHistoryLabels : App2UI_EventArgs 
    {
        public List<string> aLabels;
    }
    public class App2UI_EventArgs__UpdateClipboardLabel : App2UI_EventArgs 
    {
        public string Label;
    }
    public class App2UI_EventArgs__SaveFailed : App2UI_EventArgs { }
    public class App2UI_EventArgs__AppEngineInitialized : App2UI_EventArgs { }
    public class App2UI_EventArgs__AppEngineReleased : App2UI_EventArgs { }
    /// <summary>
    /// These are three independent flags. A new instance with nothing set has bLock, bHideTitle and
    /// bActivateMainWindow all false.
    /// </summary>
    public class App2UI_EventArgs__AllWindowLock : App2UI_EventArgs 
    {
        public bool bLock;
        public bool bHideTitle;
        public bool bActivateMainWindow;
    }
    public class App2UI_EventArgs__RecoverKeyboardFocus : App2UI_EventArgs { }
    public class App2UI_EventArgs__UpdateBoneMetrices : App2UI_EventArgs 
    {
        public string strInfo;
    }
    public class App2UI_EventArgs__RequestCloseByEngine : App2UI_EventArgs { }
    /// <summary>
    /// ExclusizeFile is a single string, while aCommonNames and aCommonFiles are two lists whose
    /// lengths nothing here ties together.
    /// </summary>
    public class App2UI_EventArgs__OpenEffectSetDialog : App2UI_EventArgs 
    { 
        public string ExclusizeFile;
        public List<string> aCommonNames;
        public List<string> aCommonFiles;
    }
    public class App2UI_EventArgs__OpenSoundSetDialog : App2UI_EventArgs 
    {
        public string ExclusizeFile;
        public List<string> aCommonNames;
        public List<string> aCommonFiles;
    }
    public class App2UI_EventArgs__OpenMotionSetDialog : App2UI_EventArgs 
    {
        public List<COMBO_MOTION> aComboMotions;
        public List<string> aMotionNames;
        public string CurrentComboMotionName;
    }
    public class App2UI_EventArgs__UpdateComboMotionSelector : App2UI_EventArgs 
    {
        public string[] aComboMotionNames;
        public string CurrentComboMotionName;
    }
    public class App2UI_EventArgs__InformUVEFocusParams : App2UI_EventArgs
    {
        public UVEFocusElement FocusParams;
    }
    public class App2UI_EventArgs__UpdateUVEPartsList : App2UI_EventArgs 
    {
        public MOTION_PARTS_TREE_PARAMS MotionPartsList;
    }
    public class App2UI_EventArgs__SetViewParamsByAppInterface : App2UI_EventArgs 
    {
        public float ViewPosX;
        public float ViewPosY;
        public float ViewZoom;
    }
    public class App2UI_EventArgs__RequestCursor : App2UI_EventArgs 
    {
        public uint CursorType;
    }
    /// <summary>
    /// FocusFrame is a uint and fZoomValue is a float with no bounds enforced. ChangeMotionName and
    /// strCurrentEvent stay null unless the sender sets them, so a receiver must handle null.
    /// </summary>
    public class App2UI_EventArgs__TT_TimelyParams : App2UI_EventArgs 
    {
        public uint FocusFrame;
        public float fZoomValue;
        public bool bEnableClipboardRect;
        public bool bFocusSelectedRect;
        public bool bRequestChangeMotion;
        public bool bCurrentMotionIsDefault;
        public string ChangeMotionName;
        public bool bFocusTimeLine;

        public bool bMotionPalying;

        public string strCurrentEvent;
    }
}
