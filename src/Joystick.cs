/*
 * Holds on-screen control layouts and their current input values. Joystick and Element turn their
 * layout into semicolon-separated text through Print. Joystick and Joys report an axis value
 * through Check by matching the requested name against their horizontal or vertical axis name.
 * Joys is a copy of a Joystick's values and names, without its rect or type.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;

[Serializable]
public partial class Joystick
{
    public Rect rect;
    public float x;
    public float y;
    public string name;
    public int type;
    public string horizontal;
    public string vertical;
    public virtual void Set(float X, float Y)
    {
        x = X;
        y = Y;
    }
    public virtual string Print(object joystickName)
    {
        // Print also stores the given name. The cast needs a string or null.
        name = ((string)(joystickName));
        // The y value is flipped against a 1000-unit height, measured to the rect's far edge. For
        // example, y 100 and height 50 give 1000-(100+50) = 850.
        return
            rect.x + ";" + (1000 - (rect.y + rect.height)) +
            ";" + rect.width +
            ";" + rect.height + ";" + name + ";" + type;
    }
    public virtual float Check(object nam)
    {
        // A name that matches neither axis, including null, yields 0. The horizontal axis is
        // checked first.
        return
           
               Equals(nam, horizontal) ? x : Equals(nam, vertical) ? y : 0;
    }
}
[Serializable]
public partial class Joys
{
    public float x;
    public float y;
    public string name;
    public string horizontal;
    public string vertical;
    public Joys(Joystick joy)
    {
        x = joy.x;
        y = joy.y;
        name = joy.name;
        horizontal = joy.horizontal;
        vertical = joy.vertical;
    }
    public virtual void Set(float X, float Y)
    {
        x = X;
        y = Y;
    }
    public virtual float Check(object nam)
    {
        return Equals(nam, horizontal) ? x : Equals(nam, vertical) ? y : 0;
    }
}
[Serializable]
public partial class Element
{
    public Rect rect;
    public string type = "Button";
    public string funct;
    public float x;
    public float y;
    public virtual string Print()
    {
        // The x and y values are added only when type contains "Slider".
        return
            rect.x + ";" + rect.y + ";" + rect.width +
            ";" + rect.height + ";" + type +
            ";" + funct + (type.Contains("Slider") ? ";" + x + ";" + y : string.Empty);
    }
}
