/*
 * Runs the project, sprite and parts-tree operations of GMCMTInterface by calling
 * m_pGMCMT_Interface and passing the results to the UI through App's Send__ methods.
 * SelectPartsParent and each Proc method lock all windows, do their work, unlock, and then set
 * m_pStateHandler back to State_Running, so each one runs as a one-shot step that hands control
 * back to the idle handler. Arrays of fixed-layout structs come back as byte blocks, which are
 * pinned with GCHandle and read one element at a time with Marshal.PtrToStructure. UpdatePartsTree
 * rebuilds the parts tree and two motion trees from those blocks; SelectPartsParent and the
 * project loaders call it. The nested closure classes carry App or owner references into methods
 * that show dialogs or message boxes, such as the parent selector that SelectPartsParent runs
 * through the main window's Dispatcher.
 */
using System;
using System.Windows;  // Application.Current
using System.Windows.Controls;
using System.Collections.Generic;
using System.Runtime.InteropServices;  /* Marshal */
using System.Windows.Threading;

using GMCMTI;

namespace RENMETEC
{
	partial class GMCMTInterface
	{
		/// <summary>
		/// Lets the user re-parent the part that is selected in the application. It builds the list
		/// of allowed parents, shows ParentSelectorDlg on the main window's thread and applies the
		/// choice with SetPartsParent. Whatever happens inside, the parts tree is refreshed, the
		/// window lock is released and the state returns to State_Running.
		/// </summary>
		private void SelectPartsParent()
		{
			// The App instance is fetched from the application property bag under "APP_INSTANCE",
			// the same lookup the Proc methods below use.
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			app.Send__AllWindowLock( true, true, false, false );

			// パーツ名一覧を取得
			int partsCount = this.m_pGMCMT_Interface.GetCurrentGMSPPartsCount();
			// With zero parts there is nothing to choose from, so the dialog is skipped, but the
			// refresh and unlock at the end still run.
			if ( partsCount > 0 )
			{
				// パーツ名を列挙
				List< PartsListElement > partsList = new List< PartsListElement >();
				// The block holds partsCount structs back to back. For example, 3 parts with a
				// 100-byte element need 300 bytes, and the read pointer below steps by 100 each
				// time.
				int listSize = Marshal.SizeOf( typeof( PartsListElement ) ) * partsCount;
				byte[] pbstListBlock = new byte[ listSize ];
				// The buffer is pinned so its address stays fixed while PtrToStructure reads
				// through listPtr; the handle is freed once decoding is done.
				GCHandle listHandle = GCHandle.Alloc( pbstListBlock, GCHandleType.Pinned );
				IntPtr listPtr = listHandle.AddrOfPinnedObject();
				// A zero return counts as failure: partsCount is reset, partsList stays empty, and
				// the candidate list built below ends up empty.
				if ( this.m_pGMCMT_Interface.GetCurrentGMSPPartsList( ref pbstListBlock, listSize ) != 0 )
				{
					int i;
					for ( i = 0 ; i < partsCount ; ++i )
					{
						PartsListElement element = (PartsListElement)Marshal.PtrToStructure( listPtr, typeof( PartsListElement ) );
						partsList.Add( element );
						// IntPtr arithmetic moves to the next struct in the block.
						listPtr += Marshal.SizeOf( typeof( PartsListElement ) );
					}
				}
				else
				{
					// 列挙に失敗
					partsCount = 0;
				}
				listHandle.Free();

				// 現在の選択状態を取得
				int selectInfoSize = Marshal.SizeOf( typeof( SELECT_INFO ) );
				byte[] pbstSelectInfo = new byte[ selectInfoSize ];
				// Same pinning pattern, here for the single SELECT_INFO record that describes the
				// selected part.
				GCHandle infoHandle = GCHandle.Alloc( pbstSelectInfo, GCHandleType.Pinned );
				IntPtr infoPtr = infoHandle.AddrOfPinnedObject();
				// If the selection cannot be read, no dialog is shown and only the refresh and
				// unlock at the end happen.
				if ( this.m_pGMCMT_Interface.GetAppSelectionParts( ref pbstSelectInfo, selectInfoSize ) )
				{
					// 選択情報が取得できた
					ParentCandidates_Closure candidateClosure = new ParentCandidates_Closure();
					SELECT_INFO selectInfo = (SELECT_INFO)Marshal.PtrToStructure( infoPtr, typeof( SELECT_INFO ) );

					// 在りうる親パーツ名リストを生成 ... 自身とその派生以外
					candidateClosure.names = new System.Collections.Generic.List< string >();
					candidateClosure.names.Clear();
					foreach ( PartsListElement element in partsList )
					{
						// A part is kept only when its name differs from the selected part's name
						// and IsDescendant for the pair returns 0; a nonzero result excludes it.
						if ( element.Name != selectInfo.strSelectPartsName &&
						     m_pGMCMT_Interface.IsDescendant( element.Name, selectInfo.strSelectPartsName ) == 0 )
						{
							candidateClosure.names.Add( element.Name );
						}
					}
					// 親パーツ名を取得
					int selectBoneInfoSize = Marshal.SizeOf( typeof( SELECT_BONE_INFO ) );
					byte[] pbstSelectBoneInfo = new byte[ selectBoneInfoSize ];
					GCHandle boneHandle = GCHandle.Alloc( pbstSelectBoneInfo, GCHandleType.Pinned );
					IntPtr bonePtr = boneHandle.AddrOfPinnedObject();
					// The current parent is read into SELECT_BONE_INFO with 0 as the last
					// argument; if this call fails, the dialog is skipped.
					if ( this.m_pGMCMT_Interface.GetAppSelectionData( ref pbstSelectBoneInfo, selectBoneInfoSize, 0 ) )
					{
						ParentSelector_Closure closure = new ParentSelector_Closure();
						closure.candidates = candidateClosure;
						closure.boneInfo = (SELECT_BONE_INFO)Marshal.PtrToStructure( bonePtr, typeof( SELECT_BONE_INFO ) );
						// isOK starts false, so SetPartsParent runs only when the dialog call
						// explicitly reports OK.
						closure.isOK = false;
						closure.newParent = "";
						// Dispatcher.Invoke runs the dialog synchronously on the main window's
						// thread, so isOK and newParent are filled in by the time the next line
						// reads them.
						app.refMainWindow.Dispatcher.Invoke( new Action( closure.ParentSelector_DialogueCall ) );
						if ( closure.isOK )
						{
							// 結果変更
							this.m_pGMCMT_Interface.SetPartsParent( selectInfo.strSelectPartsName, closure.newParent );
						}
					}
					boneHandle.Free();
				}
				// Freed after the bone handle on the success path, and also on the path where
				// GetAppSelectionParts failed.
				infoHandle.Free();
			}
			// データ更新のシグナルを送信
			this.UpdatePartsTree( "", "" );

			app.Send__AllWindowLock( false, true, false, false );
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}

