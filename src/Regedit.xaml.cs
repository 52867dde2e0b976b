/*
 * Modal dialog for a registration ID and code: the caller sets strRegID and strRegCode, Loaded
 * copies them into the boxes, and OK copies the boxes back and closes with DialogResult true.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.InteropServices; // Marshalを使うのに必要

using System.ComponentModel ;//TypeConvertor用
using GMCMTI;

namespace RENMETEC
{
	/// <summary>
	/// Regedit.xaml の相互作用ロジック
	/// </summary>
	public partial class Regedit : Window
	{
		public string strRegID;
		public string strRegCode;
		public Regedit()
		{
			InitializeComponent();
		}

		private void Regedit_Loaded(object sender, RoutedEventArgs e)
		{
			IDEdit.Text = strRegID;
			CodeEdit.Text = strRegCode;
		}
		private void Regedit_OK_Click(object sender, RoutedEventArgs e)
		{
			strRegID = IDEdit.Text;
			strRegCode = CodeEdit.Text;
			DialogResult = true;
			Close();
		}
		private void Regedit_Cancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}
		/// <summary>
		/// Clears only the boxes; the fields change only if OK is pressed afterwards, and Cancel
		/// leaves them as they were.
		/// </summary>
		private void Regedit_Cleardate_Click(object sender, RoutedEventArgs e)
		{
			IDEdit.Text = "";
			CodeEdit.Text = "";
		}
	}
}
