using System;
using System.IO;
using System.Collections.Generic;
using Jalrinor.Cs;
using Jalrinor.Excel;
using Dev;

/// <summary>
/// The player's items, first read from items.csv (ID, icon, count, count_limit).
/// </summary>
public class ShooterData : SingletonScript<ShooterData>
{
	private Dictionary<string,ItemInfo> items = new Dictionary<string,ItemInfo>();

	public ShooterData()
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "items.csv"));
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split(',');
			ItemInfo item = new ItemInfo();
			item.ID = cells[0];
			item.icon = cells[1];
			item.count = int.Parse(cells[2]);
			item.count_limit = int.Parse(cells[3]);
			items[item.ID] = item;
		}
	}

	public ItemInfo GetItemInfo(string id)
	{
		return items[id];
	}

	/// <summary>
	/// Adds count to the item, or sets it; with limit on, the item's count_limit caps it.
	/// </summary>
	public void UpdateItemInfo(string from, string id, int count, bool add, bool limit)
	{
		ItemInfo item = items[id];
		item.count = add ? item.count + count : count;
		if (limit)
			item.count = Math.Min(item.count, item.count_limit);
		Log.D(from + ": " + id + " = " + item.count);
	}
}
