using UnityEngine;

namespace Jalrinor.Cs
{
	public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		/// <summary>
		/// The scene's T, or a T added to a new GameObject; kept until its object is destroyed.
		/// </summary>
		public static T Instance
		{
			get
			{
				if(instance == null)
				{
					instance = FindObjectOfType<T>();
					if(instance == null)
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
