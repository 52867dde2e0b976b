/*
 * Runs the editor's engine thread. ThreadProc creates the native engine interface, then loops
 * until the quit event is signaled or the engine is released. In the running state, each pass
 * moves queued commands under m_QueueLock, drains them one at a time through ProcessCommand,
 * renders, and pushes engine state back to the App (project flags, bone data, time-table frame,
 * UVE focus, cursor, timely parameters). In any other state, the pass calls the current
 * m_pStateHandler instead; BMPExportProc is one such handler and sets State_Running again when it
 * finishes. An exception anywhere in the loop is shown in a dialog, written to exception.log, and
 * ends the thread with the same finished signal as a normal exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace RENMETEC
{
	internal partial class GMCMTInterface
	{
		/// <summary>
		/// Dequeues and runs at most one command from m_ProcQueue. Returns true when a command was
		/// handled, so the caller can loop until the queue is empty. Returns false on an empty
		/// queue, and also after the release command, which stops draining even if more commands
		/// remain.
		/// </summary>
		private bool ProcessCommand()
		{
			bool result = false;
			// An empty queue returns false at once, which is what ends the drain loop in
			// ThreadProc.
			if (m_ProcQueue.Count > 0)
			{
				result = true;
				EditCommand message = m_ProcQueue.Dequeue();
				// Each case casts the message to the request type for its command and hands it to
				// the matching Do_ method. A type with no case is dequeued and dropped, and still
				// counts as handled.
				switch (message.CommandType)
				{
				case EditCommand.COMMAND_TYPE.COMMAND_0:
				{
					App app = (App)Application.Current.Properties["APP_INSTANCE"];
					EditCommand0 request = (EditCommand0)message;
					// Do_Initialize returns 0 on success. -2 gets its own user-facing message. Any
					// other nonzero value only aborts.
					int initResult = Do_Initialize(request);
					if (initResult == -2)
					{
						// Invoke runs synchronously on the main window's dispatcher, so the dialog
						// call has returned before the exception below is thrown.
						app.refMainWindow.Dispatcher.Invoke((Action)delegate
						{
							app.Send__ErrorDialog(Strings.ENGINE_ERROR, Strings.NOT_SUPPORTED_MOTIONTYPE);
						});
						// Exceptions thrown here leave ProcessCommand and land in ThreadProc's
						// catch, which logs them, signals m_eventFinished and reports the engine
						// as released.
						throw new Exception("error! (Abort App)");
					}
					if (initResult != 0)
					{
						throw new Exception("error! (INITIALIZE_ENGINE)");
					}
					// Only a zero result reaches this notification.
					app.Send__AppEngineInitialized();
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_1:
				{
					float ratio = 0f;
					// The saving ratio is read and stored in the application properties before
					// ReleaseEngine runs, so the value stays available after the engine is gone.
					m_pGMCMT_Interface.GetSavingProperties(ref ratio);
					Application.Current.Properties["TT_SLIDER_RATIO"] = ratio;
					EditCommand1 request = (EditCommand1)message;
					ReleaseEngine();
					App app = (App)Application.Current.Properties["APP_INSTANCE"];
					app.Send__AppEngineReleased();
					app.GMCMT_App_Proc();
					// ThreadProc checks this flag on its next pass and leaves the loop before
					// draining again.
					m_bReleased = true;
					// Returning false here, rather than true, stops the current drain loop
					// immediately, so no further queued command reaches the released engine.
					return false;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_4:
				{
					EditCommand4 request = (EditCommand4)message;
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_2:
				{
					EditCommand2 request = (EditCommand2)message;
					Do_ResizeWindows(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_3:
				{
					EditCommand3 request = (EditCommand3)message;
					Do_InitializeLastPhase(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_5:
				{
					EditCommand5 request = (EditCommand5)message;
					Do_BGSetting(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_6:
				{
					EditCommand6 request = (EditCommand6)message;
					Do_ChangeSpriteSelection(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_7:
				{
					EditCommand7 request = (EditCommand7)message;
					Do_UpdateEditLock(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_8:
				{
					EditCommand8 request = (EditCommand8)message;
					Do_PlayMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_9:
				{
					EditCommand9 request = (EditCommand9)message;
					Do_PauseMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_17:
				{
					EditCommand17 request = (EditCommand17)message;
					Do_SetComboMotionPlay(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_10:
				{
					EditCommand10 request = (EditCommand10)message;
					Do_LockEditUnderMotionPlay(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_11:
				{
					EditCommand11 request = (EditCommand11)message;
					Do_SetIKMode(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_12:
				{
					EditCommand12 request = (EditCommand12)message;
					Do_SetSoundOnOff(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_13:
				{
					EditCommand13 request = (EditCommand13)message;
					Do_SetCompColorMode(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_14:
				{
					EditCommand14 request = (EditCommand14)message;
					Do_ReverseProjectYAxis(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_15:
				{
					EditCommand15 request = (EditCommand15)message;
					Do_ReverseProjectRotation(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_16:
				{
					EditCommand16 request = (EditCommand16)message;
					Do_MainContextMenu(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_18:
				{
					EditCommand18 request = (EditCommand18)message;
					Do_SetCurrentFrame(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_21:
				{
					EditCommand21 request = (EditCommand21)message;
					Do_ReloadSprite(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_44:
				{
					EditCommand44 request = (EditCommand44)message;
					Do_NewProject(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_45:
				{
					EditCommand45 request = (EditCommand45)message;
					Do_OpenProject(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_46:
				{
					EditCommand46 request = (EditCommand46)message;
					Do_SaveProject(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_47:
				{
					EditCommand47 request = (EditCommand47)message;
					Do_CleanupProject(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_48:
				{
					EditCommand48 request = (EditCommand48)message;
					Do_BMPExport(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_49:
				{
					EditCommand49 request = (EditCommand49)message;
					Do_SetAutoSaveState(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_22:
				{
					EditCommand22 request = (EditCommand22)message;
					Do_SpriteAnimationSetting(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_23:
				{
					EditCommand23 request = (EditCommand23)message;
					Do_EditMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_24:
				{
					EditCommand24 request = (EditCommand24)message;
					Do_UpdateViewSetting(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_25:
				{
					EditCommand25 request = (EditCommand25)message;
					Do_MouseMove(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_26:
				{
					EditCommand26 request = (EditCommand26)message;
					Do_InformAppData(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_27:
				{
					SetBoneParams request = (SetBoneParams)message;
					Do_SetBoneView(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_28:
				{
					SelectPartsTreeParams request = (SelectPartsTreeParams)message;
					Do_SelectPartsTree(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_29:
				{
					ReloadAllImagesParams request = (ReloadAllImagesParams)message;
					Do_ReloadAllImages(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_30:
				{
					SelectMotionParams request = (SelectMotionParams)message;
					Do_SelectMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_31:
				{
					SelectMotionPartsParams request = (SelectMotionPartsParams)message;
					Do_SelectMotionParts(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_32:
				{
					SelectMotionFrameParams request = (SelectMotionFrameParams)message;
					Do_SelectMotionFrame(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_33:
				{
					UpdateTimeTableFrameParams request = (UpdateTimeTableFrameParams)message;
					Do_UpdateTimeTable(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_36:
				{
					AddKeyFrameParams request = (AddKeyFrameParams)message;
					Do_AddKeyFrame(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_37:
				{
					DeleteKeyFrameParams request = (DeleteKeyFrameParams)message;
					Do_DeleteKeyFrame(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_38:
				{
					AddColorKeyFrameParams request = (AddColorKeyFrameParams)message;
					Do_AddColorKeyFrame(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_43:
				{
					EditCommand43 request = (EditCommand43)message;
					App app2 = (App)Application.Current.Properties["APP_INSTANCE"];
					Do_KeyboardShortCut_ForUVE(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_42:
				{
					EditCommand42 request = (EditCommand42)message;
					App app3 = (App)Application.Current.Properties["APP_INSTANCE"];
					// Only shortcuts 38, 39 and 43 can lock the windows, and only when the
					// engine's current history type is 3 or 4. For example, Number 39 with history
					// type 4 locks; Number 39 with type 2, or Number 40 with any type, does not.
					bool lockWindows = request.Number == 38 || request.Number == 39 || request.Number == 43;
					int currentHistoryType = m_pGMCMT_Interface.GetCurrentHistoryType();
					lockWindows = lockWindows && (currentHistoryType == 3 || currentHistoryType == 4);
					if (lockWindows)
					{
						app3.Send__AllWindowLock(true, true, false, false);
					}
					// Do_KeyboardShortCut reports which views need refreshing afterwards. The
					// switch maps kind 1 to the parts tree and combo selector, 2 to a rebuilt
					// motion list, 5 to the current motion selection, 6 to view parameters and 4
					// to the time-table frame. Any other value refreshes nothing.
					int updateKind = Do_KeyboardShortCut(request);
					switch (updateKind)
					{
					case 1:
						UpdatePartsTree("", "");
						UpdateComboMotionSelector();
						break;
					case 2:
					{
						List<string> list = new List<string>();
						int currentGMSPMotionCount = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
						string motionName = "";
						// The uint index is compared with the int count after both widen to long,
						// so a zero or negative count yields an empty list and no iterations.
						for (uint index = 0u; index < currentGMSPMotionCount; index++)
						{
							// motionName is passed by ref and reused, so each call overwrites it
							// before it is added to the list.
							m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref motionName, index);
							list.Add(motionName);
						}
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__UpdateTimeTableMotionList(list, "Default");
						string currentMotionName = "";
						// After the list is replaced, the engine's current motion is selected
						// again so the time table does not stay on a stale entry.
						m_pGMCMT_Interface.GetCurrentGMSPCurrentMotionName(ref currentMotionName);
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__RequestChangeMotionSelection(currentMotionName, false);
						UpdateComboMotionSelector();
						break;
					}
					case 5:
					{
						string currentMotionName = "";
						m_pGMCMT_Interface.GetCurrentGMSPCurrentMotionName(ref currentMotionName);
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__RequestChangeMotionSelection(currentMotionName, false);
						break;
					}
					case 6:
					{
						float x = 0f;
						float y = 0f;
						float z = 1f;
						// x, y and z are filled by the engine through ref and forwarded to the App
						// unchanged.
						m_pGMCMT_Interface.GetViewParams(ref x, ref y, ref z);
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__SetViewParamsByAppInterface(x, y, z);
						break;
					}
					case 4:
					{
						// The engine's current motion frame is pushed to the time table with false
						// as the second argument. ThreadProc's automatic frame update passes true
						// instead.
						uint motionFrame = m_pGMCMT_Interface.GetMotionFrame();
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__UpdateTimeTableMotionFrame(motionFrame, false);
						break;
					}
					}
					// The unlock uses the flag computed before the shortcut ran, so every lock
					// taken above is paired with exactly one unlock, even if the shortcut changed
					// the history type.
					if (lockWindows)
					{
						app3.Send__AllWindowLock(false, true, false, false);
					}
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_39:
				{
					EditCommand39 request = (EditCommand39)message;
					Do_AddMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_40:
				{
					EditCommand40 request = (EditCommand40)message;
					Do_CopyMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_41:
				{
					EditCommand41 request = (EditCommand41)message;
					Do_RemoveMotion(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_50:
				{
					EditCommand50 request = (EditCommand50)message;
					Do_SetDefineName(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_51:
				{
					EditCommand51 request = (EditCommand51)message;
					Do_SetProjectSetting(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_52:
				{
					EditCommand52 request = (EditCommand52)message;
					Do_SetProjectMetaData(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_53:
				{
					EditCommand53 request = (EditCommand53)message;
					Do_SetMotionParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_54:
				{
					EditCommand54 request = (EditCommand54)message;
					Do_SetMotionName(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_55:
				{
					EditCommand55 request = (EditCommand55)message;
					Do_SetMotionFrame(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_58:
				{
					EditCommand58 request = (EditCommand58)message;
					Do_SetPartsBoneParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_59:
				{
					EditCommand59 request = (EditCommand59)message;
					Do_SetPartsIKParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_60:
				{
					EditCommand60 request = (EditCommand60)message;
					Do_SetPartsBoneMetaData(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_61:
				{
					EditCommand61 request = (EditCommand61)message;
					Do_SetPartsImageParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_62:
				{
					EditCommand62 request = (EditCommand62)message;
					Do_SetPartsCollisionParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_56:
				{
					EditCommand56 request = (EditCommand56)message;
					Do_SetPartsParent(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_57:
				{
					EditCommand57 request = (EditCommand57)message;
					Do_SetPartsName(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_64:
				{
					EditCommand64 request = (EditCommand64)message;
					Do_AddParts(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_65:
				{
					EditCommand65 request = (EditCommand65)message;
					Do_RemoveSelectItem(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_66:
				{
					EditCommand66 request = (EditCommand66)message;
					Do_ApplyImage(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_67:
				{
					EditCommand67 request = (EditCommand67)message;
					Do_AddCollision(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_68:
				{
					EditCommand68 request = (EditCommand68)message;
					Do_CopyParts(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_69:
				{
					EditCommand69 request = (EditCommand69)message;
					Do_SetItemImageVisible(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_70:
				{
					EditCommand70 request = (EditCommand70)message;
					Do_AddMeshedImage(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_71:
				{
					EditCommand71 request = (EditCommand71)message;
					Do_SetPartsSelectionLock(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_72:
				{
					EditCommand72 request = (EditCommand72)message;
					Do_SetSaveHexFlag(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_73:
				{
					EditCommand73 request = (EditCommand73)message;
					Do_SetSoundVolume(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_74:
				{
					EditCommand74 request = (EditCommand74)message;
					Do_FixPartsPriority(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_75:
				{
					EditCommand75 request = (EditCommand75)message;
					Do_PressEffectSetButton(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_79:
				{
					EditCommand79 request = (EditCommand79)message;
					Do_SetEffectParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_76:
				{
					EditCommand76 request = (EditCommand76)message;
					Do_PressSoundSetButton(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_19:
				{
					EditCommand19 request = (EditCommand19)message;
					Do_SetSoundParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_77:
				{
					EditCommand77 request = (EditCommand77)message;
					Do_PressMotionSetButton(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_78:
				{
					EditCommand78 request = (EditCommand78)message;
					Do_SetMotionSet(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_20:
				{
					EditCommand20 request = (EditCommand20)message;
					Do_Regedit(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_34:
				{
					EditCommand34 request = (EditCommand34)message;
					Do_UVEChangeMeshedImageSelection(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_80:
				{
					EditCommand80 request = (EditCommand80)message;
					Do_UVE_UpdateViewSetting(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_81:
				{
					EditCommand81 request = (EditCommand81)message;
					Do_UVE_ResetUVVertices(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_82:
				{
					EditCommand82 request = (EditCommand82)message;
					Do_UVE_ChangeDivCount(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_87:
				{
					EditCommand87 request = (EditCommand87)message;
					Do_UVE_MouseMove(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_88:
				{
					EditCommand88 request = (EditCommand88)message;
					Do_UVE_SetTextValue(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_89:
				{
					EditCommand89 request = (EditCommand89)message;
					Do_UVE_SetSubMeshIPType(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_90:
				{
					EditCommand90 request = (EditCommand90)message;
					Do_SetMeshedImageName(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_85:
				{
					EditCommand85 request = (EditCommand85)message;
					Do_InformMeshedImageParamsForUVE(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_86:
				{
					EditCommand86 request = (EditCommand86)message;
					Do_ReplaceUVEImage(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_83:
				{
					EditCommand83 request = (EditCommand83)message;
					Do_UVEBoneCellFocus(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_84:
				{
					EditCommand84 request = (EditCommand84)message;
					Do_ApplyMeshedImageWeightParams(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_91:
				{
					EditCommand91 request = (EditCommand91)message;
					Do_PTMouseDown(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_92:
				{
					EditCommand92 request = (EditCommand92)message;
					Do_PTMouseMove(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_93:
				{
					EditCommand93 request = (EditCommand93)message;
					Do_PTMouseWheel(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_63:
				{
					EditCommand63 request = (EditCommand63)message;
					Do_PT_ToolButton(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_94:
				{
					EditCommand94 request = (EditCommand94)message;
					Do_TTMouseDown(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_95:
				{
					EditCommand95 request = (EditCommand95)message;
					Do_TTMouseUp(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_96:
				{
					EditCommand96 request = (EditCommand96)message;
					Do_TTMouseMove(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_97:
				{
					EditCommand97 request = (EditCommand97)message;
					Do_TTMouseWheel(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_103:
				{
					EditCommand103 request = (EditCommand103)message;
					Do_TTMouseOut(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_35:
				{
					EditCommand35 request = (EditCommand35)message;
					Do_TTEditModeButtonClick(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_98:
				{
					EditCommand98 request = (EditCommand98)message;
					Do_TTGridStep(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_99:
				{
					EditCommand99 request = (EditCommand99)message;
					Do_TTSetVolume(request);
					break;
				}
				case EditCommand.COMMAND_TYPE.COMMAND_102:
				{
					EditCommand102 request = (EditCommand102)message;
					Do_TTContextMenu(request);
					break;
				}
				}
			}
			return result;
		}

		/// <summary>
		/// Asks the App to give keyboard focus back through its Send__RecoverKeyboardFocus message.
		/// </summary>
		private void RecoverKeyboardFocus()
		{
			App app = (App)Application.Current.Properties["APP_INSTANCE"];
			app.Send__RecoverKeyboardFocus();
		}

		/// <summary>
		/// Thread body for the engine. Every engine call made here and in the Do_ methods goes
		/// through m_pGMCMT_Interface, which is created on this thread. On exit, normal or
		/// exceptional, it resets m_eventQuit and sets m_eventFinished so a waiting thread can
		/// continue.
		/// </summary>
		private void ThreadProc()
		{
			// Starting at -1 means the first nonnegative frame reported by the engine always
			// differs and is sent.
			int lastMotionFrame = -1;
			try
			{
				App app = (App)Application.Current.Properties["APP_INSTANCE"];
				m_pGMCMT_Interface = new GMCMTI.CGMCMT_Interface();
				// Forces one bone-data push on the first pass after the App reaches initialization
				// state 2, even if the changed flags already agree.
				bool firstUpdate = true;
				while (true)
				{
					app.GMCMT_App_Proc();
					// WaitOne(0) only polls the quit event and never blocks the loop.
					if (m_eventQuit.WaitOne(0))
					{
						break;
					}
					// Delegate equality compares target and method, so this is true only while
					// m_pStateHandler points at this instance's State_Running.
					if (m_pStateHandler == new StateHandler(State_Running))
					{
						app.ProcShortCutKey();
						// The queue event is checked, reset and consumed inside the same lock, so
						// the signal and the commands it announces are handled together.
						lock (m_QueueLock)
						{
							if (m_eventQueue.WaitOne(0))
							{
								m_eventQueue.Reset();
								TakeQueuedCommands();
							}
						}
						if (m_bReleased)
						{
							break;
						}
						// Drains every pending command before rendering. The loop stops early only
						// at the release command.
						while (ProcessCommand())
						{
						}
						// The flushes run after the commands so that view and mouse updates queued
						// by those commands are applied in the same frame they are rendered.
						FlushViewSetting();
						FlushMouseMove();
						On_Render();
						FlushUVEViewSetting();
						FlushUVEMouseMove();
						UpdateHistoryLabels();
						UpdateClipboardLabel();
						bool projectChanged = (bool)Application.Current.Properties["PROJECT_CHANGED"];
						bool engineProjectChanged = m_pGMCMT_Interface.IsProjectChanged();
						bool appInitialized = (int)Application.Current.Properties["AppInitialized"] == 2;
						// Pushes bone data when the App's changed flag disagrees with the
						// engine's, or once after initialization. For example, App false and
						// engine true sends once and stores true; the next pass finds both true
						// and sends nothing.
						if (projectChanged != engineProjectChanged || (appInitialized && firstUpdate))
						{
							Application.Current.Properties["PROJECT_CHANGED"] = engineProjectChanged;
							string boneMetrices = "";
							m_pGMCMT_Interface.GetBoneMetrices(ref boneMetrices);
							app.Send__UpdateBoneMetrices(boneMetrices);
							firstUpdate = false;
						}
						// Only mirrors the engine's opened flag into the application properties;
						// nothing is sent.
						bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
						bool engineProjectOpened = m_pGMCMT_Interface.IsProjectOpened();
						if (projectOpened != engineProjectOpened)
						{
							Application.Current.Properties["PROJECT_OPENED"] = engineProjectOpened;
						}
						// Any nonzero result counts as a failed save and is reported on this pass.
						if (m_pGMCMT_Interface.IsSaveProjectFailed() != 0)
						{
							app.Send__SaveFailed();
						}
						// A negative value means the engine has no frame to report. A frame is
						// sent only when it is nonnegative, differs from the previous pass, and
						// the time-table window exists.
						int motionFrame = m_pGMCMT_Interface.CheckAutoUpdateMotionFrame();
						if (motionFrame >= 0 && lastMotionFrame != motionFrame && app.refTimeTableWindow != null)
						{
							app.Send__UpdateTimeTableMotionFrame((uint)motionFrame, true);
						}
						// This is updated on every pass, including negative ones. A sequence 5, 5
						// sends 5 once, while 5, -1, 5 sends 5 twice.
						lastMotionFrame = motionFrame;
						if (engineProjectOpened && appInitialized)
						{
							// The buffer is sized to UVEFocusElement and pinned, so its fixed
							// address can be read back with PtrToStructure after the engine fills
							// it. The handle is freed on both the true and false paths.
							int size = Marshal.SizeOf(typeof(UVEFocusElement));
							byte[] buffer = new byte[size];
							GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
							IntPtr address = handle.AddrOfPinnedObject();
							if (m_pGMCMT_Interface.CheckUVEFocusParams(ref buffer, (uint)size))
							{
								UVEFocusElement focusParams = (UVEFocusElement)Marshal.PtrToStructure(address, typeof(UVEFocusElement));
								app.Send__InformUVEFocusParams(focusParams);
							}
							handle.Free();
						}
						if (appInitialized && engineProjectOpened)
						{
							// A zero cursor value means no request and is not forwarded.
							uint cursor = m_pGMCMT_Interface.CheckAppRequestCursor();
							if (cursor != 0)
							{
								app.Send__RequestCursor(cursor);
							}
						}
						if (appInitialized && engineProjectOpened)
						{
							uint timelyFrame = 0u;
							float ratio = 0f;
							bool timelyOption1 = false;
							bool timelyOption2 = false;
							bool timelyOption3 = false;
							string timelyText = "";
							bool timelyOption4 = false;
							bool timelyOption5 = false;
							bool timelyOption6 = false;
							// All these values start at defaults and are overwritten through ref.
							// They are sent on every pass while the project is open and the App is
							// initialized, together with the current motion's focus frame event.
							m_pGMCMT_Interface.TimeTable_GetTimelyParams(ref timelyFrame, ref ratio, ref timelyOption1, ref timelyOption2, ref timelyOption3, ref timelyText, ref timelyOption4, ref timelyOption5, ref timelyOption6);
							string focusFrameEvent = "";
							m_pGMCMT_Interface.GetCurrentMotionFocusFrameEvent(ref focusFrameEvent);
							app.Send__TT_TimelyParams(timelyFrame, ratio, timelyOption1, timelyOption2, timelyOption3, timelyText, timelyOption4, timelyOption5, timelyOption6, focusFrameEvent);
						}
					}
					else
					{
						// Any non-running state does its work here instead of command processing.
						// Such a handler must switch back to State_Running itself for commands to
						// be processed again.
						m_pStateHandler();
					}
					// Runs on every pass, whatever the state.
					UpdateScreens();
				}
				m_eventQuit.Reset();
				m_eventFinished.Set();
			}
			catch (Exception e)
			{
				App app2 = (App)Application.Current.Properties["APP_INSTANCE"];
				// Invoke waits for the main window's dispatcher, so the error dialog is requested
				// before the log file is written.
				app2.refMainWindow.Dispatcher.Invoke((Action)delegate
				{
					app2.Send__ErrorDialog(Strings.ENGINE_ERROR, e.Message);
				});
				m_pGMCMT_Interface.OutputLog();
				// The log is written in Shift_JIS to exception.log in the executable's directory.
				// Passing false to StreamWriter overwrites any earlier log rather than appending
				// to it.
				Encoding encoding = Encoding.GetEncoding("Shift_JIS");
				StreamWriter streamWriter = new StreamWriter(m_ExeDirectory + "\\exception.log", false, encoding);
				streamWriter.WriteLine("");
				streamWriter.WriteLine(e.Message);
				streamWriter.WriteLine(e.StackTrace);
				streamWriter.WriteLine("");
				streamWriter.Close();
				// The same completion signals as a normal exit, followed by the released
				// notification, so whoever waits on m_eventFinished is not left blocked after a
				// crash.
				m_eventQuit.Reset();
				m_eventFinished.Set();
				app2.Send__AppEngineReleased();
				app2.GMCMT_App_Proc();
			}
		}

		/// <summary>
		/// Passed to the native export as a callback through AppPrepareProgBar. Despite its name,
		/// it only shows an engine error dialog on the main window's dispatcher. Error code 4 has
		/// its own message; any other code is formatted into the generic one, for example 7 fills
		/// the placeholder of GMSP_PROP_ERROR with 7.
		/// </summary>
		public void PrepareProgBar(int errorCode)
		{
			App ap = (App)Application.Current.Properties["APP_INSTANCE"];
			ap.refMainWindow.Dispatcher.Invoke((Action)delegate
			{
				if (errorCode == 4)
				{
					ap.Send__ErrorDialog(Strings.ENGINE_ERROR, Strings.GMSP_PROP_ERROR_99);
				}
				else
				{
					ap.Send__ErrorDialog(Strings.ENGINE_ERROR, string.Format(Strings.GMSP_PROP_ERROR, errorCode));
				}
			});
		}

		/// <summary>
		/// Runs a BMP export as a state handler on the engine thread, with all windows locked and a
		/// progress window shown. When it finishes, it unlocks the windows, reports failure,
		/// records the output path and returns the thread to State_Running.
		/// </summary>
		private unsafe void BMPExportProc()
		{
			App app = (App)Application.Current.Properties["APP_INSTANCE"];
			CommandHolder1 settings = m_CommandHolder1;
			// The lock and the unlock below use different flag patterns; both are passed straight
			// to Send__AllWindowLock.
			app.Send__AllWindowLock(true, true, true, false);
			app.refMainWindow.Dispatcher.Invoke((Action)ShowBMPExportProgress);
			AppPrepareProgBar progressCallback = PrepareProgBar;
			// The native side receives only a raw function pointer. The GCHandle keeps the
			// delegate from being collected while the export can still call it, and it is freed
			// once the export has returned.
			IntPtr functionPointerForDelegate = Marshal.GetFunctionPointerForDelegate(progressCallback);
			GCHandle callbackHandle = GCHandle.Alloc(progressCallback);
			bool succeeded = true;
			// Flag4 exports each motion of the current GMSP in turn; otherwise a single BMPExport
			// call covers the export.
			if (settings.com.Flag4)
			{
				int currentGMSPMotionCount = m_pGMCMT_Interface.GetCurrentGMSPMotionCount();
				for (uint index = 0u; index < currentGMSPMotionCount; index++)
				{
					string motionName = "";
					// A motion whose name lookup returns 0 is skipped, and succeeded keeps the
					// value from the previous motion.
					if (m_pGMCMT_Interface.GetCurrentGMSPMotionName(ref motionName, index) != 0)
					{
						// A zero return from BMPExport_Mot means failure; the error dialog is
						// shown at once on the dispatcher.
						succeeded = m_pGMCMT_Interface.BMPExport_Mot(motionName, settings.com.Flag1, settings.com.Number1, settings.com.Number2, settings.com.Value, settings.com.Number3, settings.com.Flag2, settings.com.Flag3, settings.com.Text, functionPointerForDelegate.ToPointer()) != 0;
						if (!succeeded)
						{
							app.refMainWindow.Dispatcher.Invoke((Action)delegate
							{
								app.Send__ErrorDialog(Strings.ENGINE_ERROR, Strings.BMP_EXPORT_SAVE_ERROR1);
							});
						}
					}
					// The first failure stops the loop, so later motions are not exported.
					if (!succeeded)
					{
						break;
					}
				}
			}
			else
			{
				succeeded = m_pGMCMT_Interface.BMPExport(settings.com.Flag1, settings.com.Number1, settings.com.Number2, settings.com.Value, settings.com.Number3, settings.com.Flag2, settings.com.Flag3, settings.com.Text, functionPointerForDelegate.ToPointer()) != 0;
			}
			// Freed only after both export paths have returned, so the callback pointer stays
			// valid for the whole export.
			callbackHandle.Free();
			app.refMainWindow.Dispatcher.Invoke((Action)this.CloseBMPExportProgress);
			app.Send__AllWindowLock(false, true, false, false);
			// A failed export also leads to this fixed-text dialog, including the per-motion case
			// that already showed a dialog inside the loop.
			if (!succeeded)
			{
				app.Send__ErrorDialog("Error", "保存中にエラーが発生しました");
			}
			// The export path is stored whether or not the export succeeded.
			Application.Current.Properties["BMPExport_Path"] = settings.com.Text;
			// Restoring State_Running lets ThreadProc resume queue processing on its next pass.
			m_pStateHandler = State_Running;
		}
	}
}
