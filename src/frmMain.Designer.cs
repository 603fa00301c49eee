namespace DraraLin
{
    partial class frmMain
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
            this.components = new System.ComponentModel.Container();
            this.lvAuctions = new System.Windows.Forms.ListView();
            this.lblItemNo = new System.Windows.Forms.Label();
            this.txtItemNo = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.cmbUsers = new System.Windows.Forms.ComboBox();
            this.lblMaxBid = new System.Windows.Forms.Label();
            this.txtMaxBid = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSetMax = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAccounts = new System.Windows.Forms.Button();
            this.picItem = new System.Windows.Forms.PictureBox();
            this.lblSeller = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.lblMinBid = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.picAdv = new System.Windows.Forms.PictureBox();
            this.tmMain = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lvAuctions
            // 
            this.lvAuctions.Columns.Add("Item", 100);
            this.lvAuctions.Columns.Add("Title", 220);
            this.lvAuctions.Columns.Add("Price", 70);
            this.lvAuctions.Columns.Add("Bids", 45);
            this.lvAuctions.Columns.Add("High bidder", 100);
            this.lvAuctions.Columns.Add("Time left", 100);
            this.lvAuctions.Columns.Add("Max bid", 70);
            this.lvAuctions.Columns.Add("Status", 90);
            this.lvAuctions.FullRowSelect = true;
            this.lvAuctions.HideSelection = false;
            this.lvAuctions.Location = new System.Drawing.Point(12, 12);
            this.lvAuctions.MultiSelect = false;
            this.lvAuctions.Name = "lvAuctions";
            this.lvAuctions.Size = new System.Drawing.Size(820, 240);
            this.lvAuctions.View = System.Windows.Forms.View.Details;
            this.lvAuctions.SelectedIndexChanged += new System.EventHandler(this.lvAuctions_SelectedIndexChanged);
            // 
            // lblItemNo
            // 
            this.lblItemNo.Location = new System.Drawing.Point(12, 265);
            this.lblItemNo.Name = "lblItemNo";
            this.lblItemNo.Size = new System.Drawing.Size(80, 20);
            this.lblItemNo.Text = "Item number";
            // 
            // txtItemNo
            // 
            this.txtItemNo.Location = new System.Drawing.Point(92, 262);
            this.txtItemNo.Name = "txtItemNo";
            this.txtItemNo.Size = new System.Drawing.Size(110, 20);
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(210, 265);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(50, 20);
            this.lblUser.Text = "Account";
            // 
            // cmbUsers
            // 
            this.cmbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsers.Location = new System.Drawing.Point(262, 262);
            this.cmbUsers.Name = "cmbUsers";
            this.cmbUsers.Size = new System.Drawing.Size(120, 21);
            // 
            // lblMaxBid
            // 
            this.lblMaxBid.Location = new System.Drawing.Point(390, 265);
            this.lblMaxBid.Name = "lblMaxBid";
            this.lblMaxBid.Size = new System.Drawing.Size(50, 20);
            this.lblMaxBid.Text = "Max bid";
            // 
            // txtMaxBid
            // 
            this.txtMaxBid.Location = new System.Drawing.Point(442, 262);
            this.txtMaxBid.Name = "txtMaxBid";
            this.txtMaxBid.Size = new System.Drawing.Size(60, 20);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(510, 260);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(60, 24);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSetMax
            // 
            this.btnSetMax.Location = new System.Drawing.Point(575, 260);
            this.btnSetMax.Name = "btnSetMax";
            this.btnSetMax.Size = new System.Drawing.Size(85, 24);
            this.btnSetMax.Text = "Set max bid";
            this.btnSetMax.Click += new System.EventHandler(this.btnSetMax_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(665, 260);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 24);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAccounts
            // 
            this.btnAccounts.Location = new System.Drawing.Point(752, 260);
            this.btnAccounts.Name = "btnAccounts";
            this.btnAccounts.Size = new System.Drawing.Size(80, 24);
            this.btnAccounts.Text = "Accounts...";
            this.btnAccounts.Click += new System.EventHandler(this.btnAccounts_Click);
            // 
            // picItem
            // 
            this.picItem.Location = new System.Drawing.Point(12, 295);
            this.picItem.Name = "picItem";
            this.picItem.Size = new System.Drawing.Size(140, 140);
            this.picItem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblSeller
            // 
            this.lblSeller.Location = new System.Drawing.Point(160, 295);
            this.lblSeller.Name = "lblSeller";
            this.lblSeller.Size = new System.Drawing.Size(240, 20);
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(160, 320);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(240, 20);
            // 
            // lblEnd
            // 
            this.lblEnd.Location = new System.Drawing.Point(160, 345);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(240, 20);
            // 
            // lblMinBid
            // 
            this.lblMinBid.Location = new System.Drawing.Point(160, 370);
            this.lblMinBid.Name = "lblMinBid";
            this.lblMinBid.Size = new System.Drawing.Size(240, 20);
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(410, 295);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(422, 140);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 445);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(580, 110);
            // 
            // picAdv
            // 
            this.picAdv.Location = new System.Drawing.Point(600, 445);
            this.picAdv.Name = "picAdv";
            this.picAdv.Size = new System.Drawing.Size(232, 110);
            this.picAdv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // tmMain
            // 
            this.tmMain.Interval = 1000;
            this.tmMain.Tick += new System.EventHandler(this.tmMain_Tick);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(844, 567);
            this.Controls.Add(this.lvAuctions);
            this.Controls.Add(this.lblItemNo);
            this.Controls.Add(this.txtItemNo);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.cmbUsers);
            this.Controls.Add(this.lblMaxBid);
            this.Controls.Add(this.txtMaxBid);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSetMax);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAccounts);
            this.Controls.Add(this.picItem);
            this.Controls.Add(this.lblSeller);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.lblMinBid);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.picAdv);
            this.Name = "frmMain";
            this.Text = "DraraLin - eBay Sniper";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView lvAuctions;
        private System.Windows.Forms.Label lblItemNo;
        private System.Windows.Forms.TextBox txtItemNo;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.ComboBox cmbUsers;
        private System.Windows.Forms.Label lblMaxBid;
        private System.Windows.Forms.TextBox txtMaxBid;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnSetMax;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAccounts;
        private System.Windows.Forms.PictureBox picItem;
        private System.Windows.Forms.Label lblSeller;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.Label lblMinBid;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.PictureBox picAdv;
        private System.Windows.Forms.Timer tmMain;
    }
}
