/*
 * Turns the first finger on the screen into static swipe events that other components subscribe
 * to. While the finger moves, every offsetTime seconds the code compares its position with where
 * the touch began. When the larger axis passes SlidingDistance, it raises the matching Up, Down,
 * Left or Right event. currentVector stores the last direction fired, so a single continuous swipe
 * raises each direction only once, and a normal lift of the finger clears it.
 */
using UnityEngine;

/// <summary>
/// 手机滑动事件
/// </summary>
public class Slide : MonoBehaviour
{
    /// <summary>
    /// 滑动方向枚举
    /// </summary>
    enum SlideVector
    {
        nullVector,     //0
        up,
        down,
        left,
        right
    }
    /// <summary>
    /// Holds the last direction fired during the current touch and is reset to nullVector only when
    /// the touch ends.
    /// </summary>
    SlideVector currentVector;
    private Vector2 touchFirst = Vector2.zero;
    private Vector2 touchSecond = Vector2.zero;

    private float offsetTime = 0.1f; //检测滑动方向的时间间隔
    private float timer;        // 当前时间  
    private bool drag = false;  //  是否开始拖拽

    private float SlidingDistance = 20; //  滑动的距离

    private float x, y;  // 距离
    public Vector2 startPos; //  开始拖拽的座标
    public Vector2 direction;   //  拖拽的方向
    public bool directionChosen;    // 是否完成选择方向

    /// <summary>
    /// 滑动回调方法
    /// </summary>
    public delegate void Sliding();
    /// <summary>
    /// The events are static, so subscribers attach without a reference to a Slide instance. Each
    /// event is null-checked before it is raised, so having no subscribers is fine.
    /// </summary>
    public static event Sliding Up;
    public static event Sliding Down;
    public static event Sliding Left;
    public static event Sliding Right;


    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, and any other fingers are ignored.
            Touch touch = Input.GetTouch(0); //  获取Touch

            switch (touch.phase)
            {
                case TouchPhase.Began:    // 手指接触屏幕  
                    startPos = touch.position;
                    directionChosen = false;
                    break;

                case TouchPhase.Moved:   // 手指在屏幕滑动  
                    drag = true;

                    // timer grows only on Moved frames and is not reset when a touch begins, so
                    // time left over from one touch carries into the next.
                    timer += Time.deltaTime;

                    if (timer > offsetTime)
                    {
                        // The displacement is measured from the touch start, not from the last
                        // sample. For example, a start of (100,100) and a current position of
                        // (130,300) give x=30 and y=200, which fires Up.
                        direction = touch.position - startPos;

                        x = direction.x;
                        y = direction.y;
                        if (Mathf.Abs(x) > SlidingDistance || Mathf.Abs(y) > SlidingDistance)
                        {
                            drag = true;
                        }
                        // 拖拽事件  
                        if (!drag)
                        {
                            return;
                        }
                        // 判断X轴上拖拽距离，判断X轴为左右拖拽
                        if (Mathf.Abs(x) > Mathf.Abs(y) && x > SlidingDistance)
                        {
                            if (currentVector == SlideVector.right) //如果这次滑动的方向与上一次检测出来的滑动方向一致，则不做任何操作（避免一次滑动反复触发事件，只有当鼠标拿起后才可以重复触发）
                            {
                                // This early return also skips the timer reset at the end, so
                                // while the same direction persists the check runs again on every
                                // Moved frame.
                                return;
                            }
                            else if (Right != null)
                            {
                                Right();    //触发事件
                            }

                            currentVector = SlideVector.right;  //保存这次滑动的方向
                        }
                        else if (Mathf.Abs(x) > Mathf.Abs(y) && x < -SlidingDistance)
                        {
                            if (currentVector == SlideVector.left)
                            {
                                return;
                            }
                            else if (Left != null)
                            {
                                Left();
                            }
                            currentVector = SlideVector.left;
                        }
                        else if (Mathf.Abs(x) < Mathf.Abs(y) && y < -SlidingDistance) //判断Y轴为上下拖拽
                        {
                            if (currentVector == SlideVector.down)
                            {
                                return;
                            }
                            else if (Down != null)
                            {
                                Down();
                            }
                            currentVector = SlideVector.down;
                        }
                        else if (Mathf.Abs(x) < Mathf.Abs(y) && y > SlidingDistance)
                        {
                            if (currentVector == SlideVector.up)
                            {
                                return;
                            }
                            else if (Up != null)
                            {
                                Up();
                            }

                            currentVector = SlideVector.up;
                        }

                        timer = 0;  //再次计算时间
                    }
                    break;

                case TouchPhase.Ended:   //结束 将当前滑动清零
                    currentVector = SlideVector.nullVector;
                    drag = false;
                    break;

                case TouchPhase.Canceled:  //  Touch取消
                    // A canceled touch leaves currentVector set, so the next touch cannot fire
                    // that same direction until some touch ends normally.
                    break;
            }
        }
    }
}
