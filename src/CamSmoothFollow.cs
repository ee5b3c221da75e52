using UnityEngine;

/// <summary>The race camera; followVelocity is off while the game is paused.</summary>
public class CamSmoothFollow : MonoBehaviour
{
    public static CamSmoothFollow instance;
    public bool followVelocity = true;

    void Awake()
    {
        instance = this;
    }
}
