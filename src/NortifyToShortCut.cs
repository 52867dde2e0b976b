/*
 * Relays requests by raising _N2SCEvent with an N2SC_EventArgs whose Type selects the request. Its
 * Params, SubType and Params2 carry the request's values. OnEvent runs subscribers before each
 * method returns and skips the call when none are attached.
 */
using System;
using GMCommonClass;
using Image_Member;

namespace RENMETEC
{
    public class NortifyToShortCut
    {
        public delegate void N2SC_Event(object sender, N2SC_EventArgs e);
        public event N2SC_Event _N2SCEvent;

        protected virtual void OnEvent(N2SC_EventArgs e)
        {
            if (_N2SCEvent != null)
            {
                _N2SCEvent(this, e);
            }
        }
        public void Request_LockControl(bool b_hide_title)
        {
            N2SC_EventArgs e = new N2SC_EventArgs();
            e.Type = N2SC_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            // For lock requests Params is a boxed bool; for button text it holds a ShortCut_Key,
            // and for window moves it holds the double x.
            e.Params = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2SC_EventArgs e = new N2SC_EventArgs();
            e.Type = N2SC_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        /// <summary>
        /// The button kind goes into SubType as an int. Params receives a new ShortCut_Key built
        /// from key, not key itself. Although key is taken by ref, it is never reassigned here.
        /// </summary>
        public void RequestSetButtonText(int button_type, ref ShortCut_Key key)
        {
            N2SC_EventArgs e = new N2SC_EventArgs();
            e.Type = N2SC_EventArgs.EVENT_TYPE.REQUEST_SET_BUTTON_TEXT;
            e.SubType = button_type;
            e.Params = new ShortCut_Key(key);
            OnEvent(e);
        }

        public void Send_RequestClose()
        {
            N2SC_EventArgs e = new N2SC_EventArgs();
            e.Type = N2SC_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2SC_EventArgs e = new N2SC_EventArgs();
            e.Type = N2SC_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }

        public void Send__InformMainWindowMoved(double x, double y)
        {
            N2SC_EventArgs e = new N2SC_EventArgs();
            e.Type = N2SC_EventArgs.EVENT_TYPE.MainWindowMoved;
            // x and y arrive as boxed doubles in Params and Params2, so a handler must unbox them
            // as double.
            e.Params = x;
            e.Params2 = y;
            OnEvent(e);
        }

    }
}
