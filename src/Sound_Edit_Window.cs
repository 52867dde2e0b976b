/*
 * Edits the sound or effect set settings of the current project: one exclusive set file in SE_file
 * and a list of common sets, where each SoundEditCell row holds a name and a file. SetParams must
 * supply the values before the window loads, because Window_Loaded builds the rows from them and
 * needs the name and file lists to have the same length. ADD and DEL insert or remove rows at the
 * list selection, and InformSelectionCell keeps that selection in step with the cells' frames. OK
 * checks the rows and the exclusive file and sets DialogResult to true only if every check passes.
 */
namespace RENMETEC
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using GMCMTI;
    using System.Linq;
    using srExt;
    using System.IO;

    /// <summary>
    /// SoundEditWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SoundEditWindow : Window, IWin32Window
    {
        /// <summary>
        /// Width left free for the list's vertical scroll bar when each cell is sized.
        /// </summary>
        private const float GRID_SCROOL_WIDTH = 16f;

        private MainWindow _parent;

        private bool sound_mode = true;
        private string _file = "";
        private List<string> _names = new List<string>();
        private List<string> _files = new List<string>();

        /// <summary>
        /// Implementing IWin32Window lets this WPF window be passed as owner to the Windows Forms
        /// OpenFileDialog and MessageBox calls.
        /// </summary>
        public IntPtr Handle { get; protected set; }

        public SoundEditWindow(MainWindow main_win, bool b_sound_mode)
        {
            this._parent = main_win;
            sound_mode = b_sound_mode;

            InitializeComponent();
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            string eff = sound_mode ? "サウンド" : "エフェクト";
            this.Title = eff + "設定";

            this.tb_exclusive.Text = "専用" + eff + "セットファイル";
            this.tb_separate.Text = "共用" + eff + "セットファイル";

            // With equal counts, row i pairs _names[i] with _files[i]. Unequal lists throw instead
            // of building rows.
            if (_names.Count == _files.Count)
            {
                this.SE_file.Text = _file;
                this.lstb_se.Items.Clear();

                // 配置
                for (int i = 0; i < _files.Count; i++)
                {
                    // サウンドエディットセルを作る
                    SoundEditCell cell = new SoundEditCell(this, sound_mode);
                    cell.tb_name.Text = _names[i];
                    cell.tb_file.Text = _files[i];
                    cell.Width = lstb_se.ActualWidth - GRID_SCROOL_WIDTH;
                    lstb_se.Items.Add(cell);
                }
            }
            else
            {
                throw new Exception("SoundEditWindow.SetParams() NamesとFilesの個数が合わない");
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            string eff = sound_mode ? "サウンド" : "エフェクト";
            try
            {
                App mainApp = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];
                string project_path = (string)System.Windows.Application.Current.Properties["CurrentProject_Path"];

                // Every ordered pair of rows is compared, so each duplicate pair would be met
                // twice, but the first hit throws. Empty names or files never count as duplicates.
                foreach (SoundEditCell cell1 in this.lstb_se.Items)
                {
                    foreach (SoundEditCell cell2 in this.lstb_se.Items)
                    {
                        if (cell1 != cell2)
                        {
                            if (cell1.tb_name.Text == cell2.tb_name.Text && cell1.tb_name.Text != "")
                            {
                                throw new Exception("共通" + eff + "セットのセット名が重複しています");
                            }
                            if (cell1.tb_file.Text == cell2.tb_file.Text && cell1.tb_file.Text != "")
                            {
                                throw new Exception("共通" + eff + "セットのファイルが重複しています");
                            }
                        }
                    }

                    // Row files are held relative to the project folder, so they are resolved
                    // against it before the existence check.
                    string fileP7 = mainApp.GenerateAbsolutePath(project_path + "\\", cell1.tb_file.Text);
                    if (!File.Exists(fileP7))
                    {
                        throw new Exception("共通" + eff + "セットのファイルが存在しません[" + fileP7 + "]");
                    }
                }

                string file1 = this.SE_file.Text;
                // An empty exclusive file is accepted and skips both checks.
                if (file1.Count() > 0)
                {
                    // Both paths are made absolute and lowercased so the prefix test ignores case
                    // and folds any .. segments. For project folder P, "sub\a.seset" resolves
                    // inside P and gives index 0, while "..\a.seset" resolves outside it and gives
                    // a different index.
                    string s1 = Path.GetFullPath(project_path + "\\" + file1);
                    s1 = s1.ToLower();
                    string s3 = Path.GetFullPath(project_path + "\\").ToLower();
                    int x1 = s1.IndexOf(s3);
                    if (x1 != 0)
                    {
                        throw new Exception("専用" + eff + "セットのファイルがプロジェクトフォルダの外にあります");
                    }
                    if (!File.Exists(s1))
                    {
                        throw new Exception("専用" + eff + "セットのファイルが存在しません[" + s1 + "]");
                    }
                }
            }
            catch (Exception eb)
            {
                // Every failed check is reported in this message box. Returning leaves
                // DialogResult unset, so the window stays open for correction.
                string msg = eb.Message;
                System.Windows.Forms.MessageBox.Show(this, msg, "設定値のエラー", System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ADD_Click(object sender, RoutedEventArgs e)
        {
            SoundEditCell cell = new SoundEditCell(this, sound_mode);
            cell.tb_name.Text = "";
            cell.tb_file.Text = "";
            cell.Width = lstb_se.ActualWidth - GRID_SCROOL_WIDTH;

            // With a row selected, the new row goes in above it; with no selection (-1), it is
            // appended.
            int tableNoSel = (int)this.lstb_se.SelectedIndex;
            if (tableNoSel < this.lstb_se.Items.Count && tableNoSel >= 0)
            {
                this.lstb_se.Items.Insert(tableNoSel, cell);
            }
            else
            {
                this.lstb_se.Items.Add(cell);
            }
        }
        private void DEL_Click(object sender, RoutedEventArgs e)
        {
            int n_sel = (int)this.lstb_se.SelectedIndex;
            if (n_sel < this.lstb_se.Items.Count && n_sel >= 0)
            {
                this.lstb_se.Items.Remove(this.lstb_se.Items[n_sel]);
            }
        }

        private void getfile_Click_1(object sender, RoutedEventArgs e)
        {
            App mainApp = (App)System.Windows.Application.Current.Properties["APP_INSTANCE"];

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = sound_mode ? "専用サウンドセットを指定" : "専用エフェクトセットを指定";
            openFileDialog1.ValidateNames = true;
            openFileDialog1.AddExtension = true;
            openFileDialog1.Filter = sound_mode ? "seset files (*.seset)|*.seset" : "efset files (*.efset)|*.efset";
            openFileDialog1.FilterIndex = 0;
            if (System.Windows.Forms.DialogResult.OK != openFileDialog1.ShowDialog(this))
            {
                return;
            }
            string sel_file = openFileDialog1.FileName;

            string project_path1 = (string)System.Windows.Application.Current.Properties["CurrentProject_Path"];
            // The relative path is cut after its first backslash. If it has none, IndexOf gives -1
            // and Substring(0) keeps the whole string.
            string file_abs = mainApp.GenerateRelativePath(project_path1, sel_file);
            int x1 = file_abs.IndexOf('\\');
            file_abs = file_abs.Substring(x1 + 1);
            this.SE_file.Text = file_abs;
        }

        private void SoundEditWindow_Closing(object sender, CancelEventArgs e)
        {

        }

        public void InformSelectionCell(SoundEditCell cell)
        {
            // Called by a cell when it is clicked, focused or forced. Selecting it here lets ADD
            // and DEL act on that row.
            this.lstb_se.SelectedItem = cell;

            // 他は選択枠を消す
            foreach (SoundEditCell cell1 in this.lstb_se.Items)
            {
                if (cell != cell1)
                {
                    cell1.ForceSelectionFrameOff();
                }
            }
        }

        public void SetParams(string exclusive_file, List<string> a_common_names, List<string> a_common_files)
        {
            this._file = exclusive_file;
            this._names = a_common_names;
            this._files = a_common_files;
        }

        private void lstb_se_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            foreach (SoundEditCell cell in this.lstb_se.Items)
            {
                cell.Width = lstb_se.ActualWidth - GRID_SCROOL_WIDTH;
            }
            // Keeps 116 units of grid1's height for the rest of the layout around the list.
            this.lstb_se.Height = this.grid1.ActualHeight - 24 - 24 - 60 - 8;
        }

        private void bt_help_Click(object sender, RoutedEventArgs e)
        {
            HelpDialog dlg1 = new HelpDialog();
            dlg1.SetType(this, HelpDialog.HELP_TYPE.RESOURCE);
            dlg1.ShowDialog();
        }
    }
}
