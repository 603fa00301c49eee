namespace DraraLin
{
    partial class frmAccounts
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lvUsers = new System.Windows.Forms.ListView();
            this.lblUserID = new System.Windows.Forms.Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnLink = new System.Windows.Forms.Button();
            this.txtSignInUrl = new System.Windows.Forms.TextBox();
            this.btnSignedIn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvUsers
            // 
            this.lvUsers.Columns.Add("User ID", 200);
            this.lvUsers.Columns.Add("Linked", 80);
            this.lvUsers.FullRowSelect = true;
            this.lvUsers.HideSelection = false;
            this.lvUsers.Location = new System.Drawing.Point(12, 12);
            this.lvUsers.MultiSelect = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.Size = new System.Drawing.Size(400, 150);
            this.lvUsers.View = System.Windows.Forms.View.Details;
            // 
            // lblUserID
            // 
            this.lblUserID.Location = new System.Drawing.Point(12, 175);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(60, 20);
            this.lblUserID.Text = "User ID";
            // 
            // txtUserID
            // 
            this.txtUserID.Location = new System.Drawing.Point(75, 172);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(110, 20);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(192, 175);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(60, 20);
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(252, 172);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(90, 20);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(352, 170);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(60, 24);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnLink
            // 
            this.btnLink.Location = new System.Drawing.Point(12, 205);
            this.btnLink.Name = "btnLink";
            this.btnLink.Size = new System.Drawing.Size(60, 24);
            this.btnLink.Text = "Link";
            this.btnLink.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // txtSignInUrl
            // 
            this.txtSignInUrl.Location = new System.Drawing.Point(80, 207);
            this.txtSignInUrl.Name = "txtSignInUrl";
            this.txtSignInUrl.ReadOnly = true;
            this.txtSignInUrl.Size = new System.Drawing.Size(230, 20);
            // 
            // btnSignedIn
            // 
            this.btnSignedIn.Location = new System.Drawing.Point(317, 205);
            this.btnSignedIn.Name = "btnSignedIn";
            this.btnSignedIn.Size = new System.Drawing.Size(95, 24);
            this.btnSignedIn.Text = "Sign-in done";
            this.btnSignedIn.Click += new System.EventHandler(this.btnSignedIn_Click);
            // 
            // frmAccounts
            // 
            this.ClientSize = new System.Drawing.Size(424, 241);
            this.Controls.Add(this.lvUsers);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.txtUserID);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnLink);
            this.Controls.Add(this.txtSignInUrl);
            this.Controls.Add(this.btnSignedIn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmAccounts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "eBay accounts";
            this.Load += new System.EventHandler(this.frmAccounts_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView lvUsers;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnLink;
        private System.Windows.Forms.TextBox txtSignInUrl;
        private System.Windows.Forms.Button btnSignedIn;
    }
}
