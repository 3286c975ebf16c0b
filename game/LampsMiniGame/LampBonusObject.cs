/*
 * Clickable bonus in the lamps game. PickUpBonus adds to GlobalValues by type: energy gets five
 * times the multiplier, heart and key get one each, and bombs get nothing. It then calls the
 * optional pick callback, the OnPickUp hook for subclasses, and SetState(false), which by default
 * destroys the object.
 */
using UnityEngine;
using System;

namespace LampsMiniGame
{
    public class LampBonusObject : MonoBehaviour
    {
        public enum BonusType{energy, hearth, key, bomb}

        [SerializeField] private BonusType _bonusType;
        private Action _pickCallback;

        public void PickUpBonus()
        {
            switch(_bonusType)
            {
            case BonusType.energy:
                // A multiplier of 2 adds 10 energy.
                GlobalValues.Energy += 5 * GlobalValues.EnergyMultiplier;
                break;
            case BonusType.hearth:
                GlobalValues.Health++;
                break;
            case BonusType.key:
                GlobalValues.Key++;
                break;
            case BonusType.bomb:
                break;
            }

            // The callback runs before OnPickUp and before the object is disabled or destroyed.
            if(_pickCallback != null)
                _pickCallback();

            OnPickUp();
            SetState(false);
        }

        public void SetPickUpCallback(Action callback)
        {
            _pickCallback = callback;
        }

        protected virtual void OnPickUp()
        {

        }

        protected virtual void SetState(bool state)
        {
            if(!state)
                Destroy(gameObject);
        }
    }

}
