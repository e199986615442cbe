// Stand-in for the LeanTween tweening library: a tween sets its target at once; there is no
// renderer here to show the steps between.
using UnityEngine;

public enum LeanTweenType { easeOutQuad }

public class LTRect
{
    public Rect rect;
    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public class LTDescr
{
    public LeanTweenType ease;
    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
}

public static class LeanTween
{
    public static LTDescr scale(LTRect ltRect, Vector2 to, float time)
    {
        ltRect.rect.width = to.x;
        ltRect.rect.height = to.y;
        return new LTDescr();
    }

    public static LTDescr move(LTRect ltRect, Vector2 to, float time)
    {
        ltRect.rect.x = to.x;
        ltRect.rect.y = to.y;
        return new LTDescr();
    }
}
