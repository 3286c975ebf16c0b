/*
 * Applies the effect of whatever the player touched by looking up a handler for the item type in a
 * map filled at Init. Bonuses raise health, energy or keys in GlobalValues; an obstacle costs one
 * health and ends the round at zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RopeMiniGame
{
    public class RopePlayerController : AbstractGameController {

        private delegate void StategyDelegate();

        [SerializeField]
        private RopePlayer _player;

        private StategyDelegate _currentStrategy;

        private Dictionary<RopeObjectType, StategyDelegate> _strategyMap;

        protected override void Init()
        {
            InitStrategyMap();
        }

        void InitStrategyMap() 
        {
            _strategyMap = new Dictionary<RopeObjectType, StategyDelegate>();
            // Dictionary.Add throws on a duplicate key, so InitStrategyMap must run only once per
            // controller.
            _strategyMap.Add(RopeObjectType.Health, OnHealthPicked);
            _strategyMap.Add(RopeObjectType.Energy, OnEnergyPicked);
            _strategyMap.Add(RopeObjectType.Key, OnKeyPicked);
            _strategyMap.Add(RopeObjectType.Obstacle, OnObstacleCollided);
        }

        public void InitPlayer()
        {
            _player.SetNewSide(InputSide.Left);
        }

        public void ChangeSide(InputSide side)
        {
            _player.SetNewSide(side);
            _player.Animate();
        }

        public ItemSide GetCurrentPlayerSide()
        {
            return _player.CurrentPlayerSide;
        }

        public void CollideWithObject(RopeObjectType objType)
        {
            Debug.Log("collided with obstacle!");
            // TryGetValue leaves _currentStrategy null when the type has no handler, and the miss
            // is only logged.
            if (_strategyMap.TryGetValue(objType, out _currentStrategy)) {
                _currentStrategy(); // start strategy
            } else {
                Debug.Log("Strategy find failed");
            }
        }

        void OnHealthPicked() {
            GlobalValues.Health += 1; 
            Debug.Log("health addded");
        }

        void OnEnergyPicked() {
            // Energy grows by the current multiplier, e.g. 2 per pickup at a multiplier of 2.
            GlobalValues.Energy += 1 * GlobalValues.EnergyMultiplier;
            Debug.Log("energy addded");
        }

        void OnKeyPicked() {
            GlobalValues.Key += 1;
            Debug.Log("key addded");
        }

        void OnObstacleCollided() {
            GlobalValues.Health -= 1;
            // Ends the round once health reaches 0 or below.
            if (GlobalValues.Health <= 0) {
                RopeGameController.instance.StopGame();
            }
        }
    }
}
