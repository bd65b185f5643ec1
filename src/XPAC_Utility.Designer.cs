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
		private bool bRemoveItem = false;
		private TabControl tabControl_subFTP = new TabControl();
		private TextBox textBoxFTP = new TextBox(), textBoxHTTP = new TextBox(), txtFTPUsername = new TextBox(), txtFTPPassword = new TextBox();
		private Button button3 = new Button(), button5 = new Button(), button2 = new Button(), button4 = new Button();
		private Button btnFTPLogin_Add = new Button(), btnFTPLogin_Del = new Button(), btnFTPLoginSet = new Button();
		private ListView listViewFTP = new ListView();

		[DllImport("ntlmssp.dll", CharSet = CharSet.Unicode)]
		private static extern bool NTLMSetUserInfo(string user, string password);
		[DllImport("ntlmssp.dll", CharSet = CharSet.Unicode)]
		private static extern bool NTLMDeleteUser(string user);
		[DllImport("ntlmssp.dll", CharSet = CharSet.Unicode)]
		private static extern bool NTLMEnumUser(Int32 index, string user, ref Int32 length);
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
			tabControl_subFTP.Dock = DockStyle.Fill;
			tabControl_subFTP.Controls.AddRange(new Control[] { tabPageFolders, tabPageFTP });
			tabControl_subFTP.SelectedIndexChanged += tabControl_subFTP_SelectedIndexChanged;

			textBoxFTP.SetBounds(8, 10, 230, 20);
			button3.SetBounds(244, 8, 100, 23);
			button3.Text = "Browse FTP...";
			button3.Click += button3_Click;
			button5.SetBounds(350, 8, 100, 23);
			button5.Text = "Write FTP";
			button5.Click += button5_Click;
			textBoxHTTP.SetBounds(8, 42, 230, 20);
			button2.SetBounds(244, 40, 100, 23);
			button2.Text = "Browse HTTP...";
			button2.Click += button2_Click;
			button4.SetBounds(350, 40, 100, 23);
			button4.Text = "Write HTTP";
			button4.Click += button4_Click;
			tabPageFolders.Controls.AddRange(new Control[] { textBoxFTP, button3, button5, textBoxHTTP, button2, button4 });

			txtFTPUsername.SetBounds(8, 10, 120, 20);
			txtFTPPassword.SetBounds(134, 10, 120, 20);
			txtFTPPassword.PasswordChar = '*';
			btnFTPLogin_Add.SetBounds(260, 8, 60, 23);
			btnFTPLogin_Add.Text = "Add";
			btnFTPLogin_Add.Click += btnFTPLogin_Add_Click;
			btnFTPLogin_Del.SetBounds(325, 8, 60, 23);
			btnFTPLogin_Del.Text = "Del";
			btnFTPLogin_Del.Click += btnFTPLogin_Del_Click;
			btnFTPLoginSet.SetBounds(390, 8, 60, 23);
			btnFTPLoginSet.Text = "Set";
			btnFTPLoginSet.Click += btnFTPLoginSet_Click;
			listViewFTP.SetBounds(8, 40, 442, 200);
			listViewFTP.View = View.Details;
			listViewFTP.Columns.Add("User name", 200);
			listViewFTP.Columns.Add("Password", 200);
			listViewFTP.SelectedIndexChanged += listViewFTP_SelectedIndexChanged;
			tabPageFTP.Controls.AddRange(new Control[] { txtFTPUsername, txtFTPPassword, btnFTPLogin_Add, btnFTPLogin_Del, btnFTPLoginSet, listViewFTP });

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
