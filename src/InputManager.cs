using UnityEngine;

/// <summary>Which on-screen steering buttons are held.</summary>
public class InputManager : MonoBehaviour
{
    public static InputManager Instance;
    public bool buttonLeftPressed, buttonRightPressed;

    void Awake()
    {
        Instance = this;
    }
}
