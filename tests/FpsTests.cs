/*
 * Drives the first-person scenes through scripted frames: each test builds the scripts it needs
 * with Make, wires their references by hand, advances time with Run, and checks state after fixed
 * numbers of 0.1 s frames. Player builds the GUI, controls and player for level 6 of scene2 and
 * starts the game. Sniper, Terrorist and Helper then place enemies and allies around that player.
 * Player must run before Terrorist, because Terrorist reads the player from the static gui field
 * that Player sets.
 */
using UnityEngine;
using Xunit;

public class FpsTests : World
{
	[Fact]
	public void IntroPlaysCameraFadesThenStartsGame()
	{
		Level("scene2", 6);
		startCamFtn intro = Make<startCamFtn>();
		intro.fpsScript = Make<FPSControls>();
		intro.fpsScript.enemies = new[] { new GameObject(), new GameObject() };
		intro.objTOShow = new[] { new GameObject("gun") };
		intro.objToHide = new[] { new GameObject("intro camera") };
		intro.objTOShow[0].SetActive(false);
		intro.fadeOutImg.SetActive(false);
		// Run(3.2f) is 32 frames, and the camera clip is playing by then. The fade image is up by
		// 5.8 s while the mode is still Intro. By 6.8 s the intro has handed over to play.
		Run(3.2f);
		Assert.True(intro.camAnim.IsPlaying(intro.cameraAnim.name));
		Run(2.6f);
		Assert.True(intro.fadeOutImg.activeSelf);
		Assert.Equal("Intro", FPSControls.gameMode);
		Run(1);
		Assert.True(intro.objTOShow[0].activeSelf && !intro.objToHide[0].activeSelf);
		// Enemies left comes out as 2, the length of the enemies array set above, with none killed
		// yet.
		Assert.Equal(("Play", 0, 2), (FPSControls.gameMode, FPSControls.noOfEnemyKilled, FPSControls.noOfEnemyLeft));
	}

	[Fact]
	public void IntroClipsPlayInTurnWalkingThenTurnToward76()
	{
		Level("scene2", 6);
		rotatePlayer player = Make<rotatePlayer>();
		startAnimFtn walker = Make<startAnimFtn>();
		walker.anim = new[] { new AnimationClip { name = "walk" }, new AnimationClip { name = "aim" } };
		walker.speed = 2;
		Run(0.5f);
		Assert.True(walker.itselfANim.IsPlaying("walk"));
		Assert.False(player.roratePla);
		// The walk clip ends within the next second: by 1.5 s aim plays and the player starts
		// rotating. The walker has stopped at z 2.2, which it still holds two seconds later.
		Run(1);
		Assert.True(walker.itselfANim.IsPlaying("aim") && player.roratePla);
		Assert.Equal(2.2f, walker.transform.position.z, 3);
		Run(2);
		Assert.Equal(2.2f, walker.transform.position.z, 3);
		// Both the walker and the player end up facing 76 degrees round y, to within one decimal
		// place.
		Assert.Equal(76, walker.transform.localEulerAngles.y, 1);
		Assert.Equal(76, player.transform.localEulerAngles.y, 1);
	}

	/// <summary>
	/// Set by Player and read by the other helpers and tests. Because it is static, it holds the
	/// GUI of the most recent Player call.
	/// </summary>
	static GUIManager gui;

