using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace RENMETEC
{
	internal partial class iiii
	{
		private bool iiijijji()
		{
			bool result = false;
			if (bq.Count > 0)
			{
				result = true;
				iijj message = bq.Dequeue();
				switch (message.jc)
				{
				case iijj.iiii.iiijiiji:
				{
					App app = (App)Application.Current.Properties["APP_INSTANCE"];
					ijii request = (ijii)message;
					int initResult = iijijijj(request);
					if (initResult == -2)
					{
						app.refMainWindow.Dispatcher.Invoke((Action)delegate
						{
							app.Send__ErrorDialog(Strings.eiss, Strings.NOT_SUPPORTED_MOTIONTYPE);
						});
						throw new Exception("error! (Abort App)");
					}
					if (initResult != 0)
					{
						throw new Exception("error! (INITIALIZE_ENGINE)");
					}
					app.Send__AppEngineInitialized();
					break;
				}
				case iijj.iiii.iijiijjj:
				{
					float ratio = 0f;
					bi.GetSavingProperties(ref ratio);
					Application.Current.Properties["TT_SLIDER_RATIO"] = ratio;
					ijij request = (ijij)message;
					jijijjjj();
					App app = (App)Application.Current.Properties["APP_INSTANCE"];
					app.Send__AppEngineReleased();
					app.GMCMT_App_Proc();
					bs = true;
					return false;
				}
				case iijj.iiii.jjij:
				{
					ijji request = (ijji)message;
					break;
				}
				case iijj.iiii.iijjiiii:
				{
					ijjj request = (ijjj)message;
					jijjjiii(request);
					break;
				}
				case iijj.iiii.iiijiijj:
				{
					jiii request = (jiii)message;
					iijijiji(request);
					break;
				}
				case iijj.iiii.ijji:
				{
					jiij request = (jiij)message;
					jjji(request);
					break;
				}
				case iijj.iiii.jiii:
				{
					jiji request = (jiji)message;
					iiijiiij(request);
					break;
				}
				case iijj.iiii.ijijjjij:
				{
					jijj request = (jijj)message;
					jjjijjij(request);
					break;
				}
				case iijj.iiii.iiijjjii:
				{
					jjii request = (jjii)message;
					iijjijij(request);
					break;
				}
				case iijj.iiii.iiijjijj:
				{
					jjij request = (jjij)message;
					iijjijii(request);
					break;
				}
				case iijj.iiii.iijjjiij:
				{
					iiijijij request = (iiijijij)message;
					jjiiijij(request);
					break;
				}
				case iijj.iiii.iiijijji:
				{
					jjji request = (jjji)message;
					iijijjji(request);
					break;
				}
				case iijj.iiii.iijjjjij:
				{
					jjjj request = (jjjj)message;
					jjiijiii(request);
					break;
				}
				case iijj.iiii.ijiijjjj:
				{
					iiijiiii request = (iiijiiii)message;
					jjijjiji(request);
					break;
				}
				case iijj.iiii.iijjjiji:
				{
					iiijiiij request = (iiijiiij)message;
					jjiiijji(request);
					break;
				}
				case iijj.iiii.iijjiiji:
				{
					iiijiiji request = (iiijiiji)message;
					jijjjiji(request);
					break;
				}
				case iijj.iiii.iijjiiij:
				{
					iiijiijj request = (iiijiijj)message;
					jijjjiij(request);
					break;
				}
				case iijj.iiii.iijijjji:
				{
					iiijijii request = (iiijijii)message;
					jijjijji(request);
					break;
				}
				case iijj.iiii.iijijjjj:
				{
					iiijijji request = (iiijijji)message;
					jijjijjj(request);
					break;
				}
				case iijj.iiii.iijijiij:
				{
					iiijijjj request = (iiijijjj)message;
					jijjiiij(request);
					break;
				}
				case iijj.iiii.iiijjjij:
				{
					iijijjii request = (iijijjii)message;
					iijjijji(request);
					break;
				}
				case iijj.iiii.iiijjjji:
				{
					iijijjij request = (iijijjij)message;
					iijjjiii(request);
					break;
				}
				case iijj.iiii.iijjiijj:
				{
					iijijjji request = (iijijjji)message;
					jijjjijj(request);
					break;
				}
				case iijj.iiii.jiij:
				{
					iijijjjj request = (iijijjjj)message;
					iiijijii(request);
					break;
				}
				case iijj.iiii.ijjj:
				{
					iijjiiii request = (iijjiiii)message;
					jjjj(request);
					break;
				}
				case iijj.iiii.iijjjiii:
				{
					iijjiiij request = (iijjiiij)message;
					jjiiijii(request);
					break;
				}
				case iijj.iiii.ijijiijj:
				{
					iiijjiii request = (iiijjiii)message;
					jjijjjji(request);
					break;
				}
				case iijj.iiii.jjji:
				{
					iiijjiij request = (iiijjiij)message;
					iijiijjj(request);
					break;
				}
				case iijj.iiii.iiijjiij:
				{
					iiijjiji request = (iiijjiji)message;
					iijjiiji(request);
					break;
				}
				case iijj.iiii.iiijijjj:
				{
					iiijjijj request = (iiijjijj)message;
					iijjiiii(request);
					break;
				}
				case iijj.iiii.iiijjiii:
				{
					iiijjjii request = (iiijjjii)message;
					iijijjjj(request);
					break;
				}
				case iijj.iiii.iiijjiji:
				{
					SetBoneParams request = (SetBoneParams)message;
					Do_SetBoneView(request);
					break;
				}
				case iijj.iiii.iijjijjj:
				{
					SelectPartsTreeParams request = (SelectPartsTreeParams)message;
					Do_SelectPartsTree(request);
					break;
				}
				case iijj.iiii.iijijiii:
				{
					ReloadAllImagesParams request = (ReloadAllImagesParams)message;
					Do_ReloadAllImages(request);
					break;
				}
				case iijj.iiii.iijjijii:
				{
					SelectMotionParams request = (SelectMotionParams)message;
					Do_SelectMotion(request);
					break;
				}
				case iijj.iiii.iijjijji:
				{
					SelectMotionPartsParams request = (SelectMotionPartsParams)message;
					Do_SelectMotionParts(request);
					break;
				}
				case iijj.iiii.iijjijij:
				{
					SelectMotionFrameParams request = (SelectMotionFrameParams)message;
					Do_SelectMotionFrame(request);
					break;
				}
				case iijj.iiii.ijijjjji:
				{
					UpdateTimeTableFrameParams request = (UpdateTimeTableFrameParams)message;
					Do_UpdateTimeTable(request);
					break;
				}
				case iijj.iiii.iijj:
				{
					AddKeyFrameParams request = (AddKeyFrameParams)message;
					Do_AddKeyFrame(request);
					break;
				}
				case iijj.iiii.jjii:
				{
					DeleteKeyFrameParams request = (DeleteKeyFrameParams)message;
					Do_DeleteKeyFrame(request);
					break;
				}
				case iijj.iiii.ijijiiji:
				{
					iijiijji request = (iijiijji)message;
					jjijjjij(request);
					break;
				}
				case iijj.iiii.iiijijij:
				{
					iijijijj request = (iijijijj)message;
					App app2 = (App)Application.Current.Properties["APP_INSTANCE"];
					iijijjij(request);
					break;
				}
				case iijj.iiii.iiijijii:
				{
					iijijiji request = (iijijiji)message;
					App app3 = (App)Application.Current.Properties["APP_INSTANCE"];
					bool lockWindows = request.iiii == 38 || request.iiii == 39 || request.iiii == 43;
					int currentHistoryType = bi.GetCurrentHistoryType();
					lockWindows = lockWindows && (currentHistoryType == 3 || currentHistoryType == 4);
					if (lockWindows)
					{
						app3.Send__AllWindowLock(true, true, false, false);
					}
					int updateKind = iijijjii(request);
					switch (updateKind)
					{
					case 1:
						jjjijjjj("", "");
						jjjijjii();
						break;
					case 2:
					{
						List<string> list = new List<string>();
						int currentGMSPMotionCount = bi.GetCurrentGMSPMotionCount();
						string motionName = "";
						for (uint index = 0u; index < currentGMSPMotionCount; index++)
						{
							bi.GetCurrentGMSPMotionName(ref motionName, index);
							list.Add(motionName);
						}
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__UpdateTimeTableMotionList(list, "Default");
						string currentMotionName = "";
						bi.GetCurrentGMSPCurrentMotionName(ref currentMotionName);
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__RequestChangeMotionSelection(currentMotionName, false);
						jjjijjii();
						break;
					}
					case 5:
					{
						string currentMotionName = "";
						bi.GetCurrentGMSPCurrentMotionName(ref currentMotionName);
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__RequestChangeMotionSelection(currentMotionName, false);
						break;
					}
					case 6:
					{
						float x = 0f;
						float y = 0f;
						float z = 1f;
						bi.GetViewParams(ref x, ref y, ref z);
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__SetViewParamsByAppInterface(x, y, z);
						break;
					}
					case 4:
					{
						uint motionFrame = bi.GetMotionFrame();
						((App)Application.Current.Properties["APP_INSTANCE"]).Send__UpdateTimeTableMotionFrame(motionFrame, false);
						break;
					}
					}
					if (lockWindows)
					{
						app3.Send__AllWindowLock(false, true, false, false);
					}
					break;
				}
				case iijj.iiii.iiji:
				{
					iijiijjj request = (iijiijjj)message;
					jiij(request);
					break;
				}
				case iijj.iiii.jiji:
				{
					iijijiii request = (iijijiii)message;
					iijiiijj(request);
					break;
				}
				case iijj.iiii.iijijiji:
				{
					iijijiij request = (iijijiij)message;
					jijjiiji(request);
					break;
				}
				case iijj.iiii.iijjjijj:
				{
					iijjiiji request = (iijjiiji)message;
					jjiiijjj(request);
					break;
				}
				case iijj.iiii.ijiijjij:
				{
					iijjiijj request = (iijjiijj)message;
					jjijjiii(request);
					break;
				}
				case iijj.iiii.ijiijjii:
				{
					iijjijii request = (iijjijii)message;
					jjijijjj(request);
					break;
				}
				case iijj.iiii.ijiiiiji:
				{
					iijjijij request = (iijjijij)message;
					jjiijjij(request);
					break;
				}
				case iijj.iiii.ijiiiiij:
				{
					iijjijji request = (iijjijji)message;
					jjiijjii(request);
					break;
				}
				case iijj.iiii.ijiiiiii:
				{
					iijjijjj request = (iijjijjj)message;
					jjiijijj(request);
					break;
				}
				case iijj.iiii.ijiiijji:
				{
					iijjjiji request = (iijjjiji)message;
					jjijiiii(request);
					break;
				}
				case iijj.iiii.ijiiijii:
				{
					iijjjijj request = (iijjjijj)message;
					jjiijjji(request);
					break;
				}
				case iijj.iiii.ijiiijij:
				{
					iijjjjii request = (iijjjjii)message;
					jjiijjjj(request);
					break;
				}
				case iijj.iiii.ijiijiii:
				{
					iijjjjij request = (iijjjjij)message;
					jjijiiji(request);
					break;
				}
				case iijj.iiii.ijiiijjj:
				{
					iijjjjji request = (iijjjjji)message;
					jjijiiij(request);
					break;
				}
				case iijj.iiii.ijiijiji:
				{
					iijjjiii request = (iijjjiii)message;
					jjijijii(request);
					break;
				}
				case iijj.iiii.ijiijiij:
				{
					iijjjiij request = (iijjjiij)message;
					jjijiijj(request);
					break;
				}
				case iijj.iiii.ijii:
				{
					ijiiiiii request = (ijiiiiii)message;
					jiji(request);
					break;
				}
				case iijj.iiii.iijijijj:
				{
					ijiiiiij request = (ijiiiiij)message;
					jijjiijj(request);
					break;
				}
				case iijj.iiii.ijij:
				{
					ijiiiiji request = (ijiiiiji)message;
					jijj(request);
					break;
				}
				case iijj.iiii.iiii:
				{
					ijiiiijj request = (ijiiiijj)message;
					ijji(request);
					break;
				}
				case iijj.iiii.jijj:
				{
					ijiiijii request = (ijiiijii)message;
					iijiijii(request);
					break;
				}
				case iijj.iiii.iijjjjji:
				{
					ijiiijij request = (ijiiijij)message;
					jjiijiij(request);
					break;
				}
				case iijj.iiii.iiij:
				{
					ijiiijji request = (ijiiijji)message;
					jiii(request);
					break;
				}
				case iijj.iiii.ijiijijj:
				{
					ijiiijjj request = (ijiiijjj)message;
					jjijijji(request);
					break;
				}
				case iijj.iiii.ijiijjji:
				{
					ijiijiii request = (ijiijiii)message;
					jjijjiij(request);
					break;
				}
				case iijj.iiii.ijijiiij:
				{
					ijiijiij request = (ijiijiij)message;
					jjijjijj(request);
					break;
				}
				case iijj.iiii.jjjj:
				{
					ijiijiji request = (ijiijiji)message;
					iijijiij(request);
					break;
				}
				case iijj.iiii.iijiiijj:
				{
					ijiijijj request = (ijiijijj)message;
					jijiijii(request);
					break;
				}
				case iijj.iiii.iijjjjii:
				{
					ijiijjjj request = (ijiijjjj)message;
					jjiiiiij(request);
					break;
				}
				case iijj.iiii.iijiijij:
				{
					ijiijjii request = (ijiijjii)message;
					jijiijji(request);
					break;
				}
				case iijj.iiii.ijijiiii:
				{
					ijijiiii request = (ijijiiii)message;
					jjiiiijj(request);
					break;
				}
				case iijj.iiii.iijiijii:
				{
					ijiijjij request = (ijiijjij)message;
					jijiijij(request);
					break;
				}
				case iijj.iiii.ijiiiijj:
				{
					ijiijjji request = (ijiijjji)message;
					jjiiiiji(request);
					break;
				}
				case iijj.iiii.iijiijji:
				{
					ijijiiij request = (ijijiiij)message;
					jijijjji(request);
					break;
				}
				case iijj.iiii.ijjiiijj:
				{
					ijijiiji request = (ijijiiji)message;
					jjjjjiii(request);
					break;
				}
				case iijj.iiii.ijijjjjj:
				{
					ijijiijj request = (ijijiijj)message;
					jjjjjiij(request);
					break;
				}
				case iijj.iiii.ijjiijij:
				{
					ijijijii request = (ijijijii)message;
					jjjjijii(request);
					break;
				}
				case iijj.iiii.ijjiiiji:
				{
					ijijijij request = (ijijijij)message;
					jjjjiiji(request);
					break;
				}
				case iijj.iiii.ijjiijii:
				{
					ijijjiji request = (ijijjiji)message;
					jjjjiijj(request);
					break;
				}
				case iijj.iiii.ijjiijjj:
				{
					ijijjijj request = (ijijjijj)message;
					jjjjijji(request);
					break;
				}
				case iijj.iiii.ijjiijji:
				{
					ijijjjii request = (ijijjjii)message;
					jjjjijij(request);
					break;
				}
				case iijj.iiii.iijjjjjj:
				{
					ijijjjij request = (ijijjjij)message;
					jjiijiji(request);
					break;
				}
				case iijj.iiii.iijijjij:
				{
					ijijjiii request = (ijijjiii)message;
					jijjijij(request);
					break;
				}
				case iijj.iiii.iijijjii:
				{
					ijijjiij request = (ijijjiij)message;
					jijjijii(request);
					break;
				}
				case iijj.iiii.ijjiiiij:
				{
					ijijijji request = (ijijijji)message;
					jjjjijjj(request);
					break;
				}
				case iijj.iiii.ijjiiiii:
				{
					ijijijjj request = (ijijijjj)message;
					jjii(request);
					break;
				}
				case iijj.iiii.iijiiiii:
				{
					ijijjjji request = (ijijjjji)message;
					iijjjijj(request);
					break;
				}
				case iijj.iiii.iijiiiij:
				{
					ijijjjjj request = (ijijjjjj)message;
					iijjjjii(request);
					break;
				}
				case iijj.iiii.iijiiiji:
				{
					ijjiiiii request = (ijjiiiii)message;
					iijjjjij(request);
					break;
				}
				case iijj.iiii.iiijjjjj:
				{
					iijjjjjj request = (iijjjjjj)message;
					jijijjii(request);
					break;
				}
				case iijj.iiii.ijijijjj:
				{
					ijjiiiij request = (ijjiiiij)message;
					jjjiijij(request);
					break;
				}
				case iijj.iiii.ijijjijj:
				{
					ijjiiiji request = (ijjiiiji)message;
					jjjijiij(request);
					break;
				}
				case iijj.iiii.ijijjiii:
				{
					ijjiiijj request = (ijjiiijj)message;
					jjjiijji(request);
					break;
				}
				case iijj.iiii.ijijjiji:
				{
					ijjiijii request = (ijjiijii)message;
					jjjijiii(request);
					break;
				}
				case iijj.iiii.ijijjiij:
				{
					ijjijiii request = (ijjijiii)message;
					jjjiijjj(request);
					break;
				}
				case iijj.iiii.ijijijii:
				{
					ijjijiij request = (ijjijiij)message;
					jjjiiiji(request);
					break;
				}
				case iijj.iiii.ijijijji:
				{
					ijjiijij request = (ijjiijij)message;
					jjjiijii(request);
					break;
				}
				case iijj.iiii.ijijjjii:
				{
					ijjiijji request = (ijjiijji)message;
					jjjijiji(request);
					break;
				}
				case iijj.iiii.ijijijij:
				{
					ijjiijjj request = (ijjiijjj)message;
					jjjiiijj(request);
					break;
				}
				}
			}
			return result;
		}

		private void jijijjij()
		{
			App app = (App)Application.Current.Properties["APP_INSTANCE"];
			app.Send__RecoverKeyboardFocus();
		}

		private void iijjiiij()
		{
			int lastMotionFrame = -1;
			try
			{
				App app = (App)Application.Current.Properties["APP_INSTANCE"];
				bi = new GMCMTI.CGMCMT_Interface();
				bool firstUpdate = true;
				while (true)
				{
					app.GMCMT_App_Proc();
					if (bl.WaitOne(0))
					{
						break;
					}
					if (bu == new a(jjjiiiij))
					{
						app.ProcShortCutKey();
						lock (bn)
						{
							if (bk.WaitOne(0))
							{
								bk.Reset();
								iiijijij();
							}
						}
						if (bs)
						{
							break;
						}
						while (iiijijji())
						{
						}
						jijijiij();
						jijiijjj();
						On_Render();
						jijijijj();
						jijijiji();
						jjjijjji();
						jjjijijj();
						bool projectChanged = (bool)Application.Current.Properties["PROJECT_CHANGED"];
						bool engineProjectChanged = bi.IsProjectChanged();
						bool appInitialized = (int)Application.Current.Properties["AppInitialized"] == 2;
						if (projectChanged != engineProjectChanged || (appInitialized && firstUpdate))
						{
							Application.Current.Properties["PROJECT_CHANGED"] = engineProjectChanged;
							string boneMetrices = "";
							bi.GetBoneMetrices(ref boneMetrices);
							app.Send__UpdateBoneMetrices(boneMetrices);
							firstUpdate = false;
						}
						bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
						bool engineProjectOpened = bi.IsProjectOpened();
						if (projectOpened != engineProjectOpened)
						{
							Application.Current.Properties["PROJECT_OPENED"] = engineProjectOpened;
						}
						if (bi.IsSaveProjectFailed() != 0)
						{
							app.Send__SaveFailed();
						}
						int motionFrame = bi.CheckAutoUpdateMotionFrame();
						if (motionFrame >= 0 && lastMotionFrame != motionFrame && app.refTimeTableWindow != null)
						{
							app.Send__UpdateTimeTableMotionFrame((uint)motionFrame, true);
						}
						lastMotionFrame = motionFrame;
						if (engineProjectOpened && appInitialized)
						{
							int size = Marshal.SizeOf(typeof(UVEFocusElement));
							byte[] buffer = new byte[size];
							GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
							IntPtr address = handle.AddrOfPinnedObject();
							if (bi.CheckUVEFocusParams(ref buffer, (uint)size))
							{
								UVEFocusElement focusParams = (UVEFocusElement)Marshal.PtrToStructure(address, typeof(UVEFocusElement));
								app.Send__InformUVEFocusParams(focusParams);
							}
							handle.Free();
						}
						if (appInitialized && engineProjectOpened)
						{
							uint cursor = bi.CheckAppRequestCursor();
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
							bi.TimeTable_GetTimelyParams(ref timelyFrame, ref ratio, ref timelyOption1, ref timelyOption2, ref timelyOption3, ref timelyText, ref timelyOption4, ref timelyOption5, ref timelyOption6);
							string focusFrameEvent = "";
							bi.GetCurrentMotionFocusFrameEvent(ref focusFrameEvent);
							app.Send__TT_TimelyParams(timelyFrame, ratio, timelyOption1, timelyOption2, timelyOption3, timelyText, timelyOption4, timelyOption5, timelyOption6, focusFrameEvent);
						}
					}
					else
					{
						bu();
					}
					iijiijji();
				}
				bl.Reset();
				bm.Set();
			}
			catch (Exception e)
			{
				App app2 = (App)Application.Current.Properties["APP_INSTANCE"];
				app2.refMainWindow.Dispatcher.Invoke((Action)delegate
				{
					app2.Send__ErrorDialog(Strings.eiss, e.Message);
				});
				bi.OutputLog();
				Encoding encoding = Encoding.GetEncoding("Shift_JIS");
				StreamWriter streamWriter = new StreamWriter(bt + "\\exception.log", false, encoding);
				streamWriter.WriteLine("");
				streamWriter.WriteLine(e.Message);
				streamWriter.WriteLine(e.StackTrace);
				streamWriter.WriteLine("");
				streamWriter.Close();
				bl.Reset();
				bm.Set();
				app2.Send__AppEngineReleased();
				app2.GMCMT_App_Proc();
			}
		}

		public void jjjjiiii(int errorCode)
		{
			App ap = (App)Application.Current.Properties["APP_INSTANCE"];
			ap.refMainWindow.Dispatcher.Invoke((Action)delegate
			{
				if (errorCode == 4)
				{
					ap.Send__ErrorDialog(Strings.eiss, Strings.GMSP_PROP_ERROR_99);
				}
				else
				{
					ap.Send__ErrorDialog(Strings.eiss, string.Format(Strings.GMSP_PROP_ERROR, errorCode));
				}
			});
		}

		private unsafe void iiijiiii()
		{
			App app = (App)Application.Current.Properties["APP_INSTANCE"];
			ijjijiji settings = cg;
			app.Send__AllWindowLock(true, true, true, false);
			app.refMainWindow.Dispatcher.Invoke((Action)cr);
			AppPrepareProgBar progressCallback = jjjjiiii;
			IntPtr functionPointerForDelegate = Marshal.GetFunctionPointerForDelegate(progressCallback);
			GCHandle callbackHandle = GCHandle.Alloc(progressCallback);
			bool succeeded = true;
			if (settings.com.iiji)
			{
				int currentGMSPMotionCount = bi.GetCurrentGMSPMotionCount();
				for (uint index = 0u; index < currentGMSPMotionCount; index++)
				{
					string motionName = "";
					if (bi.GetCurrentGMSPMotionName(ref motionName, index) != 0)
					{
						succeeded = bi.BMPExport_Mot(motionName, settings.com.iiij, settings.com.jiii, settings.com.ijij, settings.com.ijjj, settings.com.ijji, settings.com.iiii, settings.com.iijj, settings.com.ijii, functionPointerForDelegate.ToPointer()) != 0;
						if (!succeeded)
						{
							app.refMainWindow.Dispatcher.Invoke((Action)delegate
							{
								app.Send__ErrorDialog(Strings.eiss, Strings.BMP_EXPORT_SAVE_ERROR1);
							});
						}
					}
					if (!succeeded)
					{
						break;
					}
				}
			}
			else
			{
				succeeded = bi.BMPExport(settings.com.iiij, settings.com.jiii, settings.com.ijij, settings.com.ijjj, settings.com.ijji, settings.com.iiii, settings.com.iijj, settings.com.ijii, functionPointerForDelegate.ToPointer()) != 0;
			}
			callbackHandle.Free();
			app.refMainWindow.Dispatcher.Invoke((Action)this.iiij);
			app.Send__AllWindowLock(false, true, false, false);
			if (!succeeded)
			{
				app.Send__ErrorDialog("Error", "保存中にエラーが発生しました");
			}
			Application.Current.Properties["BMPExport_Path"] = settings.com.ijii;
			bu = jjjiiiij;
		}
	}
}
