// Stand-in for the native GMCMT engine (GMCMTI.CGMCMT_Interface, a C++/CLI
// renderer and editing engine that is not in this repository). It draws
// nothing and keeps only the state its own getters report.
//
// This file holds the members with nothing behind them: views, input,
// settings, sprites, key frames, events, history, combo motions, effect and
// sound sets. Setters and input do nothing; getters return zero / false /
// the "nothing" code; ref out-values are left as the caller set them, and
// ref byte[] buffers are left untouched.

using System;
using System.Collections.Generic;

namespace GMCMTI
{
    public partial class CGMCMT_Interface
    {
        #region global settings / screens

        public void SetSaveHexFlag(bool hex)
        {
        }

        public void SetAutoSaveState(bool enable, uint step, uint keepCount)
        {
        }

        public void SetMasterVolume(float volume)
        {
        }

        public void SetSoundOnOff(bool on)
        {
        }

        public void OutputLog()
        {
        }

        public void ResizeWindows(
            uint mainWidth, uint mainHeight, uint mainLeft, uint mainTop,
            uint sspClientWidth, uint sspClientHeight, uint sspClientLeft, uint sspClientTop,
            uint sspWindowWidth, uint sspWindowHeight, uint sspWindowLeft, uint sspWindowTop,
            uint timeTableWidth, uint timeTableHeight, uint timeTableLeft, uint timeTableTop,
            uint partsTreeWidth, uint partsTreeHeight, uint partsTreeLeft, uint partsTreeTop)
        {
        }

        public void UpdateScreens()
        {
        }

        public void BGSetting(uint bgColor, uint motionBgColor, uint motionPlayBgColor, uint comboMotionPlayBgColor,
            uint gridColor, uint subGridColor, uint ptBaseColor, uint ptGlyphColor, uint ttBgColor,
            bool enableGrid, bool enableSubGrid, uint gridStep, uint subGridStep)
        {
        }

        public void UpdateEditLock(bool lockBone, bool lockImage, bool lockCollision, bool hMirror, bool vMirror,
            uint axisMoveMode, bool scMoveModeIsParent)
        {
        }

        #endregion

        #region project settings / export

        // 0 = the define name was not changed (none is kept).
        public int SetProjectDefineName(string defineName)
        {
            return 0;
        }

        public int SetProjectSetting(ref byte[] buffer, int size)
        {
            return 0;
        }

        public int SetProjectMetaData(ref byte[] buffer, int size)
        {
            return 0;
        }

        public void ReverseProjectYAxis()
        {
        }

        public void ReverseProjectRotation()
        {
        }

        public void GetBoneMetrices(ref string metrices)
        {
        }

        // Nothing is exported: 0 = not done. The callback is never called.
        public unsafe int BMPExport(bool autoSize, int width, int height, float scale, int margin,
            bool adjustCenter, bool makeMotionFolder, string path, void* progressCallback)
        {
            return 0;
        }

        public unsafe int BMPExport_Mot(string motionName, bool autoSize, int width, int height, float scale, int margin,
            bool adjustCenter, bool makeMotionFolder, string path, void* progressCallback)
        {
            return 0;
        }

        #endregion

        #region sprite sheet

        public void ChangeSSPSelection(string spriteName, ref uint cutWidth, ref uint cutHeight)
        {
        }

        public void GetSSPCurrentSpriteStatus(ref uint cutWidth, ref uint cutHeight, ref bool animation,
            ref uint frameCount, ref uint xStep, ref uint yStep, ref bool sat, ref bool aa, ref bool revH,
            ref bool revV, ref double frameTime, ref bool matrixAnimation, ref uint matrixAnimationRow)
        {
        }

        public void SPPCurrentSpriteAnimationSetting(bool animation, uint frameCount, uint xStep, uint yStep,
            bool sat, bool aa, bool revH, bool revV, double frameTime, bool matrixAnimation, uint matrixAnimationRow)
        {
        }

        #endregion

        #region main view / input

        public void ZoomSetting(float zoom, float posX, float posY, bool gridView, bool boneLinkView)
        {
        }

        public void GetViewParams(ref float x, ref float y, ref float zoom)
        {
        }

        public void MainMouseMove(bool move, uint x, uint y, uint dragBeginX, uint dragBeginY,
            bool nowDrag, bool leftDown, bool shift, bool ctrl)
        {
        }

        public int KeyboardShortCut(int shortcut)
        {
            return 0;
        }

        public void KeyboardShortCut_ForUVE(int shortcut)
        {
        }

        public uint CheckAppRequestCursor()
        {
            return 0;
        }

