/*
 * Each user-interface request is split into a Post half, which runs on the calling thread, and a
 * Do half, which runs on the worker thread that owns m_pGMCMT_Interface. A Post method builds one
 * request object, enqueues it under m_QueueLock and sets m_eventQueue to wake the worker; the
 * matching Do method receives that object and makes the native calls. Most Do methods return at
 * once unless m_pStateHandler is State_Running, hold m_DataBuffer_AppData during native calls, and
 * wrap edits between Send__AllWindowLock true and false. Structures are marshalled into pinned
 * byte buffers before crossing to native code. View and mouse updates are stored and applied later
 * by the Flush methods.
 */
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
	partial class GMCMTInterface
	{
		#region ユーザーインターフェース操作クラスが直呼してくる関数
		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetPartsImageParams ( SELECT_IMAGE_INFO imageInfo )
		{
			// Enqueue and signal share one lock, so concurrent Post calls add their requests one
			// at a time; every Post method below follows this pattern.
			lock ( m_QueueLock ) {
				EditCommand61 request = new EditCommand61( );
				request.ImageInfo = imageInfo;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetPartsImageParams ( EditCommand61 request )
		{
			// Unlike most handlers below, this one has no State_Running check and does not hold
			// m_DataBuffer_AppData.
			SELECT_IMAGE_INFO imageInfo = request.ImageInfo;
			App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
			// Every window stays locked from here until the matching false call after the tree
			// refresh, so any early exit added between the two also has to unlock.
			app.Send__AllWindowLock ( true , true , false , false );

			// Marshal.SizeOf gives the unmanaged size, which can differ from the managed one; the
			// buffer is pinned so its address stays fixed while StructureToPtr writes the fields
			// into it.
			int size = Marshal.SizeOf ( typeof ( SELECT_IMAGE_INFO ) );
			byte [ ] bytBuf = new byte [ size ];
			GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
			IntPtr pbase = gch.AddrOfPinnedObject ( );
			Marshal.StructureToPtr ( imageInfo , pbase , false );
			m_pGMCMT_Interface.SetPartsImageParams ( ref bytBuf , size );
			// The handle is freed only after the native call, so the buffer stays pinned from the
			// StructureToPtr write through the call.
			gch.Free ( );
			

			
			// Refreshes the parts tree after the change; every call in this file passes two empty
			// strings.
			this.UpdatePartsTree ( "" , "" );


			app.Send__AllWindowLock ( false , true , false , false );
			// Requests an application-data refresh only after the windows are unlocked again.
			app.Send__RequestInformAppDAta ( true , false );
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetPartsCollisionParams ( SELECT_COLLISION_INFO collisionInfo )
		{
			lock ( m_QueueLock ) {
				EditCommand62 request = new EditCommand62( );
				request.CollisionInfo = collisionInfo;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetPartsCollisionParams ( EditCommand62 request )
		{
			SELECT_COLLISION_INFO collisionInfo = request.CollisionInfo;
			App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
			app.Send__AllWindowLock ( true , true , false , false );

			// Uses the same marshal-and-send sequence as the image handler, with
			// SELECT_COLLISION_INFO as the layout.
			int size = Marshal.SizeOf ( typeof ( SELECT_COLLISION_INFO ) );
			byte [ ] bytBuf = new byte [ size ];
			GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
			IntPtr pbase = gch.AddrOfPinnedObject ( );
			Marshal.StructureToPtr ( collisionInfo , pbase , false );
			m_pGMCMT_Interface.SetPartsCollisionParams ( ref bytBuf , size );
			gch.Free ( );
			

			
			this.UpdatePartsTree ( "" , "" );


			app.Send__AllWindowLock ( false , true , false , false );
			app.Send__RequestInformAppDAta ( true , false );
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_PT_ToolButton ( PARTS_TREE_TOOL_BUTTON_TYPE buttonType )
		{
			lock ( m_QueueLock ) {
				EditCommand63 request = new EditCommand63( );
				request.ButtonType = buttonType;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_PT_ToolButton ( EditCommand63 request )
		{
			// A request that arrives in any other state is dropped without retry; the handlers
			// below check the same way.
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			// m_DataBuffer_AppData is held for the whole call, so this native call cannot overlap
			// other code that locks the same object.
			lock ( m_DataBuffer_AppData ) {
			App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
			app.Send__AllWindowLock ( true , true , false , false );


			// The enum is passed to native code as its underlying number through the uint cast.
			m_pGMCMT_Interface.PT_ToolButton ( ( uint ) request.ButtonType );

			app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_AddParts ( bool flag , String partsName)
		{
			lock ( m_QueueLock ) {
				EditCommand64 request = new EditCommand64();
				request.Flag = flag;
				request.Text = partsName;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_AddParts ( EditCommand64 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );

				String partsName = request.Text;

				// partsName is passed by ref, so AddParts can change it, and the following
				// selection uses that returned name rather than request.Text.
				m_pGMCMT_Interface.AddParts ( ref partsName , request.Flag );
				m_pGMCMT_Interface.SelectMotionParts ( partsName );

				UpdatePartsTree ( "" , "" );


				app.Send__AllWindowLock ( false , true , false , false );
				app.Send__RequestInformAppDAta ( true , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_RemoveSelectItem ( bool flag )
		{
			lock ( m_QueueLock ) {
				EditCommand65 request = new EditCommand65( );
				request.Flag = flag;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_RemoveSelectItem ( EditCommand65 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				// The flag is forwarded unchanged, and the windows are unlocked without the
				// application-data refresh that the add handlers make.
				m_pGMCMT_Interface.RemoveSelectItem ( request.Flag );

				UpdatePartsTree ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_ApplyImage ( )
		{
			lock ( m_QueueLock ) {
				EditCommand66 request = new EditCommand66( );
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_ApplyImage ( EditCommand66 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				m_pGMCMT_Interface.ApplyImage ( );

				UpdatePartsTree ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_AddCollision ( bool flag )
		{
			lock ( m_QueueLock ) {
				EditCommand67 request = new EditCommand67();
				request.Flag = flag;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_AddCollision ( EditCommand67 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				m_pGMCMT_Interface.AddCollision ( request.Flag );

				UpdatePartsTree ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_CopyParts ( bool flag1 , bool flag2 , String source , String destination )
		{
			lock ( m_QueueLock ) {
				EditCommand68 request = new EditCommand68();
				request.Flag1 = flag1;
				request.Flag2 = flag2;
				request.Text1 = source;
				request.Text2 = destination;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_CopyParts ( EditCommand68 request)
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				// すぽっとパーツの編集自体は、UI側から動かすから、ここには「コピー元の変更」しかお知らせしていない。

				 

				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				// A result of 0 triggers the warning below; any other value goes straight on to
				// the tree refresh.
				int nResult = m_pGMCMT_Interface.CopyParts ( request.Flag1 , request.Flag2 , request.Text1 , request.Text2 );

				// エラー(スポットパーツ多すぎ)
				if ( nResult == 0 ) {
					// Dispatcher.Invoke runs the dialog on the main window's thread and blocks
					// this worker until the dialog closes, with the windows still locked and
					// m_DataBuffer_AppData still held.
					app.refMainWindow.Dispatcher.Invoke ( ( Action ) ( ( ) => {
						new WARNING_POPUP ( LangSys.RP ( "_CI_PARTS_COUNT_UP" ) , app.sMessageTitle , WARNING_POPUP.aka.OKONLY ).ShowDialog ( );
					} ) );
				}
				UpdatePartsTree ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetItemImageVisible ( uint itemId )
		{
			lock ( m_QueueLock ) {
				EditCommand69 request = new EditCommand69();
				request.Number = itemId;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetItemImageVisible ( EditCommand69 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				m_pGMCMT_Interface.SetItemImageVisible ( request.Number );



				UpdatePartsTree ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
				// Refreshes application data after the tree update, as the image and collision
				// setters do.
				app.Send__RequestInformAppDAta ( true , false );
			}
		}
		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_AddMeshedImage ( uint value1 , uint value2 , String imageName )
		{
			lock ( m_QueueLock ) {
				EditCommand70 request = new EditCommand70();
				request.Number1 = value1;
				request.Number2 = value2;
				request.Text = imageName;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_AddMeshedImage ( EditCommand70 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				String imageName = String.Copy(request.Text);

				// AddMeshedImage takes the name by ref, and the name it leaves in imageName is the
				// one selected next.
				m_pGMCMT_Interface.AddMeshedImage ( ref imageName , request.Number1 , request.Number2 );
				m_pGMCMT_Interface.SelectMotionParts ( imageName );

				UpdatePartsTree ( "" , "" );

				app.Send__AllWindowLock ( false , true , false , false );
				app.Send__RequestInformAppDAta ( true , false );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetPartsSelectionLock ( bool locked )
		{
			lock ( m_QueueLock ) {
				EditCommand71 request = new EditCommand71();
				request.Flag = locked;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetPartsSelectionLock ( EditCommand71 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				// This handler and the three that follow only forward a setting under the data
				// lock; they do not lock the windows or refresh the tree.
				m_pGMCMT_Interface.SetPartsSelectionLock ( request.Flag );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetSaveHexFlag ( bool saveHex )
		{
			lock ( m_QueueLock ) {
				EditCommand72 request = new EditCommand72();
				request.Flag = saveHex;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetSaveHexFlag ( EditCommand72 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				m_pGMCMT_Interface.SetSaveHexFlag ( request.Flag );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetSoundVolume ( float volume )
		{
			lock ( m_QueueLock ) {
				EditCommand73 request = new EditCommand73();
				request.Value = volume;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetSoundVolume ( EditCommand73 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				// The float is passed to SetMasterVolume unchanged, and no range is checked here.
				m_pGMCMT_Interface.SetMasterVolume ( request.Value );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_FixPartsPriority ( )
		{
			lock ( m_QueueLock ) {
				EditCommand74 request = new EditCommand74( );
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_FixPartsPriority ( EditCommand74 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			// The priority correction runs without a window lock, a tree refresh or an
			// application-data request.
			lock ( m_DataBuffer_AppData ) {

				// 優先度補正関数呼び出し
				m_pGMCMT_Interface.FixPartsPriority();



			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_PressEffectSetButton ( )
		{
			lock ( m_QueueLock ) {
				EditCommand75 request = new EditCommand75( );
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_PressEffectSetButton ( EditCommand75 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				String setName = "";
				List<String> list1 = new List<string>();
				List<String> list2 = new List<string>();
				// Only a return of exactly 1 counts as success; setName and the two lists start
				// empty and are filled through the ref arguments.
				bool b = ( m_pGMCMT_Interface.GetEffectSetParams ( ref setName , ref list1 , ref list2 ) == 1 );

				// The windows are unlocked before the dialog is requested, and when the call fails
				// no dialog is opened.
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
		public void Post_PressSoundSetButton ( )
		{
			lock ( m_QueueLock ) {
				EditCommand76 request = new EditCommand76( );
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_PressSoundSetButton ( EditCommand76 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				String setName = "";
				List<String> list1 = new List<string>();
				List<String> list2 = new List<string>();
				// Follows the effect-set flow: success is a return of exactly 1, and the windows
				// unlock before the dialog opens.
				bool b = ( m_pGMCMT_Interface.GetSoundSetParams ( ref setName , ref list1 , ref list2 ) == 1 );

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
		public void Post_PressMotionSetButton ( )
		{
			lock ( m_QueueLock ) {
				EditCommand77 request = new EditCommand77( );
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_PressMotionSetButton ( EditCommand77 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__AllWindowLock ( true , true , false , false );


				// One COMBO_MOTION is built for each name whose parameter query returns non-zero,
				// and names whose query fails are left out.
				List<COMBO_MOTION> comboMotions = new List<COMBO_MOTION>();
				comboMotions.Clear ( );
				string [ ] comboNames = new string [ 0 ];
				// If no names are returned the array stays empty, the loop below does not run and
				// the dialog receives an empty combo list.
				m_pGMCMT_Interface.GetComboMotionNames ( ref comboNames );
				for ( uint nameIndex = 0 ; nameIndex < comboNames.Count ( ) ; ++nameIndex ) {
					bool bTotalLoop = false;
					UInt32 nMotion = 0;
					// 取得! 成功したら
					if ( m_pGMCMT_Interface.GetComboMotion_Params ( ref bTotalLoop , ref nMotion , comboNames [ nameIndex ] ) != 0 ) {
						COMBO_MOTION comboMotion = new COMBO_MOTION();
						comboMotion.aMotions = new List<COMBO_MOTION_ELEMENT>();

						comboMotion.bTotalLoop = bTotalLoop;
						comboMotion.strName = comboNames [ nameIndex ];
						comboMotion.aMotions = new List<COMBO_MOTION_ELEMENT>();
						// Each pass pins a buffer large enough for all nMotion elements, fetches
						// every element again, and reads only the one at motionIndex. Example:
						// with nMotion 3 and element size S, the buffer is 3S bytes and pass 2
						// reads from offset 2S. If a fetch returns 0, that element is skipped, so
						// aMotions can end up shorter than nMotion.
						for ( uint motionIndex = 0 ; motionIndex < nMotion ; ++motionIndex ) {
							// 取得
							COMBO_MOTION_ELEMENT_BRIDGE [ ] motionInfos = new COMBO_MOTION_ELEMENT_BRIDGE [ ( int ) ( nMotion ) ];
							int size = Marshal.SizeOf ( typeof ( COMBO_MOTION_ELEMENT_BRIDGE ) );
							byte [ ] bytBuf = new byte [ size * nMotion ];
							GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
							IntPtr pbase = gch.AddrOfPinnedObject ( );
							// 取得! 成功したら
							if ( m_pGMCMT_Interface.GetComboMotion_Motions ( ref bytBuf , comboNames [ nameIndex ] ) != 0 ) {
								// size times motionIndex mixes int and uint, so the product is a
								// long and the offset is added to the base address in 64 bits.
								motionInfos [ motionIndex ] = ( COMBO_MOTION_ELEMENT_BRIDGE ) Marshal.PtrToStructure ( ( IntPtr ) ( ( long ) pbase + size * motionIndex ) , typeof ( COMBO_MOTION_ELEMENT_BRIDGE ) );



								COMBO_MOTION_ELEMENT element = new COMBO_MOTION_ELEMENT();
								element.strMotionName = motionInfos [ motionIndex ].strMotionName;
								// Native flags are integers: 0 becomes false and any other value
								// becomes true.
								element.bEnable = ! ( motionInfos [ motionIndex ].bEnable == 0 );
								element.LoopCount = motionInfos [ motionIndex ].LoopCount;
								element.IPFrame = motionInfos [ motionIndex ].IPFrame;
								comboMotion.aMotions.Add ( element );
							}
							// The handle is freed on every pass, whether or not the fetch
							// succeeded.
							gch.Free ( );
						}
						comboMotions.Add ( comboMotion );
					}
				}

				String m_ComboMotion = "";
				// Receives the name of the current combo motion, which is passed to the dialog
				// together with the lists.
				m_pGMCMT_Interface.GetCurrentComboMotion ( ref m_ComboMotion );

				List<string> motionNames = new List<string>();
				motionNames.Clear ( );

				// Motion names are collected by index; entries whose lookup returns 0 and the
				// entry named Default are left out of the dialog's list.
				int nCount = m_pGMCMT_Interface.GetCurrentGMSPMotionCount ( );
				for ( uint i = 0 ; i < nCount ; i++ ) {
					string strCurMotion = "";
					if ( m_pGMCMT_Interface.GetCurrentGMSPMotionName ( ref strCurMotion , i ) != 0 ) {
						if ( strCurMotion != "Default" ) {
							motionNames.Add ( strCurMotion );
						}
					}
				}
				// The windows are unlocked before the dialog request, as in the effect and sound
				// handlers.
				app.Send__AllWindowLock ( false , true , false , false );



				// ダイアログ呼び出し
				app.Send__OpenMotionSetDialog ( comboMotions , motionNames , m_ComboMotion );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetMotionSet ( List<COMBO_MOTION> comboMotions , string currentComboMotion )
		{
			lock ( m_QueueLock ) {
				EditCommand78 request = new EditCommand78();
				request.Motions = comboMotions;
				request.Text = currentComboMotion;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetMotionSet ( EditCommand78 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {

				// The first header sent passes true and each later header passes false, because
				// isFirst is cleared only after a combo's elements have been sent.
				bool isFirst = true;
				if ( request.Motions != null ) {
					foreach ( COMBO_MOTION comboMotion in request.Motions ) {
						List<COMBO_MOTION_ELEMENT> elements = comboMotion.aMotions;
						string comboName = comboMotion.strName;

						COMBO_MOTION_BRIDGE header = new COMBO_MOTION_BRIDGE();
						header.strName = comboName;
						header.MotionCount = ( uint ) elements.Count ( );
						header.bTotalLoop = ( uint ) ( comboMotion.bTotalLoop ? 1 : 0 );

						int size = Marshal.SizeOf ( typeof ( COMBO_MOTION_BRIDGE ) );
						byte [ ] bytBuf = new byte [ size ];
						GCHandle gch = GCHandle.Alloc ( bytBuf , GCHandleType.Pinned );
						IntPtr pbase = gch.AddrOfPinnedObject ( );
						Marshal.StructureToPtr ( header , pbase , false );
						// Each header is followed at once by its own elements, which go through
						// SetCM_AddMotion_to_LastAddedComboMotion before the next header is sent;
						// MotionCount in the header equals the number of elements sent after it.
						m_pGMCMT_Interface.SetCM_AddComboMotion ( isFirst , ref bytBuf );
						gch.Free ( );

						foreach ( COMBO_MOTION_ELEMENT element in elements ) {
							COMBO_MOTION_ELEMENT_BRIDGE motionInfo = new COMBO_MOTION_ELEMENT_BRIDGE();
							motionInfo.strMotionName = element.strMotionName;
							// Booleans become 1 or 0 for the bridge structure, which reverses the
							// conversion done when the dialog data is read.
							motionInfo.bEnable = ( uint ) ( element.bEnable ? 1 : 0 );
							motionInfo.LoopCount = element.LoopCount;
							motionInfo.IPFrame = element.IPFrame;

							int elementSize = Marshal.SizeOf ( typeof ( COMBO_MOTION_ELEMENT_BRIDGE ) );
							byte [ ] bytBuf1 = new byte [ elementSize ];
							GCHandle gch1 = GCHandle.Alloc ( bytBuf1 , GCHandleType.Pinned );
							IntPtr pbase1 = gch1.AddrOfPinnedObject ( );
							Marshal.StructureToPtr ( motionInfo , pbase1 , false );
							m_pGMCMT_Interface.SetCM_AddMotion_to_LastAddedComboMotion ( ref bytBuf1 );
							gch1.Free ( );
						}

						isFirst = false;
					}

					// Runs only when Motions is non-null; an empty list sends no headers but still
					// writes, passing request.Text.
					m_pGMCMT_Interface.Write_ComboMotions ( request.Text );
				}


				// Runs whether or not Motions was null, so the selector is refreshed even when
				// nothing was written.
				UpdateComboMotionSelector ( );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetEffectParams ( string setName,List<String> list1, List<string> list2 )
		{
			lock ( m_QueueLock ) {
				EditCommand79 request = new EditCommand79();
				request.List1 = list1;
				request.List2 = list2;
				request.Text = setName;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetEffectParams ( EditCommand79 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				// The lists are passed by ref from the request itself, so the native call can
				// replace request.List1 and request.List2.
				m_pGMCMT_Interface.SetEffectSetParams ( request.Text , ref request.List1 , ref request.List2 );
			}
		}



		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_SetSoundParams ( string setName , List<String> list1 , List<string> list2 )
		{
			lock ( m_QueueLock ) {
				EditCommand19 request = new EditCommand19( );
				request.List1 = list1;
				request.List2 = list2;
				request.Text = setName;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_SetSoundParams ( EditCommand19 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				m_pGMCMT_Interface.SetSoundSetParams ( request.Text , ref request.List1 , ref request.List2 );
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_Regedit ( string value1 , string value2 )
		{
			lock ( m_QueueLock ) {
				EditCommand20 request = new EditCommand20();
				request.Text1 = value1;
				request.Text2 = value2;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_Regedit ( EditCommand20 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				m_pGMCMT_Interface.Regedit ( request.Text1 , request.Text2 );
			} 
			// The flag is set outside the data lock and only after Regedit returns; a request that
			// arrives when the handler is not running returns earlier and leaves the flag unset.
			System.Windows.Application.Current.Properties [ "AppInitialized" ] = 1;
		}



		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_UVEChangeMeshedImageSelection ( string imageName )
		{
			lock ( m_QueueLock ) {
				EditCommand34 request = new EditCommand34();
				request.Text = imageName;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}

		// 本スレッド操作関数
		public void Do_UVEChangeMeshedImageSelection ( EditCommand34 request )
		{
			if ( m_pStateHandler != State_Running ) {
				return;
			}
			lock ( m_DataBuffer_AppData ) {
				

			// Application data is refreshed only when the native call returns non-zero.
			if ( m_pGMCMT_Interface.InformChangedMeshedImageSelection ( request.Text ) != 0 ) {
				App app = ( App ) System.Windows.Application.Current.Properties [ "APP_INSTANCE" ];
				app.Send__RequestInformAppDAta ( true , false );
			}

			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_UVE_UpdateViewSetting ( float x , float y , float z )
		{
			lock ( m_QueueLock ) {
				EditCommand80 request = new EditCommand80();
				request.Value1 = x;
				request.Value2 = y;
				request.Value3 = z;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}
		// 本スレッド操作関数
		public int Do_UVE_UpdateViewSetting ( EditCommand80 request )
		{
			// Only the latest request is stored, and a newer one overwrites it, so several updates
			// between flushes collapse into the last one.
			m_UVEViewSetting = request;
			return 0;
		}
		public int FlushUVEViewSetting ( )
		{
			if ( m_UVEViewSetting != null ) {
				int result = 0;

				lock ( m_DataBuffer_AppData ) {
					// When features are disabled, the method returns without clearing
					// m_UVEViewSetting, so the pending setting is kept for the next flush.
					if ( ! m_bFeaturesEnabled ) {
						return 0;
					}

					EditCommand80 zoom = m_UVEViewSetting;
					m_pGMCMT_Interface.UVE_ZoomSetting ( zoom.Value1 , zoom.Value2 , zoom.Value3 );
				}
				// Cleared outside the data lock; result is never changed from 0, so every path
				// returns 0.
				m_UVEViewSetting = null;

				return result;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_UVE_MouseMove ( bool buttonDown , uint param1 , uint param2 , uint param3 , uint param4 , bool option1 , bool option2 , bool option3 , bool option4)
		{
			lock ( m_QueueLock ) {
				EditCommand87 request = new EditCommand87();
				// option1 to option4 are stored in Flag2 to Flag5, and FlushUVEMouseMove passes
				// Flag2 through Flag5 in that order, so the parameter order of this method is
				// kept.
				request.Flag1 = buttonDown;
				request.Number1 = param1;
				request.Number2 = param2;
				request.Number3 = param3;
				request.Number4 = param4;
				request.Flag4 = option3;
				request.Flag5 = option4;
				request.Flag2 = option1;
				request.Flag3 = option2;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}
		// 本スレッド操作関数
		public int Do_UVE_MouseMove ( EditCommand87 request )
		{
			// Coalesces like the view setting: only the most recent move stored before a flush
			// reaches UVEMouseMove.
			m_UVEMouseMove = request;
			return 0;
		}
		public int FlushUVEMouseMove ( )
		{
			if ( m_UVEMouseMove != null ) {
				int result = 0;

				lock ( m_DataBuffer_AppData ) {
					// As with the view setting, a disabled state leaves m_UVEMouseMove in place
					// for a later flush.
					if ( ! m_bFeaturesEnabled ) {
						return 0;
					}

					EditCommand87 move = m_UVEMouseMove;
					m_pGMCMT_Interface.UVEMouseMove ( move.Flag1 , move.Number1 , move.Number2 , move.Number3 , move.Number4 , move.Flag2 , move.Flag3 , move.Flag4 , move.Flag5 );
				}
				m_UVEMouseMove = null;

				return result;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// このクラスの関数で処理がブロックされている使えない。
		/// </summary>
		public void Post_UVE_SetTextValue ( UInt32 id , object value )
		{
			// Carries the id and an untyped value; nothing here checks the value's type.
			lock ( m_QueueLock ) {
				EditCommand88 request = new EditCommand88();
				request.Number = id;
				request.Value = value;
				m_Queue.Enqueue ( request );
				m_eventQueue.Set ( );
			}
		}
		#endregion
	}
}
