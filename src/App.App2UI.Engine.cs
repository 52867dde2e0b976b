/*
 * Carries notifications from the engine side of App to the editor's tool windows. Each Send__
 * method fills in a typed App2UI_EventArgs subclass, sets its EVENT_TYPE, binds the matching
 * App2UI_EventProc__ method as its ProcFunc and passes it to PostApp2UICommand. Each
 * App2UI_EventProc__ method casts the base args back to the subclass its Send__ partner created
 * and forwards the payload. Most forwarding builds a fresh notifier object and attaches one
 * window's handler to its event before calling the notifier's send or request method. The window
 * references are fields shared across the partial App class. Some handlers skip a window whose
 * reference is null, while others need the reference to be set.
 */
using System.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GMCMTI;

namespace RENMETEC
{
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Handles a focus change in three stages. It first broadcasts the raw focus info to three
        /// windows. Only on a new selection or a forced update does it go further. It then uses
        /// FocusPartsType to choose what object, motion or item details the project info window
        /// gets, and what mesh state the UV editor gets.
        /// </summary>
        public void App2UI_EventProc__UpdateFocusInfo(App2UI_EventArgs _e)
        {
            // The cast needs _e to be the exact subclass that the paired sender built; any other
            // args type throws InvalidCastException here.
            var e = (App2UI_EventArgs__UpdateFocusInfo)_e;

            {
                // These three broadcasts run on every focus update, before the selection check
                // below, and none of them tests for null. refMainWindow, refPartsTreeWindow and
                // refTimeTableWindow must already be set, or building the delegate throws.
                var send_class = new NortifyToMainWindow();
                send_class._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                send_class.Request_UpdateFocusInfo(e.FocusInfo);
            }
            {
                var send_class = new NortifyToPartsTree();
                send_class._N2PTEvent += new NortifyToPartsTree.N2PT_Event(refPartsTreeWindow.N2PTEventProc);
                send_class.Request_UpdateFocusInfo(e.FocusInfo);
            }
            {
                var send_class = new NortifyToTimeTable();
                send_class._N2TTEvent += new NortifyToTimeTable.N2TT_Event(refTimeTableWindow.N2TTEventProc);
                send_class.Request_UpdateFocusInfo(e.FocusInfo);
            }

            // A repeated focus on the same item (bNewSelect == 0) with bForcePJInfoUpdate false
            // stops after the three broadcasts. bNewSelect = 1, or the force flag alone, runs the
            // per-type switch.
            if ((e.FocusInfo.bNewSelect != 0) || e.bForcePJInfoUpdate == true)
            {
                // Each case handles one FocusPartsType value; cases 2 and 4 share a body. Any
                // other value falls to default, which sends nothing beyond the broadcasts above.
                switch (e.FocusInfo.FocusPartsType)
                {
                    case 0:
                        {
                            // The property is unboxed straight to bool. It has to be stored before
                            // any focus event arrives, because a missing key yields null and the
                            // unboxing cast throws.
                            if (((bool)(Current.Properties["IsDefaultMotion"]) == true))
                            {
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                    // Only this branch of case 0 sends the object-level tag. When
                                    // IsDefaultMotion is false, the project info window gets the
                                    // motion tag instead.
                                    var send_info = new PROJECT_TAG_INFO();

                                    send_info.Name = e.SelectObjectInfo.strDefineName;
                                    send_info.Priority = e.SelectObjectInfo.Priority;
                                    // The native flags are integers and become bools by a non-zero
                                    // test. bForceSat = 0 gives false, while 1 or 2 both give
                                    // true.
                                    send_info.bForceSat = (e.SelectObjectInfo.bForceSat != 0);
                                    send_info.bForceAlpha = (e.SelectObjectInfo.bForceAlpha != 0);
                                    send_info.bForceAA = (e.SelectObjectInfo.bForceAA != 0);
                                    send_info.bForceNoAA = (e.SelectObjectInfo.bForceNoAA != 0);
                                    send_info.bReverseH = (e.SelectObjectInfo.bReverseH != 0);
                                    send_info.bReverseV = (e.SelectObjectInfo.bReverseV != 0);
                                    send_info.fScale = e.SelectObjectInfo.fScale;
                                    send_info.fFps = e.SelectObjectInfo.fFps;
                                    send_info.aMetaData_IntParams = e.SelectObjectInfo.aMetaData_IntParams;
                                    // The source field is spelled afMetaData_FloatParams while the
                                    // target is aMetaData_FloatParams. The same pairing appears in
                                    // every tag fill below.
                                    send_info.aMetaData_FloatParams = e.SelectObjectInfo.afMetaData_FloatParams;
                                    send_info.MetaData_StringParams = e.SelectObjectInfo.MetaData_StringParams;

                                    send_class.Send_ObjectInfo(send_info);
                                }
                            }
                            else
                            {
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                    // The motion tag is built from SelectMotionInfo rather than
                                    // SelectObjectInfo, so that part of the event must be filled
                                    // whenever IsDefaultMotion is false.
                                    var send_info = new MOTION_TAG_INFO();

                                    send_info.MotionName = e.SelectMotionInfo.strMotionName;
                                    // MaxFrame is carried over unchanged as the frame count, and
                                    // the five integer flags that follow use the same non-zero
                                    // test.
                                    send_info.MotionFrameCount = e.SelectMotionInfo.MaxFrame;
                                    send_info.Check_Motion_Bone_SPIP = (e.SelectMotionInfo.bSplineMove_Bone != 0);
                                    send_info.Check_Motion_Image_SPIP = (e.SelectMotionInfo.bSplineMove_Image != 0);
                                    send_info.Check_Motion_Loop = (e.SelectMotionInfo.bLoop != 0);
                                    send_info.MotionFPSScale = e.SelectMotionInfo.fFPSScale;
                                    send_info.Check_Motion_Collision_Enable = (e.SelectMotionInfo.bCollisionEnable != 0);
                                    send_info.Check_Motion_Disable_Last_Frame = (e.SelectMotionInfo.bDisableLastFrame != 0);
                                    send_info.Check_Motion_Enable_IK = (e.SelectMotionInfo.bEnableIK != 0);

                                    send_class.Send_MotionInfo(send_info);
                                }
                            }



                            // A default-constructed element stands for no mesh selection. Cases 0
                            // to 4 all send one like it, together with an empty bone name set and
                            // null vertex weights.
                            MeshedImageElement meshed_image_info = new MeshedImageElement();

                            {
                                var send_class = new NortifyToUVEditor();
                                send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                // The argument set (empty element, empty names, null, false, true)
                                // is the same as the one cases 1 to 4 use. Only case 5 can pass
                                // the selected mesh, its attached bone names and its weights.
                                send_class.Send_InformMeshedImageParams(meshed_image_info, new UVEFocusElement_BoneNames(), null, false, true);
                            }



                            {
                                // A null SelectItemInfo means no item is selected, so the tag is
                                // cleared through Send_UnSelectTag instead of being filled.
                                if (e.SelectItemInfo != null)
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                    var send_info = new BONE_TAG_INFO();
                                    // In this branch, a non-null SelectItemInfo has to be a
                                    // SELECT_BONE_INFO; any other type throws
                                    // InvalidCastException.
                                    SELECT_BONE_INFO t = (SELECT_BONE_INFO)e.SelectItemInfo;

                                    send_info.Name = t.strName;
                                    send_info.ParentName = t.strParentName;
                                    send_info.MoveX = t.fMoveX;
                                    send_info.MoveY = t.fMoveY;
                                    send_info.Rotation = t.fRotation;
                                    send_info.BoneLength = t.fBoneLength;
                                    send_info.BoneWidth = t.BoneWidth;
                                    // The integer flags on the bone info become bools by the same
                                    // non-zero test. The IK limits and weight are float fields
                                    // copied as they are.
                                    send_info.bFloatBone = (t.bFloatBone != 0);
                                    send_info.bCollisionEnable_Parts = (t.bCollisionEnable_Parts != 0);
                                    send_info.bCollisionEnable_KeyframeParts = (t.bCollisionEnable_KeyframeParts != 0);
                                    send_info.bDisableKeyFrame = (t.bDisableKeyFrame != 0);
                                    send_info.bIKEnable = (t.bIKEnable != 0);
                                    send_info.bIKLimitBoneRotate = (t.bIKLimitBoneRotate != 0);
                                    send_info.bIKVariableBoneLength = (t.bIKVariableBoneLength != 0);
                                    send_info.fIKLimitRotateP = t.fIKLimitRotateP;
                                    send_info.fIKLimitRotateM = t.fIKLimitRotateM;
                                    send_info.fIKLimitBoneLengthMin = t.fIKLimitBoneLengthMin;
                                    send_info.fIKLimitBoneLengthMax = t.fIKLimitBoneLengthMax;
                                    send_info.fIKWeight = t.fIKWeight;
                                    send_info.aMetaData_IntParams = t.aMetaData_IntParams;
                                    send_info.aMetaData_FloatParams = t.afMetaData_FloatParams;
                                    send_info.MetaData_StringParams = t.MetaData_StringParams;

                                    send_class.Send_SelectBone(send_info);
                                }
                                else
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);
                                    // Each unselect path builds its own notifier wired to the
                                    // project info window, just like the send paths.
                                    send_class.Send_UnSelectTag();
                                }
                            }

                            {
                                // After the bone or unselect message, the UV editor is sent the
                                // same cleared element once more, so the last UV message in this
                                // branch is the cleared state.
                                var send_class = new NortifyToUVEditor();
                                send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                send_class.Send_InformMeshedImageParams(meshed_image_info, new UVEFocusElement_BoneNames(), null, false, true);
                            }



                        }
                        break;
                    // Unlike case 0, this case sends the object tag without checking
                    // IsDefaultMotion, and it never sends a motion tag.
                    case 1:
                        {
                            {
                                var send_class = new NortifyToProjectInfo();
                                send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                var send_info = new PROJECT_TAG_INFO();

                                send_info.Name = e.SelectObjectInfo.strDefineName;
                                send_info.Priority = e.SelectObjectInfo.Priority;
                                send_info.bForceSat = (e.SelectObjectInfo.bForceSat != 0);
                                send_info.bForceAlpha = (e.SelectObjectInfo.bForceAlpha != 0);
                                send_info.bForceAA = (e.SelectObjectInfo.bForceAA != 0);
                                send_info.bForceNoAA = (e.SelectObjectInfo.bForceNoAA != 0);
                                send_info.bReverseH = (e.SelectObjectInfo.bReverseH != 0);
                                send_info.bReverseV = (e.SelectObjectInfo.bReverseV != 0);
                                send_info.fScale = e.SelectObjectInfo.fScale;
                                send_info.fFps = e.SelectObjectInfo.fFps;
                                send_info.aMetaData_IntParams = e.SelectObjectInfo.aMetaData_IntParams;
                                send_info.aMetaData_FloatParams = e.SelectObjectInfo.afMetaData_FloatParams;
                                send_info.MetaData_StringParams = e.SelectObjectInfo.MetaData_StringParams;

                                send_class.Send_ObjectInfo(send_info);
                            }

                            {
                                // The rule for a missing selection matches case 0: if
                                // SelectItemInfo is null, the tag is cleared instead of filled.
                                if (e.SelectItemInfo != null)
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                    var send_info = new IMAGE_TAG_INFO();
                                    // Here a non-null SelectItemInfo has to be a
                                    // SELECT_IMAGE_INFO.
                                    SELECT_IMAGE_INFO t = (SELECT_IMAGE_INFO)e.SelectItemInfo;

                                    send_info.ImageName = t.strImageName;
                                    send_info.MoveX = t.fMoveX;
                                    send_info.MoveY = t.fMoveY;
                                    send_info.ScaleX = t.fScaleX;
                                    send_info.ScaleY = t.fScaleY;
                                    send_info.Rotation = t.fRotation;
                                    send_info.Priority = t.Priority;
                                    // Color and the animation step and frame counts pass through
                                    // unchanged. Only the integer flags are converted.
                                    send_info.Color = t.Color;
                                    send_info.bVisible = (t.bVisible != 0);
                                    send_info.bAutoAnimation = (t.bAutoAnimation != 0);
                                    send_info.AnimationFrame = t.AnimationFrame;
                                    send_info.AnimationIP = (t.AnimationIP != 0);
                                    send_info.bSatulation = (t.bSatulation != 0);
                                    send_info.bAA = (t.bAA != 0);
                                    send_info.bReverseH = (t.bReverseH != 0);
                                    send_info.bReverseV = (t.bReverseV != 0);
                                    send_info.bAnimation = (t.bAnimation != 0);
                                    send_info.AnimationXStep = t.AnimationXStep;
                                    send_info.AnimationYStep = t.AnimationYStep;
                                    send_info.AnimationMaxFrame = t.AnimationMaxFrame;
                                    send_info.fAnimation_TimePerFrame = t.fAnimation_TimePerFrame;
                                    send_info.bMatrixAnimation = (t.bMatrixAnimation != 0);
                                    send_info.MatrixAnimationRow = t.MatrixAnimationRow;

                                    send_class.Send_SelectImage(send_info);
                                }
                                else
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);
                                    send_class.Send_UnSelectTag();
                                }
                            }

                            // In this case the UV editor gets its cleared state after the project
                            // info window has been updated, not before.
                            MeshedImageElement meshed_image_info = new MeshedImageElement();

                            {
                                var send_class = new NortifyToUVEditor();
                                send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                send_class.Send_InformMeshedImageParams(meshed_image_info, new UVEFocusElement_BoneNames(), null, false, true);
                            }


                        }
                        break;
                    // Cases 2 and 4 carry no item-specific tag. They send the object tag, always
                    // clear the item tag, and send the UV editor the cleared element.
                    case 2:
                    case 4:
                        {
                            {
                                var send_class = new NortifyToProjectInfo();
                                send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                var send_info = new PROJECT_TAG_INFO();

                                send_info.Name = e.SelectObjectInfo.strDefineName;
                                send_info.Priority = e.SelectObjectInfo.Priority;
                                send_info.bForceSat = (e.SelectObjectInfo.bForceSat != 0);
                                send_info.bForceAlpha = (e.SelectObjectInfo.bForceAlpha != 0);
                                send_info.bForceAA = (e.SelectObjectInfo.bForceAA != 0);
                                send_info.bForceNoAA = (e.SelectObjectInfo.bForceNoAA != 0);
                                send_info.bReverseH = (e.SelectObjectInfo.bReverseH != 0);
                                send_info.bReverseV = (e.SelectObjectInfo.bReverseV != 0);
                                send_info.fScale = e.SelectObjectInfo.fScale;
                                send_info.fFps = e.SelectObjectInfo.fFps;
                                send_info.aMetaData_IntParams = e.SelectObjectInfo.aMetaData_IntParams;
                                send_info.aMetaData_FloatParams = e.SelectObjectInfo.afMetaData_FloatParams;
                                send_info.MetaData_StringParams = e.SelectObjectInfo.MetaData_StringParams;

                                send_class.Send_ObjectInfo(send_info);
                            }

                            {
                                var send_class = new NortifyToProjectInfo();
                                send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);
                                // The tag is cleared whatever SelectItemInfo holds, since these
                                // cases never read it.
                                send_class.Send_UnSelectTag();
                            }

                            MeshedImageElement meshed_image_info = new MeshedImageElement();

                            {
                                var send_class = new NortifyToUVEditor();
                                send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                send_class.Send_InformMeshedImageParams(meshed_image_info, new UVEFocusElement_BoneNames(), null, false, true);
                            }



                        }
                        break;
                    // The structure follows case 1, but the selected item is read as a collision.
                    case 3:
                        {
                            {
                                var send_class = new NortifyToProjectInfo();
                                send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                var send_info = new PROJECT_TAG_INFO();

                                send_info.Name = e.SelectObjectInfo.strDefineName;
                                send_info.Priority = e.SelectObjectInfo.Priority;
                                send_info.bForceSat = (e.SelectObjectInfo.bForceSat != 0);
                                send_info.bForceAlpha = (e.SelectObjectInfo.bForceAlpha != 0);
                                send_info.bForceAA = (e.SelectObjectInfo.bForceAA != 0);
                                send_info.bForceNoAA = (e.SelectObjectInfo.bForceNoAA != 0);
                                send_info.bReverseH = (e.SelectObjectInfo.bReverseH != 0);
                                send_info.bReverseV = (e.SelectObjectInfo.bReverseV != 0);
                                send_info.fScale = e.SelectObjectInfo.fScale;
                                send_info.fFps = e.SelectObjectInfo.fFps;
                                send_info.aMetaData_IntParams = e.SelectObjectInfo.aMetaData_IntParams;
                                send_info.aMetaData_FloatParams = e.SelectObjectInfo.afMetaData_FloatParams;
                                send_info.MetaData_StringParams = e.SelectObjectInfo.MetaData_StringParams;

                                send_class.Send_ObjectInfo(send_info);
                            }

                            {
                                if (e.SelectItemInfo != null)
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                    var send_info = new COLLISION_TAG_INFO();
                                    // Here a non-null SelectItemInfo has to be a
                                    // SELECT_COLLISION_INFO.
                                    SELECT_COLLISION_INFO t = (SELECT_COLLISION_INFO)e.SelectItemInfo;

                                    // bCapsule and the two enable flags are converted by the
                                    // non-zero test. The begin and end points and the radius are
                                    // copied as floats.
                                    send_info.bCapsule = (t.bCapsule != 0);
                                    send_info.fBeginX = t.fBeginX;
                                    send_info.fBeginY = t.fBeginY;
                                    send_info.fEndX = t.fEndX;
                                    send_info.fEndY = t.fEndY;
                                    send_info.fRadius = t.fRadius;
                                    send_info.aMetaData_IntParams = t.aMetaData_IntParams;
                                    send_info.aMetaData_FloatParams = t.afMetaData_FloatParams;
                                    send_info.bEnable = (t.bEnable != 0);
                                    send_info.bEnable_Keyframe = (t.bEnable_Keyframe != 0);

                                    send_class.Send_SelectCollision(send_info);
                                }
                                else
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);
                                    send_class.Send_UnSelectTag();
                                }
                            }

                            MeshedImageElement meshed_image_info = new MeshedImageElement();

                            {
                                var send_class = new NortifyToUVEditor();
                                send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                send_class.Send_InformMeshedImageParams(meshed_image_info, new UVEFocusElement_BoneNames(), null, false, true);
                            }




                        }
                        break;
                    // This is the only case that can send real mesh data to the UV editor, and the
                    // only one whose UV message depends on the current motion and the play state.
                    case 5:
                        {
                            {
                                var send_class = new NortifyToProjectInfo();
                                send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                var send_info = new PROJECT_TAG_INFO();

                                send_info.Name = e.SelectObjectInfo.strDefineName;
                                send_info.Priority = e.SelectObjectInfo.Priority;
                                send_info.bForceSat = (e.SelectObjectInfo.bForceSat != 0);
                                send_info.bForceAlpha = (e.SelectObjectInfo.bForceAlpha != 0);
                                send_info.bForceAA = (e.SelectObjectInfo.bForceAA != 0);
                                send_info.bForceNoAA = (e.SelectObjectInfo.bForceNoAA != 0);
                                send_info.bReverseH = (e.SelectObjectInfo.bReverseH != 0);
                                send_info.bReverseV = (e.SelectObjectInfo.bReverseV != 0);
                                send_info.fScale = e.SelectObjectInfo.fScale;
                                send_info.fFps = e.SelectObjectInfo.fFps;
                                send_info.aMetaData_IntParams = e.SelectObjectInfo.aMetaData_IntParams;
                                send_info.aMetaData_FloatParams = e.SelectObjectInfo.afMetaData_FloatParams;
                                send_info.MetaData_StringParams = e.SelectObjectInfo.MetaData_StringParams;

                                send_class.Send_ObjectInfo(send_info);
                            }

                            {
                                // The null check is made on SelectItemInfo, but the values are
                                // read from SelectMeshedImageInfo. That field must be non-null
                                // whenever SelectItemInfo is, or reading SpriteName throws.
                                if (e.SelectItemInfo != null)
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);

                                    var send_info = new IMAGE_TAG_INFO();
                                    MeshedImageElement t = e.SelectMeshedImageInfo;

                                    // The meshed element's fields are mapped onto the same
                                    // IMAGE_TAG_INFO used for plain images, so the project info
                                    // window receives one shape for both. For example,
                                    // AnimationWidth becomes AnimationXStep and AnimationCount_Max
                                    // becomes AnimationMaxFrame.
                                    send_info.ImageName = t.SpriteName;
                                    send_info.MoveX = t.fPosX;
                                    send_info.MoveY = t.fPosY;
                                    send_info.ScaleX = t.fScaleX;
                                    send_info.ScaleY = t.fScaleY;
                                    send_info.Rotation = t.fRadius;
                                    send_info.Priority = t.SubPriority;
                                    send_info.Color = t.ImageColor;
                                    send_info.bVisible = (t.bVisible != 0);
                                    send_info.bAutoAnimation = (t.bAnimationAutoPlay != 0);
                                    send_info.AnimationFrame = t.AnimationFrame;
                                    send_info.AnimationIP = (t.bAnimationIP != 0);
                                    send_info.bSatulation = (t.bSatulation != 0);
                                    send_info.bAA = (t.bAA != 0);
                                    send_info.bReverseH = (t.bReverseH != 0);
                                    send_info.bReverseV = (t.bReverseV != 0);
                                    send_info.bAnimation = (t.bAnimation != 0);
                                    send_info.AnimationXStep = t.AnimationWidth;
                                    send_info.AnimationYStep = t.AnimationHeight;
                                    send_info.AnimationMaxFrame = t.AnimationCount_Max;
                                    send_info.fAnimation_TimePerFrame = t.fAnimationAutoStep;
                                    send_info.bMatrixAnimation = (t.bMatrixAnimation != 0);
                                    send_info.MatrixAnimationRow = t.MatrixAnimationRow;

                                    // The second argument uses C# string equality, which is
                                    // ordinal and case-sensitive. A motion named "Default" gives
                                    // true, while "default" or "Default " gives false.
                                    send_class.Send_SelectMeshedImage(send_info, e.SelectMotionInfo.strMotionName == "Default");
                                }
                                else
                                {
                                    var send_class = new NortifyToProjectInfo();
                                    send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);
                                    send_class.Send_UnSelectTag();
                                }
                            }

                            // The full mesh is sent with the combo boxes unlocked only when both
                            // hold: mesh info is enabled and the motion is exactly "Default". If
                            // bEnableMeshedImageInfo is false, the Default motion still goes to
                            // the else path below.
                            if (e.bEnableMeshedImageInfo == true && e.SelectMotionInfo.strMotionName == "Default")
                            {
                                MeshedImageElement a = e.SelectMeshedImageInfo;

                                {
                                    var send_class = new NortifyToUVEditor();
                                    send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                    // The mesh is sent with the flags true and false; the else
                                    // path below keeps the flag pair but can swap in an empty
                                    // element.
                                    send_class.Send_InformMeshedImageParams(a, e.AttachedBoneNames, e.aVertexWeights, true, false);
                                }
                                // ForceLockBoneComboBoxies is called directly on the UV editor
                                // instead of through a notifier. It runs after the params message,
                                // so the lock state applies to the bone data that was just sent.
                                refUVEditor.ForceLockBoneComboBoxies(false);
                            } 
                            else
                            {
                                // The real element is withheld in one case only: when the main
                                // window locks editing during motion play and is also playing. For
                                // example, lock on with play off still sends the real element, and
                                // lock off with play on does too.
                                if (refMainWindow.IsLockEditUnderMotionPlay() == false || refMainWindow.IsPlay() == false)
                                {
                                    MeshedImageElement a = e.SelectMeshedImageInfo;

                                    {
                                        var send_class = new NortifyToUVEditor();
                                        send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                        send_class.Send_InformMeshedImageParams(a, e.AttachedBoneNames, e.aVertexWeights, true, false);
                                    }
                                    refUVEditor.ForceLockBoneComboBoxies(true);
                                }
                                else
                                {
                                    // During locked playback, an empty element is sent with the
                                    // flags true and true, but the attached bone names and weights
                                    // still pass through. The combo boxes stay locked.
                                    MeshedImageElement b = new MeshedImageElement();

                                    {
                                        var send_class = new NortifyToUVEditor();
                                        send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                                        send_class.Send_InformMeshedImageParams(b, e.AttachedBoneNames, e.aVertexWeights, true, true);
                                    }
                                    refUVEditor.ForceLockBoneComboBoxies(true);
                                }
                            }


                        }
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// The sender half of the error dialog pair. It only queues the request; the dialog is
        /// shown later by App2UI_EventProc__ErrorDialog.
        /// </summary>
        public void Send__ErrorDialog(string title_caption, string text)
        {
            var send = new App2UI_EventArgs__ErrorDialog();

            send.Type = App2UI_EventArgs.EVENT_TYPE.ERROR_DIALOG;
            // The caption travels in the args' BoneInfo field, and the handler reads it back from
            // there as the message box caption.
            send.BoneInfo = title_caption;
            send.Text = text;
            // Binding the handler here is what lets the queued args dispatch themselves. Every
            // Send__ method in this class pairs with its own App2UI_EventProc__ method in the same
            // way.
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__ErrorDialog);

            PostApp2UICommand(send);
        }
        /// <summary>
        /// It shows the error through the main window's dispatcher, so refMainWindow must be set
        /// when this runs.
        /// </summary>
        public void App2UI_EventProc__ErrorDialog(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__ErrorDialog)_e;
            // Dispatcher.Invoke is synchronous: it runs the lambda on the main window's thread and
            // waits for it to finish. Because the message box is modal, this handler returns only
            // after the user dismisses the dialog.
            refMainWindow.Dispatcher.Invoke(new Action(() =>
            {
                // The main window is cast to the Windows Forms IWin32Window owner interface. Its
                // type must implement that interface, or the cast throws InvalidCastException.
                System.Windows.Forms.MessageBox.Show((IWin32Window)refMainWindow, e.Text, e.BoneInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }

        /// <summary>
        /// It packs the animation settings into args for the sprite palette. The eleven values keep
        /// their order all the way to Request_UpdateAnimationState.
        /// </summary>
        public void Send__SPPAnimationControlUpdate(bool b_animation, UInt32 frame_count, UInt32 x_step, UInt32 y_step, bool b_sat, bool b_aa, bool b_rev_h, bool b_rev_v, double f_frame_time, bool b_matrix_animation, UInt32 matrix_animation_row)
        {
            var send = new App2UI_EventArgs__SPPAnimationControlUpdate();

            // The EVENT_TYPE member is spelled SSP_ANIMATION_CONTROL_UPDATE while the args and
            // handler use SPP. This pairing must be kept when either side is renamed.
            send.Type = App2UI_EventArgs.EVENT_TYPE.SSP_ANIMATION_CONTROL_UPDATE;
            send.bAnimation = b_animation;
            send.FrameCount = frame_count;
            send.XStep = x_step;
            send.YStep = y_step;
            send.bSat = b_sat;
            send.bAA = b_aa;
            send.bReverseH = b_rev_h;
            send.bReverseV = b_rev_v;
            send.fFrameTime = f_frame_time;
            send.bMatrixAnimation = b_matrix_animation;
            send.MatrixAnimationRow = matrix_animation_row;
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__SPPAnimationControlUpdate);

            PostApp2UICommand(send);
        }
        /// <summary>
        /// Unlike the debug window handlers, this one does not test refSpritePalette for null
        /// before wiring the notifier.
        /// </summary>
        public void App2UI_EventProc__SPPAnimationControlUpdate(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__SPPAnimationControlUpdate)_e;

            {
                var send_class = new NortifyToSpritePalette();
                send_class._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(refSpritePalette.N2SPPEventProc);
                // The arguments are passed in the same order that Send__SPPAnimationControlUpdate
                // received them.
                send_class.Request_UpdateAnimationState(e.bAnimation, e.FrameCount, e.XStep, e.YStep, e.bSat, e.bAA, e.bReverseH, e.bReverseV, e.fFrameTime, e.bMatrixAnimation, e.MatrixAnimationRow);
            }
        }

        /// <summary>
        /// The label list is stored on the args as the same list reference, so what the handler
        /// reads depends on whether the caller changes that list after posting.
        /// </summary>
        public void Send__UpdateHistoryLabels(List<string> a_labels)
        {
            var send = new App2UI_EventArgs__UpdateHistoryLabels();

            send.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_HISTORY_LABELS;
            send.aLabels = a_labels;
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__UpdateHistoryLabels);

            PostApp2UICommand(send);
        }
        public void App2UI_EventProc__UpdateHistoryLabels(App2UI_EventArgs _e)
        {
            // The debug window can be absent, and then the history update is dropped without
            // error. Skipping before the cast means the args are not inspected at all.
            if(refDebugWindow == null)
            {
                return;
            }

            var e = (App2UI_EventArgs__UpdateHistoryLabels)_e;

            {
                var send_class = new NortifyToDebug();
                send_class._N2DBEvent += new NortifyToDebug.N2DB_Event(refDebugWindow.N2DBEventProc);
                send_class.Send_RequestUpdateHistory(e.aLabels);
            }
        }

        /// <summary>
        /// It carries a single clipboard label string to the debug window through the queued args.
        /// </summary>
        public void Send__UpdateClipboardLabel(string label)
        {
            var send = new App2UI_EventArgs__UpdateClipboardLabel();

            send.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_CLIPBOARD_LABEL;
            send.Label = label;
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__UpdateClipboardLabel);

            PostApp2UICommand(send);
        }
        public void App2UI_EventProc__UpdateClipboardLabel(App2UI_EventArgs _e)
        {
            // As with the history labels, the clipboard update is silently dropped when there is
            // no debug window.
            if (refDebugWindow == null)
            {
                return;
            }

            var e = (App2UI_EventArgs__UpdateClipboardLabel)_e;

            {
                var send_class = new NortifyToDebug();
                send_class._N2DBEvent += new NortifyToDebug.N2DB_Event(refDebugWindow.N2DBEventProc);
                send_class.Send_RequestUpdateClipBoard(e.Label);
            }
        }

        /// <summary>
        /// The args carry no payload; the event type alone tells the main window that saving
        /// failed.
        /// </summary>
        public void Send__SaveFailed()
        {
            var send = new App2UI_EventArgs__SaveFailed();

            send.Type = App2UI_EventArgs.EVENT_TYPE.SAVE_FAILED;
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__SaveFailed);

            PostApp2UICommand(send);
        }
        public void App2UI_EventProc__SaveFailed(App2UI_EventArgs _e)
        {
            // Without a main window there is nowhere to report the failure, so the event is
            // dropped.
            if(refMainWindow == null)
            {
                return;
            }


            var e = (App2UI_EventArgs__SaveFailed)_e;

            {
                var send_class = new NortifyToMainWindow();
                send_class._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                send_class.Send__SaveFailed();
            }
        }

        /// <summary>
        /// The engine-initialized event is posted first. After that, the stored user ID and code
        /// are handed to Send__Regedit in the same call.
        /// </summary>
        public void Send__AppEngineInitialized()
        {
            var send = new App2UI_EventArgs__AppEngineInitialized();

            send.Type = App2UI_EventArgs.EVENT_TYPE.APP_ENGINE_INITIALIZED;
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__AppEngineInitialized);

            PostApp2UICommand(send);

            // 登録済みユーザーでIDとCODEを送信。
            String id = (String)Current.Properties["UserID"];
            // The properties are read with reference casts, so a missing key yields null rather
            // than an exception, and that null is passed on to Send__Regedit.
            String code = (String)Current.Properties["UserCode"];
            Send__Regedit(id, code);

        }
        /// <summary>
        /// Its only step is the type cast, which throws InvalidCastException if the args are the
        /// wrong subclass.
        /// </summary>
        public void App2UI_EventProc__AppEngineInitialized(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__AppEngineInitialized)_e;

        }

        /// <summary>
        /// It queues the release event. The window shutdown itself happens in the paired handler.
        /// </summary>
        public void Send__AppEngineReleased()
        {
            var send = new App2UI_EventArgs__AppEngineReleased();

            send.Type = App2UI_EventArgs.EVENT_TYPE.APP_ENGINE_RELEASED;
            send.ProcFunc += new App2UI_EventArgs.PROC_FUNC(App2UI_EventProc__AppEngineReleased);

            PostApp2UICommand(send);
        }
        /// <summary>
        /// It asks every open tool window to close. Each of the nine references is null-checked on
        /// its own, so windows that were never created are skipped without affecting the rest.
        /// </summary>
        public void App2UI_EventProc__AppEngineReleased(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__AppEngineReleased)_e;

            // Close requests go out in a fixed order: main window first, then the sprite palette,
            // BG setting, time table, parts tree, shortcut, debug, project info and, last, the UV
            // editor.
            if(refMainWindow != null)
            {
                var send_class = new NortifyToMainWindow();
                send_class._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                send_class.Send__RequestClose();
            }
            if(refSpritePalette != null)
            {
                var send_class = new NortifyToSpritePalette();
                send_class._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(refSpritePalette.N2SPPEventProc);
                send_class.Send_RequestClose();
            }
            if(refBGSetting != null)
            {
                var send_class = new NortifyToBGSetting();
                send_class._N2BGSEvent += new NortifyToBGSetting.N2BGS_Event(refBGSetting.N2BGSEventProc);
                send_class.Send_RequestClose();
            }
            if(refTimeTableWindow != null)
            {
                var send_class = new NortifyToTimeTable();
                send_class._N2TTEvent += new NortifyToTimeTable.N2TT_Event(refTimeTableWindow.N2TTEventProc);
                send_class.Send_RequestClose();
            }
            if(refPartsTreeWindow != null)
            {
                var send_class = new NortifyToPartsTree();
                send_class._N2PTEvent += new NortifyToPartsTree.N2PT_Event(refPartsTreeWindow.N2PTEventProc);
                send_class.Send_RequestClose();
            }
            if(refShortCutWindow != null)
            {
                var send_class = new NortifyToShortCut();
                send_class._N2SCEvent += new NortifyToShortCut.N2SC_Event(refShortCutWindow.N2SCEventProc);
                send_class.Send_RequestClose();
            }
            if(refDebugWindow != null)
            {
                var send_class = new NortifyToDebug();
                send_class._N2DBEvent += new NortifyToDebug.N2DB_Event(refDebugWindow.N2DBEventProc);
                send_class.Send_RequestClose();
            }
            if(refProjectInfoWindow != null)
            {
                var send_class = new NortifyToProjectInfo();
                send_class._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(refProjectInfoWindow.N2PJEventProc);
                send_class.Send_RequestClose();
            }
            // Like the other eight, this close request is wired through a fresh notifier attached
            // only to that window's handler.
            if (refUVEditor != null)
            {
                var send_class = new NortifyToUVEditor();
                send_class._N2UVEEvent += new NortifyToUVEditor.N2UVE_Event(refUVEditor.N2UVEEventProc);
                send_class.Send_RequestClose();
            }

        }

    } // public class App {..}

} // namespace GMCMT
