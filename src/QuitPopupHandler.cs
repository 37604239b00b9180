/*
 * Shows a quit-confirmation panel by tweening it to local Y 0 and enabling a blocker. No tweens it
 * to local Y 5000, then hides the popup and the blocker. Yes does the same tween, then hides the
 * popup and quits through NativeInterface.
 */
using UnityEngine;
using DG.Tweening;
using WellaZo;
using PriveLio;

public class QuitPopupHandler : MonoBehaviour
{
    public GameObject panel;
    public GameObject blocker;

    public void Init()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.popup);
        panel.transform.DOLocalMoveY(0, 0.7f).SetEase(Ease.OutBack);
        blocker.SetActive(true);
    }

    public void No()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.popup);
        // The popup and the blocker are hidden only once the tween completes, so the blocker keeps
        // catching input while the panel moves.
        panel.transform.DOLocalMoveY(5000, 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
            blocker.SetActive(false);
        });
    }

    public void Yes()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.popup);
        // The quit call waits for the tween to complete; the blocker is not turned off on this
        // path.
        panel.transform.DOLocalMoveY(5000, 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
            NativeInterface.ApplicationQuit();
        });
    }
}
