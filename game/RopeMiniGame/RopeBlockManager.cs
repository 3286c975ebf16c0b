/*
 * Builds and recycles the column of rope blocks that the player climbs. InitManager sets up a
 * block pool, one item pool per preset type, and a stack of _blockCount blocks spaced by
 * BlockDelta, with the first block left empty. On each climb step MoveBlocksDown slides every
 * block down by one delta. After ClimbTime it frees the bottom block and creates a new one in the
 * top slot, so the count stays at _blockCount and index 0 stays the lowest block. Each new block
 * may get one obstacle and one bonus through independent percentage rolls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeBlockManager : AbstractGameController
    {
        [Serializable]
        struct Grouping
        {
            public RopeObjectGroup objGroup;
            public List<RopeObjectType> objTypes;

            public RopeObjectType GetRandomType()
            {
                return objTypes[UnityEngine.Random.Range(0, objTypes.Count)];
            }
        }

        [SerializeField]
        private GameObject _blockObject;
        [SerializeField]
        private int _blockCount = 5;
        [SerializeField]
        private Transform _blockInitPoint;
        [SerializeField]
        private List<GameObject> _obstaclePresets;
        [SerializeField]
        private List<Grouping> _gameGroups;

        /// <summary>
        /// One pool per item type; a duplicate type among the presets makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<RopeObjectType, GenericPool<RopeAbstractObstacle>> _obstacleMap;

        private GenericPool<RopeBlock> _pool;
        private RopeGameController _gameController;
        private List<RopeBlock> _blocks;

        protected override void Init()
        {
        }

        public void InitManager() 
        {
            // The block pool starts with _blockCount objects, matching the number of blocks kept
            // alive.
            _pool = new GenericPool<RopeBlock>(_blockObject , (uint)_blockCount);

            // Must be set before CreateBlockMap, which reads BlockDelta from its gameParams.
            _gameController = RopeGameController.instance;
            
            InitObstacleMap();

            CreateBlockMap();

        }

        void InitObstacleMap()
        {
            _obstacleMap = new Dictionary<RopeObjectType, GenericPool<RopeAbstractObstacle>>();
            foreach (GameObject preset in _obstaclePresets) {
                RopeAbstractObstacle abs = preset.GetComponent<RopeAbstractObstacle>();
                _obstacleMap.Add(abs.mObjectType, new GenericPool<RopeAbstractObstacle>(preset));
            }
        }

        void CreateBlockMap()
        {
            _blocks = new List<RopeBlock>();
            Vector3 pos = _blockInitPoint.position;
            for (int i = 0; i < this._blockCount; i++)
            {
                // The first block stays empty, so the lowest rung at the start carries no item.
                if (i == 0) 
                {
                    CreateBlock(pos, false);
                } 
                else
                {
                    CreateBlock(pos);
                }
                pos += _gameController.gameParams.BlockDelta;
            }
        }

        bool CanCreateObstacle()
        {
            bool createObject = false;
            // The roll runs from 0 to 99, so a chance of 30 succeeds on rolls 0–29, which is 30 %.
            // A chance of 0 never succeeds and 100 always does.
            int chance = UnityEngine.Random.Range(0, 100);
            if (chance < _gameController.gameParams.ObstacleCreationChance) 
            {
                createObject = true;
            }
            return createObject;
        }

        bool CanCreateBonus()
        {
            bool createObject = false;
            int chance = UnityEngine.Random.Range(0, 100);
            if (chance < _gameController.gameParams.BonusCreationChance) 
            {
                createObject = true;
            }
            return createObject; 
        }

        void CreateObstacle(RopeBlock block)
        {
            // Takes the first grouping with the Obstacle group and picks a random type from its
            // list.
            RopeObjectType type = _gameGroups.Find(a => a.objGroup == RopeObjectGroup.Obstacle).GetRandomType();
            
            CreateBlockElementWithType(type, ref block);
        }

        void CreateBonus(RopeBlock block)
        {

            RopeObjectType type = _gameGroups.Find(a => a.objGroup == RopeObjectGroup.Bonus).GetRandomType();
            CreateBlockElementWithType(type, ref block);
        }

        void CreateBlockElementWithType(RopeObjectType needType, ref RopeBlock block)
        {
            GenericPool<RopeAbstractObstacle> pool;
            // Types without a preset pool are skipped, and nothing is placed.
            if (_obstacleMap.TryGetValue(needType, out pool)) {
                RopeAbstractObstacle abs = pool.GetObjectFromPool();
                // The item learns its pool here so that Free can later return it.
                abs.SetManager(pool);
                block.PlaceObstacle(abs);
            }
        }

        void CreateBlock(Vector3 initPos, bool fill = true)
        {
            RopeBlock block = _pool.GetObjectFromPool();
            block.InitBlock(initPos, this);

            if (!fill)
            {
                _blocks.Add(block);
                return;
            }

            if (CanCreateObstacle()) 
            {
                CreateObstacle(block);
            }

            if (CanCreateBonus()) 
            {
                CreateBonus(block);
            }
            _blocks.Add(block);
        }

        public void MoveBlocksDown() 
        {
            foreach (RopeBlock block in _blocks) 
            {
                block.Move(_gameController.gameParams.BlockDelta, _gameController.gameParams.ClimbTime);
            }
            // Recreation waits the same ClimbTime as the move tweens, so the bottom block is
            // removed only after the blocks have settled.
            StartCoroutine(RecreateBlocks());
        }

        IEnumerator RecreateBlocks() 
        {
            yield return new WaitForSeconds(_gameController.gameParams.ClimbTime);

            CleanZeroBlock();
            // The new block goes where the old top block sat before the move.
            CreateBlock(_blockInitPoint.position + _gameController.gameParams.BlockDelta * (_blockCount - 1));
        }
        
        private void CleanZeroBlock() 
        {
            // Index 0 is the lowest block because blocks are appended bottom to top. Example: with
            // init y 0, BlockDelta y 2 and five blocks at 0–8, a step moves them to -2–6. The
            // block at -2 is removed and a new one is created at 0 + 2 * 4 = 8.
            RopeBlock block = GetBlock();
            _blocks.Remove(block);

            // The block's items go back to their pools before the block itself is pooled.
            block.Free();
            _pool.ReleaseObject(block);
        }

        public RopeBlock GetBlock()
        {
            return GetBlock(0);
        }

        public RopeBlock GetBlock(int blockID)
        {
            // An index past the end is clamped to the last block.
            if (blockID >= _blocks.Count)
            {
                blockID = _blocks.Count - 1;
            }
            return _blocks[blockID];
        }
    }
}
