using System;
using System.Collections.Generic;
using System.Windows.Forms;

public partial class MainForm
{
	public void ShowCharacter(int codePoint, bool flag)
	{
		throw new NotImplementedException();
	}

	public void ExecuteCommand(string command, string argument)
	{
		if (command == StringResolver.ResolveString(1755081650)) { BuildFromManifest(); return; }
		throw new NotImplementedException();
	}

	public static void FillFolderMenu(ToolStripItemCollection items, IEnumerable<string> folders)
	{
		throw new NotImplementedException();
	}

	private RenderOptions defaultSettings = new RenderOptions();

	public RenderOptions GetDefaultSettings()
	{
		return defaultSettings;
	}
}
