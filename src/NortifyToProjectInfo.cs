/*
 * Forwards project-info requests to subscribers of _N2PJEvent. Each method builds an
 * N2PJ_EventArgs, sets Type and puts its payload in Params, adding Params2 when a second value is
 * needed. Params therefore holds a different type per event, such as a bool, PROJECT_TAG_INFO,
 * MOTION_TAG_INFO, BONE_TAG_INFO, IMAGE_TAG_INFO, COLLISION_TAG_INFO or a double. A receiver must
 * switch on Type before casting it. Handlers run synchronously in subscription order.
 */
using System;
using GMCommonClass;
using Image_Member;

namespace RENMETEC
{
    public class NortifyToProjectInfo
    {
        public delegate void N2PJ_Event(object sender, N2PJ_EventArgs e);
        public event N2PJ_Event _N2PJEvent;

        /// <summary>
        /// A null event means there is no subscriber, so the request is skipped rather than
        /// throwing.
        /// </summary>
        protected virtual void OnEvent(N2PJ_EventArgs e)
        {
            if (_N2PJEvent != null)
            {
                _N2PJEvent(this, e);
            }
        }


        public void Request_LockControl(bool b_hide_title)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            e.Params = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        public void Send_RequestClose()
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        public void Send_ObjectInfo(PROJECT_TAG_INFO project_tag_info)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.INFORM_OBJECT_INFO;
            e.Params = project_tag_info;
            OnEvent(e);
        }

        public void Send_MotionInfo(MOTION_TAG_INFO motion_tag_info)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.INFORM_MOTION_INFO;
            e.Params = motion_tag_info;
            OnEvent(e);
        }

        /// <summary>
        /// The focus methods send one of FOCUS_BONE, FOCUS_IMAGE, FOCUS_COLLISION,
        /// FOCUS_MESHED_IMAGE or FOCUS_VOID. Each selection therefore names its kind through Type,
        /// not through the class of its payload.
        /// </summary>
        public void Send_SelectBone(
            BONE_TAG_INFO bone_tag_info)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.FOCUS_BONE;
            e.Params = bone_tag_info;
            OnEvent(e);
        }

        public void Send_SelectImage(
            IMAGE_TAG_INFO image_tag_info)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.FOCUS_IMAGE;
            e.Params = image_tag_info;
            OnEvent(e);
        }

        public void Send_SelectCollision(COLLISION_TAG_INFO col_tag_info)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.FOCUS_COLLISION;
            e.Params = col_tag_info;
            OnEvent(e);
        }

        /// <summary>
        /// Clearing the selection sends FOCUS_VOID with no payload, so a handler must not read a
        /// tag from Params for this Type.
        /// </summary>
        public void Send_UnSelectTag()
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.FOCUS_VOID;
            OnEvent(e);
        }

        public void Send_InformChangeMotionSelection(bool b_default_motion)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.InformChangeMotionSelection;
            e.Params = b_default_motion;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }

        /// <summary>
        /// Meshed images differ from plain images by also carrying the default-motion flag, boxed
        /// as a bool in Params2.
        /// </summary>
        public void Send_SelectMeshedImage(IMAGE_TAG_INFO image_tag_info, bool b_defalut_motion)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.FOCUS_MESHED_IMAGE;
            e.Params = image_tag_info;
            e.Params2 = b_defalut_motion;
            OnEvent(e);
        }

        public void Send__InformMainWindowMoved(double x, double y)
        {
            N2PJ_EventArgs e = new N2PJ_EventArgs();
            e.Type = N2PJ_EventArgs.EVENT_TYPE.MainWindowMoved;
            // Params holds x and Params2 holds y as boxed doubles; for example, a move to (120.5,
            // 40.0) arrives as Params 120.5 and Params2 40.0.
            e.Params = x;
            e.Params2 = y;
            OnEvent(e);
        }
    }
}
