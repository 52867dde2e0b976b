/*
 * Turns requests from the user interface into commands for the engine interface held in app_core,
 * and also handles application startup and exit. Each Send__ method builds a typed
 * UI2App_EventArgs, stamps an EVENT_TYPE on it, attaches the matching UI2App_EventProc__ method as
 * ProcFunc, and hands it to PostUI2AppCommand. When the handler runs, it casts the args back to
 * that type and forwards the payload to an app_core Post_ method, or fans the request out to the
 * open tool windows through one-shot notifier objects. Startup fills Application.Properties with
 * defaults, overlays a NAME=value settings file and starts the engine thread. Exit writes the
 * persisted values and shortcut keys back to that file and posts release; engine initialization is
 * posted only once all five drawing windows report ready.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;

namespace RENMETEC
{
    public partial class App : Application {

        /// <summary>
        /// Posts the project cleanup to the core, then asks each tool window to clear its controls.
        /// A window whose reference is null is skipped, so this works whether or not that window
        /// has been created.
        /// </summary>
        public void UI2App_EventProc__CleanupProject(UI2App_EventArgs _e) {
            UI2App_EventArgs__CleanupProject e = (UI2App_EventArgs__CleanupProject)_e;
            // The core is asked first, before any window is told; every window notification below
            // follows this post.
            app_core.Post_CleanupProject();

            if (refMainWindow != null) {
                // Each notifier is a fresh object with exactly one subscriber, so the request
                // reaches only this window. The same pattern repeats for every window below, each
                // with its own notifier class, event and handler.
                NortifyToMainWindow nw = new NortifyToMainWindow();
                nw._N2MEvent += refMainWindow.N2MEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refSpritePalette != null) {
                NortifyToSpritePalette nw = new NortifyToSpritePalette();
                nw._N2SPPEvent += refSpritePalette.N2SPPEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refBGSetting != null) {
                NortifyToBGSetting nw = new NortifyToBGSetting();
                nw._N2BGSEvent += refBGSetting.N2BGSEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refTimeTableWindow != null) {
                NortifyToTimeTable nw = new NortifyToTimeTable();
                nw._N2TTEvent += refTimeTableWindow.N2TTEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refPartsTreeWindow != null) {
                NortifyToPartsTree nw = new NortifyToPartsTree();
                nw._N2PTEvent += refPartsTreeWindow.N2PTEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refShortCutWindow != null) {
                NortifyToShortCut nw = new NortifyToShortCut();
                nw._N2SCEvent += refShortCutWindow.N2SCEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refDebugWindow != null) {
                NortifyToDebug nw = new NortifyToDebug();
                nw._N2DBEvent += refDebugWindow.N2DBEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refProjectInfoWindow != null) {
                NortifyToProjectInfo nw = new NortifyToProjectInfo();
                nw._N2PJEvent += refProjectInfoWindow.N2PJEventProc;
                nw.Send__RequestCreanupControl();
            }
            if (refUVEditor != null) {
                NortifyToUVEditor nw = new NortifyToUVEditor();
                nw._N2UVEEvent += refUVEditor.N2UVEEventProc;
                nw.Send__RequestCreanupControl();
            }
        }

        /// <summary>
        /// Export carries no payload; its handler calls App2App__BMPExport in this class instead of
        /// posting to app_core.
        /// </summary>
        public void Send__BMPExport() {
            UI2App_EventArgs__BMPExport e = new UI2App_EventArgs__BMPExport();
            e.Type = UI2App_EventArgs.EVENT_TYPE.BMP_EXPORT;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__BMPExport);
            PostUI2AppCommand(e);
        }
        /// <summary>
        /// Unlike most handlers here, the work stays inside App rather than being forwarded to the
        /// engine interface.
        /// </summary>
        public void UI2App_EventProc__BMPExport(UI2App_EventArgs _e) {
            UI2App_EventArgs__BMPExport e = (UI2App_EventArgs__BMPExport)_e;
            App2App__BMPExport();
        }

        /// <summary>
        /// Carries no value; the handler only triggers Post_SetAutoSaveState on the core.
        /// </summary>
        public void Send__SetAutoSaveState() {
            UI2App_EventArgs__SetAutoSaveState e = new UI2App_EventArgs__SetAutoSaveState();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_AUTO_SAVE_STATE;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetAutoSaveState);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetAutoSaveState(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetAutoSaveState e = (UI2App_EventArgs__SetAutoSaveState)_e;
            app_core.Post_SetAutoSaveState();
        }

        /// <summary>
        /// The new name travels in NewDefineName and is handed unchanged to Post_SetDefineName when
        /// the handler runs.
        /// </summary>
        public void Send__SetDefineName(string new_name) {
            UI2App_EventArgs__SetDefineName e = new UI2App_EventArgs__SetDefineName();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_DEFINE_NAME;
            e.NewDefineName = new_name;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetDefineName);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetDefineName(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetDefineName e = (UI2App_EventArgs__SetDefineName)_e;
            app_core.Post_SetDefineName(e.NewDefineName);
        }

        /// <summary>
        /// Project settings and project metadata below are built the same way: both carry a
        /// SELECT_OBJECT_INFO in Params, but each goes to its own Post_ method.
        /// </summary>
        public void Send__SetProjectSetting(SELECT_OBJECT_INFO info_params) {
            UI2App_EventArgs__SetProjectSetting e = new UI2App_EventArgs__SetProjectSetting();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PROJECT_SETTING;
            e.Params = info_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetProjectSetting);
            PostUI2AppCommand(e);
        }
        /// <summary>
        /// Params is read back from the args that Send__SetProjectSetting filled in.
        /// </summary>
        public void UI2App_EventProc__SetProjectSetting(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetProjectSetting e = (UI2App_EventArgs__SetProjectSetting)_e; 
            app_core.Post_SetProjectSetting(e.Params);
        }

        public void Send__SetProjectMetaData(SELECT_OBJECT_INFO info_params) {
            UI2App_EventArgs__SetProjectMetaData e = new UI2App_EventArgs__SetProjectMetaData();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PROJECT_METADATA;
            e.Params = info_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetProjectMetaData);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetProjectMetaData(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetProjectMetaData e = (UI2App_EventArgs__SetProjectMetaData)_e;
            app_core.Post_SetProjectMetaData(e.Params);
        }

        /// <summary>
        /// Seven separate values are copied one by one into the args; b_llop is the value stored in
        /// bLoop.
        /// </summary>
        public void Send__SetMotionParams(
            bool b_bone_ip, 
            bool b_image_ip, 
            bool b_llop, 
            float f_motion_fps, 
            bool b_collision_enable, 
            bool b_disable_last_frame, 
            bool b_enable_ik) {

            UI2App_EventArgs__SetMotionParams e = new UI2App_EventArgs__SetMotionParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_MOTION_PARAMS;
            e.bBoneIP = b_bone_ip;
            e.bImageIP = b_image_ip;
            e.bLoop = b_llop;
            e.fMotionFPS = f_motion_fps;
            e.bCollisionEnable = b_collision_enable;
            e.bDisableLastFrame = b_disable_last_frame;
            e.bEnableIK = b_enable_ik;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetMotionParams);
            PostUI2AppCommand(e);

        }
        /// <summary>
        /// Arguments go to Post_SetMotionParams in the same order that Send__SetMotionParams takes
        /// them. Five of them are bool, so swapping two would still compile; keep both lists in
        /// step when changing either.
        /// </summary>
        public void UI2App_EventProc__SetMotionParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetMotionParams e = (UI2App_EventArgs__SetMotionParams)_e;
            app_core.Post_SetMotionParams(e.bBoneIP, e.bImageIP, e.bLoop, e.fMotionFPS, e.bCollisionEnable, e.bDisableLastFrame, e.bEnableIK);
        }

        /// <summary>
        /// The name is stored in strName and forwarded unchanged.
        /// </summary>
        public void Send__SetMotionName(string name) {
            UI2App_EventArgs__SetMotionName e = new UI2App_EventArgs__SetMotionName();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_MOTION_NAME;
            e.strName = name;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetMotionName);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetMotionName(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetMotionName e = (UI2App_EventArgs__SetMotionName)_e;
            app_core.Post_SetMotionName(e.strName);
        }

        /// <summary>
        /// Both values are uint and are passed through untouched; any check on FrameCount or
        /// AddType happens beyond this method.
        /// </summary>
        public void Send__SetMotionFrame(uint frame_count, uint add_type) {
            UI2App_EventArgs__SetMotionFrame e = new UI2App_EventArgs__SetMotionFrame();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_MOTION_FRAME;
            e.FrameCount = frame_count;
            e.AddType = add_type;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetMotionFrame);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetMotionFrame(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetMotionFrame e = (UI2App_EventArgs__SetMotionFrame)_e;
            app_core.Post_SetMotionFrame(e.FrameCount, e.AddType);
        }

        /// <summary>
        /// Renames through NewPartsName; the handler passes it straight to Post_SetPartsName.
        /// </summary>
        public void Send__SetPartsName(string new_name) {
            UI2App_EventArgs__SetPartsName e = new UI2App_EventArgs__SetPartsName();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_NAME;
            e.NewPartsName = new_name;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsName);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsName(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsName e = (UI2App_EventArgs__SetPartsName)_e;
            app_core.Post_SetPartsName(e.NewPartsName);
        }

        /// <summary>
        /// Bone parameters, IK parameters and bone metadata below all carry a SELECT_BONE_INFO in
        /// BoneParams. Only the EVENT_TYPE, the handler and the Post_ method differ between them.
        /// </summary>
        public void Send__SetPartsBoneParams(SELECT_BONE_INFO bone_params) {
            UI2App_EventArgs__SetPartsBoneParams e = new UI2App_EventArgs__SetPartsBoneParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_BONE_PARAMS;
            e.BoneParams = bone_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsBoneParams);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsBoneParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsBoneParams e = (UI2App_EventArgs__SetPartsBoneParams)_e;
            app_core.Post_SetPartsBoneParams(e.BoneParams);
        }

        /// <summary>
        /// Same payload type as Send__SetPartsBoneParams, but the handler routes it to
        /// Post_SetPartsIKParams.
        /// </summary>
        public void Send__SetPartsIKParams(SELECT_BONE_INFO bone_params) {
            UI2App_EventArgs__SetPartsIKParams e = new UI2App_EventArgs__SetPartsIKParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_BONE_IK_PARAMS;
            e.BoneParams = bone_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsIKParams);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsIKParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsIKParams e = (UI2App_EventArgs__SetPartsIKParams)_e;
            app_core.Post_SetPartsIKParams(e.BoneParams);
        }

        /// <summary>
        /// Bone metadata also rides in BoneParams and reaches the core through
        /// Post_SetPartsBoneMetaData.
        /// </summary>
        public void Send__SetPartsBoneMetaData(SELECT_BONE_INFO bone_params) {
            UI2App_EventArgs__SetPartsBoneMetaData e = new UI2App_EventArgs__SetPartsBoneMetaData();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_BONE_METADATA;
            e.BoneParams = bone_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsBoneMetaData);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsBoneMetaData(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsBoneMetaData e = (UI2App_EventArgs__SetPartsBoneMetaData)_e;
            app_core.Post_SetPartsBoneMetaData(e.BoneParams);
        }

        /// <summary>
        /// Image settings ride in ImageParams, a SELECT_IMAGE_INFO, and reach
        /// Post_SetPartsImageParams unchanged.
        /// </summary>
        public void Send__SetPartsImageParams(SELECT_IMAGE_INFO image_params) {
            UI2App_EventArgs__SetPartsImageParams e = new UI2App_EventArgs__SetPartsImageParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_IMAGE_PARAMS;
            e.ImageParams = image_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsImageParams);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsImageParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsImageParams e = (UI2App_EventArgs__SetPartsImageParams)_e;
            app_core.Post_SetPartsImageParams(e.ImageParams);
        }

        /// <summary>
        /// Collision settings ride in CollisionParams, a SELECT_COLLISION_INFO.
        /// </summary>
        public void Send__SetPartsCollisionParams(SELECT_COLLISION_INFO collision_params) {
            UI2App_EventArgs__SetPartsCollisionParams e = new UI2App_EventArgs__SetPartsCollisionParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_COLLISION_PARAMS;
            e.CollisionParams = collision_params;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsCollisionParams);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsCollisionParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsCollisionParams e = (UI2App_EventArgs__SetPartsCollisionParams)_e;
            app_core.Post_SetPartsCollisionParams(e.CollisionParams);
        }

        /// <summary>
        /// No payload is attached; the handler calls Post_SetPartsParent with no arguments.
        /// </summary>
        public void Send__SetPartsParent() {
            UI2App_EventArgs__SetPartsParent e = new UI2App_EventArgs__SetPartsParent();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_PARENT;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsParent);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsParent(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsParent e = (UI2App_EventArgs__SetPartsParent)_e;
            app_core.Post_SetPartsParent();
        }

        /// <summary>
        /// The button that was pressed is carried in ButtonType, and the handler forwards that
        /// value, not the EVENT_TYPE, to Post_PT_ToolButton.
        /// </summary>
        public void Send__PT_ToolButton(PARTS_TREE_TOOL_BUTTON_TYPE button_type) {
            UI2App_EventArgs__PT_ToolButton e = new UI2App_EventArgs__PT_ToolButton();
            e.Type = UI2App_EventArgs.EVENT_TYPE.PARTS_TREE_BUTTON_ALL_OPEN_CLOSE;
            e.ButtonType = button_type;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__PT_ToolButton);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__PT_ToolButton(UI2App_EventArgs _e) {
            UI2App_EventArgs__PT_ToolButton e = (UI2App_EventArgs__PT_ToolButton)_e;
            app_core.Post_PT_ToolButton(e.ButtonType);
        }

        /// <summary>
        /// bImage and strNewName are forwarded together, in that order, to Post_AddParts.
        /// </summary>
        public void Send__AddParts(bool b_image, string new_name) {
            UI2App_EventArgs__AddParts e = new UI2App_EventArgs__AddParts();
            e.Type = UI2App_EventArgs.EVENT_TYPE.ADD_PARTS;
            e.bImage = b_image;
            e.strNewName = new_name;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__AddParts);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__AddParts(UI2App_EventArgs _e) {
            UI2App_EventArgs__AddParts e = (UI2App_EventArgs__AddParts)_e;
            app_core.Post_AddParts(e.bImage, e.strNewName);
        }

        /// <summary>
        /// bRemoveChildren is passed to Post_RemoveSelectItem exactly as the caller gave it.
        /// </summary>
        public void Send__RemoveSelectItem(bool b_remove_children) {
            UI2App_EventArgs__RemoveSelectItem e = new UI2App_EventArgs__RemoveSelectItem();
            e.Type = UI2App_EventArgs.EVENT_TYPE.REMOVE_SELECT_ITEM;
            e.bRemoveChildren = b_remove_children;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__RemoveSelectItem);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__RemoveSelectItem(UI2App_EventArgs _e) {
            UI2App_EventArgs__RemoveSelectItem e = (UI2App_EventArgs__RemoveSelectItem)_e;
            app_core.Post_RemoveSelectItem(e.bRemoveChildren);
        }

        /// <summary>
        /// Carries no value; the handler calls Post_ApplyImage.
        /// </summary>
        public void Send__ApplyImage() {
            UI2App_EventArgs__ApplyImage e = new UI2App_EventArgs__ApplyImage();
            e.Type = UI2App_EventArgs.EVENT_TYPE.APPLY_IMAGE;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__ApplyImage);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__ApplyImage(UI2App_EventArgs _e) {
            UI2App_EventArgs__ApplyImage e = (UI2App_EventArgs__ApplyImage)_e;
            app_core.Post_ApplyImage();
        }

        /// <summary>
        /// bSphere is the only payload; the handler forwards it to Post_AddCollision.
        /// </summary>
        public void Send__AddCollision(bool b_sphere) {
            UI2App_EventArgs__AddCollision e = new UI2App_EventArgs__AddCollision();
            e.Type = UI2App_EventArgs.EVENT_TYPE.ADD_COLLISION;
            e.bSphere = b_sphere;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__AddCollision);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__AddCollision(UI2App_EventArgs _e) {
            UI2App_EventArgs__AddCollision e = (UI2App_EventArgs__AddCollision)_e;
            app_core.Post_AddCollision(e.bSphere);
        }

        /// <summary>
        /// Two flags and two strings are copied in and reach Post_CopyParts in this order:
        /// children, key frames, replace source, replace destination.
        /// </summary>
        public void Send__CopyParts(bool b_copy_children, bool b_copy_key_frame, string replace_src, string replace_dest) {
            UI2App_EventArgs__CopyParts e = new UI2App_EventArgs__CopyParts();
            e.Type = UI2App_EventArgs.EVENT_TYPE.COPY_PARTS;
            e.bCopyChildren = b_copy_children;
            e.bCopyKeyFrame = b_copy_key_frame;
            e.strReplaceSrc = replace_src;
            e.strReplaceDest = replace_dest;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__CopyParts);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__CopyParts(UI2App_EventArgs _e) {
            UI2App_EventArgs__CopyParts e = (UI2App_EventArgs__CopyParts)_e;
            app_core.Post_CopyParts(e.bCopyChildren, e.bCopyKeyFrame, e.strReplaceSrc, e.strReplaceDest);
        }

        /// <summary>
        /// ProcFunc is attached before the payload is set here. That order is harmless because
        /// nothing runs until PostUI2AppCommand is called, after all fields are filled.
        /// </summary>
        public void Send__SetItemImageVisible(uint item_image_visible) {
            UI2App_EventArgs__SetItemImageVisible e = new UI2App_EventArgs__SetItemImageVisible();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_SELECTION_LOCK;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetItemImageVisible);
            e.ItemImageVisible = item_image_visible;
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetItemImageVisible(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetItemImageVisible e = (UI2App_EventArgs__SetItemImageVisible)_e;
            app_core.Post_SetItemImageVisible(e.ItemImageVisible);
        }

        /// <summary>
        /// DivX, DivY and NewName are copied in and forwarded unchanged to Post_AddMeshedImage.
        /// </summary>
        public void Send__AddMeshedImage(uint div_x, uint div_y, string new_name) {
            UI2App_EventArgs__AddMeshedImage e = new UI2App_EventArgs__AddMeshedImage();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_SELECTION_LOCK;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__AddMeshedImage);
            e.DivX = div_x;
            e.DivY = div_y;
            e.NewName = new_name;
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__AddMeshedImage(UI2App_EventArgs _e) {
            UI2App_EventArgs__AddMeshedImage e = (UI2App_EventArgs__AddMeshedImage)_e;
            app_core.Post_AddMeshedImage(e.DivX, e.DivY, e.NewName);
        }

        /// <summary>
        /// bLock is the only payload and goes straight to Post_SetPartsSelectionLock.
        /// </summary>
        public void Send__SetPartsSelectionLock(bool b_lock) {
            UI2App_EventArgs__SetPartsSelectionLock e = new UI2App_EventArgs__SetPartsSelectionLock();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_SELECTION_LOCK;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetPartsSelectionLock);
            e.bLock = b_lock;
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetPartsSelectionLock(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetPartsSelectionLock e = (UI2App_EventArgs__SetPartsSelectionLock)_e;
            app_core.Post_SetPartsSelectionLock(e.bLock);
        }

        /// <summary>
        /// bHex goes straight to Post_SetSaveHexFlag.
        /// </summary>
        public void Send__SetSaveHexFlag(bool b_hex) {
            UI2App_EventArgs__SetSaveHexFlag e = new UI2App_EventArgs__SetSaveHexFlag();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_PARTS_SELECTION_LOCK;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetSaveHexFlag);
            e.bHex = b_hex;
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetSaveHexFlag(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetSaveHexFlag e = (UI2App_EventArgs__SetSaveHexFlag)_e;
            app_core.Post_SetSaveHexFlag(e.bHex);
        }

        /// <summary>
        /// The volume is forwarded as given; no range is enforced at this step.
        /// </summary>
        public void Send__SetSoundVolume(float f_volume) {
            UI2App_EventArgs__SetSoundVolume e = new UI2App_EventArgs__SetSoundVolume();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_SOUND_VOLUME;
            e.fVolume = f_volume;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetSoundVolume);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__SetSoundVolume(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetSoundVolume e = (UI2App_EventArgs__SetSoundVolume)_e;
            app_core.Post_SetSoundVolume(e.fVolume);
        }

        /// <summary>
        /// Carries no value; the handler calls Post_FixPartsPriority.
        /// </summary>
        public void Send__FixPartsPriority() {
            UI2App_EventArgs__FixPartsPriority e = new UI2App_EventArgs__FixPartsPriority();
            e.Type = UI2App_EventArgs.EVENT_TYPE.FIX_PARTS_PRIORITY;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__FixPartsPriority);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__FixPartsPriority(UI2App_EventArgs _e) {
            UI2App_EventArgs__FixPartsPriority e = (UI2App_EventArgs__FixPartsPriority)_e;
            app_core.Post_FixPartsPriority();
        }

        /// <summary>
        /// Sends the main window's new X and Y so the handler can pass them on to the other
        /// windows.
        /// </summary>
        public void Send__MainWindowMoved(double x, double y) {
            UI2App_EventArgs__MainWindowMoved e = new UI2App_EventArgs__MainWindowMoved();
            e.Type = UI2App_EventArgs.EVENT_TYPE.MAIN_WINDOW_MOVED;
            e.X = x;
            e.Y = y;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__MainWindowMoved);
            PostUI2AppCommand(e);
        }
        /// <summary>
        /// Forwards the new main-window position to each tool window that exists, skipping null
        /// references. Nothing is posted to app_core, and the background-setting window is not in
        /// this list, unlike in the cleanup handler.
        /// </summary>
        public void UI2App_EventProc__MainWindowMoved(UI2App_EventArgs _e) {
            UI2App_EventArgs__MainWindowMoved e = (UI2App_EventArgs__MainWindowMoved)_e;
            if (refPartsTreeWindow != null) {
                NortifyToPartsTree nw = new NortifyToPartsTree();
                nw._N2PTEvent += refPartsTreeWindow.N2PTEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
            if (refTimeTableWindow != null) {
                NortifyToTimeTable nw = new NortifyToTimeTable();
                nw._N2TTEvent += refTimeTableWindow.N2TTEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
            if (refProjectInfoWindow != null) {
                NortifyToProjectInfo nw = new NortifyToProjectInfo();
                nw._N2PJEvent += refProjectInfoWindow.N2PJEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
            if (refSpritePalette != null) {
                NortifyToSpritePalette nw = new NortifyToSpritePalette();
                nw._N2SPPEvent += refSpritePalette.N2SPPEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
            if (refUVEditor != null) {
                NortifyToUVEditor nw = new NortifyToUVEditor();
                nw._N2UVEEvent += refUVEditor.N2UVEEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
            if (refShortCutWindow != null) {
                NortifyToShortCut nw = new NortifyToShortCut();
                nw._N2SCEvent += refShortCutWindow.N2SCEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
            if (refDebugWindow != null) {
                NortifyToDebug nw = new NortifyToDebug();
                nw._N2DBEvent += refDebugWindow.N2DBEventProc;
                nw.Send__InformMainWindowMoved(e.X, e.Y);
            }
        }

        /// <summary>
        /// The effect, sound and motion set buttons below each post an event without a payload to
        /// its own Post_ method.
        /// </summary>
        public void Send__PressEffectSetButton() {
            UI2App_EventArgs__PressEffectSetButton e = new UI2App_EventArgs__PressEffectSetButton();
            e.Type = UI2App_EventArgs.EVENT_TYPE.PRESS_EFFECT_SET_BUTTON;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__PressEffectSetButton);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__PressEffectSetButton(UI2App_EventArgs _e) {
            UI2App_EventArgs__PressEffectSetButton e = (UI2App_EventArgs__PressEffectSetButton)_e;
            app_core.Post_PressEffectSetButton();
        }

        public void Send__PressSoundSetButton() {
            UI2App_EventArgs__PressSoundSetButton e = new UI2App_EventArgs__PressSoundSetButton();
            e.Type = UI2App_EventArgs.EVENT_TYPE.PRESS_SOUND_SET_BUTTON;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__PressSoundSetButton);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__PressSoundSetButton(UI2App_EventArgs _e) {
            UI2App_EventArgs__PressSoundSetButton e = (UI2App_EventArgs__PressSoundSetButton)_e;
            app_core.Post_PressSoundSetButton();
        }

        public void Send__PressMotionSetButton() {
            UI2App_EventArgs__PressMotionSetButton e = new UI2App_EventArgs__PressMotionSetButton();
            e.Type = UI2App_EventArgs.EVENT_TYPE.PRESS_MOTION_SET_BUTTON;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__PressMotionSetButton);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__PressMotionSetButton(UI2App_EventArgs _e) {
            UI2App_EventArgs__PressMotionSetButton e = (UI2App_EventArgs__PressMotionSetButton)_e;
            app_core.Post_PressMotionSetButton();
        }

        /// <summary>
        /// The list reference itself is stored in the args, so the handler sees whatever the list
        /// holds when it runs, not a snapshot taken at send time.
        /// </summary>
        public void Send__Set_MotionSet(List<COMBO_MOTION> a_combo_motions, string combo_motion_name) {
            UI2App_EventArgs__Set_MotionSet e = new UI2App_EventArgs__Set_MotionSet();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_MOTION_SET;
            e.aComboMotions = a_combo_motions;
            e.SelectedComboMotionName = combo_motion_name;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__Set_MotionSet);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__Set_MotionSet(UI2App_EventArgs _e) {
            UI2App_EventArgs__Set_MotionSet e = (UI2App_EventArgs__Set_MotionSet)_e;
            app_core.Post_SetMotionSet(e.aComboMotions, e.SelectedComboMotionName);
        }

        /// <summary>
        /// The effect and sound parameter commands share one shape: a path string plus two
        /// List&lt;string&gt; values, forwarded unchanged and in this order.
        /// </summary>
        public void Send__Set_EffectParams(string exclusive_path, List<string> a_names, List<string> a_files) {
            UI2App_EventArgs__Set_EffectParams e = new UI2App_EventArgs__Set_EffectParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_EFFECT_PARAMS;
            e.strExclusivePath = exclusive_path;
            e.aNames = a_names;
            e.aFiles = a_files;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__Set_EffectParams);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__Set_EffectParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__Set_EffectParams e = (UI2App_EventArgs__Set_EffectParams)_e;
            app_core.Post_SetEffectParams(e.strExclusivePath, e.aNames, e.aFiles);
        }

        /// <summary>
        /// Same as the effect parameters, but routed to Post_SetSoundParams.
        /// </summary>
        public void Send__Set_SoundParams(string exclusive_path, List<string> a_names, List<string> a_files) {
            UI2App_EventArgs__Set_SoundParams e = new UI2App_EventArgs__Set_SoundParams();
            e.Type = UI2App_EventArgs.EVENT_TYPE.SET_SOUND_PARAMS;
            e.strExclusivePath = exclusive_path;
            e.aNames = a_names;
            e.aFiles = a_files;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__Set_SoundParams);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__Set_SoundParams(UI2App_EventArgs _e) {
            UI2App_EventArgs__Set_SoundParams e = (UI2App_EventArgs__Set_SoundParams)_e;
            app_core.Post_SetSoundParams(e.strExclusivePath, e.aNames, e.aFiles);
        }

        /// <summary>
        /// ID and Code are carried as given and reach Post_Regedit in that order.
        /// </summary>
        public void Send__Regedit(string id, string code) {
            UI2App_EventArgs__Regedit e = new UI2App_EventArgs__Regedit();
            e.Type = UI2App_EventArgs.EVENT_TYPE.REGEDIT;
            e.ID = id;
            e.Code = code;
            e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__Regedit);
            PostUI2AppCommand(e);
        }
        public void UI2App_EventProc__Regedit(UI2App_EventArgs _e) {
            UI2App_EventArgs__Regedit e = (UI2App_EventArgs__Regedit)_e;
            app_core.Post_Regedit(e.ID, e.Code);
        }
    

        // ショートカットキー表の準備ができたか
        private bool b_shortcut_key_list_ready = false;

        // メッセージのタイトル
        public string sMessageTitle = "GMCMT";

        // 設定ファイル（NAME=value の行）
        private static readonly string sSettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GMCMT", "Settings.txt");

        // 設定ファイルに残さない実行中の状態
        private static readonly string[] aRunStateKeys = { "APP_INSTANCE", "PROJECT_OPENED", "PROJECT_CHANGED", "AppInitialized", "APP_CLOSING",
            "NO_USER_APP_SETTING", "Startup_Project", "CurrentProject_Path", "REV_NUM", "IsDefaultMotion" };

        /// <summary>
        /// 起動 : 設定の初期値、コマンド列、ショートカットキー表を用意して前回の設定を読み込み、エンジンのスレッドを開始する
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e) {
            // Registers the code-page encoding provider so Encoding.GetEncoding can return
            // non-Unicode code pages on .NET Core and later. It runs first so any encoding lookup
            // made during startup already works.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            // These run-state keys are listed in aRunStateKeys, so the settings file never
            // overrides them on load and they are never written back on exit.
            Properties["APP_INSTANCE"] = this;
            Properties["PROJECT_OPENED"] = false;
            Properties["PROJECT_CHANGED"] = false;
            Properties["AppInitialized"] = 0;
            Properties["APP_CLOSING"] = false;
            Properties["NO_USER_APP_SETTING"] = false;
            // The first command-line argument, if any, is made absolute against the current
            // directory; with no arguments the value is an empty string.
            Properties["Startup_Project"] = e.Args.Length > 0 ? System.IO.Path.GetFullPath(e.Args[0]) : "";
            Properties["CurrentProject_Path"] = "";
            Properties["BMPExport_Path"] = "";
            Properties["UserID"] = "";
            Properties["UserCode"] = "";
            Properties["REV_NUM"] = 0;
            Properties["IsDefaultMotion"] = true;
            Properties["IGNORE_WARN_CHECK__NEW_PROJECT"] = false;
            // The C# type of each default matters. Loading converts the file text to the type of
            // the value already stored here, and saving only keeps bool, int, uint, float and
            // string. For example, a file line AUTO_SAVE_STEP=20 becomes 20u because the default
            // 10u is a uint.
            Properties["VIEW_POS_X"] = 0.0f;
            Properties["VIEW_POS_Y"] = 0.0f;
            Properties["VIEW_ZOOM"] = 1.0f;
            Properties["SOUND_ON"] = true;
            Properties["SOUND_VOLUME"] = 1.0f;
            // A uint default rejects negative text: a file line SOUND_CHANNEL_COUNT=-1 throws
            // OverflowException during conversion, is skipped, and leaves 16u in place.
            Properties["SOUND_CHANNEL_COUNT"] = 16u;
            Properties["REVERSE_Y"] = false;
            Properties["REVERSE_ROTATION"] = false;
            Properties["ALL_COLLISION_VIEW"] = false;
            Properties["COLLISION_RECT_VIEW"] = 0u;
            Properties["AUTO_SAVE"] = false;
            Properties["AUTO_SAVE_STEP"] = 10u;
            Properties["AUTO_SAVE_KEEP_COUNT"] = 3u;
            Properties["IMAGE_COLOR_WRITE_HEX"] = false;
            Properties["VERBOSE_LOG"] = false;
            Properties["IGNORE_NUMBERED_PNG"] = false;
            Properties["TEXTURE_MAX_SIZE"] = 4096u;
            Properties["TEXTURE_MAX_SIZE_AT_GPU"] = 0u;
            Properties["TT_SLIDER_RATIO"] = 0.5f;
            // Sets five keys for each of eight window prefixes, 40 keys in all: position 0,0,
            // width and height -1, and the window open.
            foreach (string window in new string[] { "MAIN", "SPP", "SC", "TT", "PT", "DB", "PJ", "UVE" }) {
                Properties[window + "_WINDOW_X"] = 0;
                Properties[window + "_WINDOW_Y"] = 0;
                Properties[window + "_WINDOW_W"] = -1;
                Properties[window + "_WINDOW_H"] = -1;
                Properties[window + "_OPEN"] = true;
            }
            // These lines must come after the loop, because they overwrite the loop's -1 size for
            // the main window with 1024 by 768, and its true for DB_OPEN with false.
            Properties["MAIN_WINDOW_W"] = 1024;
            Properties["MAIN_WINDOW_H"] = 768;
            // BG is not among the loop prefixes, so BG_OPEN exists only because of this line.
            Properties["BG_OPEN"] = false;
            Properties["DB_OPEN"] = false;
            Properties["SPP_WINDOW_IVW"] = -1;
            Properties["SPP_WINDOW_IVH"] = -1;
            Properties["UVE_WINDOW_IVW"] = -1;
            Properties["UVE_WINDOW_IVH"] = -1;
            Properties["HELP_W"] = -1;
            Properties["HELP_H"] = -1;
            Properties["MOTION_SET_W"] = -1;
            Properties["MOTION_SET_H"] = -1;
            // Color defaults come from constants in this class; they are persisted only if their
            // runtime type is one of the five kinds that App_Exit writes.
            Properties["BGSETTING_BGCOLOR"] = DEFAULT_BG_COLOR;
            Properties["BGSETTING_MOTION_BGCOLOR"] = DEFAULT_MOTION_BG_COLOR;
            Properties["BGSETTING_MOTION_PLAY_BGCOLOR"] = DEFAULT_MOTION_PLAY_BG_COLOR;
            Properties["BGSETTING_COMBO_MOTION_PLAY_BGCOLOR"] = DEFAULT_COMBO_MOTION_PLAY_BG_COLOR;
            Properties["BGSETTING_GRIDCOLOR"] = DEFAULT_GRID_COLOR;
            Properties["BGSETTING_SUBGRIDBGCOLOR"] = DEFAULT_SUB_GRID_COLOR;
            Properties["BGSETTING_PTBASE_COLOR"] = DEFAULT_PT_BASE_COLOR;
            Properties["BGSETTING_PTGLYPH_COLOR"] = DEFAULT_PT_GLYPH_COLOR;
            Properties["BGSETTING_TIME_TABLE_COLOR"] = DEFAULT_TT_BG_COLOR;
            Properties["BG_SETTING_CURRENT_SELECT_COLOR"] = 0;
            Properties["GRID_ENABLE"] = true;
            Properties["GRID_STEP"] = 32;
            Properties["SUB_GRID_ENABLE"] = false;
            Properties["SUB_GRID_STEP"] = 8;

            // These run after the defaults are in place and before the file is read. Any key they
            // add to Properties can also be overridden by the file, because loading accepts only
            // names that already exist.
            InitializeUI2AppCommand();
            InitializeApp2UICommand();
            App2App__Project_GeneralInit();

            // 前回の設定を読み込む（読めない行は初期値のまま）
            Properties["NO_USER_APP_SETTING"] = File.Exists(sSettingsFile);
            // The flag holds the File.Exists result from the line above, and the file is read only
            // when it is true.
            if ((bool)Properties["NO_USER_APP_SETTING"]) {
                foreach (string line in File.ReadAllLines(sSettingsFile)) {
                    // Splits on the first '=', so the value may itself contain '='. For example,
                    // A=B=C gives name A and text B=C; a line with no '=' is skipped.
                    int index = line.IndexOf('=');
                    if (index < 0) {
                        continue;
                    }
                    string name = line.Substring(0, index);
                    string text = line.Substring(index + 1);
                    // Bad text for one name leaves its default in place. FormatException and
                    // OverflowException are caught per line, so one bad line does not stop the
                    // rest from loading.
                    try {
                        SHORT_CUT_TYPE type;
                        // The prefix SHORT_CUT_ is 10 characters, so the enum name starts at index
                        // 10. Enum.TryParse also accepts numeric text, and the range check rejects
                        // values such as SHORT_CUT_999 that parse but fall at or above
                        // SHORT_CUT_MAX.
                        if (name.StartsWith("SHORT_CUT_") && Enum.TryParse(name.Substring(10), out type) && type >= 0 && type < SHORT_CUT_TYPE.SHORT_CUT_MAX) {
                            ShortCut_Key key = new ShortCut_Key();
                            // ParseCSKey fills the key from the text, then its main key and Alt,
                            // Ctrl and Shift flags are stored for this shortcut index.
                            ParseCSKey(ref key, text);
                            SetCSKey((int)type, key.MainKey, key.bAlt, key.bCtrl, key.bShift);
                        } else if (Properties.Contains(name) && Array.IndexOf(aRunStateKeys, name) < 0) {
                            // Only names already in Properties and not in aRunStateKeys are taken.
                            // The invariant culture keeps a line like TT_SLIDER_RATIO=0.75 parsing
                            // as 0.75f under any locale, and bool text such as True converts back
                            // to a bool.
                            Properties[name] = Convert.ChangeType(text, Properties[name].GetType(), CultureInfo.InvariantCulture);
                        }
                    } catch (FormatException) {
                    } catch (OverflowException) {
                    }
                }
            }

            // The engine interface is created last, so its thread starts after Properties hold
            // their final startup values.
            app_core = new GMCMTInterface();
            app_core.StartThread();
        }

        /// <summary>
        /// 終了 : 設定を保存し、エンジンの解放をスレッドに依頼する
        /// </summary>
        private void App_Exit(object sender, ExitEventArgs e) {
            // 設定を保存する
            List<string> lines = new List<string>();
            // Entries are written in the dictionary's own order, which is not sorted; loading does
            // not depend on line order.
            foreach (System.Collections.DictionaryEntry entry in Properties) {
                object value = entry.Value;
                // Run-state keys and values of any other type, such as double or object
                // references, are dropped. A key of a saved type that was added after startup is
                // still written, but on the next load it is ignored unless something adds that key
                // before the file is read.
                if (Array.IndexOf(aRunStateKeys, entry.Key) < 0 && (value is bool || value is int || value is uint || value is float || value is string)) {
                    // The invariant culture mirrors the load side, so 0.5f is written as 0.5 and
                    // true as True, both of which read back correctly.
                    lines.Add(entry.Key + "=" + Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
            // Writes one line for every shortcut index from 0 to SHORT_CUT_MAX minus 1. Casting
            // the index to SHORT_CUT_TYPE prints the enum name, which is the suffix the startup
            // loader passes to Enum.TryParse.
            for (int type = 0; type < (int)SHORT_CUT_TYPE.SHORT_CUT_MAX; type++) {
                string text = "";
                ShortCutKeyToText(ref text, GetCSKey(type));
                lines.Add("SHORT_CUT_" + (SHORT_CUT_TYPE)type + "=" + text);
            }
            // Creates the settings folder on first exit; if the folder already exists, the call
            // does nothing.
            Directory.CreateDirectory(Path.GetDirectoryName(sSettingsFile));
            // Replaces the whole file, so a name that is no longer written disappears from it.
            File.WriteAllLines(sSettingsFile, lines);

            // Release is posted only after the settings file has been written; if writing throws,
            // this line is not reached.
            app_core.Post_Release();
        }

        /// <summary>
        /// 描画先の５つのウィンドウが揃ったら、エンジンの初期化をスレッドに依頼する
        /// </summary>
        private void RequestInitializeEngine() {
            // Each of the five drawing windows sets its own flag, and whichever caller finds all
            // five set posts initialization. The native handles go in the order 1, 2, 5, 3, 4, and
            // the flip and collision-view options are read from Properties at this moment.
            if (b_flg_init_mainwindow && b_flg_init_sppwindow && b_flg_init_ttwindow && b_flg_init_ptwindow && b_flg_init_uvewindow) {
                app_core.Post_Initialize(nativePtr1, nativePtr2, nativePtr5, nativePtr3, nativePtr4,
                    mw_clirect_width, mw_clirect_height, mw_clirect_left, mw_clirect_top,
                    ssp_clirect_width, ssp_clirect_height, ssp_clirect_left, ssp_clirect_top,
                    ssp_winrect_width, ssp_winrect_height, ssp_winrect_left, ssp_winrect_top,
                    tt_clirect_width, tt_clirect_height, tt_clirect_left, tt_clirect_top,
                    pt_clirect_width, pt_clirect_height, pt_clirect_left, pt_clirect_top,
                    (bool)Properties["REVERSE_Y"], (bool)Properties["REVERSE_ROTATION"], (uint)Properties["COLLISION_RECT_VIEW"]);
                // The last phase is posted right after Post_Initialize, so the core receives the
                // two requests in this order.
                app_core.Post_InitializeLastPhase();
            }
        }

        /// <summary>
        /// ショートカット一覧ウィンドウにキーの表示を送る
        /// </summary>
        private void UpdateShortCutWindow() {
            // One notifier is built for each shortcut index, and each sends that key's text to the
            // shortcut window. refShortCutWindow is used without a null check, so it must be set
            // before this is called.
            for (int type = 0; type < (int)SHORT_CUT_TYPE.SHORT_CUT_MAX; type++) {
                NortifyToShortCut nw = new NortifyToShortCut();
                nw._N2SCEvent += refShortCutWindow.N2SCEventProc;
                ShortCut_Key key = GetCSKey(type);
                // GetCSKey returns the key into a local variable, and that local is what is passed
                // by reference.
                nw.RequestSetButtonText(type, ref key);
            }
        }

        /// <summary>
        /// 描画先以外のウィンドウが揃った
        /// </summary>
        private void InformOtherWindowsCreated() {
            // Only records the flag; RequestInitializeEngine does not check it.
            b_flg_init_other_window = true;
        }
    }
}
