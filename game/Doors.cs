/*
 * Animates a pair of gates between their open and close points with LeanTween. Open first snaps
 * both gates to their closed points and then moves each to its open point over OpenTime; Close
 * does the reverse over CloseTime. Only the right gate's tween reports the result, so the callback
 * runs once per move, after the right gate arrives, with true after closing and false after
 * opening. The callback from SetCallback is invoked without a null check, so it must be set before
 * a move finishes or the completion throws.
 */
using UnityEngine;

public class Doors : MonoBehaviour
{
    /// <summary>
    /// newState is true after the gates close and false after they open.
    /// </summary>
    public delegate void doorsChangeStateDelegate(bool newState);

    [SerializeField] private GameObject _leftGate;
    [SerializeField] private GameObject _rightGate;
    [SerializeField] private TransformationPoints _leftGateTransformations;
    [SerializeField] private TransformationPoints _rightGateTransformations;
    [SerializeField] private Timing _timingParams;

    private doorsChangeStateDelegate doorsChangeState;

    [System.Serializable]
    struct TransformationPoints
    {
        public Transform OpenPoint;
        public Transform ClosePoint;
    }

    [System.Serializable]
    struct Timing
    {
        public float OpenTime;
        public float CloseTime;
    }

    public void SetCallback(doorsChangeStateDelegate callback)
    {
        doorsChangeState = callback;
    }

    public void Open()
    {
        // Snapping to the start points first makes each move run its full length even if the
        // previous tween was interrupted.
        SetGatesPosition(_leftGateTransformations.ClosePoint, _rightGateTransformations.ClosePoint);
        MoveTo(_leftGate, _leftGateTransformations.OpenPoint, _timingParams.OpenTime, false, false);
        MoveTo(_rightGate, _rightGateTransformations.OpenPoint, _timingParams.OpenTime, false, true);
    }

    public void Close()
    {
        SetGatesPosition(_leftGateTransformations.OpenPoint, _rightGateTransformations.OpenPoint);
        MoveTo(_leftGate, _leftGateTransformations.ClosePoint, _timingParams.CloseTime, true, false);
        MoveTo(_rightGate, _rightGateTransformations.ClosePoint, _timingParams.CloseTime, true, true);
    }

    /// <summary>
    /// The destination is read as a position when the tween starts, so later movement of that
    /// transform is not followed. setUseEstimatedTime makes the tween ignore Time.timeScale, so the
    /// doors still move while the game is paused.
    /// </summary>
    void MoveTo(GameObject go, Transform destinationTransform, float time, bool isClose, bool broadcast, LeanTweenType tweenType = LeanTweenType.easeOutQuad)
    {
        LeanTween.move(go, destinationTransform.position, time)
            .setEase(tweenType)
            .setOnComplete(() =>
            {
                if (broadcast)
                {
                    doorsChangeState(isClose);
                }

            }).setUseEstimatedTime(true);
    }

    void SetGatesPosition(Transform left, Transform right)
    {
        _leftGate.transform.position = left.position;
        _rightGate.transform.position = right.position;
    }
}
