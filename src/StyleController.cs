using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the target the next colour of the list at each run, starting over after the last.
/// </summary>
public class StyleController : SingletonBehaviour<StyleController>
{
    [SerializeField] private Graphic target;
    [SerializeField] private Color[] colors;
    private int index;

    public void RefreshColor()
    {
        target.color = colors[index];
        index = (index + 1) % colors.Length;
    }
}