        public uint GetMainContextMenu_ItemCount()
        {
            return 0;
        }

        public uint RequestMainContextMenu(ref bool topIsSelectedParts, ref byte[] buffer, int bufferSize, float x, float y)
        {
            return 0;
        }

        public void SetBoneView(bool boneView)
        {
        }

        public void UpdateYReverse(bool yReverse, bool rotationReverse)
        {
        }

        public void SetCollisionRectView(uint collisionRectView)
        {
        }

        public void SetAllCollisionView(bool allCollisionView)
        {
        }

        public void SetBoneForcusColor(uint boneFocusColor)
        {
        }

        public void SetCompColorMode(bool on)
        {
        }

        public void SetIKMode(bool on)
        {
        }

        #endregion

        #region app data / selection details

        public void GetAppData(ref byte[] buffer, int size)
        {
        }

        public void GetAppObjectData(ref byte[] buffer, int size)
        {
        }

        public bool GetAppSelectionData(ref byte[] buffer, int size, int index)
        {
            return false;
        }

        public bool CheckUVEFocusParams(ref byte[] buffer, uint size)
        {
            return false;
        }

        #endregion

        #region parts details / parts tree

        public void GetCurrentGMSPPartsCollisions(ref byte[] buffer, int size, string partsName, bool sphere)
        {
        }

        // No hierarchy is kept: 0 = not a descendant.
        public int IsDescendant(string name, string ancestor)
        {
            return 0;
        }

        public void SetPartsParent(string partsName, string parentName)
        {
        }

        public void AddCollision(bool sphere)
        {
        }

        public void ApplyImage()
        {
        }

        public void SetItemImageVisible(uint visible)
        {
        }

        public void SetPartsSelectionLock(bool locked)
        {
        }

        public void FixPartsPriority()
        {
        }

        public void PT_ToolButton(uint buttonType)
        {
        }

        public void SetPartsBoneParams(ref byte[] buffer, int size)
        {
        }

        public void SetPartsBoneIKParams(ref byte[] buffer, int size)
        {
        }

        public void SetPartsMetaData(ref byte[] buffer, int size)
        {
        }

        public void SetPartsImageParams(ref byte[] buffer, int size)
        {
        }

        public void SetPartsCollisionParams(ref byte[] buffer, int size)
        {
        }

        public void PartsTreeMouseClick(uint x, uint y, bool left, bool middle, bool shift, bool ctrl, bool leftDoubleClick)
        {
        }

        public void PartsTreeMouseMove(uint x, uint y, uint beginX, uint beginY, bool middleOn, bool left, bool shift, bool ctrl)
        {
        }

        public void PartsTree_Scroll(float direction)
        {
        }

        #endregion

        #region meshed image details / UV editor

        public int GetCurrentGMSPMeshedImageParams(ref byte[] meshedImage, ref byte[] boneNames, string name,
            int meshedImageSize, int boneNamesSize)
        {
            return 0;
        }

        public int GetCurrentMeshedImageVertexWeights(ref byte[] buffer, int size)
        {
            return 0;
        }

        public int InformChangedMeshedImageSelection(string name)
        {
            return 0;
        }

        public void ApplyMeshedImageWeightParams(ref byte[] weights, int weightsSize, ref byte[] boneNames, int boneNamesSize)
        {
        }

        public void UVE_ZoomSetting(float zoom, float posX, float posY)
        {
        }

        public void UVEMouseMove(bool move, uint x, uint y, uint dragBeginX, uint dragBeginY,
            bool nowDrag, bool leftDown, bool shift, bool ctrl)
        {
        }

        public void UVEBoneCellFocus(string boneName)
        {
        }

        public void UVE_SetTextValue(uint valueType, float value)
        {
        }

        public void UVE_SetTextValue_FD(uint valueType, int value)
        {
        }

        public void UVE_SetValue_SubMeshIPType(int value)
        {
        }

        public void UVE_ResetVertices()
        {
        }

        public void UVE_ChangeMeshDivCount(uint divX, uint divY, uint insertX, uint insertY)
        {
        }

        public void ReplaceUVEImage()
        {
        }

        #endregion

        #region motion playback / contents / key frames

        // Nothing plays: < 0 = no frame change.
        public int CheckAutoUpdateMotionFrame()
        {
            return -1;
        }

        public void PlayMotion(bool play)
        {
        }

        public void PauseMotion(bool pause)
        {
        }

        public void LockEditUnderMotionPlay(bool lockEdit)
        {
        }

        public void EditMotion(bool uniting, uint unitingMode, uint editFrame, string selectedMotionName, bool deleteDestMotion)
        {
        }

