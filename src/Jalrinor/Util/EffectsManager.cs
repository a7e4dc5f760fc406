using UnityEngine;

namespace Jalrinor.Util
{
	public class EffectsManager : MonoBehaviour
	{
		public enum EffectType
		{
			WFXM_BImpactSoftBodyHole
		}

		/// <summary>
		/// Places the effect prefab of that type at the point, facing the normal, and removes it
		/// after time seconds.
		/// </summary>
		public void Effect(Vector3 point, Vector3 normal, EffectType type, float time)
		{
			GameObject effect = Instantiate(Resources.Load(type.ToString())) as GameObject;
			effect.transform.position = point;
			effect.transform.forward = normal;
			Destroy(effect, time);
		}
	}
}
