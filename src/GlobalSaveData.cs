using UnityEngine;
using AvoEx;

/// <summary>
/// Persists every setting and progress value through EncryptPrefs under the string keys below; all
/// members are static, so the component only needs to exist to stay alive across scenes.
/// </summary>
public class GlobalSaveData : MonoBehaviour {

    #region Game Variables
    private const string gameLevel = "GAME_LEVEL";
    private const string gameBestLevel = "GAME_BEST_LEVEL";
    private const string gameScore = "GAME_SCORE";
    private const string gameBestScore = "GAME_BEST_SCORE";
    private const string gameCurrency = "GAME_CURRENCY";
    private const string gameBestCurrency = "GAME_BEST_CURRENCY";
    private const string gameLevelsUnLocked = "GAME_LEVELS_UNLOCKED";
    /// <summary>
    /// The level unlock loop runs from 0 up to this bound, so with 1 only index 0 is ever visited.
    /// </summary>
    private const int gameMaxLevels = 1;
    /// <summary>
    /// Levels 1 up to this number are forced unlocked on every save.
    /// </summary>
    private const int gameDefaultLevelsUnlocked = 1;
    #endregion

    #region Powerup Variables
    private const string powerupGeneric = "POWERUP_GENERIC";
    private const string powerupGenericLevel = "POWERUP_GENERIC_LEVEL";
    private const string powerupBomb = "POWERUP_BOMB";
    private const string powerupBombLevel = "POWERUP_BOMB_LEVEL";
    private const string powerupShield = "POWERUP_SHIELD";
    private const string powerupShieldLevel = "POWERUP_SHIELD_LEVEL";
    private const string powerupSloMo = "POWERUP_SLOWMO";
    private const string powerupSloMoLevel = "POWERUP_SLOWMO_LEVEL";
    private const string powerupMirror = "POWERUP_MIRROR";
    private const string powerupMirrorLevel = "POWERUP_MIRROR_LEVEL";
    #endregion

    #region Player Variables
    private const string playerHealth = "PLAYER_HEALTH";
    private const string playerXP = "PLAYER_XP";
    private const string playerBestXP = "PLAYER_BEST_XP";
    private const string playerCharactersUnLocked = "PLAYERS_UNLOCKED";
    /// <summary>
    /// The character unlock loop runs from 0 up to this bound, so with 1 only index 0 is ever
    /// visited.
    /// </summary>
    private const int playerMaxCharacters = 1;
    /// <summary>
    /// Characters 1 up to this number are forced unlocked on every save, as with the level
    /// defaults.
    /// </summary>
    private const int playerDefaultCharactersUnlocked = 1;
    #endregion

    #region IAP Variables
    private const string IAPNoAds = "IAP_NO_ADS";
    #endregion

    #region Ads Variables
    private const string adToggle = "AD_TOGGLE";
    private const string adSkipCounter = "AD_SKIP_COUNTER";
    #endregion

    #region Audio Variables
    private const string soundVolume = "SOUND_VOLUME";
    private const float defaultSoundVolume = 0.9f;
    private const string soundToggle = "SOUND_TOGGLE";
    private const string musicVolume = "MUSIC_VOLUME";
    private const float defaultMusicVolume = 0.9f;
    private const string musicToggle = "MUSIC_TOGGLE";
    #endregion

    #region Control Variables
    private const string touchToggle = "TOGGLE_TOUCH";
    private const string vibrateToggle = "TOGGLE_VIBRATE";
    #endregion

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private string[] levelsUnLocked;
    private string[] playersLocked;

    void OnEnable () {
        DontDestroyOnLoad(gameObject);
        // First open of the game only: the flag keeps later starts from resetting the save.
        if (!PlayerPrefsX.GetBool("setInitialState")) {
            SetGameToNew();
            PlayerPrefsX.SetBool("setInitialState", true);
        }
    }

    /// <summary>
    /// For use on first open of game, will setup all save data with default values.
    /// </summary>
    internal static void SetGameToNew() {
        SaveGameLevel(1);
        SaveGameBestLevel(1);
        SaveGameScore(0);
        SaveGameBestScore(0);
        SaveGameCurrency(0);
        SaveGameBestCurrency(0);
        SaveGameLevelUnLocked(true, 1);
        SavePowerupGeneric(0);
        SavePowerupGenericLevel(0f);
        SavePowerupBomb(0);
        SavePowerupBombLevel(0f);
        SavePowerupShield(0);
        SavePowerupShieldLevel(0f);
        SavePowerupSlowMo(0);
        SavePowerupSlowMoLevel(0f);
        SavePowerupMirror(0);
        SavePowerupMirrorLevel(0f);
        SavePlayerHealth(100);
        SavePlayerXP(0f);
        SavePlayerBestXP(0f);
        SavePlayerCharacterUnLocked(true, 1);
        SaveIAPNoAds(false);
        SaveAdToggle(true);
        // Three matches the SkipThree default in AdManager.
        SaveAdSkipCounter(3);
        SaveSoundVolume(defaultSoundVolume);
        // Sound and music both start switched off even though their volumes start at 0.9.
        SaveSoundToggle(false);
        SaveMusicVolume(defaultMusicVolume);
        SaveMusicToggle(false);
        SaveTouchControls(true);
        SaveVibrateControls(false);
    }
   
