/*
 * Queues project, motion, parts and keyboard edit requests as numbered EditCommand objects, and
 * later applies each one to m_pGMCMT_Interface and pushes the results to the App's windows. Each
 * Post_, Send_ or App2App method builds a command under m_QueueLock, appends it to m_Queue and
 * signals m_eventQueue. The Do_ method whose parameter type matches the command then does the
 * work. Most Do_ methods act only while m_pStateHandler is State_Running and hold
 * m_DataBuffer_AppData around the interface call. New, open, save, export and parent selection
 * instead park the command in a CommandHolder field and switch m_pStateHandler to another
 * procedure.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using GMCMTI;

namespace RENMETEC
{
    partial class GMCMTInterface
    {
        /// <summary>
        /// Passes the motion name, parts name, frame and m_bAsFrom to SlideKeyFrame, and on success
        /// moves the timetable and the interface to the returned frame. Returns 0 in every path, so
        /// the return value does not tell success from failure.
        /// </summary>
        public int Do_AddColorKeyFrame(AddColorKeyFrameParams command)
        {
            // Delegate inequality compares both method and target, so this is true whenever the
            // current handler is anything other than this instance's State_Running. The command is
            // then dropped and 0 returned. Most Do_ methods below open with the same guard.
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            uint frame;
            // m_DataBuffer_AppData is the lock object held around the m_pGMCMT_Interface calls in
            // this file, so these edits do not interleave with other code that takes the same
            // lock.
            lock (m_DataBuffer_AppData)
            {
                frame = m_pGMCMT_Interface.SlideKeyFrame(command.m_MotionName, command.m_PartsName, command.m_Frame, command.m_bAsFrom);
                // uint.MaxValue is the failure value from SlideKeyFrame; any other value is used
                // as the frame. For example, a result of 12 updates the timetable to frame 12 and
                // then selects frame 12 in the interface.
                if (frame != uint.MaxValue)
                {
                    // The App instance comes from App.Current.Properties under APP_INSTANCE. If
                    // that entry is missing, app is null and the next call throws.
                    App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                    app.Send__UpdateTimeTableMotionFrame(frame, false);
                    m_pGMCMT_Interface.SelectMotionFrame((int)frame);
                }
            }
            return ret;
        }

        /// <summary>
        /// Enqueues an EditCommand39 with no payload, the type taken by Do_AddMotion.
        /// </summary>
        public void Post_AddMotion()  // モーション追加用
        {
            EditCommand cgc;

            // m_QueueLock guards m_Queue. Set is called inside the same lock, so the signal is
            // never raised before the command is in the queue.
            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand39();
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// AddMotion writes the new motion's name into motionname. On a nonzero result, the
        /// timetable's motion list is rebuilt and the new motion is selected. Returns AddMotion's
        /// result, or 0 when the state guard rejects the command.
        /// </summary>
        public int Do_AddMotion(EditCommand39 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                string motionname;

                //UIのロックを直接かけると死ぬことがあるのでメインスレッドに任せる
                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                // All windows are locked before the native call and unlocked at the end of the
                // block, whether or not the add succeeded.
                app.Send__AllWindowLock(true, true, false, false);

                motionname = "";
                ret = m_pGMCMT_Interface.AddMotion(ref motionname);
                if (ret != 0)
                {
                    //タイムテーブルを更新
                    List<string> timetable_motionlist = new List<string>();
                    // The list is rebuilt from scratch by index. For a count of 3, the names at
                    // indexes 0, 1 and 2 are read in that order, so the timetable gets the
                    // interface's current order.
                    int size = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
                    string name = "";
                    // uint and int are compared as long. A count of 0 or below reads no names and
                    // sends an empty list.
                    for (uint i = 0; i < size; i++)
                    {
                        m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref name, i);
                        timetable_motionlist.Add(name);
                    }
                    app.Send__UpdateTimeTableMotionList(timetable_motionlist, "Default");
                    // The selection request uses the name that AddMotion reported, so it targets
                    // the newly created motion.
                    app.Send__RequestChangeMotionSelection(motionname, false);
                }
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }

        /// <summary>
        /// Enqueues an EditCommand40 with no payload, the type taken by Do_CopyMotion.
        /// </summary>
        public void Post_CopyMotion()  // モーションコピー用
        {
            EditCommand cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand40();
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }

        }
        /// <summary>
        /// CopyCurrentMotion reports the copy's name through motionname. On a nonzero result, the
        /// timetable list is rebuilt and the copy is selected. ret is never assigned from the copy,
        /// so this returns 0 in every path.
        /// </summary>
        public int Do_CopyMotion(EditCommand40 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                string motionname;

                motionname = "";

                //UIのロックを直接かけると死ぬことがあるのでメインスレッドに任せる
                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);

                if (m_pGMCMT_Interface.CopyCurrentMotion(ref motionname) != 0)
                {
                    //タイムテーブルを更新
                    List<string> timetable_motionlist = new List<string>();
                    int size = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
                    string name = "";
                    for (uint i = 0; i < size; i++)
                    {
                        m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref name, i);
                        timetable_motionlist.Add(name);
                    }
                    app.Send__UpdateTimeTableMotionList(timetable_motionlist, "Default");
                    app.Send__RequestChangeMotionSelection(motionname, false);
                }
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }

        /// <summary>
        /// Enqueues an EditCommand41 with no payload, the type taken by Do_RemoveMotion.
        /// </summary>
        public void Post_RemoveMotion()  // モーション削除用
        {
            EditCommand cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand41();
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Removes the current motion. On a nonzero result, the timetable list is rebuilt and the
        /// selector is refreshed through UpdateComboMotionSelector, instead of a selection by name
        /// as in add and copy. Returns 0 in every path.
        /// </summary>
        public int Do_RemoveMotion(EditCommand41 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                //UIのロックを直接かけると死ぬことがあるのでメインスレッドに任せる
                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);

                if (m_pGMCMT_Interface.RemoveCurrentMotion() != 0)
                {
                    //タイムテーブルを更新
                    List<string> timetable_motionlist = new List<string>();
                    int size = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
                    string name = "";
                    for (uint i = 0; i < size; i++)
                    {
                        m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref name, i);
                        timetable_motionlist.Add(name);
                    }
                    app.Send__UpdateTimeTableMotionList(timetable_motionlist, "Default");
                    this.UpdateComboMotionSelector();
                }
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }

        /// <summary>
        /// Queues the key code k as EditCommand42.Number for Do_KeyboardShortCut.
        /// </summary>
        public void Post_KeyboardShortCut(int k)
        {
            EditCommand42 cgc;
            lock (m_QueueLock)
            {
                cgc = new EditCommand42();
                cgc.Number = k;
                m_Queue.Enqueue(cgc);
                m_eventQueue.Set();
            }
        }
        /// <summary>
        /// Every queued key code is forwarded to KeyboardShortCut, but its result is passed back
        /// only for the codes listed below. Any other code returns 0, even though the interface was
        /// still called with it.
        /// </summary>
        public int Do_KeyboardShortCut(EditCommand42 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;

            lock (m_DataBuffer_AppData)
            {
                int result = m_pGMCMT_Interface.KeyboardShortCut(command.Number);
                // For example, code 38 returns whatever KeyboardShortCut gave, while a code not in
                // this list, such as 40, returns 0.
                if (command.Number == 38//Left     カメラ移動　左
                 || command.Number == 39//Right    カメラ移動　右
                 || command.Number == 81//and '1'  フロント視点
                 || command.Number == 82//and '2'  サイド視点（右）
                 || command.Number == 83//and '3'  トップ視点
                 || command.Number == 84//and '4'  バック視点
                 || command.Number == 85//and '5'  サイド視点（左）
                 || command.Number == 86//and '6'  ボトム視点
                 || command.Number == 87//and '7'  カメラ垂直移動（上）
                 || command.Number == 88//and '8'  カメラ垂直移動（下）
                 || command.Number == 89
                 || command.Number == 90//and '-'  ズームアウト
                 || command.Number == 91//and '='  ズームイン
                 || command.Number == 12//Control  視点移動モードとキー操作モードの切り替え
                 || command.Number == 43//Shift
                 || command.Number == 44//Z 
                 || command.Number == 45//X 
                 || command.Number == 46//C 
                 || command.Number == 47//"/" 
                     )
                {
                    ret = result;
                }
            }

            return ret;

        }

        /// <summary>
        /// Queues the key code k as EditCommand43.Number for Do_KeyboardShortCut_ForUVE.
        /// </summary>
        public void Post_KeyboardShortCut_ForUVE(int k)
        {
            EditCommand43 cgc;
            lock (m_QueueLock)
            {
                cgc = new EditCommand43();
                cgc.Number = k;
                m_Queue.Enqueue(cgc);
                m_eventQueue.Set();
            }
        }
        
        /// <summary>
        /// Forwards the key code to KeyboardShortCut_ForUVE and discards its result, then calls
        /// Send__RequestInformAppDAta(false, false) while still holding the data lock. Returns 0 in
        /// every path.
        /// </summary>
        public int Do_KeyboardShortCut_ForUVE(EditCommand43 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.KeyboardShortCut_ForUVE(command.Number);

                App app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__RequestInformAppDAta(false, false);

            }
            return ret;
        }

        ///<summary>UV用setUVName,.setEVName用</summary>
        /// <param name="code">setUVName:UV , setEVName:UE</param>
        public void Send_RequestProjectDBNewContinue(string code,string name)
        {
            // code and name travel as Text1 and Text2 of an EditCommand44. Do_NewProject then
            // passes the command on through m_CommandHolder3.
            EditCommand44 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand44();
                cgc.Text1 = code;
                cgc.Text2 = name;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// This does not create the project itself. It stores the command in m_CommandHolder3 and
        /// replaces m_pStateHandler with NewProjectProc. Until the handler is State_Running again,
        /// every guarded Do_ method returns 0 without acting. Returns 0.
        /// </summary>
        public int Do_NewProject(EditCommand44 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            m_CommandHolder3 = new CommandHolder3();
            m_CommandHolder3.com = command;
            m_pStateHandler = new StateHandler(this.NewProjectProc);
            return 0;

        }

        /// <summary>
        /// first and second travel as Text1 and Text2 of an EditCommand45, which Do_OpenProject
        /// passes on through m_CommandHolder4.
        /// </summary>
        public void Send_RequestProjectDBOpenContinue(string first, string second)
        {
            EditCommand45 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand45();
                cgc.Text1 = first;
                cgc.Text2 = second;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Same hand-off as Do_NewProject: the command goes to m_CommandHolder4 and the handler
        /// becomes OpenProjectProc. Returns 0.
        /// </summary>
        public int Do_OpenProject(EditCommand45 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            m_CommandHolder4 = new CommandHolder4();
            m_CommandHolder4.com = command;
            m_pStateHandler = new StateHandler(this.OpenProjectProc);
            return 0;
        }

        /// <summary>
        /// Packs the four arguments into an EditCommand46 in order (first to Text1, second to
        /// Text2, flag1 to Flag1, flag2 to Flag2) for Do_SaveProject.
        /// </summary>
        public void App2App__SaveProjectAs__StartSaveProjectAs(string first, string second, bool flag1, bool flag2)
        {
            EditCommand46 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand46();
                cgc.Text1 = first;
                cgc.Text2 = second;
                cgc.Flag1 = flag1;
                cgc.Flag2 = flag2;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Same hand-off as Do_NewProject: the command goes to m_CommandHolder5 and the handler
        /// becomes SaveProjectProc. Returns 0.
        /// </summary>
        public int Do_SaveProject(EditCommand46 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            m_CommandHolder5 = new CommandHolder5();
            m_CommandHolder5.com = command;
            m_pStateHandler = new StateHandler(SaveProjectProc);
            return 0;
        }

        /// <summary>
        /// Enqueues an EditCommand47 with no payload, the type taken by Do_CleanupProject.
        /// </summary>
        public void Post_CleanupProject()
        {
            EditCommand cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand47();
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Resets the render counter, runs CleanupProject, then reads the bone metrices string from
        /// the interface and sends it to the App. Unlike the motion edits, it takes neither
        /// m_DataBuffer_AppData nor the window lock. Returns 0.
        /// </summary>
        public int Do_CleanupProject(EditCommand47 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            this.ResetRenderCounter();
            m_pGMCMT_Interface.CleanupProject();
            App app = (App)(App.Current.Properties["APP_INSTANCE"]);
            string metrices = "";
            // metrices is filled through ref, and whatever the interface wrote is what
            // Send__UpdateBoneMetrices receives.
            m_pGMCMT_Interface.GetBoneMetrices(ref metrices);
            app.Send__UpdateBoneMetrices(metrices);
            return 0;
        }

        /// <summary>
        /// Parameter names and field names do not line up. enable goes to Flag1, the two fade
        /// values to Number1 and Number2, and fStayBeforeSeek to Value. value goes to Number3,
        /// flag1 to Flag2, flag2 to Flag3, regularity to Text and tmDefaultRootMode to Flag4.
        /// </summary>
        public void Send_RequestExport(bool enable, int tmDefaultFadeNoneToDefault, int tmDefaultFadeDefaultToNone, float fStayBeforeSeek, int value, bool flag1, bool flag2, string regularity, bool tmDefaultRootMode)
        {
            EditCommand48 cgc;
            lock (m_QueueLock)
            {
                cgc = new EditCommand48();
                cgc.Flag1 = enable;
                cgc.Number1 = tmDefaultFadeNoneToDefault;
                cgc.Number2 = tmDefaultFadeDefaultToNone;
                cgc.Value = fStayBeforeSeek;
                cgc.Number3 = value;
                cgc.Flag2 = flag1;
                cgc.Flag3 = flag2;
                cgc.Text = regularity;
                cgc.Flag4 = tmDefaultRootMode;
                m_Queue.Enqueue(cgc);
                m_eventQueue.Set();
            }
        }
        /// <summary>
        /// Same hand-off pattern: the export command goes to m_CommandHolder1 and the handler
        /// becomes BMPExportProc. Returns 0.
        /// </summary>
        public int Do_BMPExport(EditCommand48 info)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            m_CommandHolder1 = new CommandHolder1();
            m_CommandHolder1.com = info;
            m_pStateHandler = new StateHandler(this.BMPExportProc);
            return 0;
        }

        #region AutoSaveSetting
        /// <summary>
        /// Reads the auto-save settings from App.Current.Properties when the command is posted. A
        /// change to those properties after posting does not affect this command.
        /// </summary>
        public void Post_SetAutoSaveState()
        {
            bool enable;
            uint step, keepcount;
            EditCommand49 cgc;
            lock (m_QueueLock)
            {
                // These entries must hold boxed bool and uint values. Unboxing a missing entry
                // throws NullReferenceException, and a value of another type, such as a boxed int,
                // throws InvalidCastException.
                enable = (bool)App.Current.Properties["AUTO_SAVE"];
                step = (uint)App.Current.Properties["AUTO_SAVE_STEP"];
                keepcount = (uint)App.Current.Properties["AUTO_SAVE_KEEP_COUNT"];
                cgc = new EditCommand49();
                cgc.Flag = enable;
                cgc.Number1 = step;
                cgc.Number2 = keepcount;
                m_Queue.Enqueue(cgc);
                m_eventQueue.Set();
            }
        }
        /// <summary>
        /// Passes enable, step and keep count straight to SetAutoSaveState, without the data lock
        /// or the window lock. Returns 0.
        /// </summary>
        public int Do_SetAutoSaveState(EditCommand49 info)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            m_pGMCMT_Interface.SetAutoSaveState(info.Flag, info.Number1, info.Number2);
            return 0;
        }
        #endregion

        #region ProjectDefineNameChange
        /// <summary>
        /// Queues the new define name as EditCommand50.Text for Do_SetDefineName.
        /// </summary>
        public void Post_SetDefineName(string name)
        {
            EditCommand50 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand50();
                cgc.Text = name;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Returns SetProjectDefineName's result cast to int. A result of 0 also runs
        /// refreshPartsDefinition_DialogueCall on the main window's thread before the windows are
        /// unlocked.
        /// </summary>
        public int Do_SetDefineName(EditCommand50 info)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                DefinitionNameError_Closure notifier = new DefinitionNameError_Closure();
                notifier.app = (App)(App.Current.Properties["APP_INSTANCE"]);
                notifier.app.Send__AllWindowLock(true, true, false, false);

                ret = (int)m_pGMCMT_Interface.SetProjectDefineName(info.Text);
                if (ret == 0)
                {
                    // Dispatcher.Invoke runs the call synchronously on the main window's UI
                    // thread. This thread waits for it to return while still holding
                    // m_DataBuffer_AppData and with the windows locked.
                    notifier.app.refMainWindow.Dispatcher.Invoke(new Action(notifier.refreshPartsDefinition_DialogueCall));
                }
                notifier.app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region ProjectSetting
        /// <summary>
        /// Queues a copy of the SELECT_OBJECT_INFO struct as EditCommand51.ObjectInfo for
        /// Do_SetProjectSetting.
        /// </summary>
        public void Post_SetProjectSetting(SELECT_OBJECT_INFO info)
        {
            EditCommand51 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand51();
                cgc.ObjectInfo = info;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Serializes the SELECT_OBJECT_INFO struct into a byte array and passes it with its length
        /// to SetProjectSetting. Returns that result cast to int.
        /// </summary>
        public int Do_SetProjectSetting(EditCommand51 info)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                App app;

                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                // Marshal.SizeOf gives the struct's unmanaged size, which can differ from its
                // managed size. The buffer length therefore matches the layout StructureToPtr
                // writes.
                int size = Marshal.SizeOf(typeof(SELECT_OBJECT_INFO));
                byte[] array = new byte[size];
                // Pinning keeps the array at a fixed address while StructureToPtr writes into it.
                // false tells StructureToPtr not to free any old contents, which a freshly
                // allocated buffer does not have.
                GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
                IntPtr packet = pinnedPacket.AddrOfPinnedObject();
                Marshal.StructureToPtr(info.ObjectInfo, packet, false);
                ret = (int)m_pGMCMT_Interface.SetProjectSetting(ref array, size);
                // The pin is released only after the native call, so the address stays fixed for
                // the whole call.
                pinnedPacket.Free();
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region ProjectMetaData
        /// <summary>
        /// Queues a copy of the SELECT_OBJECT_INFO struct as EditCommand52.ObjectInfo for
        /// Do_SetProjectMetaData.
        /// </summary>
        public void Post_SetProjectMetaData(SELECT_OBJECT_INFO info)
        {
            EditCommand52 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand52();
                cgc.ObjectInfo = info;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Same serialization and window locking as Do_SetProjectSetting, but the bytes go to
        /// SetProjectMetaData. Returns its result cast to int.
        /// </summary>
        public int Do_SetProjectMetaData(EditCommand52 info)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                App app;

                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                int size = Marshal.SizeOf(typeof(SELECT_OBJECT_INFO));
                byte[] array = new byte[size];
                GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
                IntPtr packet = pinnedPacket.AddrOfPinnedObject();
                Marshal.StructureToPtr(info.ObjectInfo, packet, false);
                ret = (int)m_pGMCMT_Interface.SetProjectMetaData(ref array, size);
                pinnedPacket.Free();
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region MotionParams
        /// <summary>
        /// Each argument is stored in the field of the same order: is_repeat to Flag1,
        /// physics_trace to Flag2, physics_collision to Flag3, physics_slowdown to Value, then the
        /// last three to Flag4 through Flag6.
        /// </summary>
        public void Post_SetMotionParams(bool is_repeat, bool physics_trace, bool physics_collision, float physics_slowdown, bool is_longlong, bool key_use_rotate, bool key_use_scale)
        {
            EditCommand53 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand53();
                cgc.Flag1 = is_repeat;
                cgc.Flag2 = physics_trace;
                cgc.Flag3 = physics_collision;
                cgc.Value = physics_slowdown;
                cgc.Flag4 = is_longlong;
                cgc.Flag5 = key_use_rotate;
                cgc.Flag6 = key_use_scale;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Returns SetMotionParams' result, or 0 when the state guard rejects the command.
        /// </summary>
        public int Do_SetMotionParams(EditCommand53 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                App app;

                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                // The first three flags are converted to the integers 1 or 0, while the last three
                // are passed as bool. Value is passed unchanged.
                ret = m_pGMCMT_Interface.SetMotionParams(command.Flag1 ? 1 : 0, command.Flag2 ? 1 : 0, command.Flag3 ? 1 : 0, command.Value, command.Flag4, command.Flag5, command.Flag6);
                app.Send__AllWindowLock(false, true, false, false);
            }
            return ret;
        }
        #endregion

        #region MotionName
        /// <summary>
        /// Queues the new motion name as EditCommand54.Text for Do_SetMotionName.
        /// </summary>
        public void Post_SetMotionName(string name)
        {
            EditCommand54 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand54();
                cgc.Text = name;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// A result of -1 from SetMotionName shows MotionNameExchange_DialogueCall on the UI
        /// thread. Either way, the timetable motion list is rebuilt and a selection of name.Text is
        /// requested, even after -1. Returns 0 in every path.
        /// </summary>
        public int Do_SetMotionName(EditCommand54 name)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                MotionNameError_Closure notifier = new MotionNameError_Closure();
                notifier.app = (App)(App.Current.Properties["APP_INSTANCE"]);
                notifier.app.Send__AllWindowLock(true, true, false, false);

                ret = m_pGMCMT_Interface.SetMotionName(name.Text);
                if (ret == -1)
                {
                    notifier.app.refMainWindow.Dispatcher.Invoke(new Action(notifier.MotionNameExchange_DialogueCall));
                }

                // Reads the names by index, as in Do_AddMotion, so the timetable gets the list as
                // it stands after the rename attempt.
                List<String> motionlist = new List<String>();
                int size = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
                String tmp = "";
                for (uint i = 0; i < size; i++)
                {
                    m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref tmp, i);
                    motionlist.Add(tmp);
                }
                notifier.app.Send__UpdateTimeTableMotionList(motionlist, "Default");
                notifier.app.Send__RequestChangeMotionSelection(name.Text, false);

                notifier.app.Send__AllWindowLock(false, true, false, false);
            }
            return 0;
        }
        #endregion

        #region FrameCount
        /// <summary>
        /// count goes to Number1 and new_motion_index to Number2, and both reach
        /// SetMotionFrameCount in that order.
        /// </summary>
        public void Post_SetMotionFrame(uint count, uint new_motion_index)
        {
            EditCommand55 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand55();
                cgc.Number1 = count;
                cgc.Number2 = new_motion_index;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Applies the frame count through SetMotionFrameCount, then calls
        /// Send__RequestInformAppDAta(false, false) before the windows are unlocked. Returns 0.
        /// </summary>
        public int Do_SetMotionFrame(EditCommand55 command)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            lock (m_DataBuffer_AppData)
            {
                App app;
                app = (App)(App.Current.Properties["APP_INSTANCE"]);
                app.Send__AllWindowLock(true, true, false, false);
                m_pGMCMT_Interface.SetMotionFrameCount(command.Number1, command.Number2);
                app.Send__RequestInformAppDAta(false, false);
                app.Send__AllWindowLock(false, true, false, false);
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Enqueues an EditCommand56 with no payload, the type taken by Do_SetPartsParent.
        /// </summary>
        public void Post_SetPartsParent()
        {
            EditCommand cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand56();
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Same hand-off pattern: the command goes to m_CommandHolder2 and the handler becomes
        /// SelectPartsParent. Returns 0.
        /// </summary>
        public int Do_SetPartsParent(EditCommand56 info)
        {
            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;

            m_CommandHolder2 = new CommandHolder2();
            m_CommandHolder2.com = info;
            m_pStateHandler = new StateHandler(SelectPartsParent);
            return 0;
        }

        #region PartsName
        /// <summary>
        /// Queues the new part name as EditCommand57.Text for Do_SetPartsName.
        /// </summary>
        public void Post_SetPartsName(string name)
        {
            EditCommand57 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand57();
                cgc.Text = name;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Renames only if no existing part and no meshed image already has the name, using exact,
        /// case-sensitive string equality. A clash shows refreshPartsName_DialogueCall. Otherwise
        /// SetPartsName runs: 1 updates the parts tree, and -1 shows
        /// refreshPartsName_DialogueCall2. Returns SetPartsName's result, or 0 when a clash stopped
        /// the rename.
        /// </summary>
        public int Do_SetPartsName(EditCommand57 command)
        {

            if (m_pStateHandler != new StateHandler(State_Running))
                return 0;
            int ret = 0;
            lock (m_DataBuffer_AppData)
            {
                PartsNameError_Closure notifier = new PartsNameError_Closure();
                notifier.app = (App)(App.Current.Properties["APP_INSTANCE"]);
                notifier.app.Send__AllWindowLock(true, true, false, false);

                bool is_unique_name = true;

                int count = m_pGMCMT_Interface.GetCurrentGMSPPartsCount();
                // With no parts, the parts check is skipped and the name still counts as unique.
                if (count > 0)
                {
                    List<PartsListElement> parts_names_list = new List<PartsListElement>();
                    // The buffer holds count elements back to back. For example, with a 40-byte
                    // element and 3 parts it is 120 bytes, read at offsets 0, 40 and 80.
                    int len = Marshal.SizeOf(typeof(PartsListElement)) * count;
                    byte[] bData = new byte[len];
                    GCHandle handle = GCHandle.Alloc(bData, GCHandleType.Pinned);
                    // pData points into the pinned array itself, so the loop below reads the bytes
                    // the list call left in bData.
                    IntPtr pData = handle.AddrOfPinnedObject();
                    // If the list call returns 0, nothing is read, parts_names_list stays empty
                    // and the parts check finds no clash.
                    if (m_pGMCMT_Interface.GetCurrentGMSPPartsList(ref bData, len) != 0)
                    {
                        for (int i = 0; i < count; ++i)
                        {
                            var item = (PartsListElement)Marshal.PtrToStructure(pData, typeof(PartsListElement));
                            parts_names_list.Add(item);
                            // Adding an int to an IntPtr moves the address forward by one element
                            // size for each part read.
                            pData += Marshal.SizeOf(typeof(PartsListElement));
                        }
                    }
                    // The pin is released only after every struct has been copied out into
                    // parts_names_list.
                    handle.Free();
                    foreach (var element in parts_names_list)
                    {
                        if (element.Name == command.Text)
                        {
                            is_unique_name = false;
                            break;
                        }
                    }
                }

                // Meshed image names are checked only when no part name already clashed.
                if (is_unique_name)
                {
                    int image_count = (int)m_pGMCMT_Interface.GetCurrentGMSPMeshedImageCount();
                    if (image_count > 0)
                    {
                        List<MeshedImageElement> image_list = new List<MeshedImageElement>();
                        int len = Marshal.SizeOf(typeof(MeshedImageElement)) * image_count;
                        byte[] bData = new byte[len];
                        GCHandle handle = GCHandle.Alloc(bData, GCHandleType.Pinned);
                        IntPtr pData = handle.AddrOfPinnedObject();
                        // As with parts, a zero result leaves image_list empty and finds no clash
                        // among the images.
                        if (m_pGMCMT_Interface.GetCurrentGMSPMeshedImageList(ref bData, len) != 0)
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
                            if (element.Name == command.Text)
                            {
                                is_unique_name = false;
                                break;
                            }
                        }
                    }
                }

                if (!is_unique_name)
                {
                    notifier.app.refMainWindow.Dispatcher.Invoke(new Action(notifier.refreshPartsName_DialogueCall));
                }
                else
                {
                    string tochange = "";
                    // tochange starts empty and is filled by SetPartsName through ref. It then
                    // goes to UpdatePartsTree as the first argument, with the new name as the
                    // second.
                    ret = (int)m_pGMCMT_Interface.SetPartsName(ref tochange, command.Text);
                    // Any result other than 1 or -1 changes neither the tree nor the dialogs, but
                    // is still returned.
                    if (ret == 1)
                    {
                        UpdatePartsTree(tochange, command.Text);
                    }
                    else if (ret == -1)
                    {
                        notifier.app.refMainWindow.Dispatcher.Invoke(new Action(notifier.refreshPartsName_DialogueCall2));
                    }
                }

                notifier.app.Send__AllWindowLock(false, true, false, false);
            }

            return ret;
        }
        #endregion

        #region PartsBoneParams

        /// <summary>
        /// Queues a copy of the SELECT_BONE_INFO struct as EditCommand58.BoneInfo for
        /// Do_SetPartsBoneParams.
        /// </summary>
        public void Post_SetPartsBoneParams(SELECT_BONE_INFO info)
        {
            EditCommand58 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand58();
                cgc.BoneInfo = info;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Serializes SELECT_BONE_INFO the same way as Do_SetProjectSetting and passes it to
        /// SetPartsBoneParams, discarding the result. It has no state guard and does not take
        /// m_DataBuffer_AppData, so it acts in any handler state.
        /// </summary>
        public void Do_SetPartsBoneParams(EditCommand58 command)
        {
            App app = (App)(App.Current.Properties["APP_INSTANCE"]);
            app.Send__AllWindowLock(true, true, false, false);

            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SELECT_BONE_INFO));
            byte[] array = new byte[size];
            GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr packet = pinnedPacket.AddrOfPinnedObject();
            Marshal.StructureToPtr(command.BoneInfo, packet, false);
            m_pGMCMT_Interface.SetPartsBoneParams(ref array, size);
            pinnedPacket.Free();

            // Refreshes the parts tree with two empty arguments after the native call and before
            // the windows are unlocked.
            this.UpdatePartsTree("", "");

            app.Send__AllWindowLock(false, true, false, false);
            // The inform request is sent after unlocking, with true as its first argument, unlike
            // the (false, false) used by the frame count and UVE key handlers.
            app.Send__RequestInformAppDAta(true, false);
        }
        #endregion

        #region PartsBoneIKParams
        /// <summary>
        /// Queues a copy of the SELECT_BONE_INFO struct as EditCommand59.BoneInfo for
        /// Do_SetPartsIKParams.
        /// </summary>
        public void Post_SetPartsIKParams(SELECT_BONE_INFO info)
        {
            EditCommand59 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand59();
                cgc.BoneInfo = info;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Same steps as Do_SetPartsBoneParams, without a state guard or data lock, but the bytes
        /// go to SetPartsBoneIKParams. The parts tree refresh and the inform request follow in the
        /// same order.
        /// </summary>
        public void Do_SetPartsIKParams(EditCommand59 command)
        {
            App app = (App)(App.Current.Properties["APP_INSTANCE"]);
            app.Send__AllWindowLock(true, true, false, false);

            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SELECT_BONE_INFO));
            byte[] array = new byte[size];
            GCHandle pinnedPacket = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr packet = pinnedPacket.AddrOfPinnedObject();
            Marshal.StructureToPtr(command.BoneInfo, packet, false);
            m_pGMCMT_Interface.SetPartsBoneIKParams(ref array, size);
            pinnedPacket.Free();
            this.UpdatePartsTree("", "");

            app.Send__AllWindowLock(false, true, false, false);
            app.Send__RequestInformAppDAta(true, false);

        }
        #endregion

        #region PartsMetaData
        /// <summary>
        /// Queues a copy of the SELECT_BONE_INFO struct as EditCommand60.BoneInfo for
        /// Do_SetPartsBoneMetaData.
        /// </summary>
        public void Post_SetPartsBoneMetaData(SELECT_BONE_INFO info)
        {
            EditCommand60 cgc;

            lock (m_QueueLock)
            {
                //Enqueue
                cgc = new EditCommand60();
                cgc.BoneInfo = info;
                m_Queue.Enqueue(cgc);

                m_eventQueue.Set(); // wake up
            }
        }
        /// <summary>
        /// Serializes SELECT_BONE_INFO and passes it to SetPartsMetaData, without a state guard or
        /// data lock. Unlike the bone and IK parameter methods, it does not refresh the parts tree
        /// before unlocking.
        /// </summary>
        public void Do_SetPartsBoneMetaData(EditCommand60 command)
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
            Marshal.StructureToPtr(command.BoneInfo, packet, false);

            m_pGMCMT_Interface.SetPartsMetaData(ref array, size);

            pinnedPacket.Free();

            app.Send__AllWindowLock(false, true, false, false);
            // The inform request comes last with (true, false), matching the bone and IK parameter
            // methods.
            app.Send__RequestInformAppDAta(true, false);
        }
        #endregion
    };
};
