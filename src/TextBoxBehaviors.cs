/*
 * Attached boolean properties turn a WPF TextBox into a restricted numeric field in integer,
 * float, angle, reciprocal or hexadecimal mode. Setting a property runs its change callback, which
 * detaches the mode's handlers and, when the new value is true, reattaches them: a KeyDown filter
 * that swallows keys outside the mode's list, a TextChanged handler that normalizes the text, and
 * a select-all handler for focus and mouse events. The text handlers write back to Text, so each
 * assignment raises TextChanged again and the handler runs on its own output.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RENMETEC
{
	public class TextBoxBehaviors
	{
		// 整数値入力制限！
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static bool GetIsDecNumeric(DependencyObject obj)
		{
			// The metadata default is false, so a box that never set the property reads false.
			return (bool) obj.GetValue(IsDecNumericProperty);
		}
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static void SetIsDecNumeric(DependencyObject obj, bool value)
		{
			obj.SetValue(IsDecNumericProperty, value);
		}

		/// <summary>
		/// The callback attaches behavior only when the target is a TextBox; any other object just
		/// stores the value.
		/// </summary>
		public static readonly DependencyProperty IsDecNumericProperty =
		DependencyProperty.RegisterAttached("IsDecNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false,
			delegate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
			{
				TextBox tb = obj as TextBox;
				if (tb != null)
				{
					// いったんリスナーをはずす
					tb.KeyDown -= IsDecNumeric_KeyDown;
					// Removing handlers that were never added does nothing, and removing them
					// first keeps a repeated set to true from subscribing the same handlers twice.
					tb.TextChanged -= IsHexNumeric_TextChanged;
					tb.GotFocus -= IsDecNumeric_GotFocus;
					tb.GotKeyboardFocus -= IsDecNumeric_GotFocus;
					tb.MouseDown -= IsDecNumeric_GotFocus;
					tb.MouseUp -= IsDecNumeric_GotFocus;

					// あらためてリスナーに追加する
					if( (bool)e.NewValue == true)
					{
						tb.KeyDown += IsDecNumeric_KeyDown;
						// Integer mode reuses the hex text handler, so clearing the box refills it
						// with "0", not "0.0".
						tb.TextChanged += IsHexNumeric_TextChanged;
						// One select-all handler serves four events, because its RoutedEventArgs
						// parameter also accepts the keyboard-focus and mouse-button argument
						// types.
						tb.GotFocus += IsDecNumeric_GotFocus;
						tb.GotKeyboardFocus += IsDecNumeric_GotFocus;
						tb.MouseDown += IsDecNumeric_GotFocus;
						tb.MouseUp += IsDecNumeric_GotFocus;
					}
				}
			}));

		/// <summary>
		/// Passes digits from the top row and the numeric keypad, minus, and the commit and edit
		/// keys. Every other key, including arrows, Space and letters, is marked handled. Only the
		/// Key value is checked, so modifiers such as Shift are not looked at.
		/// </summary>
		static void IsDecNumeric_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				// 入力制限処理
				if (System.Windows.Input.Key.D0 <= e.Key && e.Key <= System.Windows.Input.Key.D9
					|| System.Windows.Input.Key.NumPad0 <= e.Key && e.Key <= System.Windows.Input.Key.NumPad9
					|| System.Windows.Input.Key.Return == e.Key
					|| System.Windows.Input.Key.Escape == e.Key
					|| System.Windows.Input.Key.OemMinus == e.Key
					|| System.Windows.Input.Key.Delete == e.Key
					|| System.Windows.Input.Key.Back == e.Key
					|| System.Windows.Input.Key.Tab == e.Key)
				{
					// コントロールで処理
					e.Handled = false;
				}
				else
				{
					// TextBoxのProcessに処理はさせない
					e.Handled = true;
				}
			}
		}

		// 小数点数値入力制限！
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static bool GetIsFloatNumeric(DependencyObject obj)
		{
			return (bool) obj.GetValue(IsFloatNumericProperty);
		}
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static void SetIsFloatNumeric(DependencyObject obj, bool value)
		{
			obj.SetValue(IsFloatNumericProperty, value);
		}

		public static readonly DependencyProperty IsFloatNumericProperty =
		DependencyProperty.RegisterAttached("IsFloatNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false,
			delegate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
			{
				TextBox tb = obj as TextBox;
				if (tb != null)
				{
					// いったんリスナーをはずす
					tb.KeyDown -= IsFloatNumeric_KeyDown;
					tb.TextChanged -= IsFloatNumeric_TextChanged;
					tb.GotFocus -= IsDecNumeric_GotFocus;
					tb.GotKeyboardFocus -= IsDecNumeric_GotFocus;
					tb.MouseDown -= IsDecNumeric_GotFocus;
					tb.MouseUp -= IsDecNumeric_GotFocus;

					// あらためてリスナーに追加する
					if( (bool)e.NewValue == true)
					{
						tb.KeyDown += IsFloatNumeric_KeyDown;
						tb.TextChanged += IsFloatNumeric_TextChanged;
						tb.GotFocus += IsDecNumeric_GotFocus;
						tb.GotKeyboardFocus += IsDecNumeric_GotFocus;
						tb.MouseDown += IsDecNumeric_GotFocus;
						tb.MouseUp += IsDecNumeric_GotFocus;
					}
				}
			}));

		/// <summary>
		/// Same list as the integer filter, plus OemPeriod for the decimal point.
		/// </summary>
		static void IsFloatNumeric_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				// 入力制限処理
				if (System.Windows.Input.Key.D0 <= e.Key && e.Key <= System.Windows.Input.Key.D9
					|| System.Windows.Input.Key.NumPad0 <= e.Key && e.Key <= System.Windows.Input.Key.NumPad9
					|| System.Windows.Input.Key.Return == e.Key
					|| System.Windows.Input.Key.Escape == e.Key
					|| System.Windows.Input.Key.Delete == e.Key
					|| System.Windows.Input.Key.Back == e.Key
					|| System.Windows.Input.Key.Tab == e.Key
					|| System.Windows.Input.Key.OemPeriod == e.Key
					|| System.Windows.Input.Key.OemMinus == e.Key
				)
				{
					// コントロールで処理
					e.Handled = false;
				}
				else
				{
					// TextBoxのProcessに処理はさせない
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Runs after every edit. An empty box becomes "0.0", and when there is more than one '.',
		/// only the first is kept, so "1.2.3" becomes "1.23".
		/// </summary>
		static void IsFloatNumeric_TextChanged( object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				if( string.IsNullOrEmpty(tb.Text) == true)
				{
					// Assigning Text raises TextChanged again. The nested call sees "0.0" with one
					// dot and changes nothing, which ends the recursion.
					tb.Text = "0.0";
				}

				// '.'が２つ以上あったらおかしな値になるので
				int newCnt = 0;
				foreach( char c in tb.Text){
					if( c == '.'){
						newCnt++;
					}
				}
				// Text is rebuilt only when it has two or more dots, so text with zero or one dot
				// is never rewritten and raises no further TextChanged.
				if( newCnt > 1){	// ２つ以上あったら
					string srcText = "";
					newCnt = 0;
					foreach( char c in tb.Text){
						if( c == '.'){
							newCnt++;
							if( newCnt == 1){	// 最初だけ
								srcText = srcText + c;
							}
						}
						else{
							srcText = srcText + c;
						}
					}
					// The nested TextChanged from this assignment finds a single dot and stops.
					tb.Text = srcText;
				}
			}
		}

		// Angle用小数点数値入力制限！
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static bool GetIsAngleNumeric(DependencyObject obj)
		{
			return (bool) obj.GetValue(IsAngleNumericProperty);
		}
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static void SetIsAngleNumeric(DependencyObject obj, bool value)
		{
			obj.SetValue(IsAngleNumericProperty, value);
		}

		public static readonly DependencyProperty IsAngleNumericProperty =
		DependencyProperty.RegisterAttached("IsAngleNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false,
			delegate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
			{
				TextBox tb = obj as TextBox;
				if (tb != null)
				{
					// いったんリスナーをはずす
					tb.KeyDown -= IsAngleNumeric_KeyDown;
					tb.TextChanged -= IsAngleNumeric_TextChanged;
					tb.GotFocus -= IsDecNumeric_GotFocus;
					tb.GotKeyboardFocus -= IsDecNumeric_GotFocus;
					tb.MouseDown -= IsDecNumeric_GotFocus;
					tb.MouseUp -= IsDecNumeric_GotFocus;

					// あらためてリスナーに追加する
					if( (bool)e.NewValue == true)
					{
						tb.KeyDown += IsAngleNumeric_KeyDown;
						tb.TextChanged += IsAngleNumeric_TextChanged;
						tb.GotFocus += IsDecNumeric_GotFocus;
						tb.GotKeyboardFocus += IsDecNumeric_GotFocus;
						tb.MouseDown += IsDecNumeric_GotFocus;
						tb.MouseUp += IsDecNumeric_GotFocus;
					}
				}
			}));

		/// <summary>
		/// Adds P and D to the float list, so a number can be given as a multiple of pi or in
		/// degrees. Both letter cases arrive as the same Key, so Shift does not matter here.
		/// </summary>
		static void IsAngleNumeric_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				// 入力制限処理
				if (System.Windows.Input.Key.D0 <= e.Key && e.Key <= System.Windows.Input.Key.D9
					|| System.Windows.Input.Key.NumPad0 <= e.Key && e.Key <= System.Windows.Input.Key.NumPad9
					|| System.Windows.Input.Key.Return == e.Key
					|| System.Windows.Input.Key.Escape == e.Key
					|| System.Windows.Input.Key.Delete == e.Key
					|| System.Windows.Input.Key.Back == e.Key
					|| System.Windows.Input.Key.Tab == e.Key
					|| System.Windows.Input.Key.OemPeriod == e.Key
					|| System.Windows.Input.Key.OemMinus == e.Key
					|| System.Windows.Input.Key.P == e.Key
					|| System.Windows.Input.Key.D == e.Key
				)
				{
					// コントロールで処理
					e.Handled = false;
				}
				else
				{
					// TextBoxのProcessに処理はさせない
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Applies the float cleanup, then strips every p/P and d/D and converts the remaining
		/// number to radians.
		/// </summary>
		static void IsAngleNumeric_TextChanged( object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				if( string.IsNullOrEmpty(tb.Text) == true)
				{
					tb.Text = "0.0";
				}

				// '.'が２つ以上あったらおかしな値になるので
				int newCnt = 0;
				foreach( char c in tb.Text){
					if( c == '.'){
						newCnt++;
					}
				}
				if( newCnt > 1){	// ２つ以上あったら
					string srcText = "";
					newCnt = 0;
					foreach( char c in tb.Text){
						if( c == '.'){
							newCnt++;
							if( newCnt == 1){	// 最初だけ
								srcText = srcText + c;
							}
						}
						else{
							srcText = srcText + c;
						}
					}
					tb.Text = srcText;
				}

				// 度/PIの数値が含まれていれば、最後に変換する
				bool dPi = false;
				bool dDeg = false;
				string pureText = "";
				// A letter anywhere in the text counts, not only at the end, so "p0.5" and "0.5p"
				// both set dPi.
				foreach( char c in	tb.Text){
					if( c == 'p' || c == 'P'){
						dPi = true;
					}
					else if( c == 'd' || c == 'D'){
						dDeg = true;
					}
					else{
						pureText = pureText + c;
					}
				}
				// This assignment can raise a nested TextChanged on the letter-free text. That
				// call finds nothing to convert, and the outer call then goes on to the
				// conversions below.
				tb.Text = pureText;

				// Example: "0.5p" parses as 0.5 and becomes 0.5 × π ≈ 1.5708, written with twelve
				// decimals. If parsing fails, the stripped text stays as it is.
				if( dPi == true){
					float result = 0.0f;
					bool error = false;
					try{
						// float.Parse reads the text with the current culture's number format.
						result = float.Parse(tb.Text);
					}
					catch( System.Exception){
						error = true;
					}
					if( error == false){
						result = result * (float)System.Math.PI;
						// The formatted number has no letters, so the nested TextChanged from this
						// assignment leaves it unchanged.
						tb.Text = result.ToString("F12");
					}
				}
				// Example: "90d" gives 90 / 360 × 2π ≈ 1.5708. When both letters were present,
				// this step parses the pi-multiplied text, so both scalings apply.
				if( dDeg == true){
					float result = 0.0f;
					bool error = false;
					try{
						result = float.Parse(tb.Text);
					}
					catch( System.Exception){
						error = true;
					}
					if( error == false){
						result = result / 360.0f * (2 * (float)System.Math.PI);
						tb.Text = result.ToString("F12");
					}
				}
			}
		}

		// 逆数値計算用小数点数値入力制限！
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static bool GetIsRevFloatNumeric(DependencyObject obj)
		{
			return (bool) obj.GetValue(IsRevFloatNumericProperty);
		}
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static void SetIsRevFloatNumeric(DependencyObject obj, bool value)
		{
			obj.SetValue(IsRevFloatNumericProperty, value);
		}

		public static readonly DependencyProperty IsRevFloatNumericProperty =
		DependencyProperty.RegisterAttached("IsRevFloatNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false,
			delegate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
			{
				TextBox tb = obj as TextBox;
				if (tb != null)
				{
					// いったんリスナーをはずす
					tb.KeyDown -= IsRevFloatNumeric_KeyDown;
					tb.TextChanged -= IsRevFloatNumeric_TextChanged;
					tb.GotFocus -= IsDecNumeric_GotFocus;
					tb.GotKeyboardFocus -= IsDecNumeric_GotFocus;
					tb.MouseDown -= IsDecNumeric_GotFocus;
					tb.MouseUp -= IsDecNumeric_GotFocus;

					// あらためてリスナーに追加する
					if( (bool)e.NewValue == true)
					{
						tb.KeyDown += IsRevFloatNumeric_KeyDown;
						tb.TextChanged += IsRevFloatNumeric_TextChanged;
						tb.GotFocus += IsDecNumeric_GotFocus;
						tb.GotKeyboardFocus += IsDecNumeric_GotFocus;
						tb.MouseDown += IsDecNumeric_GotFocus;
						tb.MouseUp += IsDecNumeric_GotFocus;
					}
				}
			}));

		/// <summary>
		/// Same list as the float filter, plus R, which marks a value to be inverted.
		/// </summary>
		static void IsRevFloatNumeric_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				// 入力制限処理
				if (System.Windows.Input.Key.D0 <= e.Key && e.Key <= System.Windows.Input.Key.D9
					|| System.Windows.Input.Key.NumPad0 <= e.Key && e.Key <= System.Windows.Input.Key.NumPad9
					|| System.Windows.Input.Key.Return == e.Key
					|| System.Windows.Input.Key.Escape == e.Key
					|| System.Windows.Input.Key.Delete == e.Key
					|| System.Windows.Input.Key.Back == e.Key
					|| System.Windows.Input.Key.Tab == e.Key
					|| System.Windows.Input.Key.OemPeriod == e.Key
					|| System.Windows.Input.Key.OemMinus == e.Key
					|| System.Windows.Input.Key.R == e.Key
				)
				{
					// コントロールで処理
					e.Handled = false;
				}
				else
				{
					// TextBoxのProcessに処理はさせない
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Applies the float cleanup, then strips r/R and, if one was present, replaces the number
		/// with its reciprocal.
		/// </summary>
		static void IsRevFloatNumeric_TextChanged( object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				if( string.IsNullOrEmpty(tb.Text) == true)
				{
					tb.Text = "0.0";
				}

				// '.'が２つ以上あったらおかしな値になるので
				int newCnt = 0;
				foreach( char c in tb.Text){
					if( c == '.'){
						newCnt++;
					}
				}
				if( newCnt > 1){	// ２つ以上あったら
					string srcText = "";
					newCnt = 0;
					foreach( char c in tb.Text){
						if( c == '.'){
							newCnt++;
							if( newCnt == 1){	// 最初だけ
								srcText = srcText + c;
							}
						}
						else{
							srcText = srcText + c;
						}
					}
					tb.Text = srcText;
				}

				// r の数値が含まれていれば、最後に変換する
				bool dRev = false;
				string pureText = "";
				foreach( char c in	tb.Text){
					if( c == 'r' || c == 'R'){
						dRev = true;
					}
					else{
						pureText = pureText + c;
					}
				}
				// Trace for "r" alone: the stripped text is empty, so the nested call refills it
				// with "0.0". The outer call then parses 0, which is not positive, and writes
				// "0.000000000000".
				tb.Text = pureText;

				if( dRev == true){
					float result = 0.0f;
					bool error = false;
					try{
						result = float.Parse(tb.Text);
					}
					catch( System.Exception){
						error = true;
					}
					if( error == false){
						// Example: "4r" becomes "0.250000000000". Zero or a negative value, such
						// as "-2r", becomes zero.
						if( result > 0){
							result = 1.0f / result;
						}
						else{
							result = 0;
						}
						tb.Text = result.ToString("F12");
					}
				}
			}
		}

		// 16進数値入力制限！
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static bool GetIsHexNumeric(DependencyObject obj)
		{
			return (bool) obj.GetValue(IsHexNumericProperty);
		}
		[AttachedPropertyBrowsableForType(typeof(TextBox))]
		public static void SetIsHexNumeric(DependencyObject obj, bool value)
		{
			obj.SetValue(IsHexNumericProperty, value);
		}

		public static readonly DependencyProperty IsHexNumericProperty =
		DependencyProperty.RegisterAttached("IsHexNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false,
			delegate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
			{
				TextBox tb = obj as TextBox;
				if (tb != null)
				{
					// いったんリスナーをはずす
					tb.KeyDown -= IsHexNumeric_KeyDown;
					tb.TextChanged -= IsHexNumeric_TextChanged;
					tb.GotFocus -= IsDecNumeric_GotFocus;
					tb.GotKeyboardFocus -= IsDecNumeric_GotFocus;
					tb.MouseDown -= IsDecNumeric_GotFocus;
					tb.MouseUp -= IsDecNumeric_GotFocus;

					// あらためてリスナーに追加する
					if( (bool)e.NewValue == true)
					{
						tb.KeyDown += IsHexNumeric_KeyDown;
						tb.TextChanged += IsHexNumeric_TextChanged;
						tb.GotFocus += IsDecNumeric_GotFocus;
						tb.GotKeyboardFocus += IsDecNumeric_GotFocus;
						tb.MouseDown += IsDecNumeric_GotFocus;
						tb.MouseUp += IsDecNumeric_GotFocus;
					}
				}
			}));

		/// <summary>
		/// The letters are accepted as the range Key.A to Key.F, which works because those six Key
		/// values are consecutive. The period and minus keys are not accepted in this mode.
		/// </summary>
		static void IsHexNumeric_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				// 入力制限処理
				if (System.Windows.Input.Key.D0 <= e.Key && e.Key <= System.Windows.Input.Key.D9
					|| System.Windows.Input.Key.NumPad0 <= e.Key && e.Key <= System.Windows.Input.Key.NumPad9
					|| System.Windows.Input.Key.Return == e.Key
					|| System.Windows.Input.Key.Escape == e.Key
					|| System.Windows.Input.Key.Delete == e.Key
					|| System.Windows.Input.Key.Back == e.Key
					|| System.Windows.Input.Key.Tab == e.Key
					|| System.Windows.Input.Key.A <= e.Key && e.Key <= System.Windows.Input.Key.F // A B C D E F
				)
				{
					// コントロールで処理
					e.Handled = false;
				}
				else
				{
					// TextBoxのProcessに処理はさせない
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// The only normalization is refilling an empty box with "0". The content itself is not
		/// checked here.
		/// </summary>
		static void IsHexNumeric_TextChanged( object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				if( string.IsNullOrEmpty(tb.Text) == true)
				{
					tb.Text = "0";
				}
			}
		}

		// テキストボックスにfocusが行ったら全選択状態にする
		static void IsDecNumeric_GotFocus( object sender, RoutedEventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				// Selecting everything on focus and on each mouse press and release lets a newly
				// typed value replace the old one.
				tb.SelectAll();
			}
		}
	}
}
