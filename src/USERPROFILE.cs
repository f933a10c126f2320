using System;
using System.Collections.Generic;
using System.IO;

namespace WinDockCLR
{
    /// <summary>
    /// A named, ordered list of docking rules. The first rule that matches a released window
    /// decides where it goes.
    /// </summary>
    public class USERPROFILE
    {
        public string name;
        public readonly List<DOCKINGRULE> rules = new List<DOCKINGRULE>();

        public USERPROFILE(string name)
        {
            this.name = name;
        }

        public int ruleCount
        {
            get { return this.rules.Count; }
        }

        public void swapRules(int a, int b)
        {
            DOCKINGRULE rule = this.rules[a];
            this.rules[a] = this.rules[b];
            this.rules[b] = rule;
        }

        public void editRule(int index, DOCKINGRULE rule)
        {
            this.rules[index] = rule;
        }

        public void removeRule(int index)
        {
            this.rules.RemoveAt(index);
        }

        public void duplicateRule(int index)
        {
            // The copy goes right after the original.
            this.rules.Insert(index + 1, this.rules[index]);
        }

        public USERPROFILE duplicate()
        {
            USERPROFILE copy = new USERPROFILE(this.name);
            copy.rules.AddRange(this.rules);
            return copy;
        }

        /// <summary>
        /// Writes the name, the rule count and each rule's fields in declaration order; used by
        /// the settings file and by profile export.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            writer.Write(this.name);
            writer.Write(this.rules.Count);
            foreach (DOCKINGRULE rule in this.rules)
            {
                writer.Write(rule.targetMonitor);
                writer.Write(rule.type);
                writer.Write(rule.subtype);
                writer.Write(rule.attacked_left);
                writer.Write(rule.attacked_right);
                writer.Write(rule.attacked_top);
                writer.Write(rule.attacked_bottom);
                writer.Write(rule.destinationMonitor);
                writer.Write(rule.rule_left);
                writer.Write(rule.rule_top);
                writer.Write(rule.rule_right);
                writer.Write(rule.rule_bottom);
            }
        }

        /// <summary>
        /// Reads a profile written by Write; throws EndOfStreamException or IOException when the
        /// stream holds none.
        /// </summary>
        public static USERPROFILE Read(BinaryReader reader)
        {
            USERPROFILE profile = new USERPROFILE(reader.ReadString());
            int ruleCount = reader.ReadInt32();
            for (int i = 0; i < ruleCount; i++)
            {
                DOCKINGRULE rule;
                rule.targetMonitor = reader.ReadInt32();
                rule.type = reader.ReadInt32();
                rule.subtype = reader.ReadInt32();
                rule.attacked_left = reader.ReadInt32();
                rule.attacked_right = reader.ReadInt32();
                rule.attacked_top = reader.ReadInt32();
                rule.attacked_bottom = reader.ReadInt32();
                rule.destinationMonitor = reader.ReadInt32();
                rule.rule_left = reader.ReadInt32();
                rule.rule_top = reader.ReadInt32();
                rule.rule_right = reader.ReadInt32();
                rule.rule_bottom = reader.ReadInt32();
                profile.rules.Add(rule);
            }
            return profile;
        }
    }
}
