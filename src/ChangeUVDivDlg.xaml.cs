/*
 * A modal dialog that edits a horizontal and vertical division count and a horizontal and vertical
 * insert/delete position. The caller sets the four public properties before showing it, and
 * OnLoaded copies them into the text boxes. OnOK, reached from the OK button or the Return key,
 * parses and range-checks all four boxes. Only when every check passes does it close with
 * DialogResult true, so the caller can read the properties back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace RENMETEC {
	public partial class ChangeUVDivDlg : Window {
		/// <summary>
		/// Capture the division counts as shown at load; OnLoaded fills them and nothing else in
		/// this class reads them.
		/// </summary>
		private uint old_div_count_x = 0;
		private uint old_div_count_y = 0;

		private uint m_div_count_x = 0;
		public uint div_count_x {
			get => m_div_count_x;
			set { m_div_count_x = value; }
		}

		private uint m_div_count_y = 0;
		public uint div_count_y {
			get => m_div_count_y;
			set { m_div_count_y = value; }
		}

		private uint m_insert_pos_x = 0;
		public uint insert_pos_x {
			get => m_insert_pos_x;
			set { m_insert_pos_x = value; }
		}

		private uint m_insert_pos_y = 0;
		public uint insert_pos_y {
			get => m_insert_pos_y;
			set { m_insert_pos_y = value; }
		}

		public ChangeUVDivDlg() {
			InitializeComponent();
		}

		// ロード直後に呼ばれる
		void OnInitialized(object sender, EventArgs e) {
			// プロパティの初期化
			div_count_x = 0;
			div_count_y = 0;
			insert_pos_x = 0;
			insert_pos_y = 0;
			old_div_count_x = 0;
			old_div_count_y = 0;
		}

		/// <summary>
		/// Runs after the caller's property values are in place, so the boxes show what the caller
		/// assigned.
		/// </summary>
		void OnLoaded(object sender, RoutedEventArgs e) {
			// イメージの状態を表示
			idc_et_div_count_x.Text   = div_count_x.ToString();
			idc_et_div_count_y.Text   = div_count_y.ToString();
			idc_et_add_pos_x.Text     = insert_pos_x.ToString();
			idc_et_add_pos_y.Text     = insert_pos_y.ToString();

			// 旧値を保持
			old_div_count_x = div_count_x;
			old_div_count_y = div_count_y;
		}

		void OnClickOK(object sender, RoutedEventArgs e) {
			OnOK();
		}

		/// <summary>
		/// Every field is checked even after an earlier one fails, so the user gets one message per
		/// bad field before the dialog stays open. The properties are overwritten either way, so
		/// after a failed attempt they hold the parsed (or zeroed) input, not the caller's values.
		/// </summary>
		void OnOK() {
			bool is_ok = true;

			// 入力情報を取得して検査する
			// 横分割
			try {
				div_count_x = uint.Parse(idc_et_div_count_x.Text);
			} catch {
				// Empty, non-numeric, negative or too-large text falls back to 0, which then fails
				// the 2–16 check below; for example "1" or "abc" both produce the error.
				div_count_x = 0;
			}
			if (div_count_x < 2 || div_count_x > 16) {
				string szMsg = "横方向分割数が不正です。2～16の範囲で指定して下さい";
				string szTitle = "分割数エラー";
				MessageBox.Show(null, szMsg, szTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				is_ok = false;
			}

			// 縦分割
			try {
				div_count_y = uint.Parse(idc_et_div_count_y.Text);
			} catch {
				div_count_y = 0;
			}
			if (div_count_y < 2 || div_count_y > 16) {
				string szMsg = "縦方向分割数が不正です。2～16の範囲で指定して下さい";
				string szTitle = "分割数エラー";
				MessageBox.Show(null, szMsg, szTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				is_ok = false;
			}

			// 横挿入/削除位置
			try {
				insert_pos_x = uint.Parse(idc_et_add_pos_x.Text);
			} catch {
				insert_pos_x = 0;
			}
			// The limit is the division count just parsed, so a count of 4 allows positions 0–4;
			// an unparsable position becomes 0 and is always accepted.
			if (insert_pos_x < 0 || insert_pos_x > div_count_x) {
				string szMsg = "横方向挿入/削除位置不正です。0～" + div_count_x.ToString() + "の範囲で指定して下さい";
				string szTitle = "分割位置エラー";
				MessageBox.Show(null, szMsg, szTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				is_ok = false;
			}

			// 縦挿入/削除位置
			try {
				insert_pos_y = uint.Parse(idc_et_add_pos_y.Text);
			} catch {
				insert_pos_y = 0;
			}
			if (insert_pos_y < 0 || insert_pos_y > div_count_y) {
				string szMsg = "縦方向挿入/削除位置が不正です。0～" + div_count_y.ToString() + "の範囲で指定して下さい";
				string szTitle = "分割位置エラー";
				MessageBox.Show(null, szMsg, szTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				is_ok = false;
			}

			// 結果を応答
			if (is_ok) {
				DialogResult = true;
				Close();
			}
		}

		void OnClickCancel(object sender, RoutedEventArgs e) {
			OnCancel();
		}

		private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
			// Return runs the same validation as the OK button, and Escape behaves like Cancel.
			if (e.Key == System.Windows.Input.Key.Return) {
				OnOK();
			} else if (e.Key == System.Windows.Input.Key.Escape) {
				OnCancel();
			}
		}

		// キャンセル
		void OnCancel() {
			DialogResult = false;
			Close();
		}

	}

}
