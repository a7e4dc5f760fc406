/*
 * Keeps mission points in the order they are added, duplicates included.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionTerrain : MonoBehaviour
{
	public List<MissionPoint> missionPoints = new List<MissionPoint>();

	public void Add(MissionPoint missionPoint)
	{
		missionPoints.Add(missionPoint);
	}
}
