/*
 * Carries one request for its listener: Type selects the request, and Params holds an optional
 * boxed payload, such as a bool.
 */
using System;
using GMCommonClass;

namespace RENMETEC
{
    public class N2BGS_EventArgs : EventArgs
    {
        public enum EVENT_TYPE
        {
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,
            RequestClose,
            RequestCreanupControl,
        }

        public EVENT_TYPE Type;
        public object Params;
    }
}
