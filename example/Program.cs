// The start: does the engine's part for the single-player pit game. It builds the scene out of
// the project's own classes on the engine stand-in (stubs/), runs frames and prints what the
// game shows and what a phone is sent.
using System;
using System.Linq;
using UnityEngine;

GameObject manager = new GameObject("Input Manager");
NetworkView view = manager.AddComponent<NetworkView>();
Control control = manager.AddComponent<Control>();
control.joysticks = new[] { new Joystick { rect = new Rect(50, 600, 300, 300), horizontal = "Horizontal", vertical = "Vertical" } };
control.gui = new[] { new Element { rect = new Rect(700, 100, 200, 200), funct = "Hold" } };
control.overlay = new Texture2D(64, 32);
// Inputs.Awake runs within this AddComponent and looks up the Control on this object, so Control
// must be added first.
Inputs inputs = manager.AddComponent<Inputs>();
inputs.axes = new[]
{
    new Axis { name = "Horizontal", positive = (int)KeyCode.RightArrow, negative = (int)KeyCode.LeftArrow },
    new Axis { name = "Vertical", positive = (int)KeyCode.UpArrow, negative = (int)KeyCode.DownArrow },
};
inputs.buttons = new[] { new InputData { name = "Hold", primary = "Space", primarykeycode = KeyCode.Space } };

// Prefabs stay inactive, so frames skip their behaviours and FindObjectsOfType leaves them out;
// only the copies made by Instantiate, which come out active, take part.
GameObject Prefab(string name)
{
    GameObject prefab = new GameObject(name);
    prefab.SetActive(false);
    return prefab;
}
GameObject ball = Prefab("ball");
ball.AddComponent<Rigidbody>();
ball.AddComponent<Renderer>();
ball.AddComponent<Collider>();
GameObject tilter = Prefab("tilter");
tilter.AddComponent<BoxCollider>();
tilter.AddComponent<Tilt>();

GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.transform.position = new Vector3(0, 8, 0);
camera.AddComponent<Camera>();
TiltPit game = camera.AddComponent<TiltPit>();
game.ball = ball;
game.tilter = tilter;
game.pit = Prefab("pit");
game.cube = Prefab("cube");
game.codeImage = new Texture2D(256, 128);

// Frames last 0.02 s each and their count is rounded: 1 s gives 50 frames.
void Frames(float seconds)
{
    for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
    {
        Engine.Frame(0.02f);
    }
}
// Engine.Frame clears GUI.drawn before the OnGUI calls, so this is what the last frame drew.
string Hud() => string.Join(" | ", GUI.drawn);

Frames(0.02f);
// Single throws unless exactly one active Tilt is live; the inactive prefab is not counted.
Tilt plate = (Tilt)UnityEngine.Object.FindObjectsOfType(typeof(Tilt)).Single();
Input.keys.UnionWith(new[] { KeyCode.Space, KeyCode.RightArrow });
Frames(1);
Console.WriteLine("Plate's tilt after holding Hold and Right for a second: " + plate.transform.eulerAngles);
Input.keys.Clear();

// Single needs exactly one active Rigidbody; the message below then hands the plate the ball's
// collider as a trigger hit, with no physics involved.
Rigidbody playing = (Rigidbody)UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Single();
plate.SendMessage("OnTriggerEnter", playing.collider);
Frames(0.02f);
Console.WriteLine("HUD after the ball dropped into the pit: " + Hud());

Frames(4);
playing.transform.position = new Vector3(0, -100, 0);
Frames(0.02f);
Console.WriteLine("HUD after the ball was lost: " + Hud());

NetworkPlayer phone = new NetworkPlayer("127.0.0.1", 5000);
Network.connections = new[] { phone };
// A phone connects only by being listed in Network.connections and by this message; what it is
// sent is read back from the view's sent list.
manager.SendMessage("OnPlayerConnected", phone);
foreach (object[] call in view.sent)
{
    // Strings over 40 characters are cut to 40 plus "...".
    Console.WriteLine("Phone was sent: " + string.Join(", ", call.Select(a => a is string s && s.Length > 40 ? s.Substring(0, 40) + "..." : a)));
}
Frames(0.02f);
Console.WriteLine("HUD with the phone connected: " + Hud());
