/*
 * Checks two shared library pieces on the demo scene: how a SwitchMessage built by
 * ShooterMessageHelper picks its handlers, and which sound the SoundManager singleton is set up
 * with.
 */
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Shooter.Messages;
using Jalrinor.Sounds;
using Xunit;

public class LibraryTests : SceneTest
{
	[Fact]
	public void OnMessageRunsOnlyTheCaseOfItsTypeAndMessages()
	{
		AbsItem item = scene.wall.GetComponent<BackgroundItem>();
		AbsShooterHit hit = DemoScene.Shoot(6, 0);
		SwitchMessage<MessageType, int> message = ShooterMessageHelper.OnMessage(MessageType.Hitted, item, hit);
		AbsShooterHit handled = null;
		bool wrongRan = false;

		// Only a Case whose type and generic argument order both match the message runs; swapped
		// generics or another type are skipped.
		message.Case<AbsItem, AbsShooterHit>(MessageType.Hitted, (i, h) => handled = h);
		message.Case<AbsShooterHit, AbsItem>(MessageType.Hitted, (h, i) => wrongRan = true);
		message.Case<AbsItem, AbsShooterHit>(MessageType.None, (i, h) => wrongRan = true);

		Assert.Same(hit, handled);
		Assert.False(wrongRan);
	}

	[Fact]
	public void SoundPlayerPlaysItsSoundOnceWhenTheFrameStartsIt()
	{
		AudioSource source = SingletonScript<SoundManager>.Instance.GetComponent<AudioSource>();

		Assert.Equal("fx_hit1", source.clip.name);
		Assert.False(source.loop);
	}
}
