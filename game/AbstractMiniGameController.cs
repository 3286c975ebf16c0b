/*
 * Base for mini-games. It stores the LevelID the game belongs to and exposes OnGameStateChange,
 * which subclasses raise through GameStateChanged, with true from StartGame and false from
 * StopGame.
 */
using System;
using LevelChangerFramework;
using UnityEngine;

public abstract class AbstractMiniGameController : AbstractGameController
{
    [SerializeField] protected LevelID _tamaLevel;

    public event Action<bool> OnGameStateChange;

    public LevelID TamagochiLevel
    {
        get { return _tamaLevel; }
    }

    protected abstract void StartGame();

    protected abstract void StopGame();

	protected void GameStateChanged(bool IsStarted)
    {
        // The null check skips the call when there are no subscribers.
        if (OnGameStateChange != null)
            OnGameStateChange(IsStarted);
    }

}
