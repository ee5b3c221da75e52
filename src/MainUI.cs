using UnityEngine;

/// <summary>The main menu and its coin label.</summary>
public class MainUI : MonoBehaviour
{
    public static MainUI instance;
    public UILabel coin;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        coin.text = GameData.coin.ToString();
    }
}
