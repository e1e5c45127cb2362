/*
 * Pushes the ball away from a spot while the ball overlaps this trigger. OnTriggerStay2D sets
 * inside on the first overlap with a "Ball"-tagged collider, playing the hit, haptic and bounce
 * sound once. FixedUpdate then adds force each physics step until OnTriggerExit2D clears the flag.
 */
using UnityEngine;

public class ThrowSpot : MonoBehaviour
{
    public GameObject ball;
    public bool inside;
    private Rigidbody2D rigidbody2D;
    public int throwPower;

    // Start is called before the first frame update
    void Start()
    {
        inside = false;
        rigidbody2D = ball.GetComponent<Rigidbody2D>();
    }
    
    void FixedUpdate()
    {
        if (inside)
        {

            // Runs from the first child toward the ball, normalized so throwPower alone sets the
            // force.
            var dir = (ball.transform.position - transform.GetChild(0).position).normalized;
                rigidbody2D.AddForce(dir * throwPower);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ball" && !inside)
        { 
            inside = true;
            ball.GetComponent<Ball>().playHit();
            // A stored 0, the default, means vibration is on.
            if (PlayerPrefs.GetInt("vibratePref", 0) == 0)
            {
                ball.GetComponent<Ball>().hapticFeedback.DoLightImapactHaptic();
            }
            
            ball.GetComponent<Ball>().soundManager.PlaySoundType(SoundType.BOUNCE);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ball")
        {
            inside = false;
        }
    }
}