		/// <summary>
		/// Reads the current combo motion name and all combo motion names, then hands both to the
		/// App for the selector list box. The name array starts empty, so an empty array is sent if
		/// the call leaves it unchanged.
		/// </summary>
		private void UpdateComboMotionSelector()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			
			// コンボモーションのデータを取得
			string comboMotionName = "";
			this.m_pGMCMT_Interface.GetCurrentComboMotion( ref comboMotionName );
			// コンボモーションリストを取得
			string[] comboMotionList = new string[ 0 ];
			this.m_pGMCMT_Interface.GetComboMotionNames( ref comboMotionList );
			// コンボモーション選択リストボックスに表示
			app.Send__UpdateComboMotionSelector( comboMotionList, comboMotionName );
		}

		/// <summary>
		/// Rebuilds the parts tree and the two motion-playback trees from the current parts and
		/// meshed-image lists and sends them to the UI. Parts are attached under their parents by
		/// name. Meshed images are added afterwards as top-level entries of the parts tree and the
		/// time-table tree. All three trees are sorted before they are sent.
		/// </summary>
		private void UpdatePartsTree( string selectedName = "", string selectedSubName = "" )
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			
			// パーツツリー用パラメータ
			PARTS_TREE_PARAMS paramPartsTree = new PARTS_TREE_PARAMS();
			// タイムテーブル視点のモーション再生用パーツツリー用パラメータ
			MOTION_PARTS_TREE_PARAMS paramMotionPartsTreeTime = new MOTION_PARTS_TREE_PARAMS();
			// ドット絵客に用のモーション再生用パーツツリー用パラメータ
			MOTION_PARTS_TREE_PARAMS paramMotionPartsTreeUVE = new MOTION_PARTS_TREE_PARAMS();
			// 以下、情報を更新
			int partsCount = this.m_pGMCMT_Interface.GetCurrentGMSPPartsCount();
			// The meshed-image count is cast to int so it can be used in size arithmetic and loop
			// bounds.
			int miesshImageCount = (int)this.m_pGMCMT_Interface.GetCurrentGMSPMeshedImageCount();
			// With neither parts nor meshed images, empty parameter objects are sent to clear the
			// views and nothing else is read.
			if ( ( partsCount == 0 ) && ( miesshImageCount == 0 ) )
			{
				// パーツ、メッシュイメージが１つも無い
				app.Send__UpdatePartsList( paramPartsTree, "", "" );
				app.Send__UpdateTimeTablePartsList( paramMotionPartsTreeTime );
				app.Send__UpdateUVEPartsList( paramMotionPartsTreeTime );
				return;
			}

			// パーツ名を列挙
			List< PartsListElement > partsList = new List< PartsListElement >();
			// The parts list is read into a block of partsCount structs laid out back to back and
			// decoded through the pinned address, as in SelectPartsParent.
			int listSize = Marshal.SizeOf( typeof( PartsListElement ) ) * partsCount;
			byte[] pbstListBlock = new byte[ listSize ];
			GCHandle listHandle = GCHandle.Alloc( pbstListBlock, GCHandleType.Pinned );
			IntPtr listPtr = listHandle.AddrOfPinnedObject();
			this.m_pGMCMT_Interface.GetCurrentGMSPPartsList( ref pbstListBlock, listSize );
			int i;
			for ( i = 0 ; i < partsCount ; ++i )
			{
				PartsListElement element = (PartsListElement)Marshal.PtrToStructure( listPtr, typeof( PartsListElement ) );
				partsList.Add( element );
				listPtr += Marshal.SizeOf( typeof( PartsListElement ) );
			}
			// メッシュイメージのリストを列挙
			listHandle.Free();
			List< MeshedImageElement > miesshImageList = new List< MeshedImageElement >();
			// Meshed images are fetched only when there is at least one; otherwise miesshImageList
			// stays empty.
			if ( miesshImageCount > 0 )
			{
				// Each MeshedImageElement is decoded the same way, stepping the pointer by its
				// marshalled size.
				int meshedImageSize = Marshal.SizeOf( typeof( MeshedImageElement ) ) * miesshImageCount;
				byte[] pbstMeshedImageListBlock = new byte[ meshedImageSize ];
				GCHandle meshedImageListHandle = GCHandle.Alloc( pbstMeshedImageListBlock, GCHandleType.Pinned );
				IntPtr meshedImageListPtr = meshedImageListHandle.AddrOfPinnedObject();
				this.m_pGMCMT_Interface.GetCurrentGMSPMeshedImageList( ref pbstMeshedImageListBlock, meshedImageSize );
				for ( i = 0 ; i < miesshImageCount ; ++i )
				{
					MeshedImageElement element = (MeshedImageElement)Marshal.PtrToStructure( meshedImageListPtr, typeof( MeshedImageElement ) );
					miesshImageList.Add( element );
					meshedImageListPtr += Marshal.SizeOf( typeof( MeshedImageElement ) );
				}
				meshedImageListHandle.Free();
			}

			// パーツ名リストソート用のカスタムクラス取得
			PartsListElement_Sorter sorter = new PartsListElement_Sorter();
			// The tree-building loop below visits parts in this name order.
			partsList.Sort( sorter );  // 名前でソートして加える（念の為）
			
