using UnityEngine;

/// <summary>
/// The remote's state. The remote itself is a device that is not part of this project: whatever
/// plays it sets these flags, and the scripts read and clear them.
/// </summary>
[System.Serializable]
public class WiiAlbenix
{
    public static bool avance;

    public static bool recul;

    public static bool gauche;

    public static bool droite;

    public static bool slowleft;

    public static bool slowright;

    public static bool myjump;

    public static bool myfire;

    public static bool mycam;
}
