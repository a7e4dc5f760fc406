/*
 * Checks ShooterVideoAds rewards against ShooterData item counts, the ShooterUIManager state and
 * the daily counters kept in PlayerPrefs. Tests call VideoReady, ShowVideo and Reward directly and
 * read the results through the UI singleton and the item counts.
 */
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Events;
using Xunit;

public class VideoAdsTests : SceneTest
{
	private ShooterUIManager ui { get { return SingletonScript<ShooterUIManager>.Instance; } }

	private int Count(string id)
	{
		return ShooterData.Instance.GetItemInfo(id).count;
	}

	[Fact]
	public void EnergyVideoPaysOnceShowsTheDialogAndThenOnlyToasts()
	{
		int posted = 0;
		// Each ShooterVideoAds event posted through EventManager adds one to posted, so readiness
		// and each paid reward can be counted.
		EventManager.Instance.AddListener<ShooterVideoAds>(e => posted++);
		scene.videoAds.VideoReady();
		Assert.True(scene.videoAds.ready);
		Assert.Equal(1, posted);

		// After ShowVideo, the energy reward pays 5 energy and opens STATE_REWARD with a
		// TipsDialog message.
		scene.videoAds.ShowVideo(ShooterVideoAds.TYPE_ENERGY);
		scene.videoAds.Reward();

		Assert.Equal(5, Count(ShooterVideoAds.ID_ENERGY));
		Assert.Equal("STATE_REWARD", ui.currentStateName);
		TipsDialog.Message message = (TipsDialog.Message)ui.currentMessage;
		Assert.Equal("+5", message.text);
		Assert.Equal("UI/All0.power_02", message.icon);
		Assert.Equal(1, scene.videoAds.GetCurrentCount(ShooterVideoAds.TYPE_ENERGY));
		Assert.Equal(2, posted);

		// A second Reward with no new ShowVideo must not pay again.
		scene.videoAds.Reward();
		Assert.Equal(5, Count(ShooterVideoAds.ID_ENERGY));

		// Once the energy video is used up, ShowVideo only toasts and shows no video.
		string shown = Output(() => scene.videoAds.ShowVideo(ShooterVideoAds.TYPE_ENERGY));
		Assert.Contains("ToastVideo", shown);
		Assert.DoesNotContain("ShowVideo", shown);

		// The dialog button hands its icon and text to a balloon anchored on the button, then
		// clears the state.
		scene.dialog.OnButton();
		UIBallon balloon = SingletonScript<UIBallon>.Instance;
		Assert.Equal("reward_dialog_btn01", balloon.anchor.gameObject.name);
		Assert.Equal("UI/All0.power_02", balloon.icon);
		Assert.Equal("+5", balloon.text);
		Assert.Equal(string.Empty, ui.currentStateName);
	}

	[Fact]
	public void ThreeNormalVideosPayCoinsThenBucksAndUseUpTheCoinVideos()
	{
		// Three normal rewards bring the coin count to 3 and use up the coin videos, so the fourth
		// reward pays 200 bucks instead.
		for (int i = 0; i < 3; i++)
		{
			Assert.True(scene.videoAds.IsKeyAvailable(ShooterVideoAds.TYPE_COINS));
			scene.videoAds.Reward(ShooterVideoAds.TYPE_NORMAL);
		}
		Assert.Equal(3, Count(ShooterVideoAds.ID_COINS));
		Assert.False(scene.videoAds.IsKeyAvailable(ShooterVideoAds.TYPE_COINS));

		scene.videoAds.Reward(ShooterVideoAds.TYPE_NORMAL);

		Assert.Equal(3, Count(ShooterVideoAds.ID_COINS));
		Assert.Equal(200, Count(ShooterVideoAds.ID_BUCKS));
	}

	[Fact]
	public void RewardNearTheEnergyLimitLeavesTheEnergyScreenFirst()
	{
		// Energy is set three below its limit while the energy screen is open, so closing the
		// reward dialog must leave no state at all.
		int limit = ShooterData.Instance.GetItemInfo(ShooterVideoAds.ID_ENERGY).count_limit;
		ShooterData.Instance.UpdateItemInfo("Test", ShooterVideoAds.ID_ENERGY, limit - 3, false, false);
		ui.Next("STATE_ENERGY", null);

		scene.videoAds.Reward(ShooterVideoAds.TYPE_ENERGY);
		scene.dialog.OnClose();

		Assert.Equal(string.Empty, ui.currentStateName);
	}

	[Fact]
	public void LotteryRewardRefreshesTheSlyder()
	{
		scene.videoAds.Reward(ShooterVideoAds.TYPE_LOTTERY);

		Assert.Equal(1, GameObject.Find("UISlyder").GetComponent<SlyderAdapter>().freeRolls);
	}

	[Fact]
	public void ANewDayClearsTheCounts()
	{
		scene.videoAds.Reward(ShooterVideoAds.TYPE_NORMAL);
		scene.videoAds.Reward(ShooterVideoAds.TYPE_ENERGY);
		scene.videoAds.Reward(ShooterVideoAds.TYPE_LOTTERY);
		Assert.Equal(1, scene.videoAds.GetCurrentCount(ShooterVideoAds.TYPE_LOTTERY));

		// Storing an earlier day under video_ads_day makes every count read as zero.
		PlayerPrefs.SetString("video_ads_day", "20000101");

		Assert.Equal(0, scene.videoAds.GetCurrentCount(ShooterVideoAds.TYPE_NORMAL));
		Assert.Equal(0, scene.videoAds.GetCurrentCount(ShooterVideoAds.TYPE_ENERGY));
		Assert.Equal(0, scene.videoAds.GetCurrentCount(ShooterVideoAds.TYPE_LOTTERY));
	}
}