    /// <summary>
    ///   <para> Saves Game Level.</para>
    /// </summary>
    internal static void SaveGameLevel(int value) {
        // Negative levels are saved as 1, but 0 passes through unchanged.
        value = value < 0 ? 1 : value;
        EncryptPrefs.SetInt(gameLevel, value);
    }

    /// <summary>
    ///   <para> Loads Game Level.</para>
    /// </summary>
    internal static int LoadGameLevel() {
        return EncryptPrefs.GetInt(gameLevel);
    }

    /// <summary>
    ///   <para> Saves Game Best Level.</para>
    /// </summary>
    internal static void SaveGameBestLevel(int value) {
        // Negative levels are saved as 1, but 0 passes through unchanged.
        value = value < 0 ? 1 : value;
        EncryptPrefs.SetInt(gameBestLevel, value);
    }

    /// <summary>
    ///   <para> Loads Game Best Level.</para>
    /// </summary>
    internal static int LoadGameBestLevel() {
        return EncryptPrefs.GetInt(gameBestLevel);
    }

    /// <summary>
    ///   <para> Saves Game Score.</para>
    /// </summary>
    internal static void SaveGameScore(int value) {
        // Clamped at zero from below; there is no upper bound.
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(gameScore, value);
    }

    /// <summary>
    ///   <para> Loads Game Score.</para>
    /// </summary>
    internal static int LoadGameScore() {
        return EncryptPrefs.GetInt(gameScore);
    }

    /// <summary>
    ///   <para> Saves Game Best Score.</para>
    /// </summary>
    internal static void SaveGameBestScore(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(gameBestScore, value);
    }

    /// <summary>
    ///   <para> Loads Game Best Score.</para>
    /// </summary>
    internal static int LoadGameBestScore() {
        return EncryptPrefs.GetInt(gameBestScore);
    }

    /// <summary>
    ///   <para> Saves Game Currency.</para>
    /// </summary>
    internal static void SaveGameCurrency(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(gameCurrency, value);
    }

    /// <summary>
    ///   <para> Loads Game Currency.</para>
    /// </summary>
    internal static int LoadGameCurrency() {
        return EncryptPrefs.GetInt(gameCurrency);
    }

    /// <summary>
    ///   <para> Saves Game Best Currency.</para>
    /// </summary>
    internal static void SaveGameBestCurrency(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(gameBestCurrency, value);
    }

    /// <summary>
    ///   <para> Loads Game Best Currency.</para>
    /// </summary>
    internal static int LoadGameBestCurrency() {
        return EncryptPrefs.GetInt(gameBestCurrency);
    }

    /// <summary>
    ///   <para> Saves if Game Levels are Unlocked.</para>
    /// </summary>
    internal static void SaveGameLevelUnLocked(bool value, int levelNumber) {
        for (int i = 0; i < gameMaxLevels; i++) {
            if (i < gameDefaultLevelsUnlocked) {
                // Index i is level i + 1, and the key is the prefix plus the level number, for
                // example "GAME_LEVELS_UNLOCKED1", as LoadGameLevelUnLocked reads it.
                EncryptPrefs.SetBool(gameLevelsUnLocked + (i + 1), true);
            }
            else if (i == levelNumber - 1) {
                EncryptPrefs.SetBool(gameLevelsUnLocked + levelNumber, value);
            }
        }
    }

    /// <summary>
    ///   <para> Loads if Game Level is Unlocked.</para>
    /// </summary>
    internal static bool LoadGameLevelUnLocked(int levelNumber) {
        // A number that was never saved reads back from whatever default EncryptPrefs.GetBool uses
        // for a missing key.
        return EncryptPrefs.GetBool(gameLevelsUnLocked + levelNumber);
    }

