/*
 * Shared flow for runner-style tutorials. It spawns pooled obstacles and energy along lines, slows
 * time almost to a stop and repeats a tap hint, then waits for a tap on the correct side of the
 * player. Update turns each mouse release into a world point and calls whatever _inputModification
 * is set. An accepted tap moves the player, stops the hint coroutines, resets time and then runs
 * _tapBehaviour, which subclasses set to start the next part or to finish. Obstacles hand
 * themselves back through FreeObject, as this class is their pool manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FlyMiniGame;
using ProgressBarFramework;

namespace TutorialFramework.FlyMiniGame
{
    public class BaseFlyTutorial : AbstractTutorial, IPoolManager<FlyObstacle>
    {
        protected delegate void InputModificationDelegate();
        protected delegate void TapBehaviourDelegate();

        [SerializeField]
        protected List<FlyGameController.RunnerLine> _spawnLines;
        [SerializeField]
        protected GameObject
        _singleObstacle,
        _energy;
        [SerializeField]
        protected AbstractInputController _inputController;
        [SerializeField]
        protected FlyPlayerController _playerController;
        [SerializeField]
        protected GameObject _player;

        protected GenericPool<FlyObstacle>
        _singleObstaclePool,
        _energyPool;

        protected InputModificationDelegate _inputModification;
        protected TapBehaviourDelegate _tapBehaviour;
        /// <summary>
        /// World-space origin of the last release ray; only its x is compared with the player's x.
        /// </summary>
        protected Vector3 _inputPos;

        /// <summary>
        /// Waits in scaled seconds: first obstacle to energy, energy to first hint, and the delay
        /// before the second hint.
        /// </summary>
        [SerializeField]
        protected float
        _first_time0 = 1f,
        _first_time1 = 1.5f,
        _second_time0 = 1.75f;

        public override void StartTutorial()
        {
            InitPools();
            // Normal input stays off until CompleteCondition turns it back on, so during the
            // tutorial only accepted taps move the player.
            _inputController.enabled = false;
        }

        protected virtual void InitPools()
        {
            _singleObstaclePool = new GenericPool<FlyObstacle>(_singleObstacle);
            _energyPool = new GenericPool<FlyObstacle>(_energy);
        }

        protected virtual IEnumerator FirstTutorialPart(FlyGameController.RunnerLine obstacleLine, FlyGameController.RunnerLine bonusLine, FlyGameController.RunnerLine gestureLine, string soundName)
        {
            float speed = FlyGameController.instance.SpawnParams.Speed;

            FlyObstacle firstObstacle = _singleObstaclePool.GetObjectFromPool();
            CreateObjectAt(ref firstObstacle, obstacleLine, speed);

            yield return new WaitForSeconds(_first_time0);

            FlyObstacle spawnedEnergy = _energyPool.GetObjectFromPool();
            CreateObjectAt(ref spawnedEnergy, bonusLine, speed);

            yield return new WaitForSeconds(_first_time1);


            if (!string.IsNullOrEmpty(soundName))
            {
                SceneSoundManager.SoundPlayRandom(soundName, false);
            }

            // At 0.001 the spawned objects nearly stop while the hint keeps repeating.
            Time.timeScale = 0.001f;
            ShowTapGesture(new Vector3(gestureLine.endLinePoint.position.x, -3.5f, 0f), 1f);
            // From here, a release left of the player ends this part.
            _inputModification = UseLeftTap;
        }

        protected virtual IEnumerator SecondTutorialPart(FlyGameController.RunnerLine gestureLine, string soundName)
        {
            yield return new WaitForSeconds(_second_time0);
            if (!string.IsNullOrEmpty(soundName))
            {
                SceneSoundManager.SoundPlayRandom(soundName, false);
            }
            Time.timeScale = 0.001f;
            ShowTapGesture(new Vector3(gestureLine.endLinePoint.position.x, -3.5f, 0f), 1f);
            _inputModification = UseRightTap;
        }        

        protected void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Requires Camera.main; with an orthographic camera the ray origin is the tapped
                // world point.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                _inputPos = ray.origin;
                if (_inputModification != null)
                {
                    _inputModification();
                }
            }
        }

        protected void CreateObjectAt(ref FlyObstacle obj, FlyGameController.RunnerLine line, float speed)
        {
            // Registers this tutorial as the object's IPoolManager, so FreeObject can return it to
            // the matching pool.
            obj.SetManager(this);
            obj.SetPosition(line.initLinePoint.position);
            obj.Move(speed, line.endLinePoint);
        }

        /// <summary>
        /// Accepts the tap only on the requested side of the player, e.g. Left with tap x -2 and
        /// player x 0; a tap exactly at the player's x is refused. On success it moves the player,
        /// stops the hint coroutines, calls TimeService.DefaultTime and clears _inputModification,
        /// so further taps do nothing until the next part sets it again. Otherwise it returns false
        /// and leaves the hint running.
        /// </summary>
        protected bool UseTap(InputSide side)
        {
            if (side == InputSide.Left)
            {
                if (_inputPos.x < _player.transform.position.x)
                {
                    _playerController._TUTORIALMOVE(side);
                    StopAllCoroutines();
                    TimeService.DefaultTime();
                    _inputModification = null;
                    return true;
                }
            }
            else if (side == InputSide.Right)
            {
                if (_inputPos.x > _player.transform.position.x)
                {
                    StopAllCoroutines();
                    _playerController._TUTORIALMOVE(side);
                    TimeService.DefaultTime();
                    _inputModification = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// _tapBehaviour runs only after an accepted tap, so each next step waits for the right
        /// input.
        /// </summary>
        protected void UseLeftTap()
        {
            if (UseTap(InputSide.Left))
            {
                if (_tapBehaviour != null)
                {
                    _tapBehaviour();
                }
            }
        }

        protected void UseRightTap()
        {
            if (UseTap(InputSide.Right))
            {
                if (_tapBehaviour != null)
                {
                    _tapBehaviour();
                }
            }
        }

        /// <summary>
        /// Gives control back to the player and raises completion; the subclasses shown clear their
        /// tutorial flag before calling this.
        /// </summary>
        protected virtual void CompleteCondition()
        {
            _inputController.enabled = true;
            RaiseOnTutorialComplete();
        }

        /// <summary>
        /// An object found in neither pool is ignored.
        /// </summary>
        public virtual void FreeObject(FlyObstacle obj)
        {
            if (_singleObstaclePool.IsObjectExistInPool(obj))
            {
                _singleObstaclePool.ReleaseObject(obj);
                return;
            }
            if (_energyPool.IsObjectExistInPool(obj))
            {
                _energyPool.ReleaseObject(obj);
                return;
            }
        }
    }
}
