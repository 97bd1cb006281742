/*
 * Serializable settings for one object a switch moves: the target position and rotation with their
 * speeds, flags, and the current position and rotation.
 */
using System;
using UnityEngine;

/// <summary>
/// 開關控制的目標
/// </summary>
[Serializable]
public struct SSwitchBtn
{
    public Transform targetTrans;
    public Vector3 targetPos;
    public Vector3 targetRotate;
    public float speed;
    public float rotateSpeed;
    public bool isEnd;
    public bool isNothingPos;
    public bool isNothingRotate;
    public Vector3 targetCurrentPos;
    public Vector3 targetCurrentRotate;
}
