using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace RENMETEC {
    partial class GMCMTInterface {

        #region Command queue

        int Do_PauseMotion(EditCommand9 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.PauseMotion(command.Flag);
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(false, false);

            return 0;
        }
        public void Post_LockEditUnderMotionPlay(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand10 command = new EditCommand10();
                command.Flag = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_LockEditUnderMotionPlay(EditCommand10 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.LockEditUnderMotionPlay(command.Flag);
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(false, false);

            return 0;
        }
        public void Post_SetIKMode(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand11 command = new EditCommand11();
                command.Flag = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_SetIKMode(EditCommand11 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.SetIKMode(command.Flag);

            return 0;
        }
        public void Post_SetSoundOnOff(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand12 command = new EditCommand12();
                command.Flag = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_SetSoundOnOff(EditCommand12 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.SetSoundOnOff(command.Flag);

            return 0;
        }
        public void Post_SetCompColorMode(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand13 command = new EditCommand13();
                command.Flag = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_SetCompColorMode(EditCommand13 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.SetCompColorMode(command.Flag);

            return 0;
        }
        public void Post_ReverseProjectYAxis() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand14 command = new EditCommand14();

                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_ReverseProjectYAxis(EditCommand14 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.ReverseProjectYAxis();

            return 0;
        }
        public void Post_ReverseProjectRotation() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand15 command = new EditCommand15();

                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_ReverseProjectRotation(EditCommand15 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.ReverseProjectRotation();

            return 0;
        }

        public void Post_MainContextMenu(double iiii, double iiij) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand16 command = new EditCommand16();
                command.Value1 = iiii;
                command.Value2 = iiij;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_MainContextMenu(EditCommand16 command) {
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            uint itemCount = bi.GetMainContextMenu_ItemCount();
            int elementSize = Marshal.SizeOf(typeof(PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT));
            int bufferSize = (int)(itemCount * elementSize);
            byte[] buffer = new byte[bufferSize];
            System.Runtime.InteropServices.GCHandle bufferHandle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            IntPtr bufferAddress = bufferHandle.AddrOfPinnedObject();

            bool menuOption = false;

            uint returnedCount = bi.RequestMainContextMenu(ref menuOption, ref buffer, bufferSize,
                (float)command.Value1, (float)command.Value2);
            System.Collections.Generic.List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT> menuItems = new System.Collections.Generic.List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT>();

            menuItems.Clear();
            for(uint index = 0; index < returnedCount; ++index) {
                menuItems.Add((PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT)Marshal.PtrToStructure(
                    (IntPtr)(bufferAddress.ToInt64() + (elementSize * index)), typeof(PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT)));
            }

            bufferHandle.Free();

            if(returnedCount > 0) {
                app.Send__OpenMainContextMenu(menuItems, menuOption);
            }

            return 0;
        }
        #endregion

        #region Handlers for inner request
        public void Post_SetComboMotionPlay(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand17 command = new EditCommand17();
                command.Flag = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }



        int Do_SetComboMotionPlay(EditCommand17 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.SetComboMotionPlay(command.Flag);

            return 0;
        }


        public void Post_SetCurrentFrame() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand18 command = new EditCommand18();

                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int Do_SetCurrentFrame(EditCommand18 command) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            bi.RequestSetCurrentFrame();

            return 0;
        }


        public void Post_ReloadSprite(string iiii, string iiij) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);

                EditCommand21 command = new EditCommand21();
                command.Text2 = iiij;
                command.Text1 = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        public int Do_ReloadSprite(EditCommand21 iiii) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }
            m_CommandHolder8 = new CommandHolder8();
            m_CommandHolder8.com = iiii;
            bu = new StateHandler(ReloadSpriteProc);

            return 0;
        }

        public void Post_SpriteAnimationSetting(bool iiii, uint iiij,
                uint iiji, uint iijj, bool ijii, bool ijij, bool ijji, bool ijjj, double jiii, bool jiij, uint jiji) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);

                EditCommand22 command = new EditCommand22();
                command.Flag1 = iiii;
                command.Number1 = iiij;
                command.Number2 = iiji;
                command.Number3 = iijj;
                command.Flag2 = ijii;
                command.Flag3 = ijij;
                command.Flag4 = ijji;
                command.Flag5 = ijjj;
                command.Value = jiii;
                command.Flag6 = jiij;
                command.Number4 = jiji;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int Do_SpriteAnimationSetting(EditCommand22 iiii) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            m_CommandHolder6 = new CommandHolder6();
            m_CommandHolder6.com = iiii;
            bu = new StateHandler(SpriteAnimationSettingProc);

            return 0;
        }

        public void Post_EditMotion(bool iiii, uint iiij, uint iiji, string iijj, bool ijii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand23 command = new EditCommand23();
                command.Flag1 = iiii;
                command.Number1 = iiij;
                command.Number2 = iiji;
                command.Text = iijj;
                command.Flag2 = ijii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int Do_EditMotion(EditCommand23 iiii) {
            if(bu != new StateHandler(State_Running)) {
                return 0;
            }

            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__AllWindowLock(true, true, false, false);

            bi.EditMotion(iiii.Flag1, iiii.Number1, iiii.Number2, iiii.Text, iiii.Flag2);

            // 모션 리스트를 업데이트해준다
            System.Collections.Generic.List<string> motionNames = new System.Collections.Generic.List<string>();
            motionNames.Clear();
            int motionCount = bi.GetCurrentGMSPMotionCount();
            string motionName = "";
            for(uint index = 0; index < motionCount; ++index) {
                bi.GetCurrentGMSPMotionName(ref motionName, index);
                motionNames.Add(motionName);
            }

            app.Send__UpdateTimeTableMotionList(motionNames, iiii.Text);

            // 윈도우에서 선택하고 있어야할 모션 이름을 가져온다.
            int infoSize = Marshal.SizeOf(typeof(MOTION_INFO_BRIDGE));
            byte[] infoBuffer = new byte[infoSize];
            System.Runtime.InteropServices.GCHandle infoHandle = System.Runtime.InteropServices.GCHandle.Alloc(infoBuffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            IntPtr infoAddress = infoHandle.AddrOfPinnedObject();

            bi.GetCurrentMotionInfo(ref infoBuffer, infoSize);
            MOTION_INFO_BRIDGE motionInfo = (MOTION_INFO_BRIDGE)Marshal.PtrToStructure(
                infoAddress, typeof(MOTION_INFO_BRIDGE));

            infoHandle.Free();

            app.Send__RequestChangeMotionSelection(motionInfo.strMotionName, false);
            app.Send__AllWindowLock(false, true, false, false);
            app.Send__RequestInformAppDAta(true, false);
            return 0;
        }

        public void Post_UpdateViewSetting(float iiii, float iiij, float iiji, bool iijj, bool ijii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand24 command = new EditCommand24();
                command.Value1 = iiii;
                command.Value2 = iiij;
                command.Value3 = iiji;
                command.Flag1 = iijj;
                command.Flag2 = ijii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int Do_UpdateViewSetting(EditCommand24 iiii) {
            bv = iiii;
            return 0;
        }

        public int jijijiij() {
            if(bv != null) {
                lock(bo) {
                    if(br == false) {
                        return 0;
                    }

                    EditCommand24 zoom = bv;

                    bi.ZoomSetting(zoom.Value1, zoom.Value2, zoom.Value3, zoom.Flag1, zoom.Flag2);
                }
                bv = null;
            }

            return 0;
        }

        public void Post_MouseMove(bool iiii, uint iiij,
                uint iiji, uint iijj, uint ijii, bool ijij, bool ijji, bool ijjj, bool jiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);

                EditCommand25 command = new EditCommand25();
                command.Flag1 = iiii;
                command.Number1 = iiij;
                command.Number2 = iiji;
                command.Number3 = iijj;
                command.Number4 = ijii;
                command.Flag4 = ijjj;
                command.Flag5 = jiii;
                command.Flag2 = ijij;
                command.Flag3 = ijji;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int Do_MouseMove(EditCommand25 iiii) {
            bw = iiii;
            return 0;
        }
        public int jijiijjj() {
            if(bw != null) {
                lock(bo) {
                    if(br == false) {
                        return 0;
                    }

                    EditCommand25 mouseMove = bw;

                    bi.MainMouseMove(mouseMove.Flag1, mouseMove.Number1, mouseMove.Number2,
                            mouseMove.Number3, mouseMove.Number4, mouseMove.Flag2, mouseMove.Flag3, mouseMove.Flag4, mouseMove.Flag5);
                }
                bw = null;
            }

            return 0;
        }

        void iiijiijj() {
            ca = 0;
        }

        public void Post_InformAppData(bool iiii, bool iiij) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                EditCommand26 command = new EditCommand26();
                command.IsForceUpdate = iiii;
                command.Is_描画カウンタ = iiij;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int Do_InformAppData(EditCommand26 iiii) {
            bz = iiii;
            return 0;
        }

        #endregion
    }
}
