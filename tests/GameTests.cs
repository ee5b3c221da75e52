/*
 * Drives the game through the example scenes as the console program does, running 0.02 s frames
 * and reading widgets, saved prefs and static state. Scenes, prefs and statics outlive a test, so
 * the constructor wipes saved prefs, reloads GameData and resets time scale and race status before
 * each one. Race loads GamePlay and runs the given seconds. Run can stop early once its condition
 * holds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs of the race HUD and the lottery, driven through the scenes of example/ as the start drives them.</summary>
public class GameTests
{
    public GameTests()
    {
        Scenes.Register();
        // Deletes the prefs file so coins, stars and item counts start from defaults.
        PlayerPrefs.DeleteAll();
        GameData.Load();
        Time.timeScale = 1;
        RaceManager.type = Status.Race;
    }
    static HudController Race(float seconds)
    {
        SceneManager.LoadScene("GamePlay");
        Run(seconds);
        return HudController.instance;
    }
    static void Run(float seconds, Func<bool> until = null)
    {
        // Run(1.01f) gives 50.5 and so 51 frames, while Run(0) runs none; until is checked before
        // every frame.
        for (int i = 0; i < seconds / 0.02f && until?.Invoke() != true; i++)
            PlayerLoop.Frame(0.02f);
    }

    [Fact]
    public void RaceHudShowsTotalsClockSpeedPlaceAndLap()
    {
        HudController hud = Race(1.01f);
        // After 51 frames the player at speed 20 is behind bike1 at 21, so second, and still on
        // lap 1.
        Assert.Equal(("/4", "/3", "00:01:0", "80", "2", "1"), (hud.totalplayerslabel.text, hud.totallapslabel.text,
            hud.laptimelabel.text, hud.speedlabel.text, hud.positionlabel.text, hud.currentlaplabel.text));
    }

    [Fact]
    public void ItemSpendsOneAndFiresOrOpensTheStoreWhenNoneLeft()
    {
        // Stocks one of items 0 and 3, so each can be used once.
        GameData.itemValue[0] = GameData.itemValue[3] = 1;
        HudController hud = Race(0);
        // A call made while the race is stopped comes first; the assertions still expect one nitro
        // used and the stock at 0.
        RaceManager.StartRace = false;
        hud.OnSpeedItem();
        RaceManager.StartRace = true;
        hud.OnSpeedItem();
        hud.OnBackShootItem();
        Run(0.5f);
        Assert.Equal(("0", 0, true), (hud.itemValue[0].text, PlayerPrefs.GetInt("itemValue0"), RaceManager.instance.curBike.nitrolevel > 0));
        // FindLast picks the copy that Instantiate made, which is active while the original mine
        // stays hidden.
        Assert.True(PlayerLoop.objects.FindLast(o => o.name == "mine").activeSelf);
        hud.OnBackShootItem();
        // With item 3 gone, the call pauses time and opens the store on that item.
        Assert.Equal((0f, true, "Mine"), (Time.timeScale, hud.storeModule.activeSelf, ItemBuyUI.instance.nameLbl.text));
    }

    [Fact]
    public void WinningShowsScoreRewardsAndChainsThreeStars()
    {
        GameData.itemValue[0] = 1;
        HudController hud = Race(0);
        hud.OnSpeedItem();
        // Runs at most 20 s, stopping on the frame that shows the end panel.
        Run(20, () => hud.endModule.activeSelf);
        Assert.Equal(("1st", "00:13", "28658", 28658, "10000", 10000, 3, 0), (hud.orderLbl.text, hud.lapTime.text, hud.curScore.text,
            PlayerPrefs.GetInt("bestScore"), hud.coin.text, GameData.coin, GameData.GetStar(0), GameData.GetStar(1)));
        // Only the first star is shown at the finish; the others follow as each star's tween calls
        // back when it finishes.
        Assert.Equal(("star", null, false), (hud.star[0].spriteName, hud.star[1].spriteName, hud.menuBtn.activeSelf));
        Run(1.6f);
        Assert.Equal(("star", true, true), (hud.star[2].spriteName, hud.nextBtn.activeSelf, hud.menuBtn.activeSelf));
    }

    [Theory]
    [InlineData(-1)]
    [InlineData(0)]
    public void LastPlaceGetsNothingAndReplayTakesTheLockedNextPlace(int next)
    {
        GameData.SetStar(1, next);
        HudController hud = Race(0);
        // At 10 the player trails the other bikes at 18 to 21 and needs 30 s for three laps of
        // 100, so it finishes fourth within the 40 s.
        RaceManager.instance.curBike.topSpeed = 10;
        Run(40, () => hud.endModule.activeSelf);
        Assert.Equal(("4th", null, 0, null), (hud.orderLbl.text, hud.coin.text, GameData.coin, hud.star[0].spriteName));
        // With the next level locked (-1) the replay button takes nextBtn's place and nextBtn
        // stays hidden; with it unlocked (0) replay stays at the origin and next shows.
        Assert.Equal((next < 0 ? hud.nextBtn.transform.position : new Vector3(), next == 0, true), (hud.replayBtn.transform.position, hud.nextBtn.activeSelf, hud.replayBtn.activeSelf));
    }

    [Fact]
    public void PauseStopsTheRaceAndResumeBringsItBack()
    {
        HudController hud = Race(0.5f);
        (float, Status, bool, bool, bool, string) State() => (Time.timeScale, RaceManager.type, hud.blackScreen.activeSelf,
            AudioController.playing.Contains("engine"), CamSmoothFollow.instance.followVelocity, hud.laptimelabel.text);
        hud.OnPause();
        Run(1);
        // Time scale 0 makes each frame's deltaTime 0, so the lap clock stays at half a second.
        Assert.Equal((0f, Status.Pause, true, false, false, "00:00:5"), State());
        hud.OnResume();
        Assert.Equal((1f, Status.Race, false, true, true, "00:00:5"), State());
    }

    [Theory]
    [InlineData("OnMenuBtn", "MainUI", 0)]
    [InlineData("OnRePlayBtn", "HudController", 0)]
    [InlineData("OnNextLvlBtn", "HudController", 1)]
    public void LeavingLoadsTheSceneWithTimeAndStatusRestored(string button, string loaded, int level)
    {
        HudController hud = Race(0.1f);
        hud.OnPause();
        typeof(HudController).GetMethod(button).Invoke(hud, null);
        // Loading the scene destroyed the old HUD's object and removed it from the scene.
        Assert.DoesNotContain(hud.gameObject, PlayerLoop.objects);
        Assert.Contains(PlayerLoop.objects, o => o.name == loaded);
        Assert.Equal((1f, Status.Race, level), (Time.timeScale, RaceManager.type, PlayerPrefs.GetInt("selectedLevel")));
    }

    [Fact]
    public void ButtonsSteerWhileHeldAndGravityTiltSteers()
    {
        HudController hud = Race(0);
        Transform bike = RaceManager.instance.curBike.transform;
        hud.OnPressLeftControl();
        Run(1);
        hud.OnReleaseLeftControl();
        Run(1);
        // One held second at steer -1 moves x by -5, and the released second adds nothing.
        Assert.Equal(-5, bike.position.x, 0.01f);
        hud.OnGravityBtn();
        Input.acceleration = new Vector3(1, 0, 0);
        Run(1);
        // A tilt of 1 for one second moves +5, back to about 0.
        Assert.Equal((0, false), (Math.Round(bike.position.x), hud.controlBtn.activeSelf));
    }

    [Fact]
    public void SoundButtonPausesAllAndVolumeSetsEffectsAndMusic()
    {
        HudController hud = Race(0);
        hud.OnSoundBtn();
        Assert.Equal((true, 0), (AudioController.paused, PlayerPrefs.GetInt("isSound")));
        hud.OnSoundBtn();
        PlayerLoop.objects.Find(o => o.name == "volume").GetComponent<UISlider>().value = 0.5f;
        Assert.Equal((false, 1, 0.5f, 0.4f), (AudioController.paused, PlayerPrefs.GetInt("isSound"), AudioController.volume["SFX"], AudioController.volume["Music"]));
    }

    [Fact]
    public void LotteryRingShowsBikeItemAndCoinPrizes()
    {
        SceneManager.LoadScene("Main");
        // Index 1 skips the item's own background sprite and reads its icon.
        Assert.Equal(new[] { "online_car1", "Racer", "coinPack", "x 500", "item0", "Nitro" }, LotteryUI.instance.item.Take(3).SelectMany(o =>
            new[] { o.GetComponentsInChildren<UISprite>()[1].spriteName, o.GetComponentInChildren<UILabel>().text }));
    }

    [Fact]
    public void LotteryDrawTakesCoinsSpinsAndGrantsThePrize()
    {
        GameData.SetCoin(20000);
        SceneManager.LoadScene("Main");
        LotteryUI lottery = LotteryUI.instance;
        lottery.OnLottery1();
        // The second draw, made while the first still spins, must not take coins, so only 10000 of
        // 20000 are spent.
        lottery.OnLottery1();
        Assert.Equal((10000, "10000", false), (GameData.coin, MainUI.instance.coin.text, lottery.Btn1.isEnabled));
        Run(2);
        int code = LoadData.LotteryList[0].item[Array.FindIndex(lottery.item, o => o.GetComponentInChildren<UILabel>().text == lottery.centerLbl.text)];
        // A code below 10 unlocks a bike and 10 to 19 adds 10 of item code minus 10. Any other
        // code is a coin prize, so the coins left are code + 10000: code 500 gives 10500 - 500 -
        // 9999 = 1.
        Assert.Equal(1, code < 10 ? PlayerPrefs.GetInt("bike" + code) : code < 20 ? GameData.itemValue[code - 10] / 10 : GameData.coin - code - 9999);
        Assert.True(lottery.Btn1.isEnabled);
        lottery.OnLottery11();
        GameData.SetCoin(100000 - GameData.coin);
        lottery.OnLottery11();
        Assert.Equal((0, false), (GameData.coin, lottery.Btn2.isEnabled));
    }

    [Fact]
    public void SetStarKeepsTheBestAndUnlocksWithoutWiping()
    {
        GameData.SetStar(1, 2);
        // A lower star count must not replace level 1's 2, and level 3 must still read -1 after
        // SetStar(3, 0).
        GameData.SetStar(1, 0);
        GameData.SetStar(3, 0);
        Assert.Equal((2, -1), (GameData.GetStar(1), GameData.GetStar(3)));
    }
}
