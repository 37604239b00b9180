/*
 * Five parameterless public methods, each playing one clip field of SoundController.Instance
 * through PlaySound; having no parameters lets an animation event call them by name.
 */
using UnityEngine;
using WellaZo;

public class PlaySoundWithAnimation : MonoBehaviour
{
    public void PlaySoundPangSound()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.pot_Upgrade);
    }
    public void PlaySoundPopup()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.popup);
    }
    public void PlaySoundSharala()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.Shalara);
    }
    public void PlayDroppingSeedAtIntro()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.introDroppingSeed);
    }
    public void PlayDroppingSeedAtIntro2()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.introDroppingSeed2);
    }
}
