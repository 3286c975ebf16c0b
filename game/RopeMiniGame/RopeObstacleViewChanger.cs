/*
 * Mirrors a rope item to face its side. After an optional sprite swap, the main sprite, or else
 * _changeNode, gets x scale -1 when it lies left of world x 0, and scale one otherwise.
 */
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeObstacleViewChanger : DefaultSpriteChanger {

        [SerializeField]
        private bool _onlyRotate;

        [SerializeField]
        private GameObject _changeNode;

        protected override void SetNewSprite()
        {
            if (!_onlyRotate) 
            {
                base.SetNewSprite();
            }

            if(_mainSprite != null)
            {
                _mainSprite.transform.localScale = _mainSprite.transform.position.x < 0? new Vector3(-1, 1, 1) : Vector3.one;
            }
            else if (_changeNode != null) 
            {
                _changeNode.transform.localScale = _changeNode.transform.position.x < 0 ? new Vector3(-1, 1, 1) : Vector3.one;
            }
        }
    }
}
