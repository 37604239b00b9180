/*
 * Marker component; WireDestroyer finds and destroys every object that carries it.
 */
using UnityEngine;

public class WireController : MonoBehaviour
{
    int counter = -1;
}
