/*
 * Drives docking end to end. LaunchDocking saves one active profile with the given rules and
 * relaunches Form1 so docking starts from the saved settings. Release drops a fresh window at a
 * screen point through the user32 imports and reads back its rectangle and zoom state, and Place
 * turns a rule's percentages into the expected rectangle. Release points are taken on the first
 * monitor's full bounds, while expected placements are percentages of its working area. A window
 * that no rule moved reads back as Rectangle.Empty.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace WinDockCLR.Tests
{
    public class DockingTests : Driver
    {
        struct RECT
        {
            public int left, top, right, bottom;
        }

        [DllImport("user32.dll")]
        static extern void user32_stub_release(IntPtr hwnd, int x, int y);

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(IntPtr hwnd, out RECT rect);

        [DllImport("user32.dll")]
        static extern bool IsZoomed(IntPtr hwnd);

        /// <summary>
        /// Each Release pre-increments this counter, so the first handle is 1001 and no release
        /// reuses a window that an earlier one already moved.
        /// </summary>
        static int window = 1000;
        readonly Rectangle bounds = Screen.AllScreens[0].Bounds;
        readonly Rectangle area = Screen.AllScreens[0].WorkingArea;

        /// <summary>
        /// Arguments a, b, c and d fill attacked_left, attacked_right, attacked_top and
        /// attacked_bottom in that order, unlike the left, top, right, bottom order of the last
        /// four. targetMonitor and destinationMonitor stay 0.
        /// </summary>
        static DOCKINGRULE Rule(int type, int subtype, int a, int b, int c, int d, int left, int top, int right, int bottom)
        {
            DOCKINGRULE rule = new DOCKINGRULE();
            rule.type = type;
            rule.subtype = subtype;
            rule.attacked_left = a;
            rule.attacked_right = b;
            rule.attacked_top = c;
            rule.attacked_bottom = d;
            rule.rule_left = left;
            rule.rule_top = top;
            rule.rule_right = right;
            rule.rule_bottom = bottom;
            return rule;
        }

        /// <summary>Saves an active profile with these rules and docking on, then launches anew.</summary>
        Form1 LaunchDocking(bool maximize00CC, params DOCKINGRULE[] rules)
        {
            Form1 setup = this.Launch();
            Call(setup, "AddNewUserProfile", "Docking");
            // AddNewRule acts on the selected profile, so this selection makes the rules below
            // land in the new profile.
            Get<ListBox>(setup, "listBox_profiles").SelectedIndex = 0;
            Array.ForEach(rules, rule => Call(setup, "AddNewRule", rule));
            Call(setup, "SetActiveProfile", 0);
            Get<CheckBox>(setup, "checkBox_enableDocking").Checked = true;
            Get<CheckBox>(setup, "checkBox_maximize00CC").Checked = maximize00CC;
            Click(setup, "button_apply_Click");
            // Stops whatever the first launch started before relaunching, so the assertion below
            // shows that the second Form1 started docking from the saved settings.
            Call(setup, "StopDaemons", false);
            Form1 form = this.Launch();
            // A null form reads daemonsRunning as a static field.
            Assert.True(Get<bool>(null, "daemonsRunning"));
            return form;
        }

        /// <summary>Releases a new window at (x, y) and returns where it is afterwards.</summary>
        static Rectangle Release(int x, int y, out bool zoomed)
        {
            IntPtr hwnd = new IntPtr(++window);
            user32_stub_release(hwnd, x, y);
            RECT rect;
            GetWindowRect(hwnd, out rect);
            zoomed = IsZoomed(hwnd);
            return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
        }

        static Rectangle Release(int x, int y)
        {
            bool zoomed;
            return Release(x, y, out zoomed);
        }

        Rectangle Place(int left, int top, int right, int bottom)
        {
            // Multiplies before dividing, so only the final value is truncated. For example, a
            // working area 1366 wide with Left 0 and a left of 25 gives 1366 * 25 / 100 = 341.
            return Rectangle.FromLTRB(this.area.Left + this.area.Width * left / 100, this.area.Top + this.area.Height * top / 100,
                this.area.Left + this.area.Width * right / 100, this.area.Top + this.area.Height * bottom / 100);
        }

        [Fact]
        public void AReleasedWindowGoesWhereTheFirstMatchingRuleSays()
        {
            // For an edge rule the range is attacked_right..attacked_top, here 25..75. The second
            // rule is a 40..60 area, the third covers the whole monitor, and the corner rule comes
            // last.
            this.LaunchDocking(false,
                Rule(2, 0x6f, 0, 25, 75, 0, 0, 0, 50, 100),
                Rule(3, 0, 40, 60, 40, 60, 25, 25, 75, 75),
                Rule(3, 0, 0, 100, 0, 100, 50, 0, 100, 50),
                Rule(1, 0x68, 0, 0, 0, 0, 0, 50, 100, 100));
            int middleY = this.bounds.Top + this.bounds.Height / 2;

            // The middle of the left edge is at 50%, inside 25..75. The first rule wins even
            // though the whole-monitor rule would also match.
            Assert.Equal(this.Place(0, 0, 50, 100), Release(this.bounds.Left, middleY));
            // The screen centre is on no edge and falls inside the 40..60 area.
            Assert.Equal(this.Place(25, 25, 75, 75), Release(this.bounds.Left + this.bounds.Width / 2, middleY));
            // The whole-monitor area rule comes first, so it takes the left edge outside 25..75
            // and the corner as well.
            Assert.Equal(this.Place(50, 0, 100, 50), Release(this.bounds.Left, this.bounds.Top + this.bounds.Height / 10));
            Assert.Equal(this.Place(50, 0, 100, 50), Release(this.bounds.Right - 1, this.bounds.Bottom - 1));
        }

        [Fact]
        public void CornersAndEdgesAreTheOutermostPixelsAndAnUnmatchedPointLeavesTheWindow()
        {
            this.LaunchDocking(false,
                Rule(1, 0x66, 0, 0, 0, 0, 50, 0, 100, 50),
                Rule(2, 0x72, 0, 0, 50, 0, 0, 50, 100, 100));

            // Right - 1 is the last pixel column inside the bounds, so this point is the corner
            // itself.
            Assert.Equal(this.Place(50, 0, 100, 50), Release(this.bounds.Right - 1, this.bounds.Top));
            // A quarter of the way along the bottom row lies in the 0..50 range of the edge rule.
            Assert.Equal(this.Place(0, 50, 100, 100), Release(this.bounds.Left + this.bounds.Width / 4, this.bounds.Bottom - 1));
            // One pixel in from the corner matches neither rule, so the window is left where it
            // was.
            Assert.Equal(Rectangle.Empty, Release(this.bounds.Right - 2, this.bounds.Top));
            // A point past the right side of the first monitor's bounds matches neither rule
            // either.
            Assert.Equal(Rectangle.Empty, Release(this.bounds.Right + 5, this.bounds.Top));
        }

        [Fact]
        public void AWholeMonitorRuleMaximizesWhenMaximizeIsOn()
        {
            // The destination is the full working area, so the rectangle alone cannot show
            // maximizing; the zoom flag checks it.
            this.LaunchDocking(true, Rule(3, 0, 0, 100, 0, 100, 0, 0, 100, 100));
            bool zoomed;

            Assert.Equal(this.Place(0, 0, 100, 100), Release(this.bounds.Left + 10, this.bounds.Top + 10, out zoomed));
            Assert.True(zoomed);
        }

        [Fact]
        public void NothingMovesOnceTheTrayTurnsDockingOffOrTheProgramExits()
        {
            Form1 form = this.LaunchDocking(false, Rule(3, 0, 0, 100, 0, 100, 0, 0, 50, 50));
            // The tray handler toggles docking, so this click turns it off and the next one turns
            // it back on without a relaunch.
            Click(form, "enableDockingToolStripMenuItem_Click");
            Assert.Equal(Rectangle.Empty, Release(this.bounds.Left + 10, this.bounds.Top + 10));

            Click(form, "enableDockingToolStripMenuItem_Click");
            Assert.Equal(this.Place(0, 0, 50, 50), Release(this.bounds.Left + 10, this.bounds.Top + 10));
            Click(form, "exitToolStripMenuItem_Click");
            // Takes the quit message that Exit posts off this thread's queue.
            Application.DoEvents();
            // After exit nothing moves, even though the test process keeps running.
            Assert.Equal(Rectangle.Empty, Release(this.bounds.Left + 10, this.bounds.Top + 10));
        }
    }
}
