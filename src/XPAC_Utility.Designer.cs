using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XPAC_Utility
{
	public partial class XPAC_Utility
	{
		private System.ComponentModel.Container components = null;
		private const int User_PWD_len = 10;
		private int FTPAccountIdx = -1;
		private bool bRemoveItem;
		private TabControl tabControl_subFTP = new TabControl();
		private TextBox textBoxFTP = new TextBox(), textBoxHTTP = new TextBox(), txtFTPUsername = new TextBox(), txtFTPPassword = new TextBox();
		private Button button3 = new Button(), button5 = new Button(), button2 = new Button(), button4 = new Button(), btnFTPLogin_Add = new Button(), btnFTPLogin_Del = new Button(), btnFTPLoginSet = new Button();
		private ListView listViewFTP = new ListView();

		[DllImport("ntlmssp.dll", CharSet = CharSet.Unicode)]
		private static extern bool NTLMSetUserInfo(string user, string password);
		[DllImport("ntlmssp.dll", CharSet = CharSet.Unicode)]
		private static extern bool NTLMDeleteUser(string user);
		[DllImport("ntlmssp.dll", CharSet = CharSet.Unicode)]
		private static extern bool NTLMEnumUser(Int32 index, System.Text.StringBuilder user, ref Int32 length);
		[DllImport("XPacSDK_CE.dll", EntryPoint = "pac_RegSetString", CharSet = CharSet.Unicode)]
		private static extern bool SetReg(string keyName, string value, Int32 length);

		public XPAC_Utility()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			TabPage tabPageFolders = new TabPage("Folders");
			TabPage tabPageFTP = new TabPage("FTP logins");
			FlowLayoutPanel folders = new FlowLayoutPanel(), logins = new FlowLayoutPanel();
			tabControl_subFTP.Dock = folders.Dock = logins.Dock = DockStyle.Fill;
			tabControl_subFTP.Controls.AddRange(new Control[] { tabPageFolders, tabPageFTP });
			tabControl_subFTP.SelectedIndexChanged += tabControl_subFTP_SelectedIndexChanged;

			textBoxFTP.Width = textBoxHTTP.Width = 230;
			button3.Text = "Browse FTP...";
			button3.Click += button3_Click;
			button5.Text = "Write FTP";
			button5.Click += button5_Click;
			button2.Text = "Browse HTTP...";
			button2.Click += button2_Click;
			button4.Text = "Write HTTP";
			button4.Click += button4_Click;
			button3.AutoSize = button5.AutoSize = button2.AutoSize = button4.AutoSize = true;
			folders.Controls.AddRange(new Control[] { textBoxFTP, button3, button5, textBoxHTTP, button2, button4 });
			folders.SetFlowBreak(button5, true);
			tabPageFolders.Controls.Add(folders);

			txtFTPPassword.PasswordChar = '*';
			btnFTPLogin_Add.Text = "Add";
			btnFTPLogin_Add.Click += btnFTPLogin_Add_Click;
			btnFTPLogin_Del.Text = "Del";
			btnFTPLogin_Del.Click += btnFTPLogin_Del_Click;
			btnFTPLoginSet.Text = "Set";
			btnFTPLoginSet.Click += btnFTPLoginSet_Click;
			listViewFTP.SetBounds(0, 0, 440, 200);
			listViewFTP.View = View.Details;
			listViewFTP.MultiSelect = false;
			listViewFTP.Columns.Add("User name", 200);
			listViewFTP.Columns.Add("Password", 200);
			listViewFTP.SelectedIndexChanged += listViewFTP_SelectedIndexChanged;
			logins.Controls.AddRange(new Control[] { txtFTPUsername, txtFTPPassword, btnFTPLogin_Add, btnFTPLogin_Del, btnFTPLoginSet, listViewFTP });
			tabPageFTP.Controls.Add(logins);

			Controls.Add(tabControl_subFTP);
			SetClientSizeCore(466, 280);
			Text = "XPAC Utility";
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new XPAC_Utility());
		}
	}
}
