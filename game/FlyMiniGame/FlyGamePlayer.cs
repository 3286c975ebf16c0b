/*
 * Drives the player in the fly mini-game with a finite state machine of fly, slide, beat and jump
 * states, plus a trigger handler that maps obstacle types to reactions. AwakeInit builds the
 * type-to-handler map, StartInit registers the four states and enters Fly, and Update ticks the
 * machine each frame. Slide and beat requests are accepted only in Fly, and the state objects call
 * back into the public setters here. Pickups change health, keys or energy through the game
 * controller and free the obstacle. Hits cost one health unless a ten-second invulnerability
 * coroutine is running.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace FlyMiniGame
{
    public class FlyGamePlayer : AbstractFlyBase
    {
        public enum States{Fly, Slide, Beat, Jump}
        /// <summary>
        /// Obstacle types missing from this map get no player reaction, but their own
        /// ObstacleBehaviour still runs.
        /// </summary>
        private Dictionary<FlyObjectType, TriggerStrategyDelegate> _strategyMap;
        /// <summary>
        /// Serves only as the out target of the lookup in OnTriggerEnter2D and holds the handler
        /// found by the last trigger.
        /// </summary>
        private TriggerStrategyDelegate _activeStrategy;
        private delegate void TriggerStrategyDelegate(FlyObstacle comp);

        /// <summary>
        /// Created in code, while the other three states are serialized so their inspector fields
        /// (animators, hand object, jump values) come from the scene.
        /// </summary>
        private FlyGamePlayerFlyState _flyState = new FlyGamePlayerFlyState();
        [SerializeField] private FlyGamePlayerSlideState _slideState = new FlyGamePlayerSlideState();
        [SerializeField] private FlyGamePlayerJumpState _jumpState = new FlyGamePlayerJumpState();
        [SerializeField] private FlyGamePlayerBeatState _beatState = new FlyGamePlayerBeatState();
        private FiniteStateMachine<FlyGamePlayer, States> _FSM;

        [SerializeField] private GameObject _playerObj;
        [SerializeField] private GameObject _hitParticle;

        private Animator _playerAnimator;

        private FlyGameController gameManager; // инстанс синглтон менеджера
        private bool InvulnerabilityStatus; // бонус неуязвимости

        public Vector3 SlidePos { get; private set; }
        public InputSide SlideSide { get; private set; } 
        public GameObject CachedGO {get; private set;}
        public float Speed { get; private set; }
        public bool CanMove { get; private set; }
        public bool IsJumping { get; private set; }
        public GameObject PlayerObj { get{ return _playerObj; } }

        protected override void AwakeInit()
        {
            InitDictionary();
            base.AwakeInit();
            CachedGO = gameObject;
            _playerAnimator = CachedGO.GetComponent<Animator>();
        }

        private void InitDictionary()
        {
            _strategyMap = new Dictionary<FlyObjectType, TriggerStrategyDelegate>();
            _strategyMap.Add(FlyObjectType.Destructable, OnCollideDestructable);
            _strategyMap.Add(FlyObjectType.Health, OnHealthCatched);
            _strategyMap.Add(FlyObjectType.InvulnerabilityBonus, OnInvulnerabilityBonusCatched);
            _strategyMap.Add(FlyObjectType.Key, OnKeyCatched);
            _strategyMap.Add(FlyObjectType.Trampoline, OnTrampolineUsed);
            _strategyMap.Add(FlyObjectType.Energy, OnEnergyCatched);
        }

        protected override void StartInit()
        {
            base.StartInit();
            // Resets the animator's lateral position parameter; the slide state later writes the
            // target x into the same parameter.
            _playerAnimator.SetFloat("CharacterPosition", 0);

            _FSM = new FiniteStateMachine<FlyGamePlayer, States>(this);
            _FSM.RegisterState(_flyState);
            _FSM.RegisterState(_slideState);
            _FSM.RegisterState(_jumpState);
            _FSM.RegisterState(_beatState);
            // Entering Fly turns CanMove on through FlyGamePlayerFlyState.Enter.
            _FSM.ChangeState(_flyState.StateID);

            // The health, key and energy handlers call through this reference, so they depend on
            // StartInit having run.
            gameManager = FlyGameController.instance;
        }

        public void SetSpeed(float newSpeed)
        {
            Speed = newSpeed;
        }

        public void SlideTo(Vector3 newPosition, InputSide side)
        {
            // Slide requests made during slide, beat or jump are dropped. SlidePos and SlideSide
            // are set before the state change because the slide state's Enter reads them.
            if (_FSM.GetCurrentState() == States.Fly)
            {
                SlidePos = newPosition;
                SlideSide = side;
                ChangeState(States.Slide);
            }
        }

        public void Beat()
        {
            if (_FSM.GetCurrentState() == States.Fly)
            {
                ChangeState(States.Beat);
            }
        }

        public void SetMoveStatus(bool state)
        {
            CanMove = state;
        }

        public void SetPosition(Vector3 newPosition)
        {
            // _cachedTransform comes from the base class and is filled in here if SetPosition runs
            // before it has been set.
            if(_cachedTransform == null)
                _cachedTransform = transform;

            _cachedTransform.position = newPosition;
        }

        void OnTriggerEnter2D(Collider2D c)
        {
            // The mapped handler runs first and the obstacle's own behaviour second, so
            // ObstacleBehaviour still runs on an obstacle that the handler has just freed.
            if (c.GetComponent<FlyObstacle>() != null)
            {
                FlyObstacle context = c.GetComponent<FlyObstacle>();

                if (_strategyMap.TryGetValue(context.ObjectType, out _activeStrategy))
                {
                    _activeStrategy(context);
                }

                context.ObstacleBehaviour();
            }
        }

        private void OnHealthCatched(FlyObstacle comp)
        {
            SceneSoundManager.SoundPlayRandom("Оп",true);
            gameManager.AddHealth(1);
            comp.Free();
        }

        private void OnCollideDestructable(FlyObstacle comp)
        {
            // While invulnerable, a destructible hit has no effect; the obstacle is not freed in
            // either case.
            if(!InvulnerabilityStatus)
            {
                gameManager.AddHealth(-1);
                SceneSoundManager.SoundPlayRandom("Ай", false);
                SceneSoundManager.SoundPlayRandom("Cтолкновение", false);
                // Particles appear 1.5 units above the player object, so a player at (2, 0, 0)
                // gets them at (2, 1.5, 0).
                CreateHitParticles(_playerObj.transform.position + Vector3.up * 1.5f);
            }
        }

        private void OnKeyCatched(FlyObstacle comp)
        {
            SceneSoundManager.SoundPlayRandom("Оп", true);
            gameManager.AddKey(1);
            comp.Free();
        }

        private void OnTrampolineUsed(FlyObstacle comp)
        {
            // The trampoline is not freed. ChangeState(Jump) runs the jump state's Enter, which
            // switches back to Fly itself, and IsJumping is set only afterwards; the jump's
            // landing tween clears it.
            ChangeState(States.Jump);
            SetJumpState(true);
        }

        private void OnInvulnerabilityBonusCatched(FlyObstacle comp)
        {
            SetInvulnerability();
            comp.Free();
        }

        private void OnEnergyCatched(FlyObstacle comp)
        {
            SceneSoundManager.SoundPlayRandom("Оп", true);
            gameManager.AddEnergy(1);
            comp.Free();
        }

        private void CreateHitParticles(Vector3 newPos)
        {
            // Each hit creates a new instance of the particle prefab at the given position.
            GameObject go = Instantiate(_hitParticle);
            go.transform.position = newPos;
        }

        /// <summary>
        /// Public so the state objects can switch states from their tween callbacks.
        /// </summary>
        public void ChangeState(States newState)
        {
            _FSM.ChangeState(newState);
        }

        private void Update()
        {
            _FSM.Update();
        }

        private void Dead()
        {
            SetColliderState(false);
        }

        private void GameStateHandler(bool isStarted)
        {
            if (!isStarted)
            {
            }
        }

        public void SetColliderState(bool state)
        {
            GetComponent<Collider2D>().enabled = state;
        }

        public void SetJumpState(bool newState)
        {
            IsJumping = newState;
        }

        /// <summary>
        /// Each pickup restarts the timer, so invulnerability lasts ten seconds from the latest one.
        /// </summary>
        private void SetInvulnerability()
        {
            // A coroutine started by string name can only be stopped by the same name, so both
            // calls use the string form.
            StopCoroutine("InvulnerabilityTime");
            StartCoroutine("InvulnerabilityTime");
        }

        /// <summary>
        /// Keeps the flag true for ten seconds of scaled time, because WaitForSeconds follows
        /// Time.timeScale.
        /// </summary>
        private IEnumerator InvulnerabilityTime()
        {
            InvulnerabilityStatus = true;
            yield return new WaitForSeconds(10f);
            InvulnerabilityStatus = false;
        }
    }
    
}
