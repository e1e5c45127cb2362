/*
 * Drives ThrowSpot's trigger and physics messages by hand and checks the hit, sound, push and
 * haptics they cause.
 */
using UnityEngine;
using Xunit;

public class ThrowSpotTests : HostTest
{
    [Fact]
    public void BallOnThePadIsHitOncePerEntryAndPushedAwayUntilItLeaves()
    {
        var scene = new Scene("");
        var pad = scene.throwSpot.gameObject;
        var collider = scene.ball.GetComponent<Collider2D>();
        var body = scene.ball.GetComponent<Rigidbody2D>();
        scene.throwSpot.transform.GetChild(0).position = new Vector3(4, 5, 0);
        pad.SendMessage("Start");
        PlayerPrefs.SetInt("vibratePref", 1);

        Assert.Equal("", Output(() => pad.SendMessage("OnTriggerStay2D", new GameObject("Rock").AddComponent<Collider2D>())));
        var entry = Output(() =>
        {
            pad.SendMessage("OnTriggerStay2D", collider);
            pad.SendMessage("OnTriggerStay2D", collider);
        });
        Assert.Equal("Animation Hit plays on Ball\nSound plays: bounce\n", entry);

        pad.SendMessage("FixedUpdate");
        // Ball at (0,5,0) minus Center at (4,5,0) is (-4,0,0), which normalised is (-1,0,0), and
        // times throwPower 10 gives the expected velocity.
        Assert.Equal(new Vector3(-10, 0, 0), body.velocity);
        pad.SendMessage("OnTriggerExit2D", collider);
        pad.SendMessage("FixedUpdate");
        // The velocity is unchanged after the exit, so no push happens once the ball has left.
        Assert.Equal(new Vector3(-10, 0, 0), body.velocity);

        PlayerPrefs.SetInt("vibratePref", 0);
        // Haptics are expected only with vibratePref 0, not with 1.
        Assert.Contains("Haptic: light impact", Output(() => pad.SendMessage("OnTriggerStay2D", collider)));
    }
}