	static FPSPlayer Player(int enemies)
	{
		gui = Gui("scene2", 6);
		gui.fpsControlScript = Make<FPSControls>();
		gui.fpsPlayerScript = Make<FPSPlayer>();
		gui.fpsPlayerScript.guiManager = gui;
		gui.fpsPlayerScript.gameObject.AddComponent<AudioSource>();
		// The sniper's shots land only on a player on layer 11 within range, as
		// SniperHitsOnlyInRangeOnThePlayersLayer checks.
		gui.fpsPlayerScript.gameObject.AddComponent<Collider>();
		gui.fpsPlayerScript.gameObject.layer = 11;
		// At z 8 the player is 8 from a sniper at the origin, inside the range of 10 that Sniper
		// sets.
		gui.fpsPlayerScript.transform.position = new Vector3(0, 0, 8);
		gui.gameOverPanel.SetActive(false);
		gui.levelClearPanel.SetActive(false);
		// The array's length sets the enemy total shown as the second number in texts such as "0 /
		// 3"; its slots stay null.
		gui.fpsControlScript.enemies = new GameObject[enemies];
		// One frame lets the scripts start before startGame is called.
		Run(0.1f);
		gui.fpsControlScript.startGame();
		return gui.fpsPlayerScript;
	}

	static sniperControl Sniper(FPSPlayer player)
	{
		sniperControl sniper = Make<sniperControl>();
		sniper.player = player.transform;
		sniper.playerScript = sniper.FPSPlayerScript = player;
		sniper.closedDistance = sniper.raycastRange = 10;
		Run(0.1f);
		return sniper;
	}

	[Fact]
	public void SniperShootsPlayerInRangeAndDiesOnSecondHit()
	{
		FPSPlayer player = Player(3);
		sniperControl sniper = Sniper(player);
		// Two seconds in range cost the player 10 health.
		Run(2);
		Assert.Equal(90, player.health);
		Assert.Equal("0 / 3", sniper.enemyLeft.text);
		// Two hits in the same frame pay 100 in all and leave the sniper standing. After 0.4 s a
		// third hit kills it and brings cash to 500.
		sniper.hitFtn(new Vector3());
		sniper.hitFtn(new Vector3());
		Assert.Equal(100, PlayerPrefs.GetInt("cash"));
		Assert.True(sniper.gameObject.activeSelf);
		Run(0.4f);
		sniper.hitFtn(new Vector3(1, 2, 3));
		Assert.Equal(500, PlayerPrefs.GetInt("cash"));
		Assert.False(sniper.gameObject.activeSelf);
		Assert.True(sniper.ragdoll.activeSelf);
		// The blood projector moves to the point passed to the killing hit.
		Assert.Equal(new Vector3(1, 2, 3), sniper.bloodProjector.position);
		Assert.Equal("1 / 3", sniper.enemyLeft.text);
		gui.bulletsLeftInGameplay.text = "12";
		// Pausing copies coins, kills and the gameplay bullet count into the pause texts. The
		// level clear panel stays hidden with two of three enemies left.
		Press(KeyCode.Escape);
		Assert.Equal(("500", "1", "12"), (gui.coins.text, gui.enemyKilled.text, gui.bulletsLeft.text));
		Assert.False(gui.levelClearPanel.activeSelf);
	}

	[Fact]
	public void SniperHitsOnlyInRangeOnThePlayersLayer()
	{
		FPSPlayer player = Player(1);
		// At z 12 the player is 12 from the sniper, past the range of 10. Later it comes within
		// range at z 6 but on layer 0, so health stays at 100 throughout.
		player.transform.position = new Vector3(0, 0, 12);
		Sniper(player);
		Run(2);
		player.transform.position = new Vector3(0, 0, 6);
		player.gameObject.layer = 0;
		Run(2);
		Assert.Equal(100, player.health);
	}

	[Fact]
	public void LastKillClearsLevelAndNoHealthEndsGame()
	{
		FPSPlayer player = Player(1);
		sniperControl sniper = Sniper(player);
		sniper.hitFtn(new Vector3());
		Run(0.4f);
		sniper.hitFtn(new Vector3());
		// With the only enemy dead, the level clear panel is up 2.1 s later.
		Run(2.1f);
		Assert.True(gui.levelClearPanel.activeSelf);
		player.ApplyDamage(96);
		Assert.True(gui.gameOverPanel.activeSelf);
		gui.gameOverPanel.SetActive(false);
		// Once game over has been shown, further damage does not show the panel again.
		player.ApplyDamage(5);
		Assert.False(gui.gameOverPanel.activeSelf);
	}

