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
    partial class iiii
    {
        public int jjjjijji(ijijjijj iiii)
        {
            int result = 0;
            lock (bo)
            {
                if (!br) { return 0; }
                
                if (iiii.iiij == 2)
                {
                    bi.UVE_SetTextValue_FD(iiii.iiij, (int) iiii.iiii);
                }
                else
                {
                    bi.UVE_SetTextValue(iiii.iiij, (float) iiii.iiii);
                }
                result = 0;
            }

            return result;
        }

        public void jiijjjjj(int iiii)
        {
            lock (bn)
            {
                ijijjjii command = new ijijjjii();
                command.iiii = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jjjjijij(ijijjjii iiii)
        {
            int result = 0;
            lock (bo)
            {
                if (!this.br) { return 0; }

                this.bi.UVE_SetValue_SubMeshIPType(iiii.iiii);
                result = 0;
            }

            return result;
        }

        public void jiijjjji()
        {
            lock (bn)
            {
                ijijijii command = new ijijijii();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jjjjijii(ijijijii iiii)
        {
            int result = 0;
            lock (bo)
            {
                if (!this.br) { return 0; }

                this.bi.UVE_ResetVertices();
                result = 0;
            }

            return result;
        }

        public void jiijjjii(uint iiii, uint iiij, uint iiji, uint iijj)
        {
            lock (bn)
            {
                ijijijij command = new ijijijij();
                command.iiii = iiii;
                command.iiij = iiij;
                command.iiji = iiji;
                command.iijj = iijj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jjjjiiji(ijijijij iiii)
        {
            int result = 0;

            lock (bo)
            {
                if (!this.br) { return 0; }

                this.bi.UVE_ChangeMeshDivCount(iiii.iiii, iiii.iiij, iiii.iiji, iiii.iijj);
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__RequestInformAppDAta(true, false);
                result = 0;
            }

            return result;
        }

        public void ijjjiijj()
        {
            lock (bn)
            {
                ijijjiii command = new ijijjiii();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jijjijij(ijijjiii iiii)
        {
            bool notActive = this.bu != new a(this.jjjiiiij);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (bo)
                {
                    if (!this.br) { return 0; }
                }
                return result;
            }
        }

        public void ijjjiiji()
        {
            lock (bn)
            {
                ijijjiij command = new ijijjiij();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jijjijii(ijijjiij iiii)
        {
            bool notActive = this.bu != new a(this.jjjiiiij);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (bo)
                {
                    if (this.br)
                    {
                        this.bi.ReplaceUVEImage();
                        result = 0;
                    }
                }
                return result;
            }
        }

        public void jijiiiij(string iiii)
        {
            lock (bn)
            {
                ijijijji command = new ijijijji();
                command.iiii = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jjjjijjj(ijijijji iiii)
        {
            bool notActive = this.bu != new a(this.jjjiiiij);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (bo)
                {
                    if (!this.br) { return 0; }

                    this.bi.UVEBoneCellFocus(iiii.iiii);
                    result = 0;
                }
                return result;
            }
        }

        public void ijijiiij(List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> iiii, List<string> iiij)
        {
            lock (bn)
            {
                ijijijjj command = new ijijijjj();
                command.iiij = iiii;
                command.iiii = iiij;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jjii(ijijijjj iiii)
        {
            bool notActive = this.bu != new a(this.jjjiiiij);
            int result = 0;
            if (notActive)
            {
                return 0;
            }
            else
            {
                lock (bo)
                {
                    if (!this.br) { return 0; }
                    int elementSize = Marshal.SizeOf(typeof(MESHED_IMAGE_POINT_ATTACHED_BONE_INFO));

                    byte[] weightBuffer = new byte[elementSize * 16];
                    GCHandle weightHandle = GCHandle.Alloc(weightBuffer, GCHandleType.Pinned);
                    IntPtr writePtr;
                    writePtr = weightHandle.AddrOfPinnedObject();
                    for (int index = 0; index < 16; index = index + 1)
                    {
                        Marshal.StructureToPtr(iiii.iiij[index], writePtr, false);
                        writePtr += elementSize;
                    }
                    UVEFocusElement_BoneNames boneNames = default(UVEFocusElement_BoneNames);
                    boneNames.BoneName_0 = iiii.iiii[0];
                    boneNames.BoneName_1 = iiii.iiii[1];
                    boneNames.BoneName_2 = iiii.iiii[2];
                    boneNames.BoneName_3 = iiii.iiii[3];
                    boneNames.BoneName_4 = iiii.iiii[4];
                    boneNames.BoneName_5 = iiii.iiii[5];
                    boneNames.BoneName_6 = iiii.iiii[6];
                    boneNames.BoneName_7 = iiii.iiii[7];
                    boneNames.BoneName_8 = iiii.iiii[8];
                    boneNames.BoneName_9 = iiii.iiii[9];
                    boneNames.BoneName_10 = iiii.iiii[10];
                    boneNames.BoneName_11 = iiii.iiii[11];
                    boneNames.BoneName_12 = iiii.iiii[12];
                    boneNames.BoneName_13 = iiii.iiii[13];
                    boneNames.BoneName_14 = iiii.iiii[14];
                    boneNames.BoneName_15 = iiii.iiii[15];

                    int nameSize = Marshal.SizeOf(typeof(UVEFocusElement_BoneNames));
                    byte[] nameBuffer = new byte[nameSize];
                    GCHandle nameHandle = GCHandle.Alloc(nameBuffer, GCHandleType.Pinned);
                    IntPtr namePtr;
                    namePtr = nameHandle.AddrOfPinnedObject();
                    Marshal.StructureToPtr(boneNames, namePtr, false);
                    this.bi.ApplyMeshedImageWeightParams(ref weightBuffer, elementSize * 16, ref nameBuffer, nameSize);
                    nameHandle.Free();
                    weightHandle.Free();
                    result = 0;
                }
                return result;
            }
        }

        public void jiiiijjj(string iiii)
        {
            lock (bn)
            {
                ijijjjij command = new ijijjjij();
                command.iiii = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int jjiijiji(ijijjjij iiii)
        {
            if (this.bu != new a(this.jjjiiiij)) { return 0; }

            int result = 0;
            lock (bo)
            {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__AllWindowLock(true, true, false, false);

                bool isNameFree = true;
                List<PartsListElement> parts = new List<PartsListElement>();
                int count = 0;
                count = (int)this.bi.GetCurrentGMSPPartsCount();
                if (count > 0)
                {
                    int bufferSize = Marshal.SizeOf(typeof(PartsListElement)) * count;
                    byte[] buffer = new byte[bufferSize];
                    GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                    IntPtr readPtr;
                    readPtr = handle.AddrOfPinnedObject();
                    bool received = this.bi.GetCurrentGMSPPartsList(ref buffer, bufferSize) != 0;
                    if (received)
                    {
                        for (int index = 0; index < count; index = index + 1)
                        {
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
                        if (part.Name == iiii.iiii) { isNameFree = false; break; }
                    }
                }

                if (isNameFree)
                {
                    count = (int)this.bi.GetCurrentGMSPMeshedImageCount();
                    if (count > 0)
                    {
                        List<MeshedImageElement> meshedImages = new List<MeshedImageElement>();
                        int meshedBufferSize = Marshal.SizeOf(typeof(MeshedImageElement)) * count;
                        byte[] meshedBuffer = new byte[meshedBufferSize];
                        GCHandle meshedHandle = GCHandle.Alloc(meshedBuffer, GCHandleType.Pinned);
                        IntPtr meshedPtr;
                        meshedPtr = meshedHandle.AddrOfPinnedObject();
                        bool meshedReceived = this.bi.GetCurrentGMSPMeshedImageList(ref meshedBuffer, meshedBufferSize) != 0;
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
                            if (meshedImage.Name == iiii.iiii) { isNameFree = false; break; }
                        }
                    }
                }

                if (!isNameFree)
                {
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MeshedImageNameError_Closure { app = app }.RefreshMeshedImageName_DialogueCall));
                }
                else
                {
                    string registeredName = "";
                    result = (int) this.bi.SetMeshedImageName(ref registeredName, iiii.iiii);
                    if (result == 1)
                    {
                        this.jjjijjjj(registeredName, iiii.iiii);
                    }
                    else if (result == -1)
                    {
                        //--- 上書き確認
                        app.refMainWindow.Dispatcher.Invoke(new Action(new MeshedImageNameError_Closure { app = app }.RefreshMeshedImageName_DialogueCall2));
                    }
                }

                app.Send__AllWindowLock(false, true, false, false);
            }

            return result;
        }

        private void jjjijjji()
        {
            if (this.br)
            {
                ulong nextId = this.bi.GetHistoryNextID();
                ulong currentId = this.bi.GetHistoryCurrentID();
                bool changed = this.cd != nextId || this.ce != currentId;
                if (changed)
                {
                    List<string> labels = new List<string>();
                    this.bi.GetHistoryLabels(ref labels);
                    this.cd = nextId;
                    this.ce = currentId;
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.Send__UpdateHistoryLabels(labels);
                }
            }
        }

        private void jjjijijj()
        {
            if (this.br)
            {
                ulong clipboardId = this.bi.GetClipboardID();
                bool changed = this.cf != clipboardId;
                if (changed)
                {
                    string label = "";
                    this.bi.GetClipboardLabel(ref label);
                    this.cf = clipboardId;
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.Send__UpdateClipboardLabel(label);
                }
            }
        }

        public void iijjjjji(uint iiii, uint iiij, bool iiji, bool iijj, bool ijii, bool ijij, bool ijji)
        {
            lock (bn)
            {
                ijijjjji command = new ijijjjji();
                command.ijij = iiii;
                command.ijji = iiij;
                command.iiij = iiji;
                command.iijj = iijj;
                command.ijii = ijii;
                command.iiii = ijij;
                command.iiji = ijji;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void iijjjijj(ijijjjji iiii)
        {
            if (this.br)
            {
                this.bi.PartsTreeMouseClick(iiii.ijij, iiii.ijji, iiii.iiij, iiii.iijj, iiii.ijii, iiii.iiii, iiii.iiji);
            }
        }

        public void iijjjjjj(uint iiii, uint iiij, uint iiji, uint iijj, bool ijii, bool ijij, bool ijji, bool ijjj)
        {
            lock (bn)
            {
                ijijjjjj command = new ijijjjjj();
                command.ijji = iiii;
                command.ijjj = iiij;
                command.ijii = iiji;
                command.ijij = iijj;
                command.iiji = ijii;
                command.iiij = ijij;
                command.iijj = ijji;
                command.iiii = ijjj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void iijjjjii(ijijjjjj iiii)
        {
            if (this.br)
            {
                this.bi.PartsTreeMouseMove(iiii.ijji, iiii.ijjj, iiii.ijii, iiii.ijij, iiii.iiji, iiii.iiij, iiii.iijj, iiii.iiii);
            }
        }

        public void ijiiiiii(bool iiii)
        {
            float direction = (iiii ? 1f : -1f);
            lock (bn)
            {
                ijjiiiii command = new ijjiiiii();
                command.iiii = direction;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void iijjjjij(ijjiiiii iiii)
        {
            if (this.br)
            {
                this.bi.PartsTree_Scroll(iiii.iiii);
            }
        }

        public void ijiiijij(uint iiii, uint iiij, bool iiji, bool iijj, bool ijii, bool ijij, bool ijji)
        {
            lock (bn)
            {
                ijjiiiij command = new ijjiiiij();
                command.ijij = iiii;
                command.ijji = iiij;
                command.iiij = iiji;
                command.iijj = iijj;
                command.iiji = ijii;
                command.ijii = ijij;
                command.iiii = ijji;
                bp.Enqueue(command);
                bk.Set();
            }
        }

        private void jjjiijij(ijjiiiij iiii)
        {
            if (br)
            {
                bi.TimeTableMouseClick(iiii.ijij, iiii.ijji, iiii.iiij, iiii.iijj, iiii.iiji, iiii.ijii, iiii.iiii);
            }
        }

        public void ijiijiij()
        {
            lock (bn)
            {
                ijjiiiji command = new ijjiiiji();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }
        private void jjjijiij(ijjiiiji iiii)
        {
            if (this.br)
            {
                this.bi.TimeTableMouseUp(false, false, false, false);
            }
        }

        public void ijiiijji(uint iiii, uint iiij, uint iiji, uint iijj, bool ijii, bool ijij, bool ijji, bool ijjj)
        {
            lock (bn)
            {
                ijjiiijj command = new ijjiiijj();
                command.ijji = iiii;
                command.ijjj = iiij;
                command.ijii = iiji;
                command.ijij = iijj;
                command.iiji = ijii;
                command.iiij = ijij;
                command.iijj = ijji;
                command.iiii = ijjj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void jjjiijji(ijjiiijj iiii)
        {
            if (this.br)
            {
                this.bi.TimeTableMouseMove(iiii.ijji, iiii.ijjj, iiii.ijii, iiii.ijij, iiii.iiji, iiii.iiij, iiii.iijj, iiii.iiii);
            }
        }

        public void ijiijiii(bool iiii, Point iiij, bool iiji, bool iijj)
        {
            float direction = (iiii ? 1f : -1f);
            lock (bn)
            {
                ijjiijii command = new ijjiijii();
                command.iijj = direction;
                command.iiji = iiij;
                command.iiij = iiji;
                command.iiii = iijj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void jjjijiii(ijjiijii iiii)
        {
            if (this.br)
            {
                this.bi.TimeTable_Scroll(iiii.iijj, (uint)iiii.iiji.X, (uint)iiii.iiji.Y, iiii.iiij, iiii.iiii);
            }
        }

        public void ijiiijii(uint iiii)
        {
            lock (bn)
            {
                ijjiijij command = new ijjiijij();
                command.iiii = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void jjjiijii(ijjiijij iiii)
        {
            if (this.br)
            {
                this.bi.TimeTable_GridStep(iiii.iiii);
            }
        }

        public void ijiijiji(bool iiii)
        {
            lock (bn)
            {
                ijjiijji command = new ijjiijji();
                command.iiii = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void jjjijiji(ijjiijji iiii)
        {
            if (this.br)
            {
                this.bi.TimeTable_SetVolume(iiii.iiii);
            }
        }

        public void ijiiiijj(TimeTableWindow.CONTEXT_MENU_COMMAND iiii, string iiij, int iiji)
        {
            lock (bn)
            {
                ijjiijjj command = new ijjiijjj();
                command.iiii = iiii;
                command.iiji = iiij;
                command.iiij = iiji;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void jjjiiijj(ijjiijjj iiii)
        {
            if (this.br)
            {
                if (iiii.iiii == TimeTableWindow.CONTEXT_MENU_COMMAND.EDIT_EVENT)
                {
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MotionEventUpdate_Closure { motionEvent = new MotionEvent_Closure { owner = this, args = iiii }, app = app }.motionEvent_delegate_UpdateEvent));
                }
                else if (iiii.iiii == TimeTableWindow.CONTEXT_MENU_COMMAND.DELETE_EVENT)
                {
                    this.bi.SetCurrentMotionEvent(iiii.iiji, iiii.iiij, "");
                }
                else if (iiii.iiii == TimeTableWindow.CONTEXT_MENU_COMMAND.ADD_MULTI_EVENTS)
                {
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MotionEventAdd_Closure { motionEvent = new MotionEvent_Closure { owner = this, args = iiii }, app = app }.motionEvent_delegate_AddEvents));
                }
                else if (iiii.iiii == TimeTableWindow.CONTEXT_MENU_COMMAND.DELETE_MULTI_EVENTS)
                {
                    bi.DeleteCurrentMotionMultiEvents(iiii.iiji, iiii.iiij);
                }
                else
                {
                    bi.TimeTable_ContextMenu((uint)iiii.iiii, iiii.iiji, (uint)iiii.iiij);
                }
            }
        }

        public void ijiiiiji()
        {
            lock (bn)
            {
                ijjijiij command = new ijjijiij();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void jjjiiiji(ijjijiij iiii)
        {
            if (this.br)
            {
                uint editMode = this.bi.TimeTableEditButtonClick();
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__UpdateTimeTableEditModeButton(editMode == 1u);
            }
        }

        public void ijiiijjj()
        {
            lock (bn)
            {
                ijjijiii command = new ijjijiii();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }
        private void jjjiijjj(ijjijiii iiii)
        {
            if (br)
            {
                bi.TimeTableMouseOut();
            }
        }
        private bool iiijijij()
        {
            bool hasCommands = this.bp.Count > 0;
            if (hasCommands)
            {
                this.bq = new Queue<iijj>(this.bp.ToArray<iijj>());
                this.bp.Clear();
            }
            return true;
        }
    }
}
