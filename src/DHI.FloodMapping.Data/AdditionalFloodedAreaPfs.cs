/*
 * Uses ToolsPfsBase as is, adding no settings, data or checks of its own.
 */
namespace DHI.FloodWorkbenchEditor.Data
{
	public class AdditionalFloodedAreaPfs : ToolsPfsBase
	{
		public AdditionalFloodedAreaPfs(RootPfs controller) : base(controller)
		{
		}
	}
}
