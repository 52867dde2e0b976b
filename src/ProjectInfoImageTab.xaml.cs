/*
 * Gathers the image settings of a project-info tab (position, scale, rotation, priority, colour,
 * visibility and animation options) into a SELECT_IMAGE_INFO and passes it to the App instance
 * held under "APP_INSTANCE". The close button and Return both call SetImageParts, while Escape
 * calls the App request with true and false instead. A field that cannot be parsed falls back to
 * zero and the send still goes ahead. SetMode greys out and disables the five transform boxes for
 * meshed images, and Loaded_Form sets them back to enabled. The priority button asks App to fix
 * part priorities without sending the form.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
namespace RENMETEC
{
    /// <summary>
    /// ProjectInfoImageTab.xaml の相互作用ロジック
    /// </summary>
    public partial class ProjectInfoImageTab : System.Windows.Controls.UserControl
    {
        public ProjectInfoImageTab()
        {
            InitializeComponent();
        }

        private void buttonCloseImageTab_Click(object sender, RoutedEventArgs e)
        {
            SetImageParts();
        }

        /// <summary>
        /// Reads every control in one pass on each call, so the record always reflects the whole
        /// form, not just the field that changed.
        /// </summary>
        void SetImageParts()
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            SELECT_IMAGE_INFO info = new SELECT_IMAGE_INFO();

            try
            {
                // If float.Parse fails for any reason, including empty text, the field becomes
                // 0.0f. A blank scale box therefore sends a scale of 0.
                info.fMoveX = float.Parse(textBoxMoveX.Text);
            }
            catch
            {
                info.fMoveX = 0.0f;
            }

            try
            {
                info.fMoveY = float.Parse(textBoxMoveY.Text);
            }
            catch
            {
                info.fMoveY = 0.0f;
            }

            try
            {
                info.fScaleX = float.Parse(textBoxScaleX.Text);
            }
            catch
            {
                info.fScaleX = 0.0f;
            }

            try
            {
                info.fScaleY = float.Parse(textBoxScaleY.Text);
            }
            catch
            {
                info.fScaleY = 0.0f;
            }

            try
            {
                info.fRotation = float.Parse(textBoxRotation.Text);
            }
            catch
            {
                info.fRotation = 0.0f;
            }
            try
            {
                // Priority is the only field here parsed as hex, so "10" gives 16. The colour and
                // animation boxes read "10" as 10.
                info.Priority = uint.Parse(textBoxPriority.Text,System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                info.Priority = 0;
            }

            // Colour channels are read as decimal. A negative value or non-number fails uint.Parse
            // and becomes 0, and values above 255 are clamped just below.
            uint color_r;
            try
            {
                color_r = uint.Parse(textBoxColorR.Text);
            }
            catch
            {
                color_r = 0;
            }
            uint color_g;
            try
            {
                color_g = uint.Parse(textBoxColorG.Text);
            }
            catch
            {
                color_g = 0;
            }
            uint color_b;
            try
            {
                color_b = uint.Parse(textBoxColorB.Text);
            }
            catch
            {
                color_b = 0;
            }
            uint color_a;
            try
            {
                color_a = uint.Parse(textBoxColorA.Text);
            }
            catch
            {
                color_a = 0;
            }

            if (color_r > 255)
                color_r = 255;
            if (color_g > 255)
                color_g = 255;
            if (color_b > 255)
                color_b = 255;
            if (color_a > 255)
                color_a = 255;

            
            // Packs the colour as ARGB with alpha in the top byte. For example, A=255, R=16, G=32,
            // B=48 gives 0xFF102030. After clamping, each mask leaves its channel unchanged within
            // its byte.
            info.Color = (color_a&0xff)<<24|(color_r&0xff)<<16|(color_g&0xff)<<8|(color_b&0xff);

            info.bVisible = (uint)(checkBoxVisible.IsChecked == true ? 1 : 0);

            
            // The auto-animation flag is the inverse of the disable check box. Unchecked gives 1
            // and checked gives 0. The indeterminate null state also gives 0, because only an
            // explicit false counts.
            info.bAutoAnimation = (uint)((ImageDisableAutoAnime.IsChecked==false) ? 1 : 0);
            try
            {
                info.AnimationFrame = uint.Parse(textBoxAnimationFrame.Text);
            }
            catch
            {
                info.AnimationFrame = 0;
            }
            // Each of the following check boxes becomes 1 only when it is checked, and 0 when
            // unchecked or null.
            info.AnimationIP = (uint)(checkBoxAnimationRewind.IsChecked == true ? 1 : 0);
            info.bSatulation = (uint)(ImageCheckSATMode.IsChecked == true ? 1 : 0);
            info.bAA = (uint)(ImageCheckAAMode.IsChecked == true ? 1 : 0);
            info.bReverseH = (uint)(checkBoxReverseH.IsChecked == true ? 1 : 0);
            info.bReverseV = (uint)(checkBoxReverseV.IsChecked == true ? 1 : 0);
            info.bAnimation = (uint)(ImageAnimation.IsChecked == true ? 1 : 0);
            try
            {
                info.AnimationXStep = uint.Parse(ImageAnimationXStep.Text);
            }
            catch
            {
                info.AnimationXStep = 0;
            }
            try
            {
                info.AnimationYStep = uint.Parse(ImageAnimationYStep.Text);
            }
            catch
            {
                info.AnimationYStep = 0;
            }
            try
            {
                info.AnimationMaxFrame = uint.Parse(ImageAnimationMaxFrame.Text);
            }
            catch
            {
                info.AnimationMaxFrame = 0;
            }
            try
            {
                // Read as a float time per frame; failure gives 0.
                info.fAnimation_TimePerFrame = float.Parse(ImageAnimationFPSscale.Text);
            }
            catch
            {
                info.fAnimation_TimePerFrame = 0;
            }

            info.bMatrixAnimation = (uint)(ImageCheckMatrixAnimeEnable.IsChecked == true ? 1 : 0);
            try
            {
                info.MatrixAnimationRow = uint.Parse(textBoxMatrixAnimationRow.Text);
            }
            catch
            {
                info.MatrixAnimationRow = 0;
            }
            

            // Sent once, after every field is set. Apart from the colour clamp, none of the values
            // are range-checked before sending.
            app.Send__SetPartsImageParams(info);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (e.Key == Key.Return)
            {
                SetImageParts();
                return;
            }
            if (e.Key == Key.Escape)
            {
                app.Send__RequestInformAppDAta(true, false);
                return;
            }
        }

        //b_meshed_image_mode -> true:メッシュ画像 false:単一画像
        public void SetMode(bool b_meshed_image_mode)
        {
            // True gives half opacity with the boxes disabled; false gives full opacity with them
            // enabled. Only the five transform boxes are affected, and SetImageParts still reads
            // them while they are disabled.
            double opacity = b_meshed_image_mode ? 0.5 : 1.0;
            bool enable = b_meshed_image_mode ? false : true;

            this.textBoxMoveX.Opacity = opacity;
            this.textBoxScaleX.Opacity = opacity;
            this.textBoxMoveY.Opacity = opacity;
            this.textBoxScaleY.Opacity = opacity;
            this.textBoxRotation.Opacity = opacity;

            this.textBoxMoveX.IsEnabled = enable;
            this.textBoxScaleX.IsEnabled = enable;
            this.textBoxMoveY.IsEnabled = enable;
            this.textBoxScaleY.IsEnabled = enable;
            this.textBoxRotation.IsEnabled = enable;

        }


        private void Loaded_Form(object sender, RoutedEventArgs e)
        {

            // Each Loaded event returns the tab to single-image mode, so a SetMode(true) call made
            // before the control loads is undone here.
            SetMode(false);


        }

        private void buttonUpdatePriority_Click(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            // Only asks App to fix part priorities. The priority typed into the box is not sent
            // until SetImageParts runs.
            app.Send__FixPartsPriority();
        }

        //ヘルプボタンクリック時の動作
        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            //ヘルプボタンが非Enableの場合を判定
            if (!IsEnabled)
            {
                return;
            }
            App app = (App)Application.Current.Properties["APP_INSTANCE"];

            // Uses the same help flow as the collision tab but with the image-tab help type;
            // ShowDialog blocks until the dialog closes.
            HelpDialog dialog = new HelpDialog();
            dialog.SetType(app.refProjectInfoWindow, HelpDialog.HELP_TYPE.INFO_IMAGE_TAB);
            dialog.ShowDialog();
        }

    }
}
