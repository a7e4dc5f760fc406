using UnityEngine;

namespace Jalrinor.Cs
{
	public class GameObjectPool : SingletonScript<GameObjectPool>
	{
		/// <summary>
		/// The component T of the scene's object of that name.
		/// </summary>
		public T FindComponent<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}
	}
}
