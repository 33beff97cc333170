/*
 * Builds the playable scene: a camera, four follow points, a level manager wired to its canvases,
 * a builder holding pools of walls, coins, perks, traps and backdrops, and the blob with its aim
 * dots and arrow. Coins, perks, traps and spare walls are made switched off at x = -100, while
 * backdrops wait there switched on. The level manager and the builder are given the very same wall
 * arrays and colour array, so each sees any change the other makes to their elements. Perks are
 * wired by field name to the same points and camera controller that the level manager holds. Only
 * the first wall is made switched on, in place, and without a scoring trigger.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>WallColor's sprite fields, by skin index.</summary>
	static readonly string[] wallSprites = { "PinkSprite", "RedSprite", "OrangeSprite", "JauneMat", "YellowSprite", "CGreenSprite", "GreenSprite", "Turquoise", "LightBlueSprite", "BlueSprite", "lightPurple", "PinkFlashy", "VioletSprite", "GreySprite", "GhostSprite" };

	/// <summary>Colectible's animation fields, by skin index.</summary>
	static readonly string[] coinAnimations = { "PinkAnim", "RedAnim", "OrangeAnim", "JauneMatAnim", "YellowAnim", "CGreenAnim", "GreenAnim", "TurquoiseAnim", "LightBlueAnim", "BlueAnim", "LightPurpleAnim", "PinkFlashAnim", "VioletAnim", "GrayAnim", "GhostAnim" };

	/// <summary>Where pooled objects wait, switched off, until the level places them.</summary>
	const float Away = -100;

	/// <summary>A wall's top and bottom ends, above and below its root.</summary>
	const float Top = 6, Bottom = -9;

	/// <summary>
	/// The game. The camera and the instance points move together; walls are 6 apart, their root at
	/// heights -2 to -8, their top 6 above it and inside the view, and they reach far below the view,
	/// so that a blob carried over one wall's top comes down on the next wall's left face.
	/// </summary>
	static void Game()
	{
		GameObject cameraObject = Make("Main camera");
		Camera camera = MainCamera(cameraObject);
		CameraController cameraController = cameraObject.AddComponent<CameraController>();
		// A gravity scale of 0 gives the camera a body that does not fall.
		Body(cameraObject, 0);
		// The shake moves a view holder under the camera, so the camera's own motion isn't undone.
		cameraObject.AddComponent<ScreenShake>().camTransform = Make("View", parent: cameraObject).transform;

		// Each point is a root object at a fixed offset from the camera's start, with a weightless
		// body and its own CameraController; only the uninstance point gets a tag, "unInstance".
		CameraController Point(string name, float x, float y, string tag = "Untagged")
		{
			GameObject point = Make(name, x, y, tag: tag);
			Body(point, 0);
			return point.AddComponent<CameraController>();
		}
		CameraController instancePoint = Point("Instance point", 12, 0);
		CameraController instancePointTop = Point("Instance point top", 12, 5.5f);
		CameraController instancePointBottom = Point("Instance point bottom", 12, -5.5f);
		CameraController unInstancePoint = Point("Uninstance point", -12, 0, "unInstance");

		LevelManagerController level = Make("Level manager").AddComponent<LevelManagerController>();
		(level.mainCamera, level.instancePoint, level.instancePointTop, level.instancePointBottom, level.unInstancePoint) =
			(cameraObject, instancePoint, instancePointTop, instancePointBottom, unInstancePoint);
		level.countdownLength = 3;
		level.newColor = grey;
		// Two colours, grey then white; the builder's colorsGradient below is given this same
		// array, not a copy.
		level.colors = new[] { grey, new Color(1, 1, 1) };

		GameObject inGame = Make("In game");
		level.canvasInGame = inGame.AddComponent<Canvas>();
		level.ScoreText = Label("Score", inGame);
		level.moneyText = Label("Coins", inGame);
		level.multiplicator = Label("Multiplier", inGame);
		level.slowMoMini = Label("Perk", inGame, "slow motion").gameObject;
		level.stickBonusMini = Label("Perk", inGame, "stick").gameObject;
		level.scoreBonusMini = Label("Perk", inGame, "double score").gameObject;
		// The slider's object starts switched off, so the countdown label made under it is
		// inactive in the hierarchy until the slider is switched on.
		level.slider = Make("Off screen", parent: inGame, active: false).AddComponent<Slider>();
		level.AlarmeCountdown = Label("Countdown", level.slider.gameObject);

		// The end, ads and settings canvases all start switched off; only the in-game canvas is
		// live at load.
		GameObject end = Make("End", active: false);
		level.canvasEnd = end.AddComponent<Canvas>();
		level.scoreEnd = Label("Score", end);
		level.highScore = Label("Best", end);
		level.freeLife = MakeButton("Free life", end);

		GameObject ads = Make("Ads screen", active: false);
		level.canvasAds = ads.AddComponent<Canvas>();
		ads.AddComponent<IAPModal>();
		level.noAds = MakeButton("No ads", ads);
		level.unlockAll = MakeButton("Unlock all", ads);

		GameObject settings = Make("Settings", active: false);
		level.canvasSettings = settings.AddComponent<Canvas>();
		level.musicOn = Label("Music", settings, "on").gameObject;
		// Only the on labels start active; each off label starts hidden.
		level.musicOff = Label("Music", settings, "off", false).gameObject;
		level.soundOn = Label("Sound", settings, "on").gameObject;
		level.soundOff = Label("Sound", settings, "off", false).gameObject;
		level.PauseMenu = Make("Pause menu", active: false);

		// Fifteen sprites, one per skin in skin order, named like "Pink wall"; every half starts
		// on the one shared grey sprite.
		Sprite[] touched = Placeholders(" wall", name => new Sprite(name));
		Sprite normal = new Sprite("grey wall");
		GameObject Wall(string name, float x, float y, bool moving, bool pooled = true)
		{
			// Pooled walls start switched off; a wall made with pooled false is live at once.
			GameObject root = Make(name, x, y, active: !pooled);
			WallReset wall = root.AddComponent<WallReset>();
			wall.normalSprite = normal;
			WallColor Half(string half, float side)
			{
				// Each half is centred 1.5 below the root and is 15 tall, so it spans from 9 below
				// to 6 above; with the root at -4 that is -13 to 2. The halves sit 0.1 either side
				// of x, together 0.4 wide and solid.
				GameObject part = Make(half, x + side, y + (Top + Bottom) / 2, root, tag: "Wall");
				part.AddComponent<SpriteRenderer>().sprite = normal;
				Box(part, 0.2f, Top - Bottom);
				WallColor color = part.AddComponent<WallColor>();
				color.grey = grey;
				color.wallSprite = part;
				// Each of the fifteen sprite fields gets the touched sprite of the same skin
				// index.
				Wire(color, wallSprites, touched);
				return color;
			}
			// The left half goes to WallTop and the right half to WallBottom.
			wall.WallTop = Half("Left side", -0.1f);
			wall.WallBottom = Half("Right side", 0.1f);
			(wall.topSprite, wall.bottomSprite) = (wall.WallTop.gameObject, wall.WallBottom.gameObject);
			wall.top = Make("Top end", x, y + Top, root);
			wall.bottom = Make("Bottom end", x, y + Bottom, root);
			// Respawn points are 0.6 right of the wall, 1.5 and 4.5 below its top; for the first
			// wall, rooted at (-2, -4), they land at (-1.4, 0.5) and (-1.4, -2.5).
			wall.topRespawn = Make("Top respawn", x + 0.6f, y + Top - 1.5f, root);
			wall.bottomRespawn = Make("Bottom respawn", x + 0.6f, y + Top - 4.5f, root);
			if (pooled)
			{
				// Only pooled walls get this trigger, 1.2 wide and as tall as the wall, carrying
				// the PointController.
				GameObject point = Make("Point", x, y + (Top + Bottom) / 2, root);
				Box(point, 1.2f, Top - Bottom, true);
				wall.point = point.AddComponent<PointController>();
			}
			if (moving)
			{
				// Moving walls get a weightless body on the root, whose halves and end points are
				// its children and move with it; moveDistance is 2 and moveSpeed 1.
				Body(root, 0);
				MovingWall mover = root.AddComponent<MovingWall>();
				(mover.moveDistance, mover.moveSpeed) = (2, 1);
			}
			return root;
		}

		// The first wall, left of the blob, has no point: the score starts on the next wall.
		level.firstWallRespawn = Wall("First wall", -2, -4, false, false).GetComponent<WallReset>().topRespawn;

		InstantiationController builder = Make("Level builder").AddComponent<InstantiationController>();
		(builder.instancePoint, builder.instancePointTop, builder.instancePointBottom) =
			(instancePoint.gameObject, instancePointTop.gameObject, instancePointBottom.gameObject);
		(builder.uninstancePoint, builder.mainCamera) = (unInstancePoint.gameObject, cameraObject);
		builder.colorsGradient = level.colors;
		// Seven still and seven moving walls, all rooted at x = -100 and height -4; the chained
		// assignment gives the level manager and the builder one shared array of each.
		level.Wall = builder.Wall = Enumerable.Range(0, 7).Select(i => Wall("Wall " + i, Away, -4, false)).ToArray();
		level.MovingWall = builder.MovingWall = Enumerable.Range(0, 7).Select(i => Wall("Moving wall " + i, Away, -4, true)).ToArray();

		AnimatorOverrideController[] coinSkins = Placeholders(" coin", name => new AnimatorOverrideController(name));
		// Six coins; each gets an Animator and a Colectible whose fifteen animation fields take
		// the skin overrides in order.
		builder.Collectible = Enumerable.Range(0, 6).Select(i =>
		{
			GameObject coin = Pickup("Coin " + i);
			coin.AddComponent<Animator>();
			Wire(coin.AddComponent<Colectible>(), coinAnimations, coinSkins);
			return coin;
		}).ToArray();
		// Three perks of type T, each with its five point and camera fields set by name; T must
		// declare each of those names as a public field, since Wire looks fields up by name alone.
		T[] Perks<T>(string name) where T : MonoBehaviour, new() => Enumerable.Range(0, 3).Select(i =>
		{
			T perk = Pickup(name + " " + i).AddComponent<T>();
			Wire(perk, new[] { "instancePoint", "instancePointTop", "instancePointBottom", "unInstancePoint", "mainCamera" },
				new[] { instancePoint, instancePointTop, instancePointBottom, unInstancePoint, cameraController });
			return perk;
		}).ToArray();
		builder.PerkSlowMo = Perks<SlowMotionPerk>("Slow motion").Select(p => p.gameObject).ToArray();
		builder.PerkStick = Perks<StickPerk>("Stick").Select(p => p.gameObject).ToArray();
		// Double-score perks get only their script, with none of those point or camera fields set.
		builder.PerkDoubleScore = Enumerable.Range(0, 3).Select(i => Pickup("Double score " + i)).ToArray();
		foreach (GameObject perk in builder.PerkDoubleScore) perk.AddComponent<ScoreBonusPerk>();
		builder.FallingTrap = Enumerable.Range(0, 4).Select(i =>
		{
			GameObject trap = Pickup("Falling trap " + i);
			// The trap's body has gravity, but the frozen position keeps it in place while that
			// constraint holds.
			Body(trap, 1).constraints = RigidbodyConstraints2D.FreezePosition;
			trap.AddComponent<AudioSource>();
			trap.AddComponent<FallingTrap>().deathSound = new AudioClip("death");
			return trap;
		}).ToArray();
		GameObject Backdrop(string name)
		{
			// Backdrop pieces wait at x = -100 like the pools, but stay switched on.
			GameObject piece = Make(name, Away);
			piece.AddComponent<SpriteRenderer>();
			return piece;
		}
		builder.background = new[] { Backdrop("Backdrop 0"), Backdrop("Backdrop 1") };
		builder.Top = new[] { Backdrop("Top 0"), Backdrop("Top 1") };
		builder.Bottom = new[] { Backdrop("Bottom 0"), Backdrop("Bottom 1") };

		GameObject blob = Make("Blob", 0, 1, tag: "Player");
		PlayerController player = blob.AddComponent<PlayerController>();
		// Falling a little faster than the tutorial's blob, a blob carried over a wall's top at 5 units a
		// second comes down below the next wall's top, even when that wall stands 6 lower.
		Blob(blob, player, 1.5f);
		// A second box, a trigger of the same size and place as the blob's own solid box, on a
		// child tagged PlayerCollider.
		Box(Make("Player collider", 0, 1, blob, tag: "PlayerCollider"), 0.6f, 0.6f, true);
		TrajectoryPrediction aim = blob.AddComponent<TrajectoryPrediction>();
		aim.mainCamera = camera;
		// Five aim dots, all made at the origin.
		aim.arcArray = Enumerable.Range(0, 5).Select(i => Make("Arc dot " + i)).ToArray();

		GameObject arrow = Make("Arrow");
		ArrowController arrowController = arrow.AddComponent<ArrowController>();
		level.Arrow = arrow;
		// The limits are children of the camera, so they follow it: 8.4 to either side and 4.5
		// above and below its centre.
		arrowController.right = Make("Right limit", 8.4f, 0, cameraObject);
		arrowController.left = Make("Left limit", -8.4f, 0, cameraObject);
		arrowController.top = Make("Top limit", 0, 4.5f, cameraObject);
		arrowController.bottom = Make("Bottom limit", 0, -4.5f, cameraObject);
		Make("Edge marker").AddComponent<ScreenLimitation>();
		Make("Ads").AddComponent<AdsManager>();
		Make("Store").AddComponent<IAPManager>();
	}

	/// <summary>A coin, perk or trap: a switched-off sprite with a trigger box.</summary>
	static GameObject Pickup(string name)
	{
		// Switched off at (-100, 0) with a 0.6 square trigger box; the caller adds the script and
		// any body.
		GameObject pickup = Make(name, Away, 0, active: false);
		pickup.AddComponent<SpriteRenderer>();
		Box(pickup, 0.6f, 0.6f, true);
		return pickup;
	}
}
