using System;
using System.Windows.Forms;

namespace WinDockCLR
{
    /// <summary>
    /// Shows the product's name and version.
    /// </summary>
    public class AboutForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label_product;
        private System.Windows.Forms.Button button_ok;

        public AboutForm()
        {
            this.InitializeComponent();
            this.label_product.Text = Application.ProductName + " " + Application.ProductVersion;
        }

        #region "Designer code"
        private void InitializeComponent()
        {
            this.label_product = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_product
            // 
            this.label_product.Location = new System.Drawing.Point(12, 12);
            this.label_product.Name = "label_product";
            this.label_product.Size = new System.Drawing.Size(236, 23);
            this.label_product.TabIndex = 0;
            this.label_product.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(92, 44);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_ok;
            this.ClientSize = new System.Drawing.Size(260, 79);
            this.Controls.Add(this.label_product);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
