namespace Jalrinor.Excel
{
	/// <summary>
	/// A row of the items table.
	/// </summary>
	public class ItemInfo
	{
		public string ID;
		public string icon;
		public int count;
		public int count_limit;
	}
}
