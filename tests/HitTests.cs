/*
 * Checks how ShooterHitHelper turns a ray or a sphere into hits on the demo scene: which object
 * wins, which hit type comes back, where the hit lands, and how BackgroundItem reacts to a hit
 * message. Each test starts on the fresh scene that SceneTest builds, so moving or destroying
 * scene objects here affects only that test.
 */
using UnityEngine;
using Jalrinor.Shooter.Messages;
using Xunit;

public class HitTests : SceneTest
{
	[Fact]
	public void ShotAtTheWallHitsItWhereTheRayMeetsIt()
	{
		// Nothing stands in front of the wall on this line, so the result is a plain raycast hit
		// on the wall's face at z 9.5.
		AbsShooterHit hit = DemoScene.Shoot(6, 0);

		Assert.IsType<ShooterRaycastHit>(hit);
		Assert.Same(scene.wall, hit.gameObject);
		Assert.Equal(new Vector3(6, 0, 9.5f), hit.point);
	}

	[Fact]
	public void AFirstHitOutsideTheEnemyAndPlayerLayersWinsAtOnce()
	{
		// The cover box at z 2 stands in front of the enemy at z 5, so the cover is returned ahead
		// of the enemy.
		GameObject cover = DemoScene.Box("cover", new Vector3(0, 0, 2), new Vector3(4, 4, 0.2f));

		Assert.Same(cover, DemoScene.Shoot(0, 0.5f).gameObject);
	}

	[Fact]
	public void ShotAtTheEnemyGivesTheRegionUnderTheHitUntilTheBoneMovesAway()
	{
		// Both shots pass through the enemy at z 5, and half a unit above or below its centre they
		// land in different texture regions.
		ShooterSkinnedMeshHit head = Assert.IsType<ShooterSkinnedMeshHit>(DemoScene.Shoot(0, 0.5f));
		ShooterSkinnedMeshHit body = Assert.IsType<ShooterSkinnedMeshHit>(DemoScene.Shoot(0, -0.5f));
		Assert.Equal("Head", head.hitTag);
		Assert.Equal(new Vector3(0, 0.5f, 5), head.point);
		Assert.Equal("Body", body.hitTag);

		// With the bone lifted to y 5, the same shot must no longer give a skinned-mesh hit.
		scene.bone.transform.position = new Vector3(0, 5, 5);

		Assert.IsNotType<ShooterSkinnedMeshHit>(DemoScene.Shoot(0, 0.5f));

		// With the bone moved to z -2, the shot passes on and reaches the wall.
		scene.bone.transform.position = new Vector3(0, 0, -2);

		Assert.Same(scene.wall, DemoScene.Shoot(0, 0.5f).gameObject);
	}

	[Fact]
	public void RegionIsTheNearestColourToTheBlendAtABorder()
	{
		// These coordinates sit 0.05 below and above v 0.5, so each must resolve to the region
		// whose colour is nearer the blended texel.
		TextureMap map = GameObject.Find("enemy_body").GetComponent<TextureMap>();

		Assert.Equal("Body", map.FindRegionByTextureCoordinate(new Vector2(0.5f, 0.45f)));
		Assert.Equal("Head", map.FindRegionByTextureCoordinate(new Vector2(0.5f, 0.55f)));
	}

	[Fact]
	public void ShotThroughTheEnemysBoxMissingItsMeshesGoesOnBehindIt()
	{
		// At x -3 the ray crosses the enemy's collider but none of its meshes, so the hit goes on
		// to the wall.
		AbsShooterHit hit = DemoScene.Shoot(-3, 0);
		Assert.IsType<ShooterRaycastHit>(hit);
		Assert.Same(scene.wall, hit.gameObject);

		Object.Destroy(scene.wall);

		// Once the wall is gone, nothing lies behind the enemy, and Raycast returns false rather
		// than the enemy's box.
		Assert.False(ShooterHitHelper.Raycast(new Ray(new Vector3(-3, 0, 0), new Vector3(0, 0, 1)), out hit));
	}

	[Fact]
	public void StaticMeshAwayFromTheOriginIsHitWhereTheRayMeetsIt()
	{
		// The armour sits away from the origin, so the hit point must be in world space: (3, 0.5,
		// 5).
		ShooterStaticMeshHit hit = Assert.IsType<ShooterStaticMeshHit>(DemoScene.Shoot(3, 0.5f));

		Assert.Same(scene.armor, hit.gameObject);
		Assert.Equal(new Vector3(3, 0.5f, 5), hit.point);

		// Moving the armour to z -2 takes it off the ray, so the shot reaches the wall.
		scene.armor.transform.position = new Vector3(3, 0, -2);

		Assert.Same(scene.wall, DemoScene.Shoot(3, 0.5f).gameObject);
	}

	[Fact]
	public void OverlapSphereGivesEachColliderInTheRadiusOnTheMask()
	{
		// Radius 5 around the enemy's centre reaches two colliders, and radius 1 reaches only one.
		Assert.Equal(2, ShooterHitHelper.OverlapSphere(new Vector3(0, 0, 5), 5).Length);
		Assert.Single(ShooterHitHelper.OverlapSphere(new Vector3(0, 0, 5), 1));

		// The mask keeps only the layer named "Enermy", which leaves the enemy alone.
		AbsShooterHit[] hits = ShooterHitHelper.OverlapSphere(new Vector3(0, 0, 5), 5, 1 << LayerMask.NameToLayer("Enermy"));

		Assert.Same(scene.enemy, Assert.Single(hits).gameObject);
	}

	[Fact]
	public void HittedMessagePlacesTheEffectAndSoundThenRunsTheBaseHandler()
	{
		BackgroundItem item = scene.wall.GetComponent<BackgroundItem>();
		AbsShooterHit hit = DemoScene.Shoot(6, 0);

		// A None message must leave no impact effect and no one-shot audio, but it still reaches
		// the base handler's log.
		string other = Output(() => item.Handle(item, ShooterMessageHelper.OnMessage(MessageType.None, item, hit), item, hit));
		Assert.Null(GameObject.Find("WFXM_BImpactSoftBodyHole(Clone)"));
		Assert.Null(GameObject.Find("One shot audio"));
		Assert.Contains("wall handled None", other);

		// Hitted places the impact effect at the hit point, facing along the normal, and plays
		// fx_hit1 at that point.
		string hitted = Output(() => item.Handle(item, ShooterMessageHelper.OnMessage(MessageType.Hitted, item, hit), item, hit));
		Transform effect = GameObject.Find("WFXM_BImpactSoftBodyHole(Clone)").transform;
		Assert.Equal(hit.point, effect.position);
		Assert.Equal(hit.normal, effect.forward);
		AudioSource sound = GameObject.Find("One shot audio").GetComponent<AudioSource>();
		Assert.Equal("fx_hit1", sound.clip.name);
		Assert.Equal(hit.point, sound.transform.position);
		Assert.Contains("wall handled Hitted", hitted);

		// After five frames, the effect must have removed itself.
		Engine.Frame(5);
		Assert.Null(GameObject.Find("WFXM_BImpactSoftBodyHole(Clone)"));
	}
}
