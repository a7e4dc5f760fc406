/*
 * Marks a spot in a mission. At Start it registers itself with the MissionTerrain singleton unless
 * a terrain was already assigned, and Spawn instantiates a resource prefab at its position.
 */
using UnityEngine;
using Jalrinor.Cs;


public class MissionPoint : MonoBehaviour
{
	
	public MissionTerrain missionTerrain;
	public string tag;
	
	public void Start()
	{
		if(missionTerrain == null)
			SingletonScript<MissionTerrain>.Instance.Add(this);
	}
	
	public void OnDestroy()
	{
		
	}
	
	public virtual GameObject Spawn(string path)
	{
		GameObject go = Instantiate(Resources.Load(path)) as GameObject;
		go.transform.position = transform.position;
		// The spawned object is returned with its NavMeshAgent disabled; enabling it is left to
		// the caller.
		go.GetComponent<NavMeshAgent>().enabled = false;
		return go;
	}
}
