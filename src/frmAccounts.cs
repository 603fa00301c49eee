/*
 * Lists the accounts stored by clsShared, each with whether it is linked, adds new ones, and links
 * one through a browser sign-in. Link shows and tries to open a sign-in address built from Program
 * settings. After signing in there, Sign-in done fetches a token with the same Program.SecretID
 * and stores it on the selected row.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using eBay.Service.Call;

namespace DraraLin
{
    public partial class frmAccounts : Form
    {
        public frmAccounts()
        {
            InitializeComponent();
        }

        private void frmAccounts_Load(object sender, EventArgs e)
        {
            FillUsers();
        }

        private void FillUsers()
        {
            lvUsers.Items.Clear();
            foreach (DataRow drUser in clsShared.GetUsersData().Rows)
            {
                // The row ID is the item's key, which btnSignedIn_Click converts back to an int.
                ListViewItem lvUser = lvUsers.Items.Add(drUser["ID"].ToString(), drUser["UserName"].ToString(), 0);
                lvUser.SubItems.Add(Convert.ToBoolean(drUser["Linked"]) ? "Yes" : "No");
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtUserID.Text == "")
            {
                MessageBox.Show("Please enter the eBay user ID.");
                return;
            }

            // The placeholders take the user ID and password in that order.
            clsShared.ExecSQL("INSERT INTO USERS (UserName, Password) VALUES (?, ?)", txtUserID.Text, txtPassword.Text);
            FillUsers();
        }

        private void btnLink_Click(object sender, EventArgs e)
        {
            // Nothing happens unless an account is selected.
            if (lvUsers.SelectedItems.Count == 0)
                return;

            // The address stays shown, since a page cannot always be opened.
            txtSignInUrl.Text = Program.SignInUrl + "&runame=" + Program.RuName + "&sid=" + Program.SecretID;
            try
            {
                Process.Start(txtSignInUrl.Text);
            }
            catch
            {
            }
        }

        private void btnSignedIn_Click(object sender, EventArgs e)
        {
            string strToken;

            if (lvUsers.SelectedItems.Count == 0)
                return;
            // If fetching fails, the message is shown and the stored row is left as it was.
            try
            {
                FetchTokenCall apiCall = new FetchTokenCall(clsEbayHelper.GetApiContext(""));
                strToken = apiCall.FetchToken(Program.SecretID);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not link the account: " + ex.Message);
                return;
            }

            clsShared.ExecSQL("UPDATE USERS set Token = ?, Linked = yes where ID = ?", strToken, Convert.ToInt32(lvUsers.SelectedItems[0].Name));
            FillUsers();
        }
    }
}
