using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using RENMETEC;
using System.Windows.Threading;

namespace RENMETEC
{
	//**********************************************************************
	// ユーザーインターフェースの作成やリソースの破棄が安全に行えない
	// スレッドでの処理を振り分けるクラス。
	// ユーザーインターフェース操作のスレッドから、
	// worker_threadに指示を出して処理を行わせる。
	// 現在は、描画系、リソース開放系の命令でユーザーインタフェースが
	// マルチスレッド処理になるのを防いでいます。
	//**********************************************************************
	partial class iiii
	{
		#region ユーザーインターフェース操作クラスが直呼してくる関数
		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiiijjjj ( SELECT_IMAGE_INFO imageInfo )
		{
			lock ( bn ) {
				iijjjjij request = new iijjjjij( );
				request.iiii = imageInfo;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjijiiji ( iijjjjij request )
		{
			SELECT_IMAGE_INFO imageInfo = request.iiii;
			App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
			app.Send__AllWindowLock ( true , true , false , false );

			int size = Marshal.SizeOf ( typeof ( SELECT_IMAGE_INFO ) );
			byte [ ] bytBuf = new byte [ size ];
			GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
			IntPtr pbase = gch.AddrOfPinnedObject ( );
			Marshal.StructureToPtr ( imageInfo , pbase , false );
			bi.SetPartsImageParams ( ref bytBuf , size );
			gch.Free ( );
			

			
			this.jjjijjjj ( "" , "" );


			app.Send__AllWindowLock ( false , true , false , false );
			app.Send__RequestInformAppDAta ( true , false );
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiiijjji ( SELECT_COLLISION_INFO collisionInfo )
		{
			lock ( bn ) {
				iijjjjji request = new iijjjjji( );
				request.iiii = collisionInfo;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjijiiij ( iijjjjji request )
		{
			SELECT_COLLISION_INFO collisionInfo = request.iiii;
			App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
			app.Send__AllWindowLock ( true , true , false , false );

			int size = Marshal.SizeOf ( typeof ( SELECT_COLLISION_INFO ) );
			byte [ ] bytBuf = new byte [ size ];
			GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
			IntPtr pbase = gch.AddrOfPinnedObject ( );
			Marshal.StructureToPtr ( collisionInfo , pbase , false );
			bi.SetPartsCollisionParams ( ref bytBuf , size );
			gch.Free ( );
			

			
			this.jjjijjjj ( "" , "" );


			app.Send__AllWindowLock ( false , true , false , false );
			app.Send__RequestInformAppDAta ( true , false );
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjijijj ( PARTS_TREE_TOOL_BUTTON_TYPE buttonType )
		{
			lock ( bn ) {
				iijjjjjj request = new iijjjjjj( );
				request.iiii = buttonType;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijijjii ( iijjjjjj request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
			App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
			app.Send__AllWindowLock ( true , true , false , false );


			bi.PT_ToolButton ( ( uint ) request.iiii );

			app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijiijjjj ( bool flag , String partsName)
		{
			lock ( bn ) {
				ijiiiiii request = new ijiiiiii();
				request.iiii = flag;
				request.iiij = partsName;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jiji ( ijiiiiii request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );

				String partsName = request.iiij;

				bi.AddParts ( ref partsName , request.iiii );
				bi.SelectMotionParts ( partsName );

				jjjijjjj ( "" , "" );


				app.Send__AllWindowLock ( false , true , false , false );
				app.Send__RequestInformAppDAta ( true , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjjiiij ( bool flag )
		{
			lock ( bn ) {
				ijiiiiij request = new ijiiiiij( );
				request.iiii = flag;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijjiijj ( ijiiiiij request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				bi.RemoveSelectItem ( request.iiii );

				jjjijjjj ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijijiiii ( )
		{
			lock ( bn ) {
				ijiiiiji request = new ijiiiiji( );
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijj ( ijiiiiji request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				bi.ApplyImage ( );

				jjjijjjj ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijiijijj ( bool flag )
		{
			lock ( bn ) {
				ijiiiijj request = new ijiiiijj();
				request.iiii = flag;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void ijji ( ijiiiijj request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				bi.AddCollision ( request.iiii );

				jjjijjjj ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijijijjj ( bool flag1 , bool flag2 , String source , String destination )
		{
			lock ( bn ) {
				ijiiijii request = new ijiiijii();
				request.iiii = flag1;
				request.iiij = flag2;
				request.iijj = source;
				request.iiji = destination;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void iijiijii ( ijiiijii request)
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				// すぽっとパーツの編集自体は、UI側から動かすから、ここには「コピー元の変更」しかお知らせしていない。

				 

				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				int nResult = bi.CopyParts ( request.iiii , request.iiij , request.iijj , request.iiji );

				// エラー(スポットパーツ多すぎ)
				if ( nResult == 0 ) {
					app.refMainWindow.Dispatcher.Invoke ( ( Action ) ( ( ) => {
						new WARNING_POPUP ( LangSys.RP ( "_CI_PARTS_COUNT_UP" ) , app.sMessageTitle , WARNING_POPUP.aka.OKONLY ).ShowDialog ( );
					} ) );
				}
				jjjijjjj ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiiiijji ( uint itemId )
		{
			lock ( bn ) {
				ijiiijij request = new ijiiijij();
				request.iiii = itemId;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjiijiij ( ijiiijij request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				bi.SetItemImageVisible ( request.iiii );



				jjjijjjj ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
				app.Send__RequestInformAppDAta ( true , false );
			}
		}
		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijiijjij ( uint value1 , uint value2 , String imageName )
		{
			lock ( bn ) {
				ijiiijji request = new ijiiijji();
				request.iiii = value1;
				request.iiij = value2;
				request.iiji = imageName;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jiii ( ijiiijji request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				String imageName = String.Copy(request.iiji);

				bi.AddMeshedImage ( ref imageName , request.iiii , request.iiij );
				bi.SelectMotionParts ( imageName );

				jjjijjjj ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
				app.Send__RequestInformAppDAta ( true , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiijiiji ( bool locked )
		{
			lock ( bn ) {
				ijiiijjj request = new ijiiijjj();
				request.iiii = locked;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjijijji ( ijiiijjj request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				bi.SetPartsSelectionLock ( request.iiii );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiijijij ( bool saveHex )
		{
			lock ( bn ) {
				ijiijiii request = new ijiijiii();
				request.iiii = saveHex;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjijjiij ( ijiijiii request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				bi.SetSaveHexFlag ( request.iiii );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiijijjj ( float volume )
		{
			lock ( bn ) {
				ijiijiij request = new ijiijiij();
				request.iiii = volume;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjijjijj ( ijiijiij request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				bi.SetMasterVolume ( request.iiii );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijijjijj ( )
		{
			lock ( bn ) {
				ijiijiji request = new ijiijiji( );
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void iijijiij ( ijiijiji request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {

				// 優先度補正関数呼び出し
				bi.FixPartsPriority();



			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjijiii ( )
		{
			lock ( bn ) {
				ijiijijj request = new ijiijijj( );
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijiijii ( ijiijijj request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				String setName = "";
				List<String> list1 = new List<string>();
				List<String> list2 = new List<string>();
				bool b = ( bi.GetEffectSetParams ( ref setName , ref list1 , ref list2 ) == 1 );

				app.Send__AllWindowLock ( false , true , false , false );

				// ダイアログ呼び出し
				if ( b ) {
					app.Send__OpenEffectSetDialog ( setName , list1 , list2 );
				}
			}
		}

		// ------------------------

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjijiji ( )
		{
			lock ( bn ) {
				ijiijjii request = new ijiijjii( );
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijiijji ( ijiijjii request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				String setName = "";
				List<String> list1 = new List<string>();
				List<String> list2 = new List<string>();
				bool b = ( bi.GetSoundSetParams ( ref setName , ref list1 , ref list2 ) == 1 );

				app.Send__AllWindowLock ( false , true , false , false );

				// ダイアログ呼び出し
				if ( b ) {
					app.Send__OpenSoundSetDialog ( setName , list1 , list2 );
				}
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjijiij ( )
		{
			lock ( bn ) {
				ijiijjij request = new ijiijjij( );
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijiijij ( ijiijjij request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				List<COMBO_MOTION> comboMotions = new List<COMBO_MOTION>();
				comboMotions.Clear ( );
				string [ ] comboNames = new string [ 0 ];
				bi.GetComboMotionNames ( ref comboNames );
				for ( uint nameIndex = 0 ; nameIndex < comboNames.Count ( ) ; ++nameIndex ) {
					bool bTotalLoop = false;
					UInt32 nMotion = 0;
					// 取得! 成功したら
					if ( bi.GetComboMotion_Params ( ref bTotalLoop , ref nMotion , comboNames [ nameIndex ] ) != 0 ) {
						COMBO_MOTION comboMotion = new COMBO_MOTION();
						comboMotion.aMotions = new List<COMBO_MOTION_ELEMENT>();

						comboMotion.bTotalLoop = bTotalLoop;
						comboMotion.strName = comboNames [ nameIndex ];
						comboMotion.aMotions = new List<COMBO_MOTION_ELEMENT>();
						for ( uint motionIndex = 0 ; motionIndex < nMotion ; ++motionIndex ) {
							// 取得
							iiij [ ] motionInfos = new iiij [ ( int ) ( nMotion ) ];
							int size = Marshal.SizeOf ( typeof ( iiij ) );
							byte [ ] bytBuf = new byte [ size * nMotion ];
							GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
							IntPtr pbase = gch.AddrOfPinnedObject ( );
							// 取得! 成功したら
							if ( bi.GetComboMotion_Motions ( ref bytBuf , comboNames [ nameIndex ] ) != 0 ) {
								motionInfos [ motionIndex ] = ( iiij ) Marshal.PtrToStructure ( ( IntPtr ) ( ( long ) pbase + size * motionIndex ) , typeof ( iiij ) );



								COMBO_MOTION_ELEMENT element = new COMBO_MOTION_ELEMENT();
								element.strMotionName = motionInfos [ motionIndex ].iijj;
								element.bEnable = ! ( motionInfos [ motionIndex ].iiii == 0 );
								element.LoopCount = motionInfos [ motionIndex ].jq;
								element.IPFrame = motionInfos [ motionIndex ].iiji;
								comboMotion.aMotions.Add ( element );
							}
							gch.Free ( );
						}
						comboMotions.Add ( comboMotion );
					}
				}

				String m_ComboMotion = "";
				bi.GetCurrentComboMotion ( ref m_ComboMotion );

				List<string> motionNames = new List<string>();
				motionNames.Clear ( );

				int nCount = bi.GetCurrentGMSPMotionCount ( );
				for ( uint i = 0 ; i < nCount ; i++ ) {
					string strCurMotion = "";
					if ( bi.GetCurrentGMSPMotionName ( ref strCurMotion , i ) != 0 ) {
						if ( strCurMotion != "Default" ) {
							motionNames.Add ( strCurMotion );
						}
					}
				}
				app.Send__AllWindowLock ( false , true , false , false );



				// ダイアログ呼び出し
				app.Send__OpenMotionSetDialog ( comboMotions , motionNames , m_ComboMotion );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjjjjjj ( List<COMBO_MOTION> comboMotions , string currentComboMotion )
		{
			lock ( bn ) {
				ijiijjji request = new ijiijjji();
				request.iiii = comboMotions;
				request.iiij = currentComboMotion;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjiiiiji ( ijiijjji request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {

				bool isFirst = true;
				if ( request.iiii != null ) {
					foreach ( COMBO_MOTION comboMotion in request.iiii ) {
						List<COMBO_MOTION_ELEMENT> elements = comboMotion.aMotions;
						string comboName = comboMotion.strName;

						iiji header = new iiji();
						header.jr = comboName;
						header.iiij = ( uint ) elements.Count ( );
						header.iiii = ( uint ) ( comboMotion.bTotalLoop ? 1 : 0 );

						int size = Marshal.SizeOf ( typeof ( iiji ) );
						byte [ ] bytBuf = new byte [ size ];
						GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
						IntPtr pbase = gch.AddrOfPinnedObject ( );
						Marshal.StructureToPtr ( header , pbase , false );
						bi.SetCM_AddComboMotion ( isFirst , ref bytBuf );
						gch.Free ( );

						foreach ( COMBO_MOTION_ELEMENT element in elements ) {
							iiij motionInfo = new iiij();
							motionInfo.iijj = element.strMotionName;
							motionInfo.iiii = ( uint ) ( element.bEnable ? 1 : 0 );
							motionInfo.jq = element.LoopCount;
							motionInfo.iiji = element.IPFrame;

							int elementSize = Marshal.SizeOf ( typeof ( iiij ) );
							byte [ ] bytBuf1 = new byte [ elementSize ];
							GCHandle gch1 = GCHandle.Alloc ( bytBuf1 , GCHandleType.Pinned );
							IntPtr pbase1 = gch1.AddrOfPinnedObject ( );
							Marshal.StructureToPtr ( motionInfo , pbase1 , false );
							bi.SetCM_AddMotion_to_LastAddedComboMotion ( ref bytBuf1 );
							gch1.Free ( );
						}

						isFirst = false;
					}

					bi.Write_ComboMotions ( request.iiij );
				}


				jjjijjii ( );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjjjjji ( string setName,List<String> list1, List<string> list2 )
		{
			lock ( bn ) {
				ijiijjjj request = new ijiijjjj();
				request.iiij = list1;
				request.iiii = list2;
				request.iiji = setName;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjiiiiij ( ijiijjjj request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				bi.SetEffectSetParams ( request.iiji , ref request.iiij , ref request.iiii );
			}
		}



		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiiiiiii ( string setName , List<String> list1 , List<string> list2 )
		{
			lock ( bn ) {
				ijijiiii request = new ijijiiii( );
				request.iiij = list1;
				request.iiii = list2;
				request.iiji = setName;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjiiiijj ( ijijiiii request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				bi.SetSoundSetParams ( request.iiji , ref request.iiij , ref request.iiii );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void ijjijjii ( string value1 , string value2 )
		{
			lock ( bn ) {
				ijijiiij request = new ijijiiij();
				request.iiij = value1;
				request.iiii = value2;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jijijjji ( ijijiiij request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				bi.Regedit ( request.iiij , request.iiii );
			} 
			System.Windows.Application.Current.Properties [ "AppInitialized" ] = 1;
		}



		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jijiiiji ( string imageName )
		{
			lock ( bn ) {
				ijijiiji request = new ijijiiji();
				request.iiii = imageName;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}

		// 本スレッド操作関数
		public void jjjjjiii ( ijijiiji request )
		{
			if ( bu != jjjiiiij ) {
				return;
			}
			lock ( bo ) {
				

			if ( bi.InformChangedMeshedImageSelection ( request.iiii ) != 0 ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__RequestInformAppDAta ( true , false );
			}

			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jijiiijj ( float x , float y , float z )
		{
			lock ( bn ) {
				ijijiijj request = new ijijiijj();
				request.iiji = x;
				request.iiii = y;
				request.iiij = z;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}
		// 本スレッド操作関数
		public int jjjjjiij ( ijijiijj request )
		{
			cb = request;
			return 0;
		}
		public int jijijijj ( )
		{
			if ( cb != null ) {
				int result = 0;

				lock ( bo ) {
					if ( ! br ) {
						return 0;
					}

					ijijiijj zoom = cb;
					bi.UVE_ZoomSetting ( zoom.iiji , zoom.iiii , zoom.iiij );
				}
				cb = null;

				return result;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jiijjjij ( bool buttonDown , uint param1 , uint param2 , uint param3 , uint param4 , bool option1 , bool option2 , bool option3 , bool option4)
		{
			lock ( bn ) {
				ijijjiji request = new ijijjiji();
				request.iiji = buttonDown;
				request.ijjj = param1;
				request.jiii = param2;
				request.ijij = param3;
				request.ijji = param4;
				request.ijii = option3;
				request.iiii = option4;
				request.iijj = option1;
				request.iiij = option2;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}
		// 本スレッド操作関数
		public int jjjjiijj ( ijijjiji request )
		{
			cc = request;
			return 0;
		}
		public int jijijiji ( )
		{
			if ( cc != null ) {
				int result = 0;

				lock ( bo ) {
					if ( ! br ) {
						return 0;
					}

					ijijjiji move = cc;
					bi.UVEMouseMove ( move.iiji , move.ijjj , move.jiii , move.ijij , move.ijji , move.iijj , move.iiij , move.ijii , move.iiii );
				}
				cc = null;

				return result;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void jijiiiii ( UInt32 id , object value )
		{
			lock ( bn ) {
				ijijjijj request = new ijijjijj();
				request.iiij = id;
				request.iiii = value;
				bp.Enqueue ( request );
				bk.Set ( );
			}
		}
		#endregion
	}
}
