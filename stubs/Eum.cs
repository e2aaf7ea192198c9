// Stand-in for DHI's MIKE Core eum library (DHI.Generic.MikeZero): only the item types and the quantity that the library reads.
namespace DHI.Generic.MikeZero
{
	public enum eumItem
	{
		eumIWaterLevel,
		eumIWaterDepth,
		eumIWaterSurfaceElevation
	}

	public class eumQuantity
	{
		public eumItem Item { get; private set; }

		public eumQuantity(eumItem item)
		{
			this.Item = item;
		}
	}
}
