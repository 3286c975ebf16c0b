/*
 * Swaps a room's cap and cup objects and, when the matching reward cup is granted, spawns a
 * firework at _fireworkWP after two seconds.
 */
using UnityEngine;

public class RoomCup : MonoBehaviour {

    [SerializeField]
    private GameObject _cap,_cup;

    [SerializeField]
    private Transform _fireworkWP;
    [SerializeField]
    private int _fireworkId;

    private void OnEnable() {
        // The handler is subscribed only while the object is enabled, so a disabled cup ignores
        // rewards.
        TamaGameManager.OnRewardCup += CheckFirework;
    }

    private void OnDisable() {
        TamaGameManager.OnRewardCup -= CheckFirework;
    }

    public void ShowCup() {
        _cap.SetActive(false);
        _cup.SetActive(true);
    }

    /// <summary>
    /// Only the reward whose id equals _fireworkId triggers this cup. The firework is started
    /// through Invoke by its method name, so renaming FireworkShow silently stops it.
    /// </summary>
    private void CheckFirework(int cup) {
        if (cup == _fireworkId) {
            Invoke("FireworkShow", 2f);
        }
    }

    /// <summary>
    /// true shows the cup and hides the cap, and false does the reverse.
    /// </summary>
    public void SetState(bool state) {
        _cap.SetActive(!state);
        _cup.SetActive(state);
    }

    public void FireworkShow() {
            var firework = Instantiate(TamaSceneController.Instance.FireworkPrefab);
            firework.transform.parent = _fireworkWP;
            firework.transform.localPosition = Vector3.zero;
    }
}
