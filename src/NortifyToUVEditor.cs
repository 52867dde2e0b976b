/*
 * Raises _N2UVEEvent with an N2UVE_EventArgs for each request, putting the main payload in
 * obj_param and further values in obj_param2 to obj_param5. The meaning of each slot changes with
 * Type: obj_param may be a bool, a part name, a shortcut type, meshed image data, focus data, a
 * parts tree or an x coordinate. Subscribers run synchronously, and a missing subscriber drops the
 * request.
 */
using System;
using System.Collections.Generic;
using GMCommonClass;
using Image_Member;

namespace RENMETEC
{
    public class NortifyToUVEditor
    {
        public delegate void N2UVE_Event(object sender, N2UVE_EventArgs e);
        public event N2UVE_Event _N2UVEEvent;

        protected virtual void OnEvent(N2UVE_EventArgs e)
        {
            if (_N2UVEEvent != null)
            {
                _N2UVEEvent(this, e);
            }
        }

        public void Request_LockControl(bool b_hide_title)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL;
            e.obj_param = b_hide_title;
            OnEvent(e);
        }

        public void Request_UnlockControl()
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL;
            OnEvent(e);
        }

        public void Send_RequestClose()
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.RequestClose;
            OnEvent(e);
        }

        public void Send_InformChangeMeshedImageSelection(string parts_name)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.InformChangeMeshedImageSelection;
            // The part name is stored as given; null or empty is not checked and reaches the
            // handler unchanged.
            e.obj_param = parts_name;
            OnEvent(e);
        }

        public void Send__RequestCreanupControl()
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.RequestCreanupControl;
            OnEvent(e);
        }

        public void Send__RequestUVEClickIcon(App.SHORT_CUT_TYPE type)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.ClickIcon;
            // The shortcut type is boxed as an enum value, so a handler must unbox it as
            // App.SHORT_CUT_TYPE.
            e.obj_param = type;
            OnEvent(e);
        }


        /// <summary>
        /// Slots are filled out of argument order: obj_param2 gets b_enable, obj_param3 the bone
        /// weights, obj_param4 the bone names and obj_param5 the attach flag. A receiver must
        /// follow this mapping, not the parameter list.
        /// </summary>
        public void Send_InformMeshedImageParams(
            MeshedImageElement meshed_image_params,
            UVEFocusElement_BoneNames bone_names,
            List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]> a_bone_weights,
            bool b_enable,
            bool b_disable_bone_attach = true)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.InformMeshedImageParams;
            e.obj_param = meshed_image_params;
            e.obj_param2 = b_enable;
            e.obj_param3 = a_bone_weights;
            e.obj_param4 = bone_names;
            // Callers that omit the last argument send true here.
            e.obj_param5 = b_disable_bone_attach;
            OnEvent(e);
        }

        public void Send_InformFocusParams(UVEFocusElement focus_params)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.InformFocusParams;
            e.obj_param = focus_params;
            OnEvent(e);
        }

        public void Send_RequestUpdatePartsList(
            MOTION_PARTS_TREE_PARAMS parts)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.REQUEST_UPDATE_PARTS_LIST;
            e.obj_param = parts;
            OnEvent(e);
        }

        public void Send__InformMainWindowMoved(double x, double y)
        {
            N2UVE_EventArgs e = new N2UVE_EventArgs();
            e.Type = N2UVE_EventArgs.EVENT_TYPE.MainWindowMoved;
            // Window moves reuse obj_param and obj_param2 for x and y as boxed doubles.
            e.obj_param = x;
            e.obj_param2 = y;
            OnEvent(e);
        }
    }
}
