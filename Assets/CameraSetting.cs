using System;
using UnityEngine;

/// <summary>
/// One camera view: position, rotation, field of view, and the seconds a blend to it takes.
/// </summary>
[Serializable]
public class CameraSetting
{
    public Vector3 pos;
    public Vector3 rotate;
    public float fov;
    public float time;
}

public enum CameraState
{
    Lobby,
    Intro,
    Play,
    Clear,
    Fail,
    Test
}
