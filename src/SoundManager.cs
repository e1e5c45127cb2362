/*
 * Plays the game's music and sound effects through ten AudioSource fields, gated by the
 * "soundPref" PlayerPrefs value, where 0 (the default) means sound is on. Start reads that value
 * and calls setSoundManager, which turns every source's GameObject on or off and starts the home
 * screen track when enabling. Other code calls PlaySoundType with a SoundType, which checks the
 * preference again and hands the matching source to PlayAudio.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource homescreen;
    public AudioSource background;
    public AudioSource bounce;
    public AudioSource click;
    public AudioSource throwSound;
    public AudioSource grabDiamond;
    public AudioSource radiator;
    public AudioSource reachDestination;
    public AudioSource gameOver;
    public AudioSource levelComplete;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("soundPref", 0) != 0)
        {
            setSoundManager(false);
        }
        else
        {
            setSoundManager(true);
        }
    }

    /// <summary>
    /// Deactivating the GameObjects keeps every source silent while sound is off; passing true also
    /// starts the home screen music right away.
    /// </summary>
    public void setSoundManager(bool active)
    {
        homescreen.gameObject.SetActive(active);
        background.gameObject.SetActive(active);
        bounce.gameObject.SetActive(active);
        click.gameObject.SetActive(active);
        throwSound.gameObject.SetActive(active);
        grabDiamond.gameObject.SetActive(active);
        radiator.gameObject.SetActive(active);
        reachDestination.gameObject.SetActive(active);
        gameOver.gameObject.SetActive(active);
        levelComplete.gameObject.SetActive(active);

        if (active)
        {
            PlaySoundType(SoundType.HOMECREEN);
        }
    }

    public void PlaySoundType(SoundType sound)
    {
        // The preference is checked on every call, so a stored 1 turns each request into a no-op
        // even if the sources are active.
        if (PlayerPrefs.GetInt("soundPref", 0) == 0)
        {
            switch (sound)
            {
                // The home screen and background tracks exclude each other: starting one stops the
                // other.
                case SoundType.HOMECREEN:
                    PlayAudio(homescreen);
                    background.Stop();
                    break;
                case SoundType.BACKGROUND:
                    PlayAudio(background);
                    homescreen.Stop();
                    break;
                case SoundType.BOUNCE:
                    PlayAudio(bounce);
                    break;
                case SoundType.CLICK:
                    PlayAudio(click);
                    break;
                case SoundType.THROW:
                    PlayAudio(throwSound);
                    break;
                case SoundType.GRAB_DIAMOND:
                    PlayAudio(grabDiamond);
                    break;
                case SoundType.RADIATOR:
                    PlayAudio(radiator);
                    break;
                case SoundType.REACH_DESTINATION:
                    PlayAudio(reachDestination);
                    break;
                case SoundType.GAME_OVER:
                    PlayAudio(gameOver);
                    break;
                case SoundType.LEVEL_COMPLETE:
                    PlayAudio(levelComplete);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Stopping first makes a sound replay from its start when triggered again before it finishes,
    /// such as rapid bounces.
    /// </summary>
    private void PlayAudio(AudioSource source)
    {
        if (source.isPlaying)
        {
            source.Stop();
        }
        source.Play();
    }
    
}
