/*
 * Ray-tests a skinned mesh against its current pose in software. Start caches the shared mesh's
 * bind-pose vertices, bind poses, bone weights, bones, uvs and per-submesh triangle lists. Each
 * RayCast first re-skins every vertex into world space from the bones' present transforms. It then
 * runs a Möller–Trumbore ray-triangle test on every triangle and appends one HitInfo per struck
 * triangle to the caller's list. It returns true when that list is non-empty afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using Dev;

public class SkinnedMeshCollider : MonoBehaviour
{
	/// <summary>
	/// One triangle hit: point and distance are in world space, normal is the unnormalised face
	/// cross product, and uv is interpolated from the triangle's vertex uvs.
	/// </summary>
	public struct HitInfo
	{
		public Transform transform;
		public Vector3 point;
		public Vector3 normal;
        public Vector2 uv;
		public float distance;
	}
	
	private List<HitInfo> hitInfos = new List<HitInfo>();
	
	/// <summary>
	/// World-space skinned positions, indexed like vertices and rewritten by UpdateSkin on every
	/// RayCast.
	/// </summary>
	private Vector3[] newVert;
    private Vector2[] newVertUV;
	private int subMeshCount;
	private int[][] subMeshs;
	private Mesh mesh;
	private MeshCollider collide;
	private SkinnedMeshRenderer skinnedMeshRenderer;
	private Vector3[] vertices;
	private Matrix4x4[] bindposes;
	private BoneWeight[] boneWeights;
	private Transform[] bones;

    /// <summary>
    /// When true, only triangles facing against the ray direction are tested.
    /// </summary>
    public bool ignoreBackFaces = true;

	void Start() {
		skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		collide = GetComponent<MeshCollider>();
		
		InitMeshInfo();
	}
	
	/// <summary>
	/// Everything here is read from sharedMesh once at Start; later changes to that mesh are not
	/// picked up.
	/// </summary>
	private void InitMeshInfo()
	{
		Mesh sharedMesh = skinnedMeshRenderer.sharedMesh;

		vertices = sharedMesh.vertices;
		bindposes = sharedMesh.bindposes;
		boneWeights = sharedMesh.boneWeights;
		bones = skinnedMeshRenderer.bones;
				
		subMeshCount = sharedMesh.subMeshCount;
		
		subMeshs = new int[subMeshCount][];
		for (int i = 0; i < subMeshCount; i++)
		{
			subMeshs[i] = sharedMesh.GetTriangles(i);
		}
		
        newVertUV = sharedMesh.uv;
		newVert = new Vector3[vertices.Length];
	}
	
	/// <summary>
	/// Linear blend skinning. Each vertex is moved into bone space by the bone's bind pose, then
	/// into world space by the bone's current localToWorldMatrix. Up to four of these results are
	/// summed by weight, and weights of magnitude 0.00001 or less are skipped. Example: weights
	/// 0.75 and 0.25 give 0.75 of the first bone's placement plus 0.25 of the second's.
	/// </summary>
	private void UpdateSkin()
	{
		        
		
		Vector3 tmpVert;
		
		for (int vertexIndex = 0; vertexIndex < vertices.Length; vertexIndex++)
		{
			// The reset is needed because the weighted results below are added with +=.
			newVert[vertexIndex] = new Vector3(0f, 0f, 0f);
			
			BoneWeight boneWeight = boneWeights[vertexIndex];
			
			if (Mathf.Abs(boneWeight.weight0) > 0.00001f)
			{
				tmpVert = bindposes[boneWeight.boneIndex0].MultiplyPoint3x4(vertices[vertexIndex]);
				newVert[vertexIndex] += bones[boneWeight.boneIndex0].transform.localToWorldMatrix.MultiplyPoint3x4(tmpVert) * boneWeight.weight0;
			}
			
			if (Mathf.Abs(boneWeight.weight1) > 0.00001f)
			{
				tmpVert = bindposes[boneWeight.boneIndex1].MultiplyPoint3x4(vertices[vertexIndex]);
				newVert[vertexIndex] += bones[boneWeight.boneIndex1].transform.localToWorldMatrix.MultiplyPoint3x4(tmpVert) * boneWeight.weight1;
			}
			
			if (Mathf.Abs(boneWeight.weight2) > 0.00001f)
			{
				tmpVert = bindposes[boneWeight.boneIndex2].MultiplyPoint3x4(vertices[vertexIndex]);
				newVert[vertexIndex] += bones[boneWeight.boneIndex2].transform.localToWorldMatrix.MultiplyPoint3x4(tmpVert) * boneWeight.weight2;
			}
			
			if (Mathf.Abs(boneWeight.weight3) > 0.00001f)
			{
				tmpVert = bindposes[boneWeight.boneIndex3].MultiplyPoint3x4(vertices[vertexIndex]);
				newVert[vertexIndex] += bones[boneWeight.boneIndex3].transform.localToWorldMatrix.MultiplyPoint3x4(tmpVert) * boneWeight.weight3;
			}
		}        
    }
	
	public bool RayCast(Ray ray, ref List<HitInfo> hitInfos) 
	{
		if (skinnedMeshRenderer == null)
			return false;
		
		// Skinning runs on every call, so each ray costs a full pass over the vertices before any
		// triangle is tested.
		UpdateSkin();
		
		
		int i,j;
		Vector3 a,b,c,e1,e2,h,s,q;
		float f,u,v,t;
		
		
		Vector3 p  = ray.origin;
		Vector3 d = ray.direction;
        // Triangle lists hold three indices per triangle, hence the step of 3.
        for (i = 0; i < subMeshCount; i++)
        {
            int totalPoint = subMeshs[i].Length;
            for (j = 0; j < totalPoint; j += 3)
            {
                int a_index = subMeshs[i][j];
                int b_index = subMeshs[i][j + 1];
                int c_index = subMeshs[i][j + 2];
                a = newVert[a_index];
                b = newVert[b_index];
                c = newVert[c_index];
                
                //计算三边  
                e1 = b - a;
                e2 = c - a;
                //计算法向量  
                q = Vector3.Cross(e1, e2);
                
                // A zero cross product means a degenerate triangle, which is skipped.
                if (q.x != 0 || q.y != 0 || q.z != 0)
                {
                    // Dot(d, q) < 0 means the ray meets the side that the triangle's winding makes
                    // the front.
                    if (!ignoreBackFaces || Vector3.Dot(d, q) < 0) {
                        h = Vector3.Cross(d, e2);
                        //计算行列式的值。  
                        f = Vector3.Dot(e1, h);
                        //如果为0说明没有命中。  
                        if (f > 0)
                        {
                            // The determinant's sign is folded into s, so f can be treated as
                            // positive for either winding.
                            s = p - a;
                        }
                        else
                        {
                            s = a - p;
                            //行列式取反  
                            f = -f;
                        }
                        //如果为0说明没有命中  
                        if (f < 0.00001f) continue;
                        // u and v are the barycentric weights of b and c, still scaled by f. The
                        // point lies inside the triangle only when u >= 0, v >= 0 and u + v <= f.
                        u = Vector3.Dot(s, h);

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
                        // A negative t means the triangle lies behind the ray origin.
                        t = Vector3.Dot(e2, qvec);
                        if (t < 0)
                        {
                            continue;
                        }
                        // Dividing by f turns t into the ray parameter and u, v into true
                        // barycentric weights in 0..1.
                        float inv_det = 1.0f / f;
                        t *= inv_det;
                        u *= inv_det;
                        v *= inv_det;
                        //点坐标  
                        Vector3 point = (p + t * d);
                        HitInfo hitInfo = new HitInfo();
                        hitInfo.transform = transform;
                        // Unity's Ray keeps its direction normalised, so this distance equals t.
                        hitInfo.distance = Vector3.Distance(point, p);
                        hitInfo.normal = q;
                        hitInfo.point = point;
                        //uv axis  
                        hitInfo.uv.x = newVertUV[a_index].x + (newVertUV[b_index].x - newVertUV[a_index].x) * u + (newVertUV[c_index].x - newVertUV[a_index].x) * v;
                        hitInfo.uv.y = newVertUV[a_index].y + (newVertUV[b_index].y - newVertUV[a_index].y) * u + (newVertUV[c_index].y - newVertUV[a_index].y) * v;
                        // Hits are appended in submesh and triangle order without sorting, so one
                        // ray can add several entries.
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
