/*
 * Main builds DemoScene first, because its constructor clears the scene, adds the objects and runs
 * the frame that starts their behaviours. Every later step reads that scene: ray and sphere hits,
 * a Hitted message to the wall, a spawn, and then the rewarded video calls in the activity's
 * order.
 */
using System;
using UnityEngine;
using Jalrinor.Shooter.Messages;
using Jalrinor.Cs;

/// <summary>
/// Builds the demo scene and uses each job once, printing what it returned.
/// </summary>
public static class Program
{
	private static void Print(string shot, AbsShooterHit hit)
	{
		ShooterSkinnedMeshHit skinned = hit as ShooterSkinnedMeshHit;
		// hit is null on a miss. skinned is null for every other hit type, and then no region is
		// printed.
		Console.WriteLine(shot + ": " + (hit == null ? "no hit" : hit.GetType().Name + " on " + hit.gameObject.name + " at " + hit.point + (skinned == null ? "" : ", region " + skinned.hitTag)));
	}

	public static void Main()
	{
		Console.WriteLine("== frame starts the behaviours");
		DemoScene scene = new DemoScene();

		Console.WriteLine("== shots");
		// The wall spans x -10..10 with its near face at z = 9.5, and the enemy's box spans x
		// -4..4, so a shot at x = 6 meets only the wall.
		Print("at the wall", DemoScene.Shoot(6, 0));
		Print("at the enemy's head", DemoScene.Shoot(0, 0.5f));
		Print("at the enemy's body", DemoScene.Shoot(0, -0.5f));
		Print("at the enemy's static armor", DemoScene.Shoot(3, 0));
		// x = -3 is inside the enemy's box, but it misses both quads, which cover x -1..1 and
		// 2..4.
		Print("through the enemy's box, missing its meshes", DemoScene.Shoot(-3, 0));

		Console.WriteLine("== area hits");
		foreach (AbsShooterHit hit in ShooterHitHelper.OverlapSphere(new Vector3(0, 0, 5), 5))
			Console.WriteLine("radius 5 around the enemy: " + hit.gameObject.name);
		// This is the layer number NameToLayer gave "Enermy" in DemoScene. The wall stays on layer
		// 0, so this mask leaves it out.
		foreach (AbsShooterHit hit in ShooterHitHelper.OverlapSphere(new Vector3(0, 0, 5), 5, 1 << LayerMask.NameToLayer("Enermy")))
			Console.WriteLine("radius 5, Enermy layer only: " + hit.gameObject.name);

		Console.WriteLine("== Hitted message to the wall");
		AbsShooterHit wallHit = DemoScene.Shoot(6, 0);
		BackgroundItem item = scene.wall.GetComponent<BackgroundItem>();
		item.Handle(item, ShooterMessageHelper.OnMessage(MessageType.Hitted, item, wallHit), item, wallHit);
		// A delayed Destroy only marks an object, and no later frame runs, so a clone destroyed
		// with a delay can still be found here.
		Console.WriteLine("effect at " + GameObject.Find("WFXM_BImpactSoftBodyHole(Clone)").transform.position);

		Console.WriteLine("== spawn at the mission point");
		Console.WriteLine("mission points on the terrain: " + SingletonScript<MissionTerrain>.Instance.missionPoints.Count);
		GameObject spawned = scene.missionPoint.Spawn("Prefabs/Soldier");
		Console.WriteLine(spawned.name + " at " + spawned.transform.position + ", agent enabled: " + spawned.GetComponent<NavMeshAgent>().enabled);

		Console.WriteLine("== rewarded video (the example plays the activity's part)");
		scene.videoAds.VideoReady();
		scene.videoAds.ShowVideo(ShooterVideoAds.TYPE_ENERGY);
		scene.videoAds.Reward();
		TipsDialog.Message message = (TipsDialog.Message)SingletonScript<ShooterUIManager>.Instance.currentMessage;
		Console.WriteLine("dialog " + SingletonScript<ShooterUIManager>.Instance.currentStateName + ": " + message.title + " " + message.text + " " + message.icon);
		scene.dialog.OnButton();
		Console.WriteLine("after COLLECT, state: '" + SingletonScript<ShooterUIManager>.Instance.currentStateName + "'");
		Console.WriteLine("energy: " + ShooterData.Instance.GetItemInfo(ShooterVideoAds.ID_ENERGY).count + ", energy videos today: " + scene.videoAds.GetCurrentCount(ShooterVideoAds.TYPE_ENERGY));
		scene.videoAds.ShowVideo(ShooterVideoAds.TYPE_ENERGY);
	}
}
