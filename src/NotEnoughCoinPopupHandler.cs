/*
 * Singleton notice shown when coins run short. Instance is set in Awake, and TurnOn shows the
 * background and panel, animates them and plays the popup sound.
 */
using UnityEngine;
using DG.Tweening;

public class NotEnoughCoinPopupHandler : MonoBehaviour {

    public GameObject panel;
    public UIButton bg;

    static NotEnoughCoinPopupHandler ins;
    public static NotEnoughCoinPopupHandler Instance{
        get{ return ins;}
        set{ins = value;}
    }

    void Awake () {
        ins = this;
    }

    public void TurnOn () {
        
        bg.tweenTarget = null;
        bg.gameObject.SetActive(true);
        panel.SetActive(true);
        // Slides in over 0.4 s, holds for 1.3 s, then slides to -4500 over 0.4 s. After 2.1 s in
        // all, both objects are hidden.
        Sequence s = DOTween.Sequence();
        s.Append(panel.transform.DOLocalMoveY(0, 0.4f));
        s.AppendInterval(1.3f);
        s.Append(panel.transform.DOLocalMoveY(-4500, 0.4f));
        s.OnComplete(() => {
            bg.gameObject.SetActive(false);
            panel.SetActive(false);
        });
        
        s.Play();

        
        WellaZo.SoundController.Instance.PlaySound(WellaZo.SoundController.Instance.popup, true);
    }
}
