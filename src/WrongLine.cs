/*
 * While the left mouse button is held and isDrawable is false, the object turns toward the cursor
 * and stretches detectingArea's height to 0.8 times the cursor distance. After that, each frame
 * resets isDrawable: false if detectingAreaCollider overlaps any collider, true otherwise. The
 * aiming step therefore runs only on frames that follow a frame with an overlap.
 * firstWrongTouchObj is a static shared by every instance.
 */
using UnityEngine;

public class WrongLine : MonoBehaviour
{
    tk2dSprite thisRenderer;
    public Collider2D detectingAreaCollider;
    public GameObject detectingArea;
    public GameObject basicArea;
    Vector3 basicAreaOriginScale = new Vector3(.1f, .15f, .1f);
    Vector3 detectingAreaOriginScale = new Vector3(.1f, .08f, 1f);

    Color color = new Color32(255, 0, 4, 255);
    [HideInInspector]
    public bool isDrawable = false;
    public static GameObject firstWrongTouchObj = null;

    void Start()
    {
        // Clears any serialized value so the first Update starts out not drawable.
        isDrawable = false;
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && !isDrawable)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is zeroed so the rotation stays in the 2D plane even though the cursor point
            // carries the camera's depth.
            Vector3 dirVec = mousePos - transform.position;
            dirVec.z = 0;
            gameObject.transform.rotation = Quaternion.FromToRotation(Vector3.up, dirVec);
            // A cursor 5 units away gives a y scale of 4; x and z keep their original values.
            Vector3 newSize = new Vector3(detectingAreaOriginScale.x, dirVec.magnitude * 0.8f, detectingAreaOriginScale.z);
            detectingArea.transform.localScale = newSize;
            // Resets basicArea's local rotation, so it only follows the parent's new rotation.
            basicArea.transform.localEulerAngles = Vector3.zero;
        }
        int olCount = isOverlaped();
        if (olCount > 0)
        {
            isDrawable = false;
        }
        else
        {
            isDrawable = true;
        }
    }
    public int isOverlaped()
    {
        ContactFilter2D cf = new ContactFilter2D();
        // The buffer holds 10, so the count returned is at most 10.
        Collider2D[] adjacentColliders = new Collider2D[10];
        int olCount = detectingAreaCollider.OverlapCollider(cf, adjacentColliders);
        return olCount;
    }

    Bounds Get2DBounds(Bounds aBounds)
    {
        // Setting the z extent to infinity gives a bounds that covers every depth, so only x and y
        // matter in tests against it.
        Vector3 lMaxBounds = aBounds.extents;
        lMaxBounds.z = Mathf.Infinity;
        aBounds.extents = lMaxBounds;
        return aBounds;
    }
}
