/*
 * Drives a timetable view through _N2TTEvent: each method packs its arguments into an
 * N2TT_EventArgs, sets Type and raises the event through OnEvent. Single values go into Params,
 * second values into Params2, and the periodic update spreads ten values over Params to Params10.
 * Every slot is object, so value types are boxed and a handler must unbox them with their exact
 * type, such as uint for frames and float for zoom. Handlers run synchronously, so a request
 * returns only after all of them have finished.
 */
using GMCommonClass;
using GMCommonClass.CommonConstants;
using Image_Member;
using System;
using System.Collections.Generic;

namespace RENMETEC
{
    public class NortifyToTimeTable
    {
        public delegate void N2TT_Event(object sender, N2TT_EventArgs e);
        public event N2TT_Event _N2TTEvent;

        /// <summary>
        /// With no subscriber there is no call and no error; the request is simply lost.
        /// </summary>
        protected virtual void OnEvent(N2TT_EventArgs e)
        {
            if (_N2TTEvent != null)
            {
                _N2TTEvent(this, e);
            }
        }

        public void Request_LockControl(bool b_hide_title)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            e.Params = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        public void Send_RequestClose()
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        /// <summary>
        /// The motion names and the name to focus are wrapped together in one UPDATE_MOTION_NAMES,
        /// so they reach the handler as a single Params value.
        /// </summary>
        public void Send_RequestUpdateMotionList(
            List<string> names,
            string focus_motion_name
            )
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_MOTION_LIST;
            UPDATE_MOTION_NAMES um = new UPDATE_MOTION_NAMES();
            um.aMotionNames = names;
            um.FocusName = focus_motion_name;
            e.Params = um;
            OnEvent(e);
        }

        public void Send_RequestUpdatePartsList(
            MOTION_PARTS_TREE_PARAMS parts
            )
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_PARTS_LIST;
            e.Params = parts;
            OnEvent(e);
        }

        public void Send_RequestUpdateTimeTable(UpdateTimeTableParams tt_params)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_TIME_TABLE;
            e.Params = tt_params;
            OnEvent(e);
        }

        public void Request_UpdateFocusInfo(FOCUS_INFO info)
        {
            N2TT_EventArgs n2tt_e = new N2TT_EventArgs();
            n2tt_e.Type = N2TT_EventArgs.EVENT_TYPE.UPDATE_FORUSINFO;
            n2tt_e.Params = new FOCUS_INFO();
            n2tt_e.Params = info;
            OnEvent(n2tt_e);
        }

        public void Send_RequestUpdateMotionInfo(MOTION_INFO motion_info)
        {
            N2TT_EventArgs n2pt_e = new N2TT_EventArgs();
            n2pt_e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_MOTION_INFO;
            n2pt_e.Params = motion_info;
            OnEvent(n2pt_e);
        }

        /// <summary>
        /// Sending frame 12 with b_only_change_frame true yields Params as a boxed uint 12 and
        /// Params2 as a boxed true; unboxing Params as int would throw InvalidCastException.
        /// </summary>
        public void Send_RequestUpdateMotionFrame(
            uint frame, bool b_only_change_frame)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_MOTION_FRAME;
            e.Params = frame;
            e.Params2 = b_only_change_frame;
            OnEvent(e);
        }

        public void Send_InformChangeMotionSelection(
            bool b_default_motion)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.InformChangeMotionSelection;
            e.Params = b_default_motion;
            OnEvent(e);
        }

        /// <summary>
        /// Params2 carries b_cancel_control_change_event next to the motion name in Params, so the
        /// handler receives both in one event.
        /// </summary>
        public void Send_RequestChangeMotionSelection(
            string motion_name, bool b_cancel_control_change_event)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.RequestChangeMotionSelection;
            e.Params = motion_name;
            e.Params2 = b_cancel_control_change_event;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }

        /// <summary>
        /// The cursor kind is passed as a raw uint in Params under Type RequestChangeCursor; its
        /// meaning is left to the handler.
        /// </summary>
        public void Send_SetCursor(uint cursor_type)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.RequestChangeCursor;
            e.Params = cursor_type;
            OnEvent(e);
        }

        /// <summary>
        /// All ten values travel in one event, mapped in argument order: focus_frame to Params,
        /// zoom_value to Params2, and so on up to str_event in Params10. Reordering the assignments
        /// without changing the receiver would silently swap the same-typed bools.
        /// </summary>
        public void Send_TimelyParams(
            uint focus_frame,
            float zoom_value,
            bool b_enable_clipboard_rect,
            bool b_focus_selected_rect,
            bool b_request_change_motion_name,
            string str_change_motion_name,
            bool b_current_motion_is_default,
            bool b_focus_time_line,
            bool b_motion_playing,
            string str_event
            )
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.TimelyParamsUpdate;
            e.Params = focus_frame;
            // zoom_value is boxed as float, so unboxing it as double throws InvalidCastException
            // even though the value would fit.
            e.Params2 = zoom_value;
            e.Params3 = b_enable_clipboard_rect;
            e.Params4 = b_focus_selected_rect;
            e.Params5 = b_request_change_motion_name;
            e.Params6 = str_change_motion_name;
            e.Params7 = b_current_motion_is_default;
            e.Params8 = b_focus_time_line;
            e.Params9 = b_motion_playing;
            e.Params10 = str_event;
            OnEvent(e);
        }

        public void Send_ChageModeButton(bool b_event_mode)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.REQUEST_CHANGE_MODE_BUTTON;
            e.Params = b_event_mode;
            OnEvent(e);
        }

        public void Send__InformMainWindowMoved(double x, double y)
        {
            N2TT_EventArgs e = new N2TT_EventArgs();
            e.Type = N2TT_EventArgs.EVENT_TYPE.MainWindowMoved;
            // x goes in Params and y in Params2, both as boxed doubles.
            e.Params = x;
            e.Params2 = y;
            OnEvent(e);
        }
    }
}
