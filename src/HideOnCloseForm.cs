using System;
using System.Windows.Forms;

public partial class HideOnCloseForm
{
	/// <summary>
	/// Called when the form is invalidated, e.g. when the main window refreshes its open windows
	/// after the settings changed.
	/// </summary>
	protected virtual void RefreshContents()
	{
	}

	private void OnFormInvalidated(object sender, InvalidateEventArgs e)
	{
		RefreshContents();
	}

	public void SetLinkedForm(Form form) { this.linkedForm = form; }

	public void SetWorkspace(BlockSource source) { this.blockSource = source; }

	protected Form GetLinkedForm() { return this.linkedForm; }

	protected Form GetMainWindow() { return GetLinkedForm(); }

	protected Form GetOwnerWindow() { return GetLinkedForm(); }

	protected Form GetOwnerForm() { return GetLinkedForm(); }

	protected MainForm GetAgentForm() { return GetLinkedForm() as MainForm; }

	protected BlockSource GetWorkspace() { return this.blockSource; }

	protected BlockSource GetDataSource() { return GetWorkspace(); }

	protected BlockSource GetContext() { return GetWorkspace(); }
}
