/*
 * Drives a per-frame interpolation of this object's world position, Euler rotation or local scale
 * from `from` to `to`, shaped by `curve`. `Play` resets the elapsed time and starts the tween.
 * `Update` then adds `Time.deltaTime` each frame, and the `Frame` property turns the elapsed time
 * into a 0..1 progress according to `tweenType`. Only a `Once` tween stops by itself, and it
 * raises `OnFinshed` if a handler is set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BasicTween : MonoBehaviour {
    public TweenType tweenType;
    public TweenObjType objType;
    public Vector3 from, to;
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public Vector3 startRatate;
    [HideInInspector]
    public Vector3 startScale;

    public AnimationCurve curve;
    public Action OnFinshed;
    public float timeLength;
    [SerializeField]
    private bool isStart;
    /// <summary>
    /// Elapsed seconds since `Play`; `Clear` resets it to 0.
    /// </summary>
    private float frame = 0;


    // Use this for initialization
    void Awake () {

    }

    // Update is called once per frame
    void Update () {
        if (isStart)
        {
            frame += Time.deltaTime;
            switch (objType)
            {
                case TweenObjType.Position:
                    transform.position = Vector3.Lerp(from, to, curve.Evaluate(Frame));
                    break;
                case TweenObjType.Rotation:
                    transform.eulerAngles = Vector3.Lerp(from, to, curve.Evaluate(Frame));
                    break;
                case TweenObjType.Scale:
                    transform.localScale = Vector3.Lerp(from, to, curve.Evaluate(Frame));
                    break;
            }
            // With `Once`, `Frame` is clamped at 1, so this branch first runs on the frame where
            // `frame` reaches `timeLength`. `Loop` and `PingPong` pass through without stopping.
            if (Frame >= 1)
            {
                switch (tweenType)
                {
                    case TweenType.Once:
                        // `isStart` is cleared before the callback runs, so a callback that calls
                        // `Play` restarts the tween and stays running.
                        if (OnFinshed != null)
                        {
                            isStart = false;
                            if (OnFinshed != null)
                                OnFinshed();
                        }
                        else
                        {
                            isStart = false;
                        }
                        break;
                    case TweenType.Loop:
                        break;
                    case TweenType.PingPong:
                        break;

                }
            }
        }
		
	}
    private float Frame
    {
        get
        {
            switch (tweenType)
            {
                case TweenType.Loop:
                    // Wraps the elapsed time into one cycle: with `timeLength` 2 and `frame` 5, 5
                    // % 2 = 1, which gives progress 0.5.
                    return (frame % timeLength) / timeLength;
                case TweenType.Once:
                    return Mathf.Min(1, frame / timeLength);
                case TweenType.PingPong:
                    // Even-numbered cycles run forward and odd ones run backward. With
                    // `timeLength` 2 and `frame` 3, cycle 1 is odd and `temp` is 1, so progress is
                    // (2 - 1) / 2 = 0.5 on the way back.
                    bool is_go = ((int)(frame / timeLength)) % 2 == 0 ? true : false;
                    float temp = frame % timeLength;
                    return is_go ? temp / timeLength : (timeLength - temp) / timeLength;
                default:
                    return 0;
            }
        }
    }
    public void ChangeScale(Vector3 from_, Vector3 to_)
    {
        from = from_;
        to = to_;
        // The new endpoints apply to whichever property `objType` selects, not only scale.
        Play();
    }
    internal void Play()
    {
        // Clearing first makes a running tween restart from progress 0.
        Clear();
        isStart = true;
    }

    internal void Clear()
    {
        frame = 0;
        isStart = false;
    }
    
   
}
