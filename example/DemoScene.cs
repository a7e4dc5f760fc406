using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: builds a small scene in code, fills the fields that Unity would fill from
/// the scene file, and runs the frame that starts its behaviours.
/// </summary>
public class DemoScene
{
	public GameObject wall, enemy, bone, armor;
	public MissionPoint missionPoint;
	public ShooterVideoAds videoAds;
	public TipsDialog dialog;

	public DemoScene()
	{
		Engine.NewScene();
		wall = Box("wall", new Vector3(0, 0, 10), new Vector3(20, 20, 1));
		wall.AddComponent<BackgroundItem>();

		// The enemy's box holds a one-bone skinned quad at its centre and a static quad at x = 3.
		enemy = Box("enemy", new Vector3(0, 0, 5), new Vector3(8, 2, 2));
		enemy.layer = LayerMask.NameToLayer("Enermy");
		bone = new GameObject("enemy_bone");
		bone.transform.position = enemy.transform.position;
		GameObject body = new GameObject("enemy_body");
		SkinnedMeshRenderer skin = body.AddComponent<SkinnedMeshRenderer>();
		skin.sharedMesh = Quad();
		skin.sharedMesh.bindposes = new Matrix4x4[] { Matrix4x4.identity };
		skin.sharedMesh.boneWeights = new BoneWeight[4];
		for (int i = 0; i < 4; i++)
			skin.sharedMesh.boneWeights[i].weight0 = 1;
		skin.bones = new Transform[] { bone.transform };
		// Lower half red for the body, upper half blue for the head.
		TextureMap map = body.AddComponent<TextureMap>();
		map.mapTexture = new Texture2D(1, 2);
		map.mapTexture.SetPixel(0, 0, new Color(1, 0, 0));
		map.mapTexture.SetPixel(0, 1, new Color(0, 0, 1));
		List<TextureMap.Reigon> regions = (List<TextureMap.Reigon>)typeof(TextureMap).GetField("regions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(map);
		regions.Add(new TextureMap.Reigon { nameTag = "Body", ColorTag = new Color(1, 0, 0) });
		regions.Add(new TextureMap.Reigon { nameTag = "Head", ColorTag = new Color(0, 0, 1) });
		armor = new GameObject("enemy_armor");
		armor.transform.position = new Vector3(3, 0, 5);
		armor.AddComponent<MeshFilter>().sharedMesh = Quad();
		SmcHandler handler = enemy.AddComponent<SmcHandler>();
		handler.skinnedMeshColliders = new List<SkinnedMeshCollider> { body.AddComponent<SkinnedMeshCollider>() };
		handler.staticMeshColliders = new List<StaticMeshCollider> { armor.AddComponent<StaticMeshCollider>() };

		missionPoint = new GameObject("mission_point").AddComponent<MissionPoint>();
		missionPoint.transform.position = new Vector3(5, 0, 0);
		GameObject soldier = new GameObject("Soldier");
		soldier.AddComponent<NavMeshAgent>();
		Resources.Add("Prefabs/Soldier", soldier);
		new GameObject("sound").AddComponent<SoundPlayer>().soundName = "fx_hit1";
		new GameObject("reward_dialog_btn01").AddComponent<UIAnchor>();
		new GameObject("UISlyder").AddComponent<SlyderAdapter>();
		dialog = new GameObject("TipsDialog").AddComponent<TipsDialog>();
		videoAds = new GameObject("VideoAds").AddComponent<ShooterVideoAds>();
		Engine.Frame();
	}

	public static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>A 2 x 2 quad in the xy plane, facing -z, with uv (0, 0) at its lower left.</summary>
	private static Mesh Quad()
	{
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(1, 1, 0), new Vector3(-1, 1, 0) };
		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
		return mesh;
	}

	/// <summary>A shot along +z from (x, y, 0).</summary>
	public static AbsShooterHit Shoot(float x, float y)
	{
		AbsShooterHit hit;
		ShooterHitHelper.Raycast(new Ray(new Vector3(x, y, 0), new Vector3(0, 0, 1)), out hit);
		return hit;
	}
}
