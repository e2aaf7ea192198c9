namespace DHI.FloodWorkbenchEditor.Data
{
	// The controller of a workbench setup: every tool is created with it.
	public class RootPfs
	{
	}
}
