/*
 * Checks the free-fall scene, scene1. It covers how the level number places the player, altitude
 * marker, clouds, enemies and target arrow, and how the stored game status sets up the stage. It
 * also covers falling, the altitude text and the following camera, and how passing the finish line
 * shifts the track pieces forward. Stage and Tracks each load a level, make the manager and fix
 * the state it starts from before time runs.
 */
using UnityEngine;
using Xunit;

public class FreeFallTests : World
{
	[Fact]
	public void LevelPlacesPlayerAltitudeCloudsEnemiesAndArrow()
	{
		Level("scene1", 3);
		levelHeightManager heights = Make<levelHeightManager>();
		heights.cloud.position = new Vector3(4, 0, 2);
		Run(0.1f);
		// At level 3 the fall start is lifted to 150 and the altitude marker to 1500. The cloud
		// keeps its x and z and sits 5 below the fall start, at 145.
		Assert.Equal((150f, 1500f), (heights.freeFall.position.y, heights.altitide.position.y));
		Assert.Equal(new Vector3(4, 145, 2), heights.cloud.position);
		Level("scene1", 8);
		enemyManager enemies = Make<enemyManager>();
		enemies.enemy = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject() };
		enemyIndicatorManager indicator = Make<enemyIndicatorManager>();
		indicator.arrowScript = Make<arrowIndic>();
		indicator.level8.position = new Vector3(10, 0, 0);
		foreach (GameObject enemy in enemies.enemy) enemy.SetActive(false);
		Run(0.2f);
		// Of four hidden enemies, only the third is shown at level 8.
		Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(enemies.enemy, e => e.activeSelf));
		Assert.Same(indicator.level8, indicator.arrowScript.target);
		// The arrow targets the level8 point at x 10, so from the origin it turns to face +x, 90
		// degrees round y.
		Assert.Equal(90, indicator.arrowScript.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void OtherLevelsKeepTheScenesPlaces()
	{
		Level("scene1", 2);
		levelHeightManager heights = Make<levelHeightManager>();
		heights.freeFall.position = new Vector3(0, 70, 0);
		Run(0.1f);
		// At level 2 the fall start and altitude keep their positions, 70 and 0. The cloud still
		// goes 5 below the fall start, to 65.
		Assert.Equal((70f, 0f, 65f), (heights.freeFall.position.y, heights.altitide.position.y, heights.cloud.position.y));
	}

	static gameStatusManager Stage(int status)
	{
		Level("scene1", 1);
		// The static status is set before the manager is made, so it is in place when the manager
		// starts on the next frame.
		playerFreeFallControls.gameStatus = status;
		gameStatusManager stage = Make<gameStatusManager>();
		stage.playerFreeFallScript = Make<playerFreeFallControls>();
		stage.altitudeCalculatorScript = Make<altitudeCalculator>();
		// These are switched off first, so each test sees only what the status turns on.
		foreach (GameObject g in new[] { stage.freeFall, stage.inPlane, stage.altitudeCal, stage.env, stage.playerFreeFallScript.parachute }) g.SetActive(false);
		return stage;
	}

	[Fact]
	public void GameStatusSetsUpTheStage()
	{
		gameStatusManager stage = Stage(0);
		Run(0.1f);
		Assert.True(stage.inPlane.activeSelf && !stage.freeFall.activeSelf);
		Assert.False(altitudeCalculator.startMeasure);
		stage = Stage(1);
		Run(0.1f);
		Assert.True(stage.freeFall.activeSelf && stage.altitudeCal.activeSelf && !stage.inPlane.activeSelf);
		Assert.True(altitudeCalculator.startMeasure);
		stage = Stage(2);
		stage.freeFall.transform.position = new Vector3(5, 900, 7);
		stage.altitudeCalculatorScript.parachuteCamPoint.position = new Vector3(1, 2, 3);
		stage.freeFall.AddComponent<fallDownScript>();
		Run(0.1f);
		// Status 2 brings the fall start down to y 100, keeping x and z. It shows the environment,
		// hides the plane, clouds and enemies, sets the camera's clip planes to 0.3 and 500, moves
		// the altitude camera to the parachute point and opens the parachute.
		Assert.Equal(new Vector3(5, 100, 7), stage.freeFall.transform.position);
		Assert.True(stage.freeFall.activeSelf && stage.env.activeSelf && !stage.inPlane.activeSelf && !stage.clouds.activeSelf && !stage.enemy.activeSelf);
		Assert.Equal((500f, 0.3f), (stage.cam.farClipPlane, stage.cam.nearClipPlane));
		Assert.Equal(new Vector3(1, 2, 3), stage.altitudeCalculatorScript.cam.position);
		Assert.True(stage.playerFreeFallScript.parachute.activeSelf);
		Assert.True(fallDownScript.startMovingForward);
	}

	[Fact]
	public void PlayerFallsShowsAltitudeAndGlidesOnceParachuteOpens()
	{
		Level("scene1", 1);
		fallDownScript fall = Make<fallDownScript>();
		fall.fallingSpeed = 20;
		fall.movingSpeed = 4;
		fall.transform.position = new Vector3(0, 100, 0);
		altitudeCalculator altitude = Make<altitudeCalculator>();
		altitude.player = fall.transform;
		playerFreeFallControls player = Make<playerFreeFallControls>();
		Run(1);
		// At fallingSpeed 20, one second of frames takes the player from 100 to 80, and the
		// altitude text shows that height as "80 m".
		Assert.Equal(new Vector3(0, 80, 0), fall.transform.position);
		Assert.Equal("80 m", altitude.altitudeText.text);
		player.openingParachuteFtn();
		Run(1);
		// After the parachute opens, the fall goes on at the same rate, to 60, and forward motion
		// starts. z ends between 3 and 4, short of the 4 that movingSpeed 4 over a full second
		// would give.
		Assert.Equal(60, fall.transform.position.y, 3);
		Assert.InRange(fall.transform.position.z, 3, 4);
	}

	[Fact]
	public void CameraStaysBehindAndAboveAndComesCloserWhenSightIsBlocked()
	{
		camFollow cam = Make<camFollow>();
		cam.target.position = new Vector3(0, 50, 0);
		Run(3);
		Vector3 head = new Vector3(0, 53, 0);
		// After 3 s the camera faces 270 round y and stands 5 from a point 3 above the target. It
		// sits above that point, on the +x side.
		Assert.Equal(0, cam.transform.eulerAngles.y - 270, 1);
		Assert.Equal(5, Vector3.Distance(cam.transform.position, head), 2);
		Assert.True(cam.transform.position.y > head.y && cam.transform.position.x > 4);
		GameObject wall = new GameObject("wall") { layer = 9 };
		wall.AddComponent<Collider>();
		wall.transform.position = head + (cam.transform.position - head) * 0.5f;
		cam.lineOfSightMask = 1 << 9;
		Run(0.1f);
		// A layer 9 wall stands halfway along those 5, 2.5 from the point, and the mask is set to
		// layer 9. The camera then comes in to about 2 from the point, in front of the wall.
		Assert.Equal(2, Vector3.Distance(cam.transform.position, head), 1);
	}

	static envoirnmentManager Tracks(int level)
	{
		Level("scene1", level);
		envoirnmentManager env = Make<envoirnmentManager>();
		env.forestScene.SetActive(false);
		Run(0.1f);
		return env;
	}

	[Fact]
	public void PassingTheFinishLineMovesTracksThenPlacesLevelClear()
	{
		envoirnmentManager env = Tracks(5);
		// At level 5 the finish line starts at local (60, 30, 221), and the forest is shown while
		// both tracks are hidden.
		Assert.Equal(new Vector3(60, 30, 221), env.TimeFinishLine.transform.localPosition);
		Assert.True(env.forestScene.activeSelf && !env.Track[0].activeSelf && !env.Track[1].activeSelf);
		for (int move = 1; move <= 3; move++)
		{
			// Each pass puts the player 1 past the finish line and waits 2.1 s for the move.
			env.player.position = new Vector3(0, 0, env.TimeFinishLine.transform.position.z + 1);
			Run(2.1f);
		}
		// After three moves the tracks end 528 apart. The level clear object is 528 beyond the
		// second track, at 1925, and the finish line is 500 beyond that, at 2425.
		Assert.Equal((869f, 1397f), (env.Track[0].transform.localPosition.z, env.Track[1].transform.localPosition.z));
		Assert.Equal(1925f, env.levelClearObj.transform.localPosition.z);
		Assert.Equal(2425f, env.TimeFinishLine.transform.localPosition.z);
	}

	[Fact]
	public void LevelSetsTheNumberOfTrackMoves()
	{
		// Track moves needed at each level, from level 1 to level 10.
		int[] moves = { 1, 1, 2, 1, 3, 1, 4, 1, 4, 1 };
		for (int level = 1; level <= 10; level++)
		{
			envoirnmentManager env = Tracks(level);
			Assert.Equal(level == 3 || level == 5, env.forestScene.activeSelf);
			env.levelClearObj.transform.localPosition = new Vector3();
			for (int move = 1; move <= moves[level - 1]; move++)
			{
				Assert.Equal(0f, env.levelClearObj.transform.localPosition.z);
				// Each move is triggered by a collider on an object named levelTag.
				env.gameObject.SendMessage("OnTriggerEnter", new GameObject("levelTag").AddComponent<Collider>());
				Run(2.1f);
			}
			// The level clear object stays at 0 until the last move, then lands at 341 plus 528
			// per move. For example, level 7 with 4 moves gives 341 + 2112 = 2453.
			Assert.Equal(341f + 528 * moves[level - 1], env.levelClearObj.transform.localPosition.z);
		}
	}
}
