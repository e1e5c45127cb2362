/*
 * Builds the objects that ApiScript, SoundManager, Ball and ThrowSpot expect, and wires their
 * public fields by hand. The constructor only builds the objects, and Start then sends Start to
 * the scripts that need it.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part of the game: the scene that the scripts' fields and GetChild calls need, laid out
// as the editor's inspector would.
public class Scene
{
    public readonly ApiScript api;
    public readonly SoundManager soundManager;
    public readonly Ball ball;
    public readonly ThrowSpot throwSpot;

    public Scene(string updateUrl)
    {
        api = new GameObject("ApiScript").AddComponent<ApiScript>();
        api.updateUrl = updateUrl;
        var panel = new GameObject("UpdatePanel");
        panel.transform.parent = api.transform;
        // The order fixes the child indices: LogText is child 0 and CancelButton is child 3, and
        // the tests read them by those indices.
        foreach (var name in new[] { "LogText", "Title", "UpdateButton", "CancelButton" })
            new GameObject(name).transform.parent = panel.transform;
        api.LogText = panel.transform.GetChild(0).gameObject.AddComponent<Text>();

        soundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        // Each public field of SoundManager gets an AudioSource on an object named after the
        // field, so a played sound is logged under that field's name.
        foreach (var field in typeof(SoundManager).GetFields())
            field.SetValue(soundManager, new GameObject(field.Name).AddComponent<AudioSource>());

        var ballObject = new GameObject("Ball") { tag = "Ball" };
        ballObject.transform.position = new Vector3(0, 5, 0);
        ballObject.AddComponent<Rigidbody2D>();
        ballObject.AddComponent<Collider2D>();
        ballObject.AddComponent<Animator>();
        ball = ballObject.AddComponent<Ball>();
        ball.hapticFeedback = ballObject.AddComponent<HapticFeedback>();
        ball.soundManager = soundManager;

        throwSpot = new GameObject("ThrowSpot").AddComponent<ThrowSpot>();
        throwSpot.ball = ballObject;
        throwSpot.throwPower = 10;
        new GameObject("Center").transform.parent = throwSpot.transform;
    }

    public void Start()
    {
        // Ball gets no Start message, and api is started first.
        foreach (MonoBehaviour script in new MonoBehaviour[] { api, soundManager, throwSpot })
            script.gameObject.SendMessage("Start");
    }
}
