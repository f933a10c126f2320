/*
 * Exercises profile and rule editing through Form1's handlers. Results are checked in the list
 * boxes, in the saved settings that a relaunch reads, and in exported files. Dialogs are answered
 * with WhenShown before the click that opens them, and AddNewRule adds to whichever profile is
 * selected in listBox_profiles.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WinDockCLR.Tests
{
    public class ProfileTests : Driver
    {
        /// <summary>
        /// Fixes destinationMonitor at 1 and the destination at 0, 0, 50, 100, so each listed rule
        /// ends with -&gt; [Monitor 2] (0, 0, 50, 100). Monitors are listed one above their index,
        /// and right and top become the edge range shown in brackets.
        /// </summary>
        static DOCKINGRULE Rule(int type, int subtype, int right, int top)
        {
            DOCKINGRULE rule = new DOCKINGRULE();
            rule.type = type;
            rule.subtype = subtype;
            rule.attacked_right = right;
            rule.attacked_top = top;
            rule.destinationMonitor = 1;
            rule.rule_right = 50;
            rule.rule_bottom = 100;
            return rule;
        }

        [Fact]
        public void ProfilesAreAddedRenamedDuplicatedDeletedActivatedAndReadBack()
        {
            Form1 form = this.Launch();
            ListBox profiles = Get<ListBox>(form, "listBox_profiles");
            Call(form, "AddNewUserProfile", "Home");
            Call(form, "AddNewUserProfile", "Office");
            // Selects Office so the rule lands there.
            profiles.SelectedIndex = 1;
            Call(form, "AddNewRule", Rule(2, 0x6f, 10, 20));

            // Registered before the rename click; the dialog opens with the current name, which is
            // replaced with Work and accepted.
            WhenShown<NameInputForm>(dialog =>
            {
                Assert.Equal("Office", dialog.textInput);
                dialog.textInput = "Work";
            });
            Click(form, "button_renameProfile_Click");
            // Duplicating gives Home, Work, Work. Deleting index 0 then leaves the two Work
            // profiles, and the second one is made active.
            Click(form, "button_duplicateProfile_Click");
            profiles.SelectedIndex = 0;
            Click(form, "button_removeProfile_Click");
            profiles.SelectedIndex = 1;
            Click(form, "button_setActiveProfile_Click");
            Assert.Equal(new[] { "Work", "Work (Active)" }, Items(profiles));
            // Apply writes the settings that the relaunch below reads.
            Click(form, "button_apply_Click");

            Form1 relaunched = this.Launch();
            Assert.Equal(new[] { "Work", "Work (Active)" }, Items(Get<ListBox>(relaunched, "listBox_profiles")));
            // Both Work profiles hold the rule because the duplicate copies the rule list; index 1
            // is the active one.
            Get<ListBox>(relaunched, "listBox_profiles").SelectedIndex = 1;
            Assert.Equal(new[] { "[Monitor 1] Left Edge (10, 20) -> [Monitor 2] (0, 0, 50, 100)" }, Items(Get<ListBox>(relaunched, "listBox_rules")));

            // Deleting the active profile leaves none active.
            Call(relaunched, "RemoveUserProfile", 1);
            // After the active profile is removed, index 0 is activated and removed too, so
            // p_ActiveProfile ends up null.
            Call(relaunched, "SetActiveProfile", 0);
            Call(relaunched, "RemoveUserProfile", 0);
            Assert.Null(Get<USERPROFILE>(relaunched, "p_ActiveProfile"));
        }

        [Fact]
        public void RulesAreAddedEditedDuplicatedMovedAndRemovedInTheList()
        {
            Form1 form = this.Launch();
            Call(form, "AddNewUserProfile", "Home");
            Get<ListBox>(form, "listBox_profiles").SelectedIndex = 0;
            ListBox rules = Get<ListBox>(form, "listBox_rules");
            Call(form, "AddNewRule", Rule(1, 0x66, 0, 0));
            Call(form, "AddNewRule", Rule(2, 0x72, 30, 70));

            // The edit swaps monitors: targetMonitor 1 lists as Monitor 2 and destinationMonitor 0
            // as Monitor 1. The area is listed as left, right, top, bottom, here 40, 60, 10, 90.
            DOCKINGRULE area = Rule(3, 0, 60, 10);
            area.targetMonitor = 1;
            area.attacked_left = 40;
            area.attacked_bottom = 90;
            area.destinationMonitor = 0;
            rules.SelectedIndex = 0;
            WhenShown<RuleInputForm>(dialog =>
            {
                // DOCKINGRULE compares field by field, so this checks that the dialog opened with
                // the selected rule.
                Assert.Equal(Rule(1, 0x66, 0, 0), dialog.p_Rule);
                dialog.p_Rule = area;
            });
            Click(form, "button_editRule_Click");
            Assert.Equal(new[]
            {
                "[Monitor 2] Area (40, 60, 10, 90) -> [Monitor 1] (0, 0, 50, 100)",
                "[Monitor 1] Bottom Edge (30, 70) -> [Monitor 2] (0, 0, 50, 100)",
            }, Items(rules));

            string areaText = Items(rules)[0], edgeText = Items(rules)[1];
            rules.SelectedIndex = 0;
            Click(form, "button_dupeRule_Click");
            Assert.Equal(new[] { areaText, areaText, edgeText }, Items(rules));
            rules.SelectedIndex = 2;
            // Three moves up from index 2 reach the top after two; the third leaves both the list
            // and the selection at 0.
            Click(form, "button_moveRuleUp_Click");
            Click(form, "button_moveRuleUp_Click");
            Click(form, "button_moveRuleUp_Click");
            Assert.Equal(new[] { edgeText, areaText, areaText }, Items(rules));
            Assert.Equal(0, rules.SelectedIndex);
            // Moving down swaps with index 1 and the selection follows, giving area, edge, area.
            Click(form, "button_moveRuleDown_Click");
            Assert.Equal(1, rules.SelectedIndex);
            rules.SelectedIndex = 2;
            // At the last index, moving down changes nothing. Removing that rule then leaves area,
            // edge with nothing selected.
            Click(form, "button_moveRuleDown_Click");
            Assert.Equal(2, rules.SelectedIndex);
            Click(form, "button_removeRule_Click");
            Assert.Equal(new[] { areaText, edgeText }, Items(rules));
            Assert.Equal(-1, rules.SelectedIndex);
        }

        [Fact]
        public void AnExportedProfileIsImportedAgainAndAFileWithoutOneIsRefused()
        {
            Form1 form = this.Launch();
            ListBox profiles = Get<ListBox>(form, "listBox_profiles");
            Call(form, "AddNewUserProfile", "Home");
            profiles.SelectedIndex = 0;
            Call(form, "AddNewRule", Rule(2, 0x70, 25, 75));
            Call(form, "AddNewRule", Rule(1, 0x68, 0, 0));
            // The data folder may not exist before anything is saved, so it is created to hold the
            // export file.
            Directory.CreateDirectory(this.dataHome);
            string exported = Path.Combine(this.dataHome, "home.profile");
            Call(form, "ExportUserProfile", 0, exported);

            // Import appends the profile, so the list then holds two Home entries, and index 1 is
            // the imported one with both rules in their original order.
            Assert.True((bool)Call(form, "ImportUserProfile", exported));
            profiles.SelectedIndex = 1;
            Assert.Equal(new[] { "Home", "Home" }, Items(profiles));
            Assert.Equal(2, Items(Get<ListBox>(form, "listBox_rules")).Length);
            Assert.Equal("[Monitor 1] Top Edge (25, 75) -> [Monitor 2] (0, 0, 50, 100)", Items(Get<ListBox>(form, "listBox_rules"))[0]);

            string text = Path.Combine(this.dataHome, "notes.txt");
            File.WriteAllText(text, "These are notes, not a WinDock profile.");
            // Plain text and an empty file both return false and add nothing, which the count of 2
            // confirms.
            Assert.False((bool)Call(form, "ImportUserProfile", text));
            File.WriteAllBytes(text, new byte[0]);
            Assert.False((bool)Call(form, "ImportUserProfile", text));
            Assert.Equal(2, profiles.Items.Count);
        }

        [Fact]
        public void AProfilePickedFromTheTrayBecomesActiveTurnsDockingOnAndIsSaved()
        {
            Form1 form = this.Launch();
            Call(form, "AddNewUserProfile", "Home");
            Call(form, "AddNewUserProfile", "Work");
            Get<CheckBox>(form, "checkBox_enableDocking").Checked = false;
            Click(form, "button_apply_Click");
            ToolStripMenuItem profileSelect = Get<ToolStripMenuItem>(form, "profileSelectToolStripMenuItem");

            // The display handler rebuilds the dropdown with one item per profile.
            Click(form, "profileSelectToolStripMenuDropdown_Display");
            Assert.Equal(2, profileSelect.DropDownItems.Count);
            // Clicks the second item, Work, in the same way the dropdown would report the click.
            Call(form, "profileSelectToolStripMenuDropdown_Click", profileSelect.DropDown, new ToolStripItemClickedEventArgs(profileSelect.DropDownItems[1]));
            Click(form, "profileSelectToolStripMenuDropdown_Display");
            Assert.True(((ToolStripMenuItem)profileSelect.DropDownItems[1]).Checked);
            Assert.True(Get<bool>(null, "daemonsRunning"));

            // The relaunch shows that the tray pick was saved without Apply, together with docking
            // turned on.
            Form1 relaunched = this.Launch();
            Assert.Equal(new[] { "Home", "Work (Active)" }, Items(Get<ListBox>(relaunched, "listBox_profiles")));
            Assert.True(Get<CheckBox>(relaunched, "checkBox_enableDocking").Checked);
        }

        [Fact]
        public void CancelDropsAnUnsavedEditAndAnEmptyTrayMenuSaysSo()
        {
            Form1 form = this.Launch();
            // With no profiles, the dropdown holds a single (empty) item.
            Click(form, "profileSelectToolStripMenuDropdown_Display");
            Assert.Equal(new[] { "(empty)" }, new[] { Get<ToolStripMenuItem>(form, "profileSelectToolStripMenuItem").DropDownItems[0].Text });

            Call(form, "AddNewUserProfile", "Home");
            // OK saves Home; Cancel then drops Unsaved, leaving only what was saved.
            Click(form, "button_ok_Click");
            Call(form, "AddNewUserProfile", "Unsaved");
            Click(form, "button_cancel_Click");
            Assert.Equal(new[] { "Home" }, Items(Get<ListBox>(form, "listBox_profiles")));
        }
    }
}
