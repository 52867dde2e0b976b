/*
 * Turns UI requests for the UV editor, meshed images, the parts tree and the time table into
 * queued command objects, and later carries each one out against the native m_pGMCMT_Interface.
 * Each Post_ method fills a command under m_QueueLock, enqueues it on m_Queue and signals
 * m_eventQueue. The matching Do_ method later receives that command and passes its fields to the
 * interface. Most Do_ methods do nothing when m_bFeaturesEnabled is false. The UV-editor and
 * meshed-image Do_ methods hold m_DataBuffer_AppData around their interface calls, and several
 * also require the state handler to be State_Running. TakeQueuedCommands moves the pending batch
 * from m_Queue into m_ProcQueue, and results go back to the App instance stored under
 * "APP_INSTANCE".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows;
using GMCMTI;

namespace RENMETEC
{
    //-----------------------------------------------------------------------------
    // [Helper] スレッド管理クラス
    //-----------------------------------------------------------------------------
    partial class GMCMTInterface
    {
        /// <summary>
        /// Runs a queued text-value edit for the UV editor, choosing the interface entry point by
        /// the field number in the request.
        /// </summary>
        public int Do_UVE_SetTextValue(EditCommand88 request)
        {
            int result = 0;
            // m_DataBuffer_AppData serialises interface calls with the other Do_ methods that lock
            // it. Returning from inside the lock still releases it, because lock expands to
            // try/finally.
            lock (m_DataBuffer_AppData)
            {
                if (!m_bFeaturesEnabled) { return 0; }
                
                // Field number 2 goes to the integer variant, and Value is cast to int, which
                // truncates toward zero: 3.7 becomes 3 and -2.9 becomes -2. Every other number is
                // sent as a float.
                if (request.Number == 2)
                {
                    m_pGMCMT_Interface.UVE_SetTextValue_FD(request.Number, (int) request.Value);
                }
                else
                {
                    m_pGMCMT_Interface.UVE_SetTextValue(request.Number, (float) request.Value);
                }
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Producer side: records the value in a command, and the worker thread applies it later
        /// through Do_UVE_SetSubMeshIPType. The caller does not wait for the interface.
        /// </summary>
        public void Post_UVE_SetSubMeshIPType(int value)
        {
            lock (m_QueueLock)
            {
                EditCommand89 command = new EditCommand89();
                command.Number = value;
                this.m_Queue.Enqueue(command);
                // Setting the event wakes the thread waiting on m_eventQueue. It is set after the
                // enqueue, so a woken consumer always finds the command already in m_Queue.
                this.m_eventQueue.Set();
            }
        }

        public int Do_UVE_SetSubMeshIPType(EditCommand89 request)
        {
            int result = 0;
            lock (m_DataBuffer_AppData)
            {
                if (!this.m_bFeaturesEnabled) { return 0; }

                this.m_pGMCMT_Interface.UVE_SetValue_SubMeshIPType(request.Number);
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// The command carries no data; its type alone selects Do_UVE_ResetUVVertices when it is
        /// processed.
        /// </summary>
        public void Post_UVE_ResetUVVertices()
        {
            lock (m_QueueLock)
            {
                EditCommand81 command = new EditCommand81();
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        public int Do_UVE_ResetUVVertices(EditCommand81 request)
        {
            int result = 0;
            lock (m_DataBuffer_AppData)
            {
                if (!this.m_bFeaturesEnabled) { return 0; }

                this.m_pGMCMT_Interface.UVE_ResetVertices();
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Queues a change of the mesh division counts along X and Y, together with the X and Y
        /// insertion positions. All four values are passed through unchanged.
        /// </summary>
        public void Post_UVE_ChangeDivCount(uint divCount_X, uint divCount_Y, uint insertPos_X, uint insertPos_Y)
        {
            lock (m_QueueLock)
            {
                EditCommand82 command = new EditCommand82();
                command.Number1 = divCount_X;
                command.Number2 = divCount_Y;
                command.Number3 = insertPos_X;
                command.Number4 = insertPos_Y;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        public int Do_UVE_ChangeDivCount(EditCommand82 request)
        {
            int result = 0;

            lock (m_DataBuffer_AppData)
            {
                if (!this.m_bFeaturesEnabled) { return 0; }

                // The division change alters the application data, so the UI is then asked to
                // refresh through Send__RequestInformAppDAta. The refresh request is sent while
                // m_DataBuffer_AppData is still held.
                this.m_pGMCMT_Interface.UVE_ChangeMeshDivCount(request.Number1, request.Number2, request.Number3, request.Number4);
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__RequestInformAppDAta(true, false);
                result = 0;
            }

            return result;
        }

        public void Post_InformMeshedImageParamsForUVE()
        {
            lock (m_QueueLock)
            {
                EditCommand85 command = new EditCommand85();
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Runs only while the state handler is State_Running and features are enabled. It returns
        /// 0 in every path.
        /// </summary>
        public int Do_InformMeshedImageParamsForUVE(EditCommand85 request)
        {
            // Delegate equality compares target and method, so a new StateHandler built from
            // this.State_Running equals m_pStateHandler only when the current handler is
            // State_Running on this same instance.
            bool notActive = this.m_pStateHandler != new StateHandler(this.State_Running);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (m_DataBuffer_AppData)
                {
                    if (!this.m_bFeaturesEnabled) { return 0; }
                }
                return result;
            }
        }

        public void Post_ReplaceUVEImage()
        {
            lock (m_QueueLock)
            {
                EditCommand86 command = new EditCommand86();
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Asks the interface to replace the UV editor image, but only in the running state and
        /// only with features enabled. Otherwise it just returns 0.
        /// </summary>
        public int Do_ReplaceUVEImage(EditCommand86 request)
        {
            bool notActive = this.m_pStateHandler != new StateHandler(this.State_Running);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (m_DataBuffer_AppData)
                {
                    if (this.m_bFeaturesEnabled)
                    {
                        this.m_pGMCMT_Interface.ReplaceUVEImage();
                        result = 0;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Queues the name of a bone whose cell should receive focus in the UV editor. The string
        /// is stored as given, and null is not checked here.
        /// </summary>
        public void Post_UVEBoneCellFocus(string boneName)
        {
            lock (m_QueueLock)
            {
                EditCommand83 command = new EditCommand83();
                command.Text = boneName;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        public int Do_UVEBoneCellFocus(EditCommand83 request)
        {
            bool notActive = this.m_pStateHandler != new StateHandler(this.State_Running);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (m_DataBuffer_AppData)
                {
                    if (!this.m_bFeaturesEnabled) { return 0; }

                    this.m_pGMCMT_Interface.UVEBoneCellFocus(request.Text);
                    result = 0;
                }
                return result;
            }
        }

        /// <summary>
        /// Stores the caller's two lists in the command, not copies of them. Changes the caller
        /// makes before the worker runs Do_ApplyMeshedImageWeightParams will be seen by it.
        /// </summary>
        public void Post_ApplyMeshedImageWeightParams(List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> aWeights, List<string> aAttachedBoneNames)
        {
            lock (m_QueueLock)
            {
                EditCommand84 command = new EditCommand84();
                command.List1 = aWeights;
                command.List2 = aAttachedBoneNames;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Packs 16 bone-weight structures and 16 bone names into pinned byte buffers in their
        /// unmanaged layouts, then hands both buffers and their byte sizes to the interface in one
        /// call.
        /// </summary>
        public int Do_ApplyMeshedImageWeightParams(EditCommand84 request)
        {
            bool notActive = this.m_pStateHandler != new StateHandler(this.State_Running);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (m_DataBuffer_AppData)
                {
                    if (!this.m_bFeaturesEnabled) { return 0; }
                    // Marshal.SizeOf gives the unmanaged size of the structure, which can differ
                    // from its managed size. The pointer is therefore stepped by this value to lay
                    // the 16 entries out back to back.
                    int elementSize = Marshal.SizeOf(typeof(MESHED_IMAGE_POINT_ATTACHED_BONE_INFO));

                    // The weight buffer has exactly 16 slots. For example, an element size of 12
                    // bytes gives a 192-byte buffer. List1 must hold at least 16 entries or the
                    // indexer throws, and entries past the sixteenth are ignored.
                    byte[] weightBuffer = new byte[elementSize * 16];
                    // Pinning keeps the array from moving while raw pointers into it are written
                    // and while the native call reads it.
                    GCHandle weightHandle = GCHandle.Alloc(weightBuffer, GCHandleType.Pinned);
                    IntPtr writePtr;
                    writePtr = weightHandle.AddrOfPinnedObject();
                    for (int index = 0; index < 16; index = index + 1)
                    {
                        // fDeleteOld is false because the buffer is freshly zeroed and holds no
                        // earlier marshalled data to release.
                        Marshal.StructureToPtr(request.List1[index], writePtr, false);
                        writePtr += elementSize;
                    }
                    // The name structure has one field per slot, so List2 also needs at least 16
                    // names. Name i pairs with weight entry i.
                    UVEFocusElement_BoneNames boneNames = default(UVEFocusElement_BoneNames);
                    boneNames.BoneName_0 = request.List2[0];
                    boneNames.BoneName_1 = request.List2[1];
                    boneNames.BoneName_2 = request.List2[2];
                    boneNames.BoneName_3 = request.List2[3];
                    boneNames.BoneName_4 = request.List2[4];
                    boneNames.BoneName_5 = request.List2[5];
                    boneNames.BoneName_6 = request.List2[6];
                    boneNames.BoneName_7 = request.List2[7];
                    boneNames.BoneName_8 = request.List2[8];
                    boneNames.BoneName_9 = request.List2[9];
                    boneNames.BoneName_10 = request.List2[10];
                    boneNames.BoneName_11 = request.List2[11];
                    boneNames.BoneName_12 = request.List2[12];
                    boneNames.BoneName_13 = request.List2[13];
                    boneNames.BoneName_14 = request.List2[14];
                    boneNames.BoneName_15 = request.List2[15];

                    int nameSize = Marshal.SizeOf(typeof(UVEFocusElement_BoneNames));
                    byte[] nameBuffer = new byte[nameSize];
                    GCHandle nameHandle = GCHandle.Alloc(nameBuffer, GCHandleType.Pinned);
                    IntPtr namePtr;
                    namePtr = nameHandle.AddrOfPinnedObject();
                    Marshal.StructureToPtr(boneNames, namePtr, false);
                    // The byte arrays are passed by ref together with their lengths, so the
                    // interface reads the same buffers that were filled through the pinned
                    // pointers.
                    this.m_pGMCMT_Interface.ApplyMeshedImageWeightParams(ref weightBuffer, elementSize * 16, ref nameBuffer, nameSize);
                    // Both pins are released only after the interface call has returned.
                    nameHandle.Free();
                    weightHandle.Free();
                    result = 0;
                }
                return result;
            }
        }

        public void Post_SetMeshedImageName(string newMeshedImageName)
        {
            lock (m_QueueLock)
            {
                EditCommand90 command = new EditCommand90();
                command.Text = newMeshedImageName;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Renames the current meshed image only if the new name is not already used by a part or
        /// by another meshed image. All windows stay locked while the native lists are read and the
        /// name is applied.
        /// </summary>
        public int Do_SetMeshedImageName(EditCommand90 request)
        {
            // Outside the running state nothing happens and 0 is returned. This method does not
            // consult m_bFeaturesEnabled.
            if (this.m_pStateHandler != new StateHandler(this.State_Running)) { return 0; }

            int result = 0;
            lock (m_DataBuffer_AppData)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                // Locks all windows before the check. The matching unlock at the end runs on every
                // path that leaves the lock normally, including the name-in-use path.
                app.Send__AllWindowLock(true, true, false, false);

                bool isNameFree = true;
                List<PartsListElement> parts = new List<PartsListElement>();
                int count = 0;
                // The parts count is read first so the receive buffer can be sized as count times
                // the unmanaged element size. For example, 5 parts with a 64-byte element need a
                // 320-byte buffer.
                count = (int)this.m_pGMCMT_Interface.GetCurrentGMSPPartsCount();
                if (count > 0)
                {
                    int bufferSize = Marshal.SizeOf(typeof(PartsListElement)) * count;
                    byte[] buffer = new byte[bufferSize];
                    GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                    IntPtr readPtr;
                    readPtr = handle.AddrOfPinnedObject();
                    // A zero return means the list was not delivered. Then no parts are added, and
                    // the name cannot be found among them.
                    bool received = this.m_pGMCMT_Interface.GetCurrentGMSPPartsList(ref buffer, bufferSize) != 0;
                    if (received)
                    {
                        for (int index = 0; index < count; index = index + 1)
                        {
                            // Each element is read back from the pinned buffer at its unmanaged
                            // offset, advancing by SizeOf per entry, mirroring how the native list
                            // was laid out.
                            PartsListElement part = (PartsListElement)Marshal.PtrToStructure(readPtr, typeof(PartsListElement));
                            parts.Add(part);
                            readPtr += Marshal.SizeOf(typeof(PartsListElement));
                        }
                    }
                    else
                    {
                        count = 0;
                    }
                    handle.Free();
                    foreach (PartsListElement part in parts)
                    {
                        // Name matching is an exact, case-sensitive ordinal string comparison. The
                        // first hit marks the name as taken and stops the scan.
                        if (part.Name == request.Text) { isNameFree = false; break; }
                    }
                }

                // The meshed-image list is fetched only when no part already uses the name,
                // because one conflict is enough to reject it.
                if (isNameFree)
                {
                    // Same read pattern as the parts list: count, size the buffer, pin it, receive
                    // it, then unmarshal count elements.
                    count = (int)this.m_pGMCMT_Interface.GetCurrentGMSPMeshedImageCount();
                    if (count > 0)
                    {
                        List<MeshedImageElement> meshedImages = new List<MeshedImageElement>();
                        int meshedBufferSize = Marshal.SizeOf(typeof(MeshedImageElement)) * count;
                        byte[] meshedBuffer = new byte[meshedBufferSize];
                        GCHandle meshedHandle = GCHandle.Alloc(meshedBuffer, GCHandleType.Pinned);
                        IntPtr meshedPtr;
                        meshedPtr = meshedHandle.AddrOfPinnedObject();
                        bool meshedReceived = this.m_pGMCMT_Interface.GetCurrentGMSPMeshedImageList(ref meshedBuffer, meshedBufferSize) != 0;
                        if (meshedReceived)
                        {
                            for (int index = 0; index < count; index = index + 1)
                            {
                                MeshedImageElement meshedImage = (MeshedImageElement)Marshal.PtrToStructure(meshedPtr, typeof(MeshedImageElement));
                                meshedImages.Add(meshedImage);
                                meshedPtr += Marshal.SizeOf(typeof(MeshedImageElement));
                            }
                        }
                        else
                        {
                            count = 0;
                        }
                        meshedHandle.Free();
                        foreach (MeshedImageElement meshedImage in meshedImages)
                        {
                            if (meshedImage.Name == request.Text) { isNameFree = false; break; }
                        }
                    }
                }

                if (!isNameFree)
                {
                    // Dispatcher.Invoke runs the error dialog on the UI thread and blocks this
                    // worker thread until that call returns.
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MeshedImageNameError_Closure { app = app }.RefreshMeshedImageName_DialogueCall));
                }
                else
                {
                    string registeredName = "";
                    // The interface fills registeredName and returns a status code. A return of 1
                    // means the rename was applied, and -1 leads to the confirmation dialog below.
                    // Any other code is only returned to the caller.
                    result = (int) this.m_pGMCMT_Interface.SetMeshedImageName(ref registeredName, request.Text);
                    if (result == 1)
                    {
                        // The parts tree is updated using the name reported back by the interface
                        // together with the requested new name.
                        this.UpdatePartsTree(registeredName, request.Text);
                    }
                    else if (result == -1)
                    {
                        //--- 上書き確認
                        app.refMainWindow.Dispatcher.Invoke(new Action(new MeshedImageNameError_Closure { app = app }.RefreshMeshedImageName_DialogueCall2));
                    }
                }

                // Releases the window lock taken at the start, using the same trailing flags, once
                // the dialog or rename has finished.
                app.Send__AllWindowLock(false, true, false, false);
            }

            return result;
        }

        /// <summary>
        /// Sends history labels to the UI only when the history next or current ID differs from the
        /// cached pair. Unchanged history costs two ID queries and no label transfer.
        /// </summary>
        private void UpdateHistoryLabels()
        {
            if (this.m_bFeaturesEnabled)
            {
                ulong nextId = this.m_pGMCMT_Interface.GetHistoryNextID();
                ulong currentId = this.m_pGMCMT_Interface.GetHistoryCurrentID();
                // A change in either ID is enough. For example, an undo that leaves NextID at 7
                // but moves CurrentID from 6 to 5 still triggers a refresh.
                bool changed = this.m_HistoryNextID != nextId || this.m_HistoryCurrentID != currentId;
                if (changed)
                {
                    List<string> labels = new List<string>();
                    this.m_pGMCMT_Interface.GetHistoryLabels(ref labels);
                    // The cache is updated only after the labels are fetched, so the next call
                    // compares against the IDs that match the labels just sent.
                    this.m_HistoryNextID = nextId;
                    this.m_HistoryCurrentID = currentId;
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.Send__UpdateHistoryLabels(labels);
                }
            }
        }

        /// <summary>
        /// Uses the same change detection as the history labels: the clipboard label is fetched and
        /// sent only when the clipboard ID differs from m_ClipboardID.
        /// </summary>
        private void UpdateClipboardLabel()
        {
            if (this.m_bFeaturesEnabled)
            {
                ulong clipboardId = this.m_pGMCMT_Interface.GetClipboardID();
                bool changed = this.m_ClipboardID != clipboardId;
                if (changed)
                {
                    string label = "";
                    this.m_pGMCMT_Interface.GetClipboardLabel(ref label);
                    this.m_ClipboardID = clipboardId;
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.Send__UpdateClipboardLabel(label);
                }
            }
        }

        /// <summary>
        /// Queues a parts-tree click with its position, the left and middle button flags, the Shift
        /// and Ctrl modifiers, and a left double-click flag.
        /// </summary>
        public void Post_PTMouseDown(uint mouseX, uint mouseY, bool bLeft, bool bMiddle, bool bShift, bool bCtrl, bool bLeftDoubleClick)
        {
            lock (m_QueueLock)
            {
                EditCommand91 command = new EditCommand91();
                command.Number1 = mouseX;
                command.Number2 = mouseY;
                command.Flag1 = bLeft;
                command.Flag2 = bMiddle;
                command.Flag3 = bShift;
                command.Flag4 = bCtrl;
                command.Flag5 = bLeftDoubleClick;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_PTMouseDown(EditCommand91 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.PartsTreeMouseClick(request.Number1, request.Number2, request.Flag1, request.Flag2, request.Flag3, request.Flag4, request.Flag5);
            }
        }

        /// <summary>
        /// Queues a parts-tree drag or move with the current position, the drag start position, and
        /// the button and modifier flags.
        /// </summary>
        public void Post_PTMouseMove(uint mouseX, uint mouseY, uint beginX, uint beginY, bool bMiddleOn, bool bLeft, bool bShift, bool bCtrl)
        {
            lock (m_QueueLock)
            {
                EditCommand92 command = new EditCommand92();
                command.Number1 = mouseX;
                command.Number2 = mouseY;
                command.Number3 = beginX;
                command.Number4 = beginY;
                command.Flag1 = bMiddleOn;
                command.Flag2 = bLeft;
                command.Flag3 = bShift;
                command.Flag4 = bCtrl;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_PTMouseMove(EditCommand92 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.PartsTreeMouseMove(request.Number1, request.Number2, request.Number3, request.Number4, request.Flag1, request.Flag2, request.Flag3, request.Flag4);
            }
        }

        /// <summary>
        /// Reduces the wheel direction to +1 for bPlus and -1 otherwise before queueing, so the
        /// wheel delta's size is not passed on.
        /// </summary>
        public void Post_PTMouseWheel(bool bPlus)
        {
            float direction = (bPlus ? 1f : -1f);
            lock (m_QueueLock)
            {
                EditCommand93 command = new EditCommand93();
                command.Value = direction;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_PTMouseWheel(EditCommand93 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.PartsTree_Scroll(request.Value);
            }
        }

        /// <summary>
        /// Time-table click. Unlike the parts-tree version it carries a right-button flag, and the
        /// flag order is left, right, middle, Shift, Ctrl.
        /// </summary>
        public void Post_TTMouseDown(uint mouseX, uint mouseY, bool bLeft, bool bRight, bool bMiddle, bool bShift, bool bCtrl)
        {
            lock (m_QueueLock)
            {
                EditCommand94 command = new EditCommand94();
                command.Number1 = mouseX;
                command.Number2 = mouseY;
                command.Flag1 = bLeft;
                command.Flag2 = bRight;
                command.Flag3 = bMiddle;
                command.Flag4 = bShift;
                command.Flag5 = bCtrl;
                m_Queue.Enqueue(command);
                m_eventQueue.Set();
            }
        }

        private void Do_TTMouseDown(EditCommand94 request)
        {
            if (m_bFeaturesEnabled)
            {
                m_pGMCMT_Interface.TimeTableMouseClick(request.Number1, request.Number2, request.Flag1, request.Flag2, request.Flag3, request.Flag4, request.Flag5);
            }
        }

        public void Post_TTMouseUp()
        {
            lock (m_QueueLock)
            {
                EditCommand95 command = new EditCommand95();
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }
        /// <summary>
        /// Ends a time-table mouse press. The release carries no state, so all four flags are
        /// passed as false.
        /// </summary>
        private void Do_TTMouseUp(EditCommand95 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.TimeTableMouseUp(false, false, false, false);
            }
        }

        public void Post_TTMouseMove(uint mouseX, uint mouseY, uint beginX, uint beginY, bool bMiddleOn, bool bLeft, bool bShift, bool bCtrl)
        {
            lock (m_QueueLock)
            {
                EditCommand96 command = new EditCommand96();
                command.Number1 = mouseX;
                command.Number2 = mouseY;
                command.Number3 = beginX;
                command.Number4 = beginY;
                command.Flag1 = bMiddleOn;
                command.Flag2 = bLeft;
                command.Flag3 = bShift;
                command.Flag4 = bCtrl;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_TTMouseMove(EditCommand96 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.TimeTableMouseMove(request.Number1, request.Number2, request.Number3, request.Number4, request.Flag1, request.Flag2, request.Flag3, request.Flag4);
            }
        }

        /// <summary>
        /// Queues a time-table wheel step of +1 or -1 with the pointer position and the Shift and
        /// Ctrl state.
        /// </summary>
        public void Post_TTMouseWheel(bool bPlus, Point pos, bool bShift, bool bCtrl)
        {
            float direction = (bPlus ? 1f : -1f);
            lock (m_QueueLock)
            {
                EditCommand97 command = new EditCommand97();
                command.Value = direction;
                command.Position = pos;
                command.Flag1 = bShift;
                command.Flag2 = bCtrl;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_TTMouseWheel(EditCommand97 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                // The WPF point's double coordinates are cast to uint, dropping the fraction, so a
                // position of (12.8, 40.2) is sent as (12, 40).
                this.m_pGMCMT_Interface.TimeTable_Scroll(request.Value, (uint)request.Position.X, (uint)request.Position.Y, request.Flag1, request.Flag2);
            }
        }

        public void Post_TTGridStep(uint gridStep)
        {
            lock (m_QueueLock)
            {
                EditCommand98 command = new EditCommand98();
                command.Number = gridStep;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_TTGridStep(EditCommand98 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.TimeTable_GridStep(request.Number);
            }
        }

        /// <summary>
        /// bZoomUp is queued as-is. Do_TTSetVolume passes it straight to TimeTable_SetVolume.
        /// </summary>
        public void Post_TTSetVolume(bool bZoomUp)
        {
            lock (m_QueueLock)
            {
                EditCommand99 command = new EditCommand99();
                command.Flag = bZoomUp;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_TTSetVolume(EditCommand99 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                this.m_pGMCMT_Interface.TimeTable_SetVolume(request.Flag);
            }
        }

        /// <summary>
        /// Captures the chosen menu command together with the part name and frame that were
        /// selected when the menu opened. Later selection changes therefore do not affect the
        /// action.
        /// </summary>
        public void Post_TTContextMenu(TimeTableWindow.CONTEXT_MENU_COMMAND menuItem, string selectedPartsName_AtOpenMenu, int selectedPartsFrame_AtOpenMenu)
        {
            lock (m_QueueLock)
            {
                EditCommand102 command = new EditCommand102();
                command.MenuCommand = menuItem;
                command.Text = selectedPartsName_AtOpenMenu;
                command.Number = selectedPartsFrame_AtOpenMenu;
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Chooses a path by menu command. Editing or adding events opens UI on the main window
        /// thread, deleting events goes straight to the interface, and any other command is
        /// forwarded generically.
        /// </summary>
        private void Do_TTContextMenu(EditCommand102 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                if (request.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.EDIT_EVENT)
                {
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    // The closure carries this instance and the request, so the event editor on
                    // the UI thread can use the part name and frame. Invoke blocks the worker
                    // until the UI call returns.
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MotionEventUpdate_Closure { motionEvent = new MotionEvent_Closure { owner = this, args = request }, app = app }.motionEvent_delegate_UpdateEvent));
                }
                else if (request.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.DELETE_EVENT)
                {
                    // Deleting a single event is done by setting the event at that part and frame
                    // to an empty string.
                    this.m_pGMCMT_Interface.SetCurrentMotionEvent(request.Text, request.Number, "");
                }
                else if (request.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.ADD_MULTI_EVENTS)
                {
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MotionEventAdd_Closure { motionEvent = new MotionEvent_Closure { owner = this, args = request }, app = app }.motionEvent_delegate_AddEvents));
                }
                else if (request.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.DELETE_MULTI_EVENTS)
                {
                    m_pGMCMT_Interface.DeleteCurrentMotionMultiEvents(request.Text, request.Number);
                }
                else
                {
                    // Remaining commands are sent as the enum's numeric value, with the frame cast
                    // to uint.
                    m_pGMCMT_Interface.TimeTable_ContextMenu((uint)request.MenuCommand, request.Text, (uint)request.Number);
                }
            }
        }

        public void Post_TTEditModeButtonClick()
        {
            lock (m_QueueLock)
            {
                EditCommand35 command = new EditCommand35();
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }

        private void Do_TTEditModeButtonClick(EditCommand35 request)
        {
            if (this.m_bFeaturesEnabled)
            {
                // The interface toggles the edit mode and returns the new mode. Only a value of 1
                // shows the button as active.
                uint editMode = this.m_pGMCMT_Interface.TimeTableEditButtonClick();
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__UpdateTimeTableEditModeButton(editMode == 1u);
            }
        }

        public void Post_TTMouseOut()
        {
            lock (m_QueueLock)
            {
                EditCommand103 command = new EditCommand103();
                this.m_Queue.Enqueue(command);
                this.m_eventQueue.Set();
            }
        }
        private void Do_TTMouseOut(EditCommand103 request)
        {
            if (m_bFeaturesEnabled)
            {
                m_pGMCMT_Interface.TimeTableMouseOut();
            }
        }
        /// <summary>
        /// Hands a batch over to processing: m_ProcQueue is replaced by a new queue holding the
        /// pending commands in their original order, and m_Queue is emptied so later posts start a
        /// new batch. When nothing is pending, m_ProcQueue is left unchanged.
        /// </summary>
        private bool TakeQueuedCommands()
        {
            bool hasCommands = this.m_Queue.Count > 0;
            if (hasCommands)
            {
                this.m_ProcQueue = new Queue<EditCommand>(this.m_Queue.ToArray<EditCommand>());
                this.m_Queue.Clear();
            }
            return true;
        }
    }
}
