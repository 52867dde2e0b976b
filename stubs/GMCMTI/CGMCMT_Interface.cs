// Stand-in for the native GMCMT engine (GMCMTI.CGMCMT_Interface, a C++/CLI
// renderer and editing engine that is not in this repository). It draws
// nothing and keeps only the state its own getters report: whether a project
// is open / changed, the names of parts, meshed images and motions, the
// selected item, the current motion and frame.
//
// This file holds the members that keep that state. Every other member is in
// CGMCMT_Interface.Inert.cs.
//
// Buffer contract (as the callers use it): a `ref byte[]` buffer is pinned by
// the caller before the call and read back through that address, so it is
// filled in place and never replaced. Records whose name is written here
// (PartsListElement, MeshedImageElement, MOTION_INFO_BRIDGE, SELECT_INFO) hold
// the name as their first field: ByValTStr SizeConst=1024, i.e. 2048 bytes of
// UTF-16, NUL-terminated.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GMCMTI
{
    public partial class CGMCMT_Interface
    {
        private const string DefaultMotion = "Default";

        // Size of a ByValTStr SizeConst=1024 name field in UTF-16.
        private const int NameFieldBytes = 2048;

        // MOTION_INFO_BRIDGE: strMotionName (2048 bytes), MaxFrame, CurrentFrame, ...
        private const int MotionInfoCurrentFrameOffset = NameFieldBytes + 4;

        // Item types passed to SelectPartsTree (PARTS_SELECTION_CONTEXT_MENU / FOCUS_INFO codes).
        private const uint ItemTypeParts = 0;
        private const uint ItemTypeMeshedImage = 5;

        private readonly List<string> parts = new List<string>();
        private readonly List<string> meshedImages = new List<string>();
        private readonly List<string> motions = new List<string>();

        private bool projectOpened;
        private bool projectChanged;
        private string lastError = "";
        private string currentMotion;
        private int currentFrame;
        private string selectedName;
        private uint selectedType;

        private uint maxTextureSize;
        private float ttSliderRatio;

        #region lifecycle

        public int Initialize(
            IntPtr hWndMain, IntPtr hWndSspClient, IntPtr hWndSspWindow, IntPtr hWndTimeTable, IntPtr hWndPartsTree,
            uint mainWidth, uint mainHeight, uint mainLeft, uint mainTop,
            uint sspClientWidth, uint sspClientHeight, uint sspClientLeft, uint sspClientTop,
            uint sspWindowWidth, uint sspWindowHeight, uint sspWindowLeft, uint sspWindowTop,
            uint timeTableWidth, uint timeTableHeight, uint timeTableLeft, uint timeTableTop,
            uint partsTreeWidth, uint partsTreeHeight, uint partsTreeLeft, uint partsTreeTop,
            uint textureMaxSize, uint soundChannelCount, bool option1, bool option2, uint option3,
            bool verboseLog, float ttSliderRatio, bool ignoreNumberedPng)
        {
            this.maxTextureSize = textureMaxSize;
            this.ttSliderRatio = ttSliderRatio;
            return 0;
        }

        public void Release()
        {
        }

        public int GetRevisionNumber()
        {
            return 0;
        }

        public uint GetMaxTextureSize()
        {
            return maxTextureSize;
        }

        // Reports back the ratio handed to Initialize, so the setting the app saves is the one it gave.
        public void GetSavingProperties(ref float ttSliderRatio)
        {
            ttSliderRatio = this.ttSliderRatio;
        }

        // User-registration licence check. The stand-in accepts no code: nothing is recorded.
        public void Regedit(string id, string code)
        {
        }

        #endregion

        #region project

        public int NewProject(string projectPath, string projectName)
        {
            OpenEmptyProject();
            return 1;
        }

        // No project file is read: this opens an empty project holding the motion "Default".
        public int OpenProject(string projectPath, string projectName)
        {
            OpenEmptyProject();
            return 1;
        }

        // No project file is written.
        public int SaveProject(string projectPath, string projectName, bool flag3, bool flag4)
        {
            if (!projectOpened)
            {
                lastError = "No project is open.";
                return 0;
            }
            lastError = "";
            projectChanged = false;
            return 1;
        }

        public void CleanupProject()
        {
            parts.Clear();
            meshedImages.Clear();
            motions.Clear();
            projectOpened = false;
            projectChanged = false;
            currentMotion = null;
            currentFrame = 0;
            selectedName = null;
            selectedType = 0;
        }

        public void GetLastError(ref string description)
        {
            description = lastError;
        }

        public bool IsProjectOpened()
        {
            return projectOpened;
        }

        public bool IsProjectChanged()
        {
            return projectChanged;
        }

        public int IsSaveProjectFailed()
        {
            return 0;
        }

        #endregion

        #region sprites

        // The sprite images of a project are the PNG files in its folder; they are named without extension.
        public void ReloadSSPSprite(string path, ref List<string> spriteNames)
        {
            spriteNames.Clear();
            if (!Directory.Exists(path))
            {
                return;
            }
            List<string> names = new List<string>();
            foreach (string file in Directory.GetFiles(path, "*.png"))
            {
                names.Add(Path.GetFileNameWithoutExtension(file));
            }
            names.Sort(StringComparer.Ordinal);
            spriteNames.AddRange(names);
        }

        #endregion

        #region selection

        public void SelectPartsTree(string partsName, uint itemType, uint collisionIndex)
        {
            selectedName = partsName;
            selectedType = itemType;
        }

        public void SelectMotionParts(string partsName)
        {
            selectedName = partsName;
            selectedType = meshedImages.Contains(partsName) ? ItemTypeMeshedImage : ItemTypeParts;
        }

        // Fills SELECT_INFO with the selected parts name (first field); true = filled.
        public bool GetAppSelectionParts(ref byte[] buffer, int size)
        {
            if (!projectOpened || selectedName == null || !parts.Contains(selectedName))
            {
                return false;
            }
            int limit = Math.Min(size, buffer.Length);
            Array.Clear(buffer, 0, limit);
            WriteName(buffer, 0, Math.Min(limit, NameFieldBytes), selectedName);
            return true;
        }

        #endregion

        #region parts

        public int GetCurrentGMSPPartsCount()
        {
            return parts.Count;
        }

        // Fills PartsListElement[count]: only the name of each record is written.
        public int GetCurrentGMSPPartsList(ref byte[] buffer, int size)
        {
            return WriteNameList(buffer, size, parts) ? 1 : 0;
        }

        // name in/out: a unique name is made when it is empty or taken.
        public void AddParts(ref string name, bool image)
        {
            AddUniqueName(parts, ref name, "Parts");
        }

        // Renames the selected parts: 1 = renamed (registeredName = old name), -1 = name taken, 0 = nothing renamed.
        public int SetPartsName(ref string registeredName, string newName)
        {
            return Rename(parts, ref registeredName, newName);
        }

        // Copies the selected parts (hierarchy and key frames are not kept). 0 would mean "too many parts",
        // so 1 is returned also when there is nothing to copy.
        public int CopyParts(bool copyChildren, bool copyKeyFrame, string replaceSrc, string replaceDest)
        {
            if (!projectOpened || selectedName == null || !parts.Contains(selectedName))
            {
                return 1;
            }
            string baseName = string.IsNullOrEmpty(replaceSrc)
                ? selectedName
                : selectedName.Replace(replaceSrc, replaceDest ?? "");
            parts.Add(MakeUnique(baseName, IsPartsOrImageName));
            projectChanged = true;
            return 1;
        }

        // Removes the selected parts or meshed image (no hierarchy is kept, so no children).
        public void RemoveSelectItem(bool removeChildren)
        {
            if (!projectOpened || selectedName == null)
            {
                return;
            }
            bool removed = false;
            if (selectedType == ItemTypeParts)
            {
                removed = parts.Remove(selectedName);
            }
            else if (selectedType == ItemTypeMeshedImage)
            {
                removed = meshedImages.Remove(selectedName);
            }
            if (removed)
            {
                selectedName = null;
                projectChanged = true;
            }
        }

        #endregion

        #region meshed images

        public uint GetCurrentGMSPMeshedImageCount()
        {
            return (uint)meshedImages.Count;
        }

        // Fills MeshedImageElement[count]: only the name of each record is written.
        public int GetCurrentGMSPMeshedImageList(ref byte[] buffer, int size)
        {
            return WriteNameList(buffer, size, meshedImages) ? 1 : 0;
        }

        // name in/out: a unique name is made when it is empty or taken.
        public void AddMeshedImage(ref string name, uint divX, uint divY)
        {
            AddUniqueName(meshedImages, ref name, "MeshedImage");
        }

        // Renames the selected meshed image: 1 = renamed (registeredName = old name), -1 = name taken, 0 = nothing renamed.
        public int SetMeshedImageName(ref string registeredName, string newName)
        {
            return Rename(meshedImages, ref registeredName, newName);
        }

        #endregion

        #region motions

        public int GetCurrentGMSPMotionCount()
        {
            return motions.Count;
        }

        public int GetCurrentGMSPMotionName(ref string name, uint index)
        {
            if (index >= (uint)motions.Count)
            {
                return 0;
            }
            name = motions[(int)index];
            return 1;
        }

        public void GetCurrentGMSPCurrentMotionName(ref string name)
        {
            if (currentMotion != null)
            {
                name = currentMotion;
            }
        }

        // Fills MOTION_INFO_BRIDGE: strMotionName and CurrentFrame; != 0 = filled.
        public int GetCurrentMotionInfo(ref byte[] buffer, int size)
        {
            if (!projectOpened || currentMotion == null)
            {
                return 0;
            }
            int limit = Math.Min(size, buffer.Length);
            Array.Clear(buffer, 0, limit);
            WriteName(buffer, 0, Math.Min(limit, NameFieldBytes), currentMotion);
            if (limit >= MotionInfoCurrentFrameOffset + 4)
            {
                BitConverter.TryWriteBytes(new Span<byte>(buffer, MotionInfoCurrentFrameOffset, 4), (uint)currentFrame);
            }
            return 1;
        }

        public void SelectMotion(string motionName)
        {
            if (projectOpened && motions.Contains(motionName))
            {
                currentMotion = motionName;
                currentFrame = 0;
            }
        }

        public void SelectMotionFrame(int frame)
        {
            if (projectOpened)
            {
                currentFrame = Math.Max(frame, 0);
            }
        }

        public uint GetMotionFrame()
        {
            return (uint)currentFrame;
        }

        // newMotionName in/out; != 0 = added.
        public int AddMotion(ref string newMotionName)
        {
            if (!projectOpened)
            {
                return 0;
            }
            string name = MakeUnique(string.IsNullOrEmpty(newMotionName) ? "Motion" : newMotionName, motions.Contains);
            motions.Add(name);
            newMotionName = name;
            projectChanged = true;
            return 1;
        }

        // newMotionName in/out; != 0 = copied.
        public int CopyCurrentMotion(ref string newMotionName)
        {
            if (!projectOpened || currentMotion == null)
            {
                return 0;
            }
            string name = MakeUnique(string.IsNullOrEmpty(newMotionName) ? currentMotion : newMotionName, motions.Contains);
            motions.Add(name);
            newMotionName = name;
            projectChanged = true;
            return 1;
        }

        // "Default" cannot be removed; afterwards "Default" is current. != 0 = removed.
        public int RemoveCurrentMotion()
        {
            if (!projectOpened || currentMotion == null || currentMotion == DefaultMotion)
            {
                return 0;
            }
            motions.Remove(currentMotion);
            currentMotion = DefaultMotion;
            currentFrame = 0;
            projectChanged = true;
            return 1;
        }

        // Renames the current motion ("Default" keeps its name): 1 = renamed, -1 = name taken, 0 = nothing renamed.
        public int SetMotionName(string name)
        {
            if (!projectOpened || string.IsNullOrEmpty(name) || currentMotion == null
                || currentMotion == DefaultMotion || name == currentMotion)
            {
                return 0;
            }
            if (motions.Contains(name))
            {
                return -1;
            }
            motions[motions.IndexOf(currentMotion)] = name;
            currentMotion = name;
            projectChanged = true;
            return 1;
        }

        // Only the focus frame and whether the current motion is "Default" are reported;
        // the other values are left as the caller set them.
        public void TimeTable_GetTimelyParams(ref uint focusFrame, ref float zoom, ref bool enableClipboardRect,
            ref bool focusSelectedRect, ref bool requestChangeMotion, ref string changeMotionName,
            ref bool currentMotionIsDefault, ref bool focusTimeLine, ref bool motionPlaying)
        {
            focusFrame = (uint)currentFrame;
            currentMotionIsDefault = currentMotion == DefaultMotion;
        }

        #endregion

        #region helpers

        private void OpenEmptyProject()
        {
            CleanupProject();
            motions.Add(DefaultMotion);
            currentMotion = DefaultMotion;
            projectOpened = true;
            lastError = "";
        }

        private bool IsPartsOrImageName(string name)
        {
            return parts.Contains(name) || meshedImages.Contains(name);
        }

        // Adds name (or baseName when empty) to names, made unique among parts and meshed images.
        private void AddUniqueName(List<string> names, ref string name, string baseName)
        {
            if (!projectOpened)
            {
                return;
            }
            name = MakeUnique(string.IsNullOrEmpty(name) ? baseName : name, IsPartsOrImageName);
            names.Add(name);
            projectChanged = true;
        }

        private static string MakeUnique(string baseName, Predicate<string> taken)
        {
            if (!taken(baseName))
            {
                return baseName;
            }
            int suffix = 1;
            while (taken(baseName + "_" + suffix))
            {
                suffix++;
            }
            return baseName + "_" + suffix;
        }

        private int Rename(List<string> names, ref string registeredName, string newName)
        {
            if (!projectOpened || string.IsNullOrEmpty(newName) || selectedName == null)
            {
                return 0;
            }
            int index = names.IndexOf(selectedName);
            if (index < 0)
            {
                return 0;
            }
            if (IsPartsOrImageName(newName))
            {
                return -1;
            }
            registeredName = selectedName;
            names[index] = newName;
            selectedName = newName;
            projectChanged = true;
            return 1;
        }

        // Writes one name per record slot (stride = size / count); the rest of the buffer is zero.
        private static bool WriteNameList(byte[] buffer, int size, List<string> names)
        {
            if (names.Count == 0)
            {
                return false;
            }
            int limit = Math.Min(size, buffer.Length);
            int stride = limit / names.Count;
            if (stride < 2)
            {
                return false;
            }
            Array.Clear(buffer, 0, limit);
            for (int i = 0; i < names.Count; i++)
            {
                WriteName(buffer, i * stride, Math.Min(stride, NameFieldBytes), names[i]);
            }
            return true;
        }

        // Writes name as UTF-16 into room bytes at offset, keeping 2 bytes for the NUL (already zero).
        private static void WriteName(byte[] buffer, int offset, int room, string name)
        {
            int chars = Math.Min(name.Length, room / 2 - 1);
            if (chars > 0)
            {
                Encoding.Unicode.GetBytes(name, 0, chars, buffer, offset);
            }
        }

        #endregion
    }
}
