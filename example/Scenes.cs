/*
 * Builds the game's two scenes when SceneManager asks for them by name. Each builder creates
 * objects with Add and has Fill give every empty public field that holds a GameObject or component
 * a new object named after the field. Then it sets what Fill cannot: arrays, tween callbacks,
 * positions and hidden panels. A component's Awake runs inside Add before Fill fills its fields,
 * while Start runs only after the builder returns, so by then every field is set.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The engine's loading of the game's two scenes; each field that the scripts read gets an object of its name.</summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.scenes["GamePlay"] = GamePlay;
        SceneManager.scenes["Main"] = MainMenu;
    }
    /// <summary>
    /// A field that already holds a value is left alone, and so is any field whose type does not
    /// derive from Object. Arrays such as Bike.rocket therefore stay null and are assigned by hand.
    /// A GameObject field gets the new object itself, a Transform field gets its transform, and any
    /// other component type is added to it.
    /// </summary>
    static T Fill<T>(T behaviour) where T : MonoBehaviour
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(behaviour) != null || !f.FieldType.IsSubclassOf(typeof(Object)))
                continue;
            GameObject o = new GameObject(f.Name);
            f.SetValue(behaviour, f.FieldType == typeof(GameObject) ? o : f.FieldType == typeof(Transform) ? o.transform : o.AddComponent(f.FieldType));
        }
        return behaviour;
    }
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject o = new GameObject(name);
        // With no parent the new object stays at the root.
        o.transform.parent = parent?.transform;
        return o.AddComponent<T>();
    }
    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject o in objects)
            o.SetActive(false);
    }
    static void GamePlay()
    {
        Add<InputManager>("InputManager");
        Add<CamSmoothFollow>("CamSmoothFollow");
        // Fill on RaceManager creates the object curBike with a Bike, and the second Fill gives
        // that bike its mine.
        RaceManager race = Fill(Add<RaceManager>("RaceManager"));
        Bike player = Fill(race.curBike);
        player.rocket = new[] { new GameObject("rocket"), new GameObject("bigRocket") };
        Hide(player.rocket[0], player.rocket[1], player.mine);
        // The player is listed first at the default top speed of 20. After one second the player's
        // z is 20 and bike1's is 21, so CalcRank puts the player second.
        race.bikes = new[] { player, Add<Bike>("bike1"), Add<Bike>("bike2"), Add<Bike>("bike3") };
        race.bikes[1].topSpeed = 21;
        race.bikes[2].topSpeed = 19;
        race.bikes[3].topSpeed = 18;
        HudController hud = Fill(Add<HudController>("HudController"));
        hud.star = Enumerable.Range(0, 3).Select(i => Add<UISprite>("star" + i)).ToArray();
        foreach (UISprite star in hud.star)
            star.gameObject.AddComponent<TweenScale>().onFinished = hud.OnFinishStarAnimation;
        hud.itemValue = Enumerable.Range(0, 4).Select(i => Add<UILabel>("itemValue" + i)).ToArray();
        // storeModule is the object Fill made for the HUD field; ItemBuyUI's icon and name label
        // are filled onto it here.
        Fill(hud.storeModule.AddComponent<ItemBuyUI>());
        // Places nextBtn off the origin, so a move of the replay button to it can be seen.
        hud.nextBtn.transform.position = new Vector3(2, -2, 0);
        Hide(hud.endModule, hud.storeModule, hud.pauseModule, hud.blackScreen, hud.replayBtn, hud.nextBtn, hud.menuBtn);
        Add<UISlider>("volume").onChange = hud.SetSoundVolume;
    }
    static void MainMenu()
    {
        Fill(Add<MainUI>("MainUI"));
        LotteryUI lottery = Fill(Add<LotteryUI>("LotteryUI"));
        lottery.item = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            UISprite background = Add<UISprite>("item" + i);
            // Sixteen steps of 0.3927 rad add up to about 6.283 rad, a full turn, so the items sit
            // evenly on a circle of radius 4; item 4 lands near (0, 4).
            background.transform.position = new Vector3(4 * (float)System.Math.Cos(i * 0.3927), 4 * (float)System.Math.Sin(i * 0.3927), 0);
            // Each item's own sprite is the background, so in the item's sprite list this icon
            // comes second.
            Add<UISprite>("icon" + i, background.gameObject);
            Add<UILabel>("label" + i, background.gameObject);
            lottery.item[i] = background.gameObject;
        }
        lottery.alphaEffect.gameObject.AddComponent<TweenRotation>();
        lottery.centerItem.gameObject.AddComponent<TweenScale>().onFinished = lottery.OnFinishMove;
        Hide(lottery.centerItems, lottery.centerLbl.gameObject, lottery.resNote);
    }
}
