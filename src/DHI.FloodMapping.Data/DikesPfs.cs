/*
 * Inherits everything from ToolsPfsBase and adds no settings, data or checks.
 */
namespace DHI.FloodWorkbenchEditor.Data
{
	public class DikesPfs : ToolsPfsBase
	{
		public DikesPfs(RootPfs controller) : base(controller)
		{
		}
	}
}
