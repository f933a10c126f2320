using System;
using System.Windows.Forms;

namespace WinDockCLR
{
    /// <summary>
    /// Edits one docking rule. p_Rule holds the rule after OK, and a rule set into it before
    /// showing fills the fields. Monitors are shown from 1 and stored from 0.
    /// </summary>
    public class RuleInputForm : System.Windows.Forms.Form
    {
        // Subtype names in the order of their values, as GenerateDisplayText prints them.
        private static readonly string[] cornerNames = { "TopLeft Corner", "TopRight Corner", "BottomLeft Corner", "BottomRight Corner" };
        private static readonly string[] edgeNames = { "Left Edge", "Top Edge", "Right Edge", "Bottom Edge" };

        private System.Windows.Forms.GroupBox groupBox_trigger;
        private System.Windows.Forms.Label label_targetMonitor;
        private System.Windows.Forms.NumericUpDown numericUpDown_targetMonitor;
        private System.Windows.Forms.Label label_type;
        private System.Windows.Forms.ComboBox comboBox_type;
        private System.Windows.Forms.ComboBox comboBox_subtype;
        private System.Windows.Forms.Label label_attackedLeft;
        private System.Windows.Forms.NumericUpDown numericUpDown_attackedLeft;
        private System.Windows.Forms.Label label_attackedRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_attackedRight;
        private System.Windows.Forms.Label label_attackedTop;
        private System.Windows.Forms.NumericUpDown numericUpDown_attackedTop;
        private System.Windows.Forms.Label label_attackedBottom;
        private System.Windows.Forms.NumericUpDown numericUpDown_attackedBottom;
        private System.Windows.Forms.GroupBox groupBox_destination;
        private System.Windows.Forms.Label label_destinationMonitor;
        private System.Windows.Forms.NumericUpDown numericUpDown_destinationMonitor;
        private System.Windows.Forms.Label label_ruleLeft;
        private System.Windows.Forms.NumericUpDown numericUpDown_ruleLeft;
        private System.Windows.Forms.Label label_ruleTop;
        private System.Windows.Forms.NumericUpDown numericUpDown_ruleTop;
        private System.Windows.Forms.Label label_ruleRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_ruleRight;
        private System.Windows.Forms.Label label_ruleBottom;
        private System.Windows.Forms.NumericUpDown numericUpDown_ruleBottom;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;

        public RuleInputForm()
        {
            this.InitializeComponent();
            this.comboBox_type.SelectedIndex = 0;
        }

        public DOCKINGRULE p_Rule
        {
            get
            {
                DOCKINGRULE rule = new DOCKINGRULE();
                rule.targetMonitor = (int)this.numericUpDown_targetMonitor.Value - 1;
                rule.type = this.comboBox_type.SelectedIndex + 1;
                if (rule.type != 3)
                {
                    rule.subtype = ((rule.type == 1) ? 0x65 : 0x6f) + this.comboBox_subtype.SelectedIndex;
                }
                rule.attacked_left = (int)this.numericUpDown_attackedLeft.Value;
                rule.attacked_right = (int)this.numericUpDown_attackedRight.Value;
                rule.attacked_top = (int)this.numericUpDown_attackedTop.Value;
                rule.attacked_bottom = (int)this.numericUpDown_attackedBottom.Value;
                rule.destinationMonitor = (int)this.numericUpDown_destinationMonitor.Value - 1;
                rule.rule_left = (int)this.numericUpDown_ruleLeft.Value;
                rule.rule_top = (int)this.numericUpDown_ruleTop.Value;
                rule.rule_right = (int)this.numericUpDown_ruleRight.Value;
                rule.rule_bottom = (int)this.numericUpDown_ruleBottom.Value;
                return rule;
            }
            set
            {
                this.numericUpDown_targetMonitor.Value = value.targetMonitor + 1;
                this.comboBox_type.SelectedIndex = value.type - 1;
                if (value.type != 3)
                {
                    this.comboBox_subtype.SelectedIndex = value.subtype - ((value.type == 1) ? 0x65 : 0x6f);
                }
                this.numericUpDown_attackedLeft.Value = value.attacked_left;
                this.numericUpDown_attackedRight.Value = value.attacked_right;
                this.numericUpDown_attackedTop.Value = value.attacked_top;
                this.numericUpDown_attackedBottom.Value = value.attacked_bottom;
                this.numericUpDown_destinationMonitor.Value = value.destinationMonitor + 1;
                this.numericUpDown_ruleLeft.Value = value.rule_left;
                this.numericUpDown_ruleTop.Value = value.rule_top;
                this.numericUpDown_ruleRight.Value = value.rule_right;
                this.numericUpDown_ruleBottom.Value = value.rule_bottom;
            }
        }

