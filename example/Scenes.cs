/*
 * Registers four scene builders by name, the game one under "test", and gives them shared helpers
 * that make tagged objects at world positions, add UI, physics and placeholder assets, and set
 * script fields by name through reflection. Every skin-indexed array follows the order of skins,
 * so Wire pairs each field with the asset of the same skin. Blob fits out the player for both the
 * tutorial scene and the game scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code in place of the engine's scene files: each object holds the
/// components its scripts read, wired as the scripts expect. Art and sound are blank placeholders.
/// </summary>
public static partial class Scenes
{
	/// <summary>The skins in SkinList's order; sprites and animations are named after them.</summary>
	static readonly string[] skins = { "Pink", "Red", "Orange", "YellowMat", "Yellow", "Chemical Green", "Green", "Turquoise", "Light Blue", "Blue", "Light Purple", "Pink Flash", "Violet", "Gray", "Ghost" };

	/// <summary>PlayerController's and PlayerControllerTutorial's animation fields, by skin index.</summary>
	static readonly string[] blobAnimations = { "PinkAnim", "RedAnim", "OrangeAnim", "JauneMatAnim", "YellowAnim", "CGreenAnim", "GreenAnim", "TurquoiseAnim", "LightBlueAnim", "BlueAnim", "PurpleLightAnim", "PinkFlashAnim", "VioletAnim", "GrayAnim", "GhostAnim" };

	/// <summary>
	/// One grey shared by the wall halves, the level manager and the menu.
	/// </summary>
	public static readonly Color grey = new Color(0.5f, 0.5f, 0.5f);

	public static void Register()
	{
		// Scenes are loaded by these names; Host loads "Splash" first.
		SceneManager.Register("Splash", Splash);
		SceneManager.Register("Menu", Menu);
		SceneManager.Register("Tutorial", Tutorial);
		SceneManager.Register("test", Game);
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates: under a root at
	/// (-2, -4), Make at (-2, 2) stores a local offset of (0, 6). The active flag is applied last,
	/// after tag and place.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// With active false, the label's object starts switched off.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text label = Make(name, parent: parent, active: active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button MakeButton(string name, GameObject parent) => Make(name, parent: parent).AddComponent<Button>();

	/// <summary>
	/// One item per skin, in skins order, named skin plus suffix: fifteen in all, the first being
	/// "Pink" plus the suffix.
	/// </summary>
	static T[] Placeholders<T>(string suffix, System.Func<string, T> make) => skins.Select(s => make(s + suffix)).ToArray();

	/// <summary>Sets the named fields, one value each in order: the fifteen skin fields of a script.</summary>
	static void Wire<T>(object target, string[] fields, T[] values)
	{
		// values needs at least as many entries as fields; a name that is not a public field makes
		// GetField return null, and the SetValue call then fails.
		for (int i = 0; i < fields.Length; i++)
		{
			target.GetType().GetField(fields[i]).SetValue(target, values[i]);
		}
	}

	static Rigidbody2D Body(GameObject go, float gravityScale)
	{
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// A gravity scale of 0 gives a body that does not fall.
		body.gravityScale = gravityScale;
		return body;
	}

	static Collider2D Box(GameObject go, float width, float height, bool trigger = false)
	{
		// A box of width by height around the object's position; a trigger reports overlaps
		// instead of blocking.
		Collider2D box = go.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static Camera MainCamera(GameObject go)
	{
		go.tag = "MainCamera";
		// x and y are kept; z is set to -10, behind the objects, which Make places at z 0.
		go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -10);
		return go.AddComponent<Camera>();
	}

	static void Splash()
	{
		SplashScreenManager splash = Make("Splash screen").AddComponent<SplashScreenManager>();
		// A two-unit countdown, and a logo object carrying an Image.
		splash.countdown = 2;
		splash.logo = Make("Logo");
		splash.logo.AddComponent<Image>();
	}

	static void Menu()
	{
		GameObject menuObject = Make("Menu");
		menuObject.AddComponent<AudioSource>();
		MenuManager menu = menuObject.AddComponent<MenuManager>();
		menu.newColor = grey;

		menu.mainMenu = Make("Main menu");
		menu.freeBlob = MakeButton("Free blob", menu.mainMenu);
		menu.noAds = MakeButton("No ads", menu.mainMenu);
		menu.unlockAll = MakeButton("Unlock all", menu.mainMenu);
		menu.mainMenu.AddComponent<IAPModal>();

		menu.highScores = Make("High scores");
		HighScoreDisplay display = menu.highScores.AddComponent<HighScoreDisplay>();
		// Ten labels, Rank 1 to Rank 10, under the high-score object.
		display.score = Enumerable.Range(1, 10).Select(i => Label("Rank " + i, menu.highScores)).ToArray();

		menu.shop = Make("Shop");
		menu.credits = Make("Credits");
		menu.settings = Make("Settings");
		menu.musicOn = Label("Music", menu.settings, "on").gameObject;
		menu.musicOff = Label("Music", menu.settings, "off", false).gameObject;
		menu.soundOn = Label("Sound", menu.settings, "on").gameObject;
		menu.soundOff = Label("Sound", menu.settings, "off", false).gameObject;

		Make("Game counter").AddComponent<GameCounter>();
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<Singleton>().keep = true;
		menu.adsManager = Make("Ads").AddComponent<AdsManager>();
		Make("Store").AddComponent<IAPManager>();

		// The shop shares the menu's AdsManager; basic is the first of the fifteen blob sprites,
		// the Pink one.
		ShopManager shop = menu.shop.AddComponent<ShopManager>();
		shop.ads = menu.adsManager;
		shop.spriteList = Placeholders(" blob", name => new Sprite(name));
		shop.basic = shop.spriteList[0];
		shop.skinDisplay = Make("Skin", parent: menu.shop).AddComponent<SpriteRenderer>();
		shop.buyButton = Label("Buy", menu.shop, "Buy").gameObject;
		shop.selectButton = Label("Select", menu.shop, "Select").gameObject;
		shop.equiped = Label("Equipped", menu.shop, "Equipped").gameObject;
		shop.money = Label("Coins", menu.shop);
		shop.price = Label("Price", menu.shop);
	}

	static void Tutorial()
	{
		GameObject cameraObject = Make("Main camera");
		MainCamera(cameraObject);
		cameraObject.AddComponent<ScreenShake>();

		TutorialManager tutorial = Make("Tutorial").AddComponent<TutorialManager>();
		tutorial.firstStep = true;
		tutorial.speed = 1;
		// A step moves the blob by distance x 1.5 a second for countdownLength: the length of a swipe.
		tutorial.countdownLength = 1 / 1.5f;
		// The four points are the corners of a 6 by 2 box around the origin.
		tutorial.first = Make("First point", -3, -1);
		tutorial.second = Make("Second point", 3, 1);
		tutorial.third = Make("Third point", 3, -1);
		tutorial.fourth = Make("Fourth point", -3, 1);
		// Four hands, each with a sprite and a weightless body.
		GameObject[] hands = Enumerable.Range(1, 4).Select(i => Make("Hand " + i)).ToArray();
		foreach (GameObject hand in hands)
		{
			hand.AddComponent<SpriteRenderer>();
			Body(hand, 0);
		}
		(tutorial.hand, tutorial.hand2, tutorial.hand3, tutorial.hand4) = (hands[0], hands[1], hands[2], hands[3]);

		GameObject blob = Make("Blob", 0, 0.9f, tag: "Player");
		PlayerControllerTutorial player = blob.AddComponent<PlayerControllerTutorial>();
		Blob(blob, player);
		foreach (float x in new[] { -5f, 5f })
		{
			// Two solid walls at x = -5 and 5, each 0.4 wide and 6 tall, spanning y -3 to 3 and
			// tagged Wall.
			GameObject wall = Make(x < 0 ? "Left wall" : "Right wall", x, 0, tag: "Wall");
			wall.AddComponent<SpriteRenderer>();
			Box(wall, 0.4f, 6);
		}
	}

	/// <summary>The blob's body, box, animator, sprite, sounds and skins, for either of its two scripts.</summary>
	static void Blob(GameObject blob, MonoBehaviour player, float gravityScale = 1)
	{
		// The blob's own box is solid and 0.6 square; gravityScale defaults to 1, and the game
		// scene passes 1.5.
		Body(blob, gravityScale);
		Box(blob, 0.6f, 0.6f);
		blob.AddComponent<Animator>();
		blob.AddComponent<SpriteRenderer>();
		blob.AddComponent<AudioSource>();
		// Fifteen animation overrides, named like "Pink blob", go to the animation fields in skin
		// order.
		Wire(player, blobAnimations, Placeholders(" blob", name => new AnimatorOverrideController(name)));
		Wire(player, new[] { "hitWallSound", "jumpSound", "deathSound" }, new[] { new AudioClip("hit wall"), new AudioClip("jump"), new AudioClip("death") });
		// Both fields are set by name, so each player script must declare moveSpeed and stick as
		// public fields.
		Wire(player, new[] { "moveSpeed", "stick" }, new object[] { 10, new PhysicsMaterial2D("sticky") });
	}
}
