// A plain stand-in for Unity's UI: the slider, kept within 0..1 as Unity's default slider keeps it.
namespace UnityEngine.UI;

public class Slider : Component
{
    float current;

    /// <summary>
    /// Setting value fires no onValueChanged here, unlike Unity's slider.
    /// </summary>
    public float value { get => current; set => current = System.Math.Clamp(value, 0f, 1f); }
}
