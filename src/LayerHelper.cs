using UnityEngine;

public class LayerHelper
{
	/// <summary>
	/// The mask of every layer but the named ones.
	/// </summary>
	public static int ExceptLayer(string[] layerNames)
	{
		int mask = 0;
		foreach (string layerName in layerNames)
			mask |= 1 << LayerMask.NameToLayer(layerName);
		return ~mask;
	}

	public static bool IsLayerMask(int layerMask, GameObject go)
	{
		return (layerMask & (1 << go.layer)) != 0;
	}
}
