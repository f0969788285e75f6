/*
 * Drives the pit games through Scene.PitGame: TiltPit, BlockPit and MultiPit are started and
 * stepped with Scene.Frames. Results are read from live objects (Scene.Live), plate tilt, camera
 * height and the HUD texts in GUI.drawn. Scene.IntoPit drops the ball into a pit, which scores,
 * raises the multiplier and builds a lower level, and a ball that falls far enough costs a life
 * and respawns. Tilt turns the plate's z angle into a signed value so the asserts can use negative
 * ranges.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PitGameTests
{
    /// <summary>
    /// eulerAngles.z comes back in 0 to 360; values above 180 are shifted down by 360, so 342 reads
    /// -18 and 10 stays 10.
    /// </summary>
    static float Tilt(Tilt plate)
    {
        float z = plate.transform.eulerAngles.z;
        return z > 180 ? z - 360 : z;
    }

    [Fact]
    public void TiltPitStartsAndTiltsWithHold()
    {
        Scene.PitGame<TiltPit>();
        Scene.Frames(0.02f);
        // The first frame spawns one ball at height 10 above a single plate at height 0 with five
        // child objects.
        Assert.Equal(new Vector3(0, 10, 0), Scene.Live<Rigidbody>().Single().transform.position);
        Tilt plate = Scene.Live<Tilt>().Single();
        Assert.Equal(0, plate.transform.position.y);
        Assert.Equal(5, plate.transform.children.Count);
        // The HUD shows score, then lives, then the connection code, since no phone is connected.
        Assert.Equal(new[] { "SCORE 0", "2 LIVES", Inputs.ConnectionCode() }, GUI.drawn);
        Input.keys.Add(KeyCode.RightArrow);
        Scene.Frames(1);
        // An arrow alone does not tilt the plate. Holding Space together with RightArrow tilts it
        // to between -18 and -20 degrees in one second, and after Space is released it returns to
        // within 0.2 degrees of level in five seconds.
        Assert.Equal(0, Tilt(plate));
        Input.keys.Add(KeyCode.Space);
        Scene.Frames(1);
        Assert.InRange(Tilt(plate), -20, -18);
        Input.keys.Remove(KeyCode.Space);
        Scene.Frames(5);
        Assert.InRange(Tilt(plate), -0.2f, 0);
    }

    [Fact]
    public void TiltPitPitsScoreAndBuildLowerLevels()
    {
        Scene.PitGame<TiltPit>();
        Scene.Frames(0.02f);
        Rigidbody ball = Scene.Live<Rigidbody>().Single();
        Tilt first = Scene.Live<Tilt>().Single();
        Scene.IntoPit(ball);
        Scene.Frames(0.02f);
        // One pit scores 500 and shows a 2X multiplier, and a second plate appears 15 units lower
        // while the first stays.
        Assert.Equal(new[] { "SCORE 500", "2 LIVES", "2X", Inputs.ConnectionCode() }, GUI.drawn);
        Assert.Equal(new[] { 0f, -15f }, Scene.Live<Tilt>().Select(t => t.transform.position.y));
        // The camera is moving down after one frame and settles at -7 within five seconds.
        Assert.InRange(Camera.main.transform.position.y, -7, 7.9f);
        Scene.Frames(5);
        Assert.Equal(-7, Camera.main.transform.position.y);
        Scene.IntoPit(ball);
        Scene.Frames(1.9f);
        // The second pit at 2X adds 1000, giving 500 + 2 * 500 = 1500, and the multiplier climbs
        // to 3X.
        Assert.Contains("SCORE 1500", GUI.drawn);
        Assert.Contains("3X", GUI.drawn);
        // The first plate still exists 1.9 seconds later and is gone 0.2 seconds after that,
        // leaving plates at -15 and -30.
        Assert.True(first);
        Scene.Frames(0.2f);
        Assert.False(first);
        Assert.Equal(new[] { -15f, -30f }, Scene.Live<Tilt>().Select(t => t.transform.position.y));
    }

    [Fact]
    public void TiltPitLostBallsCostLives_NoLivesNoBall()
    {
        Scene.PitGame<TiltPit>();
        Scene.Frames(0.02f);
        for (int lives = 1; lives >= 0; lives--)
        {
            // Moving the ball to -30.5 counts as lost: it respawns at (0, 10, 0), and lives drop
            // from 2 to 1, then to 0.
            Scene.Live<Rigidbody>().Single().transform.position = new Vector3(0, -30.5f, 0);
            Scene.Frames(0.02f);
            Assert.Equal(new Vector3(0, 10, 0), Scene.Live<Rigidbody>().Single().transform.position);
            Assert.Contains(lives + " LIVES", GUI.drawn);
        }
        Scene.Live<Rigidbody>().Single().transform.position = new Vector3(0, -30.5f, 0);
        // With no lives left, a lost ball is not replaced, even while Space is held.
        Input.keys.Add(KeyCode.Space);
        Scene.Frames(0.1f);
        Assert.Empty(Scene.Live<Rigidbody>());
    }

    [Fact]
    public void TiltPitMultiplierRunsOutAfterEightSeconds()
    {
        Scene.PitGame<TiltPit>();
        Scene.Frames(0.02f);
        Scene.IntoPit(Scene.Live<Rigidbody>().Single());
        // The 2X multiplier is still shown at 7.9 seconds and is gone by 8.1.
        Scene.Frames(7.9f);
        Assert.Contains("2X", GUI.drawn);
        Scene.Frames(0.2f);
        Assert.DoesNotContain("2X", GUI.drawn);
    }

    [Fact]
    public void LevelsStayWithinMax()
    {
        TiltPit game = Scene.PitGame<TiltPit>();
        // Twenty levels are built at heights 0 down to -19 with max 5. Each pit's width must lie
        // in 1.25 to 2, and its centre must stay at least one width inside ±5, so a width of 2
        // keeps x and z within -3 to 3.
        game.max = 5;
        for (int i = 0; i < 20; i++)
        {
            game.Make(-i);
        }
        foreach (Tilt plate in Scene.Live<Tilt>())
        {
            Transform pit = plate.transform.children[0];
            float width = pit.localScale.x;
            Assert.InRange(width, 1.25f, 2);
            Assert.InRange(pit.position.x, -5 + width, 5 - width);
            Assert.InRange(pit.position.z, -5 + width, 5 - width);
            Assert.Equal(plate.transform.position.y, pit.position.y);
            // The plate's box collider is (5 - width) * 2 wide, 6 for a width of 2, checked to
            // four decimals; the second child sits at x -5, level with the plate, half a width
            // past the pit's z.
            Assert.Equal((5 - width) * 2, ((BoxCollider)plate.collider).size.x, 4);
            Assert.Equal(new Vector3(-5, plate.transform.position.y, pit.position.z + width / 2), plate.transform.children[1].position);
        }
    }

    [Fact]
    public void BlockPitReplacesBallAndPlate()
    {
        Scene.PitGame<BlockPit>();
        Scene.Frames(0.02f);
        Rigidbody ball = Scene.Live<Rigidbody>().Single();
        Tilt first = Scene.Live<Tilt>().Single();
        // Unlike TiltPit, a pit here destroys the ball and the current plate at once; no ball
        // exists for 1.9 seconds, and a new one appears at (0, -5, 0) by 2.1.
        Scene.IntoPit(ball);
        Assert.False(ball);
        Assert.False(first);
        Scene.Frames(1.9f);
        Assert.Empty(Scene.Live<Rigidbody>());
        Assert.Equal(new[] { "SCORE 500", "2 LIVES", "2X", Inputs.ConnectionCode() }, GUI.drawn);
        Scene.Frames(0.2f);
        Assert.Equal(new Vector3(0, -5, 0), Scene.Live<Rigidbody>().Single().transform.position);
        // Here 2X lasts longer: it is still shown 19.6 seconds after the pit and is gone by 20.2.
        Scene.Frames(17.5f);
        Assert.Contains("2X", GUI.drawn);
        Scene.Frames(0.6f);
        Assert.DoesNotContain("2X", GUI.drawn);
    }

    [Fact]
    public void MultiPitGivesEachPhoneItsBall()
    {
        MultiPit game = Scene.PitGame<MultiPit>(multiplayer: true);
        game.colors = new[] { new Color(1, 0.5f, 0), new Color(0, 0, 1) };
        // The game object is the player center, so connecting a phone spawns that phone's Ball.
        Scene.control.playerCenter = game.gameObject;
        Scene.Frames(0.02f);
        NetworkPlayer phone = Scene.Connect();
        Ball ball = Scene.Live<Ball>().Single();
        // Each ball gets its own material rather than the prefab's shared one, tinted with
        // colors[0] on _ReflectColor.
        Assert.NotSame(game.ball.renderer.sharedMaterial, ball.renderer.material);
        Assert.Equal(game.colors[0], ball.renderer.material.GetColor("_ReflectColor"));
        // The phone's color goes as ints from 0 to 255: (1, 0.5, 0) becomes 255, 127, 0.
        Assert.Equal(new object[] { "SetColor", phone, 255, 127, 0 }, Scene.Sent("SetColor").Single());
        Assert.Equal(new object[] { "SendInfo", phone, 400, 400, 200, 200, "Score \n 0000", -1f }, Scene.Sent("SendInfo").Single());
        // The score starts as 0000, and the last SetImage is a single chunk of 256 by 128.
        Assert.Equal(new object[] { "SetImage", phone, 1, 256, 128 }, Scene.Sent("SetImage").Last());
        Scene.Frames(0.02f);
        // In multiplayer the connection code stays on the HUD after a phone joins.
        Assert.Contains(Inputs.ConnectionCode(), GUI.drawn);
        Scene.control.ButtonPress("Hold", 1, Scene.From(phone));
        Scene.control.Joy("Joy0", 1, 1, Scene.From(phone));
        Scene.Frames(0.02f);
        // With Hold pressed and the joystick at (1, 1), the ball's velocity becomes (4, 0, -4).
        Assert.Equal(new Vector3(4, 0, -4), ball.rigidbody.velocity);
        Scene.IntoPit(ball);
        // A pit sends the phone its new score and leaves only the level at -15.
        Assert.Equal(new object[] { "SendInfo", phone, 400, 400, 200, 200, "Score \n 500", -1f }, Scene.Sent("SendInfo").Last());
        Assert.Equal(new[] { -15f }, Scene.Live<Tilt>().Select(t => t.transform.position.y));
        Scene.Frames(5);
        // Dropping the ball to -45.5 replaces it with a clone at (0, -5, 0) that keeps the score
        // of 500 and the player's color.
        ball.transform.position = new Vector3(0, -45.5f, 0);
        Scene.Frames(0.02f);
        Ball clone = Scene.Live<Ball>().Single();
        Assert.False(ball);
        Assert.Equal(new Vector3(0, -5, 0), clone.transform.position);
        Assert.Equal(500, clone.score);
        Assert.Equal(game.colors[0], clone.renderer.material.GetColor("_ReflectColor"));
    }

    [Fact]
    public void MultiplierHudShowsCodeUntilPhoneConnects()
    {
        Scene.InputManager();
        new GameObject("hud").AddComponent<MultiplierHud>();
        Scene.Frames(0.02f);
        // Before a phone connects, the hud draws only the connection code; after connecting and
        // one frame, it draws nothing.
        Assert.Equal(new[] { Inputs.ConnectionCode() }, GUI.drawn);
        Scene.Connect();
        Scene.Frames(0.02f);
        Assert.Empty(GUI.drawn);
    }
}
