/*
 * Runs the race screen's heads-up display and its button handlers. While the race is running,
 * Update turns the bike's speed and nitro into the speedometer needle, speed label and nitro
 * slider, advances the lap clock and asks RaceManager to recompute ranks. Item buttons spend
 * counts from GameData and open the store when a count is empty. OnFinishFader and
 * OnFinishStarAnimation build the end screen, and the Pause and Resume pair stores and restores
 * the race state. The menu, replay and next buttons restore time scale and race state before
 * loading a scene.
 */
using UnityEngine;

/// <summary>
/// HUD controller class.
/// Handles the on-screen buttons and 
/// processes accordingly.
/// </summary>
public class HudController : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the first instance only; later instances leave it pointing at the first.
    /// </summary>
    public static HudController instance;
    public TweenAlpha speedEffect;
    public GameObject controlBtn;
    public UISlider nitroslider;
    public UILabel speedlabel, laptimelabel, positionlabel, totalplayerslabel, currentlaplabel, totallapslabel;
    //endgame
    public UILabel orderLbl, bestScore, curScore, lapTime,coin;
    public UISprite[] star;
    public GameObject replayBtn, nextBtn, menuBtn;
    public UILabel[] itemValue;
    public GameObject endModule, playModule, storeModule, pauseModule, blackScreen, startLbl;
    /// <summary>
    /// Stays null until Update finds RaceManager's current bike, so the gauges start one frame
    /// after the race begins.
    /// </summary>
    Bike bike;
    [HideInInspector]
    public Transform needletr;
    public GameObject red;
    [HideInInspector]
    public GameObject[] yellow;

    void Awake()
    {
        //singleton pattern. do this to avoid multiple instances of it.
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {    
        // Only the denominators are set here; the current position and lap labels are written
        // elsewhere.
        totalplayerslabel.text = "/" + RaceManager.instance.totalPlayers.ToString();
        totallapslabel.text = "/" + RaceManager.instance.totalLaps.ToString();       
        Init();
        FlurryManager.LogEvent("Start " + GameData.selectedLevel.ToString());
    }
    private void Init()
    {
        time = 0;
        starid = 0;
        stars = 0;
        ChangeSoundBtn();
        ChangeGravityBtn();
    }
    public void UpdateItemData()
    {
        for (int i = 0; i < 4; i++)
        {
            itemValue[i].text = GameData.itemValue[i].ToString();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Nothing on the HUD moves before the start, including the lap clock, so the shown time
        // counts from the race start.
        if (!RaceManager.StartRace)
            return;
        if (bike != null)
        {
            // Faster means a larger clockwise turn; at speed 10 the angle is -60, and the +80
            // offset below gives a needle rotation of 20 degrees.
            float targetangle = -bike.speed * 6;
            // With nitro nearly empty the needle jitters up to 6 degrees further clockwise each
            // frame.
            if (Mathf.Abs(bike.nitrolevel) < 0.2f)
                targetangle = Random.Range(targetangle - 6, targetangle);
            needletr.rotation = Quaternion.Euler(new Vector3(0, 0, targetangle + 80));
            // Speed 20 shows 80; speeds at or below 12 are clamped to 0.
            int curspeed = (int)((bike.speed - 12) * 10f);
            if (curspeed < 0)
                curspeed = 0;
            // The label text is rewritten only when the whole-number value changes.
            if (curspeed != lastspeed)
            {
                speedlabel.text = curspeed.ToString();
                lastspeed = curspeed;
            }
            // Nitro level is on a 0 to 100 scale, while the slider takes 0 to 1.
            nitroslider.value = bike.nitrolevel / 100f;
        }
        else
            bike = RaceManager.instance.curBike;
        SetLapTime();
        RaceManager.instance.CalcRank();
    }
    /// <summary>
    /// Last value written to the speed label, compared each frame to skip redundant updates.
    /// </summary>
    int lastspeed;
    /// <summary>
    /// Race time in seconds, reset by Init and read again by OnFinishFader for the final time and
    /// score.
    /// </summary>
    float time;
    /// <summary>
    /// Index of the star currently animating on the end screen; stars is how many should light.
    /// </summary>
    int starid = 0;
    int stars = 0;
    public void SetLapTime()
    {
        time += Time.deltaTime;
        // Minutes, seconds and tenths: 75.35 s shows as 01:15:3.
        laptimelabel.text = string.Format("{0:00}:{1:00}:{2:0}", Mathf.Floor((time / 60f) % 60), Mathf.Floor(time % 60), Mathf.Floor((time * 10) % 10));
    }
    // The click events for each button.    
    public void OnShootItem()
    {
        if (CanUseItem(1))
        {
            RaceManager.instance.curBike.Shoot(0);
            AudioController.Play("rocket");
        }
    }
    public void OnBitShootItem()
    {
        if (CanUseItem(2))
        {
            RaceManager.instance.curBike.Shoot(1);
            AudioController.Play("rocket");
        }
    }
    public void OnSpeedItem()
    {
        if (CanUseItem(0))
        {
            RaceManager.instance.curBike.SetTargetNitro(160);
            AudioController.Play("boost");
        }
    }
    public void OnBackShootItem()
    {
        if (CanUseItem(3))
        {
            RaceManager.instance.curBike.PutMine();
            AudioController.Play("garage");
        }
    }
    /// <summary>
    /// Item ids are 0 for nitro, 1 and 2 for the two shots, and 3 for the mine, each indexing
    /// GameData.itemValue and the itemValue labels. A use decrements the count, reports tasks 2 and
    /// 3, refreshes the label and saves the count under "itemValue" plus the id. An empty count
    /// pauses the game and opens the store on that item instead.
    /// </summary>
    bool CanUseItem(int id)
    {
        if (!RaceManager.StartRace)
            return false;
        if (GameData.itemValue[id] > 0)
        {
            GameData.itemValue[id]--;

            GameData.SetTask(2, 1);
            GameData.SetTask(3, 1);

            itemValue[id].text = GameData.itemValue[id].ToString();
            PlayerPrefs.SetInt("itemValue" + id, GameData.itemValue[id]);
            return true;
        }
        else
        {
            Pause();
            storeModule.SetActive(true);
            ItemBuyUI.instance.Init(id);
        }
        return false;
    }
    public void OnFinishFader()
    {
        GameData.SetTask(4, 1);
        GameData.SetTask(5, 1);
        lapTime.text = string.Format("{0:00}:{1:00}", Mathf.Floor((time / 60f) % 60), Mathf.Floor(time % 60));
        print(RaceManager.rank);
        orderLbl.text = Language.Get("order" + RaceManager.rank);
        //score
        bestScore.text = GameData.bestScore.ToString();
        // Score falls by 100 per second: a 75.35 s race scores 30000 - 7535 = 22465, and any race
        // over 300 s scores 0.
        int score = 30000 - (int)(time * 100);
        if (score < 0)
            score = 0;
        curScore.text = score.ToString();
        if (score > GameData.bestScore)
        {
            GameData.bestScore = score;
            PlayerPrefs.SetInt("bestScore", score);
        }

        //star
        stars = 4 - RaceManager.rank;
        if (stars > 0)
        {
            // Only the first star starts here; OnFinishStarAnimation lights the rest one by one.
            star[0].spriteName = "star";
            star[0].GetComponent<TweenScale>().PlayForward();
            AudioController.Play("star");

            // Coins come from the level's reward table, indexed by rank minus one.
            int coinGet = LoadData.LevelList[GameData.selectedLevel].rewardCoin[RaceManager.rank - 1];
            coin.text = coinGet.ToString();
            GameData.SetCoin(coinGet);
            GameData.SetStar(GameData.selectedLevel, stars);
            // Passing 0 for the next level unlocks it, which the -1 check below relies on.
            GameData.SetStar(GameData.selectedLevel + 1, 0);
            FlurryManager.LogEvent("Win");
        }
        else
        {
            AudioController.Play("lose");
            FlurryManager.LogEvent("Lose");
            // On a loss the buttons appear at once, whereas on a win they wait for the star
            // animation.
            nextBtn.SetActive(true);
            replayBtn.SetActive(true);
            menuBtn.SetActive(true);
        }
        playModule.SetActive(false);
        endModule.SetActive(true);
        // When the next level is still locked, the replay button takes the next button's place and
        // the next button is hidden.
        if (GameData.GetStar(GameData.selectedLevel + 1) == -1)
        {
            replayBtn.transform.position = nextBtn.transform.position;
            nextBtn.SetActive(false);
            replayBtn.SetActive(true);
            menuBtn.SetActive(true);
        }
        RaceManager.StopRace = false;
    }
    public void OnFinishStarAnimation()
    {
        // Each call moves to the next star, lighting it while starid is below stars. When the
        // count reaches stars the end buttons are shown.
        starid++;
        if (starid < stars)
        {
            star[starid].spriteName = "star";
            star[starid].GetComponent<TweenScale>().ResetToBeginning();
            star[starid].GetComponent<TweenScale>().PlayForward();
            AudioController.Play("star");
        }
        if (starid == stars)
        {
            nextBtn.SetActive(true);
            replayBtn.SetActive(true);
            menuBtn.SetActive(true);
        }
    }
    void ShowStore(int id)
    {

    }
    /// <summary>
    /// Race status saved by Pause so that Resume and the scene buttons can put it back.
    /// </summary>
    Status typeBeforePause = Status.Race;
    void Pause()
    {
        // Setting the time scale to zero freezes physics and deltaTime, so the lap clock stops
        // too.
        Time.timeScale = 0;
        CamSmoothFollow.instance.followVelocity = false;
        typeBeforePause = RaceManager.type;
        RaceManager.type = Status.Pause;
        blackScreen.SetActive(true);
        AudioController.Stop("engine");
    }
    public void Resume()
    {
        blackScreen.SetActive(false);
        RaceManager.type = typeBeforePause;
        Time.timeScale = 1;
        CamSmoothFollow.instance.followVelocity = true;
        AudioController.Play("engine");
    }
    public void OnPause()
    {
        Pause();
        pauseModule.SetActive(true);
    }
    public void OnResume()
    {
        pauseModule.SetActive(false);
        Resume();
    }
    public void OnMenuBtn()
    {
        GameData.isPlaying = true;
        RaceManager.type = typeBeforePause;
        // Time.timeScale is global and carries across scene loads, so it is reset before leaving a
        // paused or finished race.
        Time.timeScale = 1;
        AdManager.instance.LoadScene("Main");
        AdManager.ShowAd();
        AdManager.LoadAd();
    }
    public void OnRePlayBtn()
    {
        RaceManager.type = typeBeforePause;
        Time.timeScale = 1;
        AdManager.instance.LoadScene("GamePlay");
        AdManager.ShowAd();
        AdManager.LoadAd();
    }
    public void OnNextLvlBtn()
    {
        GameData.selectedLevel++;
        // The new level index is saved before the GamePlay scene is reloaded.
        PlayerPrefs.SetInt("selectedLevel", GameData.selectedLevel);
        RaceManager.type = typeBeforePause;
        Time.timeScale = 1;
        AdManager.instance.LoadScene("GamePlay");
        AdManager.ShowAd();
        AdManager.LoadAd();
    }
    public void OnPressLeftControl()
    {
        InputManager.Instance.buttonLeftPressed = true;
    }
    public void OnReleaseLeftControl()
    {
        InputManager.Instance.buttonLeftPressed = false;
    }
    public void OnPressRightControl()
    {
        InputManager.Instance.buttonRightPressed = true;
    }
    public void OnReleaseRightControl()
    {
        InputManager.Instance.buttonRightPressed = false;
    }
    public void OnSoundBtn()
    {
        GameData.isSound = !GameData.isSound;
        PlayerPrefs.SetInt("isSound", GameData.isSound ? 1 : 0);
        ChangeSoundBtn();
    }
    public void OnGravityBtn()
    {
        GameData.isGravity = !GameData.isGravity;
        PlayerPrefs.SetInt("isGravity", GameData.isGravity ? 1 : 0);
        ChangeGravityBtn();
    }
    private void ChangeSoundBtn()
    {       
        if (GameData.isSound)
        {          
            AudioController.UnpauseAll(0f);
        }
        else
        {            
            AudioController.PauseAll(0f);
        }
    }
    public void SetSoundVolume()
    {
        if (UIProgressBar.current != null)
        {
            AudioController.SetCategoryVolume("SFX", UIProgressBar.current.value);
            // Music follows the same slider at 80 percent of the effects volume.
            AudioController.SetCategoryVolume("Music", UIProgressBar.current.value * 0.8f);
        }
    }
    private void ChangeGravityBtn()
    {
        // The on-screen steering button is shown only when gravity steering is off.
        controlBtn.SetActive(!GameData.isGravity);
    }
    void ChangeBtn(UIButton btn, string name)
    {

    }
}
