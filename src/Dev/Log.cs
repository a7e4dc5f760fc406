using UnityEngine;

namespace Dev
{
	public static class Log
	{
		/// <summary>
		/// Writes a debug line.
		/// </summary>
		public static void D(object message)
		{
			Debug.Log("[D] " + message);
		}
	}
}
