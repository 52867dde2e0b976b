/*
 * Passes editing requests from callers on any thread to a worker thread that drives the native
 * engine object m_pGMCMT_Interface. Each Post_ method copies its arguments into a new EditCommand
 * subclass, enqueues it on m_Queue under m_QueueLock and signals m_eventQueue. Each Do_ method
 * takes the same command type and applies it to the engine, mostly under m_DataBuffer_AppData and
 * only once a successful Do_Initialize has set m_bFeaturesEnabled. m_pStateHandler works as a
 * small state machine: State_Running is the idle state, some Do_ methods act only while it is
 * current, and Do_ChangeSpriteSelection swaps in another handler. The IsEqual and Copy pairs
 * compare and copy engine record types field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Interop;
using System.IO;

namespace RENMETEC
{
    internal partial class GMCMTInterface
    {
        /// <summary>
        /// Compares two focus records field by field. Strings use value equality, but floats use
        /// exact ==, so a record with a NaN coordinate never equals anything, not even a copy of
        /// itself.
        /// </summary>
        private bool IsEqual(FOCUS_INFO left, FOCUS_INFO right)
        {
            return (left.strFocusPartsName == right.strFocusPartsName) && (left.fMousePosX_AtSP == right.fMousePosX_AtSP) && (left.fMousePosY_AtSP == right.fMousePosY_AtSP) && (left.fDragBeginPosX_AtSP == right.fDragBeginPosX_AtSP) && (left.fDragBeginPosY_AtSP == right.fDragBeginPosY_AtSP) && (left.fMousePosX_AtParts == right.fMousePosX_AtParts) && (left.fMousePosY_AtParts == right.fMousePosY_AtParts) && (left.fDragBeginPosX_AtParts == right.fDragBeginPosX_AtParts) && (left.fDragBeginPosY_AtParts == right.fDragBeginPosY_AtParts) && (left.FocusPartsType == right.FocusPartsType) && (left.FocusPartsCollisionIndex == right.FocusPartsCollisionIndex) && (left.bNewSelect == right.bNewSelect);
        }
        /// <summary>
        /// Both records are passed by ref so the copy is written into the caller's own target
        /// variable.
        /// </summary>
        private void Copy(ref FOCUS_INFO target, ref FOCUS_INFO source)
        {
            // This guarantees the target never ends up with a null name. If the source name is
            // null, the target keeps whatever name it already had, or "" if it had none.
            if (target.strFocusPartsName == null)
                target.strFocusPartsName = "";
            // string.Copy produces a separate string instance with the same characters, so the
            // target does not share the source's reference.
            if (source.strFocusPartsName != null)
                target.strFocusPartsName = string.Copy(source.strFocusPartsName);
            target.fMousePosX_AtSP = source.fMousePosX_AtSP;
            target.fMousePosY_AtSP = source.fMousePosY_AtSP;
            target.fDragBeginPosX_AtSP = source.fDragBeginPosX_AtSP;
            target.fDragBeginPosY_AtSP = source.fDragBeginPosY_AtSP;
            target.fMousePosX_AtParts = source.fMousePosX_AtParts;
            target.fMousePosY_AtParts = source.fMousePosY_AtParts;
            target.fDragBeginPosX_AtParts = source.fDragBeginPosX_AtParts;
            target.fDragBeginPosY_AtParts = source.fDragBeginPosY_AtParts;
            target.FocusPartsType = source.FocusPartsType;
            target.FocusPartsCollisionIndex = source.FocusPartsCollisionIndex;
            target.bNewSelect = source.bNewSelect;
        }
        /// <summary>
        /// SequenceEqual throws ArgumentNullException if either record's metadata array is null, so
        /// both sides must have their int and float arrays set before comparing. Arrays match only
        /// when they have the same length and the same elements in order.
        /// </summary>
        private bool IsEqual(SELECT_OBJECT_INFO left, SELECT_OBJECT_INFO right)
        {
            return (left.strDefineName == right.strDefineName) && (left.Priority == right.Priority) && (left.bForceSat == right.bForceSat) && (left.bForceAlpha == right.bForceAlpha) && (left.bForceAA == right.bForceAA) && (left.bForceNoAA == right.bForceNoAA) && (left.bReverseH == right.bReverseH) && (left.bReverseV == right.bReverseV) && (left.fScale == right.fScale) && (left.fFps == right.fFps) && Enumerable.SequenceEqual(left.aMetaData_IntParams, right.aMetaData_IntParams) && Enumerable.SequenceEqual(left.afMetaData_FloatParams, right.afMetaData_FloatParams) && (left.MetaData_StringParams == right.MetaData_StringParams);
        }
        /// <summary>
        /// Fills the target with the source's values. A missing target string or array is created
        /// first, so the copy works on a default-initialised target.
        /// </summary>
        private void Copy(ref SELECT_OBJECT_INFO target, ref SELECT_OBJECT_INFO source)
        {
            if (target.strDefineName == null)
                target.strDefineName = "";
            if (source.strDefineName != null)
                target.strDefineName = string.Copy(source.strDefineName);
            target.Priority = source.Priority;
            target.bForceSat = source.bForceSat;
            target.bForceAlpha = source.bForceAlpha;
            target.bForceAA = source.bForceAA;
            target.bForceNoAA = source.bForceNoAA;
            target.bReverseH = source.bReverseH;
            target.bReverseV = source.bReverseV;
            target.fScale = source.fScale;
            target.fFps = source.fFps;
            // A null target array gets 8 slots before the copy. If the source array is longer than
            // the target, Array.CopyTo throws ArgumentException. A shorter source only overwrites
            // the leading slots: 3 source ints copied into an 8-slot target replace indices 0–2,
            // and indices 3–7 keep their old values.
            if (target.aMetaData_IntParams == null)
                target.aMetaData_IntParams = new int[8];
            // A null source array leaves the target array as it was, so no data is cleared.
            if (source.aMetaData_IntParams != null)
                source.aMetaData_IntParams.CopyTo(target.aMetaData_IntParams, 0);
            if (target.afMetaData_FloatParams == null)
                target.afMetaData_FloatParams = new float[8];
            if (source.afMetaData_FloatParams != null)
                source.afMetaData_FloatParams.CopyTo(target.afMetaData_FloatParams, 0);
            if (target.MetaData_StringParams == null)
                target.MetaData_StringParams = "";
            if (source.MetaData_StringParams != null)
                target.MetaData_StringParams = string.Copy(source.MetaData_StringParams);
        }
        /// <summary>
        /// Same comparison rules as the object record: exact float equality, value equality for
        /// strings, and non-null metadata arrays on both sides for SequenceEqual.
        /// </summary>
        private bool IsEqual(SELECT_BONE_INFO left, SELECT_BONE_INFO right)
        {
            return (left.strName == right.strName) && (left.strParentName == right.strParentName) && (left.fMoveX == right.fMoveX) && (left.fMoveY == right.fMoveY) && (left.fRotation == right.fRotation) && (left.fBoneLength == right.fBoneLength) && (left.BoneWidth == right.BoneWidth) && (left.bFloatBone == right.bFloatBone) && (left.bCollisionEnable_Parts == right.bCollisionEnable_Parts) && (left.bCollisionEnable_KeyframeParts == right.bCollisionEnable_KeyframeParts) && (left.bDisableKeyFrame == right.bDisableKeyFrame) && (left.bIKEnable == right.bIKEnable) && (left.bIKLimitBoneRotate == right.bIKLimitBoneRotate) && (left.bIKVariableBoneLength == right.bIKVariableBoneLength) && (left.fIKLimitRotateP == right.fIKLimitRotateP) && (left.fIKLimitRotateM == right.fIKLimitRotateM) && (left.fIKLimitBoneLengthMin == right.fIKLimitBoneLengthMin) && (left.fIKLimitBoneLengthMax == right.fIKLimitBoneLengthMax) && (left.fIKWeight == right.fIKWeight) && Enumerable.SequenceEqual(left.aMetaData_IntParams, right.aMetaData_IntParams) && Enumerable.SequenceEqual(left.afMetaData_FloatParams, right.afMetaData_FloatParams) && (left.MetaData_StringParams == right.MetaData_StringParams);
        }
        /// <summary>
        /// Bone names and parent names follow the null rule used for other strings: the target gets
        /// "" when it has none, and is overwritten only when the source has a value.
        /// </summary>
        private void Copy(ref SELECT_BONE_INFO target, ref SELECT_BONE_INFO source)
        {
            if (target.strName == null)
                target.strName = "";
            if (source.strName != null)
                target.strName = string.Copy(source.strName);
            if (target.strParentName == null)
                target.strParentName = "";
            if (source.strParentName != null)
                target.strParentName = string.Copy(source.strParentName);
            target.fMoveX = source.fMoveX;
            target.fMoveY = source.fMoveY;
            target.fRotation = source.fRotation;
            target.fBoneLength = source.fBoneLength;
            target.BoneWidth = source.BoneWidth;
            target.bFloatBone = source.bFloatBone;
            target.bCollisionEnable_Parts = source.bCollisionEnable_Parts;
            target.bCollisionEnable_KeyframeParts = source.bCollisionEnable_KeyframeParts;
            target.bDisableKeyFrame = source.bDisableKeyFrame;
            target.bIKEnable = source.bIKEnable;
            target.bIKLimitBoneRotate = source.bIKLimitBoneRotate;
            target.bIKVariableBoneLength = source.bIKVariableBoneLength;
            target.fIKLimitRotateP = source.fIKLimitRotateP;
            target.fIKLimitRotateM = source.fIKLimitRotateM;
            target.fIKLimitBoneLengthMin = source.fIKLimitBoneLengthMin;
            target.fIKLimitBoneLengthMax = source.fIKLimitBoneLengthMax;
            target.fIKWeight = source.fIKWeight;
            if (target.aMetaData_IntParams == null)
                target.aMetaData_IntParams = new int[8];
            if (source.aMetaData_IntParams != null)
                source.aMetaData_IntParams.CopyTo(target.aMetaData_IntParams, 0);
            if (target.afMetaData_FloatParams == null)
                target.afMetaData_FloatParams = new float[8];
            if (source.afMetaData_FloatParams != null)
                source.afMetaData_FloatParams.CopyTo(target.afMetaData_FloatParams, 0);
            if (target.MetaData_StringParams == null)
                target.MetaData_StringParams = "";
            if (source.MetaData_StringParams != null)
                target.MetaData_StringParams = string.Copy(source.MetaData_StringParams);
        }
        /// <summary>
        /// This record has no metadata arrays, so null fields cannot make the comparison throw.
        /// </summary>
        private bool IsEqual(SELECT_IMAGE_INFO left, SELECT_IMAGE_INFO right)
        {
            return (left.strImageName == right.strImageName) && (left.fMoveX == right.fMoveX) && (left.fMoveY == right.fMoveY) && (left.fScaleX == right.fScaleX) && (left.fScaleY == right.fScaleY) && (left.fRotation == right.fRotation) && (left.Priority == right.Priority) && (left.Color == right.Color) && (left.bVisible == right.bVisible) && (left.bAutoAnimation == right.bAutoAnimation) && (left.AnimationFrame == right.AnimationFrame) && (left.AnimationIP == right.AnimationIP) && (left.bSatulation == right.bSatulation) && (left.bAA == right.bAA) && (left.bReverseH == right.bReverseH) && (left.bReverseV == right.bReverseV) && (left.bAnimation == right.bAnimation) && (left.AnimationXStep == right.AnimationXStep) && (left.AnimationYStep == right.AnimationYStep) && (left.AnimationMaxFrame == right.AnimationMaxFrame) && (left.fAnimation_TimePerFrame == right.fAnimation_TimePerFrame);
        }
        /// <summary>
        /// Only the image name needs null handling. Every other field is assigned directly.
        /// </summary>
        private void Copy(ref SELECT_IMAGE_INFO target, ref SELECT_IMAGE_INFO source)
        {
            if (target.strImageName == null)
                target.strImageName = "";
            if (source.strImageName != null)
                target.strImageName = string.Copy(source.strImageName);
            target.fMoveX = source.fMoveX;
            target.fMoveY = source.fMoveY;
            target.fScaleX = source.fScaleX;
            target.fScaleY = source.fScaleY;
            target.fRotation = source.fRotation;
            target.Priority = source.Priority;
            target.Color = source.Color;
            target.bVisible = source.bVisible;
            target.bAutoAnimation = source.bAutoAnimation;
            target.AnimationFrame = source.AnimationFrame;
            target.AnimationIP = source.AnimationIP;
            target.bSatulation = source.bSatulation;
            target.bAA = source.bAA;
            target.bReverseH = source.bReverseH;
            target.bReverseV = source.bReverseV;
            target.bAnimation = source.bAnimation;
            target.AnimationXStep = source.AnimationXStep;
            target.AnimationYStep = source.AnimationYStep;
            target.AnimationMaxFrame = source.AnimationMaxFrame;
            target.fAnimation_TimePerFrame = source.fAnimation_TimePerFrame;
        }
        /// <summary>
        /// The collision record has no strings. Its metadata arrays must still be non-null on both
        /// sides, because SequenceEqual throws on null.
        /// </summary>
        private bool IsEqual(SELECT_COLLISION_INFO left, SELECT_COLLISION_INFO right)
        {
            return (left.bCapsule == right.bCapsule) && (left.fBeginX == right.fBeginX) && (left.fBeginY == right.fBeginY) && (left.fEndX == right.fEndX) && (left.fEndY == right.fEndY) && (left.fRadius == right.fRadius) && (left.bEnable == right.bEnable) && (left.bEnable_Keyframe == right.bEnable_Keyframe) && Enumerable.SequenceEqual(left.aMetaData_IntParams, right.aMetaData_IntParams) && Enumerable.SequenceEqual(left.afMetaData_FloatParams, right.afMetaData_FloatParams);
        }
        /// <summary>
        /// The metadata arrays use the same rules as the other Copy overloads: a null target is
        /// given 8 slots, and a longer source throws.
        /// </summary>
        private void Copy(ref SELECT_COLLISION_INFO target, ref SELECT_COLLISION_INFO source)
        {
            target.bCapsule = source.bCapsule;
            target.fBeginX = source.fBeginX;
            target.fBeginY = source.fBeginY;
            target.fEndX = source.fEndX;
            target.fEndY = source.fEndY;
            target.fRadius = source.fRadius;
            target.bEnable = source.bEnable;
            target.bEnable_Keyframe = source.bEnable_Keyframe;
            if (target.aMetaData_IntParams == null)
                target.aMetaData_IntParams = new int[8];
            if (source.aMetaData_IntParams != null)
                source.aMetaData_IntParams.CopyTo(target.aMetaData_IntParams, 0);
            if (target.afMetaData_FloatParams == null)
                target.afMetaData_FloatParams = new float[8];
            if (source.afMetaData_FloatParams != null)
                source.afMetaData_FloatParams.CopyTo(target.afMetaData_FloatParams, 0);
        }
        /// <summary>
        /// PartsCount is compared as a single number, so two motions with equal counts compare
        /// equal here even if their parts differ.
        /// </summary>
        private bool IsEqual(MOTION_INFO_BRIDGE left, MOTION_INFO_BRIDGE right)
        {
            return (left.strMotionName == right.strMotionName) && (left.MaxFrame == right.MaxFrame) && (left.CurrentFrame == right.CurrentFrame) && (left.bSplineMove_Bone == right.bSplineMove_Bone) && (left.bSplineMove_Image == right.bSplineMove_Image) && (left.bLoop == right.bLoop) && (left.fFPSScale == right.fFPSScale) && (left.bCollisionEnable == right.bCollisionEnable) && (left.bDisableLastFrame == right.bDisableLastFrame) && (left.PartsCount == right.PartsCount);
        }
        /// <summary>
        /// Copies the motion header fields only. The motion name follows the usual null-string
        /// rule.
        /// </summary>
        private void Copy(ref MOTION_INFO_BRIDGE target, ref MOTION_INFO_BRIDGE source)
        {
            if (target.strMotionName == null)
                target.strMotionName = "";
            if (source.strMotionName != null)
                target.strMotionName = string.Copy(source.strMotionName);
            target.MaxFrame = source.MaxFrame;
            target.CurrentFrame = source.CurrentFrame;
            target.bSplineMove_Bone = source.bSplineMove_Bone;
            target.bSplineMove_Image = source.bSplineMove_Image;
            target.bLoop = source.bLoop;
            target.fFPSScale = source.fFPSScale;
            target.bCollisionEnable = source.bCollisionEnable;
            target.bDisableLastFrame = source.bDisableLastFrame;
            target.PartsCount = source.PartsCount;
        }
        /// <summary>
        /// Empty on purpose: it marks the idle state. Delegates compare equal when they wrap the
        /// same method on the same target, so `m_pStateHandler != new StateHandler(State_Running)`
        /// is true exactly when some other handler has been installed.
        /// </summary>
        private void State_Running()
        {

        }

        /// <summary>
        /// The engine object every Do_ method calls. Calls are guarded by m_bFeaturesEnabled, apart
        /// from those that check only the state handler.
        /// </summary>
        private GMCMTI.CGMCMT_Interface m_pGMCMT_Interface;
        private Thread m_Thread;
        /// <summary>
        /// m_eventQueue is set after each enqueue to tell the worker there is work. m_eventQuit and
        /// m_eventFinished are created unsignaled in the constructor.
        /// </summary>
        private ManualResetEvent m_eventQueue, m_eventQuit, m_eventFinished;
        /// <summary>
        /// Commands posted by Post_ methods. It is guarded by m_QueueLock in every Post_ method.
        /// </summary>
        private Queue<EditCommand> m_Queue;
        /// <summary>
        /// A second queue that ClearQueues also empties.
        /// </summary>
        private Queue<EditCommand> m_ProcQueue;
        /// <summary>
        /// m_bFeaturesEnabled becomes true only after Initialize returns 0 and the follow-up
        /// settings are applied, and false again in ReleaseEngine. Reads and writes happen under
        /// m_DataBuffer_AppData.
        /// </summary>
        private bool m_bFeaturesEnabled, m_bReleased;
        /// <summary>
        /// The folder containing the running executable, computed once in the constructor.
        /// </summary>
        private string m_ExeDirectory;
        /// <summary>
        /// m_QueueLock serialises access to m_Queue. m_DataBuffer_AppData is the lock held around
        /// engine initialisation, release and most engine calls.
        /// </summary>
        private object m_QueueLock, m_DataBuffer_AppData;
        /// <summary>
        /// The current state handler. It starts as State_Running and is replaced while a multi-step
        /// operation such as a sprite selection change is in progress.
        /// </summary>
        private StateHandler m_pStateHandler;
        private EditCommand24 m_ViewSetting;
        private EditCommand25 m_MouseMove;
        private EditCommand26 m_pOnRenderHandler;
        private int 描画カウンタ;
        private EditCommand80 m_UVEViewSetting;
        private EditCommand87 m_UVEMouseMove;
        /// <summary>
        /// All three IDs start at ulong.MaxValue in the constructor.
        /// </summary>
        private ulong m_HistoryNextID, m_HistoryCurrentID, m_ClipboardID;
        private CommandHolder1 m_CommandHolder1;
        private BMPExpProgress m_BMPExpProgress;
        private CommandHolder2 m_CommandHolder2;
        private CommandHolder3 m_CommandHolder3;
        private CommandHolder4 m_CommandHolder4;
        private CommandHolder5 m_CommandHolder5;
        private CommandHolder6 m_CommandHolder6;
        private CommandHolder7 m_CommandHolder7;
        private CommandHolder8 m_CommandHolder8;

        /// <summary>
        /// Static, so these comparisons are shared by every instance of the interface.
        /// </summary>
        static Comparison<PARTS_TREE_PARAMS_ELEMENT> m_PartsElementComparison;
        static Comparison<MOTION_PARTS_TREE_ELEMENT> m_MotionPartsElementComparison;

        /// <summary>
        /// Sets up the locks, queues and events before any thread exists, so Post_ methods can be
        /// called as soon as the object is built.
        /// </summary>
        public GMCMTInterface()
        {
            this.m_QueueLock = new Object();
            this.m_DataBuffer_AppData = new Object();
            // ulong.MaxValue is the starting value for the history and clipboard IDs.
            this.m_HistoryNextID = ulong.MaxValue;
            this.m_HistoryCurrentID = ulong.MaxValue;
            this.m_ClipboardID = ulong.MaxValue;

            this.m_Queue = new Queue<EditCommand>();
            this.m_Queue.Clear();

            this.m_ProcQueue = new Queue<EditCommand>();
            this.m_ProcQueue.Clear();

            this.m_bFeaturesEnabled = false;
            this.m_bReleased = false;

            // ManualResetEvent stays signaled until it is reset, so one Set can cover several
            // commands enqueued before the worker wakes.
            this.m_eventQueue = new ManualResetEvent(false);
            this.m_eventQueue.Reset();
            this.m_eventQuit = new ManualResetEvent(false);
            this.m_eventQuit.Reset();
            this.m_eventFinished = new ManualResetEvent(false);
            this.m_eventFinished.Reset();
            this.m_ViewSetting = null;

            // Starts in the idle state, so Do_ methods that require State_Running accept commands
            // right away. The executable folder is then taken from the first command-line
            // argument, made absolute against the current directory, and reduced to its directory
            // name.
            this.m_pStateHandler = new StateHandler(State_Running);

            // 実行ファイルパス. 
            string exeFullName = Environment.GetCommandLineArgs()[0];

            // 実行ファイルの絶対パス. 
            string exeFullPath = Path.GetFullPath(exeFullName);

            // フォルダ名. 
            this.m_ExeDirectory = Path.GetDirectoryName(exeFullPath);
        }

        ~GMCMTInterface()
        {
        }

        /// <summary>
        /// Each call creates and starts a new thread running ThreadProc and overwrites m_Thread. It
        /// is started as STA because it calls into WPF, and WPF objects need a single-threaded
        /// apartment.
        /// </summary>
        public void StartThread()
        {
            this.m_Thread = new Thread(new ThreadStart(this.ThreadProc));
            this.m_Thread.SetApartmentState(ApartmentState.STA);
            this.m_Thread.Start();
        }

        /// <summary>
        /// Empties both queues. Commands removed here are never passed to their Do_ method.
        /// </summary>
        public void ClearQueues()
        {
            this.m_Queue.Clear();
            this.m_ProcQueue.Clear();
        }

        // Initialize
        public void Post_Initialize(
        IntPtr value1, IntPtr value2, IntPtr value3, IntPtr value4, IntPtr value5, uint value6, uint value7, uint value8, uint value9, uint value10, uint value11, uint value12, uint value13, uint value14, uint value15, uint value16, uint value17, uint value18, uint value19, uint value20, uint value21, uint value22, uint value23, uint value24, uint value25, bool value26, bool value27, uint value28)
        {
            // Passing bLockWasTaken by ref to Monitor.Enter means the finally block releases the
            // lock only if it was actually acquired, even if an exception is thrown during Enter.
            EditCommand0 request;
            bool bLockWasTaken = false;
            try
            {
                Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand0();
                request.Handle1 = value1;
                request.Handle2 = value2;
                request.Handle3 = value3;
                request.Handle4 = value4;
                request.Handle5 = value5;
                request.Number1 = value6;
                request.Number2 = value7;
                request.Number3 = value8;
                request.Number4 = value9;
                request.Number5 = value10;
                request.Number6 = value11;
                request.Number7 = value12;
                request.Number8 = value13;
                request.Number9 = value14;
                request.Number10 = value15;
                request.Number11 = value16;
                request.Number12 = value17;
                // The assignments are out of order, but each valueN goes to Number(N−5)
                // throughout; for example value20 goes to Number15 and value23 to Number18.
                // value28 goes to Number21. Do_Initialize passes Number1–Number20 to the engine in
                // that order.
                request.Number15 = value20;
                request.Number16 = value21;
                request.Number13 = value18;
                request.Number14 = value19;
                request.Number19 = value24;
                request.Number20 = value25;
                request.Number17 = value22;
                request.Number18 = value23;
                request.Flag1 = value26;
                request.Flag2 = value27;
                request.Number21 = value28;

                // Enqueueing and signalling happen inside the same lock, so the worker cannot see
                // the event set before the command is in the queue.
                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_QueueLock);
            }
        }

        /// <summary>
        /// Runs under m_DataBuffer_AppData and returns the engine's Initialize result, where 0
        /// means success. Every Properties key it reads must exist and hold exactly the unboxed
        /// type: a missing key unboxes null and throws NullReferenceException, and an int stored
        /// where uint is read throws InvalidCastException.
        /// </summary>
        private int Do_Initialize(EditCommand0 request)
        {
            int result = 0;
            uint textureMaxSize;
            bool saveHexFlag;
            bool verboseLog;
            float sliderRatio;
            bool ignoreNumberedPng;
            uint soundChannelCount;
            int revisionNumber;
            bool autoSave;
            uint autoSaveStep;
            uint autoSaveKeepCount;
            uint maxTextureSize;
            float soundVolume;
            bool soundOn;
            bool bLockWasTaken = false;
            try
            {
                Monitor.Enter(this.m_DataBuffer_AppData, ref bLockWasTaken);
                // A second initialise without a Release in between throws, and the finally block
                // still releases the lock.
                if (this.m_bFeaturesEnabled)
                    throw new Exception("Engine is already initialized");
                bool reverse_y = (bool)(System.Windows.Application.Current.Properties["REVERSE_Y"]);
                bool reverse_rotation = (bool)(System.Windows.Application.Current.Properties["REVERSE_ROTATION"]);
                textureMaxSize = (uint)(System.Windows.Application.Current.Properties["TEXTURE_MAX_SIZE"]);
                saveHexFlag = (bool)(System.Windows.Application.Current.Properties["IMAGE_COLOR_WRITE_HEX"]);
                verboseLog = (bool)(System.Windows.Application.Current.Properties["VERBOSE_LOG"]);
                sliderRatio = (float)(System.Windows.Application.Current.Properties["TT_SLIDER_RATIO"]);
                ignoreNumberedPng = (bool)(System.Windows.Application.Current.Properties["IGNORE_NUMBERED_PNG"]);
                soundChannelCount = (uint)(System.Windows.Application.Current.Properties["SOUND_CHANNEL_COUNT"]);

                // Arguments run in this order: the five handles, Number1–Number20, the texture
                // size and sound channel count from application properties, the two flags,
                // Number21, then the logging, slider-ratio and PNG options.
                result = this.m_pGMCMT_Interface.Initialize(request.Handle1, request.Handle2, request.Handle3, request.Handle4, request.Handle5, request.Number1, request.Number2, request.Number3, request.Number4, request.Number5, request.Number6, request.Number7, request.Number8, request.Number9, request.Number10, request.Number11, request.Number12, request.Number13, request.Number14, request.Number15, request.Number16, request.Number17, request.Number18, request.Number19, request.Number20, textureMaxSize, soundChannelCount, request.Flag1, request.Flag2, request.Number21, verboseLog, sliderRatio, ignoreNumberedPng);
                // The follow-up settings apply only after success. On a non-zero result,
                // m_bFeaturesEnabled stays false, so later Do_ methods skip the engine and
                // Initialize can be posted again.
                if (result == 0)
                {
                    this.m_pGMCMT_Interface.SetSaveHexFlag(saveHexFlag);
                    revisionNumber = this.m_pGMCMT_Interface.GetRevisionNumber();
                    // Publishes the engine revision number and, below, the GPU texture limit into
                    // application properties, so other parts of the app can read them after
                    // initialisation.
                    System.Windows.Application.Current.Properties["REV_NUM"] = revisionNumber;
                    autoSave = (bool)(System.Windows.Application.Current.Properties["AUTO_SAVE"]);
                    autoSaveStep = (uint)(System.Windows.Application.Current.Properties["AUTO_SAVE_STEP"]);
                    autoSaveKeepCount = (uint)(System.Windows.Application.Current.Properties["AUTO_SAVE_KEEP_COUNT"]);
                    this.m_pGMCMT_Interface.SetAutoSaveState(autoSave, autoSaveStep, autoSaveKeepCount);
                    maxTextureSize = m_pGMCMT_Interface.GetMaxTextureSize();
                    System.Windows.Application.Current.Properties["TEXTURE_MAX_SIZE_AT_GPU"] = maxTextureSize;
                    soundVolume = (float)(System.Windows.Application.Current.Properties["SOUND_VOLUME"]);
                    this.m_pGMCMT_Interface.SetMasterVolume(soundVolume);
                    soundOn = (bool)(System.Windows.Application.Current.Properties["SOUND_ON"]);
                    this.m_pGMCMT_Interface.SetSoundOnOff(soundOn);
                    // The flag is set last, so the enabled state is not visible until every
                    // setting above has been applied.
                    this.m_bFeaturesEnabled = true;
                }
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_DataBuffer_AppData);
            }
            return result;
        }

        /// <summary>
        /// Release carries no data. The command type alone identifies it.
        /// </summary>
        public void Post_Release()
        {
            EditCommand1 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand1();
                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) System.Threading.Monitor.Exit(this.m_QueueLock);
            }
        }


        /// <summary>
        /// Runs under m_DataBuffer_AppData. It throws if the engine was never initialised or is
        /// already released, so Release must follow a successful Initialize.
        /// </summary>
        private void ReleaseEngine()
        {
            bool bLockWasTaken = false;
            try
            {
                Monitor.Enter(this.m_DataBuffer_AppData, ref bLockWasTaken);
                if (!this.m_bFeaturesEnabled)
                    throw new Exception("Engine is not initialized");
                // The engine is released and the flag cleared before the windows are notified, so
                // any Do_ method that runs afterwards sees the engine as unavailable.
                this.m_pGMCMT_Interface.Release();
                this.m_bFeaturesEnabled = false;

                App app;
                app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
                // Gets the App from the APP_INSTANCE property and calls Send__AllWindowLock with
                // fixed arguments.
                app.Send__AllWindowLock(true, true, false, false);
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_DataBuffer_AppData);
            }
        }

        /// <summary>
        /// The twenty layout and font values map in parameter order to Number1–Number20. For
        /// example, previewXBottom becomes Number9 and paramFontStyle becomes Number20.
        /// </summary>
        public void Post_ResizeWindows(uint winX, uint winY, uint winW, uint winH, uint previewX, uint previewY, uint previewW, uint previewH, uint previewXBottom, uint previewYBottom, uint previewWBottom, uint previewHBottom, uint ctrlFontSize, uint partsFontSize, uint keyFontSize, uint paramFontSize, uint ctrlFontStyle, uint partsFontStyle, uint keyFontStyle, uint paramFontStyle)
        {
            EditCommand2 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand2();
                request.Number1 = winX;
                request.Number2 = winY;
                request.Number3 = winW;
                request.Number4 = winH;
                request.Number5 = previewX;
                request.Number6 = previewY;
                request.Number7 = previewW;
                request.Number8 = previewH;
                request.Number9 = previewXBottom;
                request.Number10 = previewYBottom;
                request.Number11 = previewWBottom;
                request.Number12 = previewHBottom;
                request.Number13 = ctrlFontSize;
                request.Number14 = partsFontSize;
                request.Number15 = keyFontSize;
                request.Number16 = paramFontSize;
                request.Number17 = ctrlFontStyle;
                request.Number18 = partsFontStyle;
                request.Number19 = keyFontStyle;
                request.Number20 = paramFontStyle;

                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_QueueLock);
            }
        }


        /// <summary>
        /// A resize that arrives before initialisation, or after release, is dropped and returns 0.
        /// It is not stored for later.
        /// </summary>
        private int Do_ResizeWindows(EditCommand2 request)
        {
            int result = 0;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_DataBuffer_AppData, ref bLockWasTaken);
                // Returning from inside try still runs finally, so the lock is released on this
                // early exit.
                if (!this.m_bFeaturesEnabled)
                    return 0;

                this.m_pGMCMT_Interface.ResizeWindows(request.Number1, request.Number2, request.Number3, request.Number4, request.Number5, request.Number6, request.Number7, request.Number8, request.Number9, request.Number10, request.Number11, request.Number12, request.Number13, request.Number14, request.Number15, request.Number16, request.Number17, request.Number18, request.Number19, request.Number20);
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_DataBuffer_AppData);
            }
            return result;
        }

        /// <summary>
        /// Queued like the other commands, so this last initialisation phase runs on the worker
        /// only after every command posted before it.
        /// </summary>
        public void Post_InitializeLastPhase()
        {
            EditCommand3 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand3();
                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) System.Threading.Monitor.Exit(this.m_QueueLock);
            }
        }

        /// <summary>
        /// Public, unlike most Do_ methods. It takes no lock and does not check m_bFeaturesEnabled:
        /// it only forwards to the App instance and returns 0.
        /// </summary>
        public int Do_InitializeLastPhase(EditCommand3 request)
        {
            App app;
            app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__InitializeLastPhase();

            return 0;
        }

        public void UpdateMainWindow()
        {
        }

        /// <summary>
        /// Redraws through the engine while holding m_DataBuffer_AppData, and does nothing when the
        /// engine is not enabled.
        /// </summary>
        private void UpdateScreens()
        {
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_DataBuffer_AppData, ref bLockWasTaken);
                if (!this.m_bFeaturesEnabled)
                    return;

                this.m_pGMCMT_Interface.UpdateScreens();

                // Moves the AppInitialized property from 1 to 2 on the first screen update after
                // it reaches 1. Any other value is left alone. The property must hold a boxed int,
                // or the cast throws.
                if ((int)System.Windows.Application.Current.Properties["AppInitialized"] == 1)
                {
                    System.Windows.Application.Current.Properties["AppInitialized"] = 2;
                }
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_DataBuffer_AppData);
            }
        }

        /// <summary>
        /// Parameter order matches the engine call order in Do_BGSetting: chromaColor is Number4
        /// and gridColor is Number5, even though they are assigned in reverse order.
        /// </summary>
        public void Post_BGSetting(uint bgColor, uint bgColorView, uint bgColorView2, uint chromaColor, uint gridColor, uint frameColor, uint textColor, uint focusColor, uint alertColor, bool bgTexture, bool bggTexture, uint textureMax, uint fontCount)
        {
            EditCommand5 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand5();
                request.Number1 = bgColor;
                request.Number2 = bgColorView;
                request.Number3 = bgColorView2;
                request.Number5 = gridColor;
                request.Number4 = chromaColor;
                request.Number6 = frameColor;
                request.Number7 = textColor;
                request.Number8 = focusColor;
                request.Number9 = alertColor;
                request.Flag1 = bgTexture;
                request.Flag2 = bggTexture;
                request.Number10 = textureMax;
                request.Number11 = fontCount;

                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_QueueLock);
            }
        }

        /// <summary>
        /// Like Do_ResizeWindows, this drops the setting and returns 0 when the engine is not
        /// enabled.
        /// </summary>
        private int Do_BGSetting(EditCommand5 request)
        {
            int result = 0;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_DataBuffer_AppData, ref bLockWasTaken);
                if (!this.m_bFeaturesEnabled)
                    return 0;
                this.m_pGMCMT_Interface.BGSetting(request.Number1, request.Number2, request.Number3, request.Number4, request.Number5, request.Number6, request.Number7, request.Number8, request.Number9, request.Flag1, request.Flag2, request.Number10, request.Number11);
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_DataBuffer_AppData);
            }

            return result;
        }

        /// <summary>
        /// Calling text.Clone() throws NullReferenceException when text is null, so callers must
        /// pass a string. For a string, Clone returns the same instance.
        /// </summary>
        public void Post_ChangeSpriteSelection(String text)
        {
            EditCommand6 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand6();
                request.Text = (String)text.Clone();
                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) System.Threading.Monitor.Exit(this.m_QueueLock);
            }
        }

        /// <summary>
        /// Starts a multi-step operation. The request is parked in m_CommandHolder7, and the state
        /// handler is switched to ChangeSpriteSelectionProc.
        /// </summary>
        private int Do_ChangeSpriteSelection(EditCommand6 request)
        {
            // While another handler is active, a new selection request is dropped with result 0
            // rather than queued behind the running one.
            if ((this.m_pStateHandler != new StateHandler(State_Running)))
                return 0;

            this.m_CommandHolder7 = new CommandHolder7();
            this.m_CommandHolder7.com = request;
            // From here on the state is no longer State_Running. Until the handler is set back,
            // Do_UpdateEditLock, Do_PlayMotion and further selection changes all return early.
            this.m_pStateHandler = new StateHandler(this.ChangeSpriteSelectionProc);

            return 0;
        }


        /// <summary>
        /// The seven inputs map in order to Flag1–Flag5, Number (the key code) and Flag6.
        /// Do_UpdateEditLock passes them to the engine in that same order.
        /// </summary>
        public void Post_UpdateEditLock(bool mouseDragging, bool keyFrameLock, bool cursorLock, bool shiftLock, bool textEdit, uint keyCode, bool numLock)
        {
            EditCommand7 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand7();
                request.Flag1 = mouseDragging;
                request.Flag2 = keyFrameLock;
                request.Flag3 = cursorLock;
                request.Flag4 = shiftLock;
                request.Flag5 = textEdit;
                request.Number = keyCode;
                request.Flag6 = numLock;

                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_QueueLock);
            }
        }

        /// <summary>
        /// Checks only the state handler, not m_bFeaturesEnabled, and takes no data lock before
        /// calling the engine.
        /// </summary>
        private int Do_UpdateEditLock(EditCommand7 request)
        {
            if ((this.m_pStateHandler != new StateHandler(State_Running)))
                return 0;

            this.m_pGMCMT_Interface.UpdateEditLock(request.Flag1, request.Flag2, request.Flag3, request.Flag4, request.Flag5, request.Number, request.Flag6);
            return 0;
        }


        public void Post_PlayMotion(bool value)
        {
            EditCommand8 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand8();
                request.Flag = value;

                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_QueueLock);
            }
        }

        /// <summary>
        /// Starts or stops motion playback, but only in the idle state. Otherwise the request is
        /// dropped and 0 is returned.
        /// </summary>
        private int Do_PlayMotion(EditCommand8 request)
        {
            if ((this.m_pStateHandler != new StateHandler(State_Running)))
            {
                return 0;
            }

            this.m_pGMCMT_Interface.PlayMotion(request.Flag);

            App app;
            app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            // After the engine's playback state changes, the App is asked through
            // Send__RequestInformAppDAta, with both arguments false, to refresh the application
            // data.
            app.Send__RequestInformAppDAta(false, false);

            return (int)(0);
        }


        /// <summary>
        /// Posts EditCommand9 carrying the flag, using the same lock-enqueue-signal sequence as the
        /// other Post_ methods.
        /// </summary>
        public void Post_PauseMotion(bool value)
        {
            EditCommand9 request;
            bool bLockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.m_QueueLock, ref bLockWasTaken);
                request = new EditCommand9();
                request.Flag = value;

                this.m_Queue.Enqueue((EditCommand)request);
                this.m_eventQueue.Set();
            }
            finally
            {
                if (bLockWasTaken) Monitor.Exit(this.m_QueueLock);
            }
        }
    }
}
