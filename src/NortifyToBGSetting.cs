/*
 * Turns each request method into a fresh N2BGS_EventArgs with its Type and payload set, then
 * raises _N2BGSEvent through OnEvent. Subscribers handle it synchronously on the caller's thread.
 */
using System;
using GMCommonClass;
using Image_Member;

namespace RENMETEC
{
    public class NortifyToBGSetting
    {
        public delegate void N2BGS_Event(object sender, N2BGS_EventArgs e);
        public event N2BGS_Event _N2BGSEvent;

        /// <summary>
        /// With no subscriber the request is dropped without error. A handler that throws stops
        /// later handlers, and the exception reaches the caller of the request method.
        /// </summary>
        protected virtual void OnEvent(N2BGS_EventArgs e)
        {
            if (_N2BGSEvent != null)
            {
                _N2BGSEvent(this, e);
            }
        }

        public void Request_LockControl(bool b_hide_title)
        {
            N2BGS_EventArgs e = new N2BGS_EventArgs();
            e.Type = N2BGS_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            // The bool is boxed into Params, so a handler must unbox it as bool.
            e.Params = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2BGS_EventArgs e = new N2BGS_EventArgs();
            e.Type = N2BGS_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        public void Send_RequestClose()
        {
            N2BGS_EventArgs e = new N2BGS_EventArgs();
            e.Type = N2BGS_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2BGS_EventArgs e = new N2BGS_EventArgs();
            e.Type = N2BGS_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }
    }
}
