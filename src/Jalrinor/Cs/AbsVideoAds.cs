using UnityEngine;

namespace Jalrinor.Cs
{
	/// <summary>
	/// Rewarded videos shown by the Android activity, with counts per key kept in PlayerPrefs for
	/// the current day. The activity calls VideoReady, VideoUnready and, when a video ends, the
	/// subclass's reward.
	/// </summary>
	public abstract class AbsVideoAds<T> : SingletonScript<T> where T : MonoBehaviour
	{
		private const string KEY_DAY = "video_ads_day";
		private const string KEY_COUNT = "video_ads_count_";

		public string currentId;
		public bool ready;

		public virtual void VideoReady()
		{
			ready = true;
		}

		public virtual void VideoUnready()
		{
			ready = false;
		}

		/// <summary>
		/// Keeps the id and asks the activity to show a video.
		/// </summary>
		public virtual void ShowVideo(string id)
		{
			currentId = id;
			var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("ShowVideo", id);
		}

		/// <summary>
		/// On the first use of a new day, the day is kept and Reset() clears the counts.
		/// </summary>
		private void CheckDay()
		{
			string today = System.DateTime.Today.ToString("yyyyMMdd");
			if(PlayerPrefs.GetString(KEY_DAY, string.Empty) != today)
			{
				PlayerPrefs.SetString(KEY_DAY, today);
				Reset();
			}
		}

		public virtual int GetCurrentCount(string key)
		{
			CheckDay();
			return PlayerPrefs.GetInt(KEY_COUNT + key, 0);
		}

		public virtual void SetCurrentCount(string key, int count)
		{
			CheckDay();
			PlayerPrefs.SetInt(KEY_COUNT + key, count);
		}

		public abstract int GetMaxCount(string key);

		public abstract void Reset();

		public abstract void Reward(string key);
	}
}
