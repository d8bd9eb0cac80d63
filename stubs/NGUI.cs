// Stand-in for the NGUI toolkit: plain widgets that keep what they are given; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public float fillAmount;
}

public class UISlider : MonoBehaviour
{
}

// The button pulse; NGUI animates its scale while it is enabled.
public class TweenScale : MonoBehaviour
{
    public void ResetToBeginning()
    {
    }
}