			// １つ目のソート - まずは親なしのツリを作成
			foreach ( PartsListElement element in partsList )
			{
				// まず親なしツリ生成
				string strParent = element.ParentName;
				// Each flat part record becomes a tree element. Integer flags in the struct become
				// bools, where 0 means false and any other value means true.
				PARTS_TREE_PARAMS_ELEMENT param = new PARTS_TREE_PARAMS_ELEMENT();
				param.Name = element.Name;
				param.vImagePos[ 0 ] = element.vImagePt_X;
				param.vImagePos[ 1 ] = element.vImagePt_Y;
				param.vImageScale[ 0 ] = element.vImageScale_X;
				param.vImageScale[ 1 ] = element.vImageScale_Y;
				param.fImageRotation = element.fImageRotation;
				param.bFloatBone = ( element.bFloatBone == 0 ) ? false : true;
				param.bImage = ( element.bImage == 0 ) ? false : true;
				param.vPos[ 0 ] = element.vPt_X;
				param.vPos[ 1 ] = element.vPt_Y;
				param.fRotation = element.fRotation;
				param.fBoneLength = element.fBoneLength;
				param.SpriteName = element.SpriteName;
				param.Priority = element.Priority;
				param.bVisible = ( element.bVisible == 0 ) ? false : true;
				param.aCollisions.Clear();
				param.aChildPrarts.Clear();
				// 球の衝突判定設定
				uint sphereCount = element.CollinionCount_Sph;
				// For sphere collisions the interface fills a block of sphereCount
				// PartsCollisionElement structs for this part name, with true selecting spheres.
				// Each struct becomes a center and a radius.
				if ( sphereCount > 0 )
				{
					int collisionSize = Marshal.SizeOf( typeof( PartsCollisionElement ) ) * (int)sphereCount;
					byte[] pbstCollisionBlock = new byte[ collisionSize ];
					GCHandle collisionHandle = GCHandle.Alloc( pbstCollisionBlock, GCHandleType.Pinned );
					IntPtr collisionPtr = collisionHandle.AddrOfPinnedObject();
					this.m_pGMCMT_Interface.GetCurrentGMSPPartsCollisions( ref pbstCollisionBlock, collisionSize, param.Name, true );
					for ( int iii = 0 ; iii < (long)( sphereCount ) ; iii++ )
					{
						PartsCollisionElement element2 = (PartsCollisionElement)Marshal.PtrToStructure( collisionPtr, typeof( PartsCollisionElement ) );
						PARTS_TREE_SPHERE_COLLISION_PARAMS param2 = new PARTS_TREE_SPHERE_COLLISION_PARAMS();
						param2.vCenterPos[ 0 ] = element2.vCenter_Begin_X;
						param2.vCenterPos[ 1 ] = element2.vCenter_Begin_Y;
						param2.fRadius = element2.fRadius;
						// Sphere and capsule params share aCollisions through the common
						// PARTS_TREE_COLLISION_PARAMS type, with spheres added first.
						param.aCollisions.Add( (PARTS_TREE_COLLISION_PARAMS)param2 );
						collisionPtr += Marshal.SizeOf( typeof( PartsCollisionElement ) );
					}
					collisionHandle.Free();
				}
				// カプセルの衝突判定設定
				uint capsuleCount = element.CollinionCount_Cap;
				// Capsule collisions use the same struct, with false selecting capsules.
				// vCenter_Begin is read as the begin point and vEnd as the end point.
				if ( capsuleCount > 0 )
				{
					int collisionSize = Marshal.SizeOf( typeof( PartsCollisionElement ) ) * (int)capsuleCount;
					byte[] pbstCollisionBlock = new byte[ collisionSize ];
					GCHandle collisionHandle = GCHandle.Alloc( pbstCollisionBlock, GCHandleType.Pinned );
					IntPtr collisionPtr = collisionHandle.AddrOfPinnedObject();
					this.m_pGMCMT_Interface.GetCurrentGMSPPartsCollisions( ref pbstCollisionBlock, collisionSize, param.Name, false );
					for ( int iii = 0 ; iii < (long)( capsuleCount ) ; iii++ )
					{
						PartsCollisionElement element2 = (PartsCollisionElement)Marshal.PtrToStructure( collisionPtr, typeof( PartsCollisionElement ) );
						PARTS_TREE_CAPSULE_COLLISION_PARAMS param2 = new PARTS_TREE_CAPSULE_COLLISION_PARAMS();
						param2.vBeginPos[ 0 ] = element2.vCenter_Begin_X;
						param2.vBeginPos[ 1 ] = element2.vCenter_Begin_Y;
						param2.vEndPos[ 0 ] = element2.vEnd_X;
						param2.vEndPos[ 1 ] = element2.vEnd_Y;
						param2.fRadius = element2.fRadius;
						param.aCollisions.Add( (PARTS_TREE_COLLISION_PARAMS)param2 );
						collisionPtr += Marshal.SizeOf( typeof( PartsCollisionElement ) );
					}
					collisionHandle.Free();
				}
				// タイムテーブル視点用のモーション再生用ツリー要素
				bool isDescendant = false;
				// isDescendant becomes true when this part's ParentName equals the name of some
				// part in the list; a ParentName that matches no listed part makes this part a
				// root.
				foreach ( PartsListElement element2 in partsList )
				{
					if ( element2.Name == strParent )
					{
						isDescendant = true;
						break;
					}
				}
				// param.bMeshedImage is not assigned in this loop, so the value set by the
				// element's constructor is used.
				MOTION_PARTS_TREE_ELEMENT paramMotionPartsTreeElement = new MOTION_PARTS_TREE_ELEMENT( param.Name, param.bMeshedImage );
				// A root goes straight into both top-level lists.
				if ( !isDescendant )
				{
					paramPartsTree.aPartsTree.Add( param );
					paramMotionPartsTreeTime.aMotionPartsTree.Add( paramMotionPartsTreeElement );
				}
				else
				{
					// １段下から順に調べる
					foreach ( PARTS_TREE_PARAMS_ELEMENT _paramPartsTreeElement in paramPartsTree.aPartsTree )
					{
						// Each root subtree is searched depth-first for the parent name, and the
						// element is appended under the first match. The search only reaches
						// elements already placed in this loop; when none matches, this part is
						// added to neither tree.
						bool gotcha = CheckParentElement( _paramPartsTreeElement, strParent, param );
						if ( gotcha )
						{
							break;
						}
					}
					// The time-table motion tree receives its element by the same search, matched
					// on PartsName.
					foreach ( MOTION_PARTS_TREE_ELEMENT _paramMotionPartsTreeElement in paramMotionPartsTreeTime.aMotionPartsTree )
					{
						bool gotcha = CheckParentElementMotion( _paramMotionPartsTreeElement, strParent, paramMotionPartsTreeElement );
						if ( gotcha )
						{
							break;
						}
					}
				}
			}
			// 名前でソートして加える（さらにねんの為）
			SortTree( paramPartsTree.aPartsTree );
			SortMotionTree( paramMotionPartsTreeTime.aMotionPartsTree );

