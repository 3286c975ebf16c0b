/*
 * Mouse input for the lamps game. On each frame with a left-button press, it casts a ray from the
 * cursor and acts on the tag of the nearest hit collider: it switches on a lamp, picks up a bonus
 * with a sound, or clicks the tesla.
 */
using UnityEngine;

namespace LampsMiniGame
{
    public class LampsInputController : AbstractInputController
    {
        private const string LampTag = "LampMiniGame_Lamp";
        private const string BonusTag = "LampMiniGame_Bonus";
        private const string TeslaTag = "LampMiniGame_Tesla";

        protected override void Init()
        {
            // Sets the handler that Update calls every frame, so Update depends on Init having
            // run.
            _inputMethod = MouseInput;
        }

        protected override void MouseInput()
        {
            if(Input.GetMouseButtonDown(0))
            {
                Ray r = CastedRay(Input.mousePosition);
                RaycastHit hit;
                // Only the nearest hit is examined, so objects behind it cannot be clicked.
                if(Physics.Raycast(r, out hit))
                {
                    // Each tag expects the matching component on the hit object: LampObject,
                    // LampBonusObject or LampTesla.
                    if(hit.collider.tag == LampTag)
                    {
                        hit.collider.GetComponent<LampObject>().SwitchOn();
                    }

                    if(hit.collider.tag == BonusTag)
                    {
						SceneSoundManager.SoundPlayRandom("Оп", true);
                        hit.collider.GetComponent<LampBonusObject>().PickUpBonus();
                    }

                    if(hit.collider.tag == TeslaTag)
                    {
                        hit.collider.GetComponent<LampTesla>().TeslaClick();
                    }
                }
            }
        }

        void Update()
        {
            _inputMethod();
        }
    }
}
