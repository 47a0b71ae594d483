using System;
using System.Windows.Forms;

public partial class HideOnCloseForm
{
	protected virtual void RefreshContents()
	{
		throw new NotImplementedException();
	}

	private void OnFormInvalidated(object sender, InvalidateEventArgs e)
	{
		throw new NotImplementedException();
	}

	protected Form GetLinkedForm() { return this.linkedForm; }

	protected Form GetMainWindow() { return this.linkedForm; }

	protected Form GetOwnerWindow() { return this.linkedForm; }

	protected Form GetOwnerForm() { return this.linkedForm; }

	protected MainForm GetAgentForm() { return this.linkedForm as MainForm; }

	protected BlockSource GetWorkspace() { return this.blockSource; }

	protected BlockSource GetDataSource() { return this.blockSource; }

	protected BlockSource GetContext() { return this.blockSource; }
}
