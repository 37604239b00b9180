/*
 * Holds only a reference to its FanController and has no behaviour of its own.
 */
using UnityEngine; using System; using DG.Tweening;
using System.Collections; using System.Collections.Generic;

public class FanEffectAreaDetector : MonoBehaviour {

    public FanController myParent;

}
