using System;

namespace WinDockCLR
{
    /// <summary>
    /// One docking rule: a window released in the attacked region of targetMonitor is moved to
    /// the rule rectangle of destinationMonitor. Monitors are stored from 0. type 1 is a corner
    /// (subtypes 0x65-0x68), 2 an edge (0x6f-0x72), 3 an area; the other values are percentages,
    /// 0 to 100.
    /// </summary>
    public struct DOCKINGRULE
    {
        public int targetMonitor;
        public int type;
        public int subtype;
        // Area: left, right, top and bottom of the region. Edge: attacked_right and attacked_top
        // are where the trigger starts and ends along the edge.
        public int attacked_left;
        public int attacked_right;
        public int attacked_top;
        public int attacked_bottom;
        public int destinationMonitor;
        public int rule_left;
        public int rule_top;
        public int rule_right;
        public int rule_bottom;
    }
}
