/*
 * A modal text-entry dialog: the caller constructs it, calls Initialize with the prompt, title,
 * initial text and position, calls ShowDialog, then reads GetValue when DialogResult is true. OK
 * and Cancel return focus to the stored owner window. The static StringParse helper rewrites a
 * string by removing its first '/' and wrapping a run of characters in braces.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace RENMETEC
{
	/// <summary>
	/// StringInput.xaml の相互作用ロジック
	/// </summary>
	public partial class StringInput : System.Windows.Window
	{
		Window m_MotherWindow = null;

		public StringInput()
		{
			InitializeComponent();
		}
		public void Initialize(Window mother, String caption, String title, String initialstr, double px, double py)
		{
			if (Left < 0) Left = 0;
			if (Top < 0) Top = 0;
			m_MsgCaption.Text = caption;
			Title = title;
			m_InputValue.Text = initialstr;
			if(m_MotherWindow!=null)
			{
				if(this.Left<0)
				{
					this.Left = px;
				}
				if(this.Top<0)
				{
					this.Top = py;
				}
			}
			// The window stored here receives focus back when OK or Cancel is pressed.
			m_MotherWindow = mother;
		}

		// 初期フォーカス移動
		private void Window_ContentRendered(object sender, EventArgs e)
		{
			// The whole initial text is selected, so typing replaces it.
			m_InputValue.Focus();
			m_InputValue.SelectAll();
			if(Left<0)
			{
				Left = 0;
			}
			if (Top < 0)
			{
				Top = 0;
			}
		}

		////
		public String GetValue()
		{
			return m_InputValue.Text;
		}

		// OKボタンイベント
		private void Button_Click_OK(object sender, RoutedEventArgs e)
		{
			if (m_MotherWindow != null)
			{
				m_MotherWindow.Focus();
			}
			DialogResult = true;
		}

		// キャンセルボタンイベント
		private void Button_Clicked_Cancel(object sender, RoutedEventArgs e)
		{
			if (m_MotherWindow != null)
			{
				m_MotherWindow.Focus();
			}
			DialogResult = false;
		}

		// ウィンドウ閉鎖イベント
		private void StringInput_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Scans up to the first '/', which it removes, or up to the end of the first run of
		/// characters with codes 61 to 122, which it wraps in braces. For example, "ab c" becomes
		/// "{ab} c", and "xy" becomes "{xy}". Characters at 0x100 or above neither start nor end a
		/// run.
		/// </summary>
		static public String StringParse(String str)
		{
			int l = str.Length;
			String e = str;
			int p = 0;
			int engp = -1;
			while (p < l)
			{
				char c = str[p];
				if (c == '/')
				{	// 異常文字抽出
					e = str.Remove(p, 1);
					break;
				}
				if (((int)c) < 0x100)
				{
					if (c >= 61 && c <= 122)
					{	
						if (engp == -1)
						{
							engp = p;
						}
					}
					else
					{
						if (engp != -1)
						{
							e = str.Insert(p, "}").Insert(engp, "{");
							engp = -1;
							p += 2;
							break;
						}
					}
				}
				p++;
			}
			if (engp != -1)
			{
				// A run still open at the end is closed here, after any '/' removal.
				e = e.Insert(e.Length, "}").Insert(engp, "{");
			}
			// return
			return e;
		}
	}
}
