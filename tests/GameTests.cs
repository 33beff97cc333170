/*
 * xUnit tests drive the game through the Play base class. xUnit builds a new instance for each
 * test, so every test seeds the engine's random numbers, enters the game and then gives text
 * commands to Run: frames to advance, swipes and touches, clicks on named methods, and show to
 * print the screen. Each test then checks component fields and the text Run returns. The helpers
 * reuse the README's swipes, move pickups onto the blob, and search for seeds so that the next
 * Random.value falls on a chosen side of 0.2, which the ad tests use to get either a video ad or
 * the ads screen. Saved values such as the wallet, highscores and skins go through their managers
 * before a restart reloads the scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GameTests : Play
{
	readonly LevelManagerController level;
	readonly PlayerController player;
	readonly InstantiationController builder;

	public GameTests()
	{
		// The seed is set before the game starts, so every Random draw the level makes, such as
		// the wall heights, repeats on each run.
		UnityEngine.Random.InitState(3);
		level = ToGame();
		player = Find<PlayerController>();
		builder = Find<InstantiationController>();
	}

	Vector3 Blob => player.transform.position;
	Vector3 Camera => level.mainCamera.transform.position;

	/// <summary>The README's climbing swipe: up and to the right, the way the blob went to its wall.</summary>
	const string Climb = "swipe 800 200 1031 817";

	/// <summary>The README's first swipe, from the first wall, where the blob clings, to the next wall.</summary>
	void SwipeToNextWall()
	{
		// The blob must be clinging before the swipe. The assert stops the test here if twenty
		// frames did not bring it to the first wall.
		Run("frames 20");
		Assert.True(player.onWall);
		// The swipe moves 540 pixels right and 380 up, the same motion as the touch test below.
		Run("swipe 800 400 1340 780");
	}

	/// <summary>Moves a pickup that the level builder just placed onto the blob.</summary>
	void DropOnBlob(GameObject pickup)
	{
		// The pool must already have switched the pickup on, because moving it does not activate
		// it.
		Assert.True(pickup.activeSelf);
		pickup.transform.position = Blob;
		// One frame lets the physics step see the new overlap and send the Enter message.
		Run("frames 1");
	}

	[Fact]
	public void TheLevelIsBuiltAheadFromPoolsAndLeftObjectsAreSwitchedOffAndReused()
	{
		float[] heights = level.Wall.Take(3).Select(w => w.transform.position.y).ToArray();
		// The first three walls stand 6 units apart, starting at x 4.
		Assert.Equal(new[] { 4f, 10f, 16f }, level.Wall.Take(3).Select(w => w.transform.position.x));
		Assert.All(heights, y => Assert.Contains(y, new[] { -2f, -4f, -6f, -8f }));
		// With seed 3, the second wall dips below the first and the third rises above the second.
		Assert.True(heights[1] < heights[0] && heights[2] > heights[1]);
		// Each pool starts at its instance point: backgrounds match it in x, and top pieces match
		// it in full position.
		Assert.Equal(builder.instancePoint.transform.position.x, builder.background[0].transform.position.x);
		Assert.Equal(builder.instancePointTop.transform.position, builder.Top[0].transform.position);

		level.score = 200;
		GameObject firstWall = level.Wall[0];
		float placed = 16;
		bool moving = false, off = false, reused = false, coin = false;
		// The loop ends once a moving wall, a coin and a reused first wall have all been seen,
		// with 4000 frames as the limit.
		for (int frame = 0; frame < 4000 && !(moving && reused && coin); frame++)
		{
			Run("frames 1");
			// The instance point stays 12 units ahead of the camera, compared to two decimal
			// places.
			Assert.Equal(builder.instancePoint.transform.position.x, Camera.x + 12, 2);
			if (builder.lastInstance.x > placed)
			{
				// Each newly placed wall lies 6 to 6.1 units past the last one, so after the wall
				// at 16 the next lands between 22 and 22.1.
				Assert.InRange(builder.lastInstance.x - placed, 6, 6.1f);
				placed = builder.lastInstance.x;
			}
			moving |= level.MovingWall.Any(w => w.activeSelf);
			coin |= builder.Collectible.Any(c => c.activeSelf);
			off |= !firstWall.activeSelf;
			// This counts as reused only after the first wall was seen switched off, so it means
			// the same object came back.
			reused |= off && firstWall.activeSelf;
			// No active wall lags more than 12.1 units behind the camera; walls left behind are
			// switched off.
			Assert.All(level.Wall.Where(w => w.activeSelf), w => Assert.True(w.transform.position.x >= Camera.x - 12.1f));
		}
		Assert.True(moving && reused && coin);
	}

	[Fact]
	public void ASwipeFromAWallReachesTheNextWhichShakesTheCameraTakesTheSkinAndLetsTheBlobSlideOff()
	{
		ScreenShake shake = level.mainCamera.GetComponent<ScreenShake>();
		SwipeToNextWall();
		Assert.False(player.onWall);
		for (int frame = 0; frame < 60 && !player.onWall; frame++) Run("frames 1");
		// The camera shakes toward the right after the blob hits the next wall.
		Assert.True(shake.right);
		Assert.True(shake.shakeDuration > 0);
		Run("frames 1");
		// One frame later, the camera's local x equals the shake amount.
		Assert.Equal(shake.shakeAmount, shake.camTransform.localPosition.x);
		WallReset wall = level.Wall[0].GetComponent<WallReset>();
		Assert.True(wall.falling);
		Assert.Contains("Pink wall", new[] { wall.topSprite, wall.bottomSprite }.Select(s => s.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Contains(player.hitWallSound, player.myAudioSource.played);

		// This waits, for at most 300 frames, until the blob slides below the bottom of the wall
		// it clung to.
		for (int frame = 0; frame < 300 && Blob.y >= wall.bottom.transform.position.y; frame++) Run("frames 1");
		Run("frames 1");
		// Set by the slide-off in Update, then one frame of gravity.
		Assert.Equal(5, player.myRigidbody.velocity.x);
		// The expected value reads as a gravity scale of 1.5 and a frame of 1/60 s: -2.5 - 14.715
		// / 60 = -2.74525, checked to three decimals.
		Assert.Equal(-2.5f - 1.5f * 9.81f / 60, player.myRigidbody.velocity.y, 3);
	}

	[Fact]
	public void ATouchBegunInTheAirAndEndedOnTheWallLaunchesTheBlobFromWhereItBegan()
	{
		Input.SetTouch(TouchPhase.Began, new Vector2(800, 400));
		Run("frames 1");
		Assert.False(player.onWall);
		// The touch stays held while the blob falls onto the wall, for up to 60 frames.
		for (int frame = 0; frame < 60 && !player.onWall; frame++) Run("frames 1");
		Input.SetTouch(TouchPhase.Ended, new Vector2(1340, 780));
		Run("frames 1");
		// 540 pixels right is 5 units, at 1.4 times the swipe's length a second.
		Assert.Equal(7, player.myRigidbody.velocity.x, 3);
		// The velocity points up because the release lies 380 pixels above where the touch began.
		Assert.True(player.myRigidbody.velocity.y > 0);
	}

	[Fact]
	public void SwipesAloneClimbEachWallAndCarryTheBlobOverItsTopOntoTheNextWall()
	{
		SwipeToNextWall();
		// Forty-five frames after the swipe, the blob has taken the wall's point.
		Run("frames 45");
		Assert.Equal(1, level.score);
		Vector3 before = Blob;
		Run(Climb);
		// A swipe the same way keeps the blob on its wall: it keeps only the part along the wall.
		Assert.True(player.onWall);
		// Clinging keeps the blob's x unchanged through the climb.
		Assert.Equal(before.x, Blob.x);
		Assert.True(player.myRigidbody.velocity.y > 7 && player.myRigidbody.velocity.x == 0);

		// Run takes several commands in order, so each pass swipes and then waits 17 frames.
		for (int swipe = 0; swipe < 15; swipe++) Run(Climb, "frames 17");
		Assert.Contains("  Score: Score : 3", Run("show"));
		// The blob ends 0.4 to 0.5 units left of the third wall, clinging to it after two more
		// points.
		Assert.InRange(level.Wall[2].transform.position.x - Blob.x, 0.4f, 0.5f);
		Assert.True(player.onWall);
	}

	[Fact]
	public void APointScoresTimesTheBonusAndTheCameraSpeedsUpWithTheScore()
	{
		Assert.Contains("  Score: Score : 0", Run("frames 10", "show"));
		// The camera does not move before the first point.
		Assert.Equal(0, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);
		SwipeToNextWall();
		Run("frames 40");
		Assert.Equal(1, level.score);
		Assert.Equal(1, GameCounter.instance.score);
		Assert.False(level.Wall[0].GetComponent<WallReset>().point.gameObject.activeSelf);
		Assert.Contains("  Score: Score : 1", Run("show"));
		// The first point starts the camera at 1.5 units a second.
		Assert.Equal(1.5f, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);

		// A running bonus countdown makes the next point count double.
		level.scoreBonusCountdown = 11;
		Run("frames 1");
		// After Reset the wall's point counts again; with the bonus it adds 2, taking the score
		// from 1 to 3.
		level.Wall[0].GetComponent<WallReset>().Reset();
		Run("frames 2");
		Assert.Equal(3, level.score);

		// Each score is applied for one frame, after which the speed is read: 10 gives 1.75, 50
		// gives 2.75 and 60 gives 3.
		foreach ((int score, float speed) in new[] { (10, 1.75f), (50, 2.75f), (60, 3f) })
		{
			level.score = score;
			Run("frames 1");
			Assert.Equal(speed, level.unInstancePoint.GetComponent<Rigidbody2D>().velocity.x);
		}
	}

	[Fact]
	public void ACoinAddsToTheRunAndTheRunsCoinsGoToTheWallet()
	{
		// The saved wallet of 4 is what the restarted run starts from.
		Wallet.UpdateWallet(4);
		Run("click LevelManagerController Restart test", "frames 2");
		LevelManagerController restarted = Find<LevelManagerController>();
		InstantiationController levelBuilder = Find<InstantiationController>();
		levelBuilder.PoolingCollectible();
		GameObject coin = levelBuilder.Collectible[0];
		coin.transform.position = Find<PlayerController>().transform.position;
		Run("frames 1");
		Assert.False(coin.activeSelf);
		// The run starts from the saved 4, and the coin makes it 5.
		Assert.Equal(5, restarted.wallet);
		Assert.Contains("  Coins: 5", Run("frames 1", "show"));

		// Death writes the run's wallet field back as the saved value, here 5.
		restarted.killPlayer();
		Assert.Equal(5, Wallet.LoadWallet());
	}

	[Fact]
	public void PerksSlowTheLevelMakeTheBlobStickyAndDoubleTheScoreForAWhile()
	{
		level.score = 1;
		builder.PoolingPerkSlowMo();
		DropOnBlob(builder.PerkSlowMo[0]);
		builder.PoolingPerkStick();
		DropOnBlob(builder.PerkStick[0]);
		builder.PoolingPerkDoubleScore();
		DropOnBlob(builder.PerkDoubleScore[0]);
		string shown = Run("frames 1", "show");
		// The perks are listed in the order they were picked up.
		Assert.Contains("  Perk: slow motion\n  Perk: stick\n  Perk: double score", shown.Replace("\r", ""));
		Assert.Contains("  Multiplier: X2", shown);
		Assert.Equal(2, level.bonusMultiplier);
		// Slow motion halves the camera's speed, from 1.5 to 0.75.
		Assert.Equal(0.75f, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);
		Assert.All(new[] { level.instancePoint, level.instancePointTop, level.instancePointBottom, level.unInstancePoint }, p => Assert.True(p.slowMoPerk));
		Assert.All(level.MovingWall, w => Assert.True(w.GetComponent<MovingWall>().slowMoPerk));
		Assert.Equal(player.stick, player.myRigidbody.sharedMaterial);

		// 537 frames after the perks were taken, slow motion and stick are still on.
		Run("frames 536");
		Assert.True(player.slowMoPerk && player.stickPerk);
		// Within six more frames both end and the camera returns to 1.5, while double score keeps
		// going.
		Run("frames 6");
		Assert.False(level.slowMoMini.activeSelf || level.stickBonusMini.activeSelf);
		Assert.True(level.scoreBonusMini.activeSelf);
		Assert.False(level.mainCamera.GetComponent<CameraController>().slowMoPerk || player.slowMoPerk || player.stickPerk);
		Assert.Equal(1.5f, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);

		// Double score outlasts the others and ends within the next 120 frames, clearing the X2
		// text.
		Run("frames 120");
		Assert.Equal("", level.multiplicator.text);
		Assert.False(level.scoreBonusMini.activeSelf);
		Assert.Equal(1, level.bonusMultiplier);
	}

	[Fact]
	public void ATouchedWallLetsItsTrapFallAndTheTrapEndsTheRun()
	{
		// A trap as the level builder places one: 0.7 left of a wall, above the face where the blob clings.
		GameObject wall = level.Wall[0];
		FallingTrap trap = builder.FallingTrap[0].GetComponent<FallingTrap>();
		// Reset comes first, then the wall is assigned and the trap placed, so the trap starts
		// clean on this wall.
		trap.Reset();
		trap.wall = wall;
		trap.transform.position = new Vector3(wall.transform.position.x - 0.7f, 4);
		Run("frames 10");
		// The trap stays put while its wall is untouched.
		Assert.Equal(4, trap.transform.position.y);

		SwipeToNextWall();
		Run("frames 45");
		Assert.True(wall.GetComponent<WallReset>().falling);
		Assert.True(trap.transform.position.y < 4);
		Assert.False(level.dead);

		// The blob climbs the wall into the falling trap.
		for (int swipe = 0; swipe < 5 && !level.dead; swipe++) Run(Climb, "frames 17");
		Assert.True(level.dead);
		Assert.False(player.gameObject.activeSelf);
		Assert.Contains(trap.deathSound, trap.myAudioSource.played);
	}

	[Fact]
	public void ABlobOffScreenEndsTheRunWhenTheCountdownRunsOutAndTheRunIsSaved()
	{
		Wallet.UpdateWallet(7);
		HighscoreManager.UpdateHighscore(new ScorePair(9));
		level.score = 5;
		level.wallet = 2;
		// This waits for the camera to leave the idle blob out of view.
		for (int frame = 0; frame < 600 && !level.isInvisible; frame++) Run("frames 1");
		Assert.True(level.slider.gameObject.activeSelf);
		Assert.Contains("  Countdown: 3", Run("frames 1", "show"));

		// The blob stays alive for 171 frames after the countdown shows 3, with the slider near
		// empty, and dies within ten more frames. This fits three seconds at 60 frames a second.
		Run("frames 170");
		Assert.False(level.dead);
		Assert.InRange(level.slider.value, 0.01f, 0.1f);
		string shown = Run("frames 10", "show");
		Assert.True(level.dead);
		// Best stays 9 because the run's 5 is lower.
		Assert.Contains("End 0.00 0.00\n  Score: 5\n  Best: 9", shown.Replace("\r", ""));
		Assert.DoesNotContain("In game", shown);
		Assert.Equal(5, HighscoreManager.LoadHighscore().getRank(2).getScore());
		// The saved wallet is replaced by the run's 2, not added to the earlier 7.
		Assert.Equal(2, Wallet.LoadWallet());
	}

	[Fact]
	public void ABlobBackInViewStopsTheCountdown()
	{
		for (int frame = 0; frame < 600 && !level.isInvisible; frame++) Run("frames 1");
		// This goes 150 frames into the countdown, short of its end.
		Run("frames 150");
		player.transform.position = new Vector3(Camera.x, 0);
		// Two frames let the visibility check see the blob back in view and stop the countdown.
		Run("frames 2");
		Assert.False(level.isInvisible);
		Assert.False(level.slider.gameObject.activeSelf);
		// 150 + 2 + 60 frames passes the point where the countdown would have ended, yet the run
		// goes on.
		Run("frames 60");
		Assert.False(level.dead);
	}

	[Fact]
	public void TheArrowFollowsTheBlobInsideTheScreenLimitsAndTheEdgeMarkerSitsAtTheTop()
	{
		Vector3 before = Blob;
		Run("frames 1");
		Assert.Equal(before, Find<ArrowController>().transform.position);
		player.transform.position = new Vector3(20, -30);
		Run("frames 1");
		// A blob far below and to the right pins the arrow at camera x + 8.4 and y -4.5; the
		// opposite corner mirrors this.
		Assert.Equal(new Vector3(Camera.x + 8.4f, -4.5f), Find<ArrowController>().transform.position);
		player.transform.position = new Vector3(-20, 30);
		Run("frames 1");
		Assert.Equal(new Vector3(Camera.x - 8.4f, 4.5f), Find<ArrowController>().transform.position);
		// The edge marker sits at half the screen height, in screen units.
		Assert.Equal(new Vector3(0, Screen.height / 2), Find<ScreenLimitation>().transform.position);
	}

	[Fact]
	public void TheAimArcRunsFromTheBlobTowardThePointer()
	{
		Run("frames 30");
		foreach (float x in new[] { 1800f, 100f })
		{
			// A swipe of zero length holds the pointer at x, y 900 while show prints the arc.
			string[] shown = Run(FormattableString.Invariant($"swipe {x} 900 {x} 900"), "show").Split('\n');
			// Where show printed each dot: its last two words.
			Vector2[] dots = Enumerable.Range(0, 5).Select(i => shown.First(line => line.StartsWith("Arc dot " + i + " ")).Trim().Split(' ')[^2..])
				.Select(xy => new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture))).ToArray();
			Assert.Equal(Blob.x, dots[0].x, 1);
			for (int i = 1; i < dots.Length; i++)
			{
				// The dots move right for the pointer at 1800 and left for the one at 100, and
				// always rise.
				Assert.True(x > 960 ? dots[i].x > dots[i - 1].x : dots[i].x < dots[i - 1].x);
				Assert.True(dots[i].y > dots[i - 1].y);
			}
		}
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGoesOn()
	{
		Run("frames 5");
		string shown = Run("click LevelManagerController PauseLevel", "frames 30", "show");
		Vector3 paused = Blob;
		// A time scale of 0 freezes the blob, as the position check below confirms.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Pause menu", shown);
		Assert.DoesNotContain("In game", shown);
		Run("frames 30");
		Assert.Equal(paused, Blob);

		// The same PauseLevel click resumes the game.
		shown = Run("click LevelManagerController PauseLevel", "frames 5", "show");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Pause menu", shown);
		Assert.NotEqual(paused, Blob);
	}

	[Fact]
	public void PauseSettingsToggleMusicAndSoundAndGoBack()
	{
		string shown = Run("click LevelManagerController PauseLevel", "click LevelManagerController PauseToSettings", "frames 1", "show");
		Assert.Contains("Settings 0.00 0.00\n  Music: on\n  Sound: on", shown.Replace("\r", ""));
		shown = Run("click LevelManagerController Sound", "frames 1", "show");
		Assert.Contains("  Sound: off", shown);
		// Switching sound off saves the effects setting as 0.
		Assert.Equal(0, PlayerData.getEffects());

		shown = Run("click LevelManagerController SettingToPause", "frames 1", "show");
		Assert.Contains("Pause menu", shown);
		Assert.DoesNotContain("Settings", shown);
	}

	/// <summary>Seeds the engine's random numbers so that the next Random.value falls as asked.</summary>
	static void NextRandom(Func<float, bool> wanted)
	{
		// This tries seeds 1, 2, … until a first draw passes, then reseeds with that seed so the
		// game's next Random.value repeats the draw. For example, were seed 1 to give 0.7 with v >
		// 0.2 wanted, seed 1 would be set again and the game would next draw 0.7.
		int seed = 0;
		do UnityEngine.Random.InitState(++seed); while (!wanted(UnityEngine.Random.value));
		UnityEngine.Random.InitState(seed);
	}

	[Fact]
	public void RestartPlaysAgainOrGoesToTheMenuWithAnAdEveryFewGames()
	{
		Run("click LevelManagerController Restart test", "frames 2");
		// The restart counts as the second game played.
		Assert.Equal("test", Scene);
		Assert.Equal(2, GameCounter.instance.gamePlayed);
		Assert.NotNull(Root("Music"));

		// Three games played and a score of 10, with a draw above 0.2, lead to a video ad on the
		// way to the menu, and the game counter resets.
		GameCounter.instance.gamePlayed = 3;
		GameCounter.instance.score = 10;
		NextRandom(v => v > 0.2f);
		Assert.Contains("Ad shown: video", Run("click LevelManagerController Restart Menu", "frames 1"));
		Assert.Equal("Menu", Scene);
		Assert.Equal(0, GameCounter.instance.gamePlayed);

		Run("click MenuManager LoadScene test", "frames 2");
		(GameCounter.instance.gamePlayed, GameCounter.instance.score) = (3, 10);
		// A draw of 0.2 or less keeps the test scene and shows the ads screen instead; disableAds
		// then goes on to the menu.
		NextRandom(v => v <= 0.2f);
		string shown = Run("click LevelManagerController Restart Menu", "frames 1", "show");
		Assert.Equal("test", Scene);
		Assert.Contains("Ads screen", shown);
		Run("click LevelManagerController disableAds", "frames 1");
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void AGameStartedAfterEnoughGamesOpensWithAnAdOrTheAdsScreen()
	{
		(GameCounter.instance.gamePlayed, GameCounter.instance.score) = (4, 10);
		NextRandom(v => v > 0.2f);
		Assert.Contains("Ad shown: video", Run("click LevelManagerController Restart test", "frames 2"));

		(GameCounter.instance.gamePlayed, GameCounter.instance.score) = (4, 10);
		NextRandom(v => v <= 0.2f);
		string shown = Run("click LevelManagerController Restart test", "frames 2", "show");
		Assert.Contains("Ads screen", shown);
		// The ads screen holds time at 0 until it is dismissed.
		Assert.Equal(0, Time.timeScale);
		shown = Run("click LevelManagerController disableAds", "frames 1", "show");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("In game", shown);
		Assert.Equal("test", Scene);

		// Once no-ads is owned, the same draw brings no ad.
		PlayerData.changeToNoAds();
		(GameCounter.instance.gamePlayed, GameCounter.instance.score) = (4, 10);
		NextRandom(v => v > 0.2f);
		Assert.DoesNotContain("Ad shown", Run("click LevelManagerController Restart test", "frames 2"));
	}

	[Fact]
	public void AnAdGivesOneExtraLifeBackOnTheNearestWall()
	{
		// A score of 1 sends the extra life to the nearest wall rather than the first one.
		level.score = 1;
		level.killPlayer();
		Run("frames 1");
		Assert.Contains("Ad shown: rewardedVideo", Run("click AdsManager displayAdsExtraLife", "frames 1"));
		Assert.True(player.gameObject.activeSelf);
		Assert.False(level.dead || level.restartAd);
		GameObject nearest = level.Wall.Concat(level.MovingWall).OrderBy(w => Mathf.Abs(w.transform.position.x - Camera.x)).First();
		WallReset wall = nearest.GetComponent<WallReset>();
		// The respawn used is the wall's top one when it lies below y 3, otherwise the bottom one;
		// x is compared after rounding to whole units.
		GameObject respawn = wall.topRespawn.transform.position.y < 3 ? wall.topRespawn : wall.bottomRespawn;
		Assert.Equal(respawn.transform.position.x, Blob.x, 0);
		// Once used, the free-life button turns grey.
		Assert.Equal(Scenes.grey, level.freeLife.colors.normalColor);

		// A second death in the same run gets no ad and no return.
		level.killPlayer();
		Assert.DoesNotContain("Ad shown", Run("click AdsManager displayAdsExtraLife", "frames 1"));
		Assert.False(player.gameObject.activeSelf);
	}

	[Fact]
	public void WithNoAdsBoughtTheExtraLifeIsFreeAndBeforeAnyScoreItIsOnTheFirstWall()
	{
		PlayerData.changeToNoAds();
		level.killPlayer();
		Assert.DoesNotContain("Ad shown", Run("click AdsManager displayAdsExtraLife", "frames 1"));
		Assert.True(player.gameObject.activeSelf);
		// The blob sits one frame's move left of the first wall's respawn: 5 units a second over
		// 1/60 s is about 0.083, checked to three decimals.
		Assert.Equal(level.firstWallRespawn.transform.position.x - 5f / 60, Blob.x, 3);
	}

	[Fact]
	public void TheSelectedSkinDressesTheBlobTheCoinsAndTheWalls()
	{
		SkinList skins = PlayerSkinManager.LoadSkins();
		// Unlocking and selecting are each saved with UpdateSkins, so the reloaded scene reads
		// skin 2 as both owned and chosen.
		skins.wardrobe[2].unlock();
		PlayerSkinManager.UpdateSkins(skins.wardrobe[2], 2);
		skins.wardrobe[2].select();
		PlayerSkinManager.UpdateSkins(skins.wardrobe[2], 2);
		Run("click LevelManagerController Restart test", "frames 2");

		Assert.Equal("Orange blob", Find<PlayerController>().myAnimator.runtimeAnimatorController.name);
		InstantiationController levelBuilder = Find<InstantiationController>();
		levelBuilder.PoolingCollectible();
		Assert.Equal("Orange coin", levelBuilder.Collectible[0].GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal("Orange wall", Find<LevelManagerController>().Wall[0].GetComponent<WallReset>().WallTop.touchWallSprite.name);
	}

	[Fact]
	public void PurchasesFromTheAdsScreenAnswerUnpaidAndOwnedOnesAreGreyed()
	{
		// The ads canvas is switched on before its purchase buttons are clicked.
		level.canvasAds.gameObject.SetActive(true);
		string printed = Run("click IAPModal No_ads", "click IAPModal Prenium_game", "frames 1");
		// The store answers each product by its id with a failure.
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'disable_ads'", printed);
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'unlock_all'", printed);
		Assert.NotEqual(Scenes.grey, level.noAds.colors.normalColor);

		// Calling ProcessPurchase directly imitates a paid no-ads purchase, which greys only the
		// no-ads button.
		Find<IAPManager>().ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(IAPManager.no_ads, ProductType.NonConsumable))));
		Run("frames 1");
		Assert.Equal(Scenes.grey, level.noAds.colors.normalColor);
		Assert.NotEqual(Scenes.grey, level.unlockAll.colors.normalColor);
	}
}
