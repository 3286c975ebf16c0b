/*
 * Holds one rung of the rope, split into sides that each carry at most one pooled obstacle or
 * bonus. The manager positions a block with InitBlock, fills it with PlaceObstacle, slides it with
 * Move, and empties it with Free before pooling it. The game controller reads the live side list
 * through GetBlockData to test collisions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeBlock : MonoBehaviour
    {
        [Serializable]
        public class BlockSide
        {
            public ItemSide iSide;
            public Transform ObstaclePoint;
            public Transform BonusPoint;
            /// <summary>
            /// True when no item is placed. SetObstacle and Clean change it, and InitBlock resets
            /// it to true on every side.
            /// </summary>
            public bool IsFree;
            private RopeAbstractObstacle _cachedObstacle;

            public void SetObstacle(RopeAbstractObstacle obstacle)
            {
                _cachedObstacle = obstacle;
                IsFree = false;
            }

            public RopeAbstractObstacle GetObstacle()
            {
                return _cachedObstacle;
            }

            /// <summary>
            /// Returns the item to its pool before dropping the reference, so the side can take a
            /// new item.
            /// </summary>
            public void Clean() {
                if (_cachedObstacle != null)
                {
                    _cachedObstacle.Free();
                }
                _cachedObstacle = null;
                IsFree = true;
            }
        }
        [SerializeField]
        private List<BlockSide> _sides;

        private RopeBlockManager _manager;
        private Transform _cachedTransform;

        public void InitBlock(Vector3 newPosition, RopeBlockManager manager)
        {
            _manager = manager;
            _cachedTransform = transform;
            _cachedTransform.position = newPosition;
            foreach(BlockSide side in _sides) {
                side.IsFree = true;
            }
        }

        public void Move(Vector3 delta, float time) {
           // The target is relative to the position at call time, so each call shifts the block by
           // one more delta.
           Vector3 newPosition = _cachedTransform.position - delta;
           LeanTween.move(gameObject, newPosition, time).setEase(LeanTweenType.linear);
        }

        public void Stop() {

        }

        public void PlaceObstacle(RopeAbstractObstacle obstacle)
        {
            List<BlockSide> freeSides = new List<BlockSide>();
            foreach (BlockSide side in _sides) 
            {
                if (side.IsFree)
                {
                    freeSides.Add(side);
                }
            }
            // If every side is taken, the item is neither placed nor parented.
            if(freeSides.Count > 0)
            {
                BlockSide place = freeSides[UnityEngine.Random.Range(0, freeSides.Count)];
                place.SetObstacle(obstacle);
                // Items in the Obstacle group sit on ObstaclePoint; all other items sit on
                // BonusPoint.
                Transform parent = obstacle.mObjectGroup == RopeObjectGroup.Obstacle ? place.ObstaclePoint : place.BonusPoint;
                obstacle.transform.SetParent(parent);
                obstacle.transform.localPosition = Vector3.zero;                
            }
        }

        public List<BlockSide> GetBlockData() 
        {
            // This is the live list, not a copy, so calling Clean on an entry changes this block.
            return _sides;
        }

        public void Free()
        {
            foreach (BlockSide side in _sides) 
            {
                side.Clean();
            }
        }
    }
}
