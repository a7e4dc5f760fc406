/*
 * Checks that mission points join the shared MissionTerrain singleton and spawn prefab copies; a
 * point given its own terrain must stay out of the singleton's list after one frame.
 */
using UnityEngine;
using Jalrinor.Cs;
using Xunit;

public class MissionPointTests : SceneTest
{
	[Fact]
	public void PointsRegisterWithTheSharedTerrainAndSpawnWithTheAgentOff()
	{
		MissionPoint own = new GameObject("own_point").AddComponent<MissionPoint>();
		own.missionTerrain = new GameObject("own_terrain").AddComponent<MissionTerrain>();
		Engine.Frame();

		Assert.Equal(new[] { scene.missionPoint }, SingletonScript<MissionTerrain>.Instance.missionPoints);

		// Spawn returns a copy placed at the point with its NavMeshAgent off, while the loaded
		// prefab stays unchanged.
		GameObject spawned = scene.missionPoint.Spawn("Prefabs/Soldier");
		GameObject prefab = (GameObject)Resources.Load("Prefabs/Soldier");

		Assert.NotSame(prefab, spawned);
		Assert.Equal(new Vector3(5, 0, 0), spawned.transform.position);
		Assert.False(spawned.GetComponent<NavMeshAgent>().enabled);
		Assert.True(prefab.GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(Vector3.zero, prefab.transform.position);
	}
}
