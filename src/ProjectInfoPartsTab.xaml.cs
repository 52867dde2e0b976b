/*
 * Collects bone, IK and metadata values from this tab's controls and passes them to the App
 * object's Send__ methods. Each apply path builds a fresh SELECT_BONE_INFO and fills only its own
 * group of fields. Unparsable numbers become 0 and checkboxes become 0/1 flags before the matching
 * Send__ call. Buttons and the Return key share the same builder methods, while Escape calls
 * Send__RequestInformAppDAta instead of sending fields. Every handler fetches the App from
 * Application.Current.Properties["APP_INSTANCE"], so it must be stored there before any event
 * fires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GMCMTI;
using System.Windows.Automation.Peers;
using System.Globalization;

namespace RENMETEC
{
	/// <summary>
	/// ProjectInfoPartsTab.xaml の相互作用ロジック
	/// </summary>
	public partial class ProjectInfoPartsTab : UserControl
	{
		public ProjectInfoPartsTab()
		{
			InitializeComponent();
		}

		#region パーツの名前を反映
		/// <summary>
		/// Opens a modal StringInput over the project window, offset 32 px right and down from its
		/// top-left corner and pre-filled with the text of SetPartsName_Button_Edit; the name is
		/// sent only when DialogResult is true, so cancel or close (false or null) sends nothing.
		/// </summary>
		private void SetPartsName( Object sender, RoutedEventArgs e )
		{
			App app = (App) Application.Current.Properties["APP_INSTANCE"];
			ProjectInfoWindow window = app.refProjectInfoWindow;

			StringInput input = new StringInput() ;
			input.Initialize( window , "新しいパーツ名を入力してください。（半角英数、記号のみ）" , "パーツ名変更" , this.SetPartsName_Button_Edit.Text , window.Left+32 , window.Top+32);
			input.ShowDialog() ;
			if( input.DialogResult == true )
			{
				app.Send__SetPartsName( input.GetValue() ) ;
			}
		}
		#endregion

		#region パーツの親を設定
		/// <summary>
		/// Takes no input from this tab's controls; the request is sent with no arguments.
		/// </summary>
		private void SetPartsParent( Object sender, RoutedEventArgs e )
		{
			App app = (App) Application.Current.Properties["APP_INSTANCE"];
			app.Send__SetPartsParent() ;
		}
		#endregion

		#region 骨情報の反映
		private void SetPartsBoneInfo( Object sender, RoutedEventArgs e )
		{
			this.__SelectBoneTypeChanged();
		}
		/// <summary>
		/// Builds the bone-parameter packet from the transform boxes, the unit radio buttons and
		/// the flag checkboxes; IK and metadata values are not set here, so this send carries only
		/// this group.
		/// </summary>
		private void __SelectBoneTypeChanged()
		{

			App app = (App) Application.Current.Properties["APP_INSTANCE"];

			SELECT_BONE_INFO info = new SELECT_BONE_INFO();
			info.aMetaData_IntParams = new int[8];
			info.afMetaData_FloatParams = new float[8];

			// float.Parse uses the current culture; empty or malformed text falls back to 0, so a
			// blank box sends 0.
			try { info.fMoveX = float.Parse( this.TransMove_TextBoxX.Text ); }catch{ info.fMoveX = 0; }
			try { info.fMoveY = float.Parse( this.TransMove_TextBoxY.Text ); }catch{ info.fMoveY = 0; }
			try { info.fRotation = float.Parse( this.TransRotate_TextBox.Text ); }catch{ info.fRotation = 0; }
			try { info.fBoneLength = float.Parse( this.TransBoneLength_TextBox.Text ); }catch{ info.fBoneLength = 0; }

			// BoneWidth stays 2 if no unit radio button is checked, the same as RadioUnit02; the
			// buttons map RadioUnitNone01 to 0, RadioUnit01 to 1, RadioUnit02 to 2 and RadioUnit03
			// to 3.
			info.BoneWidth = 2;//デフォルト
			if( this.RadioUnitNone01.IsChecked == true ){ info.BoneWidth = 0 ; }//M
			else if( this.RadioUnit01.IsChecked == true ){ info.BoneWidth = 1 ; }//S
			else if( this.RadioUnit02.IsChecked == true ){ info.BoneWidth = 2 ; }//Ex
			else if( this.RadioUnit03.IsChecked == true ){ info.BoneWidth = 3 ; }//XS

			// Flags are sent as uint 1 or 0; an indeterminate (null) IsChecked counts as 0 because
			// only == true sets the flag.
			info.bFloatBone = ( uint ) (( this.SetBoneType_Float_RadioButton.IsChecked == true )?0x00000001:0x00000000);

			info.bCollisionEnable_Parts = ( uint )(( this.CollisionEnable_Parts_CheckBox.IsChecked == true )?0x00000001:0x00000000);
			info.bCollisionEnable_KeyframeParts = ( uint )(( this.CollisionEnable_KeyframeParts_CheckBox.IsChecked == true )?0x00000001:0x00000000);
			info.bDisableKeyFrame = ( uint )(( this.DisableKeyframe_CheckBox.IsChecked == true )?0x00000001:0x00000000);

			app.Send__SetPartsBoneParams( info ) ;
		}
		#endregion

		#region IKパラメータの反映
		private void SetIKInfo( Object sender, RoutedEventArgs e )
		{
			this.__SetIKInfo();
		}
		/// <summary>
		/// Same pattern for the IK group: the two angle limits, the two length limits and the
		/// weight are parsed with 0 as fallback, plus three checkbox flags, while bone and metadata
		/// values are not set.
		/// </summary>
		private void __SetIKInfo()
		{
			App app = (App) Application.Current.Properties["APP_INSTANCE"];

			SELECT_BONE_INFO info = new SELECT_BONE_INFO();
			info.aMetaData_IntParams = new int[8];
			info.afMetaData_FloatParams = new float[8];

			try { info.fIKLimitRotateP = float.Parse( this.IKLimitAngleP_TextBox.Text ); }catch{ info.fIKLimitRotateP = 0; }
			try { info.fIKLimitRotateM = float.Parse( this.IKLimitAngleM_TextBox.Text ); }catch{ info.fIKLimitRotateM = 0; }
			try { info.fIKLimitBoneLengthMax = float.Parse( this.IKVariableLengthMax_TextBox.Text ); }catch{ info.fIKLimitBoneLengthMax = 0; }
			try { info.fIKLimitBoneLengthMin = float.Parse( this.IKVariableLengthMin_TextBox.Text ); }catch{ info.fIKLimitBoneLengthMin = 0; }
			try { info.fIKWeight = float.Parse( this.IKWeight_TextBox.Text ); }catch{ info.fIKWeight = 0; }

			info.bIKEnable = ( uint )(( this.UseIK_CheckBox.IsChecked == true )?0x00000001:0x00000000);
			info.bIKLimitBoneRotate = ( uint )(( this.IKLimitAngle_CheckBox.IsChecked == true )?0x00000001:0x00000000);
			info.bIKVariableBoneLength = ( uint )(( this.IKVariableLength_CheckBox.IsChecked == true )?0x00000001:0x00000000);

			app.Send__SetPartsIKParams( info ) ;
		}
		#endregion


		#region パーツメタデータ
		/// <summary>
		/// Return re-sends the bone parameters through __SelectBoneTypeChanged, the same path as
		/// the bone apply button. Escape calls Send__RequestInformAppDAta(true, false) without
		/// sending any field. Other keys pass through untouched.
		/// </summary>
		private void SetPartsBoneMetaData_Key( Object sender, KeyEventArgs e )
		{
			App app = ( App ) Application.Current.Properties["APP_INSTANCE"] ;

			if( e.Key == Key.Return )
			{
				this.__SelectBoneTypeChanged();
				return;
			}
			else if( e.Key == Key.Escape )
			{
				app.Send__RequestInformAppDAta( true , false );
				return;
			}
		}
		private void SetPartsBoneMetaData( Object sender, RoutedEventArgs e )
		{
			this.__SetPartsBoneMetaData();
		}
		private void __SetPartsBoneMetaData()
		{
			App app = (App) Application.Current.Properties["APP_INSTANCE"];

			ProjectInfoWindow window = app.refProjectInfoWindow;

			SELECT_BONE_INFO info = new SELECT_BONE_INFO();
			info.aMetaData_IntParams = new int[8];
			info.afMetaData_FloatParams = new float[8];

			// IsChecked.Value throws if the hex checkbox is indeterminate, so it must be checked
			// or unchecked here; the one setting applies to all eight int boxes.
			Boolean isIntParamsHEX = window.m_Check_HexMode.IsChecked.Value ;
			// HexNumber accepts bare hex digits only, with no 0x prefix or sign: "1F" gives 31,
			// "FFFFFFFF" gives -1, and "0x1F" fails and becomes 0.
			NumberStyles aIntParamsNumberStyle = ( isIntParamsHEX )?NumberStyles.HexNumber:NumberStyles.Integer;

			// Any parse failure, including values past Int32 range such as decimal 2147483648,
			// stores 0 in that slot.
			try{ info.aMetaData_IntParams[0] = Int32.Parse( this.MetaData_IntParams0.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[0] = 0 ; }
			try{ info.aMetaData_IntParams[1] = Int32.Parse( this.MetaData_IntParams1.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[1] = 0 ; }
			try{ info.aMetaData_IntParams[2] = Int32.Parse( this.MetaData_IntParams2.Text , aIntParamsNumberStyle) ; }catch{ info.aMetaData_IntParams[2] = 0 ; }
			try{ info.aMetaData_IntParams[3] = Int32.Parse( this.MetaData_IntParams3.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[3] = 0 ; }

			try{ info.aMetaData_IntParams[4] = Int32.Parse( this.MetaData_IntParams4.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[4] = 0 ; }
			try{ info.aMetaData_IntParams[5] = Int32.Parse( this.MetaData_IntParams5.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[5] = 0 ; }
			try{ info.aMetaData_IntParams[6] = Int32.Parse( this.MetaData_IntParams6.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[6] = 0 ; }
			try{ info.aMetaData_IntParams[7] = Int32.Parse( this.MetaData_IntParams7.Text , aIntParamsNumberStyle ) ; }catch{ info.aMetaData_IntParams[7] = 0 ; }
			
			try { info.afMetaData_FloatParams[0] = float.Parse( this.MetaData_FloatParams0.Text ); }catch{ info.afMetaData_FloatParams[0] = 0; }
			try { info.afMetaData_FloatParams[1] = float.Parse( this.MetaData_FloatParams1.Text ); }catch{ info.afMetaData_FloatParams[1] = 0; }
			try { info.afMetaData_FloatParams[2] = float.Parse( this.MetaData_FloatParams2.Text ); }catch{ info.afMetaData_FloatParams[2] = 0; }
			try { info.afMetaData_FloatParams[3] = float.Parse( this.MetaData_FloatParams3.Text ); }catch{ info.afMetaData_FloatParams[3] = 0; }
			
			try { info.afMetaData_FloatParams[4] = float.Parse( this.MetaData_FloatParams4.Text ); }catch{ info.afMetaData_FloatParams[4] = 0; }
			try { info.afMetaData_FloatParams[5] = float.Parse( this.MetaData_FloatParams5.Text ); }catch{ info.afMetaData_FloatParams[5] = 0; }
			try { info.afMetaData_FloatParams[6] = float.Parse( this.MetaData_FloatParams6.Text ); }catch{ info.afMetaData_FloatParams[6] = 0; }
			try { info.afMetaData_FloatParams[7] = float.Parse( this.MetaData_FloatParams7.Text ); }catch{ info.afMetaData_FloatParams[7] = 0; }

			// The string parameter is passed on as typed, with no parsing or trimming.
			info.MetaData_StringParams = this.MetaData_StringParams.Text;

			app.Send__SetPartsBoneMetaData( info ) ;
		}
		#endregion

		#region キータイプ
		/// <summary>
		/// Return applies the IK group through __SetIKInfo; Escape sends the same request as the
		/// other key handlers.
		/// </summary>
		private void SetPartsKeyParams1_Key( Object sender, KeyEventArgs e )
		{
			App app = ( App ) Application.Current.Properties["APP_INSTANCE"] ;

			if( e.Key == Key.Return )
			{
				this.__SetIKInfo();
				return;
			}
			else if( e.Key == Key.Escape )
			{
				app.Send__RequestInformAppDAta( true , false );
				return;
			}
		}
		#endregion

		#region メタデータタブのキー入力 & ヘルプ
		private void SetPartsKeyParams2_Key( Object sender, KeyEventArgs e )
		{
			App app = ( App ) Application.Current.Properties["APP_INSTANCE"] ;

			if( e.Key == Key.Return )
			{
				this.__SetPartsBoneMetaData();
				return;
			}
			else if( e.Key == Key.Escape )
			{
				app.Send__RequestInformAppDAta( true , false );
				return;
			}

			// The 17 metadata boxes: eight int boxes, eight float boxes and the string box.
			object[] metaDataBoxes = {
				this.MetaData_IntParams0 , this.MetaData_IntParams1 , this.MetaData_IntParams2 , this.MetaData_IntParams3 ,
				this.MetaData_IntParams4 , this.MetaData_IntParams5 , this.MetaData_IntParams6 , this.MetaData_IntParams7 ,
				this.MetaData_FloatParams0 , this.MetaData_FloatParams1 , this.MetaData_FloatParams2 , this.MetaData_FloatParams3 ,
				this.MetaData_FloatParams4 , this.MetaData_FloatParams5 , this.MetaData_FloatParams6 , this.MetaData_FloatParams7 ,
				this.MetaData_StringParams
			};
			// For keys other than Return and Escape, an event that came from one of these boxes is
			// marked handled, so later handlers on the route that skip handled events never see
			// it; OriginalSource is matched by reference.
			if( Array.IndexOf( metaDataBoxes , e.OriginalSource ) >= 0 )
			{
				e.Handled = true;
			}
		}

		private void ShowHelpDialog( Object sender, RoutedEventArgs e )
		{
			// Nothing opens while the tab is disabled.
			if( this.IsEnabled == false ) return;
	
			App app = ( App ) Application.Current.Properties["APP_INSTANCE"] ;
			HelpDialog s = new HelpDialog( ) ;
			// The help content is chosen by HELP_TYPE.INFO_PARTS_TAB, with the project window
			// passed alongside it.
			s.SetType( app.refProjectInfoWindow , HelpDialog.HELP_TYPE.INFO_PARTS_TAB );
			s.ShowDialog() ;
		}
		#endregion

		#region IKの値を表す２つのテキストボックスとスライダの連結 & 元に戻す
		/// <summary>
		/// Runs when the slider value changes and writes it to the text box with eight decimals in
		/// the current culture, e.g. 0.25 becomes "0.25000000"; that text change then fires
		/// IKWeight_SliderUpdate.
		/// </summary>
		private void IKWeight_TextUpdate( Object sender , RoutedPropertyChangedEventArgs<double> e )
		{
			this.IKWeight_TextBox.Text = this.IKWeightAdjustSlider.Value.ToString("F8");
		}
		/// <summary>
		/// Runs on text change and parses through Single, so only about seven significant digits
		/// survive; unparsable text moves the slider to 0, and the slider coerces the value into
		/// its Minimum to Maximum range.
		/// </summary>
		private void IKWeight_SliderUpdate( Object sender , TextChangedEventArgs e )
		{
			double v = 0;
			try{ v = Single.Parse( this.IKWeight_TextBox.Text ); }catch{ v = 0; }
			this.IKWeightAdjustSlider.Value = v;
		}
		private void IKWeight_ReverseButton( Object sender , RoutedEventArgs e )
		{
			if( this.IsEnabled == false ) return;
		}
		#endregion

	}
}
