using UnityEngine;

[System.Serializable]
public enum RotationAxesB2  {
    MouseXAndY = 0,
    MouseX = 1,
    MouseY = 2,
}
