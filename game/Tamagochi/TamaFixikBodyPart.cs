/*
 * Marks a collider with the body part that input raycasts report on a hit.
 */
using UnityEngine;

namespace Tamagochi
{
    public class TamaFixikBodyPart : MonoBehaviour
    {
        [SerializeField] private BodyPart _part;
        
        public BodyPart GetBodyPart()
        {
            return _part;
        }
    }
}
