/*
 * A modal dialog that asks how many frames to add or delete, and whether at the current frame or
 * spread evenly over all frames. The caller passes a frame count, shows the dialog and, after
 * DialogResult true, reads the count and position type through GetValues. The OK button and the
 * Return key run the same parse-and-classify logic, so a change to one must be made to the other.
 * The add/delete radio handlers relabel the two position choices and show the extra panel only in
 * add mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENMETEC {
	public partial class FrameCountDlg : Window {
		/// <summary>
		/// Codes kept in m_add_pos_type: 0 and 1 add at the current frame or across all frames, 2
		/// and 3 delete at the current frame or across all frames.
		/// </summary>
		private const uint ADD_POS_TYPE_CURRENT_FRAME        = 0;
		private const uint ADD_POS_TYPE_ALL_FRAME            = 1;
		private const uint ADD_POS_TYPE_REMOVE_CURRENT_FRAME = 2;
		private const uint ADD_POS_TYPE_REMOVE_ALL_FRAME     = 3;

		private uint m_frame_count;
		private uint m_add_pos_type;

		private string m_desc_add_current = "現在フレームの手前の位置へ追加";
		private string m_desc_add_all     = "全フレームへ均一に追加";
		private string m_desc_del_current = "現在フレームの位置から削除";
		private string m_desc_del_all     = "全フレームから均一に削除";
		private string m_desc_add_count   = "追加フレーム数";
		private string m_desc_del_count   = "削除フレーム数";

		public FrameCountDlg(uint current_frame_count) {
			InitializeComponent();
			m_frame_count = current_frame_count;

			// Default position type, returned by GetValues if the dialog is cancelled before any
			// classification.
			m_add_pos_type = ADD_POS_TYPE_ALL_FRAME;
		}

		void OnLoaded(object sender, RoutedEventArgs e) {
			// The box always starts at "0", not at the count passed to the constructor.
			idc_et_frame_count.Text = "0";

			// フレーム追加/削除 (キャラクター情報挿入/削除)
			if( idc_bt_frame_add.IsChecked == true ) {
				// 「フレームを追加」が選択されている場合
				idc_bt_frame_current.Content  = m_desc_add_current;
				idc_bt_frame_all.Content      = m_desc_add_all;
				idc_tx_additional.Text        = m_desc_add_count;
				idc_pan_cp_frame.Visibility   = Visibility.Visible;
			} else {
				// 「フレームを削除」が選択されている場合
				idc_bt_frame_current.Content  = m_desc_del_current;
				idc_bt_frame_all.Content      = m_desc_del_all;
				idc_tx_additional.Text        = m_desc_del_count;
				// Hidden rather than Collapsed, so the panel keeps its layout space when switching
				// modes.
				idc_pan_cp_frame.Visibility   = Visibility.Hidden;
			}
		}

        void OnClickOK(object sender, RoutedEventArgs e) {
			try {
				// Unparsable text gives 1, but "0" parses and is accepted as 0.
				m_frame_count = uint.Parse(idc_et_frame_count.Text);
			} catch {
				m_frame_count = 1;
			}

			// Stays false when no mode or no position is checked, so the dialog then closes as if
			// cancelled.
			bool retvar = false;
			if (idc_bt_frame_add.IsChecked == true) {
				if (idc_bt_frame_current.IsChecked == true) {
					m_add_pos_type = ADD_POS_TYPE_CURRENT_FRAME;
					retvar = true;
				} else if (idc_bt_frame_all.IsChecked == true) {
					m_add_pos_type = ADD_POS_TYPE_ALL_FRAME;
					retvar = true;
				}
			} else if (idc_bt_frame_del.IsChecked == true) {
				if (idc_bt_frame_current.IsChecked == true) {
					m_add_pos_type = ADD_POS_TYPE_REMOVE_CURRENT_FRAME;
					retvar = true;
				} else if (idc_bt_frame_all.IsChecked == true) {
					m_add_pos_type = ADD_POS_TYPE_REMOVE_ALL_FRAME;
					retvar = true;
				}
			}
			DialogResult = retvar;
			Close();
		}

        void OnClickCancel(object sender, RoutedEventArgs e) {
			DialogResult = false;
			Close();
		}

		// キー情報の取り出し
		private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
			if (e.Key == System.Windows.Input.Key.Return) {
				try {
					// The Return path repeats OnClickOK step for step.
					m_frame_count = uint.Parse(idc_et_frame_count.Text);
				} catch {
					m_frame_count = 1;
				}

				bool retvar = false;
				if (idc_bt_frame_add.IsChecked == true) {
					if (idc_bt_frame_current.IsChecked == true) {
						m_add_pos_type = ADD_POS_TYPE_CURRENT_FRAME;
						retvar = true;
					} else if (idc_bt_frame_all.IsChecked == true) {
						m_add_pos_type = ADD_POS_TYPE_ALL_FRAME;
						retvar = true;
					}
				} else if (idc_bt_frame_del.IsChecked == true) {
					if (idc_bt_frame_current.IsChecked == true) {
						m_add_pos_type = ADD_POS_TYPE_REMOVE_CURRENT_FRAME;
						retvar = true;
					} else if (idc_bt_frame_all.IsChecked == true) {
						m_add_pos_type = ADD_POS_TYPE_REMOVE_ALL_FRAME;
						retvar = true;
					}
				}
				DialogResult = retvar;
				Close();
			} else if (e.Key == System.Windows.Input.Key.Escape) {
				DialogResult = false;
				Close();
			}
		}

		/// <summary>
		/// Returns the values from the last accept; after a cancel it returns the constructor count
		/// and the type last set.
		/// </summary>
		public void GetValues(ref uint ret_frame_count, ref uint ret_add_pos_type) {
			ret_frame_count = m_frame_count;
			ret_add_pos_type = m_add_pos_type;
		}

        /// <summary>
        /// Each handler tests its own button and otherwise applies the other mode's labels, so
        /// whichever fires, the labels follow the checked mode.
        /// </summary>
        void OnClickFrameAdd(object sender, RoutedEventArgs e) {
			// フレームを追加
			if (idc_bt_frame_add.IsChecked == true) {
				idc_bt_frame_current.Content   = m_desc_add_current;
				idc_bt_frame_all.Content       = m_desc_add_all;
				idc_tx_additional.Text         = m_desc_add_count;
				idc_pan_cp_frame.Visibility    = Visibility.Visible;
			} else {
				idc_bt_frame_current.Content  = m_desc_del_current;
				idc_bt_frame_all.Content      = m_desc_del_all;
				idc_tx_additional.Text        = m_desc_del_count;
				idc_pan_cp_frame.Visibility   = Visibility.Hidden;
			}
		}

        void OnClickFrameDel(object sender, RoutedEventArgs e) {
			// フレームを削除
			if (idc_bt_frame_del.IsChecked == true) {
				idc_bt_frame_current.Content  = m_desc_del_current;
				idc_bt_frame_all.Content      = m_desc_del_all;
				idc_tx_additional.Text        = m_desc_del_count;
				idc_pan_cp_frame.Visibility   = Visibility.Hidden;
			} else {
				idc_bt_frame_current.Content   = m_desc_add_current;
				idc_bt_frame_all.Content       = m_desc_add_all;
				idc_tx_additional.Text         = m_desc_add_count;
				idc_pan_cp_frame.Visibility    = Visibility.Visible;
			}
		}
	}
}
