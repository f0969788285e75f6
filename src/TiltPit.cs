/*
 * Runs a single-player descent with score, lives and a timed multiplier. It builds the same random
 * holed plates as the multiplayer version, with Make identical. Next is sent by Tilt when a ball
 * drops through a hole. It adds score, raises the multiplier, refills the 8-second tick and builds
 * the next level 15 units lower. Update eases this object down to the new level. Once it settles,
 * Update respawns a fallen ball or waits for "Hold" to spawn one. Each spawn uses up a life, and
 * the first is taken in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public partial class TiltPit : MonoBehaviour
{
    public GameObject cube;
    public GameObject pit;
    public GameObject tilter;
    public GameObject ball;
    public float max = 10;
    int pos;
    Transform player;
    GameObject destroy;
    /// <summary>
    /// Multiplier and tick together form a combo: each Next within 8 seconds of the last adds 500
    /// more than the previous one.
    /// </summary>
    int score;
    int lives = 3;
    int multiplier = 1;
    float tick = 5;

    public GUIStyle scoreStyle;
    public GUIStyle multiplierStyle;

    public Texture2D codeImage;

    public virtual void Start()
    {
        Physics.gravity = new Vector3(0, -19.62f, 0);
        Spawn();
        Make(0);
    }
    public virtual void Make(object y)
    {
        float width = UnityEngine.Random.Range(1.25f, 2.0f);

        GameObject Base = ((GameObject)(Instantiate(tilter)));

        Vector3 basePosition = Base.transform.position;
        basePosition.y = Convert.ToSingle(y);
        Base.transform.position = basePosition;

        Vector3 size = (Base.collider as BoxCollider).size;
        size.x = (max - width) * 2;
        (Base.collider as BoxCollider).size = size;

        size = (Base.collider as BoxCollider).size;
        size.z = (max - width) * 2;
        (Base.collider as BoxCollider).size = size;

        var pitPosition =
            new
                Vector3
                (
                UnityEngine.Random.Range(-max + width, max - width), Convert.ToSingle(y),
                UnityEngine.Random.Range(-max + width, max - width));

        GameObject Pit = ((GameObject)(Instantiate(pit)));

        Pit.transform.position = pitPosition;

        Pit.transform.localScale =
            new Vector3(width, width, 1);
        Debug.Log(pitPosition);

        GameObject Left = ((GameObject)(Instantiate(cube)));

        Left.transform.position =
            new Vector3(-max, Convert.ToSingle(y),
                        pitPosition.z + width / 2);

        Left.transform.localScale =
            new
                Vector3
                (max -
                 Left.transform.position.z, 1, Math.Abs(-max - pitPosition.x - width / 2));

        GameObject Right = ((GameObject)(Instantiate(cube)));

        Right.transform.position = new Vector3(max, Convert.ToSingle(y), max);

        Right.transform.localScale =
            new Vector3(-(max - pitPosition.z + width / 2), 1, -(max - (pitPosition.x + width / 2)));

        GameObject Front = ((GameObject)(Instantiate(cube)));

        Front.transform.position =
            new Vector3(pitPosition.x - width / 2, Convert.ToSingle(y),
                        -max);

        Front.transform.localScale =
            new Vector3(Math.Abs(-max - (pitPosition.z - width / 2)),
                        1, max - (pitPosition.x - width / 2));

        GameObject Back = ((GameObject)(Instantiate(cube)));

        Back.transform.position = new Vector3(-max, Convert.ToSingle(y), -max);

        Back.transform.localScale =
            new
                Vector3(Math.Abs(-max - (pitPosition.z + width / 2)), 1, Math.Abs(-max - (pitPosition.x - width / 2)));

        Pit.transform.parent = Base.transform;

        Left.transform.parent = Base.transform;

        Right.transform.parent = Base.transform;

        Front.transform.parent = Base.transform;

        Back.transform.parent = Base.transform;
    }
    public virtual void Next(object playerball)
    {
        // With multiplier 1 this adds 500. A quick second Next adds 1000, then 1500.
        score += multiplier * 500;
        multiplier++;
        tick = 8;
        pos -= 15;
        Make(pos);
    }
    /// <summary>
    /// Each call waits 2 seconds, then destroys the object saved by the previous call before saving
    /// this one. An old plate therefore survives until the following level's plate is handed over.
    /// </summary>
    public virtual IEnumerator DestroyMe(object me)
    {
        yield return new WaitForSeconds(2);
        if (destroy)
            UnityEngine.Object.Destroy(destroy);

        destroy = ((GameObject)(me));
    }
    public virtual void Update()
    {
        if (transform.position.y != pos + 8)
        {
            float y =
                Mathf.Lerp(transform.position.y, pos + 8,
                           Time.deltaTime * 2);

            Vector3 position = transform.position;
            position.y = y;
            transform.position = position;
            if (transform.position.y < pos + 8.05f)
            {
                if (transform.position.y > pos + 7.95f)
                {
                    position = transform.position;
                    position.y = pos + 8;
                    transform.position = position;
                }
            }
        }
        else if (player == null)
        {
            if (Inputs.GetButton("Hold"))
            {
                Spawn();
            }
        }
        else if (player.position.y < pos - 30)
        {
            // Destroying the ball and respawning at once consumes a life.
            UnityEngine.Object.Destroy(player.gameObject);

            Spawn();
        }

        // tick runs every frame. When it expires, the multiplier returns to 1 and tick holds at 0.
        if (tick > 0)
        {
            tick -= Time.deltaTime;
        }
        else
        {
            multiplier = 1;
            tick = 0;
        }
    }
    public virtual void Spawn()
    {
        // With 3 starting lives, three balls are given in all, including the one from Start.
        if (lives > 0)
        {
            player =  
                ((GameObject)(Instantiate(ball,
                                          new Vector3(0, pos + 10, 0),
                                          Quaternion.identity))).transform;

            lives--;
            multiplier = 1;
        }
    }
    public virtual void OnGUI()
    {
        GUI.color = Color.black;
        GUI.
            Label
                (new Rect(50, 20, 200, 50),
                 "SCORE " + score, scoreStyle);

        GUI.
            Label(new Rect(Screen.width - 150,
                           20, 200, 50), lives + " LIVES",
                  scoreStyle);

        if (multiplier > 1)
        {
            // The multiplier colour goes from green at tick 8 to red at tick 0. For example, tick
            // 4 gives (8-4)/8 = 0.5, halfway.
            GUI.
                color =
                    Color.
                        Lerp(Color.green, Color.red, (8 - tick) / 8);

            GUI.
                Label(new Rect(Screen.width / 2 -
                               50, 20, 100, 100), multiplier + "X",
                      multiplierStyle);
        }
        // The connection code image is shown centred until the controller is activated.
        if (!Inputs.control.activated)
        {
            GUI.color = Color.white;
            GUI.
                DrawTexture(new Rect(Screen.width / 2 - 128,
                                     Screen.height / 2 - 64, 256, 128), codeImage);

            GUI.
                Label
                    (new
                         Rect(Screen.width / 2 - 20,
                              Screen.height / 2 + 10, 256, 128),
                     Inputs.ConnectionCode(), scoreStyle);
        }
    }
    public virtual void  Main() {
    }
}
