/*
 * Lists the mesh colliders that ShooterHitHelper.Raycast tests, in list order, when a physics ray
 * touches this object's collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmcHandler:MonoBehaviour
{
	public List<SkinnedMeshCollider> skinnedMeshColliders;
    public List<StaticMeshCollider> staticMeshColliders;
}
