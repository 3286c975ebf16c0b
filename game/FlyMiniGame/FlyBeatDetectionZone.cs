/*
 * Trigger zone that calls Free on any entering obstacle of type Destructable; other colliders and
 * obstacle types are ignored.
 */
using UnityEngine;

namespace FlyMiniGame
{
	public class FlyBeatDetectionZone : MonoBehaviour
	{
		void OnTriggerEnter2D(Collider2D c)
		{
		    if (c.GetComponent<FlyObstacle>() != null)
		    {
		        FlyObstacle obj = c.GetComponent<FlyObstacle>();
		        if (obj.ObjectType == FlyObjectType.Destructable)
		        {
		            obj.Free();
		        }
		    }
		}
	}
}
