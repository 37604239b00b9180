/*
 * Plays the trampoline animation when a "Seed"-tagged object hits its collider, and records that
 * seed and its velocity when it enters the trigger. Jump, a parameterless method that an animation
 * event can call, sets the recorded seed's velocity from the stored value.
 */
using UnityEngine;
using WellaZo;

public class TrampolineManager : MonoBehaviour
{
    bool onTop = false;
    Animator anim;
    Vector2 seedVelo;
    GameObject seed;

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();   
    }

    // collider, blocker가 부딪혔을 때
    void OnCollisionEnter2D(Collision2D other)
    {
        // 부딪힌 오브젝트가 Seed일때
        if (other.gameObject.CompareTag("Seed"))
        {
            // isStepped stays true until the seed leaves the trigger, where OnTriggerExit2D resets
            // it.
            anim.SetBool("isStepped", true);
            // trampoline 애니메이션 실행
            anim.Play("TrampolineJump");
        }
    }
    
    // trigger or element가 겹쳐졌을 때
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Seed"))
        {
            onTop = true;
            seed = other.gameObject;
            // The velocity is taken on entering the trigger, before the collision changes it, and
            // Jump uses this copy.
            seedVelo = other.gameObject.GetComponent<Rigidbody2D>().velocity;
            // A zero sideways speed becomes 1, so the 1.2 factor in Jump still pushes the seed
            // sideways.
            if (seedVelo.x == 0)
            {
                seedVelo.x = 1;
            }
            Debug.Log(" seedVelo :: " + seedVelo);
        }
            
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Seed"))
        {
            onTop = false;
            anim.SetBool("isStepped", false);
        }
    }

    void Jump()
    {
        // Flips and boosts the vertical speed, then clamps its size to 9: a stored y of -5 gives
        // 6.5 upward, and -8 gives 10.4, which is capped to 9. The stored x of 1 becomes 1.2.
        float yVel = seedVelo.y * -1.3f;
        if (Mathf.Abs(yVel) > 9.0f)
            yVel = (yVel > 0) ? 9f : -9f;

        // seed stays null until a Seed enters the trigger, so calling Jump before that throws
        // NullReferenceException.
        seed.GetComponent<Rigidbody2D>().velocity = new Vector2((seedVelo.x * 1.2f), yVel);
    }
}