			// 親子関係の無いモーション用パーツ要素の作成
			paramMotionPartsTreeUVE = new MOTION_PARTS_TREE_PARAMS();
			// The UVE tree takes its content from the time-table tree here, after the recursive
			// sorts and before any meshed-image entries are appended to the time-table tree below.
			paramMotionPartsTreeTime.Copy( ref paramMotionPartsTreeUVE );
			
			// メッシュイメージを矛盾無く加える
			if ( miesshImageCount > 0 )
			{
				// Each meshed image becomes a top-level entry with bMeshedImage set. Bone
				// position, rotation and flags are fixed at zero or false, fRadius fills the image
				// rotation, and SubPriority fills the priority.
				foreach ( MeshedImageElement imageElement in miesshImageList )
				{
					PARTS_TREE_PARAMS_ELEMENT param = new PARTS_TREE_PARAMS_ELEMENT();
					param.Name = imageElement.Name;
					param.vImagePos[ 0 ] = imageElement.fPosX;
					param.vImagePos[ 1 ] = imageElement.fPosY;
					param.vImageScale[ 0 ] = imageElement.fScaleX;
					param.vImageScale[ 1 ] = imageElement.fScaleY;
					param.fImageRotation = imageElement.fRadius;
					param.bFloatBone = false;  // 常時無し
					param.bImage = false;  // 常時無し
					param.vPos[ 0 ] = 0.0f;  // 常時無し
					param.vPos[ 1 ] = 0.0f;  // 常時無し
					param.fRotation = 0.0f;  // 常時無し
					param.SpriteName = imageElement.SpriteName;
					param.Priority = imageElement.SubPriority;
					param.bVisible = ( imageElement.bVisible == 0 ) ? false : true;
					param.bMeshedImage = true;  // メッシュイメージなりを明記
					paramPartsTree.aPartsTree.Add( param );
					// タイムテーブル視点用のモーション再生用ツリー要素
					MOTION_PARTS_TREE_ELEMENT paramMotionPartsTreeElement = new MOTION_PARTS_TREE_ELEMENT( imageElement.Name, true /* メッシュイメージ */ );
					paramMotionPartsTreeTime.aMotionPartsTree.Add( paramMotionPartsTreeElement );
				}
			}

			// 選択状態を取得--モーション用
			string currentMotionName = "";
			// The current motion name is set as SelectedMotionName on both motion trees.
			this.m_pGMCMT_Interface.GetCurrentGMSPCurrentMotionName( ref currentMotionName );
			paramMotionPartsTreeTime.SelectedMotionName = currentMotionName;
			paramMotionPartsTreeUVE.SelectedMotionName = currentMotionName;

