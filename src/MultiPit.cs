/*
 * Runs a multiplayer descent in which each level is a randomly holed plate built 15 units below
 * the last. Up to eight balls are kept in players, indexed by the connection number from
 * PlayerConnected. Tilt's trigger handler sends Next and DestroyMe by message to the main camera's
 * object, so both act when this component sits there. Next builds the next level lower down.
 * Update eases this object down to 8 units above the new level. Once it settles, Update respawns
 * any ball that has fallen 30 units below the level.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public partial class MultiPit : MonoBehaviour
{
    public GameObject cube;
    public GameObject pit;
    public GameObject tilter;
    public GameObject ball;
    public float max = 10;
    public UnityEngine.Color[] colors;
    /// <summary>
    /// Holds the height of the current level. It starts at 0 and drops by 15 with each Next.
    /// </summary>
    int pos;
    Transform[] players;
    public GUIStyle scoreStyle;
    public Texture2D codeImage;

    public virtual void Start()
    {
        Physics.gravity = new Vector3(0, -19.62f, 0);
        // Eight slots, so connection numbers must lie in 0–7. colors needs an entry for each
        // number that is used.
        players = new Transform[8];
        Make(0);
    }
    /// <summary>
    /// y must convert to float. Start passes 0 and Next passes the int pos.
    /// </summary>
    public virtual void Make(object y)
    {
        // Hole width is random in [1.25, 2]. It also keeps the hole's centre at least width away
        // from the plate edge at ±max.
        float width = UnityEngine.Random.Range(1.25f, 2.0f);

        GameObject Base = ((GameObject)(Instantiate(tilter)));

        Vector3 basePosition = Base.transform.position;
        basePosition.y = Convert.ToSingle(y);
        Base.transform.position = basePosition;

        Vector3 size = (Base.collider as BoxCollider).size;
        // With max 10 and width 1.5, the collider becomes 17 units on x and on z.
        size.x = (max - width) * 2;
        (Base.collider as BoxCollider).size = size;

        size = (Base.collider as BoxCollider).size;
        size.z = (max - width) * 2;
        (Base.collider as BoxCollider).size = size;

        // For example, with max 10 and width 1.5, the hole's x and z are each random in [-8.5,
        // 8.5].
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

        // The four cubes are sized from the gaps between the plate edges at ±max and the hole
        // edges at pit ± width/2. Right's negative scale extends it back from the (max, max)
        // corner.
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

        // Positions and scales are set before parenting, so they are world values. Assigning
        // transform.parent keeps each child's world pose while making it move with Base.
        Pit.transform.parent = Base.transform;

        Left.transform.parent = Base.transform;

        Right.transform.parent = Base.transform;

        Front.transform.parent = Base.transform;

        Back.transform.parent = Base.transform;
    }
    public virtual void Next(GameObject player)
    {
        (player.GetComponent("Ball") as
            Ball).Score(500);
        // The next plate is built 15 units below, for example 0, then -15, then -30.
        pos -= 15;
        Make(pos);
    }
    public virtual void DestroyMe(object me)
    {
        UnityEngine.Object.Destroy(((UnityEngine.Object)(me)));
    }
    public virtual void Update()
    {
        // Lerp approaches the target but never reaches it exactly. Within 0.05 the height is
        // snapped to pos + 8 so this branch can end. Until then, the fall checks in the else
        // branch do not run.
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
        else
        {
            int i = 0;
            while (i < players.Length)
            {
                if (players[i] != null)
                {
                    // With pos -15, a ball below -45 is replaced at the top of the current level.
                    if (players[i].position.y < pos - 30)
                    {
                        Spawn(i);
                    }
                }
                ++i;
            }
        }
    }
    public virtual void PlayerConnected(int nr)
    {
        Debug.Log(nr);
        // A reconnecting number keeps its existing ball. The controller setup and score reset
        // below run in either case.
        if (players[nr] == null)
        {
            players[nr] =
                ((GameObject)(Instantiate(ball,
                                          new Vector3(0, pos + 10, 0),
                                          Quaternion.identity))).transform;
            // The material is cloned so that setting this player's colour leaves the prefab's
            // shared material unchanged.
            players[nr].renderer.material =
                (Material)Instantiate(ball.renderer.sharedMaterial);

            players[nr].renderer.material.SetColor("_ReflectColor", colors[nr]);
        }
        Inputs.control.SetDestination(nr);
        // Colour components in 0–1 are sent as 0–255 integers. For example, r 0.5 gives 127.
        Inputs.control.SetColor((int)(colors[nr].r * 255),
                                (int)(colors[nr].g * 255),
                                (int)(colors[nr].b * 255));


        Inputs.control.
            SendInfo(400, 400, 200, 200, "Score \n 0000", -1);

        Inputs.control.SendImage(codeImage);

        (players[nr].GetComponent("Ball") as
            Ball).player = nr;
        (players[nr].GetComponent("Ball") as
            Ball).score = 0;
    }
    /// <summary>
    /// nr must be a boxed int. The current ball is cloned rather than the prefab, and the old one
    /// is destroyed, so the slot keeps its index.
    /// </summary>
    public virtual void Spawn(System.Object nr)
    {
        Transform t = players[((int)(nr))];
        players[((int)(nr))] =
            ((Transform)(Instantiate(t,
                                     new Vector3(0, pos + 10, 0),
                                     Quaternion.identity)));

        UnityEngine.Object.Destroy(t.gameObject);
    }
    public virtual void OnGUI()
    {
        // Draws the code image in the top-right corner with the connection code over it.
        GUI.DrawTexture(new Rect(Screen.width - 260, 0, 256, 128), codeImage);
        GUI.
            Label
                (new Rect(Screen.width - 150,
                          74, 256, 128), Inputs.ConnectionCode(), scoreStyle);
    }
    public virtual void  Main() {
    }
}
