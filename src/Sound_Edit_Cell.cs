/*
 * Shows one row of the set list, made of a name box, a file box and a red selection frame drawn
 * over grid2. The frame is only built in Loaded, so a selection requested before then is
 * remembered in _select_select and applied once the frame exists. Every way of selecting the row
 * shows the frame and calls SoundEditWindow.InformSelectionCell, which selects the row in the list
 * and hides the other rows' frames. The file button stores the chosen file as a path relative to
 * the project folder.
 */
namespace RENMETEC {
	using GMCMTI;
	using srExt;
	using System.CodeDom.Compiler;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Shapes;
	using System.Windows.Threading;
	
	
	public partial class SoundEditCell: System.Windows.Controls.UserControl {
		
		/// <summary>
		/// Owning window, which receives selection notices and owns the file dialog.
		/// </summary>
		private SoundEditWindow _parent;
		
		private System.Windows.Shapes.Rectangle _selection;
		
		/// <summary>
		/// Set by ForceSelect when the frame does not exist yet.
		/// </summary>
		private bool _select_select;

		/// <summary>
		/// True selects sound-set (.seset) wording and filter; false selects effect-set (.efset).
		/// </summary>
		private bool sound_mode = true;
		
		public SoundEditCell(SoundEditWindow parent, bool b_sound_mode) {

			this._parent = parent;
            this.InitializeComponent();

			sound_mode = b_sound_mode;
		}
		
		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			this._selection = new Rectangle();
			// Sizes are cut to whole units, so an ActualWidth of 300.6 gives a frame 300 wide.
			this._selection.Width = (double)((int)this.ActualWidth);
			this._selection.Height = (double)((int)this.ActualHeight);
			SolidColorBrush frameBrush = new SolidColorBrush(Color.FromRgb(255, 0, 0));
			this._selection.Stroke = frameBrush;
			this._selection.StrokeThickness = 2;
			this._selection.Visibility = Visibility.Hidden;
			this.grid2.Children.Add(this._selection);
			if(this._select_select) {
				this._selection.Visibility = Visibility.Visible;
				this._parent.InformSelectionCell(this);
			}
		}
		
		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
			// Ignores size changes that arrive before Loaded has built the frame.
			if(this._selection == null) {
				return;
			}
			this._selection.Width = (double)((int)this.ActualWidth);
			this._selection.Height = (double)((int)this.ActualHeight);
			SolidColorBrush frameBrush = new SolidColorBrush(Color.FromRgb(255, 0, 0));
			this._selection.Stroke = frameBrush;
			this._selection.StrokeThickness = 2;
		}
		
		private void tb_name_MouseDown(object sender, MouseButtonEventArgs e) {
			if(this._selection == null) {
				return;
			}
			this._selection.Visibility = Visibility.Visible;
			this._parent.InformSelectionCell(this);
		}
		
		public void ForceSelectionFrameOff() {
			if(this._selection == null) {
				return;
			}
			this._selection.Visibility = Visibility.Hidden;
		}
		
		private void tb_name_GotFocus(object sender, RoutedEventArgs e) {
			if(this._selection == null) {
				return;
			}
			this._selection.Visibility = Visibility.Visible;
			this._parent.InformSelectionCell(this);
		}
		
		/// <summary>
		/// Safe to call right after construction, because Loaded finishes the selection from the
		/// flag.
		/// </summary>
		public void ForceSelect() {
			if(this._selection == null) {
				this._select_select = true;
				return;
			}
			this._selection.Visibility = Visibility.Visible;
			this._parent.InformSelectionCell(this);
		}
		
		private void tb_file_GotFocus(object sender, RoutedEventArgs e) {
			if(this._selection == null) {
				return;
			}
			this._selection.Visibility = Visibility.Visible;
			this._parent.InformSelectionCell(this);
		}
		
		private void bt_getfile_Click(object sender, RoutedEventArgs e) {
			App mainApp = (App)Application.Current.Properties["APP_INSTANCE"];
			System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
			openFileDialog.Title = sound_mode ? "専用サウンドセットを指定" : "専用エフェクトセットを指定";
			openFileDialog.ValidateNames = true;
			openFileDialog.AddExtension = true;
			openFileDialog.Filter = sound_mode ? "seset files (*.seset)|*.seset" : "efset files (*.efset)|*.efset";
			openFileDialog.FilterIndex = 0;
			if(System.Windows.Forms.DialogResult.OK != openFileDialog.ShowDialog(this._parent)) {
				return;
			}
			string sel_file = openFileDialog.FileName;
			string projPath = (string)Application.Current.Properties["CurrentProject_Path"];
			// A trailing backslash is added to the project path before the relative path is built.
			string f_name = mainApp.GenerateRelativePath(projPath + "\\", sel_file);
			this.tb_file.Text = f_name;
		}
	}
}
