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
		UnityEngine.Random.InitState(3);
		level = ToGame();
		player = Find<PlayerController>();
		builder = Find<InstantiationController>();
	}

	Vector3 Blob => player.transform.position;
	Vector3 Camera => level.mainCamera.transform.position;

	/// <summary>Jumps from where the blob clings to the middle of the pool's wall i.</summary>
	void JumpTo(int i)
	{
		Run("frames 20");
		Assert.True(player.onWall);
		Vector3 wall = level.Wall[i].transform.position;
		SwipeTo(new Vector3(wall.x - 0.45f, wall.y + 5));
		Run("frames 36");
	}

	/// <summary>Moves a pickup that the level builder just placed onto the blob.</summary>
	void DropOnBlob(GameObject pickup)
	{
		Assert.True(pickup.activeSelf);
		pickup.transform.position = Blob;
		Run("frames 1");
	}

	[Fact]
	public void TheLevelIsBuiltAheadFromPoolsAndLeftObjectsAreSwitchedOffAndReused()
	{
		float[] heights = level.Wall.Take(3).Select(w => w.transform.position.y).ToArray();
		Assert.Equal(new[] { 4f, 10f, 16f }, level.Wall.Take(3).Select(w => w.transform.position.x));
		Assert.All(heights, y => Assert.Contains(y, new[] { -2f, -4f, -6f, -8f }));
		Assert.True(heights[1] < heights[0] && heights[2] > heights[1]);
		Assert.Equal(builder.instancePoint.transform.position.x, builder.background[0].transform.position.x);
		Assert.Equal(builder.instancePointTop.transform.position, builder.Top[0].transform.position);

		level.score = 200;
		GameObject firstWall = level.Wall[0];
		float placed = 16;
		bool moving = false, off = false, reused = false, coin = false;
		for (int frame = 0; frame < 4000 && !(moving && reused && coin); frame++)
		{
			Run("frames 1");
			Assert.Equal(builder.instancePoint.transform.position.x, Camera.x + 12, 2);
			if (builder.lastInstance.x > placed)
			{
				Assert.InRange(builder.lastInstance.x - placed, 6, 6.1f);
				placed = builder.lastInstance.x;
			}
			moving |= level.MovingWall.Any(w => w.activeSelf);
			coin |= builder.Collectible.Any(c => c.activeSelf);
			off |= !firstWall.activeSelf;
			reused |= off && firstWall.activeSelf;
			Assert.All(level.Wall.Where(w => w.activeSelf), w => Assert.True(w.transform.position.x >= Camera.x - 12.1f));
		}
		Assert.True(moving && reused && coin);
	}

	[Fact]
	public void ASwipeFromAWallReachesTheNextWhichShakesTheCameraTakesTheSkinAndLetsTheBlobSlideOff()
	{
		ScreenShake shake = level.mainCamera.GetComponent<ScreenShake>();
		Run("frames 20");
		Vector3 target = level.Wall[0].transform.position;
		SwipeTo(new Vector3(target.x - 0.45f, target.y + 5));
		Assert.False(player.onWall);
		for (int frame = 0; frame < 60 && !player.onWall; frame++) Run("frames 1");
		Assert.True(shake.right);
		Assert.True(shake.shakeDuration > 0);
		Run("frames 1");
		Assert.Equal(shake.shakeAmount, shake.camTransform.localPosition.x);
		WallReset wall = level.Wall[0].GetComponent<WallReset>();
		Assert.True(wall.falling);
		Assert.Contains("Pink wall", new[] { wall.topSprite, wall.bottomSprite }.Select(s => s.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Contains(player.hitWallSound, player.myAudioSource.played);

		for (int frame = 0; frame < 300 && Blob.y >= wall.bottom.transform.position.y; frame++) Run("frames 1");
		Run("frames 1");
		// Set by the slide-off in Update, then one frame of gravity.
		Assert.Equal(5, player.myRigidbody.velocity.x);
		Assert.Equal(-2.5f - 9.81f / 60, player.myRigidbody.velocity.y, 3);
	}

	[Fact]
	public void APointScoresTimesTheBonusAndTheCameraSpeedsUpWithTheScore()
	{
		Assert.Contains("  Score: Score : 0", Run("frames 10", "show"));
		Assert.Equal(0, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);
		JumpTo(0);
		Assert.Equal(1, level.score);
		Assert.Equal(1, GameCounter.instance.score);
		Assert.False(level.Wall[0].GetComponent<WallReset>().point.gameObject.activeSelf);
		Assert.Contains("  Score: Score : 1", Run("show"));
		Assert.Equal(1.5f, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);

		level.scoreBonusCountdown = 11;
		Run("frames 1");
		level.Wall[0].GetComponent<WallReset>().Reset();
		Run("frames 2");
		Assert.Equal(3, level.score);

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
		Wallet.UpdateWallet(4);
		Run("click LevelManagerController Restart test", "frames 2");
		LevelManagerController restarted = Find<LevelManagerController>();
		InstantiationController levelBuilder = Find<InstantiationController>();
		levelBuilder.PoolingCollectible();
		GameObject coin = levelBuilder.Collectible[0];
		coin.transform.position = Find<PlayerController>().transform.position;
		Run("frames 1");
		Assert.False(coin.activeSelf);
		Assert.Equal(5, restarted.wallet);
		Assert.Contains("  Coins: 5", Run("frames 1", "show"));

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
		Assert.Contains("  Perk: slow motion\n  Perk: stick\n  Perk: double score", shown.Replace("\r", ""));
		Assert.Contains("  Multiplier: X2", shown);
		Assert.Equal(2, level.bonusMultiplier);
		Assert.Equal(0.75f, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);
		Assert.All(new[] { level.instancePoint, level.instancePointTop, level.instancePointBottom, level.unInstancePoint }, p => Assert.True(p.slowMoPerk));
		Assert.All(level.MovingWall, w => Assert.True(w.GetComponent<MovingWall>().slowMoPerk));
		Assert.Equal(player.stick, player.myRigidbody.sharedMaterial);

		Run("frames 536");
		Assert.True(player.slowMoPerk && player.stickPerk);
		Run("frames 6");
		Assert.False(level.slowMoMini.activeSelf || level.stickBonusMini.activeSelf);
		Assert.True(level.scoreBonusMini.activeSelf);
		Assert.False(level.mainCamera.GetComponent<CameraController>().slowMoPerk || player.slowMoPerk || player.stickPerk);
		Assert.Equal(1.5f, level.mainCamera.GetComponent<Rigidbody2D>().velocity.x);

		Run("frames 120");
		Assert.Equal("", level.multiplicator.text);
		Assert.False(level.scoreBonusMini.activeSelf);
		Assert.Equal(1, level.bonusMultiplier);
	}
}
