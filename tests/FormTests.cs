using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class FormTests
{
	XPAC_Utility.XPAC_Utility form = new XPAC_Utility.XPAC_Utility();

	public FormTests()
	{
		File.WriteAllText("ntlm.txt", "alice=a\nbob=b\n");
		form.Show();
	}

	Control Get(string name)
	{
		return (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	void Click(string button)
	{
		((Button)Get(button)).PerformClick();
	}

	ListView ListUsers()
	{
		((TabControl)Get("tabControl_subFTP")).SelectedIndex = 1;
		return (ListView)Get("listViewFTP");
	}

	void Select(int row)
	{
		ListViewItem item = ListUsers().Items[row];
		item.Focused = item.Selected = true;
	}

	[Theory]
	[InlineData("textBoxFTP", "button5", @"HKEY_LOCAL_MACHINE\Comm\FTPD\DefaultDir=")]
	[InlineData("textBoxHTTP", "button4", @"HKEY_LOCAL_MACHINE\Comm\HTTPD\VROOTS\/\Default=")]
	public void WritesFolderCutAt128(string textBox, string button, string key)
	{
		File.Delete("registry.txt");
		Get(textBox).Text = new string('d', 130);
		Click(button);
		Assert.Equal(key + new string('d', 128) + "\n", File.ReadAllText("registry.txt"));
	}

	[Fact]
	public void Page1ListsUsers()
	{
		ListView list = ListUsers();
		Assert.Equal(2, list.Items.Count);
		Assert.StartsWith("alice\0", list.Items[0].Text);
		Assert.StartsWith("bob\0", list.Items[1].Text);
	}

	[Fact]
	public void AddsAccount()
	{
		ListView list = ListUsers();
		Get("txtFTPUsername").Text = "carol";
		Get("txtFTPPassword").Text = "c";
		Click("btnFTPLogin_Add");
		Assert.Equal("alice=a\nbob=b\ncarol=c\n", File.ReadAllText("ntlm.txt"));
		Assert.Equal("carol", list.Items[2].Text);
	}

	[Theory]
	[InlineData("carol", "")]
	[InlineData("carolcarolc", "c")]
	public void AddRefusesEmptyOrLongField(string user, string password)
	{
		ListView list = ListUsers();
		Get("txtFTPUsername").Text = user;
		Get("txtFTPPassword").Text = password;
		Timer timer = new Timer();
		timer.Tick += (s, e) => { timer.Stop(); Application.OpenForms[Application.OpenForms.Count - 1].Close(); };
		timer.Start();
		Click("btnFTPLogin_Add");
		Assert.Equal("alice=a\nbob=b\n", File.ReadAllText("ntlm.txt"));
		Assert.Equal(2, list.Items.Count);
	}

	[Fact]
	public void SelectingRowFillsBoxes()
	{
		Select(1);
		Assert.StartsWith("bob\0", Get("txtFTPUsername").Text);
		Assert.Equal("****", Get("txtFTPPassword").Text);
	}
}