    /// <summary>
    ///   <para> Saves Powerup Generic INT</para>
    /// </summary>
    internal static void SavePowerupGeneric(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(powerupGeneric, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Generic INT</para>
    /// </summary>
    internal static int LoadPowerupGeneric() {
        return EncryptPrefs.GetInt(powerupGeneric);
    }

    /// <summary>
    ///   <para> Saves Powerup Generic Level</para>
    /// </summary>
    internal static void SavePowerupGenericLevel(float value) {
        // Clamped at zero from below; the same rule applies to every powerup level, to XP and to
        // volume.
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(powerupGenericLevel, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Generic Level</para>
    /// </summary>
    internal static float LoadPowerupGenericLevel() {
        return EncryptPrefs.GetFloat(powerupGenericLevel);
    }

    /// <summary>
    ///   <para> Saves Powerup Bomb INT</para>
    /// </summary>
    internal static void SavePowerupBomb(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(powerupBomb, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Bomb INT</para>
    /// </summary>
    internal static int LoadPowerupBomb() {
        return EncryptPrefs.GetInt(powerupBomb);
    }

    /// <summary>
    ///   <para> Saves Powerup Bomb Level</para>
    /// </summary>
    internal static void SavePowerupBombLevel(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(powerupBombLevel, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Bomb Level</para>
    /// </summary>
    internal static float LoadPowerupBombLevel() {
        return EncryptPrefs.GetFloat(powerupBombLevel);
    }

    /// <summary>
    ///   <para> Saves Powerup Shield INT</para>
    /// </summary>
    internal static void SavePowerupShield(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(powerupShield, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Shield INT</para>
    /// </summary>
    internal static int LoadPowerupShield() {
        return EncryptPrefs.GetInt(powerupShield);
    }

    /// <summary>
    ///   <para> Saves Powerup Shield Level</para>
    /// </summary>
    internal static void SavePowerupShieldLevel(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(powerupShieldLevel, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Shield Level</para>
    /// </summary>
    internal static float LoadPowerupShieldLevel() {
        return EncryptPrefs.GetFloat(powerupShieldLevel);
    }

    /// <summary>
    ///   <para> Saves Powerup SlowMo INT</para>
    /// </summary>
    internal static void SavePowerupSlowMo(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(powerupSloMo, value);
    }

    /// <summary>
    ///   <para> Loads Powerup SlowMo INT</para>
    /// </summary>
    internal static int LoadPowerupSlowMo() {
        return EncryptPrefs.GetInt(powerupSloMo);
    }

    /// <summary>
    ///   <para> Saves Powerup SlowMo Level</para>
    /// </summary>
    internal static void SavePowerupSlowMoLevel(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(powerupSloMoLevel, value);
    }

    /// <summary>
    ///   <para> Loads Powerup SlowMo Level</para>
    /// </summary>
    internal static float LoadPowerupSlowMoLevel() {
        return EncryptPrefs.GetFloat(powerupSloMoLevel);
    }

    /// <summary>
    ///   <para> Saves Powerup Mirror INT</para>
    /// </summary>
    internal static void SavePowerupMirror(int value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(powerupMirror, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Mirror INT</para>
    /// </summary>
    internal static int LoadPowerupMirror() {
        return EncryptPrefs.GetInt(powerupMirror);
    }

    /// <summary>
    ///   <para> Saves Powerup Mirror Level</para>
    /// </summary>
    internal static void SavePowerupMirrorLevel(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(powerupMirrorLevel, value);
    }

    /// <summary>
    ///   <para> Loads Powerup Mirror Level</para>
    /// </summary>
    internal static float LoadPowerupMirrorLevel() {
        return EncryptPrefs.GetFloat(powerupMirrorLevel);
    }

    /// <summary>
    ///   <para> Saves Player Health</para>
    /// </summary>
    internal static void SavePlayerHealth(int value) {
        // Health is clamped at zero from below only; the new-game value is 100.
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(playerHealth, value);
    }

    /// <summary>
    ///   <para> Loads Player Health</para>
    /// </summary>
    internal static int LoadPlayerHealth() {
        return EncryptPrefs.GetInt(playerHealth);
    }

    /// <summary>
    ///   <para> Saves Player XP</para>
    /// </summary>
    internal static void SavePlayerXP(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(playerXP, value);
    }

    /// <summary>
    ///   <para> Loads Player XP</para>
    /// </summary>
    internal static float LoadPlayerXP() {
        return EncryptPrefs.GetFloat(playerXP);
    }

    /// <summary>
    ///   <para> Saves Player Best XP</para>
    /// </summary>
    internal static void SavePlayerBestXP(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(playerBestXP, value);
    }

    /// <summary>
    ///   <para> Loads Player Best XP</para>
    /// </summary>
    internal static float LoadPlayerBestXP() {
        return EncryptPrefs.GetFloat(playerBestXP);
    }

    /// <summary>
    ///   <para> Saves if Player Character is Unlocked.</para>
    /// </summary>
    internal static void SavePlayerCharacterUnLocked(bool value, int characterNumber) {
        for (int i = 0; i < playerMaxCharacters; i++) {
            if (i < playerDefaultCharactersUnlocked) {
                EncryptPrefs.SetBool(playerCharactersUnLocked + (i + 1), true);
            }
            else if (i == characterNumber - 1) {
                EncryptPrefs.SetBool(playerCharactersUnLocked + characterNumber, value);
            }
        }
    }

    /// <summary>
    ///   <para> Loads if Player Character is Unlocked.</para>
    /// </summary>
    internal static bool LoadPlayerCharacterUnLocked(int characterNumber) {
        return EncryptPrefs.GetBool(playerCharactersUnLocked + characterNumber);
    }

    /// <summary>
    ///   <para> Saves if IAP No Ads is true or not.</para>
    /// </summary>
    internal static void SaveIAPNoAds(bool value) {
        // AdManager and ObjectManager read this flag before every ad call, so it decides whether
        // any ad shows.
        EncryptPrefs.SetBool(IAPNoAds, value);  
    }

    /// <summary>
    ///   <para> Loads if IAP No Ads is true or not.</para>
    /// </summary>
    internal static bool LoadIAPNoAds() {
        return EncryptPrefs.GetBool(IAPNoAds);
    }

    /// <summary>
    ///   <para> Saves if ads are turned on or not.</para>
    /// </summary>
    internal static void SaveAdToggle(bool value) {
        EncryptPrefs.SetBool(adToggle, value);
    }

    /// <summary>
    ///   <para> Loads if ads are turned on or not.</para>
    /// </summary>
    internal static bool LoadAdToggle() {
        return EncryptPrefs.GetBool(adToggle);
    }

    /// <summary>
    ///   <para> Saves Ad Skip Counter</para>
    /// </summary>
    internal static void SaveAdSkipCounter(int value) {
        // Clamped at zero from below.
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetInt(adSkipCounter, value);
    }

    /// <summary>
    ///   <para> Loads Ad Skip Counter</para>
    /// </summary>
    internal static int LoadAdSkipCounter() {
        return EncryptPrefs.GetInt(adSkipCounter);
    }

    /// <summary>
    ///   <para> Saves Sound Effects Volume.</para>
    /// </summary>
    internal static void SaveSoundVolume(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(soundVolume, value);
    }

    /// <summary>
    ///   <para> Loads Sound Effects Volume.</para>
    /// </summary>
    internal static float LoadSoundVolume() {
        return EncryptPrefs.GetFloat(soundVolume);
    }

    /// <summary>
    ///   <para> Saves if Sound Effects are playing or not</para>
    /// </summary>
    internal static void SaveSoundToggle(bool value) {
        EncryptPrefs.SetBool(soundToggle, value);
    }

    /// <summary>
    ///   <para> Loads if Sound Effects are playing or not</para>
    /// </summary>
    internal static bool LoadSoundToggle() {
        return EncryptPrefs.GetBool(soundToggle);
    }

    /// <summary>
    ///   <para> Saves Music Volume.</para>
    /// </summary>
    internal static void SaveMusicVolume(float value) {
        value = value < 0 ? 0 : value;
        EncryptPrefs.SetFloat(musicVolume, value);
    }

    /// <summary>
    ///   <para> Loads Music Volume.</para>
    /// </summary>
    internal static float LoadMusicVolume() {
        return EncryptPrefs.GetFloat(musicVolume);
    }

    /// <summary>
    ///   <para> Saves if Music is playing or not</para>
    /// </summary>
    internal static void SaveMusicToggle(bool value) {
        EncryptPrefs.SetBool(musicToggle, value);
    }

    /// <summary>
    ///   <para> Loads if Music is playing or not</para>
    /// </summary>
    internal static bool LoadMusicToggle() {
        return EncryptPrefs.GetBool(musicToggle);
    }

    /// <summary>
    ///   <para> Saves if Touch Controls are on or not</para>
    /// </summary>
    internal static void SaveTouchControls(bool value) {
        EncryptPrefs.SetBool(touchToggle, value);
    }

    /// <summary>
    ///   <para> Loads if Touch Controls are on or not</para>
    /// </summary>
    internal static bool LoadTouchControls() {
        return EncryptPrefs.GetBool(touchToggle);
    }

    /// <summary>
    ///   <para> Saves if Vibrate Controls are on or not</para>
    /// </summary>
    internal static void SaveVibrateControls(bool value) {
        EncryptPrefs.SetBool(vibrateToggle, value);
    }

    /// <summary>
    ///   <para> Loads if Vibrate Controls are on or not</para>
    /// </summary>
    internal static bool LoadVibrateControls() {
        return EncryptPrefs.GetBool(vibrateToggle);
    }
}
