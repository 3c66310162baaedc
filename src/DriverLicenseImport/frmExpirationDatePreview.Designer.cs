namespace DriverLicenseImport
{
    partial class frmExpirationDatePreview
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExpirationDatePreview));
            this.lstExpirationDates = new System.Windows.Forms.ListView();
            this.colMembershipPlan = new System.Windows.Forms.ColumnHeader();
            this.colMembersName = new System.Windows.Forms.ColumnHeader();
            this.colCurrentExpiration = new System.Windows.Forms.ColumnHeader();
            this.colNewExpiration = new System.Windows.Forms.ColumnHeader();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.btnRemoveMemberships = new System.Windows.Forms.Button();
            this.btnUpdateExpirationDate = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstExpirationDates
            // 
            this.lstExpirationDates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMembershipPlan,
            this.colMembersName,
            this.colCurrentExpiration,
            this.colNewExpiration});
            this.lstExpirationDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstExpirationDates.FullRowSelect = true;
            this.lstExpirationDates.GridLines = true;
            this.lstExpirationDates.Location = new System.Drawing.Point(45, 72);
            this.lstExpirationDates.Name = "lstExpirationDates";
            this.lstExpirationDates.Size = new System.Drawing.Size(829, 564);
            this.lstExpirationDates.TabIndex = 0;
            this.lstExpirationDates.UseCompatibleStateImageBehavior = false;
            this.lstExpirationDates.View = System.Windows.Forms.View.Details;
            this.lstExpirationDates.SelectedIndexChanged += new System.EventHandler(this.lstExpirationDates_SelectedIndexChanged);
            // 
            // colMembershipPlan
            // 
            this.colMembershipPlan.Text = "Membership Plan";
            this.colMembershipPlan.Width = 320;
            // 
            // colMembersName
            // 
            this.colMembersName.Text = "Members Name";
            this.colMembersName.Width = 260;
            // 
            // colCurrentExpiration
            // 
            this.colCurrentExpiration.Text = "Current Expiration";
            this.colCurrentExpiration.Width = 120;
            // 
            // colNewExpiration
            // 
            this.colNewExpiration.Text = "New Expiration";
            this.colNewExpiration.Width = 120;
            // 
            // lblInstructions
            // 
            this.lblInstructions.BackColor = System.Drawing.Color.White;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(920, 72);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(508, 211);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = resources.GetString("lblInstructions.Text");
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnRemoveMemberships
            // 
            this.btnRemoveMemberships.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveMemberships.Location = new System.Drawing.Point(1027, 317);
            this.btnRemoveMemberships.Name = "btnRemoveMemberships";
            this.btnRemoveMemberships.Size = new System.Drawing.Size(307, 66);
            this.btnRemoveMemberships.TabIndex = 2;
            this.btnRemoveMemberships.Text = "Remove Selected Memberships";
            this.btnRemoveMemberships.UseVisualStyleBackColor = true;
            this.btnRemoveMemberships.Click += new System.EventHandler(this.btnRemoveMemberships_Click);
            // 
            // btnUpdateExpirationDate
            // 
            this.btnUpdateExpirationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateExpirationDate.Location = new System.Drawing.Point(1027, 393);
            this.btnUpdateExpirationDate.Name = "btnUpdateExpirationDate";
            this.btnUpdateExpirationDate.Size = new System.Drawing.Size(307, 62);
            this.btnUpdateExpirationDate.TabIndex = 3;
            this.btnUpdateExpirationDate.Text = "Update Membership Expirations";
            this.btnUpdateExpirationDate.UseVisualStyleBackColor = true;
            this.btnUpdateExpirationDate.Click += new System.EventHandler(this.btnUpdateExpirationDate_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(1027, 475);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(307, 66);
            this.btnDone.TabIndex = 4;
            this.btnDone.Text = "DONE";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // frmExpirationDatePreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1460, 747);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnUpdateExpirationDate);
            this.Controls.Add(this.btnRemoveMemberships);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lstExpirationDates);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmExpirationDatePreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmExpirationDatePreview";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lstExpirationDates;
        private System.Windows.Forms.ColumnHeader colMembershipPlan;
        private System.Windows.Forms.ColumnHeader colMembersName;
        private System.Windows.Forms.ColumnHeader colCurrentExpiration;
        private System.Windows.Forms.ColumnHeader colNewExpiration;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Button btnRemoveMemberships;
        private System.Windows.Forms.Button btnUpdateExpirationDate;
        private System.Windows.Forms.Button btnDone;
    }
}
