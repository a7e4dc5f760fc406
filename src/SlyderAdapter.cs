using UnityEngine;

/// <summary>
/// The lottery slider: shows the player's free rolls.
/// </summary>
public class SlyderAdapter : MonoBehaviour
{
	public int freeRolls;

	public void UpdateInfo()
	{
		freeRolls = ShooterData.Instance.GetItemInfo(ShooterVideoAds.ID_LOTTERY).count;
	}
}
