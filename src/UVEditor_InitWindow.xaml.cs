/*
 * A modal dialog that asks for a horizontal and a vertical division count plus a new name, and
 * exposes them through read-only properties once accepted. OK and Return both validate through
 * SettingOK, while Cancel and Escape both close with DialogResult false. The properties are set
 * only on a true result, so the caller should read them only after that.
 */
using System.Windows;

namespace RENMETEC
{
    /// <summary>
    /// UVEditor_InitWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class UVEditor_InitWindow : Window
    {
        public uint Div_X { get; private set; }
        public uint Div_Y { get; private set; }
        public string strNemName { get; private set; }

        public UVEditor_InitWindow()
        {
            InitializeComponent();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            SettingOK();
        }

        void SettingOK()
        {
            // Both counts are checked before deciding, so two bad values show two error boxes one
            // after the other. Unparsable text becomes 0 and so fails the range check.
            int tempDiv_X = 0;
            int tempDiv_Y = 0;
            bool result = true;

            try
            {
                tempDiv_X = int.Parse(textBoxDivX.Text);
            }
            catch
            {
                tempDiv_X = 0;
            }
            // The valid range is 2 to 16 inclusive: "1" and "17" fail, while "2" and "16" pass.
            if (tempDiv_X < 2 || tempDiv_X > 16)
            {
                string message = "横方向分割数が不正です。2～16の範囲で指定して下さい";
                string caption = "分割数エラー";
                System.Windows.Forms.MessageBox.Show(null,message,caption,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = false;
            }

            try
            {
                tempDiv_Y = int.Parse(textBoxDivY.Text);
            }
            catch
            {
                tempDiv_Y = 0;
            }
            if (tempDiv_Y < 2 || tempDiv_Y > 16)
            {
                string message = "縦方向分割数が不正です。2～16の範囲で指定して下さい";
                string caption = "分割数エラー";
                System.Windows.Forms.MessageBox.Show(null, message, caption,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = false;
            }

            if (result)
            {
                // After the checks both values lie between 2 and 16, so the casts to uint keep
                // them unchanged. The name is taken exactly as typed, even when it is empty.
                Div_X = (uint)tempDiv_X;
                Div_Y = (uint)tempDiv_Y;
                strNemName = textBoxNewName.Text;
                // Setting DialogResult to true makes ShowDialog return true to the caller.
                this.DialogResult = true;
                Close();
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            SettingCancel();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both counts start at the smallest accepted value, so OK succeeds without any edits.
            textBoxDivX.Text = "2";
            textBoxDivY.Text = "2";
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                SettingOK();
                return;
            }
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                SettingCancel();
                return;
            }
        }

        void SettingCancel()
        {
            this.DialogResult = false;
            Close();
        }


    }
}