        public int SetMotionParams(int splineBone, int splineImage, int loop, float fpsScale,
            bool collisionEnable, bool disableLastFrame, bool enableIK)
        {
            return 0;
        }

        public void SetMotionFrameCount(uint frameCount, uint addType)
        {
        }

        public void RequestSetCurrentFrame()
        {
        }

        public uint GetCurrentMotionPartsKeyCount(string partsName)
        {
            return 0;
        }

        public void GetCurrentMotionPartsKeys(ref byte[] buffer, int size, string partsName)
        {
        }

        public void AddKeyFrame(string motionName, string partsName, int frame)
        {
        }

        public void DeleteKeyFrame(string motionName, string partsName, int frame,
            bool delBoneKey, bool delImageKey, bool delCollisionKey, bool delEventKey)
        {
        }

        // Nothing is slid: uint.MaxValue = no new frame.
        public uint SlideKeyFrame(string motionName, string partsName, int frame, bool slideToFront)
        {
            return uint.MaxValue;
        }

        public void ReloadAllImages()
        {
        }

        #endregion

        #region motion events

        public void SetCurrentMotionEvent(string partsName, int frame, string eventText)
        {
        }

        // 1 would mean "the selected frame has an event".
        public int GetCurrentMotionSelectedFrameEvent(ref string eventText)
        {
            return 0;
        }

        public void GetCurrentMotionFocusFrameEvent(ref string eventText)
        {
        }

        public void AddCurrentMotionMultiEvents(string partsName, int frame, string eventName, int frameCount,
            int loopPeriod, bool fillFrame, int loopBegin, int loopEnd)
        {
        }

        public void DeleteCurrentMotionMultiEvents(string partsName, int frame)
        {
        }

        #endregion

        #region time table

        public void TimeTableMouseClick(uint x, uint y, bool left, bool right, bool middle, bool shift, bool ctrl)
        {
        }

        public void TimeTableMouseMove(uint x, uint y, uint beginX, uint beginY, bool middleOn, bool left, bool shift, bool ctrl)
        {
        }

        public void TimeTableMouseUp(bool b1, bool b2, bool b3, bool b4)
        {
        }

        public void TimeTableMouseOut()
        {
        }

        public void TimeTable_Scroll(float direction, uint x, uint y, bool shift, bool ctrl)
        {
        }

        public void TimeTable_GridStep(uint gridStep)
        {
        }

        public void TimeTable_SetVolume(bool zoomUp)
        {
        }

        public void TimeTable_ContextMenu(uint menuCommand, string partsName, uint frame)
        {
        }

        // 1 would mean "edit mode on".
        public uint TimeTableEditButtonClick()
        {
            return 0;
        }

        #endregion

        #region history / clipboard

        public ulong GetHistoryNextID()
        {
            return 0;
        }

        public ulong GetHistoryCurrentID()
        {
            return 0;
        }

        public void GetHistoryLabels(ref List<string> labels)
        {
        }

        public int GetCurrentHistoryType()
        {
            return 0;
        }

        public ulong GetClipboardID()
        {
            return 0;
        }

        public void GetClipboardLabel(ref string label)
        {
        }

        #endregion

        #region combo motions / effect and sound sets

        public void GetComboMotionNames(ref string[] names)
        {
            names = new string[0];
        }

        public void GetCurrentComboMotion(ref string name)
        {
        }

        public int GetComboMotion_Params(ref bool totalLoop, ref uint motionCount, string comboName)
        {
            return 0;
        }

        public int GetComboMotion_Motions(ref byte[] buffer, string comboName)
        {
            return 0;
        }

        public void SetCM_AddComboMotion(bool isFirst, ref byte[] header)
        {
        }

        public void SetCM_AddMotion_to_LastAddedComboMotion(ref byte[] element)
        {
        }

        public void Write_ComboMotions(string currentComboMotion)
        {
        }

        public void SetComboMotionPlay(bool play)
        {
        }

        // 1 would mean "open the effect set dialog".
        public int GetEffectSetParams(ref string exclusivePath, ref List<string> names, ref List<string> files)
        {
            return 0;
        }

        public void SetEffectSetParams(string exclusivePath, ref List<string> names, ref List<string> files)
        {
        }

        // 1 would mean "open the sound set dialog".
        public int GetSoundSetParams(ref string exclusivePath, ref List<string> names, ref List<string> files)
        {
            return 0;
        }

        public void SetSoundSetParams(string exclusivePath, ref List<string> names, ref List<string> files)
        {
        }

        #endregion
    }
}
