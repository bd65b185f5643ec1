/*
 * Drives the XPAC_Utility form through its private controls via reflection, then checks the
 * contents of ntlm.txt and registry.txt after each action. xUnit builds a new instance per test,
 * so each test gets a fresh, shown form with ntlm.txt reset to two users, alice and bob.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class FormTests
{
	const string Users = "alice=a\nbob=b\n";
	XPAC_Utility.XPAC_Utility form = new XPAC_Utility.XPAC_Utility();

	public FormTests()
	{
		File.WriteAllText("ntlm.txt", Users);
		form.Show();
	}

	Control Get(string name)
	{
		// GetField returns null for a wrong or non-private name, so a typo fails here with a null
		// reference.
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

	void Add(string user, string password)
	{
		ListUsers();
		Get("txtFTPUsername").Text = user;
		Get("txtFTPPassword").Text = password;
		Click("btnFTPLogin_Add");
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
		// Of the 130 characters typed, only the first 128 are expected after the key, followed by
		// a newline.
		Assert.Equal(key + new string('d', 128) + "\n", File.ReadAllText("registry.txt"));
	}

	[Fact]
	public void Page1ListsUsers()
	{
		ListView list = ListUsers();
		Assert.Equal(2, list.Items.Count);
		Assert.Equal("alice", list.Items[0].Text);
		Assert.Equal("bob", list.Items[1].Text);
	}

	[Fact]
	public void AddsAccount()
	{
		Add("carol", "c");
		Assert.Equal(Users + "carol=c\n", File.ReadAllText("ntlm.txt"));
		Assert.Equal("carol", ListUsers().Items[2].Text);
	}

	[Theory]
	[InlineData("carol", "")]
	[InlineData("carolcarolc", "c")]
	public void AddRefusesEmptyOrLongField(string user, string password)
	{
		Timer timer = new Timer();
		// Closes the most recently opened form, so a modal dialog shown during the refused Add
		// cannot block the test.
		timer.Tick += (s, e) => { timer.Stop(); Application.OpenForms[Application.OpenForms.Count - 1].Close(); };
		timer.Start();
		Add(user, password);
		Assert.Equal(Users, File.ReadAllText("ntlm.txt"));
	}

	[Fact]
	public void SelectingRowFillsBoxes()
	{
		Select(1);
		// Deselecting afterwards checks that the boxes keep bob and a four-star mask instead of
		// being cleared.
		ListUsers().Items[1].Selected = false;
		Assert.Equal("bob", Get("txtFTPUsername").Text);
		Assert.Equal("****", Get("txtFTPPassword").Text);
	}

	[Fact]
	public void SetChangesPassword()
	{
		Select(1);
		Get("txtFTPPassword").Text = "new";
		Click("btnFTPLoginSet");
		Assert.Equal("alice=a\nbob=new\n", File.ReadAllText("ntlm.txt"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeletesSelectedUser(bool delWithNothingSelected)
	{
		ListView list = ListUsers();
		if (delWithNothingSelected)
			Click("btnFTPLogin_Del");
		Select(0);
		// Row 0 is alice while the box says bob, and alice is the one removed, so Del follows the
		// selected row.
		Get("txtFTPUsername").Text = "bob";
		Click("btnFTPLogin_Del");
		Assert.Equal("bob=b\n", File.ReadAllText("ntlm.txt"));
		Assert.Equal("bob", list.Items[0].Text);
		Assert.Single(list.Items);
	}
}
