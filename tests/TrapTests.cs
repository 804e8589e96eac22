/*
 * Exercises the scr_SpikeTrap and scr_ShootTrap prefabs from Resources against the avatar and a
 * nme_Grunt enemy, inside a combat room set as current. World resets the managers and parks the
 * avatar at Far, so a trap only reacts once the test moves something onto it. The tests cover
 * damage timing, the enemy buff delay, the shoot trap's burst, pooling and cooldown, levitation,
 * timed firing, and stopping on avatar death.
 */
using System.Collections.Generic;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class TrapTests
{
	/// <summary>
	/// Far from the traps placed at the origin and at z 10, so nothing triggers while the avatar
	/// stands here.
	/// </summary>
	static readonly Vector3 Far = new Vector3(50, 0, 50);
	scr_Avatar avatar;
	List<scr_Projectile> projectiles;

	// The avatar, away from every trap, in a room in combat.
	void World()
	{
		GameHost.Start();
		GameObject roomObject = new GameObject("Room");
		// The room stays inactive; it only needs to be current with a Combat config.
		roomObject.SetActive(false);
		scr_Room room = roomObject.AddComponent<scr_Room>();
		room.myConfig = new scr_RoomConfig(0) { roomType = roomTypeEnum.Combat };
		scr_GOList.Instance.currentActiveRoom = room;
		avatar = scr_GOList.Instance.avatar;
		avatar.transform.position = Far;
		projectiles = scr_GOList.Instance.projectiles;
	}

	static T Place<T>(string prefab, Vector3 position) where T : Component
	{
		// Instantiates the prefab by path and returns the requested component from its root
		// object.
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefab));
		go.transform.position = position;
		return go.GetComponent<T>();
	}

	static void NoErrors()
	{
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void SpikeTrapHurtsTheAvatarEveryFrameItStandsOnIt()
	{
		World();
		scr_SpikeTrap trap = Place<scr_SpikeTrap>("Traps/SpikeTrap", Vector3.zero);
		Animator animator = trap.GetComponent<Animator>();
		// 1.4 units from the centre still counts as on the trap: one health per step, 99 after one
		// step and 95 after five.
		avatar.transform.position = new Vector3(1.4f, 0, 0);
		Engine.Step();
		Assert.Equal(99, avatar.health);
		Engine.Step(4);
		Assert.Equal(95, avatar.health);
		Assert.True(trap.activeFX.activeSelf);
		Assert.True(animator.GetBool("Attack"));
		Assert.Equal(1.1f, GameObject.Find("FX_SpikeImpact(Clone)").transform.position.x, 3);

		// Once the avatar leaves, damage stops, and 60 steps later the active effect and the
		// Attack flag are off.
		avatar.transform.position = Far;
		Engine.Step(60);
		Assert.Equal(95, avatar.health);
		Assert.False(trap.activeFX.activeSelf);
		Assert.False(animator.GetBool("Attack"));
		NoErrors();
	}

	[Fact]
	public void SpikeTrapBuffsAnEnemyOnlyAfterTheDelayAndTheBuffHurts()
	{
		World();
		scr_SpikeTrap trap = Place<scr_SpikeTrap>("Traps/SpikeTrap", Vector3.zero);
		scr_NmeMain nme = Place<scr_NmeMain>("Nme/nme_Grunt", new Vector3(0.5f, 0, 0));
		// No buff after 20 steps, one by 30: an enemy must stay that long before the trap takes
		// it.
		Engine.Step(20);
		Assert.Null(nme.GetBuff("SpikeTrap"));
		Engine.Step(10);
		Assert.NotNull(nme.GetBuff("SpikeTrap"));
		Assert.Equal(10, nme.health);
		// The buff costs the enemy 2 health over the next 60 steps.
		Engine.Step(60);
		Assert.Equal(8, nme.health);
		Assert.True(trap.activeFX.activeSelf);

		nme.transform.position = Far;
		// Leaving removes the buff with no further damage.
		Engine.Step(60);
		Assert.Null(nme.GetBuff("SpikeTrap"));
		Assert.Equal(8, nme.health);
		Assert.False(trap.activeFX.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ShootTrapFiresItsBurstHitsTheAvatarThenWaitsTheCooldown()
	{
		World();
		scr_ShootTrap trap = Place<scr_ShootTrap>("Traps/ShootTrap", Vector3.zero);
		Engine.Step();
		// The warning effect shows on its own; the avatar at x 2 then draws the first shot on the
		// next step.
		Assert.NotNull(GameObject.Find("FX_ShootWarning(Clone)"));
		avatar.transform.position = new Vector3(2, 0, 0);
		Engine.Step();
		Assert.Single(projectiles);
		// Shots are listed in scr_GOList.projectiles with the trap as their owner.
		Assert.Same(trap.gameObject, projectiles[0].myOwner);
		Vector3 start = projectiles[0].tr.position;
		Engine.Step(15);
		Assert.Equal(2, projectiles.Count);
		// Fifteen steps later a second shot is out and the first has flown 2 units.
		Assert.Equal(2f, Vector3.Distance(start, projectiles[0].tr.position), 3);
		Engine.Step(20);
		// The turret has turned to the avatar: the third shot hits it and goes back to the pool.
		scr_Projectile third = projectiles[2];
		Engine.Step(15);
		// The hit costs the avatar 10; the third shot is disabled and dropped from the list, and
		// the warning is gone.
		Assert.Equal(90, avatar.health);
		Assert.Equal(2, projectiles.Count);
		Assert.False(third.gameObject.activeSelf);
		Assert.Null(GameObject.Find("FX_ShootWarning(Clone)"));
		// 55 steps after the burst the warning is back; 20 more and the same third projectile
		// object is reused.
		Engine.Step(55);
		Assert.NotNull(GameObject.Find("FX_ShootWarning(Clone)"));
		Assert.Equal(2, projectiles.Count);
		Engine.Step(20);
		Assert.Same(third, projectiles[2]);
		NoErrors();
	}

	[Fact]
	public void LevitatingAvatarIsIgnoredByBothTraps()
	{
		World();
		Place<scr_SpikeTrap>("Traps/SpikeTrap", Vector3.zero);
		Place<scr_ShootTrap>("Traps/ShootTrap", new Vector3(0, 0, 10));
		// With levitation Active, the spike trap deals no damage and the shoot trap never fires.
		avatar.passive.levitation.currentStatus = aptitudeStateEnum.Active;
		Engine.Step();
		avatar.transform.position = new Vector3(0.5f, 0, 0);
		Engine.Step(30);
		Assert.Equal(100, avatar.health);
		avatar.transform.position = new Vector3(0, 0, 9);
		Engine.Step(30);
		Assert.Empty(projectiles);
		NoErrors();
	}

	[Fact]
	public void EnemyLeavingDuringTheDelayIsNeverCounted()
	{
		World();
		scr_SpikeTrap trap = Place<scr_SpikeTrap>("Traps/SpikeTrap", Vector3.zero);
		scr_NmeMain nme = Place<scr_NmeMain>("Nme/nme_Grunt", new Vector3(0.5f, 0, 0));
		// Leaving after 12 steps, inside the delay, gives no buff, no damage and no effect.
		Engine.Step(12);
		nme.transform.position = Far;
		Engine.Step(60);
		Assert.Null(nme.GetBuff("SpikeTrap"));
		Assert.Equal(10, nme.health);
		Assert.False(trap.activeFX.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TimedShootTrapFiresWithNothingInIt()
	{
		World();
		scr_ShootTrap trap = Place<scr_ShootTrap>("Traps/ShootTrap", Vector3.zero);
		trap.timedActivation = true;
		// First delay 0.5 to 1 s, then the 2 s cooldown.
		Engine.Step(145);
		// Nothing by step 145; by step 185 a shot has been fired with no one in range.
		Assert.Empty(projectiles);
		Engine.Step(40);
		Assert.NotEmpty(projectiles);
		NoErrors();
	}

	[Fact]
	public void AvatarDeathStopsBothTrapsUntilReEnabled()
	{
		World();
		scr_SpikeTrap spike = Place<scr_SpikeTrap>("Traps/SpikeTrap", Vector3.zero);
		Place<scr_ShootTrap>("Traps/ShootTrap", new Vector3(0, 0, 10));
		Engine.Step();
		avatar.transform.position = new Vector3(0, 0, 9);
		Engine.Step();
		Assert.Single(projectiles);
		// 1000 damage kills the avatar: no more shots, the spike animator stops at speed 0 and its
		// idle effect hides.
		avatar.ReceiveDamage(1000, "Test", null, null);
		Engine.Step(60);
		Assert.Single(projectiles);
		Assert.Equal(0f, spike.GetComponent<Animator>().speed);
		Assert.False(spike.idleFX.activeSelf);

		// A new enemy on the stopped spike gets no buff; disabling and re-enabling the trap object
		// restarts it, and 30 steps later the buff is applied.
		scr_NmeMain nme = Place<scr_NmeMain>("Nme/nme_Grunt", new Vector3(0.5f, 0, 0));
		Engine.Step(60);
		Assert.Null(nme.GetBuff("SpikeTrap"));
		spike.gameObject.SetActive(false);
		Engine.Step();
		spike.gameObject.SetActive(true);
		Engine.Step(30);
		Assert.NotNull(nme.GetBuff("SpikeTrap"));
		NoErrors();
	}
}
