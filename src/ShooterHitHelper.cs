/*
 * Puts different kinds of hit results behind one AbsShooterHit shape (object, point, distance,
 * normal) and chooses which one a ray produces. Raycast first tries one physics ray and returns
 * its hit at once if the hit object passes LayerHelper's check against a mask built by ExceptLayer
 * from "Enermy" and "Player". Otherwise it walks every collider the ray crosses. For objects with
 * an SmcHandler it runs the per-triangle skinned mesh tests, then the static ones, and returns the
 * first mesh hit. Other colliders become plain raycast hits. OverlapSphere wraps each overlapping
 * collider as a hit that has no distance or normal.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbsShooterHit
{
    /// <summary>
    /// Optional second hit attached to this one. Raycast sets it only on a hit kept from an earlier
    /// collider, when a later SmcHandler object yields no mesh hit.
    /// </summary>
    public AbsShooterHit extraHit;

    #region implemented abstract members of RaycastHit

    public abstract GameObject gameObject {get;}
    public abstract Vector3 point {get;}
    public abstract float distance {get;}
    public abstract Vector3 normal {get;}

    #endregion
}

/// <summary>
/// Adapts a Unity RaycastHit struct held by value; gameObject is reached through the hit's
/// collider.
/// </summary>
public class ShooterRaycastHit : AbsShooterHit
{
    private RaycastHit hit;

    public ShooterRaycastHit(RaycastHit hit)
    {
        this.hit = hit;
    }

    #region implemented abstract members of RaycastHit

    public override GameObject gameObject
    {
        get
        {
            return hit.collider.gameObject;
        }
    }

    public override Vector3 point
    {
        get
        {
            return hit.point;
        }
    }

    public override float distance
    {
        get
        {
            return hit.distance;
        }
    }

    public override Vector3 normal
    {
        get
        {
            return hit.normal;
        }
    }

    #endregion
}

/// <summary>
/// Adapts a triangle hit from SkinnedMeshCollider and carries the region tag that TextureMap found
/// at the hit's uv; normal is the unnormalised cross product stored by the collider.
/// </summary>
public class ShooterSkinnedMeshHit : AbsShooterHit
{
    public SkinnedMeshCollider.HitInfo hit;
    public string hitTag;

    public ShooterSkinnedMeshHit(SkinnedMeshCollider.HitInfo hit, string hitTag)
    {
        this.hit = hit;
        this.hitTag = hitTag;
    }

    #region implemented abstract members of AbsShooterHit

    public override GameObject gameObject
    {
        get
        {
            return hit.transform.gameObject;
        }
    }

    public override Vector3 point
    {
        get
        {
            return hit.point;
        }
    }

    public override float distance
    {
        get
        {
            return hit.distance;
        }
    }

    public override Vector3 normal
    {
        get
        {
            return hit.normal;
        }
    }

    /// <summary>
    /// uv is not part of AbsShooterHit, so callers must cast to this type to read it.
    /// </summary>
    public virtual Vector2 uv
    {
        get
        {
            return hit.uv;
        }
    }

    #endregion
}

/// <summary>
/// Adapts a triangle hit from StaticMeshCollider; it has no region tag, unlike the skinned variant.
/// </summary>
public class ShooterStaticMeshHit : AbsShooterHit
{
    public StaticMeshCollider.HitInfo hit;
    
    public ShooterStaticMeshHit(StaticMeshCollider.HitInfo hit)
    {
        this.hit = hit;
    }
    
    #region implemented abstract members of AbsShooterHit
    
    public override GameObject gameObject
    {
        get
        {
            return hit.transform.gameObject;
        }
    }
    
    public override Vector3 point
    {
        get
        {
            return hit.point;
        }
    }
    
    public override float distance
    {
        get
        {
            return hit.distance;
        }
    }
    
    public override Vector3 normal
    {
        get
        {
            return hit.normal;
        }
    }
    
    public virtual Vector2 uv
    {
        get
        {
            return hit.uv;
        }
    }
    
    #endregion
}

/// <summary>
/// Overlap results carry no contact data, so point is the collider's transform position, distance
/// is 0 and normal is Vector3.zero.
/// </summary>
public class ShooterOverlapSphereHit : AbsShooterHit
{
    public Collider collider;

    public ShooterOverlapSphereHit(Collider collider)
    {
        this.collider = collider;
    }

    #region implemented abstract members of AbsShooterHit
    
    public override GameObject gameObject
    {
        get
        {
            return collider.gameObject;
        }
    }
    
    public override Vector3 point
    {
        get
        {
            return collider.transform.position;
        }
    }
    
    public override float distance
    {
        get
        {
            return 0;
        }
    }
    
    public override Vector3 normal
    {
        get
        {
            return Vector3.zero;
        }
    }

    #endregion
}

/// <summary>
/// Wraps a bare GameObject as a hit whose point is its position, with the same zero distance and
/// normal as overlap hits.
/// </summary>
public class ShooterGameObjectHit : AbsShooterHit
{
    public GameObject go;

    public ShooterGameObjectHit(GameObject go)
    {
        this.go = go;
    }

    #region implemented abstract members of AbsShooterHit
    
    public override GameObject gameObject
    {
        get
        {
            return go;
        }
    }
    
    public override Vector3 point
    {
        get
        {
            return go.transform.position;
        }
    }
    
    public override float distance
    {
        get
        {
            return 0;
        }
    }
    
    public override Vector3 normal
    {
        get
        {
            return Vector3.zero;
        }
    }
    #endregion
}

public class ShooterHitHelper
{
    /// <summary>
    /// Uses 999 as the ray length.
    /// </summary>
    public static bool Raycast(Ray ray, out AbsShooterHit shooterHit, int layerMask)
    {
        return Raycast(ray, out shooterHit, 999, layerMask);
    }

    /// <summary>
    /// A layerMask of -1 has every bit set, so all layers are tested.
    /// </summary>
    public static bool Raycast(Ray ray, out AbsShooterHit shooterHit, float distance)
    {
        return Raycast(ray, out shooterHit, distance, -1);
    }

    /// <summary>
    /// Uses length 999 and, through the overload above, all layers.
    /// </summary>
    public static bool Raycast(Ray ray, out AbsShooterHit shooterHit)
    {
        return Raycast(ray,out shooterHit,999);
    }

    public static bool Raycast(Ray ray, out AbsShooterHit shooterHit, float distance, int layerMask)
    {
        bool result = false;
        AbsShooterHit tmpShooterHit = null;
        RaycastHit hit_normal = new RaycastHit();
        // Quick path: the single nearest hit is accepted only when its object passes the layer
        // check. Otherwise it is dropped and the full scan below runs, which can meet the same
        // collider again.
        if(Physics.Raycast(ray, out hit_normal, distance, layerMask))
        {
            if(LayerHelper.IsLayerMask(LayerHelper.ExceptLayer(new string[]{"Enermy", "Player"}), hit_normal.transform.gameObject))
            {
                tmpShooterHit = new ShooterRaycastHit(hit_normal);
                result = true;
				shooterHit = tmpShooterHit;
				return result;
            }
        }

        // Hits are handled in the order RaycastAll returns them, so which collider wins depends on
        // that order and not on distance.
        foreach (var item in Physics.RaycastAll(ray, distance, layerMask)) {

            SmcHandler smcHandler = item.collider.gameObject.GetComponent<SmcHandler>();

            if(smcHandler != null){
                // Each mesh collider gets a fresh list. The reported hit is the last entry
                // appended, meaning the last struck triangle in submesh order, which is not
                // necessarily the nearest.
                for (int i = 0; i < smcHandler.skinnedMeshColliders.Count; i++) {
                    SkinnedMeshCollider skinnedMeshCollider = smcHandler.skinnedMeshColliders[i];
                    List<SkinnedMeshCollider.HitInfo> hitInfoList = new List<SkinnedMeshCollider.HitInfo>();
                    if(skinnedMeshCollider.RayCast(ray, ref hitInfoList)){
                        // The hit's uv is looked up in a TextureMap on the same object to name the
                        // struck region.
                        string hitTag = skinnedMeshCollider.GetComponent<TextureMap>().FindRegionByTextureCoordinate(hitInfoList[hitInfoList.Count - 1].uv);
                        tmpShooterHit = new ShooterSkinnedMeshHit(hitInfoList[hitInfoList.Count - 1],hitTag);
                        
                        result = true;
						shooterHit = tmpShooterHit;
						return result;
                    }
                }
                // Static meshes are tried only when none of the skinned meshes reported a hit.
                for (int i = 0; i < smcHandler.staticMeshColliders.Count; i++) {
                    StaticMeshCollider staticMeshCollider = smcHandler.staticMeshColliders[i];
                    List<StaticMeshCollider.HitInfo> hitInfoList = new List<StaticMeshCollider.HitInfo>();
                    if(staticMeshCollider.RayCast(ray, ref hitInfoList)){
                        tmpShooterHit = new ShooterStaticMeshHit (hitInfoList[hitInfoList.Count - 1]);
                        result = true;
						shooterHit = tmpShooterHit;
						return result;
                    }
                }
                
                // At this point tmpShooterHit can only be a plain hit from an earlier collider,
                // because mesh hits return immediately. That hit gets this collider's raycast hit
                // attached.
                if(tmpShooterHit != null)
                    tmpShooterHit.extraHit = new ShooterRaycastHit(item);

            }else{
                // The plain hit becomes the current result, but the loop continues. A later plain
                // hit replaces it, and a later mesh hit is returned instead.
                tmpShooterHit = new ShooterRaycastHit(item);
                result = true;
            }


        }
        // If nothing matched, shooterHit is null and the result is false.
        shooterHit = tmpShooterHit;
		return result;
    }

    /// <summary>
    /// Each collider inside the sphere becomes one hit, in the order Physics returns them; an empty
    /// overlap gives an empty array.
    /// </summary>
    public static AbsShooterHit[] OverlapSphere(Vector3 position, float radius)
    {
        Collider[] colliders = Physics.OverlapSphere(position, radius);
        AbsShooterHit[] shooterHits = new AbsShooterHit[colliders.Length];
        for (int i = 0; i < colliders.Length; i++) {
            shooterHits[i] = new ShooterOverlapSphereHit(colliders[i]);
        }
        return shooterHits;
    }

    /// <summary>
    /// Same as above, limited to layerMask.
    /// </summary>
    public static AbsShooterHit[] OverlapSphere(Vector3 position, float radius, int layerMask)
    {
        Collider[] colliders = Physics.OverlapSphere(position, radius,layerMask);
        AbsShooterHit[] shooterHits = new AbsShooterHit[colliders.Length];
        for (int i = 0; i < colliders.Length; i++) {
            shooterHits[i] = new ShooterOverlapSphereHit(colliders[i]);
        }
        return shooterHits;
    }
}
