using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class LevelLoader : MonoBehaviour
{
  [SerializeField]
  private string LevelToLoad;

  [SerializeField]
  private tk2dUIItem _selfUIItem;

  private bool _isLoadStarted;

  private void OnEnable()
  {
    _selfUIItem.OnClick += LoadLevel;
    DoorsController.OnDoorsCompleteClose += DoorsCloseHandler;
  }

  private void OnDisable()
  {
    _selfUIItem.OnClick -= LoadLevel;
    DoorsController.OnDoorsCompleteClose -= DoorsCloseHandler;
  }

  private void LoadLevel()
  {
    // Turning the collider off blocks repeat taps while the doors close.
    GetComponent<Collider>().enabled = false;
    _isLoadStarted = true;
    DoorsController.CloseGate();
  }

  /// <summary>
  /// Runs on any door close while this component is enabled; loads only after its own click.
  /// </summary>
  private void DoorsCloseHandler()
  {
    if (_isLoadStarted) Application.LoadLevel(LevelToLoad);
  }
}
