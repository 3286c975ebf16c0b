/*
 * Shows and hides the mini game GUI by scaling every transform in _GUI, driven by the mini game's
 * OnGameStateChange event.
 */
using UnityEngine;
using LevelChangerFramework;
using System.Collections.Generic;

public class MIniGamesGUIController : AbstractGameController
{	

	[SerializeField] private List<Transform> _GUI;
	
	private AbstractMiniGameController _miniGameController;
	private bool _isGameStarted;
	
	#region implemented abstract members of AbstractGameController
	
	protected override void Init ()
	{
		_miniGameController = FindObjectOfType<AbstractMiniGameController>();
		_miniGameController.OnGameStateChange += ShowDeadWindow;
	}
	
	private void OnDisable()
	{
		// Removes the handler added in Init.
		_miniGameController.OnGameStateChange -= ShowDeadWindow;
	}
	
	/// <summary>
	/// false means game over: pause, show the GameOver popup and hide the GUI. The first true only
	/// marks the game as started; each later true scales the GUI back in after 0.7 s.
	/// </summary>
	private void ShowDeadWindow(bool state)
	{
		if (!state)
		{
			TimeService.PauseGame();
			PopupManager.ShowPopup(PopupType.GameOver);
			SceneSoundManager.SoundPlayRandom("Кончились попытки");
			HideGUI ();
		}
		if (state) {
			if(_isGameStarted)
				LeanTween.value(gameObject, 0f, 1f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate((float scale) => {
					_GUI.ForEach(a => {
						a.localScale = new Vector3(scale, scale, a.localScale.z);
					});
				}).setUseEstimatedTime (true).setDelay (0.7f);
			else
				_isGameStarted = true;
		}
	}

	public void HideGUI () {
		LeanTween.value(gameObject, 1f, 0f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate((float scale) =>
		    {
			_GUI.ForEach(a => {
				a.localScale = new Vector3(scale, scale, a.localScale.z);
			});
		}).setUseEstimatedTime (true);
	}

	#endregion
}
