/*
 * Base MonoBehaviour for a controller that owns a set of animation states keyed by int and plays
 * one at a time. A subclass fills _statesDictionary in Init and implements Animate.
 * UpdateAnimationNumber chooses the next key, then SetStateFromDictionary looks that key up,
 * stores the state and calls its StartAnimation with this controller.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public abstract class AbstractAnimationController : MonoBehaviour
{
    public enum PlayerStates
    {
        Jump,
        Crouch,
        HeadTap,
        LeftLeg,
        RightLeg,
        Stomach,
        MoveLeft,
        MoveRight,
        StopMove,
        Special,
        VoiceListen,
        VoicePlayback
    }

    [SerializeField] protected PlayerStates _cType;
	[SerializeField] private bool _randomPick;

    protected Dictionary<int, AbstractAnimationState> _statesDictionary;

    protected AbstractAnimationState _currentState;

    /// <summary>
    /// Starts at -1 so the first cycling step lands on key 0.
    /// </summary>
    protected int _currentAnimationNumber = -1;

    protected ChangeCanAnimateByTime _changeAnimateState;

    public PlayerStates ControllerType
    {
        get { return _cType; }
    }

    public delegate void ChangeCanAnimateByTime(float t);

    public abstract void Animate(ref bool CanAnimateState, ChangeCanAnimateByTime callback);

    protected void ChangeState(AbstractAnimationState state)
    {
        _currentState = state;
        _currentState.StartAnimation(this);
    }

    /// <summary>
    /// Both modes expect keys 0 to Count-1. Random mode picks from that range because the int
    /// Random.Range excludes its max. Otherwise the key counts up and wraps; with 3 states the
    /// sequence is -1, 0, 1, 2, 0.
    /// </summary>
    protected void UpdateAnimationNumber()
    {
		if (_randomPick)
		{
			_currentAnimationNumber = Random.Range(0, _statesDictionary.Count);
		}
		else if (_currentAnimationNumber < _statesDictionary.Count - 1)
        {
            _currentAnimationNumber++;
        }
		else
		{
			_currentAnimationNumber = 0;
		}

    }

	/// <summary>
	/// Stores number-1 so the next cycling UpdateAnimationNumber lands on number; in random mode
	/// the next update overwrites it.
	/// </summary>
	public void SetAnimationNumber(int number)
	{
		_currentAnimationNumber = number - 1;
	}

    protected void SetStateFromDictionary()
    {
        AbstractAnimationState state;
        // A missing key only logs an error and leaves the current state as it was.
        if (_statesDictionary.TryGetValue(_currentAnimationNumber, out state))
        {
            ChangeState(state);
        }
        else
        {
            Debug.LogError(string.Format("~~~Some error with {0} key!", _currentAnimationNumber));
        }
    }

    protected abstract void Init();
}
