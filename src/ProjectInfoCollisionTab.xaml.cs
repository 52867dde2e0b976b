/*
 * Reads the collision fields of a project-info tab into a SELECT_COLLISION_INFO and hands it to
 * the App instance kept in Application.Current.Properties under "APP_INSTANCE". The close button
 * and the Return key both run Send_Collision_Params, so either path sends the same snapshot of
 * every text box and check box. A field that fails to parse becomes zero and the send still goes
 * ahead. The two integer metadata fields are read as hex or as decimal, depending on a check box
 * on the project info window at the moment of sending.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
namespace RENMETEC
{
    /// <summary>
    /// ProjectInfoCollisionTab.xaml の相互作用ロジック
    /// </summary>
    public partial class ProjectInfoCollisionTab : System.Windows.Controls.UserControl
    {

        public ProjectInfoCollisionTab()
        {
            InitializeComponent();
        }

        private void buttonCloseCollisionTab_Click(object sender, RoutedEventArgs e)
        {
            Send_Collision_Params();
        }

        /// <summary>
        /// Builds a new record on every call. Both eight-slot metadata arrays are allocated first,
        /// and only slots 0 and 1 of each are filled here, so the other six slots stay 0.
        /// </summary>
        void Send_Collision_Params()
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            SELECT_COLLISION_INFO info = new SELECT_COLLISION_INFO();
            info.aMetaData_IntParams = new int[8];
            info.afMetaData_FloatParams = new float[8];

            try
            {
                // float.Parse uses the current culture. Any failure, including empty or null text,
                // a bad format or an out-of-range value, is caught and becomes 0.0f. The same
                // pattern repeats for the end point, the radius and the float metadata.
                info.fBeginX = float.Parse(textBoxCollisionBeginPointX.Text);
            }
            catch
            {
                info.fBeginX = 0.0f;
            }
            try
            {
                info.fBeginY = float.Parse(textBoxCollisionBeginPointY.Text);
            }
            catch
            {
                info.fBeginY = 0.0f;
            }
            try
            {
                info.fEndX = float.Parse(textBoxCollisionEndPointX.Text);
            }
            catch
            {
                info.fEndX = 0.0f;
            }
            try
            {
                info.fEndY = float.Parse(textBoxCollisionEndPointY.Text);
            }
            catch
            {
                info.fEndY = 0.0f;
            }
            try
            {
                info.fRadius = float.Parse(textBoxCollisionRadius.Text);
            }
            catch
            {
                info.fRadius = 0.0f;
            }

            // The hex flag is read when the send happens, so toggling it changes how the next send
            // reads the same text.
            bool hexFlag = (bool)app.refProjectInfoWindow.m_Check_HexMode.IsChecked;
            NumberStyles option = hexFlag ? 
                NumberStyles.HexNumber :
                NumberStyles.Integer;

            try
            {
                // With HexNumber, "1F" parses to 31, but a "0x" prefix or a minus sign fails and
                // gives 0. With Integer, "1F" fails and gives 0.
                info.aMetaData_IntParams[0] = int.Parse(textBoxMetaData0.Text, option);
            }
            catch
            {
                info.aMetaData_IntParams[0] = 0;
            }
            try
            {
                info.aMetaData_IntParams[1] = int.Parse(textBoxMetaData1.Text, option);
            }
            catch
            {
                info.aMetaData_IntParams[1] = 0;
            }

            try
            {
                // The float metadata ignores the hex flag: textBoxMetaData2 and textBoxMetaData3
                // always go through float.Parse.
                info.afMetaData_FloatParams[0] = float.Parse(textBoxMetaData2.Text);
            }
            catch
            {
                info.afMetaData_FloatParams[0] = 0.0f;
            }
            try
            {
                info.afMetaData_FloatParams[1] = float.Parse(textBoxMetaData3.Text);
            }
            catch
            {
                info.afMetaData_FloatParams[1] = 0.0f;
            }


            // A check box maps to 1 only when it is checked. Unchecked and the indeterminate null
            // state both give 0.
            info.bEnable = (uint)(collisonCheckBoxEnable.IsChecked == true ? 1 : 0);
            info.bEnable_Keyframe = (uint)(collisonCheckBoxEnableKeyframe.IsChecked == true ? 1 : 0);

            app.Send__SetPartsCollisionParams(info);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (e.Key == Key.Return)
            {
                Send_Collision_Params();
                return;
            }
            if (e.Key == Key.Escape)
            {
                // Escape sends nothing from this tab; it only calls the App request with true and
                // false.
                app.Send__RequestInformAppDAta(true, false);
                return;
            }
        }

        private void Loaded_Form(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, and these two
            // boxes are disabled each time it does.
            CheckCapsule.IsEnabled = false;
            CheckLine.IsEnabled = false;
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            //ヘルプボタンが非Enableの場合を判定
            if (!IsEnabled)
            {
                return;
            }
            App app = (App)Application.Current.Properties["APP_INSTANCE"];

            // The dialog is shown modally, so this handler returns only after the user closes it.
            HelpDialog dialog = new HelpDialog();
            dialog.SetType(app.refProjectInfoWindow, HelpDialog.HELP_TYPE.INFO_COLLISION_TAB);
            dialog.ShowDialog();
        }

    }
}
