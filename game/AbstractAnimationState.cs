/*
 * Serializable description of one animation: its trigger name, id, length in seconds, cancel flag
 * and sounds. StartAnimation plays each sound that has a name, through SceneSoundManager with its
 * own delay, and then hands the controller to the subclass's Animate. LockRoom is a coroutine that
 * holds RoomMoveController's animation flag on for TotalAnimationTime seconds; as an IEnumerator
 * it does nothing until a MonoBehaviour runs it.
 */
using System.Collections;
using System.Collections.Generic;
using Rooms;
using UnityEngine;

[System.Serializable]
public abstract class AbstractAnimationState
{
    [SerializeField] private string _triggerName;

	[SerializeField] private int _id;
    [SerializeField] private float _animTime;
    [SerializeField] private bool _canCancel = true;
    [SerializeField] private List<TamaAnimSoundContainer> _sounds;
    protected AbstractAnimationController _controller;

    public string AnimationTriggerName
    {
        get { return _triggerName; }
    }

    public float TotalAnimationTime
    {
        get { return _animTime; }
    }

    public bool IsCancelable
    {
        get { return _canCancel; }
    }

    public int ClickID
    {
        get { return _id; }
    }

    public void StartAnimation(AbstractAnimationController myController)
    {
        // Sounds are started before Animate runs; a null _sounds list would throw here and Animate
        // would not be reached.
        foreach (var sound in _sounds)
        {
            if (!string.IsNullOrEmpty(sound.SoundName))
            {
                SceneSoundManager.SoundPlayRandom(sound.SoundName, sound.Delay, false);
            }
        }
        Animate(myController);
    }

	protected IEnumerator LockRoom()
	{
        // The flag is set back to false only if the coroutine runs to the end; a stopped coroutine
        // leaves it true.
        RoomMoveController.FixikAnimationState(true);
        yield return new WaitForSeconds(TotalAnimationTime);
        RoomMoveController.FixikAnimationState(false);
	}

    protected abstract void Animate(AbstractAnimationController myController);
}
