namespace DriverLicenseImport
{
    partial class frmExtendMemberships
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExtendMemberships));
            this.lstMemberships = new System.Windows.Forms.ListView();
            this.lblMemberships = new System.Windows.Forms.Label();
            this.colMembershipName = new System.Windows.Forms.ColumnHeader();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.cbxDaysToExtend = new System.Windows.Forms.ComboBox();
            this.lblDaysToExtend = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstMemberships
            // 
            this.lstMemberships.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMembershipName});
            this.lstMemberships.FullRowSelect = true;
            this.lstMemberships.GridLines = true;
            this.lstMemberships.Location = new System.Drawing.Point(123, 139);
            this.lstMemberships.Name = "lstMemberships";
            this.lstMemberships.Size = new System.Drawing.Size(465, 331);
            this.lstMemberships.TabIndex = 0;
            this.lstMemberships.UseCompatibleStateImageBehavior = false;
            this.lstMemberships.View = System.Windows.Forms.View.List;
            // 
            // lblMemberships
            // 
            this.lblMemberships.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemberships.Location = new System.Drawing.Point(195, 60);
            this.lblMemberships.Name = "lblMemberships";
            this.lblMemberships.Size = new System.Drawing.Size(342, 73);
            this.lblMemberships.TabIndex = 1;
            this.lblMemberships.Text = "MEMBERSHIPS";
            this.lblMemberships.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // colMembershipName
            // 
            this.colMembershipName.Text = "Membership Plan";
            this.colMembershipName.Width = 280;
            // 
            // lblInstructions
            // 
            this.lblInstructions.BackColor = System.Drawing.Color.White;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(631, 144);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(556, 156);
            this.lblInstructions.TabIndex = 2;
            this.lblInstructions.Text = "Select which membership plans you want to extend the expiration date for. Hold down the ctrl key while selecting to choose multiple memberships.";
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(258, 488);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(164, 59);
            this.btnPreview.TabIndex = 3;
            this.btnPreview.Text = "Preview Results";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(794, 488);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(190, 59);
            this.btnDone.TabIndex = 4;
            this.btnDone.Text = "DONE";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // cbxDaysToExtend
            // 
            this.cbxDaysToExtend.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDaysToExtend.FormattingEnabled = true;
            this.cbxDaysToExtend.Location = new System.Drawing.Point(833, 381);
            this.cbxDaysToExtend.Name = "cbxDaysToExtend";
            this.cbxDaysToExtend.Size = new System.Drawing.Size(122, 32);
            this.cbxDaysToExtend.TabIndex = 5;
            // 
            // lblDaysToExtend
            // 
            this.lblDaysToExtend.AutoSize = true;
            this.lblDaysToExtend.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDaysToExtend.Location = new System.Drawing.Point(720, 344);
            this.lblDaysToExtend.Name = "lblDaysToExtend";
            this.lblDaysToExtend.Size = new System.Drawing.Size(381, 20);
            this.lblDaysToExtend.TabIndex = 6;
            this.lblDaysToExtend.Text = "Choose how many days to extend the expiration date";
            // 
            // frmExtendMemberships
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1224, 576);
            this.Controls.Add(this.lblDaysToExtend);
            this.Controls.Add(this.cbxDaysToExtend);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblMemberships);
            this.Controls.Add(this.lstMemberships);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "frmExtendMemberships";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extend Membership Expiration Dates";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView lstMemberships;
        private System.Windows.Forms.ColumnHeader colMembershipName;
        private System.Windows.Forms.Label lblMemberships;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.ComboBox cbxDaysToExtend;
        private System.Windows.Forms.Label lblDaysToExtend;
    }
}
