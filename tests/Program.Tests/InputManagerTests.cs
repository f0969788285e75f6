/*
 * Checks the input layer end to end. Each test builds a scene through Scene.InputManager or
 * Scene.PitGame, then feeds keyboard and mouse state into the stub Input statics or calls the
 * phone entry points on Control. It advances time with Scene.Frames and reads results through
 * Inputs.GetAxis and Inputs.GetButton, GUI.drawn, or the calls Scene.Sent returns. Phone input is
 * ignored while no phone is connected, so tests call Scene.Connect and step a frame before sending
 * joystick, gyro or button calls. The last test checks the text forms that the setup types print
 * for the phone.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class InputManagerTests
{
    [Fact]
    public void KeyboardAndMouseReachInputs()
    {
        Scene.InputManager();
        // An inverted mouse axis named Look on the X direction: Mouse X at 0.5 must read back as
        // -0.5.
        Scene.inputs.mouseAxes = new[] { new MouseAxis { name = "Look", direction = "X", inverted = true } };
        // buttons[0] is the button named Hold; binding DownArrow to its third key slot means that
        // key alone must press Hold, as the asserts after adding it check.
        Scene.inputs.buttons[0].tertiarykeycode = KeyCode.DownArrow;
        Input.keys.Add(KeyCode.LeftArrow);
        Input.axes["Mouse X"] = 0.5f;
        Assert.Equal(-1, Inputs.GetAxis("Horizontal"));
        Assert.Equal(-0.5f, Inputs.GetAxis("Look"));
        Assert.False(Inputs.GetButton("Hold"));
        Input.keys.Add(KeyCode.DownArrow);
        Assert.True(Inputs.GetButton("Hold"));
    }

    [Fact]
    public void KeyboardComesBeforeMouseAndPhone_BothKeysCancel()
    {
        Scene.InputManager();
        // A mouse axis reusing the keyboard axis name Horizontal, so both sources feed one name
        // and the order between them shows.
        Scene.inputs.mouseAxes = new[] { new MouseAxis { name = "Horizontal", direction = "X" } };
        Input.axes["Mouse X"] = 0.25f;
        Input.keys.Add(KeyCode.RightArrow);
        // RightArrow wins over the mouse's 0.25, because a nonzero keyboard value comes first.
        Assert.Equal(1, Inputs.GetAxis("Horizontal"));
        Input.keys.Add(KeyCode.LeftArrow);
        // With both arrows held the keyboard gives 0, so the read falls through to the mouse's
        // 0.25.
        Assert.Equal(0.25f, Inputs.GetAxis("Horizontal"));
        Scene.Frames(0.02f);
        // Before any phone connects, a joystick call is ignored and Vertical stays 0.
        Scene.control.Joy("Joy0", 0, 0.75f, default(NetworkMessageInfo));
        Assert.Equal(0, Inputs.GetAxis("Vertical"));
        Scene.Connect();
        Scene.Frames(0.02f);
        // A connected phone whose joystick x is 0 does not replace the mouse value, so Horizontal
        // still reads 0.25.
        Assert.Equal(0.25f, Inputs.GetAxis("Horizontal"));
        // The same call with a default NetworkMessageInfo is accepted once a phone is connected,
        // putting 0.75 on Vertical.
        Scene.control.Joy("Joy0", 0, 0.75f, default(NetworkMessageInfo));
        Assert.Equal(0.75f, Inputs.GetAxis("Vertical"));
    }

    [Fact]
    public void ServerStartsAndStops_HudShowsCodeUntilPhoneConnects()
    {
        Scene.PitGame<TiltPit>();
        Scene.Frames(0.02f);
        // After the first frame the game's server listens on port 25000 and accepts one
        // connection.
        Assert.Equal(25000, Network.listenPort);
        Assert.Equal(1, Network.maxConnections);
        // The connection code is the host's IP address, and the HUD draws it while no phone is
        // connected.
        Assert.Equal(Network.player.ipAddress, Inputs.ConnectionCode());
        Assert.Contains(Inputs.ConnectionCode(), GUI.drawn);
        Scene.Connect();
        Scene.Frames(0.02f);
        // A connected phone plus a frame activates the control, and the code leaves the HUD.
        Assert.True(Scene.control.activated);
        Assert.DoesNotContain(Inputs.ConnectionCode(), GUI.drawn);
        // StopServer drops every connection and disables the control component.
        Scene.control.StopServer();
        Assert.Empty(Network.connections);
        Assert.False(Scene.control.enabled);
    }

    [Fact]
    public void PhoneConnectsAndLeaves()
    {
        Control control = Scene.InputManager();
        Recorder center = new GameObject("center").AddComponent<Recorder>();
        // The Recorder on the player center collects the connect and disconnect messages, each
        // sent with a slot number.
        control.playerCenter = center.gameObject;
        control.checkGyro = true;
        control.overlay = new Texture2D(1024, 1024);
        Scene.Frames(0.02f);
        // Hold is pressed before the phone arrives; connecting must release it, as checked below.
        Scene.inputs.Pressed("Hold");
        NetworkPlayer phone = Scene.Connect();
        Assert.False(Inputs.GetButton("Hold"));
        Assert.Equal(phone.ToString(), control.players[0]);
        // With checkGyro set, the phone is told to enable its gyro through a call to all other
        // peers.
        Assert.Equal(new object[] { "EnableGyro", RPCMode.Others, true }, Scene.Sent("EnableGyro").Single());
        // Elements and joysticks each go as one string of semicolon-separated fields ending in $,
        // sent only to the new phone.
        Assert.Equal(new object[] { "SetElements", phone, "700;100;200;200;Button;Hold$" }, Scene.Sent("SetElements").Single());
        Assert.Equal(new object[] { "SetJoysticks", phone, "50;100;300;300;Joy0;0$" }, Scene.Sent("SetJoysticks").Single());
        // The 1024 by 1024 overlay goes as a SetImage header with the chunk count and size, then
        // SetImageData calls. Each of these carries an index and a base64 piece of at most 4095
        // characters; indices run from 0 upward, and the joined pieces decode to the overlay's PNG
        // bytes.
        object[] image = Scene.Sent("SetImage").Single();
        var chunks = Scene.Sent("SetImageData");
        Assert.Equal(new object[] { "SetImage", phone, chunks.Count, 1024, 1024 }, image);
        Assert.True(chunks.Count > 1);
        Assert.All(chunks, c => Assert.True(((string)c[3]).Length <= 4095));
        Assert.Equal(Enumerable.Range(0, chunks.Count), chunks.Select(c => (int)c[2]));
        Assert.Equal(control.overlay.EncodeToPNG(), Convert.FromBase64String(string.Concat(chunks.Select(c => (string)c[3]))));
        // On disconnect the slot goes back to an empty string, and the center hears slot 0 both
        // times.
        Scene.manager.SendMessage("OnPlayerDisconnected", phone);
        Assert.Equal(string.Empty, control.players[0]);
        Assert.Equal(new[] { "connected 0", "disconnected 0" }, center.heard);
    }

    [Fact]
    public void FullServerGivesNoSlot()
    {
        Control control = Scene.InputManager();
        Recorder center = new GameObject("center").AddComponent<Recorder>();
        control.playerCenter = center.gameObject;
        Scene.Frames(0.02f);
        NetworkPlayer first = Scene.Connect();
        // A second phone on a one-player control gets no slot: players keeps only the first, and
        // the center hears slot -1.
        Scene.Connect();
        Assert.Equal(new[] { first.ToString() }, control.players);
        Assert.Equal(new[] { "connected 0", "connected -1" }, center.heard);
    }

    [Fact]
    public void PhoneInputReachesTheGame()
    {
        Control control = Scene.InputManager();
        control.checkGyro = true;
        // The gyro's x and z components are exposed under these axis names.
        control.xaxis = "TiltX";
        control.zaxis = "TiltZ";
        Scene.Frames(0.02f);
        NetworkPlayer phone = Scene.Connect();
        Scene.Frames(0.02f);
        // Scene.From gives the sender info of this phone, so the calls count as coming from it.
        control.Joy("Joy0", 0.5f, -0.25f, Scene.From(phone));
        control.Gyro(new Vector3(1, 2, 3), Scene.From(phone));
        Assert.Equal(0.5f, Inputs.GetAxis("Horizontal"));
        Assert.Equal(-0.25f, Inputs.GetAxis("Vertical"));
        // Gyro (1, 2, 3) gives TiltX 1 and TiltZ 3, and GetMotion returns the whole vector.
        Assert.Equal(1, Inputs.GetAxis("TiltX"));
        Assert.Equal(3, Inputs.GetAxis("TiltZ"));
        Assert.Equal(new Vector3(1, 2, 3), control.GetMotion());
        // ButtonPress with 1 holds the button and with 0 releases it.
        control.ButtonPress("Hold", 1, Scene.From(phone));
        Assert.True(Inputs.GetButton("Hold"));
        control.ButtonPress("Hold", 0, Scene.From(phone));
        Assert.False(Inputs.GetButton("Hold"));
        Recorder target = Scene.manager.AddComponent<Recorder>();
        // Slider forwards the name and value to the target set with SetTarget, which records
        // Volume 0.5.
        control.SetTarget(target);
        control.Slider("Volume", 0.5f);
        Assert.Equal(new[] { "Volume 0.5" }, target.heard);
        // Emptying the connection list and stepping a frame clears phone input: motion goes back
        // to zero and Horizontal to 0.
        Network.connections = new NetworkPlayer[0];
        Scene.Frames(0.02f);
        Assert.Equal(Vector3.zero, control.GetMotion());
        Assert.Equal(0, Inputs.GetAxis("Horizontal"));
    }

    [Fact]
    public void MultiplayerNamesCarryThePlayerNumber()
    {
        Control control = Scene.InputManager(multiplayer: true, maxPlayers: 2);
        control.checkGyro = true;
        control.xaxis = "TiltX";
        Scene.Frames(0.02f);
        NetworkPlayer first = Scene.Connect();
        // The first phone leaves and comes back before the second joins; the second phone's input
        // must still land on player 1 and none on player 0.
        Scene.manager.SendMessage("OnPlayerDisconnected", first);
        Scene.manager.SendMessage("OnPlayerConnected", first);
        NetworkPlayer second = Scene.Connect();
        Scene.Frames(0.02f);
        control.Joy("Joy0", 0.5f, 0, Scene.From(second));
        control.ButtonPress("Hold", 1, Scene.From(second));
        control.Gyro(new Vector3(0.25f, 0, 0), Scene.From(second));
        Assert.Equal(0.5f, Inputs.GetAxis("Horizontal", 1));
        Assert.Equal(0, Inputs.GetAxis("Horizontal", 0));
        Assert.True(Inputs.GetButton("Hold", 1));
        Assert.False(Inputs.GetButton("Hold", 0));
        Assert.Equal(0.25f, Inputs.GetAxis("TiltX", 1));
        // In multiplayer the axis name carries the player number, so Inputs.GetAxis("TiltX", 1)
        // matches control.GetAxis("TiltX1").
        Assert.Equal(0.25f, control.GetAxis("TiltX1"));
        Assert.Equal(0, Inputs.GetAxis("TiltX", 0));
    }

    [Fact]
    public void GameTalksToOnePhone()
    {
        Control control = Scene.InputManager(multiplayer: true, maxPlayers: 2);
        Scene.Frames(0.02f);
        Scene.Connect();
        NetworkPlayer second = Scene.Connect();
        // SetDestination(1) aims the sends that follow at the second phone, player 1.
        control.SetDestination(1);
        control.SendInfo(400, 400, 200, 200, "Score \n 500", -1);
        control.SetColor(255, 0, 127);
        control.SendImage(new Texture2D(8, 8));
        // The last SendInfo argument, given as the int -1, arrives as the float -1f.
        Assert.Equal(new object[] { "SendInfo", second, 400, 400, 200, 200, "Score \n 500", -1f }, Scene.Sent("SendInfo").Single());
        Assert.Equal(new object[] { "SetColor", second, 255, 0, 127 }, Scene.Sent("SetColor").Single());
        Assert.Equal(second, Scene.Sent("SetImage").Last()[1]);
        Assert.Equal(second, Scene.Sent("SetImageData").Last()[1]);
    }

    [Fact]
    public void SetUpAsText()
    {
        Axis axis = new Axis { name = "Horizontal", positive = 275, negative = 276 };
        // Axis prints its name, positive key and negative key, here the RightArrow and LeftArrow
        // numbers.
        Assert.Equal("Horizontal;275;276", axis.Print());
        Assert.Equal("Axis", axis.Class());
        MouseAxis wheel = new MouseAxis { name = "Zoom", direction = "Z", inverted = true };
        // A Z mouse axis prints as ScrollWheel; the last field is 1 when inverted and -1 when not,
        // with 15 before it.
        Assert.Equal("Zoom;ScrollWheel;15;1", wheel.Print());
        Assert.Equal("MouseAxis", wheel.Class());
        Assert.Equal("Look;X;15;-1", new MouseAxis { name = "Look", direction = "X" }.Print());
        // An unset secondary key prints as None, followed by two zeros.
        Assert.Equal("Hold;Space;32;None;0;0", new InputData { name = "Hold", primary = "Space", primarykeycode = KeyCode.Space }.Print());
        Joystick stick = new Joystick { rect = new Rect(10, 100, 300, 200), type = 1, horizontal = "H", vertical = "V" };
        // The joystick prints under the name passed in, and its y comes out as 700 where the rect
        // has 100, while an Element prints its rect as given.
        Assert.Equal("10;700;300;200;Joy3;1", stick.Print("Joy3"));
        // An Element's type defaults to Button; an HSlider also prints its x and y values.
        Assert.Equal("5;6;7;8;Button;Fire", new Element { rect = new Rect(5, 6, 7, 8), funct = "Fire" }.Print());
        Assert.Equal("5;6;7;8;HSlider;Speed;0.5;1", new Element { rect = new Rect(5, 6, 7, 8), type = "HSlider", funct = "Speed", x = 0.5f, y = 1 }.Print());
        stick.Set(0.5f, -1);
        Joys joys = new Joys(stick);
        // After Set(0.5, -1), Check returns x for the horizontal name, y for the vertical name and
        // 0 for any other name, null included; Joys answers the same way for the stick it wraps.
        Assert.Equal(new[] { 0.5f, -1, 0 }, new[] { stick.Check("H"), stick.Check("V"), stick.Check("X") });
        Assert.Equal(new[] { 0.5f, -1, 0 }, new[] { joys.Check("H"), joys.Check("V"), joys.Check(null) });
        Assert.Equal(0, new Joystick().Check(null));
    }
}
