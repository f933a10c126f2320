/*
 * Checks three things, each against a freshly launched Form1: the state after launch, the system
 * switches that Apply writes, and the startup shortcut.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace WinDockCLR.Tests
{
    public class GeneralTests : Driver
    {
        [Fact]
        public void LaunchStartsHiddenInTheTrayWithoutDockingAndTurnsDockMovingOff()
        {
            // Both switches are set with a value of 1 first, so the final check cannot pass just
            // because the switch read by 0x90 was already off.
            int on = 1;
            SystemParametersInfoW(0x83, 1, ref on, 0);
            SystemParametersInfoW(0x91, 1, ref on, 0);

            Form1 form = this.Launch();
            // Show is called, yet the form stays hidden, as the first assertion checks.
            form.Show();

            Assert.False(form.Visible);
            Assert.True(Get<NotifyIcon>(form, "notifyIcon_windock").Visible);
            Assert.False(Get<bool>(null, "daemonsRunning"));
            Assert.False(SwitchOn(0x90));
        }

        [Fact]
        public void AppliedCheckboxesSetAndClearTheSystemSwitches()
        {
            // Both switches start at zero, so the first Apply has to change them.
            int off = 0;
            SystemParametersInfoW(0x8d, 0, ref off, 0);
            SystemParametersInfoW(0x8f, 0, ref off, 0);
            Form1 form = this.Launch();
            CheckBox dragMax = Get<CheckBox>(form, "checkBox_enableDragMax");
            CheckBox snapSize = Get<CheckBox>(form, "checkBox_enableSnapSize");

            dragMax.Checked = true;
            snapSize.Checked = true;
            Click(form, "button_apply_Click");
            Assert.True(SwitchOn(0x8c));
            Assert.True(SwitchOn(0x8e));

            dragMax.Checked = false;
            snapSize.Checked = false;
            Click(form, "button_apply_Click");
            Assert.False(SwitchOn(0x8c));
            Assert.False(SwitchOn(0x8e));
        }

        [Fact]
        public void StartWithWindowsCreatesAndRemovesTheStartupShortcut()
        {
            Form1 form = this.Launch();
            CheckBox winStart = Get<CheckBox>(form, "checkBox_winStart");

            // An edit cancelled before anything was saved is gone when the tray menu reopens the window.
            winStart.Checked = true;
            // Cancel, then reopening from the tray and pressing OK, must save the checkbox in its
            // earlier unchecked state, so no shortcut appears.
            Click(form, "button_cancel_Click");
            Click(form, "configurationToolStripMenuItem_Click");
            Click(form, "button_ok_Click");
            Assert.False((bool)Call(form, "isStartupFolderShortcutPresent"));

            // Apply with the box checked creates the shortcut, and unchecking followed by Apply
            // removes it again.
            winStart.Checked = true;
            Click(form, "button_apply_Click");
            Assert.True((bool)Call(form, "isStartupFolderShortcutPresent"));

            winStart.Checked = false;
            Click(form, "button_apply_Click");
            Assert.False((bool)Call(form, "isStartupFolderShortcutPresent"));
        }
    }
}
