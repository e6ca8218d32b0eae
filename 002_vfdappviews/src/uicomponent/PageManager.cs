/*
 * Single shared controller for the main form's screen stack. Pages are found by class name through
 * reflection in the pages namespace, created once and cached. Dialogs come from the uicomponent
 * namespace and are stacked over a block overlay that shows a screenshot of the form. Each control
 * shown goes through "makeup", a walk over its control tree that applies translated text from the
 * language JSON, images from images/<type path> and positions from settings. GetPageManagerInst
 * must first be called with a resource folder, LCID and main form; the first page is shown on the
 * form's Load. Throughout, the main form's Controls[0] is treated as the topmost page or dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using Newtonsoft.Json.Linq;
using System.Drawing;
using System.IO;
using System.Diagnostics;

namespace vfd.app.views.uicomponent
{
	public class PageManager
	{
		public Size MinSize { get; set; }

		private const string IMAGEFOLDERNAME = "images";
		private const string LANGFOLDERNAME = "lang";
		private const string LANGFILENAME = "lang.json";
		private const string VERSIONFILENAME = "version.json";

		/// <summary>
		/// Baseline DPI that GetDPIScale divides by, so a 96-DPI screen gives a scale of 1.
		/// </summary>
		private const float DevelopDPI = 96f;
		public  frmMain  MainForm { get { return _frmMain; } }
		public SignalInfo SignalInfoPanel { get { return _frmMain.SignalInfoPanel; } }
		public string ResourceImageRoot()
		{
			return Path.Combine(_resourceFolder, IMAGEFOLDERNAME);
		}

		/// <summary>
		/// Turns a type's full name into a relative folder path with the leading "vfd" segment
		/// removed; "vfd.app.X" becomes "app\X" (with the platform's separator).
		/// </summary>
		public static string TranslateFullNameToPath(string i_sFullName)
		{
			// Example: "vfd.app.views.pages.frm010_Main" becomes "app\views\pages\frm010_Main".
			// Substring(4) drops the three letters plus one separator. Names not starting with
			// that segment are kept whole.
			string sRet = i_sFullName.Replace('.', Path.DirectorySeparatorChar);
			if (sRet.StartsWith("vfd" + Path.DirectorySeparatorChar))
			{
				sRet = sRet.Substring(4);

			}
			return sRet;

		}
		public static string TranslateObjectImagePath(object o)
		{
			return TranslateFullNameToPath(o.GetType().FullName);
		}
		public string ResourceImageFolder(object o)
		{
			return Path.Combine(_resourceFolder, IMAGEFOLDERNAME, TranslateObjectImagePath(o));
		}

		#region  sigleton
		private static PageManager inst = null;
		/// <summary>
		/// US-English default, replaced only when Refresh finds a matching lang/&lt;LCID&gt;
		/// folder.
		/// </summary>
		private int _LCID = 0x409;
		private static DebugPanel debugPanelInst = null;

		public bool SupportClickLeave { get; set; }		
		private PageManager(string i_sResourceFolder, int i_nLCID)
		{
			// Button padding and alignment are parsed once from settings here, and a malformed
			// setting throws from the constructor.
			_pdBtnTextPadding = getPaddingHelper(models.SettingService.BUTTONTEXTPADDING);
			_caBtnTextAlignment = getContentAlignment(models.SettingService.BUTTONTEXTALIGN);
			// The resource folder is resolved against the current working directory.
			Refresh(System.IO.Path.Combine(Directory.GetCurrentDirectory(), i_sResourceFolder), i_nLCID);
			SupportClickLeave = false;
			// Clicking the dim block overlay closes the current top component, but only if that
			// component allowed click-leave when it was added.
			_block.MouseUp += new MouseEventHandler(_block_MouseUp);

			if (1 == models.SettingService.DirectGetInt("DebugMode"))
			{
				debugPanelInst = new DebugPanel();
			}

			if (debugPanelInst != null)
			{
				debugPanelInst.Show();
			}
			
		}

		private void _block_MouseUp(object sender, MouseEventArgs e)
		{
			if (_curComponent != null && SupportClickLeave)
			{
				CloseModel(_curComponent);
			}
		}

		/// <summary>
		/// The first call that passes a folder and an LCID other than -1 builds the instance; later
		/// calls ignore their arguments and return the same one, and calls before that return null.
		/// The main form must be non-null on that first call because its Load event is subscribed.
		/// </summary>
		public static PageManager GetPageManagerInst(string i_sResourceFolder = null, int i_nLCID = -1, 
			frmMain i_fMain = null, string i_sFirstPageID = null)
		{	
			if (inst == null && i_sResourceFolder != null && -1 != i_nLCID)
			{
				int nLangID = i_nLCID;
				string sPath = Path.Combine(i_sResourceFolder, LANGFOLDERNAME, string.Format("{0}", nLangID));
				// A language without its own lang/<LCID> folder falls back to the default LCID
				// from settings.
				if (Directory.Exists(sPath) == false)
				{
					nLangID = models.SettingService.DEFAULTLCID;
				}
				NorsaVan.app.models.VFD_GlobalValue.LCID = Convert.ToString(nLangID);
				
				inst = new PageManager(i_sResourceFolder, nLangID);
				inst._frmMain = i_fMain;
				inst._firstPageID = i_sFirstPageID;
				i_fMain.Load += inst._Main_Load;
			}
			return inst;
		}
		#endregion

		/// <summary>
		/// Centres the control in the form's client area. Client 800x600 and child 400x300 give
		/// (200,150); a child larger than the client gets negative coordinates.
		/// </summary>
		protected void setPageCenterPosition(UserControlBase i_f)
		{
			Size parentSize = _frmMain.ClientSize;
			Size childSize  = i_f.Size;
			i_f.Location = new Point((parentSize.Width - childSize.Width)/ 2, 
				(parentSize.Height - childSize.Height) / 2);
		}

		#region Members
		/// <summary>
		/// Page cache keyed by page ID. Pages are created once, reused on each ShowPage and not
		/// disposed here.
		/// </summary>
		private Dictionary<string,vfd.app.views.pages.frmBase> _dicFrames 
			= new Dictionary<string,vfd.app.views.pages.frmBase>();
		private JObject _lang = new JObject();
		private UserControlBase _block = new Block();
		private BlockWaiting _blockWaiting = new BlockWaiting();
		private UserControlBase _curComponent;
		private string _resourceFolder;
		private frmMain _frmMain;
		private string _firstPageID;
		private List<UserControlBase> _lDoModelStack = new List<UserControlBase>();

		#endregion

		private void _Main_Load(object sender, EventArgs e)
		{
			inst.ShowPage(inst._firstPageID);
		}

		private string _CHMPath;

		private Padding _pdBtnTextPadding;

		private ContentAlignment _caBtnTextAlignment;

		#region Function

		public UserControlBase GetUicomponent(string i_sPageID)
		{
			Type[] types = (from t in Assembly.GetExecutingAssembly().GetTypes()
							  where string.Equals(t.Namespace, "vfd.app.views.uicomponent", StringComparison.Ordinal) &&
							  string.Equals(t.Name, i_sPageID, StringComparison.Ordinal)
								select t).ToArray();
						 

			if (types.Length == 0)
			{
				throw new Exception(string.Format("No component called {0}", i_sPageID));
			}
			Type toShow = types[0];

			return (Activator.CreateInstance(toShow)) as UserControlBase;
		}

		public void DoModel(UserControlBase i_ucb)
		{
			// The block is added and snapshotted before the dialog is added, so the screenshot
			// shows the screen as it was under the dialog.
			addBlockEffect();
			addTop(i_ucb);
			// AfterMakeup runs after addTop, so texts, images and positions are already applied
			// when the dialog's hook runs.
			i_ucb.AfterMakeup();
		}
		public void CloseModel(UserControlBase i_ucb = null)
		{
			// With no argument, whatever is topmost is closed. The closed control is disposed, so
			// it must not be reused.
			UserControlBase ucbOrg = i_ucb;
			if (ucbOrg == null)
			{
				ucbOrg = _frmMain.Controls[0] as UserControlBase;
			}
			
			_frmMain.Controls.Remove(ucbOrg);
			removeBlockEffect();
			ucbOrg.Dispose();
			_curComponent = null;
			// The next control down becomes current. With nested dialogs this is the previous
			// dialog, since each later dialog sits above the single block.
			if (0 < _frmMain.Controls.Count)
			{
				_curComponent = _frmMain.Controls[0] as UserControlBase;
			}

		}

		public UserControlBase GetTopUserControl()
		{
			UserControlBase uiRet = null;
			if (0 < _frmMain.Controls.Count)
			{
			    uiRet = _frmMain.Controls[0] as UserControlBase;				
			}

			return uiRet;

		}

		#region block effect
		/// <summary>
		/// Number of open dialogs sharing the one block overlay; the overlay is removed only when
		/// this returns to zero.
		/// </summary>
		private int _blockLevel = 0;
		protected void addBlockEffect() 
		{
			if (_frmMain.Controls.Contains(_block) == false)
			{
				_block.Location = new Point(0, 0);
				_block.Size = _frmMain.ClientSize;
				addTop(_block);
			}
			// A fresh screenshot of the whole form replaces the block's background on every
			// dialog, so nested dialogs dim the screen including the dialog below.
			Bitmap bm = new Bitmap(_frmMain.Width, _frmMain.Height);
			_frmMain.DrawToBitmap(bm, new Rectangle(0, 0, bm.Width, bm.Height));
			// The snapshot of an earlier dialog is let go.
			if (null != _block.BackgroundImage) _block.BackgroundImage.Dispose();
			_block.BackgroundImage = bm;
			_blockLevel++;
		}

		protected void removeBlockEffect()
		{
			--_blockLevel;
			if (_frmMain.Controls.Contains(_block) &&
				_blockLevel == 0)
			{
				_frmMain.Controls.Remove(_block);
			}
		}

		/// <summary>
		/// The waiting overlay is separate from the dialog block count. Showing it while it is
		/// already up only refreshes its background screenshot, and hiding it removes it without
		/// disposing, so the same instance is reused.
		/// </summary>
		public void ShowBlockingWaiting(bool bShow)
		{
			if (bShow == true)
			{
				// The control that was topmost before the overlay is recorded as the overlay's
				// ParentPage.
				Control cParent = 0 < _frmMain.Controls.Count ? _frmMain.Controls[0] : null;
				Bitmap bm = new Bitmap(_frmMain.Width, _frmMain.Height);
				_frmMain.DrawToBitmap(bm, new Rectangle(0, 0, bm.Width, bm.Height));
				if (false == _frmMain.Controls.Contains(_blockWaiting))
				{

					_blockWaiting.Location = new Point(0, 0);
					_blockWaiting.Size = _frmMain.ClientSize;
					_blockWaiting.SetBackground(bm);
					_blockWaiting.SetImageFolder(ResourceImageFolder(_blockWaiting));
					addTop(_blockWaiting);
				}
				else
				{
					_blockWaiting.SetBackground(bm);
				}
				_blockWaiting.ParentPage = cParent;
				
			}
			else
			{
				if (_frmMain.Controls.Contains(_blockWaiting))
				{
					_frmMain.Controls.Remove(_blockWaiting);
				}
			}
		}
		#endregion

		protected void addTop(UserControlBase i_ucb)
		{
			// Click-leave follows the newly added control, so the block's click behaviour always
			// matches the topmost dialog.
			SupportClickLeave = i_ucb.SupportClickLeave;
			setPageCenterPosition(i_ucb);
			_frmMain.Controls.Add(i_ucb);
			// Child index 0 is the front of the WinForms z-order, which is why the rest of this
			// class reads Controls[0] as "top".
			_frmMain.Controls.SetChildIndex(i_ucb,0);
			_curComponent = i_ucb;
			// Makeup runs on every show, so translations and positions are reapplied even for
			// cached pages.
			makeupPage(i_ucb);
			i_ucb.Focus();
		}

		public string GetMainPageName()
		{
			// Throws if the form has no controls.
			return _frmMain.Controls[0].Name;
		}

		public void ShowPage(string i_sPageID,
			Dictionary<string, object> i_dicData = null)
		{
			string sPreviousFrame = null;
			if (0 < _frmMain.Controls.Count)
			{				
				sPreviousFrame = _frmMain.Controls[0].Name;
				// The current top is looked up by its Name in the page cache, so the top must be a
				// cached page whose Name equals its page ID; otherwise a KeyNotFoundException is
				// thrown.
				_dicFrames[sPreviousFrame].LeaveData(null);
			}
			// This removes everything, including any open dialogs and overlays, without disposing
			// them.
			_frmMain.Controls.Clear();
			vfd.app.views.pages.frmBase frame = null;
			if (_dicFrames.ContainsKey(i_sPageID) == false)
			{
				var assembly = Assembly.GetExecutingAssembly();
		        Type[] toShow = (from t in assembly.GetTypes()
                            where string.Equals(t.Namespace, "vfd.app.views.pages", StringComparison.Ordinal) &&
                            string.Equals(t.Name, i_sPageID, StringComparison.Ordinal)
                            select t).ToArray();
				if (toShow.Length == 0)
				{
					throw new Exception(string.Format("No frame called {0}", i_sPageID));
				}

				Type toDo = toShow[0];
				frame = Activator.CreateInstance(toDo) as vfd.app.views.pages.frmBase;
				_dicFrames.Add(i_sPageID, frame);
			}
			else
			{
				frame = _dicFrames[i_sPageID];
			}
			// The steps run in this order: background colour, placement and makeup, PreviousPage,
			// SetData, then AfterMakeup, so a page's data and hook see a fully made-up control.
			frame.BackColor = models.SettingService.BACKGROUNDCOLOR;
			addTop(frame);
			frame.PreviousPage = sPreviousFrame;
			frame.SetData(i_dicData);
			frame.AfterMakeup();
		}

		public void SetLanguage(int i_nLCID)
		{
			Refresh(_resourceFolder, i_nLCID);
		}

		public void SetResourceFolder(string i_sResourceFolder)
		{
			Refresh(i_sResourceFolder, _LCID);
		}
        public void Refresh(string i_sResourceFolder, int i_nLCID)
        {
			// The folder must exist, or an exception is thrown. A missing language folder is not
			// an error: the old language and LCID are kept silently.
			if (Directory.Exists(i_sResourceFolder) == false)
			{
				throw new Exception(string.Format("Folder {0} not exist!", i_sResourceFolder));
			}
			_resourceFolder = i_sResourceFolder;
			string sLCIDFolder = Path.Combine(i_sResourceFolder, LANGFOLDERNAME, string.Format("{0}",i_nLCID));
			if (Directory.Exists(sLCIDFolder))
			{
				_LCID = i_nLCID;
				string sJson = System.IO.File.ReadAllText(Path.Combine(sLCIDFolder, LANGFILENAME)).Trim();

				// The version file is read from the current directory, not from the resource
				// folder.
				string sVersionJson = System.IO.File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), VERSIONFILENAME)).Trim();
				// This joins two JSON objects by dropping the closing brace of one and the opening
				// brace of the other: {"a":"1"} and {"v":"2"} become {"a":"1","v":"2"}. Both files
				// must hold non-empty objects for the result to parse.
				sJson = sJson.Substring(0, sJson.Length - 1) + "," + sVersionJson.Substring(1);

				_lang = JObject.Parse(sJson);
				// The help file path follows the language, so LaunchChm opens the help for the
				// current language.
				_CHMPath = Path.Combine(sLCIDFolder, models.SettingService.HELPFILENAME);


			}
        }

		/// <summary>
		/// Depth-first walk over the whole control tree, using the list as a stack; the root itself
		/// is also made up. Every control is keyed by the root's type name, so a page's or dialog's
		/// nested controls share its language keys and image folder.
		/// </summary>
		protected void makeupPage(System.Windows.Forms.UserControl i_f)
		{

			List<Control> lControls = new List<Control>() { i_f };
			Control c;


			while(lControls.Count != 0)
			{
				c = lControls[lControls.Count - 1];
				lControls.RemoveAt(lControls.Count - 1);
				foreach (Control ci in c.Controls)
				{
					lControls.Add(ci);
				}
				MakeupUserControl(c, i_f);
			}
		}		
		
		public string GetTranslateString(string i_sID)
		{
            var d = _lang as IDictionary<string, JToken>;
			// A missing key throws instead of returning a fallback, so each ID used by dialogs
			// must exist in the merged JSON.
			if(d.ContainsKey(i_sID) == false)
			{
				throw new Exception(string.Format("No key {0} in json!",i_sID));
			}
			return (_lang[i_sID]).ToString();
		}

		public void MakeupUserControl(System.Windows.Forms.Control i_cTarget, System.Windows.Forms.UserControl i_ucRef)
		{
			MakeupUserControlWithFullName(i_cTarget, i_ucRef.GetType().FullName);
		}

		public void MakeupUserControlWithFullName(System.Windows.Forms.Control i_cTarget, string i_sFullName)
		{
			string sFullName = TranslateFullNameToPath(i_sFullName);
			string[] sTexts = i_sFullName.Split('.');
            string sName = sTexts[sTexts.Length - 1];			
			// Images come from images/<root type path>/<control name>, and text keys follow "<root
			// class>_<control name>_text". For example, page frm010_Main with button btnX uses
			// "frm010_Main_btnX_text".
			string sImageFolder = Path.Combine(_resourceFolder, IMAGEFOLDERNAME,sFullName);
			var d = _lang as IDictionary<string, JToken>;
			if (i_cTarget is ImageButton)
			{
				var t = i_cTarget as ImageButton;
				t.ReloadRes(Path.Combine(sImageFolder, i_cTarget.Name));
				string s = string.Format("{0}_{1}_text", sName, i_cTarget.Name);
				if (d.ContainsKey(s))
				{					
					t.Text = (_lang[s]).ToString();
				}
				t.ForeColor = models.SettingService.BUTTONTEXTCOLOR;
				t.Font = new Font(t.Font,FontStyle.Bold);

				string sLocation = string.Format("{0}_{1}_location", sName, i_cTarget.Name);

				// An optional "<root class>_<control>_location" setting overrides the designer
				// position.
				if (models.SettingService.HasKey(sLocation))
				{					
					t.Location = getSettingPositionHelper(sLocation);
				}

				t.Padding = _pdBtnTextPadding;
				t.TextAlign = _caBtnTextAlignment;


				// Square and icon buttons are also ImageButtons, so they first get the general
				// button styling and then these overrides.
				if (i_cTarget is ImageSquareButton)
				{
					t.TextAlign = ContentAlignment.BottomCenter;
					t.Font = new System.Drawing.Font(t.Font.FontFamily,7,FontStyle.Bold);
					t.Padding = new Padding(3, 3, 3, 3);
					
				}
				else if (i_cTarget is ImageIconButton)
				{
					t.ForeColor = models.SettingService.ICONBUTTONTEXTCOLOR;
					t.TextAlign = ContentAlignment.MiddleRight;
					t.Font = new System.Drawing.Font(t.Font.FontFamily, 9, FontStyle.Bold);
					// The left padding is a fifth of the button width, so a 150-pixel-wide icon
					// button gets 30 pixels before its right-aligned text.
					t.Padding = new Padding(t.Width/5, 3, 3, 3);
				}
			}
			else if (i_cTarget is Label)
			{
				var t = i_cTarget as Label;
				string s = string.Format("{0}_{1}_text", sName, i_cTarget.Name);
				if (d.ContainsKey(s))
				{
					t.Text = (_lang[s]).ToString();
				}
				string sLocation = string.Format("{0}_{1}_location", sName, i_cTarget.Name);
				if (models.SettingService.HasKey(sLocation))
				{
					t.Location = getSettingPositionHelper(sLocation);
				}
			}
			else if (i_cTarget is WaitingAnimation)
			{
				var t = i_cTarget as WaitingAnimation;
				t.SetImageFolder(GetAnimationFolder());

			}
			
		}

		public string GetAnimationFolder()
		{
			return Path.Combine(ResourceImageRoot(), models.SettingService.DEFAULTANIMATIONPATH);			
		}

		protected Point getSettingPositionHelper(string i_sID)
		{
			// Parses "x,y", for example "120,45" into Point(120,45). A missing comma or a
			// non-integer part throws.
			string[] sPoints = (models.SettingService.DirectGetString(i_sID)).Split(",".ToCharArray());
			return new Point(int.Parse(sPoints[0]), int.Parse(sPoints[1]));
		}

		protected Padding getPaddingHelper(string i_sContent)
		{
			// Order is left, top, right, bottom, for example "5,0,5,0".
			string[] sPoints = i_sContent.Split(",".ToCharArray());
			return new Padding(int.Parse(sPoints[0]),int.Parse(sPoints[1]),
				int.Parse(sPoints[2]),int.Parse(sPoints[3]));
		}
		protected System.Drawing.ContentAlignment getContentAlignment(string i_sContent)
		{
			ContentAlignment caRet = ContentAlignment.MiddleCenter;
			// Takes an enum member name such as "MiddleLeft" and throws on an unknown name, so the
			// MiddleCenter start value is always overwritten.
			caRet = (ContentAlignment)Enum.Parse(
				typeof(ContentAlignment)
				, i_sContent);
			return caRet;
		}

		public bool HandleHotKey(Keys keyData)
		{
			// Requires a shown component, because _curComponent is null before the first page and
			// after the last control closes.
			return _curComponent.HandleHotKey(keyData);
		}


		public void Close()
		{
			_frmMain.Close();
			Application.Exit();
		}

		public void LaunchSignalPanel(bool i_bShow)
		{
			_frmMain.LaunchSignalInfo(i_bShow);
		}

		public void LaunchKeyPad(bool i_bShow)
		{
			_frmMain.LaunchKeyPad(i_bShow);
		}

		public bool LaunchChm(string i_ID)
		{			
			bool bRet = false;
			// Help opens only when no process named "hh" is running and the language's help file
			// exists. An ID opens "<ID>.htm", and null opens the search view. True means help was
			// opened.
			if (0 == Process.GetProcessesByName("hh").Length)
			{
				if (File.Exists(_CHMPath))
				{
					if (null != i_ID)
					{						
						Help.ShowHelp(_frmMain, _CHMPath, i_ID + ".htm");
					}
					else
					{
						Help.ShowHelp(_frmMain, _CHMPath, HelpNavigator.Find, "");
					}

					bRet = true;
				}
			}
			return bRet;
		}

		public float GetDPIScale()
		{
			using (Bitmap bm = new Bitmap(10, 10))
			using (Graphics g = Graphics.FromImage(bm))
			{
				// Uses the larger of the two DPI values, so 144 DPI gives 96/144, about 0.667.
				if (g.DpiX <= g.DpiY)
				{
					return DevelopDPI / g.DpiY;
				}
				return DevelopDPI / g.DpiX;
			}
		}

		/// <summary>
		/// Returns true only when the default connection succeeds and is not a virtual COM port.
		/// Otherwise it opens a dialog and returns false at once, and the navigation happens later
		/// in the dialog callback.
		/// </summary>
		public bool HasVirtualComport()
		{
			bool bRet = false;
			var cs = models.VFDAPIService.GetInst().DefaultConnectionExist();
			switch (cs)
			{
				case NorsaVan.app.models.VFD_DataStructure.ConnectStatus.ConnectSuccess:
				{
					if(NorsaVan.app.models.VFD_GlobalValue.VirtualComPort == false)
					{
						bRet = true;
					}
					else
					{
						var cm = GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;
						// The callback closes the dialog before navigating; OK on this cancel-less
						// notice returns to the main page.
						cm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
						{
							CloseModel(i_inst);
							if(ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
							{
								ShowPage(typeof(vfd.app.views.pages.frm010_Main).Name);
							}
						};
						cm.ShowButton(ConfirmMessageBox.ButtonType.BT_Cancel, false);
						cm.Message = GetTranslateString("common_AutoTuneDisabled");
						cm.Title = GetTranslateString("frm010_Main_ExitTitle_text");
						this.DoModel(cm);

					}
					break;
				}
				case NorsaVan.app.models.VFD_DataStructure.ConnectStatus.ConnectError:
				{
					var cm = GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;
					cm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
					{
						CloseModel(i_inst);
						if (ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
						{
							ShowPage(typeof(vfd.app.views.pages.frm130_DriveConnectionManualSetting).Name);
						}
					};
					cm.Message = GetTranslateString("common_NoConnection");
					cm.Title = GetTranslateString("frm010_Main_ExitTitle_text");
					this.DoModel(cm);

					break;
				}
				default:
				{
					var cm = GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;
					cm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
					{
						CloseModel(i_inst);
						if (ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
						{
							ShowPage(typeof(vfd.app.views.pages.frm110_DriveConnectionAutoDetect).Name);
						}
					};
					cm.Message = GetTranslateString("common_NoDefaultConnection");
					cm.Title = GetTranslateString("frm010_Main_ExitTitle_text");
					this.DoModel(cm);
					break;
				}
			}
			return bRet;
		}
		/// <summary>
		/// Same checks as HasVirtualComport, but any successful connection counts, including a
		/// virtual COM port. A connection error offers the manual settings page, and any other
		/// status offers auto-detection.
		/// </summary>
		public bool HasConnection()
		{
			bool bRet = false;
			var cs = models.VFDAPIService.GetInst().DefaultConnectionExist();
			switch (cs)
			{
				case NorsaVan.app.models.VFD_DataStructure.ConnectStatus.ConnectSuccess:
				{
					bRet = true;
					break;
				}
				case NorsaVan.app.models.VFD_DataStructure.ConnectStatus.ConnectError:
				{
					var cm = GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;
					cm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
					{
						CloseModel(i_inst);
						if (ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
						{
							ShowPage(typeof(vfd.app.views.pages.frm130_DriveConnectionManualSetting).Name);
						}
					};
					cm.Message = GetTranslateString("common_NoConnection");
					cm.Title = GetTranslateString("frm010_Main_ExitTitle_text");
					this.DoModel(cm);

					break;
				}
				default:
				{
					var cm = GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;
					cm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
					{
						CloseModel(i_inst);
						if (ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
						{
							ShowPage(typeof(vfd.app.views.pages.frm110_DriveConnectionAutoDetect).Name);
						}
					};
					cm.Message = GetTranslateString("common_NoDefaultConnection");
					cm.Title = GetTranslateString("frm010_Main_ExitTitle_text");
					this.DoModel(cm);
					break;
				}
			}
			return bRet;


		}

		#endregion


	}
}
