/*
 * Form handlers that let the user pick FTP and HTTP root folders, save them with SetReg, and
 * manage FTP accounts through the NTLM calls. The FTP list view mirrors the account store. Opening
 * the account tab rebuilds the list by enumeration, and add and delete keep the list, the store
 * and FTPAccountIdx in step. bRemoveItem passes from the delete handler to the selection handler.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace XPAC_Utility
{
	public partial class XPAC_Utility : System.Windows.Forms.Form
	{
		private void button3_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// An empty selected path is stored as a single backslash, so the box is never left
				// blank after OK.
				if (folderBrowserDialog.SelectedPath=="")
				{
					textBoxFTP.Text = @"\";
				}
				else
				{
					textBoxFTP.Text = folderBrowserDialog.SelectedPath;
				}
			}        
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				if (folderBrowserDialog.SelectedPath=="")
				{
					textBoxHTTP.Text = @"\";
				}
				else
				{
					textBoxHTTP.Text = folderBrowserDialog.SelectedPath;
				}
			}        
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// Writes the box text as it stands; nothing checks it first.
			SetReg("HKEY_LOCAL_MACHINE\\Comm\\FTPD\\DefaultDir", textBoxFTP.Text, 128 );
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			SetReg("HKEY_LOCAL_MACHINE\\Comm\\HTTPD\\VROOTS\\/\\Default", textBoxHTTP.Text, 128 );
		}
		private void btnFTPLogin_Add_Click(object sender, System.EventArgs e)
		{
			// The length check runs before the emptiness check, and both leave the fields filled
			// so the user can correct them.
			if (txtFTPUsername.Text.Length > User_PWD_len || txtFTPPassword.Text.Length > User_PWD_len)
			{
				MessageBox.Show("The length of input characters must be less than " + User_PWD_len.ToString());
				return;
			}
			if ( txtFTPPassword.Text=="" || txtFTPUsername.Text=="") 
			{
				MessageBox.Show("Either user name field or password field can't be null!");
			}
			else
			{
				// The counter, the list row and the account store change together; the row shows a
				// mask, never the password.
				FTPAccountIdx++;
				ListViewItem Item = new ListViewItem(txtFTPUsername.Text);
				Item.SubItems.Add("****");
				listViewFTP.Items.Add(Item);
				NTLMSetUserInfo(txtFTPUsername.Text, txtFTPPassword.Text);
				
				txtFTPUsername.Text = "";
				txtFTPPassword.Text = "";
			}
		}

		private void btnFTPLogin_Del_Click(object sender, System.EventArgs e)
		{
			if (FTPAccountIdx==-1)
				return;
			// FocusedItem can be unselected; then the flag stays false, and no selection event is
			// skipped.
			ListViewItem item = listViewFTP.FocusedItem;
			if (item != null)
			{
				// Removing a selected item raises SelectedIndexChanged; this flag makes that handler skip one
				// event instead of reading the removed selection.
				bRemoveItem = item.Selected;
				listViewFTP.Items.Remove(item);
				// Deletes the removed item's account.
				NTLMDeleteUser(item.Text);
				txtFTPUsername.Text = "";
				txtFTPPassword.Text = "";

				FTPAccountIdx--;
			}
		}

		private void btnFTPLoginSet_Click(object sender, System.EventArgs e)
		{
			NTLMSetUserInfo(txtFTPUsername.Text, txtFTPPassword.Text);
		}
		private void listViewFTP_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!bRemoveItem)
			{
				int idx = 0;
				ListView.SelectedIndexCollection multiSelect;
				multiSelect = listViewFTP.SelectedIndices;
				if (multiSelect.Count == 0)
					return;
				// The list selects one row at a time, so this is the focused row's index.
				foreach (int i in multiSelect)
				{
					idx = i;
				}
				txtFTPUsername.Text = listViewFTP.Items[idx].Text;
				// The stored password is never read back, so a placeholder is shown.
				txtFTPPassword.Text = "****";
			}
			else
				bRemoveItem = false;
		}

		private void tabControl_subFTP_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int selectedTab = tabControl_subFTP.SelectedIndex;
			// Each time tab 1 is shown, the list is rebuilt from the store.
			if ( selectedTab == 1) 
			{
				try
				{
					listViewFTP.Items.Clear();
				}
				catch(Exception e1)
				{}
				int i=0;
				bool b=true;
				StringBuilder str = new StringBuilder(100);
				FTPAccountIdx = 0;
				while (b)
				{
					// The length is reset on each pass because the call takes it by ref.
					Int32 userLength = 100;
					// With three accounts, calls 0 to 2 succeed and call 3 returns false, leaving
					// FTPAccountIdx at 3.
					b = NTLMEnumUser(i++, str, ref userLength);
					if (b==true)
					{
						ListViewItem Item = new ListViewItem(str.ToString());
						Item.SubItems.Add("****");
						listViewFTP.Items.Add(Item);
						FTPAccountIdx++;
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
