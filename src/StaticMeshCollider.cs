/*
 * Start caches the MeshFilter's shared vertices, uvs and per-submesh triangle lists once. RayCast
 * places each triangle in the world as it goes and appends a HitInfo to the caller's list for each
 * triangle struck, so a hit can report its interpolated uv.
 */
using UnityEngine;
using System.Collections.Generic;
using Dev;

/// <summary>
/// Same ray-triangle test as SkinnedMeshCollider, but on the shared mesh's vertices, placed in the
/// world by the object's localToWorldMatrix.
/// </summary>
public class StaticMeshCollider : MonoBehaviour 
{	
	public struct HitInfo
	{
		public Transform transform;
		public Vector3 point;
		public Vector3 normal;
		public Vector2 uv;
		public float distance;
	}
	
	private List<HitInfo> hitInfos = new List<HitInfo>();
	
	private int subMeshCount;
	private int[][] subMeshs;
	private Mesh mesh;
	private MeshFilter mf;
	private Vector3[] vertices;
	private Vector2[] uv;

    /// <summary>
    /// When true, triangles whose normal points along the ray are skipped.
    /// </summary>
    public bool ignoreBackFaces = true;

	// Use this for initialization
	void Start () {
		mf = GetComponent<MeshFilter>();
		InitMeshInfo();

	}

	private void InitMeshInfo()
	{
		Mesh sharedMesh = mf.sharedMesh;
		
		vertices = sharedMesh.vertices;
		uv = sharedMesh.uv;
		
		subMeshCount = sharedMesh.subMeshCount;
		
		subMeshs = new int[subMeshCount][];
		for (int i = 0; i < subMeshCount; i++)
		{
			subMeshs[i] = sharedMesh.GetTriangles(i);
		}
	}
	
	public bool RayCast(Ray ray, ref List<HitInfo> hitInfos) 
	{
        // Before Start has run, mf is null and nothing is tested.
        if (mf == null)
            return false;

		int i,j;
		Vector3 a,b,c,e1,e2,h,s,q;
		float f,u,v,t;
		
		
		Vector3 p  = ray.origin;
		Vector3 d = ray.direction;
        for (i = 0; i < subMeshCount; i++)
        {
            int totalPoint = subMeshs[i].Length;
            for (j = 0; j < totalPoint; j += 3)
            {
                int a_index = subMeshs[i][j];
                int b_index = subMeshs[i][j + 1];
                int c_index = subMeshs[i][j + 2];
                // Vertices are transformed per triangle rather than cached. A shared vertex is
                // therefore transformed once for each triangle that uses it, and movement of the
                // object between calls is always reflected.
                a = transform.localToWorldMatrix.MultiplyPoint3x4(vertices[a_index]);
                b = transform.localToWorldMatrix.MultiplyPoint3x4(vertices[b_index]);
                c = transform.localToWorldMatrix.MultiplyPoint3x4(vertices[c_index]);
                

                e1 = b - a;
                e2 = c - a;

                q = Vector3.Cross(e1, e2);
                
                // A degenerate triangle has a zero cross product and is skipped.
                if (q.x != 0 || q.y != 0 || q.z != 0)
                {
                    if (!ignoreBackFaces || Vector3.Dot(d, q) < 0) {

                        h = Vector3.Cross(d, e2);

                        f = Vector3.Dot(e1, h);

                        // Folding the determinant's sign into s keeps f positive, so the same
                        // range checks work for either winding.
                        if (f > 0)
                        {
                            s = p - a;
                        }
                        else
                        {
                            s = a - p;
                            f = -f;
                        }

                        if (f < 0.00001f) continue;
                        u = Vector3.Dot(s, h);

                        // u and v are still scaled by f here, so their bounds are 0..f rather than
                        // 0..1.
                        if (u < 0 || u > f)
                        {
                            continue;
                        }
                        Vector3 qvec = Vector3.Cross(s, e1);
                        v = Vector3.Dot(d, qvec);
                        if (v < 0 || v + u > f)
                        {
                            continue;
                        }
                        t = Vector3.Dot(e2, qvec);
                        // A negative t means the triangle lies behind the ray origin.
                        if (t < 0)
                        {
                            continue;
                        }
                        float inv_det = 1.0f / f;
                        t *= inv_det;
                        u *= inv_det;
                        v *= inv_det;

                        Vector3 point = (p + t * d);
                        HitInfo hitInfo = new HitInfo();
                        hitInfo.transform = transform;
                        hitInfo.distance = Vector3.Distance(point, p);
                        // The normal is the raw cross product, so its length is twice the
                        // triangle's area rather than 1.
                        hitInfo.normal = q;
                        hitInfo.point = point;
                        //uv axis  
                        hitInfo.uv.x = uv[a_index].x + (uv[b_index].x - uv[a_index].x) * u + (uv[c_index].x - uv[a_index].x) * v;
                        hitInfo.uv.y = uv[a_index].y + (uv[b_index].y - uv[a_index].y) * u + (uv[c_index].y - uv[a_index].y) * v;
                        // Hits are appended unsorted, in submesh and triangle order.
                        hitInfos.Add(hitInfo);
                    }
                }  
            }
        }
        // This tests the caller's list, so entries it held before the call also make the result
        // true.
        if (hitInfos.Count == 0) {
            return false;
        } 
        return true;
	}			
}
