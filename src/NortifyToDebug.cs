/*
 * Raises _N2DBEvent with a new N2DB_EventArgs on each call, tagging the Type and filling Params0,
 * plus Params1 for window moves. Lock requests, history labels, a clipboard label, close and
 * cleanup requests, and window positions all travel through OnEvent. OnEvent calls subscribers in
 * subscription order before it returns.
 */
using System;
using System.Collections.Generic;
using GMCommonClass;
using Image_Member;

namespace RENMETEC
{
    public class NortifyToDebug
    {
        public delegate void N2DB_Event(object sender, N2DB_EventArgs e);
        public event N2DB_Event _N2DBEvent;

        /// <summary>
        /// Skipping the call when no handler is attached avoids a NullReferenceException, but the
        /// event is then lost.
        /// </summary>
        protected virtual void OnEvent(N2DB_EventArgs e)
        {
            if (_N2DBEvent != null)
            {
                _N2DBEvent(this, e);
            }
        }

        public void Request_LockControl(bool b_hide_title)
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            e.Params0 = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        public void Send_RequestUpdateHistory(List<string> a_labels)
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.UPDATE_HISTORY_LABELS;
            // Params0 holds a different type for each event: a bool for lock requests, this list
            // here, a string for the clipboard label, and the double x for window moves.
            e.Params0 = a_labels;
            OnEvent(e);
        }

        public void Send_RequestUpdateClipBoard(string label)
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.UPDATE_CLIPBOARD_LABEL;
            e.Params0 = label;
            OnEvent(e);
        }

        public void Send_RequestClose()
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }

        public void Send__InformMainWindowMoved(double x, double y)
        {
            N2DB_EventArgs e = new N2DB_EventArgs();
            e.Type = N2DB_EventArgs.EVENT_TYPE.MainWindowMoved;
            // x goes in Params0 and y in Params1, both as boxed doubles; unboxing them as float or
            // int throws InvalidCastException.
            e.Params0 = x;
            e.Params1 = y;
            OnEvent(e);
        }
    }
}
