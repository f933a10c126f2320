/*
 * Runs a hidden settings window and a tray icon that edit, save and apply window docking rules
 * grouped into user profiles. Edits change the in-memory profile list, the static flags and the
 * checkboxes, and they only enable the Apply button. ApplyChanges writes everything to a binary
 * file under the local application data folder, then restarts or stops the DockingDaemon, which
 * gets a copy of the active profile's rules. Closing the window hides it and reloads the last
 * saved file, unless Exit was chosen from the tray menu. Three Windows window-arrangement switches
 * are read and set directly through SystemParametersInfoW.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WinDockCLR
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set in the constructor and shared by SaveUserData and LoadUserData, which both use
        /// userdata.dat inside this folder.
        /// </summary>
        static string APPDATA_FOLDER_PATH;

        // docking is active when this is TRUE
        static Boolean enableDocking = true;
        /// <summary>
        /// Gates every balloon tip shown by StartDaemons and StopDaemons; it is saved and loaded
        /// with the settings file.
        /// </summary>
        static Boolean enableTrayBalloons = true;
        /// <summary>
        /// Mirrors whether the startup-folder shortcut exists. It is read from disk in the
        /// constructor and afterwards set only from the result of creating or deleting the
        /// shortcut, never straight from the checkbox.
        /// </summary>
        static Boolean enableStartWW = true;

        /// <summary>
        /// Passed to each new DockingDaemon when it starts, so a change reaches a running daemon
        /// only when StartDaemons runs again; saved in the settings file.
        /// </summary>
        static Boolean maximize00CC = true;

        /// <summary>
        /// Cached state of the system snap-sizing switch. It is read back from Windows after each
        /// change, so it holds what the system reports rather than what was asked for.
        /// </summary>
        static Boolean enableSnapSize = false;
        /// <summary>
        /// Cached state of the system drag-from-maximized switch, read back from Windows after each
        /// change; at startup it is read only when window arrangement is active.
        /// </summary>
        static Boolean enableDragMax = false;

        /// <summary>
        /// True between StartDaemons and StopDaemons; StartDaemons uses it to stop the old daemon
        /// quietly before it starts a new one.
        /// </summary>
        static Boolean daemonsRunning = false;
        /// <summary>
        /// Set only by the tray Exit item; until then Form1_FormClosing cancels every close except
        /// a Windows shutdown.
        /// </summary>
        static Boolean reallyExit = false;
        /// <summary>
        /// The only value SetVisibleCore passes on, so any request to make the form visible is
        /// ignored while this is false.
        /// </summary>
        static Boolean reallyVisible = false;
        /// <summary>
        /// Remembered rule selection; RefreshRulesListBox restores it after rebuilding the list,
        /// and the move methods set it so the moved rule stays selected.
        /// </summary>
        static Int32 selectedRuleIndex = 0;

        /// <summary>
        /// The running daemon, or null after StopDaemons; being static, it is shared by all Form1
        /// instances.
        /// </summary>
        private static DockingDaemon dockingDaemon;

        /// <summary>
        /// Every profile in display order; list box indices, tray menu item positions and the saved
        /// active index all index into this list.
        /// </summary>
        private ProfileList p_UserProfiles;
        /// <summary>
        /// Profile whose rules the daemon runs, or null. It is compared by reference, so it must be
        /// an element of p_UserProfiles; LoadUserData and SetActiveProfile both take it from the
        /// list.
        /// </summary>
        private USERPROFILE p_ActiveProfile;
        /// <summary>
        /// Profile shown in the rules list and changed by every rule edit; it follows the profile
        /// list box selection and is null when nothing is selected.
        /// </summary>
        private USERPROFILE p_SelectedProfile;

        private System.Windows.Forms.Button button_renameProfile;
        private System.Windows.Forms.Button button_apply;
        private System.Windows.Forms.GroupBox groupBox_general;
        private System.Windows.Forms.CheckBox checkBox_winStart;
        private System.Windows.Forms.CheckBox checkBox_enableBalloons;
        private System.Windows.Forms.CheckBox checkBox_enableDocking;
        private System.Windows.Forms.ToolStripMenuItem profileSelectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emptyToolStripMenuItem;
        private System.Windows.Forms.LinkLabel linkLabel_help;
        private System.Windows.Forms.PictureBox pictureBox_help;
        private System.Windows.Forms.CheckBox checkBox_enableDragMax;
        private System.Windows.Forms.CheckBox checkBox_enableSnapSize;
        private System.Windows.Forms.CheckBox checkBox_maximize00CC;
        private System.Windows.Forms.ToolTip toolTip_hover;
        private System.Windows.Forms.Button button_dupeRule;
        private System.Windows.Forms.Button button_exportProfile;
        private System.Windows.Forms.Button button_importProfile;
        private System.Windows.Forms.Button button_duplicateProfile;
        private System.Windows.Forms.PictureBox pictureBox_donate;
        private System.Windows.Forms.ToolStripMenuItem enableDockingToolStripMenuItem;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Button button_about;
        private System.Windows.Forms.SplitContainer splitContainer_settings;
        private System.Windows.Forms.GroupBox groupBox_profiles;
        private System.Windows.Forms.GroupBox groupBox_rules;
        private System.Windows.Forms.Button button_removeProfile;
        private System.Windows.Forms.Button button_addProfile;
        private System.Windows.Forms.Button button_setActiveProfile;
        private System.Windows.Forms.ListBox listBox_rules;
        private System.Windows.Forms.Button button_removeRule;
        private System.Windows.Forms.Button button_addRule;
        private System.Windows.Forms.Button button_editRule;
        private System.Windows.Forms.Button button_moveRuleDown;
        private System.Windows.Forms.Button button_moveRuleUp;
        private System.Windows.Forms.NotifyIcon notifyIcon_windock;
        private System.Windows.Forms.ListBox listBox_profiles;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_tray;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        /// <summary>
        /// Owns the tray icon, the tray menu and the tooltip; DisposeComponents disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Used both to set switches (value in uiParam, pvParam zero) and to read them (the value
        /// is written through pvParam).
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SystemParametersInfoW(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        public Form1()
        {
            bool constructed = false;
            try
            {
                // Built by plain concatenation, so the path has no trailing separator; the save
                // and load code append a backslash and the file name.
                Form1.APPDATA_FOLDER_PATH = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\WinDock";
                this.InitializeComponent();
                // Hooked up here rather than in InitializeComponent; the dropdown is rebuilt each
                // time it opens, so item positions match p_UserProfiles.
                this.profileSelectToolStripMenuItem.DropDown.Opened += new EventHandler(this.profileSelectToolStripMenuDropdown_Display);
                this.profileSelectToolStripMenuItem.DropDown.ItemClicked += new ToolStripItemClickedEventHandler(this.profileSelectToolStripMenuDropdown_Click);
                // Starts empty so the form works with no settings file; LoadUserData replaces it
                // when the file can be read.
                this.p_UserProfiles = new ProfileList();
                // Start-with-Windows is judged only by whether the shortcut file exists.
                Form1.enableStartWW = this.isStartupFolderShortcutPresent();
                this.RefreshStartWWCheckbox();
                // The snap and drag flags are read from the system only when window arrangement is
                // on; otherwise they keep their false defaults.
                if (this.isWindowArrangementActive())
                {
                    if (this.isDockMovingEnabled())
                    {
                        // Turns the system dock-moving switch off whenever it is found on; nothing
                        // in this form turns it back on.
                        this.enableDockMoving(false);
                    }
                    Form1.enableSnapSize = this.isSnapSizeEnabled();
                    this.RefreshEnableSnapSizingCheckbox();
                    Form1.enableDragMax = this.isDragFromMaxEnabled();
                    this.RefreshEnableDragMaxCheckbox();
                }
                // The checkbox refreshes above can raise CheckedChanged, which enables Apply, so
                // Apply is reset here before the saved settings load.
                this.DisableApplyButton();
                // Without a readable settings file the defaults stay and no daemon starts, even
                // though enableDocking defaults to true.
                if (this.LoadUserData())
                {
                    if (Form1.enableDocking)
                    {
                        this.StartDaemons();
                    }
                }
                constructed = true;
            } finally {
                // constructed stays false only if a step above threw. The form is then disposed
                // before the exception leaves the constructor. A false result from LoadUserData
                // still counts as constructed, but docking daemons are not started.
                if (!constructed) {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Lets code outside the form allow it to become visible without showing it now.
        /// </summary>
        public void setVisibleTrue()
        {
            reallyVisible = true;
        }

        /// <summary>
        /// Ignores value, so showing or hiding through Visible only works as far as reallyVisible
        /// allows; that is why Show and Hide below set the flag before calling the base method.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(reallyVisible);
        }

        /// <summary>
        /// Hides Form.Show with new, so only calls made through a Form1 reference set the flag
        /// first; a call through a Form reference leaves visibility to the current flag.
        /// </summary>
        protected new void Show()
        {
            reallyVisible = true;
            base.Show();
        }

        protected new void Hide()
        {
            reallyVisible = false;
            base.Hide();
        }

        /// <summary>
        /// Order matters: the checkbox-driven system changes run first, then the file is written,
        /// then the daemon is restarted, so a restart always picks up the current active profile
        /// and flags.
        /// </summary>
        protected void ApplyChanges()
        {
            this.ApplyCheckboxChanges();
            this.SaveUserData();
            // start-stop/reload processes after saving settings
            if (Form1.enableDocking == true)
            {
                this.StartDaemons();
            }
            else
            {
                this.StopDaemons();
            }
        }
 
        /// <summary>
        /// Each change is made only when the checkbox differs from the cached flag, and the flag is
        /// then set from the actual result, so a failed shortcut or system call leaves the flag
        /// matching the real state.
        /// </summary>
        protected void ApplyCheckboxChanges()
        {
            if (this.checkBox_winStart.Checked != Form1.enableStartWW)
            {
                if (Form1.enableStartWW)
                {
                    // deleteStartupFolderShortcut returns true when no shortcut is left, so the
                    // flag turns false only on success.
                    Form1.enableStartWW = !this.deleteStartupFolderShortcut();
                }
                else
                {
                    Form1.enableStartWW = this.createStartupFolderShortcut();
                }
            }

            if (this.checkBox_enableSnapSize.Checked != Form1.enableSnapSize)
            {
                this.enableSnapSizing(this.checkBox_enableSnapSize.Checked);
                Form1.enableSnapSize = this.isSnapSizeEnabled();
            }

            if (this.checkBox_enableDragMax.Checked != Form1.enableDragMax)
            {
                this.enableDragFromMax(this.checkBox_enableDragMax.Checked);
                Form1.enableDragMax = this.isDragFromMaxEnabled();
            }
        }

        /// <summary>
        /// Reloading also refreshes every control and disables Apply, which drops unsaved edits; if
        /// the file can't be read, LoadUserData changes nothing and the edits stay in memory.
        /// </summary>
        protected void DiscardChangesAndClose()
        {
            this.LoadUserData(); // reload data from last save file
            this.Hide();
        }

        /// <summary>
        /// Swaps the rule with the one above it; index 0 and -1 (no selection) do nothing. Example:
        /// selected index 3 swaps rules 3 and 2, then selects 2.
        /// </summary>
        protected void MoveRuleUp(int selectedIndex)
        {
            if ((selectedIndex != -1) && (selectedIndex > 0))
            {
                int newIndex = selectedIndex - 1;
                this.p_SelectedProfile.swapRules(selectedIndex, newIndex);
                Form1.selectedRuleIndex = newIndex;
                this.EnableApplyButton();
                this.RefreshRulesListBox();
            }
        }

        /// <summary>
        /// Swaps with the rule below only when one exists. With 4 rules, index 3 gives newIndex 4,
        /// which is not below ruleCount, so nothing happens.
        /// </summary>
        protected void MoveRuleDown(int selectedIndex)
        {
            if (selectedIndex != -1)
            {
                int newIndex = selectedIndex + 1;
                if (newIndex < this.p_SelectedProfile.ruleCount)
                {
                    this.p_SelectedProfile.swapRules(selectedIndex, newIndex);
                    Form1.selectedRuleIndex = newIndex;
                    this.EnableApplyButton();
                    this.RefreshRulesListBox();
                }
            }
        }

        /// <summary>
        /// Replaces the rule at selectedIndex in the selected profile; the change stays in memory
        /// until ApplyChanges runs.
        /// </summary>
        protected void EditRule(DOCKINGRULE p_rule, int selectedIndex)
        {
            this.p_SelectedProfile.editRule(selectedIndex, p_rule);
            this.EnableApplyButton();
            this.RefreshRulesListBox();
        }

        protected void RemoveRule(int selectedIndex)
        {
            this.p_SelectedProfile.removeRule(selectedIndex);
            this.EnableApplyButton();
            this.RefreshRulesListBox();
        }

        protected void DuplicateRule(int selectedIndex)
        {
            this.p_SelectedProfile.duplicateRule(selectedIndex);
            this.EnableApplyButton();
            this.RefreshRulesListBox();
        }

        /// <summary>
        /// Used by the tray toggle and by ApplyChanges; it stops the daemon with a balloon when
        /// balloons are on.
        /// </summary>
        protected void StopDaemons()
        {
            this.StopDaemons(true);
        }

        /// <summary>
        /// A tray pick takes effect at once, skipping Apply: it makes the profile active, turns
        /// docking on, saves every in-memory setting and restarts the daemon.
        /// </summary>
        protected void SetActiveProfileTray(int selectedIndex)
        {
            this.SetActiveProfile(selectedIndex);
            this.SetDocking(true);

            this.SaveUserData();
            this.StartDaemons();
        }

        /// <summary>
        /// Flips docking, starts or stops the daemon and saves right away, then updates the tray
        /// item and the checkbox; the checkbox update calls SetDocking, which then finds no change
        /// and leaves Apply alone.
        /// </summary>
        protected void ToggleDocking()
        {
            Form1.enableDocking = !Form1.enableDocking;
            if (Form1.enableDocking == true)
            {
                this.StartDaemons();
            }
            else
            {
                this.StopDaemons();
            }
            this.SaveUserData();
            this.RefreshEnableDockingControls();
        }

        /// <summary>
        /// Records the checkbox value only; the daemon starts or stops when ApplyChanges runs.
        /// </summary>
        protected void SetDocking(bool setting)
        {
            if (Form1.enableDocking != setting)
            {
                Form1.enableDocking = setting;
                this.EnableApplyButton();
            }
            else
            {
                Thread.Sleep(0);
            }
        }

        protected void SetBalloons(bool setting)
        {
            if (Form1.enableTrayBalloons != setting)
            {
                Form1.enableTrayBalloons = setting;
                this.EnableApplyButton();
            }
        }

        protected void SetMaximize00CC(bool setting)
        {
            if (Form1.maximize00CC != setting)
            {
                Form1.maximize00CC = setting;
                this.EnableApplyButton();
            }
        }

        /// <summary>
        /// Builds the shortcut path from the Startup folder and the product name, as the other two
        /// shortcut methods do, and returns true when no shortcut is left.
        /// </summary>
        protected bool deleteStartupFolderShortcut()
        {
            string path = (Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\") + Application.ProductName + @".lnk";
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return !File.Exists(path);
        }

        protected bool isStartupFolderShortcutPresent()
        {
            string path = (Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\") + Application.ProductName + @".lnk";
            return File.Exists(path);
        }

        /// <summary>
        /// Turns the window arrangement switch on; returns true when SystemParametersInfoW reports
        /// success.
        /// </summary>
        protected bool enableWindowArrangement()
        {
            return (SystemParametersInfoW(0x83, 1, IntPtr.Zero, 2) != 0);
        }

        /// <summary>
        /// Turning a switch on first turns window arrangement on if it is off; turning a switch off
        /// leaves window arrangement as it is. enableDragFromMax and enableSnapSizing follow the
        /// same pattern.
        /// </summary>
        protected bool enableDockMoving(bool setting)
        {
            if (setting && !this.isWindowArrangementActive())
            {
                this.enableWindowArrangement();
            }
            // The setting goes in uiParam as 1 or 0. The result is whether the call succeeded, not
            // the new state, so ApplyCheckboxChanges reads the state back afterwards.
            return (SystemParametersInfoW(0x91, setting ? 1u : 0u, IntPtr.Zero, 2) != 0);
        }

        protected bool enableDragFromMax(bool setting)
        {
            if (setting && !this.isWindowArrangementActive())
            {
                this.enableWindowArrangement();
            }
            return (SystemParametersInfoW(0x8d, setting ? 1u : 0u, IntPtr.Zero, 2) != 0);
        }

        protected bool enableSnapSizing(bool setting)
        {
            if (setting && !this.isWindowArrangementActive())
            {
                this.enableWindowArrangement();
            }
            return (SystemParametersInfoW(0x8f, setting ? 1u : 0u, IntPtr.Zero, 2) != 0);
        }

        /// <summary>
        /// Brings every control in line with the in-memory state, then leaves Apply disabled, since
        /// a refresh is not an edit.
        /// </summary>
        protected void RefreshEverything()
        {
            this.RefreshProfilesListBox();
            this.RefreshEnableDockingControls();
            this.RefreshAllCheckboxes();
            this.DisableApplyButton();
        }

        protected void EnableApplyButton()
        {
            this.button_apply.Enabled = true;
        }

        protected void DisableApplyButton()
        {
            // "Apply" button disabled unless settings are not the same as active settings
            this.button_apply.Enabled = false;
        }

        /// <summary>
        /// A checkbox whose value changes raises its CheckedChanged handler. The balloon and
        /// maximize handlers then find no change, but the other three enable Apply, so callers
        /// disable Apply afterwards, as RefreshEverything does.
        /// </summary>
        protected void RefreshAllCheckboxes()
        {
            this.RefreshEnableBalloonCheckbox();
            this.RefreshStartWWCheckbox();
            this.RefreshMaximize00CCCheckbox();
            this.RefreshEnableSnapSizingCheckbox();
            this.RefreshEnableDragMaxCheckbox();
        }

        protected void RefreshEnableDockingControls()
        {
            this.enableDockingToolStripMenuItem.Checked = Form1.enableDocking;
            this.checkBox_enableDocking.Checked = Form1.enableDocking;
        }

        protected void RefreshEnableBalloonCheckbox()
        {
            this.checkBox_enableBalloons.Checked = Form1.enableTrayBalloons;
        }

        protected void RefreshStartWWCheckbox()
        {
            this.checkBox_winStart.Checked = Form1.enableStartWW;
        }

        protected void RefreshMaximize00CCCheckbox()
        {
            this.checkBox_maximize00CC.Checked = Form1.maximize00CC;
        }

        protected void RefreshEnableSnapSizingCheckbox()
        {
            this.checkBox_enableSnapSize.Checked = Form1.enableSnapSize;
        }

        protected void RefreshEnableDragMaxCheckbox()
        {
            this.checkBox_enableDragMax.Checked = Form1.enableDragMax;
        }

        /// <summary>
        /// Builds the list text: the source monitor (shown 1-based), the attacked place by rule
        /// type, then the destination monitor and the rule's four values. Type 1 names a corner;
        /// type 2 names an edge and adds attacked_right and attacked_top; type 3 lists all four
        /// attacked values. An unknown type or subtype adds nothing there. Example: type 2, subtype
        /// 0x6f, monitors 0 and 1, attacked_right 5, attacked_top 6, rule values 0, 0, 50, 100
        /// gives "[Monitor 1] Left Edge (5, 6) -&gt; [Monitor 2] (0, 0, 50, 100)".
        /// </summary>
        protected string GenerateDisplayText(DOCKINGRULE rule)
        {
            string attackedItemText = "[Monitor " + (rule.targetMonitor + 1) + "] ";
            switch (rule.type)
            {
                case 1:
                    switch (rule.subtype)
                    {
                        case 0x65:
                            attackedItemText = attackedItemText + "TopLeft Corner";
                            break;

                        case 0x66:
                            attackedItemText = attackedItemText + "TopRight Corner";
                            break;

                        case 0x67:
                            attackedItemText = attackedItemText + "BottomLeft Corner";
                            break;

                        case 0x68:
                            attackedItemText = attackedItemText + "BottomRight Corner";
                            break;
                    }
                    break;

                case 2:
                    switch (rule.subtype)
                    {
                        case 0x6f:
                            attackedItemText = attackedItemText + "Left Edge";
                            break;

                        case 0x70:
                            attackedItemText = attackedItemText + "Top Edge";
                            break;

                        case 0x71:
                            attackedItemText = attackedItemText + "Right Edge";
                            break;

                        case 0x72:
                            attackedItemText = attackedItemText + "Bottom Edge";
                            break;
                    }
                    attackedItemText = attackedItemText + " (" + rule.attacked_right + ", " + rule.attacked_top + ")";
                    break;
                case 3:
                    attackedItemText = attackedItemText + "Area (" + rule.attacked_left + ", "
                        + rule.attacked_right + ", " + rule.attacked_top + ", " + rule.attacked_bottom + ")";
                    break;
            }
            attackedItemText = attackedItemText + " -> ";
            attackedItemText = attackedItemText + "[Monitor " + (rule.destinationMonitor + 1) + "]";
            return attackedItemText + " (" + rule.rule_left + ", " + rule.rule_top + ", " + rule.rule_right + ", " + rule.rule_bottom + ")";
        }

        /// <summary>
        /// Always builds a fresh daemon. A running one is stopped first without a balloon, so a
        /// restart shows only the "enabled" balloon. With no active profile the daemon gets an
        /// empty rule array.
        /// </summary>
        protected void StartDaemons()
        {
            if (Form1.daemonsRunning)
            {
                this.StopDaemons(false);
            }
            // The daemon gets a copy of the rules: edits reach it only through the next start.
            DOCKINGRULE[] rules = (this.p_ActiveProfile == null) ? new DOCKINGRULE[0] : this.p_ActiveProfile.rules.ToArray();
            Form1.dockingDaemon = new DockingDaemon(rules, Form1.maximize00CC);
            Form1.dockingDaemon.Start();
            Form1.daemonsRunning = true;
            if (Form1.enableTrayBalloons)
            {
                string profileName = (this.p_ActiveProfile == null) ? "no active profile" : this.p_ActiveProfile.name;
                // The 3000 is the balloon timeout in milliseconds; the text names the active
                // profile, or says there is none.
                this.notifyIcon_windock.ShowBalloonTip(3000, "WinDock", "Docking enabled (" + profileName + ")", ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// When no daemon exists it only clears the running flag; it shows a balloon only when
        /// notify and balloons are both on.
        /// </summary>
        protected void StopDaemons(bool notify)
        {
            if (Form1.dockingDaemon != null)
            {
                Form1.dockingDaemon.Stop();
                Form1.dockingDaemon = null;
            }
            Form1.daemonsRunning = false;
            if (notify && Form1.enableTrayBalloons)
            {
                this.notifyIcon_windock.ShowBalloonTip(3000, "WinDock", "Docking disabled", ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// The settings file holds the three flags, the profiles with their rules in order, and the
        /// index of the active profile (-1: none).
        /// </summary>
        protected void SaveUserData()
        {
            // CreateDirectory does nothing when the folder already exists, so the first save also
            // creates the folder.
            Directory.CreateDirectory(Form1.APPDATA_FOLDER_PATH);
            // File.Create truncates any earlier file, and the write order here must match the read
            // order in LoadUserData.
            using (BinaryWriter writer = new BinaryWriter(File.Create(Form1.APPDATA_FOLDER_PATH + @"\userdata.dat")))
            {
                writer.Write(Form1.enableDocking);
                writer.Write(Form1.enableTrayBalloons);
                writer.Write(Form1.maximize00CC);
                writer.Write(this.p_UserProfiles.Count);
                foreach (USERPROFILE profile in this.p_UserProfiles)
                {
                    profile.Write(writer);
                }
                // IndexOf gives -1 when there is no active profile, and LoadUserData turns -1 back
                // into null.
                writer.Write(this.p_UserProfiles.IndexOf(this.p_ActiveProfile));
            }
        }

        /// <summary>
        /// Returns false, changing nothing, when there is no settings file or it can't be read.
        /// </summary>
        protected bool LoadUserData()
        {
            // Values are read into locals first, so a read that fails part way through changes
            // none of the form's state.
            bool docking, balloons, maximize;
            ProfileList profiles = new ProfileList();
            int activeIndex;
            try
            {
                // A missing folder or file, or a file that ends early, throws an IOException
                // subtype here and makes the method return false.
                using (BinaryReader reader = new BinaryReader(File.OpenRead(Form1.APPDATA_FOLDER_PATH + @"\userdata.dat")))
                {
                    docking = reader.ReadBoolean();
                    balloons = reader.ReadBoolean();
                    maximize = reader.ReadBoolean();
                    int profileCount = reader.ReadInt32();
                    for (int i = 0; i < profileCount; i++)
                    {
                        profiles.Add(USERPROFILE.Read(reader));
                    }
                    activeIndex = reader.ReadInt32();
                }
            }
            catch (IOException)
            {
                return false;
            }
            Form1.enableDocking = docking;
            Form1.enableTrayBalloons = balloons;
            Form1.maximize00CC = maximize;
            this.p_UserProfiles = profiles;
            // A non-negative saved index picks the profile from the new list, which keeps
            // p_ActiveProfile an element of p_UserProfiles, as the reference comparisons need.
            this.p_ActiveProfile = (activeIndex > -1) ? profiles[activeIndex] : null;
            // Rebuilds every list and checkbox from the loaded state and disables Apply.
            this.RefreshEverything();
            return true;
        }

        /// <summary>
        /// -1 means no profile is selected, which empties the rules list.
        /// </summary>
        protected void SetSelectedProfile(int selectedIndex)
        {
            this.p_SelectedProfile = (selectedIndex > -1) ? this.p_UserProfiles[selectedIndex] : null;
            this.RefreshRulesListBox();
        }

        /// <summary>
        /// Changes only the in-memory choice; the daemon keeps the old rules until ApplyChanges or
        /// a tray pick restarts it.
        /// </summary>
        protected void SetActiveProfile(int selectedIndex)
        {
            this.p_ActiveProfile = this.p_UserProfiles[selectedIndex];
            this.EnableApplyButton();
            this.RefreshProfilesListBox();
        }

        protected void AddNewUserProfile(string name)
        {
            this.p_UserProfiles.Add(new USERPROFILE(name));
            this.EnableApplyButton();
            this.RefreshProfilesListBox();
        }

        protected void DuplicateUserProfile(int selectedIndex)
        {
            // The copy is added at the end of the list, so it takes the next index.
            this.p_UserProfiles.Add(this.p_UserProfiles[selectedIndex].duplicate());
            this.EnableApplyButton();
            this.RefreshProfilesListBox();
        }

        protected void RemoveUserProfile(int selectedIndex)
        {
            // Removing the active profile leaves none active.
            if (this.p_UserProfiles[selectedIndex] == this.p_ActiveProfile)
            {
                this.p_ActiveProfile = null;
            }
            // Removing by index moves later profiles up by one; RefreshProfilesListBox clears the
            // selection when the old index is now past the end.
            this.p_UserProfiles.RemoveAt(selectedIndex);
            this.EnableApplyButton();
            this.RefreshProfilesListBox();
        }

        protected void RenameUserProfile(int selectedIndex, string name)
        {
            this.p_UserProfiles[selectedIndex].name = name;
            this.EnableApplyButton();
            this.RefreshProfilesListBox();
        }

        /// <summary>
        /// Has no limit check of its own; button_addRule_Click checks for a selected profile and
        /// the 200-rule maximum before calling it.
        /// </summary>
        protected void AddNewRule(DOCKINGRULE p_rule)
        {
            this.p_SelectedProfile.rules.Add(p_rule);
            this.EnableApplyButton();
            this.RefreshRulesListBox();
        }

        /// <summary>
        /// Writes one profile in the same format the settings file uses for each profile, so
        /// ImportUserProfile can read it back.
        /// </summary>
        protected void ExportUserProfile(int selectedIndex, string path)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                this.p_UserProfiles[selectedIndex].Write(writer);
            }
        }

        /// <summary>
        /// Adds the profile that the file holds; returns false, adding nothing, when the file
        /// can't be read or holds no profile.
        /// </summary>
        protected bool ImportUserProfile(string path)
        {
            USERPROFILE profile;
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    // Reads a single profile with the same reader LoadUserData uses for each
                    // profile in the settings file.
                    profile = USERPROFILE.Read(reader);
                }
            }
            catch (IOException)
            {
                return false;
            }
            this.p_UserProfiles.Add(profile);
            this.EnableApplyButton();
            this.RefreshProfilesListBox();
            return true;
        }

        /// <summary>
        /// Lists the profile names in order with the active one marked, keeps the selection, and
        /// then lists the selected profile's rules.
        /// </summary>
        protected void RefreshProfilesListBox()
        {
            // Rebuilding the list clears the selection, so the index is saved first. Reusing it
            // keeps the same position selected, even when a different profile now sits there.
            int selectedIndex = this.listBox_profiles.SelectedIndex;
            this.listBox_profiles.Items.Clear();
            foreach (USERPROFILE profile in this.p_UserProfiles)
            {
                this.listBox_profiles.Items.Add((profile == this.p_ActiveProfile) ? (profile.name + " (Active)") : profile.name);
            }
            if (selectedIndex >= this.listBox_profiles.Items.Count)
            {
                selectedIndex = -1;
            }
            this.listBox_profiles.SelectedIndex = selectedIndex;
            // Called directly so the selected profile and the rules list are refreshed even when
            // setting the index raises no change event.
            this.SetSelectedProfile(selectedIndex);
        }

        protected void RefreshRulesListBox()
        {
            // Clearing the list raises SelectedIndexChanged, which overwrites selectedRuleIndex.
            int ruleIndex = Form1.selectedRuleIndex;
            this.listBox_rules.Items.Clear();
            if (this.p_SelectedProfile != null)
            {
                foreach (DOCKINGRULE rule in this.p_SelectedProfile.rules)
                {
                    this.listBox_rules.Items.Add(this.GenerateDisplayText(rule));
                }
            }
            // A saved index past the end of the new list becomes -1; for example, index 4 with 4
            // rules leaves nothing selected.
            this.listBox_rules.SelectedIndex = (ruleIndex < this.listBox_rules.Items.Count) ? ruleIndex : -1;
        }

        /// <summary>
        /// Lists the profiles in the profile list's order, since a click takes the item's position
        /// as the profile index.
        /// </summary>
        protected void RefreshTrayProfileContext()
        {
            ToolStripItemCollection items = this.profileSelectToolStripMenuItem.DropDownItems;
            items.Clear();
            // With no profiles, only the disabled placeholder item is shown.
            if (this.p_UserProfiles.Count == 0)
            {
                items.Add(this.emptyToolStripMenuItem);
            }
            foreach (USERPROFILE profile in this.p_UserProfiles)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(profile.name);
                // The active profile's item gets the check mark; the match is by reference.
                item.Checked = (profile == this.p_ActiveProfile);
                items.Add(item);
            }
        }

        /// <summary>
        /// Creates a .lnk through the Windows Script Host COM library, pointing at this executable,
        /// then reports success by checking that the file exists.
        /// </summary>
        protected bool createStartupFolderShortcut()
        {
            string path = (Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\") + Application.ProductName + @".lnk";
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)new IWshRuntimeLibrary.WshShell().CreateShortcut(path);
            shortcut.TargetPath = Application.ExecutablePath;
            shortcut.Save();
            return File.Exists(path);
        }

        /// <summary>
        /// This and the next three methods each read one system switch through getSystemParameter.
        /// </summary>
        protected bool isWindowArrangementActive()
        {
            return this.getSystemParameter(0x82);
        }

        protected bool isDockMovingEnabled()
        {
            return this.getSystemParameter(0x90);
        }

        protected bool isSnapSizeEnabled()
        {
            return this.getSystemParameter(0x8e);
        }

        protected bool isDragFromMaxEnabled()
        {
            return this.getSystemParameter(0x8c);
        }

        /// <summary>
        /// Reads a system switch (a BOOL) through a GET action of SystemParametersInfoW.
        /// </summary>
        private bool getSystemParameter(uint uiAction)
        {
            // Four bytes of unmanaged memory hold the BOOL the call writes. They are zeroed first,
            // so a failed call reads as false, and they are freed in finally on every path.
            IntPtr pvParam = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                Marshal.WriteInt32(pvParam, 0);
                SystemParametersInfoW(uiAction, 0, pvParam, 0);
                return Marshal.ReadInt32(pvParam) != 0;
            }
            finally
            {
                Marshal.FreeHGlobal(pvParam);
            }
        }

        #region "Designer code"
        /// <summary>
        /// Disposes the designer components before the base form, and still disposes the base form
        /// if that step throws; the finalizer path only calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        private void DisposeComponents()
        {
            if(components != null) components.Dispose();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.button_about = new System.Windows.Forms.Button();
            this.splitContainer_settings = new System.Windows.Forms.SplitContainer();
            this.groupBox_profiles = new System.Windows.Forms.GroupBox();
            this.button_duplicateProfile = new System.Windows.Forms.Button();
            this.button_exportProfile = new System.Windows.Forms.Button();
            this.button_importProfile = new System.Windows.Forms.Button();
            this.button_renameProfile = new System.Windows.Forms.Button();
            this.listBox_profiles = new System.Windows.Forms.ListBox();
            this.button_setActiveProfile = new System.Windows.Forms.Button();
            this.button_removeProfile = new System.Windows.Forms.Button();
            this.button_addProfile = new System.Windows.Forms.Button();
            this.groupBox_rules = new System.Windows.Forms.GroupBox();
            this.button_dupeRule = new System.Windows.Forms.Button();
            this.button_removeRule = new System.Windows.Forms.Button();
            this.button_addRule = new System.Windows.Forms.Button();
            this.button_editRule = new System.Windows.Forms.Button();
            this.button_moveRuleDown = new System.Windows.Forms.Button();
            this.button_moveRuleUp = new System.Windows.Forms.Button();
            this.listBox_rules = new System.Windows.Forms.ListBox();
            this.notifyIcon_windock = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_tray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableDockingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profileSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button_apply = new System.Windows.Forms.Button();
            this.groupBox_general = new System.Windows.Forms.GroupBox();
            this.pictureBox_donate = new System.Windows.Forms.PictureBox();
            this.checkBox_enableDragMax = new System.Windows.Forms.CheckBox();
            this.checkBox_enableSnapSize = new System.Windows.Forms.CheckBox();
            this.checkBox_maximize00CC = new System.Windows.Forms.CheckBox();
            this.pictureBox_help = new System.Windows.Forms.PictureBox();
            this.linkLabel_help = new System.Windows.Forms.LinkLabel();
            this.checkBox_winStart = new System.Windows.Forms.CheckBox();
            this.checkBox_enableBalloons = new System.Windows.Forms.CheckBox();
            this.checkBox_enableDocking = new System.Windows.Forms.CheckBox();
            this.toolTip_hover = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_settings)).BeginInit();
            this.splitContainer_settings.Panel1.SuspendLayout();
            this.splitContainer_settings.Panel2.SuspendLayout();
            this.splitContainer_settings.SuspendLayout();
            this.groupBox_profiles.SuspendLayout();
            this.groupBox_rules.SuspendLayout();
            this.contextMenuStrip_tray.SuspendLayout();
            this.groupBox_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_donate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_help)).BeginInit();
            this.SuspendLayout();
            // 
            // button_ok
            // 
            this.button_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_ok.Location = new System.Drawing.Point(458, 456);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 4;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(539, 456);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 0;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // button_about
            // 
            this.button_about.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_about.Location = new System.Drawing.Point(15, 456);
            this.button_about.Name = "button_about";
            this.button_about.Size = new System.Drawing.Size(75, 23);
            this.button_about.TabIndex = 7;
            this.button_about.Text = "About";
            this.button_about.UseVisualStyleBackColor = true;
            this.button_about.Click += new System.EventHandler(this.button_about_Click);
            // 
            // splitContainer_settings
            // 
            this.splitContainer_settings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer_settings.Location = new System.Drawing.Point(12, 115);
            this.splitContainer_settings.Name = "splitContainer_settings";
            // 
            // splitContainer_settings.Panel1
            // 
            this.splitContainer_settings.Panel1.Controls.Add(this.groupBox_profiles);
            // 
            // splitContainer_settings.Panel2
            // 
            this.splitContainer_settings.Panel2.Controls.Add(this.groupBox_rules);
            this.splitContainer_settings.Size = new System.Drawing.Size(720, 335);
            this.splitContainer_settings.SplitterDistance = 289;
            this.splitContainer_settings.TabIndex = 3;
            this.splitContainer_settings.TabStop = false;
            // 
            // groupBox_profiles
            // 
            this.groupBox_profiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_profiles.Controls.Add(this.button_duplicateProfile);
            this.groupBox_profiles.Controls.Add(this.button_exportProfile);
            this.groupBox_profiles.Controls.Add(this.button_importProfile);
            this.groupBox_profiles.Controls.Add(this.button_renameProfile);
            this.groupBox_profiles.Controls.Add(this.listBox_profiles);
            this.groupBox_profiles.Controls.Add(this.button_setActiveProfile);
            this.groupBox_profiles.Controls.Add(this.button_removeProfile);
            this.groupBox_profiles.Controls.Add(this.button_addProfile);
            this.groupBox_profiles.Location = new System.Drawing.Point(3, 3);
            this.groupBox_profiles.Name = "groupBox_profiles";
            this.groupBox_profiles.Padding = new System.Windows.Forms.Padding(6, 3, 3, 6);
            this.groupBox_profiles.Size = new System.Drawing.Size(283, 332);
            this.groupBox_profiles.TabIndex = 2;
            this.groupBox_profiles.TabStop = false;
            this.groupBox_profiles.Text = "Profiles";
            // 
            // button_duplicateProfile
            // 
            this.button_duplicateProfile.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button_duplicateProfile.Location = new System.Drawing.Point(202, 172);
            this.button_duplicateProfile.Name = "button_duplicateProfile";
            this.button_duplicateProfile.Size = new System.Drawing.Size(75, 23);
            this.button_duplicateProfile.TabIndex = 8;
            this.button_duplicateProfile.Text = "Duplicate";
            this.button_duplicateProfile.UseVisualStyleBackColor = true;
            this.button_duplicateProfile.Click += new System.EventHandler(this.button_duplicateProfile_Click);
            // 
            // button_exportProfile
            // 
            this.button_exportProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_exportProfile.Location = new System.Drawing.Point(202, 297);
            this.button_exportProfile.Name = "button_exportProfile";
            this.button_exportProfile.Size = new System.Drawing.Size(75, 23);
            this.button_exportProfile.TabIndex = 7;
            this.button_exportProfile.Text = "Export...";
            this.button_exportProfile.UseVisualStyleBackColor = true;
            this.button_exportProfile.Click += new System.EventHandler(this.button_exportProfile_Click);
            // 
            // button_importProfile
            // 
            this.button_importProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_importProfile.Location = new System.Drawing.Point(202, 268);
            this.button_importProfile.Name = "button_importProfile";
            this.button_importProfile.Size = new System.Drawing.Size(75, 23);
            this.button_importProfile.TabIndex = 6;
            this.button_importProfile.Text = "Import...";
            this.button_importProfile.UseVisualStyleBackColor = true;
            this.button_importProfile.Click += new System.EventHandler(this.button_importProfile_Click);
            // 
            // button_renameProfile
            // 
            this.button_renameProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_renameProfile.Location = new System.Drawing.Point(202, 46);
            this.button_renameProfile.Name = "button_renameProfile";
            this.button_renameProfile.Size = new System.Drawing.Size(75, 23);
            this.button_renameProfile.TabIndex = 3;
            this.button_renameProfile.Text = "Rename...";
            this.button_renameProfile.UseVisualStyleBackColor = true;
            this.button_renameProfile.Click += new System.EventHandler(this.button_renameProfile_Click);
            // 
            // listBox_profiles
            // 
            this.listBox_profiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_profiles.FormattingEnabled = true;
            this.listBox_profiles.Location = new System.Drawing.Point(9, 17);
            this.listBox_profiles.Name = "listBox_profiles";
            this.listBox_profiles.Size = new System.Drawing.Size(187, 303);
            this.listBox_profiles.TabIndex = 1;
            this.listBox_profiles.SelectedIndexChanged += new System.EventHandler(this.listBox_profiles_SelectedIndexChanged);
            // 
            // button_setActiveProfile
            // 
            this.button_setActiveProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_setActiveProfile.Location = new System.Drawing.Point(202, 17);
            this.button_setActiveProfile.Name = "button_setActiveProfile";
            this.button_setActiveProfile.Size = new System.Drawing.Size(75, 23);
            this.button_setActiveProfile.TabIndex = 2;
            this.button_setActiveProfile.Text = "Set Active";
            this.button_setActiveProfile.UseVisualStyleBackColor = true;
            this.button_setActiveProfile.Click += new System.EventHandler(this.button_setActiveProfile_Click);
            // 
            // button_removeProfile
            // 
            this.button_removeProfile.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button_removeProfile.Location = new System.Drawing.Point(202, 201);
            this.button_removeProfile.Name = "button_removeProfile";
            this.button_removeProfile.Size = new System.Drawing.Size(75, 23);
            this.button_removeProfile.TabIndex = 5;
            this.button_removeProfile.Text = "Delete";
            this.button_removeProfile.UseVisualStyleBackColor = true;
            this.button_removeProfile.Click += new System.EventHandler(this.button_removeProfile_Click);
            // 
            // button_addProfile
            // 
            this.button_addProfile.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button_addProfile.Location = new System.Drawing.Point(202, 143);
            this.button_addProfile.Name = "button_addProfile";
            this.button_addProfile.Size = new System.Drawing.Size(75, 23);
            this.button_addProfile.TabIndex = 4;
            this.button_addProfile.Text = "New...";
            this.button_addProfile.UseVisualStyleBackColor = true;
            this.button_addProfile.Click += new System.EventHandler(this.button_addProfile_Click);
            // 
            // groupBox_rules
            // 
            this.groupBox_rules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_rules.Controls.Add(this.button_dupeRule);
            this.groupBox_rules.Controls.Add(this.button_removeRule);
            this.groupBox_rules.Controls.Add(this.button_addRule);
            this.groupBox_rules.Controls.Add(this.button_editRule);
            this.groupBox_rules.Controls.Add(this.button_moveRuleDown);
            this.groupBox_rules.Controls.Add(this.button_moveRuleUp);
            this.groupBox_rules.Controls.Add(this.listBox_rules);
            this.groupBox_rules.Location = new System.Drawing.Point(3, 3);
            this.groupBox_rules.Name = "groupBox_rules";
            this.groupBox_rules.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.groupBox_rules.Size = new System.Drawing.Size(421, 332);
            this.groupBox_rules.TabIndex = 3;
            this.groupBox_rules.TabStop = false;
            this.groupBox_rules.Text = "Rules";
            // 
            // button_dupeRule
            // 
            this.button_dupeRule.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button_dupeRule.Location = new System.Drawing.Point(337, 201);
            this.button_dupeRule.Name = "button_dupeRule";
            this.button_dupeRule.Size = new System.Drawing.Size(75, 23);
            this.button_dupeRule.TabIndex = 7;
            this.button_dupeRule.Text = "Duplicate";
            this.button_dupeRule.UseVisualStyleBackColor = true;
            this.button_dupeRule.Click += new System.EventHandler(this.button_dupeRule_Click);
            // 
            // button_removeRule
            // 
            this.button_removeRule.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button_removeRule.Location = new System.Drawing.Point(337, 172);
            this.button_removeRule.Name = "button_removeRule";
            this.button_removeRule.Size = new System.Drawing.Size(75, 23);
            this.button_removeRule.TabIndex = 6;
            this.button_removeRule.Text = "Remove";
            this.button_removeRule.UseVisualStyleBackColor = true;
            this.button_removeRule.Click += new System.EventHandler(this.button_removeRule_Click);
            // 
            // button_addRule
            // 
            this.button_addRule.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button_addRule.Location = new System.Drawing.Point(337, 143);
            this.button_addRule.Name = "button_addRule";
            this.button_addRule.Size = new System.Drawing.Size(75, 23);
            this.button_addRule.TabIndex = 5;
            this.button_addRule.Text = "Add...";
            this.button_addRule.UseVisualStyleBackColor = true;
            this.button_addRule.Click += new System.EventHandler(this.button_addRule_Click);
            // 
            // button_editRule
            // 
            this.button_editRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_editRule.Location = new System.Drawing.Point(337, 75);
            this.button_editRule.Name = "button_editRule";
            this.button_editRule.Size = new System.Drawing.Size(75, 23);
            this.button_editRule.TabIndex = 4;
            this.button_editRule.Text = "Edit...";
            this.button_editRule.UseVisualStyleBackColor = true;
            this.button_editRule.Click += new System.EventHandler(this.button_editRule_Click);
            // 
            // button_moveRuleDown
            // 
            this.button_moveRuleDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_moveRuleDown.Location = new System.Drawing.Point(337, 46);
            this.button_moveRuleDown.Name = "button_moveRuleDown";
            this.button_moveRuleDown.Size = new System.Drawing.Size(75, 23);
            this.button_moveRuleDown.TabIndex = 3;
            this.button_moveRuleDown.Text = "Move Down";
            this.button_moveRuleDown.UseVisualStyleBackColor = true;
            this.button_moveRuleDown.Click += new System.EventHandler(this.button_moveRuleDown_Click);
            // 
            // button_moveRuleUp
            // 
            this.button_moveRuleUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_moveRuleUp.Location = new System.Drawing.Point(337, 17);
            this.button_moveRuleUp.Name = "button_moveRuleUp";
            this.button_moveRuleUp.Size = new System.Drawing.Size(75, 23);
            this.button_moveRuleUp.TabIndex = 2;
            this.button_moveRuleUp.Text = "Move Up";
            this.button_moveRuleUp.UseVisualStyleBackColor = true;
            this.button_moveRuleUp.Click += new System.EventHandler(this.button_moveRuleUp_Click);
            // 
            // listBox_rules
            // 
            this.listBox_rules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_rules.FormattingEnabled = true;
            this.listBox_rules.Location = new System.Drawing.Point(9, 17);
            this.listBox_rules.Name = "listBox_rules";
            this.listBox_rules.Size = new System.Drawing.Size(322, 303);
            this.listBox_rules.TabIndex = 1;
            this.listBox_rules.SelectedIndexChanged += new System.EventHandler(this.listBox_rules_SelectedIndexChanged);
            this.listBox_rules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox_rules_MouseDoubleClick);
            // 
            // notifyIcon_windock
            // 
            this.notifyIcon_windock.ContextMenuStrip = this.contextMenuStrip_tray;
            this.notifyIcon_windock.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_windock.Icon")));
            this.notifyIcon_windock.Text = "WinDock";
            this.notifyIcon_windock.Visible = true;
            this.notifyIcon_windock.DoubleClick += new System.EventHandler(this.notifyIcon_windock_DoubleClick);
            // 
            // contextMenuStrip_tray
            // 
            this.contextMenuStrip_tray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.enableDockingToolStripMenuItem,
            this.profileSelectToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip_tray.Name = "contextMenuStrip_tray";
            this.contextMenuStrip_tray.Size = new System.Drawing.Size(158, 92);
            this.contextMenuStrip_tray.Opened += new System.EventHandler(this.contextMenuStrip_tray_Opened);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.configurationToolStripMenuItem.Text = "Configuration...";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // enableDockingToolStripMenuItem
            // 
            this.enableDockingToolStripMenuItem.Name = "enableDockingToolStripMenuItem";
            this.enableDockingToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.enableDockingToolStripMenuItem.Text = "Enable Docking";
            this.enableDockingToolStripMenuItem.Click += new System.EventHandler(this.enableDockingToolStripMenuItem_Click);
            // 
            // profileSelectToolStripMenuItem
            // 
            this.profileSelectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emptyToolStripMenuItem});
            this.profileSelectToolStripMenuItem.Name = "profileSelectToolStripMenuItem";
            this.profileSelectToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.profileSelectToolStripMenuItem.Text = "Profile Select";
            // 
            // emptyToolStripMenuItem
            // 
            this.emptyToolStripMenuItem.Enabled = false;
            this.emptyToolStripMenuItem.Name = "emptyToolStripMenuItem";
            this.emptyToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.emptyToolStripMenuItem.Text = "(empty)";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // button_apply
            // 
            this.button_apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_apply.Enabled = false;
            this.button_apply.Location = new System.Drawing.Point(657, 456);
            this.button_apply.Name = "button_apply";
            this.button_apply.Size = new System.Drawing.Size(75, 23);
            this.button_apply.TabIndex = 6;
            this.button_apply.Text = "Apply";
            this.button_apply.UseVisualStyleBackColor = true;
            this.button_apply.Click += new System.EventHandler(this.button_apply_Click);
            // 
            // groupBox_general
            // 
            this.groupBox_general.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_general.Controls.Add(this.pictureBox_donate);
            this.groupBox_general.Controls.Add(this.checkBox_enableDragMax);
            this.groupBox_general.Controls.Add(this.checkBox_enableSnapSize);
            this.groupBox_general.Controls.Add(this.checkBox_maximize00CC);
            this.groupBox_general.Controls.Add(this.pictureBox_help);
            this.groupBox_general.Controls.Add(this.linkLabel_help);
            this.groupBox_general.Controls.Add(this.checkBox_winStart);
            this.groupBox_general.Controls.Add(this.checkBox_enableBalloons);
            this.groupBox_general.Controls.Add(this.checkBox_enableDocking);
            this.groupBox_general.Location = new System.Drawing.Point(15, 6);
            this.groupBox_general.Name = "groupBox_general";
            this.groupBox_general.Size = new System.Drawing.Size(714, 103);
            this.groupBox_general.TabIndex = 1;
            this.groupBox_general.TabStop = false;
            this.groupBox_general.Text = "General";
            // 
            // pictureBox_donate
            // 
            this.pictureBox_donate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_donate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_donate.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_donate.Image")));
            this.pictureBox_donate.Location = new System.Drawing.Point(611, 63);
            this.pictureBox_donate.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_donate.Name = "pictureBox_donate";
            this.pictureBox_donate.Size = new System.Drawing.Size(94, 28);
            this.pictureBox_donate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_donate.TabIndex = 7;
            this.pictureBox_donate.TabStop = false;
            this.pictureBox_donate.Click += new System.EventHandler(this.pictureBox_donate_Click);
            // 
            // checkBox_enableDragMax
            // 
            this.checkBox_enableDragMax.AutoSize = true;
            this.checkBox_enableDragMax.Location = new System.Drawing.Point(304, 51);
            this.checkBox_enableDragMax.Name = "checkBox_enableDragMax";
            this.checkBox_enableDragMax.Size = new System.Drawing.Size(158, 17);
            this.checkBox_enableDragMax.TabIndex = 4;
            this.checkBox_enableDragMax.Text = "Enable drag from Maximized";
            this.toolTip_hover.SetToolTip(this.checkBox_enableDragMax, "Maximized windows can be dragged by the title bar");
            this.checkBox_enableDragMax.UseVisualStyleBackColor = true;
            this.checkBox_enableDragMax.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_enableSnapSize
            // 
            this.checkBox_enableSnapSize.AutoSize = true;
            this.checkBox_enableSnapSize.Location = new System.Drawing.Point(304, 74);
            this.checkBox_enableSnapSize.Name = "checkBox_enableSnapSize";
            this.checkBox_enableSnapSize.Size = new System.Drawing.Size(128, 17);
            this.checkBox_enableSnapSize.TabIndex = 5;
            this.checkBox_enableSnapSize.Text = "Enable \"Snap Sizing\"";
            this.toolTip_hover.SetToolTip(this.checkBox_enableSnapSize, "Windows feature for resizing to edges");
            this.checkBox_enableSnapSize.UseVisualStyleBackColor = true;
            this.checkBox_enableSnapSize.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_maximize00CC
            // 
            this.checkBox_maximize00CC.AutoSize = true;
            this.checkBox_maximize00CC.Location = new System.Drawing.Point(304, 28);
            this.checkBox_maximize00CC.Name = "checkBox_maximize00CC";
            this.checkBox_maximize00CC.Size = new System.Drawing.Size(135, 17);
            this.checkBox_maximize00CC.TabIndex = 3;
            this.checkBox_maximize00CC.Text = "Maximize [0,0,100,100]";
            this.toolTip_hover.SetToolTip(this.checkBox_maximize00CC, "Docking to monitor\'s full area will maximize instead");
            this.checkBox_maximize00CC.UseVisualStyleBackColor = true;
            this.checkBox_maximize00CC.CheckedChanged += new System.EventHandler(this.checkBox_maximize00CC_CheckedChanged);
            // 
            // pictureBox_help
            // 
            this.pictureBox_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_help.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_help.Image")));
            this.pictureBox_help.Location = new System.Drawing.Point(660, 16);
            this.pictureBox_help.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_help.Name = "pictureBox_help";
            this.pictureBox_help.Size = new System.Drawing.Size(16, 17);
            this.pictureBox_help.TabIndex = 4;
            this.pictureBox_help.TabStop = false;
            // 
            // linkLabel_help
            // 
            this.linkLabel_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel_help.AutoSize = true;
            this.linkLabel_help.Location = new System.Drawing.Point(676, 16);
            this.linkLabel_help.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabel_help.Name = "linkLabel_help";
            this.linkLabel_help.Size = new System.Drawing.Size(29, 13);
            this.linkLabel_help.TabIndex = 6;
            this.linkLabel_help.TabStop = true;
            this.linkLabel_help.Text = "Help";
            this.linkLabel_help.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_help_LinkClicked);
            // 
            // checkBox_winStart
            // 
            this.checkBox_winStart.AutoSize = true;
            this.checkBox_winStart.Location = new System.Drawing.Point(24, 74);
            this.checkBox_winStart.Name = "checkBox_winStart";
            this.checkBox_winStart.Size = new System.Drawing.Size(117, 17);
            this.checkBox_winStart.TabIndex = 2;
            this.checkBox_winStart.Text = "Start with Windows";
            this.toolTip_hover.SetToolTip(this.checkBox_winStart, "Run WinDock during user logon");
            this.checkBox_winStart.UseVisualStyleBackColor = true;
            this.checkBox_winStart.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_enableBalloons
            // 
            this.checkBox_enableBalloons.AutoSize = true;
            this.checkBox_enableBalloons.Location = new System.Drawing.Point(24, 51);
            this.checkBox_enableBalloons.Name = "checkBox_enableBalloons";
            this.checkBox_enableBalloons.Size = new System.Drawing.Size(138, 17);
            this.checkBox_enableBalloons.TabIndex = 1;
            this.checkBox_enableBalloons.Text = "Enable tray notifications";
            this.toolTip_hover.SetToolTip(this.checkBox_enableBalloons, "Allow popup messages from notification area");
            this.checkBox_enableBalloons.UseVisualStyleBackColor = true;
            this.checkBox_enableBalloons.CheckedChanged += new System.EventHandler(this.checkBox_enableBalloons_CheckedChanged);
            // 
            // checkBox_enableDocking
            // 
            this.checkBox_enableDocking.AutoSize = true;
            this.checkBox_enableDocking.Location = new System.Drawing.Point(24, 28);
            this.checkBox_enableDocking.Name = "checkBox_enableDocking";
            this.checkBox_enableDocking.Size = new System.Drawing.Size(102, 17);
            this.checkBox_enableDocking.TabIndex = 0;
            this.checkBox_enableDocking.Text = "Enable Docking";
            this.toolTip_hover.SetToolTip(this.checkBox_enableDocking, "Primary WinDock functionality");
            this.checkBox_enableDocking.UseVisualStyleBackColor = true;
            this.checkBox_enableDocking.CheckedChanged += new System.EventHandler(this.checkBox_enableDocking_CheckedChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(744, 491);
            this.Controls.Add(this.groupBox_general);
            this.Controls.Add(this.button_apply);
            this.Controls.Add(this.splitContainer_settings);
            this.Controls.Add(this.button_about);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "WinDock - Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.splitContainer_settings.Panel1.ResumeLayout(false);
            this.splitContainer_settings.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_settings)).EndInit();
            this.splitContainer_settings.ResumeLayout(false);
            this.groupBox_profiles.ResumeLayout(false);
            this.groupBox_rules.ResumeLayout(false);
            this.contextMenuStrip_tray.ResumeLayout(false);
            this.groupBox_general.ResumeLayout(false);
            this.groupBox_general.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_donate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_help)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// While the settings window is visible, the tray's docking toggle and profile picker are
        /// disabled, since both would save the in-memory state at once.
        /// </summary>
        private void contextMenuStrip_tray_Opened(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                enableDockingToolStripMenuItem.Enabled = false;
                profileSelectToolStripMenuItem.Enabled = false;
            }
            else
            {
                enableDockingToolStripMenuItem.Enabled = true;
                profileSelectToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Refreshes from the in-memory state before showing, so the window opens with Apply
        /// disabled.
        /// </summary>
        private void notifyIcon_windock_DoubleClick(object sender, EventArgs e)
        {
            this.RefreshEverything();

            this.Show();
            this.BringToFront();
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RefreshEverything();
            this.Show();
        }

        private void enableDockingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ToggleDocking();
        }

        private void profileSelectToolStripMenuDropdown_Display(object sender, EventArgs e)
        {
            this.RefreshTrayProfileContext();
        }

        private void profileSelectToolStripMenuDropdown_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            this.SetActiveProfileTray(this.profileSelectToolStripMenuItem.DropDownItems.IndexOf(e.ClickedItem));
        }

        /// <summary>
        /// reallyExit must be set before Application.Exit so that Form1_FormClosing lets the close
        /// go ahead; the daemon is stopped first.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            reallyExit = true;
            this.StopDaemons();

            Application.Exit();
        }

        /// <summary>
        /// A close by the user becomes a hide plus a reload of the saved settings; only a Windows
        /// shutdown or the tray Exit lets the form really close.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown && reallyExit != true)
            {
                this.DiscardChangesAndClose();
                e.Cancel = true;
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DiscardChangesAndClose();
        }

        /// <summary>
        /// Unlike Apply, OK also hides the window; the edits are saved rather than reloaded.
        /// </summary>
        private void button_ok_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.ApplyChanges();
        }

        private void button_apply_Click(object sender, EventArgs e)
        {
            this.ApplyChanges();
        }

        /// <summary>
        /// Shows About modally, then disposes it; every dialog in this form follows the same
        /// create, show and dispose pattern.
        /// </summary>
        private void button_about_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog(this);
            aboutForm.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Records the new value and enables Apply only when it differs from the flag.
        /// </summary>
        private void checkBox_enableDocking_CheckedChanged(object sender, EventArgs e)
        {
            this.SetDocking(this.checkBox_enableDocking.Checked);
        }

        private void checkBox_enableBalloons_CheckedChanged(object sender, EventArgs e)
        {
            this.SetBalloons(this.checkBox_enableBalloons.Checked);
        }

        private void checkBox_maximize00CC_CheckedChanged(object sender, EventArgs e)
        {
            this.SetMaximize00CC(this.checkBox_maximize00CC.Checked);
        }

        /// <summary>
        /// Shared by the start-with-Windows, snap-sizing and drag-from-maximized boxes; their
        /// values are read only when ApplyCheckboxChanges runs.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableApplyButton();
        }

        /// <summary>
        /// Opens README.txt from the executable's folder with its associated program.
        /// </summary>
        private void linkLabel_help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(Application.StartupPath + @"\README.txt");
        }

        private void listBox_profiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetSelectedProfile(this.listBox_profiles.SelectedIndex);
        }

        private void button_setActiveProfile_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_profiles.SelectedIndex) > -1)
            {
                this.SetActiveProfile(selectedIndex);
            }
        }

        private void button_addProfile_Click(object sender, EventArgs e)
        {
            NameInputForm inputForm = new NameInputForm();
            if (inputForm.ShowDialog(this) == DialogResult.OK)
            {
                this.AddNewUserProfile(inputForm.textInput);
            }
            inputForm.Dispose();
            GC.Collect();
        }

        private void button_duplicateProfile_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_profiles.SelectedIndex) > -1)
            {
                this.DuplicateUserProfile(selectedIndex);
            }
        }

        private void button_removeProfile_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_profiles.SelectedIndex) > -1)
            {
                this.RemoveUserProfile(selectedIndex);
            }
        }

        /// <summary>
        /// Keeps selectedRuleIndex in step with the list, including the -1 raised while the list is
        /// cleared.
        /// </summary>
        private void listBox_rules_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedRuleIndex = this.listBox_rules.SelectedIndex;
        }

        private void button_moveRuleUp_Click(object sender, EventArgs e)
        {
            selectedRuleIndex = this.listBox_rules.SelectedIndex;
            this.MoveRuleUp(selectedRuleIndex);
        }

        private void button_moveRuleDown_Click(object sender, EventArgs e)
        {
            selectedRuleIndex = this.listBox_rules.SelectedIndex;
            this.MoveRuleDown(selectedRuleIndex);
        }

        /// <summary>
        /// Adding a rule needs a selected profile and stops at 200 rules per profile; the duplicate
        /// button runs the same checks.
        /// </summary>
        private void button_addRule_Click(object sender, EventArgs e)
        {
            if (this.p_SelectedProfile == null)
            {
                MessageBox.Show("Select a profile first.", "WinDock");
            }
            else if (this.p_SelectedProfile.ruleCount >= 200)
            {
                MessageBox.Show("Maximum rule limit reached! (MAX=200)", "WinDock");
            }
            else
            {
                RuleInputForm inputForm = new RuleInputForm();
                if (inputForm.ShowDialog(this) == DialogResult.OK)
                {
                    this.AddNewRule(inputForm.p_Rule);
                }
                inputForm.Dispose();
                GC.Collect();
            }
        }

        private void button_removeRule_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_rules.SelectedIndex) > -1)
            {
                this.RemoveRule(selectedIndex);
            }
        }

        /// <summary>
        /// The 200-rule check runs before the selection check, so a full profile shows the limit
        /// message even when no rule is selected.
        /// </summary>
        private void button_dupeRule_Click(object sender, EventArgs e)
        {
            selectedRuleIndex = this.listBox_rules.SelectedIndex;
            if (this.p_SelectedProfile == null)
            {
                MessageBox.Show("Select a profile first.", "WinDock");
            }
            else if (this.p_SelectedProfile.ruleCount >= 200)
            {
                MessageBox.Show("Maximum rule limit reached! (MAX=200)", "WinDock");
            }
            else if (selectedRuleIndex > -1)
            {
                this.DuplicateRule(selectedRuleIndex);
            }
        }

        private void button_renameProfile_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_profiles.SelectedIndex) > -1)
            {
                NameInputForm inputForm = new NameInputForm();
                inputForm.textInput = this.p_UserProfiles[selectedIndex].name;
                if (inputForm.ShowDialog(this) == DialogResult.OK)
                {
                    this.RenameUserProfile(selectedIndex, inputForm.textInput);
                }
                inputForm.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// The dialog starts from the stored rule, and its result replaces that rule only on OK; a
        /// rule selection implies a selected profile, since the rules list is empty otherwise.
        /// </summary>
        private void button_editRule_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_rules.SelectedIndex) > -1)
            {
                RuleInputForm inputForm = new RuleInputForm();
                inputForm.p_Rule = this.p_SelectedProfile.rules[selectedIndex];
                if (inputForm.ShowDialog(this) == DialogResult.OK)
                {
                    this.EditRule(inputForm.p_Rule, selectedIndex);
                }
                inputForm.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// A double click anywhere in the list edits the selected rule, if there is one.
        /// </summary>
        private void listBox_rules_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.button_editRule_Click(sender, e);
        }

        /// <summary>
        /// Suggests the profile name as the file name; nothing is written unless the dialog returns
        /// OK.
        /// </summary>
        private void button_exportProfile_Click(object sender, EventArgs e)
        {
            int selectedIndex;
            if ((selectedIndex = this.listBox_profiles.SelectedIndex) > -1)
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.FileName = this.p_UserProfiles[selectedIndex].name;
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ExportUserProfile(selectedIndex, fileDialog.FileName);
                }
                fileDialog.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Shows a message only when a chosen file can't be read; cancelling the dialog shows
        /// nothing.
        /// </summary>
        private void button_importProfile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            if ((fileDialog.ShowDialog(this) == DialogResult.OK) && !this.ImportUserProfile(fileDialog.FileName))
            {
                MessageBox.Show("The file holds no WinDock profile.", "WinDock");
            }
            fileDialog.Dispose();
            GC.Collect();
        }

        private void pictureBox_donate_Click(object sender, EventArgs e)
        {
            Process.Start("www.dockdonate.example/windock/donate");
        }
    }
}