	static terroristControls Terrorist(float z, int layer)
	{
		terroristControls terrorist = Make<terroristControls>();
		terrorist.FPSPlayerScript = gui.fpsPlayerScript;
		terrorist.gameObject.AddComponent<Collider>();
		terrorist.gameObject.layer = layer;
		// Terrorists get the Opponent tag and a collider, and the caller picks the layer. Only
		// those on layer 8 take the helper's hits.
		terrorist.gameObject.tag = "Opponent";
		terrorist.transform.position = new Vector3(0, 0, z);
		return terrorist;
	}

	static helperControl Helper(params Transform[] enemies)
	{
		helperControl helper = Make<helperControl>();
		// The helper stands on its first target point, and the others lie at x 2 and x 4. Its x
		// therefore tells which point it has reached.
		helper.transform.position = helper.currentTarget.position = new Vector3(0, 0, 10);
		helper.targetPoints = new[] { helper.currentTarget, new GameObject("point").transform, new GameObject("last point").transform };
		helper.targetPoints[1].position = new Vector3(2, 0, 10);
		helper.targetPoints[2].position = new Vector3(4, 0, 10);
		helper.itself = helper.raycastPosition = helper.transform;
		helper.enemy = enemies;
		return helper;
	}

	[Fact]
	public void HelperWalksItsPointsAndShootsNearestEnemyInRange()
	{
		Player(1);
		terroristControls near = Terrorist(6, 8), far = Terrorist(-30, 8);
		helperControl helper = Helper(far.transform, near.transform);
		Run(0.3f);
		// After 0.3 s only the near terrorist, 4 from the helper, has lost health, dropping from 1
		// to 0.75. The far one, 40 away, is untouched.
		Assert.Equal((0.75f, 1f), (near.health, far.health));
		Assert.True(helper.itselfAnim.IsPlaying(helper.fireAnim.name) && helper.muzzleEffect.activeSelf);
		Run(9.5f);
		// By 9.8 s the near terrorist is dead and hidden, and the count reads one killed of one.
		// The helper has walked on to the point at x 2.
		Assert.Equal(0, near.health);
		Assert.False(near.gameObject.activeSelf);
		Assert.Equal("1 / 1", near.enemyLeft.text);
		Assert.Equal(2, helper.transform.position.x, 3);
		// Moving the dead terrorist away leaves no enemy in range, so the helper goes on to the
		// last point and stops firing.
		near.transform.position = new Vector3(0, 0, -30);
		Run(1.5f);
		Assert.Equal(4, helper.transform.position.x, 3);
		Assert.False(helper.itselfAudio.isPlaying || helper.muzzleEffect.activeSelf);
	}

	[Fact]
	public void HelperDoesNotHitBeyondItsRayOrOffLayerEight()
	{
		Player(1);
		// At z 3.5 the terrorist is 6.5 from the helper. The fire animation plays, but no hit
		// lands, unlike the hit at distance 4 in the test above.
		terroristControls beyondRay = Terrorist(3.5f, 8), offLayer = Terrorist(16, 0);
		helperControl helper = Helper(beyondRay.transform);
		Run(1);
		Assert.True(helper.itselfAnim.IsPlaying(helper.fireAnim.name));
		// The second helper moves to z 20, 4 from a terrorist at z 16 that is off layer 8, so that
		// terrorist is not hit either.
		Helper(offLayer.transform).transform.position = new Vector3(0, 0, 20);
		Run(1);
		Assert.Equal((1f, 1f), (beyondRay.health, offLayer.health));
	}

