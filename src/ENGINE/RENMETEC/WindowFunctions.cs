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
        public int Do_UVE_SetTextValue(EditCommand88 iiii)
        {
            int result = 0;
            lock (bo)
            {
                if (!br) { return 0; }
                
                if (iiii.Number == 2)
                {
                    bi.UVE_SetTextValue_FD(iiii.Number, (int) iiii.Value);
                }
                else
                {
                    bi.UVE_SetTextValue(iiii.Number, (float) iiii.Value);
                }
                result = 0;
            }

            return result;
        }

        public void Post_UVE_SetSubMeshIPType(int iiii)
        {
            lock (bn)
            {
                EditCommand89 command = new EditCommand89();
                command.Number = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_UVE_SetSubMeshIPType(EditCommand89 iiii)
        {
            int result = 0;
            lock (bo)
            {
                if (!this.br) { return 0; }

                this.bi.UVE_SetValue_SubMeshIPType(iiii.Number);
                result = 0;
            }

            return result;
        }

        public void Post_UVE_ResetUVVertices()
        {
            lock (bn)
            {
                EditCommand81 command = new EditCommand81();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_UVE_ResetUVVertices(EditCommand81 iiii)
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

        public void Post_UVE_ChangeDivCount(uint iiii, uint iiij, uint iiji, uint iijj)
        {
            lock (bn)
            {
                EditCommand82 command = new EditCommand82();
                command.Number1 = iiii;
                command.Number2 = iiij;
                command.Number3 = iiji;
                command.Number4 = iijj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_UVE_ChangeDivCount(EditCommand82 iiii)
        {
            int result = 0;

            lock (bo)
            {
                if (!this.br) { return 0; }

                this.bi.UVE_ChangeMeshDivCount(iiii.Number1, iiii.Number2, iiii.Number3, iiii.Number4);
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__RequestInformAppDAta(true, false);
                result = 0;
            }

            return result;
        }

        public void Post_InformMeshedImageParamsForUVE()
        {
            lock (bn)
            {
                EditCommand85 command = new EditCommand85();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_InformMeshedImageParamsForUVE(EditCommand85 iiii)
        {
            bool notActive = this.bu != new StateHandler(this.State_Running);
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

        public void Post_ReplaceUVEImage()
        {
            lock (bn)
            {
                EditCommand86 command = new EditCommand86();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_ReplaceUVEImage(EditCommand86 iiii)
        {
            bool notActive = this.bu != new StateHandler(this.State_Running);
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

        public void Post_UVEBoneCellFocus(string iiii)
        {
            lock (bn)
            {
                EditCommand83 command = new EditCommand83();
                command.Text = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_UVEBoneCellFocus(EditCommand83 iiii)
        {
            bool notActive = this.bu != new StateHandler(this.State_Running);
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

                    this.bi.UVEBoneCellFocus(iiii.Text);
                    result = 0;
                }
                return result;
            }
        }

        public void Post_ApplyMeshedImageWeightParams(List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> iiii, List<string> iiij)
        {
            lock (bn)
            {
                EditCommand84 command = new EditCommand84();
                command.List1 = iiii;
                command.List2 = iiij;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_ApplyMeshedImageWeightParams(EditCommand84 iiii)
        {
            bool notActive = this.bu != new StateHandler(this.State_Running);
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
                        Marshal.StructureToPtr(iiii.List1[index], writePtr, false);
                        writePtr += elementSize;
                    }
                    UVEFocusElement_BoneNames boneNames = default(UVEFocusElement_BoneNames);
                    boneNames.BoneName_0 = iiii.List2[0];
                    boneNames.BoneName_1 = iiii.List2[1];
                    boneNames.BoneName_2 = iiii.List2[2];
                    boneNames.BoneName_3 = iiii.List2[3];
                    boneNames.BoneName_4 = iiii.List2[4];
                    boneNames.BoneName_5 = iiii.List2[5];
                    boneNames.BoneName_6 = iiii.List2[6];
                    boneNames.BoneName_7 = iiii.List2[7];
                    boneNames.BoneName_8 = iiii.List2[8];
                    boneNames.BoneName_9 = iiii.List2[9];
                    boneNames.BoneName_10 = iiii.List2[10];
                    boneNames.BoneName_11 = iiii.List2[11];
                    boneNames.BoneName_12 = iiii.List2[12];
                    boneNames.BoneName_13 = iiii.List2[13];
                    boneNames.BoneName_14 = iiii.List2[14];
                    boneNames.BoneName_15 = iiii.List2[15];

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

        public void Post_SetMeshedImageName(string iiii)
        {
            lock (bn)
            {
                EditCommand90 command = new EditCommand90();
                command.Text = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        public int Do_SetMeshedImageName(EditCommand90 iiii)
        {
            if (this.bu != new StateHandler(this.State_Running)) { return 0; }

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
                        if (part.Name == iiii.Text) { isNameFree = false; break; }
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
                            if (meshedImage.Name == iiii.Text) { isNameFree = false; break; }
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
                    result = (int) this.bi.SetMeshedImageName(ref registeredName, iiii.Text);
                    if (result == 1)
                    {
                        this.UpdatePartsTree(registeredName, iiii.Text);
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

        public void Post_PTMouseDown(uint iiii, uint iiij, bool iiji, bool iijj, bool ijii, bool ijij, bool ijji)
        {
            lock (bn)
            {
                EditCommand91 command = new EditCommand91();
                command.Number1 = iiii;
                command.Number2 = iiij;
                command.Flag1 = iiji;
                command.Flag2 = iijj;
                command.Flag3 = ijii;
                command.Flag4 = ijij;
                command.Flag5 = ijji;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_PTMouseDown(EditCommand91 iiii)
        {
            if (this.br)
            {
                this.bi.PartsTreeMouseClick(iiii.Number1, iiii.Number2, iiii.Flag1, iiii.Flag2, iiii.Flag3, iiii.Flag4, iiii.Flag5);
            }
        }

        public void Post_PTMouseMove(uint iiii, uint iiij, uint iiji, uint iijj, bool ijii, bool ijij, bool ijji, bool ijjj)
        {
            lock (bn)
            {
                EditCommand92 command = new EditCommand92();
                command.Number1 = iiii;
                command.Number2 = iiij;
                command.Number3 = iiji;
                command.Number4 = iijj;
                command.Flag1 = ijii;
                command.Flag2 = ijij;
                command.Flag3 = ijji;
                command.Flag4 = ijjj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_PTMouseMove(EditCommand92 iiii)
        {
            if (this.br)
            {
                this.bi.PartsTreeMouseMove(iiii.Number1, iiii.Number2, iiii.Number3, iiii.Number4, iiii.Flag1, iiii.Flag2, iiii.Flag3, iiii.Flag4);
            }
        }

        public void Post_PTMouseWheel(bool iiii)
        {
            float direction = (iiii ? 1f : -1f);
            lock (bn)
            {
                EditCommand93 command = new EditCommand93();
                command.Value = direction;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_PTMouseWheel(EditCommand93 iiii)
        {
            if (this.br)
            {
                this.bi.PartsTree_Scroll(iiii.Value);
            }
        }

        public void Post_TTMouseDown(uint iiii, uint iiij, bool iiji, bool iijj, bool ijii, bool ijij, bool ijji)
        {
            lock (bn)
            {
                EditCommand94 command = new EditCommand94();
                command.Number1 = iiii;
                command.Number2 = iiij;
                command.Flag1 = iiji;
                command.Flag2 = iijj;
                command.Flag3 = ijii;
                command.Flag4 = ijij;
                command.Flag5 = ijji;
                bp.Enqueue(command);
                bk.Set();
            }
        }

        private void Do_TTMouseDown(EditCommand94 iiii)
        {
            if (br)
            {
                bi.TimeTableMouseClick(iiii.Number1, iiii.Number2, iiii.Flag1, iiii.Flag2, iiii.Flag3, iiii.Flag4, iiii.Flag5);
            }
        }

        public void Post_TTMouseUp()
        {
            lock (bn)
            {
                EditCommand95 command = new EditCommand95();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }
        private void Do_TTMouseUp(EditCommand95 iiii)
        {
            if (this.br)
            {
                this.bi.TimeTableMouseUp(false, false, false, false);
            }
        }

        public void Post_TTMouseMove(uint iiii, uint iiij, uint iiji, uint iijj, bool ijii, bool ijij, bool ijji, bool ijjj)
        {
            lock (bn)
            {
                EditCommand96 command = new EditCommand96();
                command.Number1 = iiii;
                command.Number2 = iiij;
                command.Number3 = iiji;
                command.Number4 = iijj;
                command.Flag1 = ijii;
                command.Flag2 = ijij;
                command.Flag3 = ijji;
                command.Flag4 = ijjj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_TTMouseMove(EditCommand96 iiii)
        {
            if (this.br)
            {
                this.bi.TimeTableMouseMove(iiii.Number1, iiii.Number2, iiii.Number3, iiii.Number4, iiii.Flag1, iiii.Flag2, iiii.Flag3, iiii.Flag4);
            }
        }

        public void Post_TTMouseWheel(bool iiii, Point iiij, bool iiji, bool iijj)
        {
            float direction = (iiii ? 1f : -1f);
            lock (bn)
            {
                EditCommand97 command = new EditCommand97();
                command.Value = direction;
                command.Position = iiij;
                command.Flag1 = iiji;
                command.Flag2 = iijj;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_TTMouseWheel(EditCommand97 iiii)
        {
            if (this.br)
            {
                this.bi.TimeTable_Scroll(iiii.Value, (uint)iiii.Position.X, (uint)iiii.Position.Y, iiii.Flag1, iiii.Flag2);
            }
        }

        public void Post_TTGridStep(uint iiii)
        {
            lock (bn)
            {
                EditCommand98 command = new EditCommand98();
                command.Number = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_TTGridStep(EditCommand98 iiii)
        {
            if (this.br)
            {
                this.bi.TimeTable_GridStep(iiii.Number);
            }
        }

        public void Post_TTSetVolume(bool iiii)
        {
            lock (bn)
            {
                EditCommand99 command = new EditCommand99();
                command.Flag = iiii;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_TTSetVolume(EditCommand99 iiii)
        {
            if (this.br)
            {
                this.bi.TimeTable_SetVolume(iiii.Flag);
            }
        }

        public void Post_TTContextMenu(TimeTableWindow.CONTEXT_MENU_COMMAND iiii, string iiij, int iiji)
        {
            lock (bn)
            {
                EditCommand102 command = new EditCommand102();
                command.MenuCommand = iiii;
                command.Text = iiij;
                command.Number = iiji;
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_TTContextMenu(EditCommand102 iiii)
        {
            if (this.br)
            {
                if (iiii.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.EDIT_EVENT)
                {
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MotionEventUpdate_Closure { motionEvent = new MotionEvent_Closure { owner = this, args = iiii }, app = app }.motionEvent_delegate_UpdateEvent));
                }
                else if (iiii.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.DELETE_EVENT)
                {
                    this.bi.SetCurrentMotionEvent(iiii.Text, iiii.Number, "");
                }
                else if (iiii.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.ADD_MULTI_EVENTS)
                {
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.refMainWindow.Dispatcher.Invoke(new Action(new MotionEventAdd_Closure { motionEvent = new MotionEvent_Closure { owner = this, args = iiii }, app = app }.motionEvent_delegate_AddEvents));
                }
                else if (iiii.MenuCommand == TimeTableWindow.CONTEXT_MENU_COMMAND.DELETE_MULTI_EVENTS)
                {
                    bi.DeleteCurrentMotionMultiEvents(iiii.Text, iiii.Number);
                }
                else
                {
                    bi.TimeTable_ContextMenu((uint)iiii.MenuCommand, iiii.Text, (uint)iiii.Number);
                }
            }
        }

        public void Post_TTEditModeButtonClick()
        {
            lock (bn)
            {
                EditCommand35 command = new EditCommand35();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }

        private void Do_TTEditModeButtonClick(EditCommand35 iiii)
        {
            if (this.br)
            {
                uint editMode = this.bi.TimeTableEditButtonClick();
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                app.Send__UpdateTimeTableEditModeButton(editMode == 1u);
            }
        }

        public void Post_TTMouseOut()
        {
            lock (bn)
            {
                EditCommand103 command = new EditCommand103();
                this.bp.Enqueue(command);
                this.bk.Set();
            }
        }
        private void Do_TTMouseOut(EditCommand103 iiii)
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
                this.bq = new Queue<EditCommand>(this.bp.ToArray<EditCommand>());
                this.bp.Clear();
            }
            return true;
        }
    }
}
