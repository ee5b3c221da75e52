using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's loading of the game's two scenes: each builds its objects and sets the fields that
/// the scripts read, the object of each named after its field.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.scenes["GamePlay"] = GamePlay;
        SceneManager.scenes["Main"] = MainMenu;
    }
    /// <summary>
    /// Gives each unset object field of behaviour a new object named after the field.
    /// </summary>
    static void Fill(MonoBehaviour behaviour)
    {
        foreach (FieldInfo f in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(behaviour) != null || !f.FieldType.IsSubclassOf(typeof(Object)))
                continue;
            GameObject o = new GameObject(f.Name);
            f.SetValue(behaviour, f.FieldType == typeof(GameObject) ? o : f.FieldType == typeof(Transform) ? o.transform : o.AddComponent(f.FieldType));
        }
    }
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o.AddComponent<T>();
    }
    static GameObject Hidden(string name)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        return o;
    }
    static Bike Racer(string name, float topSpeed)
    {
        Bike bike = Add<Bike>(name);
        bike.topSpeed = topSpeed;
        return bike;
    }
    static void GamePlay()
    {
        Add<InputManager>("InputManager");
        Add<CamSmoothFollow>("CamSmoothFollow");
        RaceManager race = Add<RaceManager>("RaceManager");
        Fill(race);
        race.curBike.rocket = new[] { Hidden("rocket"), Hidden("bigRocket") };
        race.curBike.mine = Hidden("mine");
        race.bikes = new[] { race.curBike, Racer("bike1", 21), Racer("bike2", 19), Racer("bike3", 18) };
        HudController hud = Add<HudController>("HudController");
        Fill(hud);
        hud.star = Enumerable.Range(0, 3).Select(i => Add<UISprite>("star" + i)).ToArray();
        foreach (UISprite star in hud.star)
            star.gameObject.AddComponent<TweenScale>().onFinished = hud.OnFinishStarAnimation;
        hud.itemValue = Enumerable.Range(0, 4).Select(i => Add<UILabel>("itemValue" + i)).ToArray();
        Fill(hud.storeModule.AddComponent<ItemBuyUI>());
        hud.nextBtn.transform.position = new Vector3(2, -2, 0);
        foreach (GameObject o in new[] { hud.endModule, hud.storeModule, hud.pauseModule, hud.blackScreen, hud.replayBtn, hud.nextBtn, hud.menuBtn })
            o.SetActive(false);
        Add<UISlider>("volume").onChange = hud.SetSoundVolume;
    }
    static void MainMenu()
    {
        Fill(Add<MainUI>("MainUI"));
        LotteryUI lottery = Add<LotteryUI>("LotteryUI");
        Fill(lottery);
        lottery.item = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            UISprite background = Add<UISprite>("item" + i);
            background.spriteName = "itemBg";
            background.transform.position = new Vector3(4 * (float)System.Math.Cos(i * System.Math.PI / 8), 4 * (float)System.Math.Sin(i * System.Math.PI / 8), 0);
            Add<UISprite>("icon" + i, background.gameObject);
            Add<UILabel>("label" + i, background.gameObject);
            lottery.item[i] = background.gameObject;
        }
        lottery.alphaEffect.gameObject.AddComponent<TweenRotation>();
        lottery.centerItem.gameObject.AddComponent<TweenScale>().onFinished = lottery.OnFinishMove;
        foreach (GameObject o in new[] { lottery.centerItems, lottery.centerLbl.gameObject, lottery.resNote })
            o.SetActive(false);
    }
}
