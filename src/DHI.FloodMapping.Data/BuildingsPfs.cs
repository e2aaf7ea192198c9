/*
 * A ToolsPfsBase with no settings, data or checks of its own.
 */
namespace DHI.FloodWorkbenchEditor.Data
{
	public class BuildingsPfs : ToolsPfsBase
	{
		public BuildingsPfs(RootPfs controller) : base(controller)
		{
		}
	}
}
