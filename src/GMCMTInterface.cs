/*
 * Connects a native editing core to the application object. Post_ methods build a parameter object
 * and enqueue it under m_QueueLock, then signal m_eventQueue. The matching Do_ methods forward
 * each request to m_pGMCMT_Interface while holding m_DataBuffer_AppData. On_Render copies a
 * snapshot out of the native side through pinned byte buffers read with Marshal.PtrToStructure:
 * sprite animation state, motion info, focus and selection data, and part key frames. It pushes
 * that snapshot to the App instance kept in App.Current.Properties. Each Do_ method shown returns
 * 0 without acting unless the state handler is State_Running, and On_Render takes the same data
 * lock, so a snapshot cannot overlap one of them.
 */
using GMCMT.Main.Other;
using GMCMTI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENMETEC
{
    partial class GMCMTInterface
    {
        /// <summary>
        /// Does work only while a render handler is pending. After one completed pass it clears
        /// m_pOnRenderHandler, so each handler set elsewhere yields at most one snapshot. Every
        /// path returns 0, since nResult is never changed from its initial value.
        /// </summary>
        public int On_Render()
        {
            // With no pending handler, nothing is read from the native side and nothing is sent.
            if (m_pOnRenderHandler != null)
            {
                // Throttling applies when the handler asks for it: 描画カウンタ must climb past 10
                // before a pass runs. Starting from 0, calls one to ten only increment it and
                // return. The eleventh takes it to 11, resets it to 0 and proceeds. The handler
                // stays pending on skipped calls, so it is retried on the next render.
                if (m_pOnRenderHandler.Is_描画カウンタ)
                {
                    描画カウンタ++;
                    if (描画カウンタ > 10)
                    {
                        描画カウンタ = 0;
                    }
                    else 
                    {
                        return 0;
                    }
                }
                // Output slots for GetSSPCurrentSpriteStatus. They start at zero or false because
                // ref arguments must be definitely assigned before the call.
                uint nSSPCurrentRow = 0;
                uint nSSPCurrentColmun = 0;
                bool isSSPAnimation = false;
                uint nSSPAnimationStart_X = 0;
                uint nSSPAnimationStart_Y = 0;
                uint nSSPAnimationInterval = 0;
                bool Is歩面セルOrder = false;
                bool Isセル先優先Order = false;
                bool Is往復Order = false;
                bool IsPolygonsOrder = false;
                double SSPAnimationSpeed = 0;
                bool IsSSPPolygonsOrder = false;
                uint SSPPolygonsOrder = 0;
                int nResult = 0;
                // Everything from the feature check to the time table send holds
                // m_DataBuffer_AppData. That is the lock every Do_ method below takes, so this
                // snapshot cannot interleave with any of them.
                lock (m_DataBuffer_AppData)
                {
                    // Returning here leaves m_pOnRenderHandler set, so the pass is attempted again
                    // on later renders until the features flag turns true.
                    if (m_bFeaturesEnabled == false)
                    {
                        return 0;
                    }
                    // The App instance is fetched from the application property bag under the key
                    // APP_INSTANCE. Every update from this pass is sent through it.
                    App app = (App)App.Current.Properties["APP_INSTANCE"];

                    // Reads the sprite sheet animation status. The current row and column stay
                    // local; the remaining eleven values are forwarded to the App unchanged.
                    m_pGMCMT_Interface.GetSSPCurrentSpriteStatus(
                                ref nSSPCurrentRow,
                                ref nSSPCurrentColmun,
                                ref isSSPAnimation,
                                ref nSSPAnimationStart_X,
                                ref nSSPAnimationStart_Y,
                                ref nSSPAnimationInterval,
                                ref Is歩面セルOrder,
                                ref Isセル先優先Order,
                                ref Is往復Order,
                                ref IsPolygonsOrder,
                                ref SSPAnimationSpeed,
                                ref IsSSPPolygonsOrder,
                                ref SSPPolygonsOrder);

                    app.Send__SPPAnimationControlUpdate(
                                            isSSPAnimation,
                                            nSSPAnimationStart_X,
                                            nSSPAnimationStart_Y,
                                            nSSPAnimationInterval,
                                            Is歩面セルOrder,
                                            Isセル先優先Order,
                                            Is往復Order,
                                            IsPolygonsOrder,
                                            SSPAnimationSpeed,
                                            IsSSPPolygonsOrder,
                                            SSPPolygonsOrder);

                    // This is the pattern for every native read in this method. Allocate a byte
                    // array of the marshalled struct size and pin it so its address stays fixed.
                    // Let the native call fill the array, then build the struct from the pinned
                    // address. The handle gch stays pinned until the end of the lock block.
                    int item_count = Marshal.SizeOf(typeof(MOTION_INFO_BRIDGE));
                    byte[] data = new byte[item_count];
                    GCHandle gch = GCHandle.Alloc(data, GCHandleType.Pinned);
                    IntPtr ip_data = gch.AddrOfPinnedObject();

                    MOTION_INFO_BRIDGE current_motion_info;
                    // A nonzero return means motion data exists, and has_motion_info also decides
                    // later whether the time table is rebuilt. Otherwise a default-constructed
                    // MOTION_INFO_BRIDGE is used, so focus updates still carry a motion argument.
                    bool has_motion_info = m_pGMCMT_Interface.GetCurrentMotionInfo(ref data, item_count) != 0;
                    if (has_motion_info)
                    {
                        current_motion_info = (MOTION_INFO_BRIDGE)(Marshal.PtrToStructure(ip_data, typeof(MOTION_INFO_BRIDGE)));
                    }
                    else
                    {
                        current_motion_info = new MOTION_INFO_BRIDGE();
                    }

                    // render_handler refers to the same object as m_pOnRenderHandler. Its
                    // IsForceUpdate flag is read in every branch below and written in the meshed
                    // image branch.
                    EditCommand26 render_handler = m_pOnRenderHandler;
                    {
                        // Focus data and object selection data are read for every focus type.
                        // FocusPartsType in the focus struct then picks the switch branch.
                        item_count = Marshal.SizeOf(typeof(FOCUS_INFO));
                        byte[] t_data1 = new byte[item_count];
                        GCHandle t_gch1 = GCHandle.Alloc(t_data1, GCHandleType.Pinned);
                        IntPtr t_ip_data1 = t_gch1.AddrOfPinnedObject();
                        m_pGMCMT_Interface.GetAppData(ref t_data1, (int)item_count);
                        FOCUS_INFO app_info = (FOCUS_INFO)(Marshal.PtrToStructure(t_ip_data1, typeof(FOCUS_INFO)));


                        item_count = Marshal.SizeOf(typeof(SELECT_OBJECT_INFO));
                        byte[] t_data2 = new byte[item_count];
                        GCHandle t_gch2 = GCHandle.Alloc(t_data2, GCHandleType.Pinned);
                        IntPtr t_ip_data2 = t_gch2.AddrOfPinnedObject();
                        m_pGMCMT_Interface.GetAppObjectData(ref t_data2, (int)item_count);
                        SELECT_OBJECT_INFO select_app_info = (SELECT_OBJECT_INFO)(Marshal.PtrToStructure(t_ip_data2, typeof(SELECT_OBJECT_INFO)));

                        // Each branch makes at most one Send__UpdateFocusInfo call, with the third
                        // argument typed to the focused kind of item. A focus type not listed here
                        // sends no focus update in this pass.
                        switch (app_info.FocusPartsType)
                        {
                            // Part focus reads its selection detail as SELECT_BONE_INFO.
                            // GetAppSelectionData returns a bool here, and on false the update is
                            // still sent with null in place of the detail.
                            case (UInt32)PartsTreeNode_ID.TYPE.PARTS:
                                {
                                    item_count = Marshal.SizeOf(typeof(SELECT_BONE_INFO));
                                    byte[] t_data3 = new byte[item_count];
                                    GCHandle t_gch3 = GCHandle.Alloc(t_data3, GCHandleType.Pinned);
                                    IntPtr t_ip_data3 = t_gch3.AddrOfPinnedObject();
                                    // The third argument of -1 is passed the same way in every
                                    // branch that reads selection detail.
                                    if (m_pGMCMT_Interface.GetAppSelectionData(ref t_data3, (int)item_count,-1) == true)
                                    {
                                        SELECT_BONE_INFO select_boneapp_info = (SELECT_BONE_INFO)(Marshal.PtrToStructure(t_ip_data3, typeof(SELECT_BONE_INFO)));
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            select_boneapp_info,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    else
                                    {
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            null,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    // The detail buffer is released after either send, since the
                                    // struct was already copied out of it.
                                    t_gch3.Free();
                                }
                                break;
                            // An image inside a part follows the same flow as the part case, with
                            // SELECT_IMAGE_INFO as the detail struct.
                            case (UInt32)PartsTreeNode_ID.TYPE.PARTS_IMAGE:
                                {
                                    item_count = Marshal.SizeOf(typeof(SELECT_IMAGE_INFO));
                                    byte[] t_data3 = new byte[item_count];
                                    GCHandle t_gch3 = GCHandle.Alloc(t_data3, GCHandleType.Pinned);
                                    IntPtr t_ip_data3 = t_gch3.AddrOfPinnedObject();
                                    if (m_pGMCMT_Interface.GetAppSelectionData(ref t_data3, (int)item_count, -1) == true)
                                    {
                                        SELECT_IMAGE_INFO select_imageapp_info = (SELECT_IMAGE_INFO)(Marshal.PtrToStructure(t_ip_data3, typeof(SELECT_IMAGE_INFO)));
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            select_imageapp_info,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    else
                                    {
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            null,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    t_gch3.Free();
                                }
                                break;
                            // Both root node types carry no selection detail, so only focus,
                            // object and motion data are sent.
                            case (UInt32)PartsTreeNode_ID.TYPE.COLLISION_ROOT:
                            case (UInt32)PartsTreeNode_ID.TYPE.MESHED_IMAGE_ROOT:
                                {
                                    app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            null,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                }
                                break;
                            // Collision focus reads its detail as SELECT_COLLISION_INFO and
                            // otherwise mirrors the part case.
                            case (UInt32)PartsTreeNode_ID.TYPE.COLLISION:
                                {
                                    item_count = Marshal.SizeOf(typeof(SELECT_COLLISION_INFO));
                                    byte[] t_data3 = new byte[item_count];
                                    GCHandle t_gch3 = GCHandle.Alloc(t_data3, GCHandleType.Pinned);
                                    IntPtr t_ip_data3 = t_gch3.AddrOfPinnedObject();
                                    if (m_pGMCMT_Interface.GetAppSelectionData(ref t_data3, (int)item_count, -1) == true)
                                    {
                                        SELECT_COLLISION_INFO select_collisionapp_info = (SELECT_COLLISION_INFO)(Marshal.PtrToStructure(t_ip_data3, typeof(SELECT_COLLISION_INFO)));
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            select_collisionapp_info,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    else
                                    {
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            null,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    t_gch3.Free();
                                }
                                break;
                            // Meshed image focus is the only branch that fills the three trailing
                            // arguments: the mesh element, its bone names and the per-vertex bone
                            // weights.
                            case (UInt32)PartsTreeNode_ID.TYPE.MESHED_IMAGE:
                                {
                                    item_count = Marshal.SizeOf(typeof(SELECT_IMAGE_INFO));
                                    byte[] t_data3 = new byte[item_count];
                                    GCHandle t_gch3 = GCHandle.Alloc(t_data3, GCHandleType.Pinned);
                                    IntPtr t_ip_data3 = t_gch3.AddrOfPinnedObject();
                                    if (m_pGMCMT_Interface.GetAppSelectionData(ref t_data3, (int)item_count, -1) == true)
                                    {
                                        SELECT_IMAGE_INFO select_imageapp_info = (SELECT_IMAGE_INFO)(Marshal.PtrToStructure(t_ip_data3, typeof(SELECT_IMAGE_INFO)));

                                        //MESHED_IMAGE_PARAM
                                        item_count = Marshal.SizeOf(typeof(MeshedImageElement));
                                        // Two more pinned buffers are prepared, one for the mesh
                                        // parameters and one for the bone names of the focused
                                        // part.
                                        byte[] MeshedImageElement_data = new byte[item_count];
                                        GCHandle MeshedImageElement_gch = GCHandle.Alloc(MeshedImageElement_data, GCHandleType.Pinned);
                                        IntPtr MeshedImageElement_IntPtr = MeshedImageElement_gch.AddrOfPinnedObject();

                                        //BoneNames
                                        item_count = Marshal.SizeOf(typeof(UVEFocusElement_BoneNames));
                                        byte[] BoneNames_data = new byte[item_count];
                                        GCHandle BoneNames_gch = GCHandle.Alloc(BoneNames_data, GCHandleType.Pinned);
                                        IntPtr BoneNames_IntPtr = BoneNames_gch.AddrOfPinnedObject();


                                        // Both structs are filled in one call keyed by the focused
                                        // part name, with each buffer size passed alongside it. A
                                        // zero return falls to the else branch, which sends the
                                        // update like a root node, without image detail.
                                        if(m_pGMCMT_Interface.GetCurrentGMSPMeshedImageParams(
                                            ref MeshedImageElement_data,
                                            ref BoneNames_data,
                                            app_info.strFocusPartsName,
                                            Marshal.SizeOf(typeof(MeshedImageElement)),
                                            Marshal.SizeOf(typeof(UVEFocusElement_BoneNames))) != 0)
                                        {
                                            /*Attachedの方も*/
                                            MeshedImageElement focus_MeshedImageElement = (MeshedImageElement)(Marshal.PtrToStructure(MeshedImageElement_IntPtr, typeof(MeshedImageElement)));
                                            UVEFocusElement_BoneNames data_BoneNames = (UVEFocusElement_BoneNames)(Marshal.PtrToStructure(BoneNames_IntPtr, typeof(UVEFocusElement_BoneNames)));

                                            // Vertex count is the mesh grid size: a 3 by 4 point
                                            // grid gives 12 vertices. Each vertex owns 16 weight
                                            // slots, so the buffer is struct size × 12 × 16 bytes,
                                            // room for 192 entries.
                                            int nVertexCountTotal = (int)( focus_MeshedImageElement.WidthPointCount * focus_MeshedImageElement.HeightPointCount );
                                            item_count = Marshal.SizeOf(typeof(MESHED_IMAGE_POINT_ATTACHED_BONE_INFO));
                                            byte[] MeshedImageElement_Attached_data = new byte[item_count * nVertexCountTotal * 16];
                                            GCHandle MeshedImageElement_Attached_gch = GCHandle.Alloc(MeshedImageElement_Attached_data, GCHandleType.Pinned);
                                            IntPtr MeshedImageElement_Attached_IntPtr = MeshedImageElement_Attached_gch.AddrOfPinnedObject();
                                            // If the weight read returns 0, no focus update is
                                            // sent for this focus in this pass. Only the weight
                                            // buffer handle is released before falling through.
                                            if (m_pGMCMT_Interface.GetCurrentMeshedImageVertexWeights(
                                                ref MeshedImageElement_Attached_data,
                                                (int)( item_count * nVertexCountTotal * 16)) != 0)
                                            {
                                                List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]> data_vertex_weights;
                                                data_vertex_weights = new List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]>();
                                                data_vertex_weights.Clear();
                                                // Splits the flat weight buffer into one array of 16
                                                // entries per vertex, stored in vertex order in the
                                                // list.
                                                for (int i = 0; i < nVertexCountTotal; i++)
                                                {
                                                    data_vertex_weights.Add(new MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[16]);
                                                    for (int ii = 0; ii < 16; ii++)
                                                    {
                                                        // The entry for vertex i, slot ii, sits at flat
                                                        // index i × 16 + ii. So vertex 2, slot 5 is entry
                                                        // 37, read from byte offset 37 × the struct size.
                                                        IntPtr parts_pnt = MeshedImageElement_Attached_IntPtr + ((int)(item_count) * (i * 16 + ii));
                                                        data_vertex_weights[i][ii] = (MESHED_IMAGE_POINT_ATTACHED_BONE_INFO)(Marshal.PtrToStructure(parts_pnt, typeof(MESHED_IMAGE_POINT_ATTACHED_BONE_INFO)));
                                                    } 
                                                }
                                                // IsForceUpdate is set on the shared handler object
                                                // before sending, so a meshed image update with
                                                // weights is always sent as forced. The flag is not
                                                // reset in this method.
                                                render_handler.IsForceUpdate = true;
                                                app.Send__UpdateFocusInfo(
                                                    app_info,
                                                    select_app_info,
                                                    select_imageapp_info,
                                                    current_motion_info,
                                                    focus_MeshedImageElement,
                                                    data_BoneNames,
                                                    data_vertex_weights,
                                                    render_handler.IsForceUpdate);

                                            }
                                            MeshedImageElement_Attached_gch.Free();
                                        }
                                        else
                                        {
                                            app.Send__UpdateFocusInfo(
                                                app_info,
                                                select_app_info,
                                                null,
                                                current_motion_info,
                                                null, null, null,
                                                render_handler.IsForceUpdate);
                                        }
                                        // The mesh and bone name handles are released on both
                                        // outcomes of the parameter read.
                                        MeshedImageElement_gch.Free();
                                        BoneNames_gch.Free();
                                    }
                                    else
                                    {
                                        app.Send__UpdateFocusInfo(
                                            app_info,
                                            select_app_info,
                                            null,
                                            current_motion_info,
                                            null, null, null,
                                            render_handler.IsForceUpdate);
                                    }
                                    // The image detail buffer is released after whichever meshed
                                    // image path ran.
                                    t_gch3.Free();
                                }
                                break;
                        }
                        // The focus and object buffers are released once the chosen branch has
                        // finished with their structs.
                        t_gch1.Free();
                        t_gch2.Free();
                    }


                    // The time table is rebuilt only when motion info was read. Otherwise the
                    // params object is created but not sent.
                    UpdateTimeTableParams updateTimeTableParams = new UpdateTimeTableParams();
                    if (has_motion_info)
                    {
                        List<String> items = new List<String>();
                        items.Clear();

                        // Part names come from a packed array of PartsListElement structs, read by
                        // advancing a pointer one struct size at a time. If the list call returns
                        // 0, the count is zeroed and items stays empty, so no part keys are
                        // queried.
                        int itemcount = m_pGMCMT_Interface.GetCurrentGMSPPartsCount();
                        if (itemcount > 0)
                        {
                            item_count = Marshal.SizeOf(typeof(PartsListElement)) * itemcount;
                            byte[] parts_data = new byte[item_count];
                            GCHandle parts_gch = GCHandle.Alloc(parts_data, GCHandleType.Pinned);
                            IntPtr parts_ip_data = parts_gch.AddrOfPinnedObject();

                            if (m_pGMCMT_Interface.GetCurrentGMSPPartsList(ref parts_data, item_count) != 0)
                            {
                                for (int i = 0; i < itemcount; ++i)
                                {
                                    PartsListElement info = (PartsListElement)(Marshal.PtrToStructure(parts_ip_data, typeof(PartsListElement)));
                                    // String.Copy gives each list entry its own string instance,
                                    // separate from the marshalled struct field.
                                    items.Add(String.Copy(info.Name));
                                    parts_ip_data += Marshal.SizeOf(typeof(PartsListElement));
                                }
                            }
                            else
                            {
                                itemcount = 0;
                            }
                            parts_gch.Free();
                        }

                        // Maps each part name to the list of its key frame numbers. Hashtable.Add
                        // throws ArgumentException if the same name appears twice in the list.
                        Hashtable table = new Hashtable();
                        table.Clear();

                        //全パーツのキー一覧取得
                        foreach (String item in items)
                        {
                            uint itemkeys_count = m_pGMCMT_Interface.GetCurrentMotionPartsKeyCount(item);
                            // Keys come back as a packed array of 32-bit values. For 3 keys the
                            // buffer is 12 bytes, read at offsets 0, 4 and 8. A key count of zero
                            // makes an empty buffer and an empty list.
                            uint buffer_size = (uint)(Marshal.SizeOf(typeof(UInt32)) * itemkeys_count);
                            byte[] key_data = new byte[buffer_size];
                            GCHandle key_gch = GCHandle.Alloc(key_data, GCHandleType.Pinned);
                            IntPtr key_ip_data = key_gch.AddrOfPinnedObject();

                            m_pGMCMT_Interface.GetCurrentMotionPartsKeys(ref key_data, (int)buffer_size, item);

                            List<uint> numbers = new List<uint>();
                            for (int i = 0; i < itemkeys_count; ++i)
                            {
                                // ReadInt32 reads a signed value. In an unchecked context the cast
                                // to UInt32 keeps the same bit pattern.
                                UInt32 num = (UInt32)(Marshal.ReadInt32(key_data, i * Marshal.SizeOf(typeof(UInt32))));
                                numbers.Add(num);
                            }

                            table.Add(item, numbers);

                            key_gch.Free();
                        }
                        // Motion name and frame counts are copied from the motion info, with
                        // MaxFrame and CurrentFrame narrowed to int.
                        updateTimeTableParams.SelectedMotionMenu = current_motion_info.strMotionName;
                        updateTimeTableParams.MaxFrame = (int)current_motion_info.MaxFrame;
                        updateTimeTableParams.CurrentFrame = (int)current_motion_info.CurrentFrame;


                        List<String> items2 = new List<String>();
                        items2.Clear();

                        // Meshed image names are gathered the same way as part names, walking
                        // MeshedImageElement structs.
                        int itemcount2 = (int)m_pGMCMT_Interface.GetCurrentGMSPMeshedImageCount();
                        if (itemcount2 > 0)
                        {
                            item_count = Marshal.SizeOf(typeof(MeshedImageElement)) * itemcount2;
                            byte[] meshed_data = new byte[item_count];
                            GCHandle meshed_gch = GCHandle.Alloc(meshed_data, GCHandleType.Pinned);
                            IntPtr meshed_ip_data = meshed_gch.AddrOfPinnedObject();

                            if (m_pGMCMT_Interface.GetCurrentGMSPMeshedImageList(ref meshed_data, item_count) != 0)
                            {
                                for (int i = 0; i < itemcount2; ++i)
                                {
                                    MeshedImageElement info = (MeshedImageElement)(Marshal.PtrToStructure(meshed_ip_data, typeof(MeshedImageElement)));
                                    items2.Add(String.Copy(info.Name));
                                    meshed_ip_data += Marshal.SizeOf(typeof(MeshedImageElement));
                                }
                            }
                            else
                            {
                                itemcount2 = 0;
                            }
                            meshed_gch.Free();
                        }

                        // A second name-to-keys map, for meshed images. It has the same
                        // duplicate-name rule as the first and looks keys up through the same part
                        // key calls by name.
                        Hashtable table2 = new Hashtable();
                        table2.Clear();

                        //全パーツのキー一覧取得
                        foreach (String item in items2)
                        {
                            uint itemkeys_count = m_pGMCMT_Interface.GetCurrentMotionPartsKeyCount(item);
                            uint buffer_size = (uint)(Marshal.SizeOf(typeof(UInt32)) * itemkeys_count);
                            byte[] key_data = new byte[buffer_size];
                            GCHandle key_gch = GCHandle.Alloc(key_data, GCHandleType.Pinned);
                            IntPtr key_ip_data = key_gch.AddrOfPinnedObject();

                            m_pGMCMT_Interface.GetCurrentMotionPartsKeys(ref key_data, (int)buffer_size, item);

                            List<uint> numbers = new List<uint>();
                            for (int i = 0; i < itemkeys_count; ++i)
                            {
                                UInt32 num = (UInt32)(Marshal.ReadInt32(key_data, i * Marshal.SizeOf(typeof(UInt32))));
                                numbers.Add(num);
                            }

                            table2.Add(item, numbers);

                            key_gch.Free();
                        }
  
                        
                        // Sends the time table parameters holding the motion name and the frame
                        // counts set above.
                        app.Send_UpdateTimeTable(updateTimeTableParams);
                    }
                    // Releases the motion info buffer pinned at the start of the lock block.
                    gch.Free();
                }
                // Clearing the handler after a completed pass means later renders do nothing until
                // a new handler is set.
                m_pOnRenderHandler = null;
                return nResult;
            }
            return 0;
        }

        /// <summary>
        /// Producer side of the command queue. Each Post_ method in this file builds its parameter
        /// object, enqueues it and signals m_eventQueue, all under m_QueueLock, so no enqueue from
        /// one caller interleaves with another's.
        /// </summary>
        public void Post_SetBoneView(bool is_visible_bone, bool is_Xreverse, uint reversemask, bool is_Yreverse, uint collisionmask, bool is_visible_collision_rect)
        {
            lock (m_QueueLock)
            {
                SetBoneParams m_Params = new SetBoneParams();
                m_Params.m_bIsVisibleBone = is_visible_bone;
                m_Params.m_bIsXReverse = is_Xreverse;
                m_Params.m_nReverseMask = reversemask;
                m_Params.m_bIsYReverse = is_Yreverse;
                m_Params.m_nCollisionMask = collisionmask;
                m_Params.m_bIsVisibleCollisionRect = is_visible_collision_rect;

                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }
        /// <summary>
        /// Consumer side of the bone view request. Delegate inequality compares target and method,
        /// so work is done only while the state handler is State_Running; otherwise 0 is returned
        /// and the request has no effect.
        /// </summary>
        public int Do_SetBoneView(SetBoneParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            // The six queued fields drive five native calls, with UpdateYReverse taking two of
            // them. Each field goes to the call it is passed to here, so a change to SetBoneParams
            // means checking this mapping.
            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.SetBoneView(param.m_bIsVisibleBone);
                m_pGMCMT_Interface.UpdateYReverse(param.m_bIsXReverse, param.m_bIsVisibleCollisionRect);

                m_pGMCMT_Interface.SetCollisionRectView(param.m_nReverseMask);
                m_pGMCMT_Interface.SetAllCollisionView(param.m_bIsYReverse);
                m_pGMCMT_Interface.SetBoneForcusColor(param.m_nCollisionMask);
            }

            return nResult;
        }

        /// <summary>
        /// Queues a parts tree selection by name, node type and mask.
        /// </summary>
        public void Post_SelectPartsTree(string name, uint nType, uint nReverseMask)
        {
            lock (m_QueueLock)
            {
                SelectPartsTreeParams m_Params = new SelectPartsTreeParams();
                m_Params.m_strName = name;
                m_Params.m_nType = nType;
                m_Params.m_nReverseMask = nReverseMask;

                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Forwards the selection to the native parts tree, using the same state check and data
        /// lock as the other Do_ methods.
        /// </summary>
        public int Do_SelectPartsTree(SelectPartsTreeParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.SelectPartsTree(param.m_strName, param.m_nType, param.m_nReverseMask);
            }

            return nResult;
        }

        /// <summary>
        /// Queues a reload with a parameter object carrying no fields; its type alone identifies
        /// the request.
        /// </summary>
        public void Post_ReloadAllImages()
        {
            lock (m_QueueLock)
            {
                ReloadAllImagesParams m_Params = new ReloadAllImagesParams();
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Reloads every image on the native side while holding the data lock, so a render snapshot
        /// waits until the reload call returns.
        /// </summary>
        public int Do_ReloadAllImages(ReloadAllImagesParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.ReloadAllImages();
            }

            return nResult;
        }

        public void Post_SelectMotion(string name)
        {
            lock (m_QueueLock)
            {
                SelectMotionParams m_Params = new SelectMotionParams();
                m_Params.m_strName = name;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Switches the current motion and republishes its info to the App. Windows are locked
        /// first and unlocked last, with only the first flag changed between the two calls, all
        /// inside the data lock.
        /// </summary>
        public int Do_SelectMotion(SelectMotionParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                App app = (App)App.Current.Properties["APP_INSTANCE"];
                app.Send__AllWindowLock(true, true, false, false);

                // Falls back to the motion named Default when the requested name is not among the
                // current motion names. With motions A, B and Default and a request for C, the
                // search finds no match, so Default is selected.
                bool is_has_default = false;
                int animationCount0 = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
                // The uint index is compared with an int count by widening both to long, so a zero
                // or negative count runs no iterations.
                for (uint animationNo = 0; animationNo < animationCount0; animationNo++)
                {
                    String motionName = "";
                    m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref motionName, animationNo);
                    if (param.m_strName == motionName)
                    {
                        is_has_default = true;
                        break;
                    }
                }
                if (is_has_default)
                {
                    m_pGMCMT_Interface.SelectMotion(param.m_strName);
                }
                else
                {
                    m_pGMCMT_Interface.SelectMotion("Default");
                }



                // After selection, the motion info is read back into a pinned buffer, which is
                // released near the end as gch11.
                int item_count11 = Marshal.SizeOf(typeof(MOTION_INFO_BRIDGE));
                byte[] data11 = new byte[item_count11];
                GCHandle gch11 = GCHandle.Alloc(data11, GCHandleType.Pinned);
                IntPtr ip_data11 = gch11.AddrOfPinnedObject();

                m_pGMCMT_Interface.GetCurrentMotionInfo(ref data11, item_count11);
                MOTION_INFO_BRIDGE current_motion_info11 = (MOTION_INFO_BRIDGE)(Marshal.PtrToStructure(ip_data11, typeof(MOTION_INFO_BRIDGE)));


                List<String> items = new List<String>();
                items.Clear();

                // Collects part names and their key frame numbers for the newly selected motion,
                // the same way On_Render does.
                int itemcount = m_pGMCMT_Interface.GetCurrentGMSPPartsCount();
                if (itemcount > 0)
                {
                    item_count11 = Marshal.SizeOf(typeof(PartsListElement)) * itemcount;
                    byte[] data = new byte[item_count11];
                    GCHandle gch = GCHandle.Alloc(data, GCHandleType.Pinned);
                    IntPtr ip_data = gch.AddrOfPinnedObject();

                    if (m_pGMCMT_Interface.GetCurrentGMSPPartsList(ref data, item_count11) != 0)
                    {
                        for (int i = 0; i < itemcount; ++i)
                        {
                            PartsListElement info = (PartsListElement)(Marshal.PtrToStructure(ip_data, typeof(PartsListElement)));
                            items.Add(String.Copy(info.Name));
                            ip_data += Marshal.SizeOf(typeof(PartsListElement));
                        }
                    }
                    else
                    {
                        itemcount = 0;
                    }
                    gch.Free();
                }

                Hashtable table = new Hashtable();
                table.Clear();

                //全パーツのキー一覧取得
                foreach (String item in items)
                {
                    uint itemkeys_count = m_pGMCMT_Interface.GetCurrentMotionPartsKeyCount(item);
                    uint buffer_size = (uint)(Marshal.SizeOf(typeof(UInt32)) * itemkeys_count);
                    byte[] data = new byte[buffer_size];
                    GCHandle gch = GCHandle.Alloc(data, GCHandleType.Pinned);
                    IntPtr ip_data = gch.AddrOfPinnedObject();

                    m_pGMCMT_Interface.GetCurrentMotionPartsKeys(ref data, (int)buffer_size, item);

                    List<uint> numbers = new List<uint>();
                    for (int i = 0; i < itemkeys_count; ++i)
                    {
                        UInt32 num = (UInt32)(Marshal.ReadInt32(data, i * Marshal.SizeOf(typeof(UInt32))));
                        numbers.Add(num);
                    }

                    table.Add(item, numbers);

                    gch.Free();
                }
                // Builds the timeline model: frame count, spline flags, loop flag and FPS scale
                // from the native info, plus one MOTION_INFO_PARTS per table entry. Hashtable
                // enumeration order does not follow insertion order, so aParts need not match the
                // parts list order.
                MOTION_INFO motioninfo = new MOTION_INFO();
                motioninfo.MaxFrame = current_motion_info11.MaxFrame;
                motioninfo.bSplineMove_Bone = current_motion_info11.bSplineMove_Bone;
                motioninfo.bSplineMove_Image = current_motion_info11.bSplineMove_Image;
                motioninfo.bLoop = current_motion_info11.bLoop;
                motioninfo.fFPSScale = current_motion_info11.fFPSScale;
                motioninfo.aParts.Clear();
                foreach (string itemname in table.Keys)
                {
                    List<uint> nums = (List<uint>)(table[itemname]);

                    MOTION_INFO_PARTS info = new MOTION_INFO_PARTS();
                    info.PartsName = itemname;
                    info.aKeyNumbers = nums;
                    motioninfo.aParts.Add(info);
                }

                // IsDefaultMotion is stored as a boxed bool in the application properties and read
                // back at once for the selection notice. It compares the name the native side
                // reports after selection, not the requested name.
                App.Current.Properties["IsDefaultMotion"] = (current_motion_info11.strMotionName=="Default");
                app.Send__UpdateTimeTableMotionInfo(
                    motioninfo
                    );
                app.Send__ChangeMotionSelection((bool)(App.Current.Properties["IsDefaultMotion"]));

                // Asks the App to refresh its data with both flags false, before the windows are
                // unlocked.
                app.Send__RequestInformAppDAta(false,false);


                gch11.Free();

                // Unlocks the windows. The call differs from the lock call above only in its first
                // flag.
                app.Send__AllWindowLock(false, true, false, false);
            }

            return nResult;
        }

        public void Post_SelectMotionParts(string name)
        {
            lock (m_QueueLock)
            {
                SelectMotionPartsParams m_Params = new SelectMotionPartsParams();
                m_Params.m_strName = name;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Passes the part name to the native motion editor under the data lock.
        /// </summary>
        public int Do_SelectMotionParts(SelectMotionPartsParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.SelectMotionParts(param.m_strName);
            }

            return nResult;
        }

        public void Post_SelectMotionFrame(int num)
        {
            lock (m_QueueLock)
            {
                SelectMotionFrameParams m_Params = new SelectMotionFrameParams();
                m_Params.m_nFrame = num;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Sets the frame, then reads the frame back from the native side and reports that value
        /// rather than the requested number. The second argument to the App is false.
        /// </summary>
        public int Do_SelectMotionFrame(SelectMotionFrameParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.SelectMotionFrame(param.m_nFrame);
                uint curframe = m_pGMCMT_Interface.GetMotionFrame();
                App app = (App)App.Current.Properties["APP_INSTANCE"];
                app.Send__UpdateTimeTableMotionFrame(
                    curframe,
                    false
                    );
            }

            return nResult;
        }

        /// <summary>
        /// Wraps the caller's time table params in a frame params object so they travel through the
        /// same queue as other requests.
        /// </summary>
        public void Post_UpdateTimeTable(UpdateTimeTableParams param)
        {
            lock (m_QueueLock)
            {
                UpdateTimeTableFrameParams m_Params = new UpdateTimeTableFrameParams();
                m_Params.m_Info = param;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Only relays the stored params to the App. No native call is made, but the state check
        /// and data lock still apply.
        /// </summary>
        public int Do_UpdateTimeTable(UpdateTimeTableFrameParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                App app = (App)App.Current.Properties["APP_INSTANCE"];
                app.Send_UpdateTimeTable(param.m_Info);
            }

            return nResult;
        }

        /// <summary>
        /// Queues a key frame insert for a motion, part and frame.
        /// </summary>
        public void Post_AddKeyFrame(string motion_name, string parts_name, int frame)
        {
            lock (m_QueueLock)
            {
                AddKeyFrameParams m_Params = new AddKeyFrameParams();
                m_Params.m_MotionName = motion_name;
                m_Params.m_PartsName = parts_name;
                m_Params.m_Frame = frame;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Adds the key frame on the native side and returns 0 whatever AddKeyFrame does.
        /// </summary>
        public int Do_AddKeyFrame(AddKeyFrameParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.AddKeyFrame(param.m_MotionName, param.m_PartsName, param.m_Frame);
            }

            return nResult;
        }

        /// <summary>
        /// Queues a key frame removal. The four flags are carried to DeleteKeyFrame in the order
        /// scale, rotation, move, color.
        /// </summary>
        public void Post_DeleteKeyFrame(string motion_name, string parts_name, int frame, bool scale, bool rotation, bool move, bool color)
        {
            lock (m_QueueLock)
            {
                DeleteKeyFrameParams m_Params = new DeleteKeyFrameParams();
                m_Params.m_MotionName = motion_name;
                m_Params.m_PartsName = parts_name;
                m_Params.m_Frame = frame;
                m_Params.m_bScale = scale;
                m_Params.m_bRotation = rotation;
                m_Params.m_bMove = move;
                m_Params.m_bColor = color;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }

        /// <summary>
        /// Deletes under the data lock, passing the flags in the order they were queued.
        /// </summary>
        public int Do_DeleteKeyFrame(DeleteKeyFrameParams param)
        {
            if (this.m_pStateHandler != new StateHandler(State_Running))
            {
                return 0;
            }
            int nResult = 0;

            lock (m_DataBuffer_AppData)
            {
                m_pGMCMT_Interface.DeleteKeyFrame(param.m_MotionName, param.m_PartsName, param.m_Frame, param.m_bScale, param.m_bRotation, param.m_bMove, param.m_bColor);
            }

            return nResult;
        }

        /// <summary>
        /// Queues a color key frame insert. as_from is carried as m_bAsFrom alongside the motion,
        /// part and frame.
        /// </summary>
        public void Post_AddColorKeyFrame(string motion_name, string parts_name, int frame, bool as_from)
        {
            lock (m_QueueLock)
            {
                AddColorKeyFrameParams m_Params = new AddColorKeyFrameParams();
                m_Params.m_MotionName = motion_name;
                m_Params.m_PartsName = parts_name;
                m_Params.m_Frame = frame;
                m_Params.m_bAsFrom = as_from;
                m_Queue.Enqueue(m_Params);
                m_eventQueue.Set();
            }
        }
    }
}
