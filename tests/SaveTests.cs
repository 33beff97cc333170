/*
 * Checks that high scores, the wallet, skins and settings survive save and reload. World gives
 * each test a fresh engine and its own save folder. Engine.Reset stands in for a restart between
 * saving and reading back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : World
{
	[Fact]
	public void HighscoresKeepTheTenBestInOrderAcrossLoads()
	{
		// A fresh ranking reads 0 even at the last of its ten ranks.
		Assert.Equal(0, HighscoreManager.LoadHighscore().getRank(10).getScore());
		foreach (int score in new[] { 5, 12, 3, 12, 7, 1, 9, 4, 8, 6, 2, 11 })
		{
			HighscoreManager.UpdateHighscore(new ScorePair(score));
		}
		// With the list already full, a score of 1 is below the lowest kept score of 3, so it is
		// not added.
		HighscoreManager.UpdateHighscore(new ScorePair(1));

		Ranking ranking = HighscoreManager.LoadHighscore();
		// The top ten of the twelve scores: both 12s are kept, and 2 and 1 drop out.
		int[] expected = { 12, 12, 11, 9, 8, 7, 6, 5, 4, 3 };
		for (int i = 1; i <= 10; i++)
		{
			Assert.Equal(expected[i - 1], ranking.getRank(i).getScore());
		}
		Assert.Equal("player", ranking.getRank(1).getName());
	}

	[Fact]
	public void ABrokenHighscoreFileReadsAsAnEmptyRanking()
	{
		// A two-byte file cannot be read as a ranking, and loading returns an empty one.
		File.WriteAllBytes(Application.persistentDataPath + "/highscore.sav", new byte[] { 1, 2 });

		Assert.Equal(0, HighscoreManager.LoadHighscore().getRank(1).getScore());
	}

	[Fact]
	public void WalletAddsCoinsAndARunOverwritesTheTotal()
	{
		Assert.Equal(0, Wallet.LoadWallet());
		Wallet.UpdateWallet(10);
		// UpdateWallet adds to the total (10 - 3 = 7), while SaveWallet replaces it.
		Wallet.UpdateWallet(-3);
		Assert.Equal(7, Wallet.LoadWallet());

		Wallet.SaveWallet(42);
		Assert.Equal(42, Wallet.LoadWallet());
	}

	[Fact]
	public void BoughtAndSelectedSkinsAreSavedAndReloaded()
	{
		SkinList skins = PlayerSkinManager.LoadSkins();
		// A fresh skin file has 15 skins, with index 0 selected.
		Assert.Equal(15, skins.nb_skins);
		Assert.Equal(0, skins.GetIndex());
		Assert.False(skins.wardrobe[3].isUnlocked());

		PlayerSkin skin = skins.wardrobe[3];
		skin.select();
		// Selecting a locked skin has no effect.
		Assert.False(skin.isSelected());
		skin.unlock();
		PlayerSkinManager.UpdateSkins(skin, 3);
		skin.select();
		PlayerSkinManager.UpdateSkins(skin, 3);

		SkinList reloaded = PlayerSkinManager.LoadSkins();
		Assert.True(reloaded.wardrobe[3].isUnlocked());
		Assert.Equal(3, reloaded.GetIndex());
		// Selecting skin 3 clears the selection on skin 0 but leaves it unlocked.
		Assert.False(reloaded.wardrobe[0].isSelected());
		Assert.True(reloaded.wardrobe[0].isUnlocked());
		Assert.False(reloaded.wardrobe[4].isUnlocked());
	}

	[Fact]
	public void UnlockingAllSkinsReachesEverySkinOnFile()
	{
		PlayerData.changeToAllSkins();

		Assert.Equal(1, PlayerData.getAllSkins());
		Assert.All(PlayerSkinManager.LoadSkins().wardrobe, s => Assert.True(s.isUnlocked()));
	}

	[Fact]
	public void AnOlderSkinFileIsCarriedOverToTheNewVersion()
	{
		SkinList old = new SkinList(3);
		old.unlockSkin(5);
		old.selectSkin(5);

		// Upgrading a file built with 3 moves it to version 4 and keeps the selection at 5, while
		// skin 6 stays locked.
		old.UpdateVersion(PlayerData.getVersion());

		Assert.Equal(4, old.actualVersion);
		Assert.Equal(5, old.GetIndex());
		Assert.False(old.wardrobe[6].isUnlocked());
	}

	[Fact]
	public void SettingsStartOnAndToggleAcrossARestart()
	{
		// Defaults are sound and effects on, with no-ads and the tutorial flag off.
		Assert.Equal(1, PlayerData.getSound());
		Assert.Equal(1, PlayerData.getEffects());
		Assert.Equal(0, PlayerData.getNoAds());
		Assert.Equal(0, PlayerData.GetTutorialPlayed());

		PlayerData.changeSound();
		PlayerData.changeEffects();
		PlayerData.TutorialHasBeenPlayed();
		PlayerData.changeToNoAds();
		Engine.Reset();

		Assert.Equal(0, PlayerData.getSound());
		Assert.Equal(0, PlayerData.getEffects());
		Assert.Equal(1, PlayerData.GetTutorialPlayed());
		Assert.Equal(1, PlayerData.getNoAds());
		// Toggling again after the restart returns both settings to 1.
		PlayerData.changeSound();
		PlayerData.changeEffects();
		Assert.Equal(1, PlayerData.getSound());
		Assert.Equal(1, PlayerData.getEffects());
	}
}
