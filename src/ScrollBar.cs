/*
 * Scrolls the linked scroll view by the set direction on each click.
 */
using UnityEngine;

public class ScrollBar : MonoBehaviour
{
    public UIScrollView scrollView;
    public int direction;

    public void OnClick()
    {
        scrollView.Scroll(direction);
    }
}
