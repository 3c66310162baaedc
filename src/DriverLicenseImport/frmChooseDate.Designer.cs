namespace DriverLicenseImport
{
    partial class frmChooseDate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dtpOpeningDate = new System.Windows.Forms.DateTimePicker();
            this.lblChooseDate = new System.Windows.Forms.Label();
            this.btnContinue = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dtpOpeningDate
            // 
            this.dtpOpeningDate.Location = new System.Drawing.Point(121, 199);
            this.dtpOpeningDate.Name = "dtpOpeningDate";
            this.dtpOpeningDate.Size = new System.Drawing.Size(428, 29);
            this.dtpOpeningDate.TabIndex = 0;
            // 
            // lblChooseDate
            // 
            this.lblChooseDate.Location = new System.Drawing.Point(89, 113);
            this.lblChooseDate.Name = "lblChooseDate";
            this.lblChooseDate.Size = new System.Drawing.Size(470, 67);
            this.lblChooseDate.TabIndex = 1;
            this.lblChooseDate.Text = "Choose the date you will opening";
            this.lblChooseDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(209, 275);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(225, 74);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "CONTINUE";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // frmChooseDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 445);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.lblChooseDate);
            this.Controls.Add(this.dtpOpeningDate);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "frmChooseDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Choose Open Date";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DateTimePicker dtpOpeningDate;
        private System.Windows.Forms.Label lblChooseDate;
        private System.Windows.Forms.Button btnContinue;
    }
}
