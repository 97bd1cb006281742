/*
 * Drives bodyTrans back and forth along one axis and/or spins it. Start records the home position.
 * Update alternates between an outbound leg (wait endStopTime, then move until distance is
 * reached) and a return leg (wait again, then move home), flipping isEnd at each end. With
 * isGameStartMove set, nothing happens until GameController reports GameStart.
 */
using UnityEngine;

public class MoveCtrl : MonoBehaviour {
    /// <summary>
    /// 移動主體
    /// </summary>
    public Transform bodyTrans;
    /// <summary>
    /// 遊戲開始時才移動
    /// </summary>
    public bool isGameStartMove;
    /// <summary>
    /// 是否可移動
    /// </summary>
    public bool isMove;
    /// <summary>
    /// 移動方向
    /// </summary>
    public MoveDirectionEnum moveDirection;
    /// <summary>
    /// 移動距離
    /// </summary>
    public float distance;
    /// <summary>
    /// 移動速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 在移動兩端時停止移動的時間
    /// </summary>
    public float endStopTime;
    /// <summary>
    /// 是否可旋轉
    /// </summary>
    public bool isRotate;
    /// <summary>
    /// 是否順時針旋轉
    /// </summary>
    public bool isClockwise;
    /// <summary>
    /// 旋轉速度
    /// </summary>
    public float rotateSpped;

    /// <summary>
    /// 一開始的位置
    /// </summary>
    private Vector3 currentPos;
    /// <summary>
    /// 是否處於最尾端位置
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// 計算時間
    /// </summary>
    private float endStopTimeDelta;

    /// <summary>
    /// Starting the timer at endStopTime makes the first outbound leg begin without any waiting.
    /// </summary>
    void Start ()
    {
        currentPos = bodyTrans.localPosition;
        endStopTimeDelta = endStopTime;
	}

	void Update ()
    {
        if(isGameStartMove)
        {
            if(GameController.instance.GetGameStatus() != GameStatus.GameStart)
            {
                return;
            }
        }

		if(isRotate)
        {
            // Not scaled by deltaTime, so rotateSpped is in degrees per frame and the spin speed
            // depends on frame rate.
            bodyTrans.Rotate(new Vector3(0, 0, isClockwise ? -1 : 1) * rotateSpped);
        }
        if(isMove)
        {
            if(isEnd)
            {
                endStopTimeDelta += Time.deltaTime;
                if(endStopTimeDelta >= endStopTime)
                {
                    // Home counts as reached within 0.1 units; the timer is then reset so the next
                    // outbound leg waits endStopTime first.
                    if (Vector3.Distance(bodyTrans.localPosition, currentPos) <= 0.1f)
                    {
                        endStopTimeDelta = 0;
                        isEnd = false;
                    }
                    else
                    {
                        bodyTrans.localPosition = Vector3.MoveTowards(bodyTrans.localPosition, currentPos, Time.deltaTime * speed);
                    }
                }
               
            }
            else
            {
                endStopTimeDelta += Time.deltaTime;
                if (endStopTimeDelta >= endStopTime)
                {
                    // Distance is measured from home, so the leg ends on the first frame it
                    // reaches distance, overshooting by up to one frame's step. For example, speed
                    // 2 and distance 3 take about 1.5 s each way, plus the pauses.
                    if (Vector3.Distance(bodyTrans.localPosition, currentPos) >= distance)
                    {
                        endStopTimeDelta = 0;
                        isEnd = true;
                    }
                    else
                    {
                        Vector3 dir = new Vector3();
                        switch (moveDirection)
                        {
                            case MoveDirectionEnum.Up:
                                dir = new Vector3(0, 1);
                                break;
                            case MoveDirectionEnum.Down:
                                dir = new Vector3(0, -1);
                                break;
                            case MoveDirectionEnum.Left:
                                dir = new Vector3(-1, 0);
                                break;
                            case MoveDirectionEnum.Right:
                                dir = new Vector3(1, 0);
                                break;
                        }
                        // Moves in the parent's space, because localPosition is changed.
                        bodyTrans.localPosition += dir * Time.deltaTime * speed; 
                    }
                }
                
            }
        }
	}
}