	[Fact]
	public void AllyWalksItsWayShootsWhenCheckingAndDiesAfterItsHits()
	{
		FPSPlayer player = Player(1);
		sniperControl sniper = Sniper(player);
		sniper.transform.position = new Vector3(0, 0, 6);
		sniper.gameObject.AddComponent<Collider>();
		sniper.gameObject.layer = 8;
		sniper.gameObject.tag = "Opponent";
		helperScript ally = Make<helperScript>();
		ally.totalHealth = 2;
		ally.player = player.transform;
		ally.itself = ally.raycastPosition = ally.transform;
		ally.enemy = new[] { sniper.transform };
		// The ally walks by hoMove toward one waypoint at z 10 at speed 5, which is 0.5 per frame.
		ally.homoveScript = ally.gameObject.AddComponent<hoMove>();
		ally.homoveScript.waypoints = new[] { new GameObject("stairs").transform };
		ally.homoveScript.waypoints[0].position = new Vector3(0, 0, 10);
		ally.homoveScript.speed = 5;
		Run(0.1f);
		ally.startToMoveFtn();
		Run(1);
		ally.stopMoveFtn();
		Run(1);
		// One second of walking from z 0 covers 5, and the second spent stopped adds nothing. One
		// more second reaches the waypoint.
		Assert.Equal(5, ally.transform.position.z, 3);
		ally.startToMoveFtn();
		Run(1);
		Assert.Equal(new Vector3(0, 0, 10), ally.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("cash"));
		// Cash stays 0 until checkForEnemy is set. Within 0.2 s the ally then hits the sniper, 4
		// away on layer 8, which pays 100.
		ally.checkForEnemy = true;
		Run(0.2f);
		Assert.Equal(100, PlayerPrefs.GetInt("cash"));
		sniper.transform.position = new Vector3(0, 0, -30);
		Run(0.1f);
		// With the sniper moved 40 away, both the ally and the sniper stop firing.
		Assert.False(ally.itselfAudio.isPlaying || sniper.itselfAudio.isPlaying);
		ally.hitFtn(new Vector3());
		// One hit against a totalHealth of 2 leaves half the health bar.
		Assert.Equal(0.5f, ally.healthBar.fillAmount);
		Assert.True(ally.itselfAnim.IsPlaying(ally.shoulderHit.name) && ally.bloodEffect.activeSelf);
		Run(0.4f);
		// The second hit, 0.4 s later, kills the ally: it hides, its ragdoll shows in its place
		// and its health bar is hidden.
		ally.hitFtn(new Vector3());
		Assert.False(ally.gameObject.activeSelf);
		Assert.True(ally.ragdoll.activeSelf && !ally.healthBarObj.activeSelf);
	}

	[Fact]
	public void TriggersDuckTheHostageAndPlayTheSoldiersSound()
	{
		hostageControls hostage = Make<hostageControls>();
		paratroopersSoundsinMenu sounds = Make<paratroopersSoundsinMenu>();
		Run(0.1f);
		Collider soldier = new GameObject("soldier2").AddComponent<Collider>();
		soldier.gameObject.AddComponent<AudioSource>();
		// SendMessage calls each script's OnTriggerEnter with the collider of the object named
		// soldier2, as a physics contact would.
		hostage.gameObject.SendMessage("OnTriggerEnter", soldier);
		sounds.gameObject.SendMessage("OnTriggerEnter", soldier);
		Assert.True(hostage.itselAnim.IsPlaying(hostage.hostageDown.name));
		// The duck clip plays at speed 4.
		Assert.Equal(4, hostage.itselAnim[hostage.hostageDown.name].speed);
		Assert.True(soldier.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TextWrapsAt25CharactersALine()
	{
		setTextMeshSas sign = Make<setTextMeshSas>();
		sign.text = "Rescue the hostages before the terrorists reach the roof";
		Run(0.1f);
		sign.setPos();
		// Words are kept whole. "Rescue the hostages before" would be 26 characters, so the first
		// line breaks after "hostages". "before the terrorists reach" would be 27, so the next
		// line breaks after "terrorists".
		Assert.Equal("Rescue the hostages\nbefore the terrorists\nreach the roof", sign.textMesh.text);
	}
}
