using System;
using System.Windows.Forms;

public partial class MainForm
{
	/// <summary>Builds a dictionary from a manifest the user picks, into the dictionary folder, and shows its path.</summary>
	private void BuildFromManifest()
	{
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			try
			{
				UiHelper.ShowInfo(PluginManifest.Load(dialog.FileName).Build(DictionaryFile.DefaultFolder));
			}
			catch (Exception e)
			{
				UiHelper.ShowError(e.Message);
			}
		}
	}
}
