/*
 * Static calls show or hide an assigned blocker object through the shared singleton instance, so
 * callers need no reference to this component.
 */
using UnityEngine;

public class ClickBlocker : SingletonMonoBehaviour<ClickBlocker>
{
    public GameObject clickBlocker;

    public static void ShowBlocker()
    {
        ClickBlocker.Instance.ShowClickBlocker();
    }

    public static void HideBlocker()
    {
        ClickBlocker.Instance.HideClickBlocker();
    }

    private void ShowClickBlocker()
    {
        clickBlocker.SetActive(true);
    }

    private void HideClickBlocker()
    {
        clickBlocker.SetActive(false);
    }
}