        private void comboBox_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Corner: the subtype alone. Edge: the subtype, and where the trigger starts and ends
            // along it (attacked_right, attacked_top). Area: its left, right, top and bottom.
            int type = this.comboBox_type.SelectedIndex + 1;
            this.comboBox_subtype.Items.Clear();
            this.comboBox_subtype.Items.AddRange((type == 1) ? cornerNames : ((type == 2) ? edgeNames : new string[0]));
            this.comboBox_subtype.Enabled = (type != 3);
            if (type != 3)
            {
                this.comboBox_subtype.SelectedIndex = 0;
            }
            this.numericUpDown_attackedLeft.Enabled = (type == 3);
            this.numericUpDown_attackedBottom.Enabled = (type == 3);
            this.numericUpDown_attackedRight.Enabled = (type != 1);
            this.numericUpDown_attackedTop.Enabled = (type != 1);
            this.label_attackedRight.Text = (type == 2) ? "From" : "Right";
            this.label_attackedTop.Text = (type == 2) ? "To" : "Top";
        }

        #region "Designer code"
        private void InitializeComponent()
        {
            this.groupBox_trigger = new System.Windows.Forms.GroupBox();
            this.groupBox_destination = new System.Windows.Forms.GroupBox();
            this.label_targetMonitor = new System.Windows.Forms.Label();
            this.numericUpDown_targetMonitor = new System.Windows.Forms.NumericUpDown();
            this.label_type = new System.Windows.Forms.Label();
            this.comboBox_type = new System.Windows.Forms.ComboBox();
            this.comboBox_subtype = new System.Windows.Forms.ComboBox();
            this.label_attackedLeft = new System.Windows.Forms.Label();
            this.numericUpDown_attackedLeft = new System.Windows.Forms.NumericUpDown();
            this.label_attackedRight = new System.Windows.Forms.Label();
            this.numericUpDown_attackedRight = new System.Windows.Forms.NumericUpDown();
            this.label_attackedTop = new System.Windows.Forms.Label();
            this.numericUpDown_attackedTop = new System.Windows.Forms.NumericUpDown();
            this.label_attackedBottom = new System.Windows.Forms.Label();
            this.numericUpDown_attackedBottom = new System.Windows.Forms.NumericUpDown();
            this.label_destinationMonitor = new System.Windows.Forms.Label();
            this.numericUpDown_destinationMonitor = new System.Windows.Forms.NumericUpDown();
            this.label_ruleLeft = new System.Windows.Forms.Label();
            this.numericUpDown_ruleLeft = new System.Windows.Forms.NumericUpDown();
            this.label_ruleTop = new System.Windows.Forms.Label();
            this.numericUpDown_ruleTop = new System.Windows.Forms.NumericUpDown();
            this.label_ruleRight = new System.Windows.Forms.Label();
            this.numericUpDown_ruleRight = new System.Windows.Forms.NumericUpDown();
            this.label_ruleBottom = new System.Windows.Forms.Label();
            this.numericUpDown_ruleBottom = new System.Windows.Forms.NumericUpDown();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.groupBox_trigger.SuspendLayout();
            this.groupBox_destination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_targetMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_destinationMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleBottom)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_trigger
            // 
            this.groupBox_trigger.Controls.Add(this.label_targetMonitor);
            this.groupBox_trigger.Controls.Add(this.numericUpDown_targetMonitor);
            this.groupBox_trigger.Controls.Add(this.label_type);
            this.groupBox_trigger.Controls.Add(this.comboBox_type);
            this.groupBox_trigger.Controls.Add(this.comboBox_subtype);
            this.groupBox_trigger.Controls.Add(this.label_attackedLeft);
            this.groupBox_trigger.Controls.Add(this.numericUpDown_attackedLeft);
            this.groupBox_trigger.Controls.Add(this.label_attackedRight);
            this.groupBox_trigger.Controls.Add(this.numericUpDown_attackedRight);
            this.groupBox_trigger.Controls.Add(this.label_attackedTop);
            this.groupBox_trigger.Controls.Add(this.numericUpDown_attackedTop);
            this.groupBox_trigger.Controls.Add(this.label_attackedBottom);
            this.groupBox_trigger.Controls.Add(this.numericUpDown_attackedBottom);
            this.groupBox_trigger.Location = new System.Drawing.Point(12, 12);
            this.groupBox_trigger.Name = "groupBox_trigger";
            this.groupBox_trigger.Size = new System.Drawing.Size(336, 78);
            this.groupBox_trigger.TabIndex = 0;
            this.groupBox_trigger.TabStop = false;
            this.groupBox_trigger.Text = "When released at (percent of the monitor)";
            // 
            // label_targetMonitor
            // 
            this.label_targetMonitor.Location = new System.Drawing.Point(9, 23);
            this.label_targetMonitor.Name = "label_targetMonitor";
            this.label_targetMonitor.Size = new System.Drawing.Size(48, 13);
            this.label_targetMonitor.TabIndex = 0;
            this.label_targetMonitor.Text = "Monitor";
            // 
            // numericUpDown_targetMonitor
            // 
            this.numericUpDown_targetMonitor.Location = new System.Drawing.Point(57, 19);
            this.numericUpDown_targetMonitor.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDown_targetMonitor.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_targetMonitor.Name = "numericUpDown_targetMonitor";
            this.numericUpDown_targetMonitor.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_targetMonitor.TabIndex = 1;
            this.numericUpDown_targetMonitor.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_type
            // 
            this.label_type.Location = new System.Drawing.Point(112, 23);
            this.label_type.Name = "label_type";
            this.label_type.Size = new System.Drawing.Size(34, 13);
            this.label_type.TabIndex = 2;
            this.label_type.Text = "Type";
            // 
            // comboBox_type
            // 
            this.comboBox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_type.FormattingEnabled = true;
            this.comboBox_type.Items.AddRange(new object[] {
            "Corner",
            "Edge",
            "Area"});
            this.comboBox_type.Location = new System.Drawing.Point(146, 19);
            this.comboBox_type.Name = "comboBox_type";
            this.comboBox_type.Size = new System.Drawing.Size(70, 21);
            this.comboBox_type.TabIndex = 3;
            this.comboBox_type.SelectedIndexChanged += new System.EventHandler(this.comboBox_type_SelectedIndexChanged);
            // 
            // comboBox_subtype
            // 
            this.comboBox_subtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_subtype.FormattingEnabled = true;
            this.comboBox_subtype.Location = new System.Drawing.Point(222, 19);
            this.comboBox_subtype.Name = "comboBox_subtype";
            this.comboBox_subtype.Size = new System.Drawing.Size(105, 21);
            this.comboBox_subtype.TabIndex = 4;
            // 
            // label_attackedLeft
            // 
            this.label_attackedLeft.Location = new System.Drawing.Point(9, 52);
            this.label_attackedLeft.Name = "label_attackedLeft";
            this.label_attackedLeft.Size = new System.Drawing.Size(38, 13);
            this.label_attackedLeft.TabIndex = 5;
            this.label_attackedLeft.Text = "Left";
            // 
            // numericUpDown_attackedLeft
            // 
            this.numericUpDown_attackedLeft.Location = new System.Drawing.Point(47, 48);
            this.numericUpDown_attackedLeft.Name = "numericUpDown_attackedLeft";
            this.numericUpDown_attackedLeft.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_attackedLeft.TabIndex = 6;
            // 
            // label_attackedRight
            // 
            this.label_attackedRight.Location = new System.Drawing.Point(89, 52);
            this.label_attackedRight.Name = "label_attackedRight";
            this.label_attackedRight.Size = new System.Drawing.Size(38, 13);
            this.label_attackedRight.TabIndex = 7;
            this.label_attackedRight.Text = "Right";
            // 
            // numericUpDown_attackedRight
            // 
            this.numericUpDown_attackedRight.Location = new System.Drawing.Point(127, 48);
            this.numericUpDown_attackedRight.Name = "numericUpDown_attackedRight";
            this.numericUpDown_attackedRight.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_attackedRight.TabIndex = 8;
            // 
            // label_attackedTop
            // 
            this.label_attackedTop.Location = new System.Drawing.Point(169, 52);
            this.label_attackedTop.Name = "label_attackedTop";
            this.label_attackedTop.Size = new System.Drawing.Size(38, 13);
            this.label_attackedTop.TabIndex = 9;
            this.label_attackedTop.Text = "Top";
            // 
            // numericUpDown_attackedTop
            // 
            this.numericUpDown_attackedTop.Location = new System.Drawing.Point(207, 48);
            this.numericUpDown_attackedTop.Name = "numericUpDown_attackedTop";
            this.numericUpDown_attackedTop.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_attackedTop.TabIndex = 10;
            // 
            // label_attackedBottom
            // 
            this.label_attackedBottom.Location = new System.Drawing.Point(249, 52);
            this.label_attackedBottom.Name = "label_attackedBottom";
            this.label_attackedBottom.Size = new System.Drawing.Size(38, 13);
            this.label_attackedBottom.TabIndex = 11;
            this.label_attackedBottom.Text = "Bottom";
            // 
            // numericUpDown_attackedBottom
            // 
            this.numericUpDown_attackedBottom.Location = new System.Drawing.Point(287, 48);
            this.numericUpDown_attackedBottom.Name = "numericUpDown_attackedBottom";
            this.numericUpDown_attackedBottom.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_attackedBottom.TabIndex = 12;
            // 
            // groupBox_destination
            // 
            this.groupBox_destination.Controls.Add(this.label_destinationMonitor);
            this.groupBox_destination.Controls.Add(this.numericUpDown_destinationMonitor);
            this.groupBox_destination.Controls.Add(this.label_ruleLeft);
            this.groupBox_destination.Controls.Add(this.numericUpDown_ruleLeft);
            this.groupBox_destination.Controls.Add(this.label_ruleTop);
            this.groupBox_destination.Controls.Add(this.numericUpDown_ruleTop);
            this.groupBox_destination.Controls.Add(this.label_ruleRight);
            this.groupBox_destination.Controls.Add(this.numericUpDown_ruleRight);
            this.groupBox_destination.Controls.Add(this.label_ruleBottom);
            this.groupBox_destination.Controls.Add(this.numericUpDown_ruleBottom);
            this.groupBox_destination.Location = new System.Drawing.Point(12, 96);
            this.groupBox_destination.Name = "groupBox_destination";
            this.groupBox_destination.Size = new System.Drawing.Size(336, 78);
            this.groupBox_destination.TabIndex = 1;
            this.groupBox_destination.TabStop = false;
            this.groupBox_destination.Text = "Move to (percent of the working area)";
            // 
            // label_destinationMonitor
            // 
            this.label_destinationMonitor.Location = new System.Drawing.Point(9, 23);
            this.label_destinationMonitor.Name = "label_destinationMonitor";
            this.label_destinationMonitor.Size = new System.Drawing.Size(48, 13);
            this.label_destinationMonitor.TabIndex = 0;
            this.label_destinationMonitor.Text = "Monitor";
            // 
            // numericUpDown_destinationMonitor
            // 
            this.numericUpDown_destinationMonitor.Location = new System.Drawing.Point(57, 19);
            this.numericUpDown_destinationMonitor.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDown_destinationMonitor.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_destinationMonitor.Name = "numericUpDown_destinationMonitor";
            this.numericUpDown_destinationMonitor.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_destinationMonitor.TabIndex = 1;
            this.numericUpDown_destinationMonitor.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_ruleLeft
            // 
            this.label_ruleLeft.Location = new System.Drawing.Point(9, 52);
            this.label_ruleLeft.Name = "label_ruleLeft";
            this.label_ruleLeft.Size = new System.Drawing.Size(38, 13);
            this.label_ruleLeft.TabIndex = 2;
            this.label_ruleLeft.Text = "Left";
            // 
            // numericUpDown_ruleLeft
            // 
            this.numericUpDown_ruleLeft.Location = new System.Drawing.Point(47, 48);
            this.numericUpDown_ruleLeft.Name = "numericUpDown_ruleLeft";
            this.numericUpDown_ruleLeft.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_ruleLeft.TabIndex = 3;
            // 
            // label_ruleTop
            // 
            this.label_ruleTop.Location = new System.Drawing.Point(89, 52);
            this.label_ruleTop.Name = "label_ruleTop";
            this.label_ruleTop.Size = new System.Drawing.Size(38, 13);
            this.label_ruleTop.TabIndex = 4;
            this.label_ruleTop.Text = "Top";
            // 
            // numericUpDown_ruleTop
            // 
            this.numericUpDown_ruleTop.Location = new System.Drawing.Point(127, 48);
            this.numericUpDown_ruleTop.Name = "numericUpDown_ruleTop";
            this.numericUpDown_ruleTop.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_ruleTop.TabIndex = 5;
            // 
            // label_ruleRight
            // 
            this.label_ruleRight.Location = new System.Drawing.Point(169, 52);
            this.label_ruleRight.Name = "label_ruleRight";
            this.label_ruleRight.Size = new System.Drawing.Size(38, 13);
            this.label_ruleRight.TabIndex = 6;
            this.label_ruleRight.Text = "Right";
            // 
            // numericUpDown_ruleRight
            // 
            this.numericUpDown_ruleRight.Location = new System.Drawing.Point(207, 48);
            this.numericUpDown_ruleRight.Name = "numericUpDown_ruleRight";
            this.numericUpDown_ruleRight.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_ruleRight.TabIndex = 7;
            // 
            // label_ruleBottom
            // 
            this.label_ruleBottom.Location = new System.Drawing.Point(249, 52);
            this.label_ruleBottom.Name = "label_ruleBottom";
            this.label_ruleBottom.Size = new System.Drawing.Size(38, 13);
            this.label_ruleBottom.TabIndex = 8;
            this.label_ruleBottom.Text = "Bottom";
            // 
            // numericUpDown_ruleBottom
            // 
            this.numericUpDown_ruleBottom.Location = new System.Drawing.Point(287, 48);
            this.numericUpDown_ruleBottom.Name = "numericUpDown_ruleBottom";
            this.numericUpDown_ruleBottom.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown_ruleBottom.TabIndex = 9;
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(192, 184);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(273, 184);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // RuleInputForm
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(360, 219);
            this.Controls.Add(this.groupBox_trigger);
            this.Controls.Add(this.groupBox_destination);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleInputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Docking Rule";
            this.groupBox_trigger.ResumeLayout(false);
            this.groupBox_destination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_targetMonitor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_attackedBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_destinationMonitor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ruleBottom)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
