/*
 * Maps one broken or working flag onto two animation hooks that each subclass supplies.
 */
using UnityEngine;

public abstract class AbstractRepairItemAnim : MonoBehaviour {

    public void SetBrokenState(bool state) {
        if(state) {
            SetBroken();
        } else {
            SetNotBroken();
        }
    }

    protected abstract void SetBroken();
    protected abstract void SetNotBroken();
}
