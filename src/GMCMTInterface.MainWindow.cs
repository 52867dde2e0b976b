/*
 * Queues editor commands from any thread and later applies them to m_pGMCMT_Interface. Each Post_
 * method builds an EditCommand object under m_QueueLock, adds it to m_Queue and signals
 * m_eventQueue, and the matching Do_ method acts on that command. Most Do_ methods act only while
 * m_pStateHandler is State_Running and otherwise discard the command. Two of them instead park the
 * command in a holder field and switch m_pStateHandler to another procedure, so the State_Running
 * checks fail until the handler changes back. View-setting and mouse-move commands are coalesced:
 * Do_ keeps only the latest one, and a separate Flush method applies it under the
 * m_DataBuffer_AppData lock when m_bFeaturesEnabled is set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace RENMETEC {
    partial class GMCMTInterface {

        #region Command queue

        /// <summary>
        /// Passes command.Flag to PauseMotion, then asks the App for a data refresh with both
        /// arguments false. Like every Do_ method in this file, it returns 0 whatever happens.
        /// </summary>
        int Do_PauseMotion(EditCommand9 command) {
            // Delegate inequality compares both target and method, so this is true whenever the
            // current handler is anything other than State_Running, including null. In that case
            // the command is dropped, not kept for later.
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.PauseMotion(command.Flag);
            // The App is looked up under the APP_INSTANCE key of the WPF application's Properties
            // dictionary and cast to App.
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(false, false);

            return 0;
        }
        /// <summary>
        /// Wraps the flag in an EditCommand10 for Do_LockEditUnderMotionPlay. Monitor.Enter with
        /// lockTaken lets the finally block release m_QueueLock only if it was actually acquired.
        /// </summary>
        public void Post_LockEditUnderMotionPlay(bool bLockEditUnderMotionPlay) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand10 command = new EditCommand10();
                command.Flag = bLockEditUnderMotionPlay;
                m_Queue.Enqueue(command);
                // The event is set after the enqueue, so anything woken by m_eventQueue finds the
                // command already in m_Queue.
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Passes the flag to LockEditUnderMotionPlay and then sends the same (false, false) App
        /// refresh as Do_PauseMotion.
        /// </summary>
        int Do_LockEditUnderMotionPlay(EditCommand10 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.LockEditUnderMotionPlay(command.Flag);
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(false, false);

            return 0;
        }
        /// <summary>
        /// Enqueues an EditCommand11 carrying the IK-mode flag, using the same locking pattern as
        /// Post_LockEditUnderMotionPlay.
        /// </summary>
        public void Post_SetIKMode(bool bIKMode) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand11 command = new EditCommand11();
                command.Flag = bIKMode;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Applies the flag through SetIKMode only in State_Running. Unlike the pause and lock
        /// commands, it sends no App refresh.
        /// </summary>
        int Do_SetIKMode(EditCommand11 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.SetIKMode(command.Flag);

            return 0;
        }
        /// <summary>
        /// Enqueues an EditCommand12 carrying the sound flag for Do_SetSoundOnOff.
        /// </summary>
        public void Post_SetSoundOnOff(bool bOn) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand12 command = new EditCommand12();
                command.Flag = bOn;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Passes the flag to SetSoundOnOff only in State_Running, with no App notification.
        /// </summary>
        int Do_SetSoundOnOff(EditCommand12 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.SetSoundOnOff(command.Flag);

            return 0;
        }
        /// <summary>
        /// Enqueues an EditCommand13 carrying the flag for Do_SetCompColorMode.
        /// </summary>
        public void Post_SetCompColorMode(bool bCompColorMode) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand13 command = new EditCommand13();
                command.Flag = bCompColorMode;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Passes the flag to SetCompColorMode only in State_Running.
        /// </summary>
        int Do_SetCompColorMode(EditCommand13 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.SetCompColorMode(command.Flag);

            return 0;
        }
        /// <summary>
        /// EditCommand14 carries no data, so the command type alone selects Do_ReverseProjectYAxis.
        /// </summary>
        public void Post_ReverseProjectYAxis() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand14 command = new EditCommand14();

                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Queued duplicates are not merged, so two posts lead to two ReverseProjectYAxis calls
        /// while the state is State_Running.
        /// </summary>
        int Do_ReverseProjectYAxis(EditCommand14 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.ReverseProjectYAxis();

            return 0;
        }
        /// <summary>
        /// EditCommand15 also carries no data; its type routes it to Do_ReverseProjectRotation.
        /// </summary>
        public void Post_ReverseProjectRotation() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand15 command = new EditCommand15();

                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Calls ReverseProjectRotation once per queued command, only in State_Running.
        /// </summary>
        int Do_ReverseProjectRotation(EditCommand15 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.ReverseProjectRotation();

            return 0;
        }

        /// <summary>
        /// Stores the click position as doubles in EditCommand16. Do_MainContextMenu narrows them
        /// to float before passing them on.
        /// </summary>
        public void Post_MainContextMenu(double posX, double posY) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand16 command = new EditCommand16();
                command.Value1 = posX;
                command.Value2 = posY;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Has the interface fill a pinned byte buffer with
        /// PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT records, unpacks them into a list and, if any
        /// came back, asks the App to open the menu with that list and menuOption.
        /// </summary>
        int Do_MainContextMenu(EditCommand16 command) {
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            uint itemCount = m_pGMCMT_Interface.GetMainContextMenu_ItemCount();
            int elementSize = Marshal.SizeOf(typeof(PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT));
            // The buffer is sized for itemCount fixed-size records. For example, 3 items of a
            // 40-byte element give a 120-byte buffer, and an itemCount of 0 gives an empty buffer.
            int bufferSize = (int)(itemCount * elementSize);
            byte[] buffer = new byte[bufferSize];
            // Pinning stops the array from moving, so bufferAddress stays valid for the
            // PtrToStructure reads below. The handle must be freed afterwards or the array stays
            // pinned.
            System.Runtime.InteropServices.GCHandle bufferHandle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            IntPtr bufferAddress = bufferHandle.AddrOfPinnedObject();

            bool menuOption = false;

            // The interface returns how many records it wrote and sets menuOption through the ref
            // argument. The click position is passed as float.
            uint returnedCount = m_pGMCMT_Interface.RequestMainContextMenu(ref menuOption, ref buffer, bufferSize,
                (float)command.Value1, (float)command.Value2);
            System.Collections.Generic.List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT> menuItems = new System.Collections.Generic.List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT>();

            menuItems.Clear();
            // Record i starts at bufferAddress plus elementSize times i; with a 40-byte element,
            // index 2 is read from offset 80. Only returnedCount records are read, not itemCount.
            for(uint index = 0; index < returnedCount; ++index) {
                menuItems.Add((PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT)Marshal.PtrToStructure(
                    (IntPtr)(bufferAddress.ToInt64() + (elementSize * index)), typeof(PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT)));
            }

            // The handle is freed only after all reads, and bufferAddress is not used after this
            // point.
            bufferHandle.Free();

            // An empty result opens no menu.
            if(returnedCount > 0) {
                app.Send__OpenMainContextMenu(menuItems, menuOption);
            }

            return 0;
        }
        #endregion

        #region Handlers for inner request
        /// <summary>
        /// Enqueues an EditCommand17 carrying the combo-play flag for Do_SetComboMotionPlay.
        /// </summary>
        public void Post_SetComboMotionPlay(bool bSetComboMotionPlay) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand17 command = new EditCommand17();
                command.Flag = bSetComboMotionPlay;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }



        /// <summary>
        /// Passes the flag to SetComboMotionPlay only in State_Running.
        /// </summary>
        int Do_SetComboMotionPlay(EditCommand17 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.SetComboMotionPlay(command.Flag);

            return 0;
        }


        /// <summary>
        /// EditCommand18 carries no data; its type alone routes it to Do_SetCurrentFrame.
        /// </summary>
        public void Post_SetCurrentFrame() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand18 command = new EditCommand18();

                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// No frame number travels with the command, and RequestSetCurrentFrame is called with no
        /// arguments.
        /// </summary>
        int Do_SetCurrentFrame(EditCommand18 command) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_pGMCMT_Interface.RequestSetCurrentFrame();

            return 0;
        }


        /// <summary>
        /// Stores both strings as given in an EditCommand21 for Do_ReloadSprite.
        /// </summary>
        public void Post_ReloadSprite(string text1, string text2) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);

                EditCommand21 command = new EditCommand21();
                command.Text2 = text2;
                command.Text1 = text1;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }


        /// <summary>
        /// Does not reload here. It parks the request in a new CommandHolder8 and switches the
        /// state handler to ReloadSpriteProc, which takes over. While that handler is active, every
        /// Do_ method here that checks for State_Running returns without acting.
        /// </summary>
        public int Do_ReloadSprite(EditCommand21 request) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }
            m_CommandHolder8 = new CommandHolder8();
            m_CommandHolder8.com = request;
            m_pStateHandler = new StateHandler(ReloadSpriteProc);

            return 0;
        }

        /// <summary>
        /// Packs the eleven settings into EditCommand22. Number1 to Number4 take the frame count, x
        /// step, y step and matrix row, and Value takes the frame time.
        /// </summary>
        public void Post_SpriteAnimationSetting(bool bAnimation, uint frameCT,
                uint xStep, uint yStep, bool bSat, bool bAA, bool bRevH, bool bRevV, double fFrameTime, bool bMatrixAnimation, uint matrixAnimationRow) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);

                EditCommand22 command = new EditCommand22();
                command.Flag1 = bAnimation;
                command.Number1 = frameCT;
                command.Number2 = xStep;
                command.Number3 = yStep;
                command.Flag2 = bSat;
                command.Flag3 = bAA;
                command.Flag4 = bRevH;
                command.Flag5 = bRevV;
                command.Value = fFrameTime;
                command.Flag6 = bMatrixAnimation;
                command.Number4 = matrixAnimationRow;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }

        /// <summary>
        /// Same hand-off as Do_ReloadSprite, but using CommandHolder6 and
        /// SpriteAnimationSettingProc.
        /// </summary>
        public int Do_SpriteAnimationSetting(EditCommand22 request) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            m_CommandHolder6 = new CommandHolder6();
            m_CommandHolder6.com = request;
            m_pStateHandler = new StateHandler(SpriteAnimationSettingProc);

            return 0;
        }

        /// <summary>
        /// Enqueues an EditCommand23 with the edit mode, frame, motion name and delete flag for
        /// Do_EditMotion.
        /// </summary>
        public void Post_EditMotion(bool bUniting, uint unitingMode, uint editFrame, string strSelectedMotionName, bool bDeleteDestMotion) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand23 command = new EditCommand23();
                command.Flag1 = bUniting;
                command.Number1 = unitingMode;
                command.Number2 = editFrame;
                command.Text = strSelectedMotionName;
                command.Flag2 = bDeleteDestMotion;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }

        /// <summary>
        /// Applies a motion edit, then resynchronises the UI in a fixed order: lock all windows,
        /// edit, send the refreshed motion name list, select the current motion, unlock, and
        /// request a data refresh.
        /// </summary>
        public int Do_EditMotion(EditCommand23 request) {
            if(m_pStateHandler != new StateHandler(State_Running)) {
                return 0;
            }

            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            // Windows are locked before the edit and unlocked at the end with the same trailing
            // arguments, so the UI stays locked for the whole sequence.
            app.Send__AllWindowLock(true, true, false, false);

            m_pGMCMT_Interface.EditMotion(request.Flag1, request.Number1, request.Number2, request.Text, request.Flag2);

            // 모션 리스트를 업데이트해준다
            System.Collections.Generic.List<string> motionNames = new System.Collections.Generic.List<string>();
            motionNames.Clear();
            int motionCount = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
            string motionName = "";
            // Names are read by index from 0 up to motionCount minus 1 into one reused variable,
            // and each Add stores the string held at that moment. A count of 0 sends an empty
            // list.
            for(uint index = 0; index < motionCount; ++index) {
                m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref motionName, index);
                motionNames.Add(motionName);
            }

            // request.Text is passed along with the refreshed list.
            app.Send__UpdateTimeTableMotionList(motionNames, request.Text);

            // 윈도우에서 선택하고 있어야할 모션 이름을 가져온다.
            int infoSize = Marshal.SizeOf(typeof(MOTION_INFO_BRIDGE));
            // A single MOTION_INFO_BRIDGE is read through a pinned buffer, in the same way as the
            // context-menu records.
            byte[] infoBuffer = new byte[infoSize];
            System.Runtime.InteropServices.GCHandle infoHandle = System.Runtime.InteropServices.GCHandle.Alloc(infoBuffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            IntPtr infoAddress = infoHandle.AddrOfPinnedObject();

            m_pGMCMT_Interface.GetCurrentMotionInfo(ref infoBuffer, infoSize);
            MOTION_INFO_BRIDGE motionInfo = (MOTION_INFO_BRIDGE)Marshal.PtrToStructure(
                infoAddress, typeof(MOTION_INFO_BRIDGE));

            infoHandle.Free();

            // The selection is driven by strMotionName as reported by the interface after the
            // edit, not by request.Text.
            app.Send__RequestChangeMotionSelection(motionInfo.strMotionName, false);
            app.Send__AllWindowLock(false, true, false, false);
            // Here the first argument is true, unlike the (false, false) refresh sent by the pause
            // and lock commands.
            app.Send__RequestInformAppDAta(true, false);
            return 0;
        }

        /// <summary>
        /// Packs the zoom, position and two view flags into EditCommand24 for Do_UpdateViewSetting.
        /// </summary>
        public void Post_UpdateViewSetting(float fViewZoom, float fViewPosX, float fViewPosY, bool bGridViewOn, bool bBoneLinkView) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand24 command = new EditCommand24();
                command.Value1 = fViewZoom;
                command.Value2 = fViewPosX;
                command.Value3 = fViewPosY;
                command.Flag1 = bGridViewOn;
                command.Flag2 = bBoneLinkView;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }

        /// <summary>
        /// Does not touch the interface and has no State_Running check. It only keeps the newest
        /// request, so several view updates queued before the next FlushViewSetting collapse to the
        /// last one.
        /// </summary>
        public int Do_UpdateViewSetting(EditCommand24 request) {
            m_ViewSetting = request;
            return 0;
        }

        /// <summary>
        /// Applies the pending view setting, if there is one, under the m_DataBuffer_AppData lock.
        /// When m_bFeaturesEnabled is false it returns before clearing m_ViewSetting, so the
        /// setting stays pending for a later flush.
        /// </summary>
        public int FlushViewSetting() {
            if(m_ViewSetting != null) {
                lock(m_DataBuffer_AppData) {
                    if(m_bFeaturesEnabled == false) {
                        return 0;
                    }

                    EditCommand24 zoom = m_ViewSetting;

                    // Value1 to Value3 hold the zoom and the x and y positions; Flag1 and Flag2
                    // hold the grid and bone-link view flags.
                    m_pGMCMT_Interface.ZoomSetting(zoom.Value1, zoom.Value2, zoom.Value3, zoom.Flag1, zoom.Flag2);
                }
                m_ViewSetting = null;
            }

            return 0;
        }

        /// <summary>
        /// Packs nine mouse values into EditCommand25. Flag4 and Flag5 take Shift and Ctrl, and
        /// Flag2 and Flag3 take the drag and left-button state.
        /// </summary>
        public void Post_MouseMove(bool bMove, uint mouseX,
                uint mouseY, uint dragBeginX, uint dragBeginY, bool bNowDrag, bool bLeftDown, bool bShift, bool bCtrl) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);

                EditCommand25 command = new EditCommand25();
                command.Flag1 = bMove;
                command.Number1 = mouseX;
                command.Number2 = mouseY;
                command.Number3 = dragBeginX;
                command.Number4 = dragBeginY;
                command.Flag4 = bShift;
                command.Flag5 = bCtrl;
                command.Flag2 = bNowDrag;
                command.Flag3 = bLeftDown;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }

        /// <summary>
        /// Same coalescing as Do_UpdateViewSetting: only the latest mouse state is kept for
        /// FlushMouseMove.
        /// </summary>
        public int Do_MouseMove(EditCommand25 request) {
            m_MouseMove = request;
            return 0;
        }
        /// <summary>
        /// Uses the same gate as FlushViewSetting: when features are disabled it makes no call and
        /// keeps m_MouseMove. Otherwise it passes the stored fields to MainMouseMove in that
        /// method's parameter order and clears the pending state.
        /// </summary>
        public int FlushMouseMove() {
            if(m_MouseMove != null) {
                lock(m_DataBuffer_AppData) {
                    if(m_bFeaturesEnabled == false) {
                        return 0;
                    }

                    EditCommand25 mouseMove = m_MouseMove;

                    m_pGMCMT_Interface.MainMouseMove(mouseMove.Flag1, mouseMove.Number1, mouseMove.Number2,
                            mouseMove.Number3, mouseMove.Number4, mouseMove.Flag2, mouseMove.Flag3, mouseMove.Flag4, mouseMove.Flag5);
                }
                m_MouseMove = null;
            }

            return 0;
        }

        void ResetRenderCounter() {
            描画カウンタ = 0;
        }

        /// <summary>
        /// bForceUpdatePJInfo is stored in IsForceUpdate and bMouseMoveEvent in Is_描画カウンタ.
        /// </summary>
        public void Post_InformAppData(bool bForceUpdatePJInfo, bool bMouseMoveEvent) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(m_QueueLock, ref lockTaken);
                EditCommand26 command = new EditCommand26();
                command.IsForceUpdate = bForceUpdatePJInfo;
                command.Is_描画カウンタ = bMouseMoveEvent;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(m_QueueLock);
                }
            }
        }

        /// <summary>
        /// Stores the request in m_pOnRenderHandler instead of acting on it, so a later request
        /// replaces an earlier unprocessed one. No state check applies here.
        /// </summary>
        public int Do_InformAppData(EditCommand26 request) {
            m_pOnRenderHandler = request;
            return 0;
        }

        #endregion
    }
}
