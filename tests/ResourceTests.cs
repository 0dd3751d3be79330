/*
 * Plays a resource run in which the player pays for primary shots from its haul of BLUE. An enemy
 * hit by damage drops a pickup that is collected back into that haul.
 */
using System.IO;
using AppContext = System.AppContext;

using UnityEngine;
using Xunit;

public class ResourceTests : World
{
	static readonly string Scenes = Path.Combine(AppContext.BaseDirectory, "Scenes", "Ships");

	[Fact]
	public void ShotsArePaidFromTheHaulAndAHitEnemyDropsWhatItProduced()
	{
		PrefabFile.LoadIntoScene(Path.Combine(Scenes, "ResourceRun.json"));
		Frames(1);
		ResourceOwner player = GameObject.Find("player").GetComponent<ResourceOwner>();
		int lost = 0;
		ResourcePickup picked = null;
		player.OnResourceLost += owner => lost++;
		player.OnResourcePickup += (owner, pickup) => picked = pickup;
		player.AddResource(new ResourcePacket(ResourceTypes.BLUE, 25));

		WeaponUser user = player.GetComponent<WeaponUser>();
		for (int i = 0; i < 3; i++) user.UseWeaponSlot(WeaponSlots.PRIMARY);
		// From 25 BLUE the asserts expect two paid shots of 10 each, leaving 5; the third is
		// refused and the weapon can no longer fire.
		Assert.Equal(5, player.ResourceHaul.GetResource(ResourceTypes.BLUE));
		Assert.Equal(2, lost);
		Assert.False(user.CanActivate(WeaponSlots.PRIMARY));

		GameObject enemy = GameObject.Find("enemy");
		Object.FindObjectOfType<DamageFunctionality>().ApplyDamage(enemy);
		Frames(2);

		Assert.True(enemy == null);
		Assert.Equal(5, picked.Packet.Amount);
		// The pickup of 5 brings the haul from 5 to 10, and no pickup is left in the scene.
		Assert.Equal(10, player.ResourceHaul.GetResource(ResourceTypes.BLUE));
		Assert.Null(Object.FindObjectOfType<ResourcePickup>());
	}
}
