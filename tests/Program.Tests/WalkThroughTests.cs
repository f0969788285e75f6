/*
 * Walks the example's behaviours through scripted frames: each test starts from
 * Scene.InputManager, which resets the engine and clears the WiiAlbenix remote flags, then builds
 * objects with Make. Input comes from three places: held keys in Input, button presses through
 * Scene.inputs, and WiiAlbenix flags. Frames of 0.02 s then run, and positions, counters and
 * engine records are checked. Input.keys is cleared by the tests themselves where a later step
 * needs it empty. Tests run one at a time, as Scene's assembly attribute sets, because all of this
 * is static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WalkThroughTests
{
    /// <summary>
    /// Builds an object named after T, adds each type in beside first and T last, so T's sibling
    /// components already exist when T is added.
    /// </summary>
    static T Make<T>(params Type[] beside) where T : MonoBehaviour, new()
    {
        GameObject thing = new GameObject(typeof(T).Name);
        foreach (Type type in beside)
        {
            // AddComponent is generic, so each runtime Type is bound through MakeGenericMethod
            // before it is invoked.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(thing, null);
        }
        return thing.AddComponent<T>();
    }

    /// <summary>
    /// Runs the shared cycling check for one switcher type and returns a probe of the enabled
    /// camera, so the caller can keep pressing afterwards.
    /// </summary>
    static Func<int> Cycles<T>(Action press) where T : MonoBehaviour, new()
    {
        Scene.InputManager();
        T switcher = Make<T>();
        Camera[] cameras = Enumerable.Range(1, 7).Select(i => new GameObject("camera" + i).AddComponent<Camera>()).ToArray();
        for (int i = 0; i < 7; i++)
        {
            // The switcher's camera fields must be named camera1 to camera7, or GetField returns
            // null and SetValue throws.
            typeof(T).GetField("camera" + (i + 1)).SetValue(switcher, cameras[i]);
        }
        // Gives the 1-based number of the first enabled camera, or 0 when none is enabled, because
        // FindIndex returns -1.
        Func<int> on = () => Array.FindIndex(cameras, c => c.enabled) + 1;
        Scene.Frames(0.02f);
        Assert.Equal(1, on());
        for (int i = 2; i <= 8; i++)
        {
            // Waits 2 s before the first press and 1.1 s between later presses.
            Scene.Frames(i == 2 ? 2 : 1.1f);
            press();
            // Seven presses go from camera 2 to camera 7 and then wrap: at i = 8 the formula gives
            // (7 % 7) + 1 = 1.
            Assert.Equal((i - 1) % 7 + 1, on());
            Assert.Single(cameras, c => c.enabled);
        }
        return on;
    }

    [Fact]
    public void SevenCamerasCycle()
    {
        // A key-driven press is one frame with "c" in keysDown.
        Action key = () => { Input.keysDown.Add("c"); Engine.Frame(0.02f); };
        Func<int> on = Cycles<CameraCycleKey>(key);
        // A press made straight after the last switch, with no wait, leaves camera 1 on.
        key();
        Assert.Equal(1, on());
        Cycles<CameraCycleButton>(() => { Scene.inputs.Pressed("camera"); Engine.Frame(0.02f); Scene.inputs.Released("camera"); });
        // CameraSwitcher clears the remote flag when it switches, as the False assert inside the
        // returned check shows.
        on = Cycles<CameraSwitcher>(() => { WiiAlbenix.mycam = true; Engine.Frame(0.02f); });
        Assert.False(WiiAlbenix.mycam);
        // Raised again at once, the flag neither switches nor is cleared; it stays pending until
        // the 1.1 s later, when camera 2 comes on and the flag drops.
        WiiAlbenix.mycam = true;
        Engine.Frame(0.02f);
        Assert.Equal(1, on());
        Assert.True(WiiAlbenix.mycam);
        Scene.Frames(1.1f);
        Assert.Equal(2, on());
        Assert.False(WiiAlbenix.mycam);
    }

    [Fact]
    public void MoversFollowKeysAndRemote()
    {
        Scene.InputManager();
        // LateralMover with nr "1" reads the axis Lateral1, which is added here with RightArrow as
        // its positive key.
        Scene.inputs.axes = Scene.inputs.axes.Append(new Axis { name = "Lateral1", positive = (int)KeyCode.RightArrow }).ToArray();
        ForwardMover forward = Make<ForwardMover>();
        LateralMover lateral = Make<LateralMover>();
        lateral.nr = "1";
        JumpMover jump = Make<JumpMover>();
        Block block = Make<Block>(typeof(Rigidbody));
        block.rigidbody.velocity = new Vector3(0, -3, 0);
        Input.keys.UnionWith(new[] { KeyCode.UpArrow, KeyCode.RightArrow });
        Scene.inputs.Pressed("Jump");
        Scene.Frames(0.02f);
        // At the default slider, UpArrow moves the forward mover to z = -0.06 in one 0.02 s frame,
        // that is 3 units per second toward -z.
        Assert.Equal(new Vector3(0, 0, -0.06f), forward.transform.position);
        Assert.Contains("Speed", GUI.drawn);
        Assert.Equal(new Vector3(0.06f, 0, 0), lateral.transform.position);
        Assert.Equal(new Vector3(0, 0.5f, 0), jump.transform.position);
        // Block sets x and z to 5 and keeps the body's own y velocity of -3.
        Assert.Equal(new Vector3(5, -3, 5), block.rigidbody.velocity);
        Input.keys.Clear();
        Scene.inputs.ClearMe();
        forward.SpeedSliderValue = 4;
        WiiAlbenix.avance = WiiAlbenix.slowright = WiiAlbenix.myjump = true;
        Scene.Frames(0.02f);
        // With the slider at 4, avance moves from -0.06 to 0.06, a step of +0.12. slowright adds
        // 0.06 sideways, and myjump adds another 0.5.
        Assert.Equal(new Vector3(0, 0, 0.06f), forward.transform.position);
        Assert.Equal(new Vector3(0.12f, 0, 0), lateral.transform.position);
        Assert.Equal(new Vector3(0, 1, 0), jump.transform.position);
        WiiAlbenix.avance = WiiAlbenix.slowright = false;
        WiiAlbenix.recul = WiiAlbenix.slowleft = true;
        Scene.Frames(0.02f);
        // recul and slowleft undo one frame's step each: -0.12 forward and -0.06 sideways.
        Assert.Equal(new Vector3(0, 0, -0.06f), forward.transform.position);
        Assert.Equal(new Vector3(0.06f, 0, 0), lateral.transform.position);
    }

    [Fact]
    public void LookRotatorEasesTowardTheStick()
    {
        Scene.InputManager();
        LookRotator look = Make<LookRotator>();
        Input.keys.UnionWith(new[] { KeyCode.RightArrow, KeyCode.UpArrow });
        Scene.Frames(0.02f);
        // Right and Up give a target rotation of (-1, 2, 0) after one frame.
        Assert.Equal(new Vector3(-1, 2, 0), look.rotation);
        Scene.Frames(10);
        // After 10 s of easing the angles settle near 99.5 degrees yaw and 310.5 degrees pitch,
        // which is about -49.5 degrees.
        Assert.InRange(look.transform.localEulerAngles.y, 99, 100);
        Assert.InRange(look.transform.localEulerAngles.x, 310, 311);
    }

    [Fact]
    public void MouseLookTurnsByAxesModeRemoteAndSlider()
    {
        Scene.InputManager();
        Scene.inputs.mouseAxes = new[] { new MouseAxis { name = "Horizontal", direction = "X" } };
        MouseLook look = Make<MouseLook>(typeof(Rigidbody));
        Input.keys.UnionWith(new[] { KeyCode.RightArrow, KeyCode.UpArrow });
        Scene.Frames(0.02f);
        Assert.True(look.rigidbody.freezeRotation);
        // In the default mode, both angles take a step of 3 from the held Right and Up keys.
        Assert.Equal(new[] { 3f, 3f }, new[] { look.rotationX, look.rotationY });
        look.axes = RotationAxes.MouseX;
        look.RotationSliderValue = 4;
        Scene.Frames(0.02f);
        // In MouseX mode with slider 4, only rotationX moves, by 6 (3 to 9), and the transform's
        // yaw follows it.
        Assert.Equal(new[] { 9f, 3f }, new[] { look.rotationX, look.rotationY });
        Assert.Equal(9, look.transform.localEulerAngles.y, 3);
        look.axes = RotationAxes.MouseY;
        Scene.Frames(0.02f);
        Assert.Equal(new[] { 9f, 9f }, new[] { look.rotationX, look.rotationY });
        Input.keys.Remove(KeyCode.RightArrow);
        Input.axes["Mouse X"] = 0.1f;
        WiiAlbenix.gauche = true;
        Scene.Frames(0.02f);
        // In MouseY mode, rotationY still climbs by 6 from the held Up key, while the gauche flag
        // takes 6 off rotationX.
        Assert.Equal(new[] { 3f, 15f }, new[] { look.rotationX, look.rotationY });
        WiiAlbenix.gauche = false;
        WiiAlbenix.droite = true;
        Scene.Frames(0.02f);
        Assert.Equal(9, look.rotationX);
        WiiAlbenix.droite = false;
        look.axes = RotationAxes.MouseXAndY;
        Scene.Frames(0.02f);
        // rotationY reaches 27 from 15 over the two frames since the last check.
        Assert.Equal(27, look.rotationY);
    }

    [Fact]
    public void ClampAngleWrapsOnceThenClamps()
    {
        // 370 minus 360 is 10, and -370 plus 360 is -10. 100 is then clamped to 60, and -420 plus
        // 360 lands on -60, exactly the lower bound.
        Assert.Equal(10, MouseLook.ClampAngle(370, -360, 360));
        Assert.Equal(-10, MouseLook.ClampAngle(-370, -360, 360));
        Assert.Equal(60, MouseLook.ClampAngle(100, -60, 60));
        Assert.Equal(-60, MouseLook.ClampAngle(-420, -60, 60));
    }

    [Fact]
    public void ShooterFiresShellsWithinRateAndAmmo()
    {
        Scene.InputManager();
        GameObject shell = Scene.Prefab("shell");
        shell.AddComponent<Rigidbody>();
        Shooter gun = Make<Shooter>(typeof(AudioSource));
        gun.shellPrefab = shell;
        gun.proyectilevelocity = 10;
        gun.ammo = 2;
        gun.shotsound = new AudioClip();
        // Yawed 90 degrees, the gun's forward is +x, so a speed of 10 gives the shell a velocity
        // of (10, 0, 0).
        gun.transform.rotation = Quaternion.Euler(0, 90, 0);
        Scene.inputs.Pressed("Fire");
        Scene.Frames(0.5f);
        // Holding Fire for 0.5 s (25 frames) yields a single shell. The inactive prefab's
        // Rigidbody is not found by Live.
        Rigidbody first = Scene.Live<Rigidbody>().Single();
        Assert.Equal(new Vector3(10, 0, 0), first.velocity);
        Assert.Equal(1, gun.ammo);
        Assert.Equal(new[] { gun.shotsound }, gun.GetComponent<AudioSource>().played);
        Scene.inputs.ClearMe();
        WiiAlbenix.myfire = true;
        Scene.Frames(0.6f);
        Assert.Equal(2, Scene.Live<Rigidbody>().Length);
        Assert.Equal(0, gun.ammo);
        Assert.False(WiiAlbenix.myfire);
        WiiAlbenix.myfire = true;
        // With ammo at 0, the flag is left set and no shell is added.
        Scene.Frames(8.9f);
        Assert.Equal(2, Scene.Live<Rigidbody>().Length);
        Assert.True(WiiAlbenix.myfire);
        Scene.Frames(0.1f);
        // At 10.0 s in all, both shells still existed; after 10.1 s the first one is destroyed, so
        // the Object's bool conversion is false.
        Assert.False(first);
        Assert.Single(Scene.Live<Rigidbody>());
    }

    [Fact]
    public void SmoothFollowStaysBehindTheTarget()
    {
        Scene.InputManager();
        Transform target = new GameObject("target").transform;
        target.eulerAngles = new Vector3(0, 350, 0);
        SmoothFollow follow = Make<SmoothFollow>();
        SmoothFollow idle = Make<SmoothFollow>();
        follow.target = target;
        Scene.Frames(0.02f);
        // One frame moves yaw 0.6 degrees the short way, down past 0 to 359.4, rather than up
        // toward 350.
        Assert.Equal(359.4f, follow.transform.eulerAngles.y, 3);
        Assert.Equal(0.2f, follow.transform.position.y, 4);
        Assert.Equal(10, new Vector3(follow.transform.position.x, 0, follow.transform.position.z).magnitude, 4);
        Vector3 toTarget = target.position - follow.transform.position;
        Assert.Equal(toTarget * (1 / toTarget.magnitude), follow.transform.TransformDirection(Vector3.forward));
        // With no target set, the follower does not move.
        Assert.Equal(Vector3.zero, idle.transform.position);
    }

    [Fact]
    public void PushRigidbodyPushesOnlyFreeBodiesSideways()
    {
        Scene.InputManager();
        PushRigidbody pusher = Make<PushRigidbody>();
        Collider box = new GameObject("box").AddComponent<Collider>();
        Rigidbody body = box.gameObject.AddComponent<Rigidbody>();
        Action<float> hit = y => pusher.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = box, moveDirection = new Vector3(1, y, 0.5f) });
        hit(0.5f);
        // An upward hit direction of (1, 0.5, 0.5) loses its y and is doubled, giving (2, 0, 1).
        Assert.Equal(new Vector3(2, 0, 1), body.velocity);
        body.velocity = Vector3.zero;
        hit(-0.5f);
        body.isKinematic = true;
        hit(0);
        // A downward hit and a hit on a kinematic body both leave the velocity at zero; one assert
        // covers both.
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void LightsPulseOnTheirInput()
    {
        Scene.InputManager();
        Scene.inputs.axes = new[] { new Axis { name = "RotateHorizontal", positive = (int)KeyCode.RightArrow, negative = (int)KeyCode.LeftArrow } };
        Light[] lights = new[] { Make<HalfWavePulseUp>(typeof(Light)).light, Make<HalfWavePulseDown>(typeof(Light)).light, Make<LeftLightPulse>(typeof(Light)).light, Make<LeftTurnLight>(typeof(Light)).light, Make<RightTurnLight>(typeof(Light)).light };
        Input.keys.Add(KeyCode.RightArrow);
        Input.axes["Horizontal"] = -1;
        WiiAlbenix.gauche = true;
        Scene.Frames(0.1f);
        // wave runs from 0 to 1 with a 1 s period. At t = 0.1 it is cos(0.2π) × 0.5 + 0.5, about
        // 0.905, so a ×6 light would read about 5.43.
        float wave = (float)(Math.Cos(Time.time * 2 * Math.PI) * 0.5 + 0.5);
        Assert.Equal(new[] { 0, wave * 6, wave * 3, wave * 3, 0 }.Select(i => Math.Round(i, 4)), lights.Select(l => Math.Round(l.intensity, 4)));
        Input.keys.Clear();
        Input.keys.Add(KeyCode.LeftArrow);
        Input.axes["Horizontal"] = 1;
        WiiAlbenix.gauche = false;
        Scene.Frames(0.1f);
        wave = (float)(Math.Cos(Time.time * 2 * Math.PI) * 0.5 + 0.5);
        // When every input is reversed, the lit set flips: the up pulse and the right turn light
        // come on, and the down and left lights go dark.
        Assert.Equal(new[] { wave * 6, 0, 0, 0, wave * 3 }.Select(i => Math.Round(i, 4)), lights.Select(l => Math.Round(l.intensity, 4)));
    }

    [Fact]
    public void JetEngineRunsWhileVerticalIsNegative()
    {
        Scene.InputManager();
        JetEngine jet = Make<JetEngine>(typeof(ParticleEmitter), typeof(Light), typeof(AudioSource));
        jet.jetsound = new AudioClip();
        jet.soundrate = 0.05f;
        Input.keys.Add(KeyCode.DownArrow);
        Scene.Frames(0.1f);
        Assert.True(jet.particleEmitter.emit);
        Assert.Equal((float)(Math.Cos(Time.time * 2 * Math.PI) * 0.5 + 0.5) * 3, jet.light.intensity, 4);
        // With a soundrate of 0.05, 0.1 s of thrust plays the clip twice.
        Assert.Equal(2, jet.audio.played.Count);
        Input.keys.Clear();
        Scene.Frames(0.02f);
        Assert.False(jet.particleEmitter.emit);
        // One frame without DownArrow stops the emitter and zeroes the light.
        Assert.Equal(0, jet.light.intensity);
    }

    [Fact]
    public void ImageLoaderPutsTheGalleryImageOnTheRenderer()
    {
        Scene.InputManager();
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The text file holds the folder's file URI. The trailing slash makes EC1/ec1-ia-03.jpg
        // resolve inside the folder.
        File.WriteAllText(Path.Combine(folder, "URLMiledex.txt"), new Uri(folder + "/").AbsoluteUri);
        Directory.CreateDirectory(Path.Combine(folder, "EC1"));
        File.WriteAllBytes(Path.Combine(folder, "EC1", "ec1-ia-03.jpg"), new Texture2D(3, 5).EncodeToPNG());
        Resources.folder = folder;
        ImageLoader loader = Make<ImageLoader>(typeof(Renderer));
        Scene.Frames(0.04f);
        Texture image = loader.renderer.material.mainTexture;
        // The 3 by 5 size shows the written image, not some default texture, reached the material
        // after two frames.
        Assert.Equal(new[] { 3, 5 }, new[] { image.width, image.height });
    }

    [Fact]
    public void GalleryLinksOpenThePage()
    {
        Scene.InputManager();
        Make<OpenPageOnTrigger>().SendMessage("OnTriggerEnter", new GameObject("visitor").AddComponent<Collider>());
        OpenUrlOnClick link = Make<OpenUrlOnClick>();
        link.SendMessage("OnMouseDown");
        Application.platform = RuntimePlatform.OSXWebPlayer;
        link.SendMessage("OnMouseDown");
        // Application.log holds, in call order, the trigger's page script, then the click's plain
        // address, then the web-player script form of the same address.
        Assert.Equal(new[]
        {
            "window.open('balise-010.html','framecc')",
            "http://virtual-gallery.example/gallery/perso/html/balise-010.html",
            "window.open('http://virtual-gallery.example/gallery/perso/html/balise-010.html');",
        }, Application.log);
    }

    [Fact]
    public void ReflectionRendersAllSixFacesEveryFrame()
    {
        Scene.InputManager();
        Reflection made = Make<Reflection>(typeof(Renderer), typeof(Camera));
        Reflection given = Make<Reflection>(typeof(Renderer), typeof(Camera));
        given.cubemap = new Cubemap(16, TextureFormat.ARGB32, false);
        Scene.Frames(0.04f);
        Assert.Same(made.cubemap, made.renderer.material.GetTexture("_Cube"));
        Assert.Null(given.renderer.material.GetTexture("_Cube"));
        // 63 sets all six face bits, and one entry is logged per frame, so two frames give two
        // entries whether the cubemap was made or given.
        Assert.Equal(new[] { 63, 63 }, made.cubemap.renders);
        Assert.Equal(new[] { 63, 63 }, given.cubemap.renders);
    }
}
