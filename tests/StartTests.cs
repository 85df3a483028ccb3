/*
 * Checks a fresh start: the menu loads, music plays, default music volume and health are saved,
 * and a saved best score survives a restart.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void Start_LoadsMenuPlaysMusicSavesDefaultsAndKeepsBestScore() {
		Wait(0.2f);
		Assert.Equal("Menu", Engine.sceneName);
		Assert.True(P_HUDLoading.masterMusic.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.9f, GlobalSaveData.LoadMusicVolume());
		Assert.Equal(100, GlobalSaveData.LoadPlayerHealth());
		GlobalSaveData.SaveGameBestScore(420);

		Restart();
		Wait(0.2f);
		Assert.Equal(420, GlobalSaveData.LoadGameBestScore());
	}
}
