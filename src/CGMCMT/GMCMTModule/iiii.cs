using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace RENMETEC {
    partial class iiii {

        #region Command queue

        int iijjijii(jjij command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.PauseMotion(command.iiii);
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(false, false);

            return 0;
        }
        public void ijjiiiii(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                jjji command = new jjji();
                command.iiii = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int iijijjji(jjji command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.LockEditUnderMotionPlay(command.iiii);
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(false, false);

            return 0;
        }
        public void jiiiijij(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                jjjj command = new jjjj();
                command.iiii = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jjiijiii(jjjj command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.SetIKMode(command.iiii);

            return 0;
        }
        public void jiijijji(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijiiii command = new iiijiiii();
                command.iiii = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jjijjiji(iiijiiii command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.SetSoundOnOff(command.iiii);

            return 0;
        }
        public void jiiiiijj(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijiiij command = new iiijiiij();
                command.iiii = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jjiiijji(iiijiiij command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.SetCompColorMode(command.iiii);

            return 0;
        }
        public void ijjjjiii() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijiiji command = new iiijiiji();

                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jijjjiji(iiijiiji command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.ReverseProjectYAxis();

            return 0;
        }
        public void ijjjijjj() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijiijj command = new iiijiijj();

                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jijjjiij(iiijiijj command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.ReverseProjectRotation();

            return 0;
        }

        public void ijjjijii(double iiii, double iiij) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijijii command = new iiijijii();
                command.iiii = iiii;
                command.iiij = iiij;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jijjijji(iiijijii command) {
            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

            if(bu != new a(jjjiiiij)) {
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
                (float)command.iiii, (float)command.iiij);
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
        public void jiiiiiji(bool iiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijijij command = new iiijijij();
                command.iiii = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }



        int jjiiijij(iiijijij command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.SetComboMotionPlay(command.iiii);

            return 0;
        }


        public void ijjjijij() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijijji command = new iiijijji();

                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        int jijjijjj(iiijijji command) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            bi.RequestSetCurrentFrame();

            return 0;
        }


        public void ijjijjjj(string iiii, string iiij) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);

                iiijijjj command = new iiijijjj();
                command.iiij = iiij;
                command.iiii = iiii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }


        public int jijjiiij(iiijijjj iiii) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }
            co = new ijjjiiij();
            co.com = iiii;
            bu = new a(jjjiiiii);

            return 0;
        }

        public void jiijjiij(bool iiii, uint iiij,
                uint iiji, uint iijj, bool ijii, bool ijij, bool ijji, bool ijjj, double jiii, bool jiij, uint jiji) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);

                iiijjiii command = new iiijjiii();
                command.iiij = iiii;
                command.ijjj = iiij;
                command.jiij = iiji;
                command.jiji = iijj;
                command.ijij = ijii;
                command.iiii = ijij;
                command.iijj = ijji;
                command.ijii = ijjj;
                command.ijji = jiii;
                command.iiji = jiij;
                command.jiii = jiji;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int jjijjjji(iiijjiii iiii) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            cm = new ijjijjjj();
            cm.com = iiii;
            bu = new a(jjijjjjj);

            return 0;
        }

        public void ijijjiji(bool iiii, uint iiij, uint iiji, string iijj, bool ijii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijjiij command = new iiijjiij();
                command.iiij = iiii;
                command.ijii = iiij;
                command.iiji = iiji;
                command.iijj = iijj;
                command.iiii = ijii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int iijiijjj(iiijjiij iiii) {
            if(bu != new a(jjjiiiij)) {
                return 0;
            }

            App app = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
            app.Send__AllWindowLock(true, true, false, false);

            bi.EditMotion(iiii.iiij, iiii.ijii, iiii.iiji, iiii.iijj, iiii.iiii);

            // 모션 리스트를 업데이트해준다
            System.Collections.Generic.List<string> motionNames = new System.Collections.Generic.List<string>();
            motionNames.Clear();
            int motionCount = bi.GetCurrentGMSPMotionCount();
            string motionName = "";
            for(uint index = 0; index < motionCount; ++index) {
                bi.GetCurrentGMSPMotionName(ref motionName, index);
                motionNames.Add(motionName);
            }

            app.Send__UpdateTimeTableMotionList(motionNames, iiii.iijj);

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

        public void ijjiiijj(float iiii, float iiij, float iiji, bool iijj, bool ijii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijjiji command = new iiijjiji();
                command.ijii = iiii;
                command.iiji = iiij;
                command.iijj = iiji;
                command.iiij = iijj;
                command.iiii = ijii;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int iijjiiji(iiijjiji iiii) {
            bv = iiii;
            return 0;
        }

        public int jijijiij() {
            if(bv != null) {
                lock(bo) {
                    if(br == false) {
                        return 0;
                    }

                    iiijjiji zoom = bv;

                    bi.ZoomSetting(zoom.ijii, zoom.iiji, zoom.iijj, zoom.iiij, zoom.iiii);
                }
                bv = null;
            }

            return 0;
        }

        public void ijjiiiij(bool iiii, uint iiij,
                uint iiji, uint iijj, uint ijii, bool ijij, bool ijji, bool ijjj, bool jiii) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);

                iiijjijj command = new iiijjijj();
                command.iiji = iiii;
                command.ijjj = iiij;
                command.jiii = iiji;
                command.ijij = iijj;
                command.ijji = ijii;
                command.ijii = ijjj;
                command.iiii = jiii;
                command.iijj = ijij;
                command.iiij = ijji;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int iijjiiii(iiijjijj iiii) {
            bw = iiii;
            return 0;
        }
        public int jijiijjj() {
            if(bw != null) {
                lock(bo) {
                    if(br == false) {
                        return 0;
                    }

                    iiijjijj mouseMove = bw;

                    bi.MainMouseMove(mouseMove.iiji, mouseMove.ijjj, mouseMove.jiii,
                            mouseMove.ijij, mouseMove.ijji, mouseMove.iijj, mouseMove.iiij, mouseMove.ijii, mouseMove.iiii);
                }
                bw = null;
            }

            return 0;
        }

        void iiijiijj() {
            ca = 0;
        }

        public void ijjiiiji(bool iiii, bool iiij) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(bn, ref lockTaken);
                iiijjjii command = new iiijjjii();
                command.IsForceUpdate = iiii;
                command.iiij = iiij;
                bp.Enqueue(command);
                bk.Set();
            } finally {
                if(lockTaken) {
                    System.Threading.Monitor.Exit(bn);
                }
            }
        }

        public int iijijjjj(iiijjjii iiii) {
            bz = iiii;
            return 0;
        }

        #endregion
    }
}
