/*
 * Tests driven through the host's text commands check the splash-to-menu timing, menu panels,
 * settings, high scores, tutorial, shop, purchases and social links. Each test starts from Play's
 * fresh world and usually opens the menu with ToMenu, which runs 125 frames. Clicks and frame
 * steps go through Run, and its captured console output is what "show" and the log assertions
 * read. Saved state is then checked through the static save classes and the objects found in the
 * scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashLogoFadesInAndGrowsThenTheMenuOpens()
	{
		Assert.Equal("Splash", Scene);
		// After 30 frames the logo should be partway into its growth and fade-in, so its scale and
		// alpha are only checked against lower bounds.
		Run("frames 30");
		SplashScreenManager splash = Find<SplashScreenManager>();
		Assert.True(splash.logo.transform.localScale.x > 0.5f);
		Assert.True(splash.logo.GetComponent<Image>().color.a > 0.25f);

		// 30 plus 95 frames gives 125, the same count ToMenu uses to reach the menu.
		Run("frames 95");
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void MenuPanelsOpenFromMainAndGoBack()
	{
		ToMenu();
		MenuManager menu = Find<MenuManager>();
		// Each tuple pairs the main-menu button, the matching back button and the panel they
		// switch, so every panel goes through the same open-and-return check.
		foreach ((string open, string back, GameObject panel) in new[] {
			("MainToHighScore", "HighScoreToMain", menu.highScores), ("MainToShop", "ShopToMain", menu.shop),
			("MainToCredits", "CreditsToMain", menu.credits), ("MainToSettings", "SettingsToMain", menu.settings) })
		{
			// One frame after each click lets the panel activation settle before activeSelf is
			// read.
			Run("click MenuManager " + open, "frames 1");
			Assert.True(panel.activeSelf);
			Assert.False(menu.mainMenu.activeSelf);
			Run("click MenuManager " + back, "frames 1");
			Assert.False(panel.activeSelf);
			Assert.True(menu.mainMenu.activeSelf);
		}
	}

	[Fact]
	public void MenuSettingsToggleMusicAndSoundAndTheMenuAudioFollows()
	{
		ToMenu();
		// A fresh world starts with music on, so the settings panel shows it on and the menu audio
		// source is enabled.
		Assert.Contains("  Music: on", Run("click MenuManager MainToSettings", "frames 1", "show"));
		Assert.True(Find<MenuManager>().myAudioSource.enabled);

		// Both toggles are clicked in one run; the saved flags, the printed labels and the
		// disabled audio source must all follow.
		string shown = Run("click MenuManager Music", "click MenuManager Sound", "frames 1", "show");
		Assert.Contains("  Music: off", shown);
		Assert.Contains("  Sound: off", shown);
		Assert.Equal(0, PlayerData.getSound());
		Assert.Equal(0, PlayerData.getEffects());
		Assert.False(Find<MenuManager>().myAudioSource.enabled);
	}

	[Fact]
	public void TheMusicObjectIsKeptIntoTheGameUnlessMusicIsOff()
	{
		ToGame();
		Assert.NotNull(Root("Music"));

		// Turning music off from the in-game pause settings is expected to remove the kept Music
		// root object as well as save the flag.
		Run("click LevelManagerController PauseLevel", "click LevelManagerController PauseToSettings", "click LevelManagerController Music", "frames 1");
		Assert.Null(Root("Music"));
		Assert.Equal(0, PlayerData.getSound());
	}

	[Fact]
	public void HighScoresShowTheTenBest()
	{
		// Scores are saved before the menu opens, so the high-score panel reads them when it is
		// shown.
		foreach (int score in new[] { 4, 9, 2 }) HighscoreManager.UpdateHighscore(new ScorePair(score));
		ToMenu();

		string shown = Run("click MenuManager MainToHighScore", "frames 1", "show");
		// Carriage returns are stripped so the multi-line match holds on either line-ending style;
		// empty ranks show a score of 0.
		Assert.Contains("  Rank 1: Score  : 9\n  Rank 2: Score  : 4\n  Rank 3: Score  : 2\n  Rank 4: Score  : 0", shown.Replace("\r", ""));
		Assert.Equal(10, Find<HighScoreDisplay>().score.Count(t => t.text.StartsWith("Score  : ")));
	}

	[Fact]
	public void PlayOpensTheTutorialTheFirstTimeThenTheGameAndCountsGames()
	{
		ToMenu();
		// The tutorial flag is still 0 in a fresh world, so the first Play goes to the tutorial
		// instead of the game.
		Run("click MenuManager LoadScene test", "frames 1");
		Assert.Equal("Tutorial", Scene);

		PlayerData.TutorialHasBeenPlayed();
		Run("click TutorialManager Continue", "frames 1");
		Assert.Equal("Menu", Scene);
		Run("click MenuManager LoadScene test", "frames 1");
		Assert.Equal("test", Scene);
		// Both Play clicks are expected to count as games, giving 2.
		Assert.Equal(2, GameCounter.instance.gamePlayed);
	}

	[Fact]
	public void TutorialLoopsItsFourSwipesAndContinueStartsTheGameOnce()
	{
		ToMenu();
		Run("click MenuManager LoadScene test", "frames 1");
		TutorialManager tutorial = Find<TutorialManager>();
		GameObject blob = Find<PlayerControllerTutorial>().gameObject;

		bool[] seen = new bool[4];
		float lowest = 1;
		// Stepping goes on for up to 600 frames until all four step flags have been seen and the
		// first step is active again, which shows the sequence looped.
		for (int frame = 0; frame < 600 && !(seen.All(s => s) && tutorial.firstStep); frame++)
		{
			Run("frames 1");
			bool[] steps = { tutorial.firstStep, tutorial.secondStep, tutorial.thirdStep, tutorial.fourthStep };
			for (int i = 0; i < 4; i++) seen[i] |= steps[i];
			// The value drops to 0 once the blob moves more than 1 unit from x = 0, and it stays 0
			// after that.
			lowest = Mathf.Abs(blob.transform.position.x) > 1 ? 0 : lowest;
		}
		Assert.All(seen, Assert.True);
		Assert.True(tutorial.firstStep);
		Assert.Equal(0, lowest);

		Run("click TutorialManager Continue", "frames 1");
		Assert.Equal("test", Scene);
		Assert.Equal(1, PlayerData.GetTutorialPlayed());
	}

	[Fact]
	public void AnAdInTheShopGivesTenCoinsShownTwoSecondsLater()
	{
		ToMenu();
		Run("click MenuManager MainToShop", "frames 1");
		// After 60 frames the saved wallet already holds the 10 coins, but the shop label still
		// shows 0.
		string printed = Run("click ShopManager displayAds", "frames 60", "show");
		Assert.Contains("Ad shown: rewardedVideo", printed);
		Assert.Contains("  Coins: 0", printed);
		Assert.Equal(10, Wallet.LoadWallet());

		// 63 more frames later, the label has caught up with the saved total.
		Assert.Contains("  Coins: 10", Run("frames 63", "show"));
	}

	[Fact]
	public void ShopBrowsesBuysOnlyWithEnoughCoinsAndSelects()
	{
		ToMenu();
		// Going back and then forward leaves the shop on the skin that is later saved as selected
		// index 1.
		Run("click MenuManager MainToShop", "frames 1", "click ShopManager previousSkin", "click ShopManager nextSkin", "frames 1");
		string shown = Run("click ShopManager buySkin", "frames 1", "show");
		Assert.Contains("Not enough money, price is: 30", shown);
		Assert.Contains("  Buy: Buy", shown);

		Wallet.UpdateWallet(35);
		// updateMoney is clicked so the shop reads the 35 coins before buying; the price of 30
		// leaves 5.
		shown = Run("click ShopManager updateMoney", "click ShopManager buySkin", "frames 1", "show");
		Assert.Contains("  Coins: 5", shown);
		Assert.Contains("  Select: Select", shown);
		Assert.Contains("  Equipped: Equipped", Run("click ShopManager selectSkin", "frames 1", "show"));
		Assert.Equal(1, PlayerSkinManager.LoadSkins().GetIndex());
		Assert.Equal(5, Wallet.LoadWallet());
	}

	[Fact]
	public void PurchasesFromTheMenuAnswerUnpaidAndACompletedOneUnlocks()
	{
		ToMenu();
		// On this host both purchases and the restore fail, and the unlock flags stay 0.
		string printed = Run("click IAPModal Prenium_game", "click IAPModal No_ads", "click IAPManager RestorePurchases", "frames 1");
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'unlock_all'", printed);
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'disable_ads'", printed);
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform", printed);
		Assert.Equal(0, PlayerData.getAllSkins());
		Assert.Equal(0, PlayerData.getNoAds());

		Run("click MenuManager MainToShop", "frames 1", "click ShopManager invokeUpdateSkins");
		IAPManager store = Find<IAPManager>();
		// Calling ProcessPurchase directly stands in for a completed purchase of the
		// unlock-everything product.
		store.ProcessPurchase(new UnityEngine.Purchasing.PurchaseEventArgs(new UnityEngine.Purchasing.Product(
			new UnityEngine.Purchasing.ProductDefinition(IAPManager.prenium_game, UnityEngine.Purchasing.ProductType.NonConsumable))));
		// Right after the purchase the next skin still shows Buy; only after 300 more frames does
		// it show Select.
		Assert.Contains("  Buy: Buy", Run("click ShopManager nextSkin", "frames 1", "show"));
		Run("frames 300");
		Assert.Contains("  Select: Select", Run("show"));
		MenuManager menu = Find<MenuManager>();
		// Both unlock buttons turn grey once everything is unlocked, while the no-ads button stays
		// coloured.
		Assert.Equal(Scenes.grey, menu.unlockAll.colors.normalColor);
		Assert.Equal(Scenes.grey, menu.freeBlob.colors.normalColor);
		Assert.NotEqual(Scenes.grey, menu.noAds.colors.normalColor);
	}

	[Fact]
	public void SocialLinksOpenTheStudiosPages()
	{
		ToMenu();
		// Each social button is expected to print the page it opens.
		string printed = Run("click MenuManager instagram", "click MenuManager facebook");
		Assert.Contains("Open URL: https://www.instagram.com/", printed);
		Assert.Contains("Open URL: https://www.facebook.com/", printed);
	}
}
