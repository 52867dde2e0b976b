/*
 * Wraps the Windows Forms folder picker as a CommonDialog. Reset sets the defaults: empty
 * description and path, Desktop as root, and the new-folder button shown. On each run, RunDialog
 * copies these options into a fresh inner dialog and disposes it afterwards. It shows that dialog
 * owned by the handle CommonDialog passes in, and copies the chosen path back only when the user
 * confirms. Win32Window only wraps that raw handle as the IWin32Window that ShowDialog expects.
 */
using System;
using System.Windows.Forms;

namespace RENMETEC {
	public class FolderBrowserDialog : CommonDialog {
		private class Win32Window : IWin32Window {
			private IntPtr hWnd;
			public Win32Window(IntPtr handle) {
				hWnd = handle;
			}
			public IntPtr Handle {
				get {
					return hWnd;
				}
			}
		};

		// Public Properties
		private String _description;

		public String Description {
			get { return _description; }
			set { _description = value; }
		}

		private Environment.SpecialFolder _rootFolder;

		public Environment.SpecialFolder RootFolder {
			get { return _rootFolder; }
			set { _rootFolder = value; }
		}


		private String _selectedPath;

		public String SelectedPath {
			get { return _selectedPath; }
			set { _selectedPath = value; }
		}

		private bool _newFolder;

		public bool ShowNewFolderButton {
		  get { return _newFolder; }
		  set { _newFolder = value; }
		}

		public FolderBrowserDialog() {
			Reset();
		}

		public override void Reset() {
			Description = string.Empty;
			RootFolder = Environment.SpecialFolder.Desktop;
			SelectedPath = string.Empty;
			ShowNewFolderButton = true;
		}

		protected override bool RunDialog(IntPtr hwndOwner) {

			using (var dlg = new System.Windows.Forms.FolderBrowserDialog()) {
				dlg.Description           = Description;
				dlg.RootFolder            = RootFolder;
				dlg.SelectedPath          = SelectedPath;
				dlg.ShowNewFolderButton   = ShowNewFolderButton;

				// Cancel leaves SelectedPath at its previous value.
				if (dlg.ShowDialog(new Win32Window(hwndOwner)) != DialogResult.OK) {
					return false;
				}
				SelectedPath = dlg.SelectedPath;
				return true;
			}
		}

	}
}
