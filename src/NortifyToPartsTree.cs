/*
 * Sends parts-tree requests by building an N2PT_EventArgs, setting Type and the matching payload
 * field, and raising _N2PTEvent through OnEvent. Most payloads share obj_param, boxed as a bool, a
 * FOCUS_INFO or an App.SHORT_CUT_TYPE depending on Type. List updates and window moves use their
 * own named fields. Handlers run synchronously, so each request method returns only after every
 * subscriber has finished.
 */
using System;
using GMCommonClass;
using Image_Member;

namespace RENMETEC
{
    public class NortifyToPartsTree
    {
        public delegate void N2PT_Event(object sender, N2PT_EventArgs e);
        public event N2PT_Event _N2PTEvent;

        /// <summary>
        /// When nothing is subscribed, the call is skipped and the request is silently dropped.
        /// </summary>
        protected virtual void OnEvent(N2PT_EventArgs e)
        {
            if (_N2PTEvent != null)
            {
                _N2PTEvent(this, e);
            }
        }

        public void Request_LockControl(bool b_hide_title)
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            e.obj_param = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        /// <summary>
        /// The tree parameters and both rename strings arrive together in a single event. Nothing
        /// here checks them, so null or empty names pass through unchanged.
        /// </summary>
        public void Request_UpdateList(
            PARTS_TREE_PARAMS parts_tree_params, 
            string str_changed_name_parts_old,
            string str_changed_name_parts_new)
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_LIST;
            e.NewListParams = parts_tree_params;
            e.strChangedNameParts_Old = str_changed_name_parts_old;
            e.strChangedNameParts_New = str_changed_name_parts_new;
            OnEvent(e);
        }

        public void Request_UpdateFocusInfo(FOCUS_INFO info)
        {
            N2PT_EventArgs n2pt_e = new N2PT_EventArgs();
            n2pt_e.Type = N2PT_EventArgs.EVENT_TYPE.UPDATE_FORUSINFO;
            n2pt_e.obj_param = new FOCUS_INFO();
            n2pt_e.obj_param = info;
            OnEvent(n2pt_e);
        }

        public void Send_RequestClose()
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        public void Send_InformChangeMotionSelection(bool b_default_motion)
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.InformChangeMotionSelection;
            // The value is stored boxed, so a handler must unbox obj_param as bool; for other
            // Types the same slot holds a FOCUS_INFO or a shortcut type.
            e.obj_param = b_default_motion;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }

        public void Send__RequestPartsTreeClickIcon(App.SHORT_CUT_TYPE type)
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.ClickIcon;
            e.obj_param = type;
            OnEvent(e);
        }

        public void Send__InformMainWindowMoved(double x, double y)
        {
            N2PT_EventArgs e = new N2PT_EventArgs();
            e.Type = N2PT_EventArgs.EVENT_TYPE.MainWindowMoved;
            // Unlike the other payloads, the window position goes into the typed doubles MainWinX
            // and MainWinY rather than into obj_param.
            e.MainWinX = x;
            e.MainWinY = y;
            OnEvent(e);
        }

    }
}
