/*
 * Plays the Hit state on this object's Animator when called.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public HapticFeedback hapticFeedback;
    public SoundManager soundManager;

    public void playHit()
    {
        GetComponent<Animator>().Play("Hit");
    }
}
