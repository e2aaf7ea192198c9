/*
 * A data entry pairing a file name with an item number; every string starts empty and Item at 0.
 */
namespace DHI.FloodMapping.Data
{
	public class OptionItem
	{
		public string ObjectID { get; set; }

		public string ID { get; set; }

		public string FileName { get; set; }

		public int Item { get; set; }

		public string DisplayName { get; set; }

		public OptionItem()
		{
			this.ObjectID = string.Empty;
			this.ID = string.Empty;
			this.FileName = string.Empty;
			this.Item = 0;
			this.DisplayName = string.Empty;
		}
	}
}
