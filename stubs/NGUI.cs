// Stand-in for NGUI: the widgets and tweens that the game calls. Nothing is drawn; widgets keep what they show.
using UnityEngine;

/// <summary>A text widget.</summary>
public class UILabel : MonoBehaviour
{
    public enum Overflow
    {
        ClampContent
    }
    public string text;
    public Overflow overflowMethod;
}

/// <summary>A sprite widget.</summary>
public class UISprite : MonoBehaviour
{
    public string spriteName;
}

/// <summary>A bar from 0 to 1; current is the bar whose change is being handled.</summary>
public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public System.Action onChange;
    float bar;

    public float value
    {
        get => bar;
        set
        {
            bar = System.Math.Clamp(value, 0f, 1f);
            current = this;
            onChange?.Invoke();
            current = null;
        }
    }
}

/// <summary>A bar that the player drags.</summary>
public class UISlider : UIProgressBar
{
}

/// <summary>A button.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

/// <summary>A tween: once played it runs for its duration, then calls onFinished.</summary>
public class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    public System.Action onFinished;
    float time;
    bool playing;

    public void ResetToBeginning() => time = 0;
    public void PlayForward() => playing = true;
    protected void Update()
    {
        if (!playing)
            return;
        time += Time.deltaTime;
        if (time >= duration)
        {
            playing = false;
            onFinished?.Invoke();
        }
    }
}

/// <summary>Fades a widget.</summary>
public class TweenAlpha : UITweener
{
}

/// <summary>Scales a widget.</summary>
public class TweenScale : UITweener
{
}

/// <summary>Turns a widget.</summary>
public class TweenRotation : UITweener
{
}
