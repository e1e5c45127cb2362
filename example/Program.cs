using System;
using System.IO;
using UnityEngine;

// Plays the host: starts the ad server stand-in, builds and starts the scene, runs a frame, bounces
// the ball on the throw pad, then sends each line of standard input to ApiScript as a button press.
using var server = new AdServer(Path.Combine(AppContext.BaseDirectory, "data"));
Application.identifier = "com.example.ballgame";
Application.version = "1.0";
Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

var scene = new Scene(server.Url);
scene.Start();
MonoBehaviour.RunNextFrame();

var pad = scene.throwSpot.gameObject;
var collider = scene.ball.GetComponent<Collider2D>();
scene.ball.transform.position = new Vector3(0, 1, 0);
for (var step = 0; step < 3; step++)
{
    pad.SendMessage("OnTriggerStay2D", collider);
    pad.SendMessage("FixedUpdate");
}
scene.ball.transform.position = new Vector3(0, 5, 0);
pad.SendMessage("OnTriggerExit2D", collider);
pad.SendMessage("FixedUpdate");

string line;
while ((line = Console.ReadLine()) != null)
    scene.api.gameObject.SendMessage(line.Trim());
