/*
 * Carries a list of motion names together with the focused name.
 */
using System;
using System.Collections.Generic;

namespace RENMETEC
{
    public class UPDATE_MOTION_NAMES
    {
        public List<String> aMotionNames;
        public String FocusName;   // フォーカスがどこに来ているか
    }
}
