// Does the engine's part for the tests: builds scenes the way the example does, out of the
// project's own classes on the engine stand-in, and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    public static GameObject manager;
    public static Control control;
    public static Inputs inputs;

    /// <summary>A fresh engine with the Input Manager object: NetworkView, Control, Inputs.</summary>
    public static Control InputManager(bool multiplayer = false, int maxPlayers = 1)
    {
        Engine.Reset();
        WiiAlbenix.avance = WiiAlbenix.recul = WiiAlbenix.gauche = WiiAlbenix.droite = false;
        WiiAlbenix.slowleft = WiiAlbenix.slowright = WiiAlbenix.myjump = WiiAlbenix.myfire = WiiAlbenix.mycam = false;
        manager = new GameObject("Input Manager");
        manager.AddComponent<NetworkView>();
        control = manager.AddComponent<Control>();
        control.multiplayer = multiplayer;
        control.maxPlayers = maxPlayers;
        control.joysticks = new[] { new Joystick { rect = new Rect(50, 600, 300, 300), horizontal = "Horizontal", vertical = "Vertical" } };
        control.gui = new[] { new Element { rect = new Rect(700, 100, 200, 200), funct = "Hold" } };
        control.overlay = new Texture2D(64, 32);
        inputs = manager.AddComponent<Inputs>();
        inputs.axes = new[]
        {
            new Axis { name = "Horizontal", positive = (int)KeyCode.RightArrow, negative = (int)KeyCode.LeftArrow },
            new Axis { name = "Vertical", positive = (int)KeyCode.UpArrow, negative = (int)KeyCode.DownArrow },
        };
        inputs.buttons = new[] { new InputData { name = "Hold", primary = "Space", primarykeycode = KeyCode.Space } };
        return control;
    }

    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>A pit game of type T on a "MainCamera" camera at y 8, with the prefabs ball, tilter, pit and cube.</summary>
    public static T PitGame<T>(bool multiplayer = false) where T : MonoBehaviour, new()
    {
        InputManager(multiplayer, multiplayer ? 2 : 1);
        GameObject ball = Prefab("ball");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Renderer>();
        ball.AddComponent<Collider>();
        ball.AddComponent<Ball>();
        GameObject tilter = Prefab("tilter");
        tilter.AddComponent<BoxCollider>();
        tilter.AddComponent<Tilt>();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 8, 0);
        camera.AddComponent<Camera>();
        T game = camera.AddComponent<T>();
        foreach (var prefab in new[] { ("ball", ball), ("tilter", tilter), ("pit", Prefab("pit")), ("cube", Prefab("cube")) })
        {
            typeof(T).GetField(prefab.Item1).SetValue(game, prefab.Item2);
        }
        typeof(T).GetField("codeImage").SetValue(game, new Texture2D(256, 128));
        return game;
    }

    public static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Engine.Frame(0.02f);
        }
    }

    public static T[] Live<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    /// <summary>A phone connects, as the engine reports it.</summary>
    public static NetworkPlayer Connect()
    {
        NetworkPlayer phone = new NetworkPlayer("127.0.0.1", 5000);
        Network.connections = Network.connections.Append(phone).ToArray();
        manager.SendMessage("OnPlayerConnected", phone);
        return phone;
    }

    public static NetworkMessageInfo From(NetworkPlayer phone)
    {
        return new NetworkMessageInfo { sender = phone };
    }

    /// <summary>What the phones were sent by that name, each as { name, target, args... }.</summary>
    public static List<object[]> Sent(string name)
    {
        return manager.GetComponent<NetworkView>().sent.FindAll(call => (string)call[0] == name);
    }

    /// <summary>Drops the ball into the pit of the lowest plate, as the pit trigger reports it.</summary>
    public static void IntoPit(Component ball)
    {
        Live<Tilt>().OrderBy(t => t.transform.position.y).First().SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
    }
}

/// <summary>A receiver for what Control hands on to its playerCenter and target.</summary>
public class Recorder : MonoBehaviour
{
    public List<string> heard = new List<string>();

    void PlayerConnected(int nr) { heard.Add("connected " + nr); }
    void PlayerDisconnected(int nr) { heard.Add("disconnected " + nr); }
    void Volume(float value) { heard.Add("Volume " + value); }
}
