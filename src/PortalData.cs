/*
 * Serializable record of a portal's colour and number as ints, plus position and scale.
 */
using UnityEngine;


[System.Serializable]
public class PortalData 
{
    public int portalColor;
    public int portalNumber;
    public Vector3 myPosition;
    public Vector3 myScale;
}
