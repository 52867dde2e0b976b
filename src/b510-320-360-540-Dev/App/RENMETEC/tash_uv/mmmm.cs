using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using GMCMTI;

namespace RENMETEC
{
    partial class iiii
    {
        public int jjijjjij(iijiijji command)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            uint frame;
            lock (bo)
            {
                frame = bi.SlideKeyFrame(command.m_MotionName, command.m_PartsName, command.m_Frame, command.m_bAsFrom);
                if (frame != uint.MaxValue)
                {
                    App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                    app.Send__UpdateTimeTableMotionFrame(frame, false);
                    bi.SelectMotionFrame((int)frame);
                }
            }
            return ret;
        }

        public void ijiijjji()  // モーション追加用
        {
            iijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijiijjj();
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jiij(iijiijjj command)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                string motionname;

                //UIのロックを直接かけると死ぬことがあるのでメインスレッドに任せる
                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);

                motionname = "";
                ret = bi.AddMotion(ref motionname);
                if (ret != 0)
                {
                    //タイムテーブルを更新
                    List<string> timetable_motionlist = new List<string>();
                    int size = bi.GetCurrentGMSPMotionCount();
                    string name = "";
                    for (uint i = 0; i < size; i++)
                    {
                        bi.GetCurrentGMSPMotionName(ref name, i);
                        timetable_motionlist.Add(name);
                    }
                    app.Send__UpdateTimeTableMotionList(timetable_motionlist, "Default");
                    app.Send__RequestChangeMotionSelection(motionname, false);
                }
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }

        public void ijijijji()  // モーションコピー用
        {
            iijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijijiii();
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }

        }
        public int iijiiijj(iijijiii command)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                string motionname;

                motionname = "";

                //UIのロックを直接かけると死ぬことがあるのでメインスレッドに任せる
                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);

                if (bi.CopyCurrentMotion(ref motionname) != 0)
                {
                    //タイムテーブルを更新
                    List<string> timetable_motionlist = new List<string>();
                    int size = bi.GetCurrentGMSPMotionCount();
                    string name = "";
                    for (uint i = 0; i < size; i++)
                    {
                        bi.GetCurrentGMSPMotionName(ref name, i);
                        timetable_motionlist.Add(name);
                    }
                    app.Send__UpdateTimeTableMotionList(timetable_motionlist, "Default");
                    app.Send__RequestChangeMotionSelection(motionname, false);
                }
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }

        public void ijjjiiii()  // モーション削除用
        {
            iijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijijiij();
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jijjiiji(iijijiij command)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                //UIのロックを直接かけると死ぬことがあるのでメインスレッドに任せる
                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);

                if (bi.RemoveCurrentMotion() != 0)
                {
                    //タイムテーブルを更新
                    List<string> timetable_motionlist = new List<string>();
                    int size = bi.GetCurrentGMSPMotionCount();
                    string name = "";
                    for (uint i = 0; i < size; i++)
                    {
                        bi.GetCurrentGMSPMotionName(ref name, i);
                        timetable_motionlist.Add(name);
                    }
                    app.Send__UpdateTimeTableMotionList(timetable_motionlist, "Default");
                    this.jjjijjii();
                }
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }

        public void ijijjjji(int k)
        {
            iijijiji cgc;
            lock (bn)
            {
                cgc = new iijijiji();
                cgc.iiii = k;
                bp.Enqueue(cgc);
                bk.Set();
            }
        }
        public int iijijjii(iijijiji command)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;

            lock (bo)
            {
                int result = bi.KeyboardShortCut(command.iiii);
                if (command.iiii == 38//Left     カメラ移動　左
                 || command.iiii == 39//Right    カメラ移動　右
                 || command.iiii == 81//and '1'  フロント視点
                 || command.iiii == 82//and '2'  サイド視点（右）
                 || command.iiii == 83//and '3'  トップ視点
                 || command.iiii == 84//and '4'  バック視点
                 || command.iiii == 85//and '5'  サイド視点（左）
                 || command.iiii == 86//and '6'  ボトム視点
                 || command.iiii == 87//and '7'  カメラ垂直移動（上）
                 || command.iiii == 88//and '8'  カメラ垂直移動（下）
                 || command.iiii == 89
                 || command.iiii == 90//and '-'  ズームアウト
                 || command.iiii == 91//and '='  ズームイン
                 || command.iiii == 12//Control  視点移動モードとキー操作モードの切り替え
                 || command.iiii == 43//Shift
                 || command.iiii == 44//Z 
                 || command.iiii == 45//X 
                 || command.iiii == 46//C 
                 || command.iiii == 47//"/" 
                     )
                {
                    ret = result;
                }
            }

            return ret;

        }

        public void ijijjjjj(int k)
        {
            iijijijj cgc;
            lock (bn)
            {
                cgc = new iijijijj();
                cgc.iiii = k;
                bp.Enqueue(cgc);
                bk.Set();
            }
        }
        
        public int iijijjij(iijijijj command)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                bi.KeyboardShortCut_ForUVE(command.iiii);

                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__RequestInformAppDAta(false, false);

            }
            return ret;
        }

        ///<summary>UV用setUVName,.setEVName用</summary>
        /// <param name="code">setUVName:UV , setEVName:UE</param>
        public void Send_RequestProjectDBNewContinue(string code,string name)
        {
            iijijjii cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijijjii();
                cgc.iiij = code;
                cgc.iiii = name;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int iijjijji(iijijjii command)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            cj = new ijjijjii();
            cj.com = command;
            bu = new a(this.iijjijjj);
            return 0;

        }

        public void Send_RequestProjectDBOpenContinue(string first, string second)
        {
            iijijjij cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijijjij();
                cgc.iiij = first;
                cgc.iiii = second;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int iijjjiii(iijijjij command)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            ck = new ijjijjij();
            ck.com = command;
            bu = new a(this.iijjjiij);
            return 0;
        }

        public void App2App__SaveProjectAs__StartSaveProjectAs(string first, string second, bool flag1, bool flag2)
        {
            iijijjji cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijijjji();
                cgc.iijj = first;
                cgc.iiji = second;
                cgc.iiii = flag1;
                cgc.iiij = flag2;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jijjjijj(iijijjji command)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            cl = new ijjijjji();
            cl.com = command;
            bu = new a(jijjjjii);
            return 0;
        }

        public void ijijijij()
        {
            iijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijijjjj();
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int iiijijii(iijijjjj command)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            this.iiijiijj();
            bi.CleanupProject();
            App app = (App)(App.Current.Properties["APP_INSTANCE"]);
            string metrices = "";
            bi.GetBoneMetrices(ref metrices);
            app.Send__UpdateBoneMetrices(metrices);
            return 0;
        }

        public void Send_RequestExport(bool enable, int tmDefaultFadeNoneToDefault, int tmDefaultFadeDefaultToNone, float fStayBeforeSeek, int value, bool flag1, bool flag2, string regularity, bool tmDefaultRootMode)
        {
            iijjiiii cgc;
            lock (bn)
            {
                cgc = new iijjiiii();
                cgc.iiij = enable;
                cgc.jiii = tmDefaultFadeNoneToDefault;
                cgc.ijij = tmDefaultFadeDefaultToNone;
                cgc.ijjj = fStayBeforeSeek;
                cgc.ijji = value;
                cgc.iiii = flag1;
                cgc.iijj = flag2;
                cgc.ijii = regularity;
                cgc.iiji = tmDefaultRootMode;
                bp.Enqueue(cgc);
                bk.Set();
            }
        }
        public int jjjj(iijjiiii info)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            cg = new ijjijiji();
            cg.com = info;
            bu = new a(this.iiijiiii);
            return 0;
        }

        #region AutoSaveSetting
        public void jiiiiiij()
        {
            bool enable;
            uint step, keepcount;
            iijjiiij cgc;
            lock (bn)
            {
                enable = (bool)App.Current.Properties["AUTO_SAVE"];
                step = (uint)App.Current.Properties["AUTO_SAVE_STEP"];
                keepcount = (uint)App.Current.Properties["AUTO_SAVE_KEEP_COUNT"];
                cgc = new iijjiiij();
                cgc.iiii = enable;
                cgc.iiji = step;
                cgc.iiij = keepcount;
                bp.Enqueue(cgc);
                bk.Set();
            }
        }
        public int jjiiijii(iijjiiij info)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            bi.SetAutoSaveState(info.iiii, info.iiji, info.iiij);
            return 0;
        }
        #endregion

        #region ProjectDefineNameChange
        public void jiiiijii(string name)
        {
            iijjiiji cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjiiji();
                cgc.iiii = name;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjiiijjj(iijjiiji info)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                d notifier = new d();
                notifier.cs = (App)(App.Current.Properties["APP_INSTANCE"]);
                notifier.cs.Send__AllWindowLock(true, true, false, false);

                ret = (int)bi.SetProjectDefineName(info.iiii);
                if (ret == 0)
                {
                    notifier.cs.refMainWindow.Dispatcher.Invoke(new Action(notifier.iiii));
                }
                notifier.cs.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region ProjectSetting
        public void jiijijii(SELECT_OBJECT_INFO info)
        {
            iijjiijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjiijj();
                cgc.iiii = info;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjijjiii(iijjiijj info)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                App app;

                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                int size = Marshal.SizeOf(typeof(SELECT_OBJECT_INFO));
                byte[] array = new byte[size];
                GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
                IntPtr packet = pinnedPacket.AddrOfPinnedObject();
                Marshal.StructureToPtr(info.iiii, packet, false);
                ret = (int)bi.SetProjectSetting(ref array, size);
                pinnedPacket.Free();
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region ProjectMetaData
        public void jiijiijj(SELECT_OBJECT_INFO info)
        {
            iijjijii cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjijii();
                cgc.iiii = info;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjijijjj(iijjijii info)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                App app;

                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                int size = Marshal.SizeOf(typeof(SELECT_OBJECT_INFO));
                byte[] array = new byte[size];
                GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
                IntPtr packet = pinnedPacket.AddrOfPinnedObject();
                Marshal.StructureToPtr(info.iiii, packet, false);
                ret = (int)bi.SetProjectMetaData(ref array, size);
                pinnedPacket.Free();
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region MotionParams
        public void jiiijiji(bool is_repeat, bool physics_trace, bool physics_collision, float physics_slowdown, bool is_longlong, bool key_use_rotate, bool key_use_scale)
        {
            iijjijij cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjijij();
                cgc.iiii = is_repeat;
                cgc.ijii = physics_trace;
                cgc.ijij = physics_collision;
                cgc.ijji = physics_slowdown;
                cgc.iiij = is_longlong;
                cgc.iiji = key_use_rotate;
                cgc.iijj = key_use_scale;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjiijjij(iijjijij command)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            int ret = 0;
            lock (bo)
            {
                App app;

                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                ret = bi.SetMotionParams(command.iiii ? 1 : 0, command.ijii ? 1 : 0, command.ijij ? 1 : 0, command.ijji, command.iiij, command.iiji, command.iijj);
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region MotionName
        public void jiiijiij(string name)
        {
            iijjijji cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjijji();
                cgc.iiii = name;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjiijjii(iijjijji name)
        {
            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                f notifier = new f();
                notifier.hv = (App)(App.Current.Properties["APP_INSTANCE"]);
                notifier.hv.Send__AllWindowLock(true, true, false, false);

                ret = bi.SetMotionName(name.iiii);
                if (ret == -1)
                {
                    notifier.hv.refMainWindow.Dispatcher.Invoke(new Action(notifier.iiii));
                }

                List<String> motionlist = new List<String>();
                int size = bi.GetCurrentGMSPMotionCount();
                String tmp = "";
                for (uint i = 0; i < size; i++)
                {
                    bi.GetCurrentGMSPMotionName(ref tmp, i);
                    motionlist.Add(tmp);
                }
                notifier.hv.Send__UpdateTimeTableMotionList(motionlist, "Default");
                notifier.hv.Send__RequestChangeMotionSelection(name.iiii, false);

                notifier.hv.Send__AllWindowLock(false, true, false, false);
            }
            return 0;
        }
        #endregion

        #region FrameCount
        public void jiiijiii(uint count, uint new_motion_index)
        {
            iijjijjj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjijjj();
                cgc.iiij = count;
                cgc.iiii = new_motion_index;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjiijijj(iijjijjj command)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            lock (bo)
            {
                App app;
                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                bi.SetMotionFrameCount(command.iiij, command.iiii);
                app.Send__RequestInformAppDAta(false, false);
                app.Send__AllWindowLock(false, true, false, false);
            }
            return 0;
        }
        #endregion

        public void jiijiiij()
        {
            iijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjjiii();
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjijijii(iijjjiii info)
        {
            if (bu != new a(jjjiiiij))
                return 0;

            ci = new ijjijijj();
            ci.com = info;
            bu = new a(jjijijij);
            return 0;
        }

        #region PartsName
        public void jiijiiii(string name)
        {
            iijjjiij cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjjiij();
                cgc.iiii = name;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public int jjijiijj(iijjjiij command)
        {

            if (bu != new a(jjjiiiij))
                return 0;
            int ret = 0;
            lock (bo)
            {
                g notifier = new g();
                notifier.hw = (App)(App.Current.Properties["APP_INSTANCE"]);
                notifier.hw.Send__AllWindowLock(true, true, false, false);

                bool is_unique_name = true;

                int count = bi.GetCurrentGMSPPartsCount();
                if (count > 0)
                {
                    List<PartsListElement> parts_names_list = new List<PartsListElement>();
                    int len = Marshal.SizeOf(typeof(PartsListElement)) * count;
                    byte[] bData = new byte[len];
                    GCHandle handle = GCHandle.Alloc(bData, GCHandleType.Pinned);
                    IntPtr pData = handle.AddrOfPinnedObject();
                    if (bi.GetCurrentGMSPPartsList(ref bData, len) != 0)
                    {
                        for (int i = 0; i < count; ++i)
                        {
                            var item = (PartsListElement)Marshal.PtrToStructure(pData, typeof(PartsListElement));
                            parts_names_list.Add(item);
                            pData += Marshal.SizeOf(typeof(PartsListElement));
                        }
                    }
                    handle.Free();
                    foreach (var element in parts_names_list)
                    {
                        if (element.Name == command.iiii)
                        {
                            is_unique_name = false;
                            break;
                        }
                    }
                }

                if (is_unique_name)
                {
                    int image_count = (int)bi.GetCurrentGMSPMeshedImageCount();
                    if (image_count > 0)
                    {
                        List<MeshedImageElement> image_list = new List<MeshedImageElement>();
                        int len = Marshal.SizeOf(typeof(MeshedImageElement)) * image_count;
                        byte[] bData = new byte[len];
                        GCHandle handle = GCHandle.Alloc(bData, GCHandleType.Pinned);
                        IntPtr pData = handle.AddrOfPinnedObject();
                        if (bi.GetCurrentGMSPMeshedImageList(ref bData, len) != 0)
                        {
                            for (int i = 0; i < image_count; ++i)
                            {
                                var item = (MeshedImageElement)Marshal.PtrToStructure(pData, typeof(MeshedImageElement));
                                image_list.Add(item);
                                pData += Marshal.SizeOf(typeof(MeshedImageElement));
                            }
                        }
                        handle.Free();
                        foreach (var element in image_list)
                        {
                            if (element.Name == command.iiii)
                            {
                                is_unique_name = false;
                                break;
                            }
                        }
                    }
                }

                if (!is_unique_name)
                {
                    notifier.hw.refMainWindow.Dispatcher.Invoke(new Action(notifier.iiii));
                }
                else
                {
                    string tochange = "";
                    ret = (int)bi.SetPartsName(ref tochange, command.iiii);
                    if (ret == 1)
                    {
                        jjjijjjj(tochange, command.iiii);
                    }
                    else if (ret == -1)
                    {
                        notifier.hw.refMainWindow.Dispatcher.Invoke(new Action(notifier.iiij));
                    }
                }

                notifier.hw.Send__AllWindowLock(false, true, false, false);
            }

            return ret;
        }
        #endregion

        #region PartsBoneParams

        public void jiiijjij(SELECT_BONE_INFO info)
        {
            iijjjiji cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjjiji();
                cgc.iiii = info;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public void jjijiiii(iijjjiji command)
        {
            App app = (App)(App.Current.Properties["APP_INSTANCE"]);
            app.Send__AllWindowLock(true, true, false, false);

            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SELECT_BONE_INFO));
            byte[] array = new byte[size];
            GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr packet = pinnedPacket.AddrOfPinnedObject();
            Marshal.StructureToPtr(command.iiii, packet, false);
            bi.SetPartsBoneParams(ref array, size);
            pinnedPacket.Free();

            this.jjjijjjj("", "");

            app.Send__AllWindowLock(false, true, false, false);
            app.Send__RequestInformAppDAta(true, false);
        }
        #endregion

        #region PartsBoneIKParams
        public void jiiijijj(SELECT_BONE_INFO info)
        {
            iijjjijj cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjjijj();
                cgc.iiii = info;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public void jjiijjji(iijjjijj command)
        {
            App app = (App)(App.Current.Properties["APP_INSTANCE"]);
            app.Send__AllWindowLock(true, true, false, false);

            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SELECT_BONE_INFO));
            byte[] array = new byte[size];
            GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr packet = pinnedPacket.AddrOfPinnedObject();
            Marshal.StructureToPtr(command.iiii, packet, false);
            bi.SetPartsBoneIKParams(ref array, size);
            pinnedPacket.Free();
            this.jjjijjjj("", "");

            app.Send__AllWindowLock(false, true, false, false);
            app.Send__RequestInformAppDAta(true, false);

        }
        #endregion

        #region PartsMetaData
        public void jiiijjii(SELECT_BONE_INFO info)
        {
            iijjjjii cgc;

            lock (bn)
            {
                //Enqueue
                cgc = new iijjjjii();
                cgc.iiii = info;
                bp.Enqueue(cgc);

                bk.Set(); // wake up
            }
        }
        public void jjiijjjj(iijjjjii command)
        {
            App app;
            app = (App)(App.Current.Properties["APP_INSTANCE"]);
            app.Send__AllWindowLock(true, true, false, false);
            int size;
            byte[] array;
            GCHandle pinnedPacket;
            IntPtr packet;
            size = Marshal.SizeOf(typeof(SELECT_BONE_INFO));
            array = new byte[size];
            pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
            packet = pinnedPacket.AddrOfPinnedObject();
            Marshal.StructureToPtr(command.iiii, packet, false);

            bi.SetPartsMetaData(ref array, size);

            pinnedPacket.Free();

            app.Send__AllWindowLock(false, true, false, false);
            app.Send__RequestInformAppDAta(true, false);
        }
        #endregion
    };
};
