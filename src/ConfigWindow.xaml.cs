/*
 * Edits application-wide settings kept in Application.Current.Properties. OnLoaded unboxes each
 * key into its control, so every key must already exist with exactly the type cast here (bool,
 * uint or float). AcceptDataAndCloseDialog checks the auto-save and texture fields in order and
 * stops at the first error, showing it in red in idc_message_panel. Nothing is written back until
 * those checks pass, and then all settings are stored and the dialog closes with DialogResult
 * true. TEXTURE_MAX_SIZE_AT_GPU is only read here, as the upper bound for the texture size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RENMETEC {
	public partial class ConfigWindow : Window {
		public ConfigWindow() {
			InitializeComponent();
		}

		void OnLoaded(object sender, RoutedEventArgs e) {
			// 自動保存
			bool auto_save_enable = (bool)Application.Current.Properties["AUTO_SAVE"];
			idc_bt_auto_save_enable.IsChecked = auto_save_enable;

			uint auto_save_step = (uint)Application.Current.Properties["AUTO_SAVE_STEP"];
			uint auto_save_keep_count = (uint)Application.Current.Properties["AUTO_SAVE_KEEP_COUNT"];
			idc_et_auto_save_step.Text = auto_save_step.ToString();
			idc_et_auto_save_keepcount.Text = auto_save_keep_count.ToString();

			// テクスチャ
			uint texture_size = (uint)Application.Current.Properties["TEXTURE_MAX_SIZE"];
			uint texture_size_at_gpu = (uint)Application.Current.Properties["TEXTURE_MAX_SIZE_AT_GPU"];

			// サウンド
			idc_slider_volume.Value = (float)Application.Current.Properties["SOUND_VOLUME"];
			uint sound_channel_count = (uint)Application.Current.Properties["SOUND_CHANNEL_COUNT"];
			idc_et_sound_channel_count.Text = sound_channel_count.ToString();

			// その他情報パネル初期化
			idc_bt_image_color_write_hex.IsChecked = (bool)Application.Current.Properties["IMAGE_COLOR_WRITE_HEX"];
			idc_verbose_log.IsChecked = (bool)Application.Current.Properties["VERBOSE_LOG"];
			idc_bt_ignore_numbered_png.IsChecked = (bool)Application.Current.Properties["IGNORE_NUMBERED_PNG"];

			// 自動保存の許可の有無に応じて各設定を有効/無効
			bool enable_auto_save_setting = idc_bt_auto_save_enable.IsChecked == true;
			EnableAutoSaveSetting(enable_auto_save_setting);

			idc_et_texture_size.Text = texture_size.ToString();
			// The GPU limit is inserted into the help text so the user sees the largest size that
			// will be accepted.
			idc_tx_max_size_desc.Text = "指定可能な最大イメージサイズは";
			idc_tx_max_size_desc.Text += texture_size_at_gpu.ToString();
			idc_tx_max_size_desc.Text += "です。このサイズはGPU性能によって制限されます。値は2の累乗数である必要があり、変更した値は再起動後に有効になります。";
		}

		void OnClosed(object sender, EventArgs e) {
		}

		// OKボタンがクリックされた
		void OnClickOK(object sender, RoutedEventArgs e) {
			AcceptDataAndCloseDialog();
		}

		// 各パラメータを検査・保存してダイアログを閉じる
		void AcceptDataAndCloseDialog() {
			bool is_ok = true;

			// 自動保存パネルを解釈
			uint auto_save_step = 10;
			try {
				auto_save_step = uint.Parse(idc_et_auto_save_step.Text);
			} catch {
				is_ok = false;
			}
			if (is_ok == false) {
				idc_message_panel.Text = "保存間隔の設定値が異常です";
				idc_message_panel.Foreground = Brushes.Red;
				return;
			}

			uint auto_save_keep_count = 10;
			try {
				auto_save_keep_count = uint.Parse(idc_et_auto_save_keepcount.Text);
			} catch {
				is_ok = false;
			}
			if (is_ok == false) {
				idc_message_panel.Text = "保存数の設定値が異常です";
				idc_message_panel.Foreground = Brushes.Red;
				return;
			}

			// テクスチャパネルを解釈
			uint max_texture_size = 1024;
			try {
				max_texture_size = uint.Parse(idc_et_texture_size.Text);
			} catch {
				// After a parse failure max_texture_size keeps 1024, but is_ok is already false,
				// so the check below still rejects it.
				is_ok = false;
			}
			// For a uint this only catches 0, which the power-of-two test below would otherwise
			// accept, since 0 & (0-1) wraps to 0 & uint.MaxValue = 0.
			if (max_texture_size <= 0) {
				is_ok = false;
			} else {
				// 2の累乗数かどうか
				if ((max_texture_size & (max_texture_size - 1)) != 0) {
					is_ok = false;
				}
			}
			uint max_texture_size_at_gpu = (uint)Application.Current.Properties["TEXTURE_MAX_SIZE_AT_GPU"];
			// For example, with a GPU limit of 8192, a value of 16384 is rejected even though it
			// is a power of two.
			if (max_texture_size_at_gpu < max_texture_size || is_ok == false) {
				idc_message_panel.Text = "イメージサイズが不正、または大き過ぎます。";
				idc_message_panel.Foreground = Brushes.Red;
				return;
			}

			// 各パラメータを保存
			Application.Current.Properties["AUTO_SAVE"]                 = idc_bt_auto_save_enable.IsChecked == true;
			Application.Current.Properties["AUTO_SAVE_STEP"]            = auto_save_step;
			Application.Current.Properties["AUTO_SAVE_KEEP_COUNT"]      = auto_save_keep_count;
			Application.Current.Properties["TEXTURE_MAX_SIZE"]          = max_texture_size;
			Application.Current.Properties["IMAGE_COLOR_WRITE_HEX"]     = idc_bt_image_color_write_hex.IsChecked;
			Application.Current.Properties["VERBOSE_LOG"]              = idc_verbose_log.IsChecked;
			// Cast to float so the (float) unbox in OnLoaded matches the stored type.
			Application.Current.Properties["SOUND_VOLUME"]              = (float)idc_slider_volume.Value;

			// The channel count never blocks closing: bad text becomes 1 and the value is clamped
			// to 1–255, so "0" gives 1, "300" gives 255 and "abc" gives 1.
			uint sound_channel_count = 1u;
			try {
				sound_channel_count = uint.Parse(idc_et_sound_channel_count.Text);
			} catch {
				sound_channel_count = 1;
			}
			if( sound_channel_count < 1 ) {
				sound_channel_count = 1;
			}
			if( sound_channel_count > 255 ) {
				sound_channel_count = 255;
			}
			Application.Current.Properties["SOUND_CHANNEL_COUNT"] = sound_channel_count;

			Application.Current.Properties["IGNORE_NUMBERED_PNG"]      = idc_bt_ignore_numbered_png.IsChecked;

			// ダイアログ閉じる
			DialogResult = true;
			Close();
		}

		void OnClickCancel(object sender, RoutedEventArgs e) {
			DialogResult = false;
			Close();
		}

		void OnClickAutoSaveEnable(object sender, RoutedEventArgs e) {
			bool is_enable_auto_save = idc_bt_auto_save_enable.IsChecked == true;
			EnableAutoSaveSetting(is_enable_auto_save);
		}

		void EnableAutoSaveSetting(bool is_enable) {
			// Labels are dimmed to half opacity instead of disabled, while the two text boxes are
			// disabled outright.
			float opa = is_enable ? (float)1.0 : (float)0.5;
			idc_tx_step01.Opacity = opa;
			idc_tx_step02.Opacity = opa;
			idc_tx_step03.Opacity = opa;
			idc_et_auto_save_keepcount.IsEnabled = is_enable;
			idc_et_auto_save_step.IsEnabled = is_enable;
		}

		// キー情報の取り出し
		private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
			App app_instance = (App)Application.Current.Properties["APP_INSTANCE"];
			switch (e.Key) {
				case System.Windows.Input.Key.Return: {
					AcceptDataAndCloseDialog();
					break;
				}
				case System.Windows.Input.Key.Escape: {
					DialogResult = false;
					Close();
					break;
				}
			}
		}

		/// <summary>
		/// Left empty because the checkbox state is only read when the settings are accepted.
		/// </summary>
		private void OnClickImageColorWriteHex(object sender, RoutedEventArgs e) {
		}

		private void OnClickVerbose(object sender, RoutedEventArgs e) {
		}

		private void OnClickIgnoreNumberedPng(object sender, RoutedEventArgs e) {
		}
	}
}