			// ソートして終 - 名前順
			paramPartsTree.SortByName();
			paramMotionPartsTreeTime.SortByName();
			paramMotionPartsTreeUVE.SortByName();
			// selectedName and selectedSubName go only to the parts list; the motion views get
			// their trees without them.
			app.Send__UpdatePartsList( paramPartsTree, selectedName, selectedSubName );
			app.Send__UpdateTimeTablePartsList( paramMotionPartsTreeTime );
			app.Send__UpdateUVEPartsList( paramMotionPartsTreeUVE );
		}

		/// <summary>
		/// Sorts the list in place by Name, then recurses into each element's aChildPrarts, so
		/// every level of the tree ends up ordered. The Comparison delegate is created on first use
		/// and cached in m_PartsElementComparison.
		/// </summary>
		private void SortTree( List< PARTS_TREE_PARAMS_ELEMENT > list )
		{
			List< PARTS_TREE_PARAMS_ELEMENT > l = list;
			if ( m_PartsElementComparison == default(Comparison< PARTS_TREE_PARAMS_ELEMENT >) ) m_PartsElementComparison = new Comparison< PARTS_TREE_PARAMS_ELEMENT >( ComparePartsElementName );
			l.Sort( m_PartsElementComparison );
			foreach ( PARTS_TREE_PARAMS_ELEMENT element in list )
			{
				SortTree( element.aChildPrarts );
			}
		}

		/// <summary>
		/// Same recursive in-place sort for motion-tree elements, ordered by PartsName, with its
		/// own delegate cached in m_MotionPartsElementComparison.
		/// </summary>
		private void SortMotionTree( List< MOTION_PARTS_TREE_ELEMENT > list )
		{
			List< MOTION_PARTS_TREE_ELEMENT > l = list;
			if ( m_MotionPartsElementComparison == default(Comparison< MOTION_PARTS_TREE_ELEMENT >) ) m_MotionPartsElementComparison = new Comparison< MOTION_PARTS_TREE_ELEMENT >( CompareMotionPartsElementName );
			l.Sort( m_MotionPartsElementComparison );
			foreach ( MOTION_PARTS_TREE_ELEMENT element in list )
			{
				SortMotionTree( element.aChildParts );
			}
		}
		
		/// <summary>
		/// Creates a new project from Text1 and Text2 of m_CommandHolder3. It reloads sprites from
		/// Text1, selects the first sprite and calls NewProject; on success it pushes the motion
		/// list, combo motions and parts tree to the UI. Bone matrices are sent and the windows
		/// unlocked whether or not an error occurred, and any error dialog appears only after the
		/// unlock.
		/// </summary>
		private void NewProjectProc()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			CommandHolder3 l_arg = this.m_CommandHolder3;
			app.Send__AllWindowLock( true, true, true, false );
			bool errorDetected = false;
			string errorDescripption = "";
			List< string > spriteList = new List< string >();
			this.m_pGMCMT_Interface.ReloadSSPSprite( l_arg.com.Text1, ref spriteList );
			// An empty sprite list stops the load before NewProject is called, and a fixed message
			// becomes the error text.
			if ( spriteList.Count <= 0 )
			{
				errorDetected = true;
				errorDescripption = "スプライト用のイメージファイルが見つかりませんでした";
			}
			if ( !errorDetected )
			{
				// スプライトリストをUIへ転送
				string selectionName = "";
				// selectionName is always empty at this point and spriteList is non-empty here, so
				// the first sprite is selected.
				if ( selectionName == "" && spriteList.Count > 0 )
				{
					selectionName = spriteList[ 0 ];
				}
				string[] transferArray = new string[ spriteList.Count ];
				int i;
				for ( i = 0 ; i < spriteList.Count ; ++i )
				{
					transferArray[ i ] = spriteList[ i ];
				}
				uint width = 0;
				uint height = 0;
				// ChangeSSPSelection fills width and height through its ref arguments, and these
				// are forwarded to the UI with the list.
				this.m_pGMCMT_Interface.ChangeSSPSelection( selectionName, ref width, ref height );
				app.Send__UpdateSpriteList( transferArray, selectionName, width, height );
				// A return of 0 from NewProject means failure; the message then comes from
				// GetLastError.
				if ( this.m_pGMCMT_Interface.NewProject( l_arg.com.Text1, l_arg.com.Text2 ) == 0 )
				{
					errorDetected = true;
					this.m_pGMCMT_Interface.GetLastError( ref errorDescripption );
				}
			}
			if ( !errorDetected )
			{
				List< string > motionNameList = new List< string >();
				// Motion names are fetched one index at a time into the reused buffer, and the
				// list is sent with "Default" as the second argument.
				int motionCount = this.m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
				string buffer = "";
				for ( uint i = 0 ; i < motionCount ; ++i )
				{
					this.m_pGMCMT_Interface.GetCurrentGMSPMotionName( ref buffer, i );
					motionNameList.Add( buffer );
				}
				app.Send__UpdateTimeTableMotionList( motionNameList, "Default" );
				this.UpdateComboMotionSelector();
				this.UpdatePartsTree( "", "" );
			}
			// ボーン行列の取り込み
			string boneMetrices = "";
			// This step also runs after an error, so the UI receives whatever GetBoneMetrices
			// returns for the current state.
			this.m_pGMCMT_Interface.GetBoneMetrices( ref boneMetrices );
			app.Send__UpdateBoneMetrices( boneMetrices );
			// ロック解除
			app.Send__AllWindowLock( false, true, false, true );
			// The error dialog is sent after the lock has been released.
			if ( errorDetected )
			{
				app.Send__ErrorDialog( "ファイルオープンエラー", errorDescripption );
			}
			// The path is stored in the application properties even when loading failed.
			Application.Current.Properties[ "CurrentProject_Path" ] = l_arg.com.Text1;  // 最終使用パスをメインウィンドウに告示
			app.Send__RecoverKeyboardFocus();
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}

		/// <summary>
		/// Opens an existing project. The current project is cleaned up first; the method then
		/// follows the sprite, load and UI-update sequence of NewProjectProc, using OpenProject,
		/// and also refreshes the sprite animation controls. On failure the error is shown and the
		/// project is cleaned up again.
		/// </summary>
		private void OpenProjectProc()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			CommandHolder4 l_arg = this.m_CommandHolder4;
			app.Send__AllWindowLock( true, true, true, false );
			
			// プロジェクト閉じる
			this.ResetRenderCounter();
			// ResetRenderCounter runs before CleanupProject here and in the failure path below.
			this.m_pGMCMT_Interface.CleanupProject();
			
			// 新規作成を実施
			bool errorDetected = false;
			string errorDescripption = "";
			List< string > spriteList = new List< string >();
			this.m_pGMCMT_Interface.ReloadSSPSprite( l_arg.com.Text1, ref spriteList );
			if ( spriteList.Count <= 0 )
			{
				errorDetected = true;
				errorDescripption = "スプライト用のイメージファイルが見つかりませんでした";
			}
			if ( !errorDetected )
			{
				// スプライトリストをUIへ転送
				string selectionName = "";
				if ( selectionName == "" && spriteList.Count > 0 )
				{
					selectionName = spriteList[ 0 ];
				}
				string[] transferArray = new string[ spriteList.Count ];
				int i;
				for ( i = 0 ; i < spriteList.Count ; ++i )
				{
					transferArray[ i ] = spriteList[ i ];
				}
				uint width = 0;
				uint height = 0;
				this.m_pGMCMT_Interface.ChangeSSPSelection( selectionName, ref width, ref height );
				app.Send__UpdateSpriteList( transferArray, selectionName, width, height );
				if ( this.m_pGMCMT_Interface.OpenProject( l_arg.com.Text1, l_arg.com.Text2 ) == 0 )
				{
					errorDetected = true;
					this.m_pGMCMT_Interface.GetLastError( ref errorDescripption );
				}
			}
			if ( !errorDetected )
			{
				List< string > motionNameList = new List< string >();
				int motionCount = this.m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
				string buffer = "";
				for ( uint i = 0 ; i < motionCount ; ++i )
				{
					this.m_pGMCMT_Interface.GetCurrentGMSPMotionName( ref buffer, i );
					motionNameList.Add( buffer );
				}
				app.Send__UpdateTimeTableMotionList( motionNameList, "Default" );
				this.UpdateComboMotionSelector();
				this.UpdatePartsTree( "", "" );
			}
			// ボーン行列の取り込み
			string boneMetrices = "";
			this.m_pGMCMT_Interface.GetBoneMetrices( ref boneMetrices );
			app.Send__UpdateBoneMetrices( boneMetrices );
			// スプライトアニメーション情報の更新読み込み
			uint sppIndex = 0;
			uint sppSpeed = 0;
			bool sppLoop = false;
			uint sppInFrame = 0;
			uint sppOutFrame = 0;
			uint sppCurrentFrame = 0;
			bool sppPlay = false;
			bool sppReverse = false;
			bool sppWaitPolicy = false;
			bool sppFilter = false;
			double sppPlaybackFrame = 0.0;
			bool sppCheckPlaybackFrame = false;
			uint sppPlaybackFrameMilliseconds = 0;
			// GetSSPCurrentSpriteStatus fills every status value through ref arguments; all but
			// the first two are forwarded to Send__SPPAnimationControlUpdate.
			this.m_pGMCMT_Interface.GetSSPCurrentSpriteStatus( ref sppIndex, ref sppSpeed, ref sppLoop, ref sppInFrame, ref sppOutFrame, ref sppCurrentFrame, ref sppPlay, ref sppReverse,
				ref sppWaitPolicy, ref sppFilter, ref sppPlaybackFrame, ref sppCheckPlaybackFrame, ref sppPlaybackFrameMilliseconds );
			app.Send__SPPAnimationControlUpdate( sppLoop, sppInFrame, sppOutFrame, sppCurrentFrame, sppPlay, sppReverse, sppWaitPolicy, sppFilter, sppPlaybackFrame,
				sppCheckPlaybackFrame, sppPlaybackFrameMilliseconds );

			// ロック解除
			app.Send__AllWindowLock( false, true, false, true );
			// After the error dialog, cleanup runs again, with the render counter reset first.
			if ( errorDetected )
			{
				app.Send__ErrorDialog( "ファイルオープンエラー", errorDescripption );
				// プロジェクト修復
				this.ResetRenderCounter();
				this.m_pGMCMT_Interface.CleanupProject();
			}
			Application.Current.Properties[ "CurrentProject_Path" ] = l_arg.com.Text1;  // 最終使用パスをメインウィンドウに告示
			app.Send__RecoverKeyboardFocus();
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}

		/// <summary>
		/// Depth-first search from element for a node named targetName. The first match in
		/// pre-order gets me appended to its aChildPrarts, and the true result stops the whole
		/// search. Returns false when no node in this subtree matches, in which case nothing is
		/// changed.
		/// </summary>
		private bool CheckParentElement( PARTS_TREE_PARAMS_ELEMENT element, string targetName, PARTS_TREE_PARAMS_ELEMENT me )
		{
			// パーツツリーのデータを再帰的に走査して指定の名前と合致する要素名を見つけて自身を加えて終わる
			//　合致するツリーが見つからなかった場合、false
			if ( element.Name == targetName )
			{
				element.aChildPrarts.Add( me );
				return true;
			}
			else
			{
				foreach ( PARTS_TREE_PARAMS_ELEMENT _element in element.aChildPrarts )
				{
					bool gotcha = CheckParentElement( _element, targetName, me );
					if ( gotcha ) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same search over the motion tree, matched on PartsName and appending to aChildParts.
		/// </summary>
		private bool CheckParentElementMotion( MOTION_PARTS_TREE_ELEMENT element, string targetName, MOTION_PARTS_TREE_ELEMENT me )
		{
			// パーツツリーのデータを再帰的に走査して指定の名前と合致する要素名を見つけて自身を加えて終わる
			//　合致するツリーが見つからなかった場合、false
			if ( element.PartsName == targetName )
			{
				element.aChildParts.Add( me );
				return true;
			}
			else
			{
				foreach ( MOTION_PARTS_TREE_ELEMENT _element in element.aChildParts )
				{
					bool gotcha = CheckParentElementMotion( _element, targetName, me );
					if ( gotcha ) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Saves the project with Text1, Text2 and Flag2 from m_CommandHolder5, passing false as
		/// the third argument. A 0 return is reported through GetLastError and an error dialog
		/// shown after the unlock. Here the unlock passes false as its last argument and keyboard
		/// focus is not recovered.
		/// </summary>
		private void SaveProjectProc()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			CommandHolder5 l_arg = this.m_CommandHolder5;
			app.Send__AllWindowLock( true, true, true, false );
			bool errorDetected = false;
			string errorDescripption = "";
			if ( this.m_pGMCMT_Interface.SaveProject( l_arg.com.Text1, l_arg.com.Text2, false, l_arg.com.Flag2 ) == 0 )
			{
				errorDetected = true;
				this.m_pGMCMT_Interface.GetLastError( ref errorDescripption );
			}
			app.Send__AllWindowLock( false, true, false, false );
			if ( errorDetected )
			{
				app.Send__ErrorDialog( "保存中のエラー", errorDescripption );
			}
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}

		/// <summary>
		/// Applies the animation settings from m_CommandHolder6 in one call, then reads the status
		/// back and sends it to the UI, so the UI receives the values read after applying. The
		/// first two status outputs are sent as the sprite cut size.
		/// </summary>
		private void SpriteAnimationSettingProc()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			CommandHolder6 l_arg = this.m_CommandHolder6;
			app.Send__AllWindowLock( true, true, false, false );
			// Flags 1 to 6, Numbers 1 to 4 and Value are passed by position, so this order has to
			// match the interface method's parameter list.
			this.m_pGMCMT_Interface.SPPCurrentSpriteAnimationSetting( l_arg.com.Flag1, l_arg.com.Number1, l_arg.com.Number2, l_arg.com.Number3, l_arg.com.Flag2, l_arg.com.Flag3, l_arg.com.Flag4,
				l_arg.com.Flag5, l_arg.com.Value, l_arg.com.Flag6, l_arg.com.Number4 );
			uint wantSpriteCutWidth = 0;
			uint wantSpriteCutHeight = 0;
			bool sppLoop = false;
			uint sppInFrame = 0;
			uint sppOutFrame = 0;
			uint sppCurrentFrame = 0;
			bool sppPlay = false;
			bool sppReverse = false;
			bool sppWaitPolicy = false;
			bool sppFilter = false;
			double sppPlaybackFrame = 0.0;
			bool sppCheckPlaybackFrame = false;
			uint sppPlaybackFrameMilliseconds = 0;
			this.m_pGMCMT_Interface.GetSSPCurrentSpriteStatus( ref wantSpriteCutWidth, ref wantSpriteCutHeight, ref sppLoop, ref sppInFrame, ref sppOutFrame, ref sppCurrentFrame,
				ref sppPlay, ref sppReverse, ref sppWaitPolicy, ref sppFilter, ref sppPlaybackFrame, ref sppCheckPlaybackFrame, ref sppPlaybackFrameMilliseconds );
			app.Send__InformCurrentSpriteSize( wantSpriteCutWidth, wantSpriteCutHeight );
			app.Send__SPPAnimationControlUpdate( sppLoop, sppInFrame, sppOutFrame, sppCurrentFrame, sppPlay, sppReverse, sppWaitPolicy, sppFilter, sppPlaybackFrame,
				sppCheckPlaybackFrame, sppPlaybackFrameMilliseconds );
			app.Send__AllWindowLock( false, true, false, false );
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}
		
		/// <summary>
		/// Switches the current sprite to l_arg.com.Text and sends the resulting cut size and
		/// animation status to the UI. The width and height filled by ChangeSSPSelection are passed
		/// again as the first two ref arguments of GetSSPCurrentSpriteStatus, so the values sent
		/// are those left in them by that call.
		/// </summary>
		private void ChangeSpriteSelectionProc()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			CommandHolder7 l_arg = this.m_CommandHolder7;
			app.Send__AllWindowLock( true, true, false, false );
			uint wantSpriteCutWidth = 0;
			uint wantSpriteCutHeight = 0;
			this.m_pGMCMT_Interface.ChangeSSPSelection( l_arg.com.Text, ref wantSpriteCutWidth, ref wantSpriteCutHeight );
			bool sppLoop = false;
			uint sppInFrame = 0;
			uint sppOutFrame = 0;
			uint sppCurrentFrame = 0;
			bool sppPlay = false;
			bool sppReverse = false;
			bool sppWaitPolicy = false;
			bool sppFilter = false;
			double sppPlaybackFrame = 0.0;
			bool sppCheckPlaybackFrame = false;
			uint sppPlaybackFrameMilliseconds = 0;
			this.m_pGMCMT_Interface.GetSSPCurrentSpriteStatus( ref wantSpriteCutWidth, ref wantSpriteCutHeight, ref sppLoop, ref sppInFrame, ref sppOutFrame, ref sppCurrentFrame,
				ref sppPlay, ref sppReverse, ref sppWaitPolicy, ref sppFilter, ref sppPlaybackFrame, ref sppCheckPlaybackFrame, ref sppPlaybackFrameMilliseconds );
			app.Send__InformCurrentSpriteSize( wantSpriteCutWidth, wantSpriteCutHeight );
			app.Send__SPPAnimationControlUpdate( sppLoop, sppInFrame, sppOutFrame, sppCurrentFrame, sppPlay, sppReverse, sppWaitPolicy, sppFilter, sppPlaybackFrame,
				sppCheckPlaybackFrame, sppPlaybackFrameMilliseconds );
			app.Send__AllWindowLock( false, true, false, false );
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}

		/// <summary>
		/// Reloads sprites from Text1 and selects Text2, or the first sprite when Text2 is empty.
		/// When both the list and Text2 are empty, selectionName stays empty and an empty array is
		/// sent; this path shows no error dialog.
		/// </summary>
		private void ReloadSpriteProc()
		{
			App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
			CommandHolder8 l_arg = this.m_CommandHolder8;
			app.Send__AllWindowLock( true, true, false, false );
			List< string > spriteList = new List< string >();
			this.m_pGMCMT_Interface.ReloadSSPSprite( l_arg.com.Text1, ref spriteList );
			string selectionName = l_arg.com.Text2;
			if ( selectionName == "" && spriteList.Count > 0 )
			{
				selectionName = spriteList[ 0 ];
			}
			string[] transferArray = new string[ spriteList.Count ];
			int i;
			for ( i = 0 ; i < spriteList.Count ; ++i )
			{
				transferArray[ i ] = spriteList[ i ];
			}
			uint width = 0;
			uint height = 0;
			this.m_pGMCMT_Interface.ChangeSSPSelection( selectionName, ref width, ref height );
			app.Send__UpdateSpriteList( transferArray, selectionName, width, height );
			app.Send__AllWindowLock( false, true, false, false );
			this.m_pStateHandler = new StateHandler( this.State_Running );  // 次の関数（アイドル処理）をセット
		}
		
		/// <summary>
		/// Creates a new BMPExpProgress window on each call and keeps it in m_BMPExpProgress, which
		/// CloseBMPExportProgress closes.
		/// </summary>
		private void ShowBMPExportProgress()
		{
			this.m_BMPExpProgress = new BMPExpProgress();
			this.m_BMPExpProgress.Show();
		}

		/// <summary>
		/// Expects ShowBMPExportProgress to have run first, so that m_BMPExpProgress refers to a
		/// window.
		/// </summary>
		private void CloseBMPExportProgress()
		{
			this.m_BMPExpProgress.Close();
		}

		/// <summary>
		/// Comparison used by SortTree: string.Compare orders by the current culture and treats
		/// null as less than any string.
		/// </summary>
		private static int ComparePartsElementName( PARTS_TREE_PARAMS_ELEMENT x, PARTS_TREE_PARAMS_ELEMENT y )
		{
			return string.Compare( x.Name, y.Name );
		}

		/// <summary>
		/// Comparison used by SortMotionTree, ordering by PartsName in the same way.
		/// </summary>
		private static int CompareMotionPartsElementName( MOTION_PARTS_TREE_ELEMENT x, MOTION_PARTS_TREE_ELEMENT y )
		{
			return string.Compare( x.PartsName, y.PartsName );
		}

		/// <summary>
		/// Holds the App reference for a method that shows a fixed definition-name error in a
		/// message box owned by the main window. app must be set before the method runs, since the
		/// owner comes from it.
		/// </summary>
		private sealed class DefinitionNameError_Closure
		{
			// Methods
			public void refreshPartsDefinition_DialogueCall()
			{
				string errorDescripption = @"内部的な問題で定義名が変更できませんでした、他の名前を見当して下さい。";
				string errorTitle = @"定義名変更エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}

			// Fields
			public App app;
		}

		/// <summary>
		/// Message-box holder for a duplicate motion name; like the other error closures, it needs
		/// app assigned before the call.
		/// </summary>
		private sealed class MotionNameError_Closure
		{
			public void MotionNameExchange_DialogueCall()
			{
				string errorDescripption = @"名前が重複しています";
				string errorTitle = @"モーション名変更エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}
			
			// Fields
			public App app;
		}

		/// <summary>
		/// Two part-name errors: the first is a plain duplicate, the second a name treated as a
		/// duplicate because it produces the same hash as another part.
		/// </summary>
		private sealed class PartsNameError_Closure
		{
			public void refreshPartsName_DialogueCall()
			{
				string errorDescripption = @"名前が重複しています";
				string errorTitle = @"パーツ名変更エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}
			public void refreshPartsName_DialogueCall2()
			{
				string errorDescripption = "内部処理上、他のパーツ名と重複と見なされるパーツ名（同一ハッシュの生成）が指定されました。別の名前を指定して下さい。";
				string errorTitle = "パーツ名変更エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}

			// Fields
			public App app;
		}

		/// <summary>
		/// Message-box holder for part copy errors, reporting that some parts may not have been
		/// copied.
		/// </summary>
		private sealed class CopyPartsError_Closure
		{
			public void copyParts_DialogueCall()
			{
				string errorDescripption = @"エラーが発生しました。コピー先のパーツ名が決定できなかった等の原因により、一部のパーツがコピーされなかった可能性があります。";
				string errorTitle = @"パーツ複製エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}

			// Fields
			public App app;
		}

		/// <summary>
		/// Meshed-image name errors in the same two forms, a plain duplicate and a hash collision;
		/// the second uses the part-name error title.
		/// </summary>
		private sealed class MeshedImageNameError_Closure
		{
			public void RefreshMeshedImageName_DialogueCall()
			{
				string errorDescripption = "名前が重複しています";
				string errorTitle = "メッシュイメージ名変更エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}
			public void RefreshMeshedImageName_DialogueCall2()
			{
				string errorDescripption = "内部処理上、他のパーツ名と重複と見なされるパーツ名（同一ハッシュの生成）が指定されました。別の名前を指定して下さい。";
				string errorTitle = "パーツ名変更エラー";
				System.Windows.Forms.MessageBox.Show( this.app.refMainWindow, errorDescripption, errorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}

			// Fields
			public App app;
		}

		/// <summary>
		/// Pairs the owning GMCMTInterface with the command arguments, so the event closures can
		/// reach m_pGMCMT_Interface and pass args.Text and args.Number.
		/// </summary>
		private sealed class MotionEvent_Closure
		{
			// Fields
			public GMCMTInterface owner;
			public EditCommand102 args;
		}

		/// <summary>
		/// Edits the event at the selected frame of the current motion. The StringInput dialog is
		/// shown only when GetCurrentMotionSelectedFrameEvent returns 1; it is prefilled with the
		/// current event text and placed 32 units right of and below the main window's top-left
		/// corner. Confirming passes the entered text to SetCurrentMotionEvent, and cancelling
		/// changes nothing.
		/// </summary>
		private sealed class MotionEventUpdate_Closure
		{
			public void motionEvent_delegate_UpdateEvent()
			{
				string event_Buffer = "";
				if ( this.motionEvent.owner.m_pGMCMT_Interface.GetCurrentMotionSelectedFrameEvent( ref event_Buffer ) == 1 )
				{
					StringInput dialog = new StringInput();
					dialog.Initialize( this.app.refMainWindow, "このフレームのイベントを更新します。新しいイベント名を入力してください。\n" +
						"複数のイベントを設定する場合は、イベント名を[ , (カンマ)]で区切って下さい。また、半角スペースは無視されます。",
						@"イベント更新", event_Buffer, this.app.refMainWindow.Left + 32.0, this.app.refMainWindow.Top + 32.0 );
					dialog.Owner = this.app.refMainWindow;
					dialog.ShowDialog();
					if ( dialog.DialogResult == true )
					{
						this.motionEvent.owner.m_pGMCMT_Interface.SetCurrentMotionEvent( this.motionEvent.args.Text, this.motionEvent.args.Number, dialog.StringInputText.Text );
					}
				}
			}
			
			// Fields
			public MotionEvent_Closure motionEvent;
			public App app;
		}

		/// <summary>
		/// Adds events to the current motion from EventEditWindow values. Each number is parsed
		/// separately and falls back to 0 when parsing fails; then loopBegin is clamped to 1..5 and
		/// loopEnd is raised to at least 1. For example, an empty frame-number box gives 0, which
		/// becomes 1, and 9 becomes 5. Nothing is added if the dialog is not confirmed.
		/// </summary>
		private sealed class MotionEventAdd_Closure
		{
			public void motionEvent_delegate_AddEvents()
			{
				EventEditWindow dialog = new EventEditWindow();
				dialog.Owner = this.app.refMainWindow;
				dialog.ShowDialog();
				if ( dialog.DialogResult == true )
				{
					// ダイアログから各種パラメータを取得
					string eventName = dialog.TextBox_Value1.Text;
					// The initial -1 of loopPeriod is always overwritten, either by the parsed
					// value or by 0 on failure.
					int frameCount = 0, loopPeriod = -1, loopBegin = 0, loopEnd = 0;
					try
					{
						frameCount = Int32.Parse( dialog.TextBox_Value2.Text );
					}
					catch ( Exception e )
					{
						frameCount = 0;
					}
					try
					{
						loopPeriod = Int32.Parse( dialog.TextBox_Value3.Text );
					}
					catch ( Exception e )
					{
						loopPeriod = 0;
					}
					// IsChecked is a nullable bool, so comparing with true maps both unchecked and
					// indeterminate to false.
					bool fillFrame = ( dialog.CheckBox_IsSync.IsChecked == true );
					try
					{
						loopBegin = Int32.Parse( dialog.TextBox_FrameNumber.Text );
					}
					catch ( Exception e )
					{
						loopBegin = 0;
					}
					try
					{
						loopEnd = Int32.Parse( dialog.TextBox_Value4.Text );
					}
					catch ( Exception e )
					{
						loopEnd = 0;
					}
					if ( loopBegin < 1 )
					{
						loopBegin = 1;
					}
					// The upper limit of 5 comes from the limit stated in the comment here.
					if ( loopBegin > 5 /* GMCMTDLLで属性を５つまでに規定している */ )
					{
						loopBegin = 5;
					}
					if ( loopEnd < 1 )
					{
						loopEnd = 1;
					}
					// DLL呼び出し
					this.motionEvent.owner.m_pGMCMT_Interface.AddCurrentMotionMultiEvents( this.motionEvent.args.Text, this.motionEvent.args.Number, eventName, frameCount,
						loopPeriod, fillFrame, loopBegin, loopEnd );
				}
			}

			// Fields
			public MotionEvent_Closure motionEvent;
			public App app;
		}

		private sealed partial class App_Closure
		{
			// Fields
			public App app;
		}

		/// <summary>
		/// Holds the list of allowed parent names that SelectPartsParent builds for the selector
		/// dialog.
		/// </summary>
		private sealed class ParentCandidates_Closure
		{
			// Fields
			public List< string > names;  // 在りうる親パーツ名リスト
		}

		/// <summary>
		/// Carries data into and out of the parent selector dialog, which runs through
		/// Dispatcher.Invoke on the main window's thread.
		/// </summary>
		private sealed class ParentSelector_Closure
		{
			// 親パーツ選択ダイアログ
			public void ParentSelector_DialogueCall()
			{
				App app = (App)Application.Current.Properties[ "APP_INSTANCE" ];
				ParentSelectorDlg dialog = new ParentSelectorDlg();
				dialog.Owner = app.refMainWindow;
				dialog.Initialize( this.candidates.names, this.boneInfo.strParentName );
				// Result is preset to CANCEL, so unless the dialog sets OK, isOK ends up false.
				dialog.Result = ParentSelectorDlg.RESULT.CANCEL;
				dialog.ShowDialog();
				this.isOK = ( dialog.Result == ParentSelectorDlg.RESULT.OK );
				// newParent is copied even on cancel; SelectPartsParent uses it only when isOK is
				// true.
				this.newParent = dialog.NewParent;
			}

			// Fields
			public ParentCandidates_Closure candidates;
			public SELECT_BONE_INFO boneInfo;
			public bool isOK;
			public string newParent;
		}
	}
}
