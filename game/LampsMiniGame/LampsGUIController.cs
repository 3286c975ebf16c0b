/*
 * Lamps game HUD. When the game controller reports a false state, it shows the game-over popup,
 * plays a sound and shrinks every listed GUI transform from scale 1 to 0 over 0.4 s.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LampsMiniGame
{
    public class LampsGUIController : AbstractGameController
    {
        [SerializeField] private List<Transform> _GUI;
        [SerializeField] private GameObject _deadScreen;

        protected override void Init()
        {

        }

        /// <summary>
        /// LampsGameController._instance must already be set, which happens in that controller's
        /// Init.
        /// </summary>
        void Start()
        {
            // Subscribes once in Start and unsubscribes at destroy, so a disabled and re-enabled
            // GUI still shows the game-over popup.
            LampsGameController._instance.OnGameStateChange += ShowDeadWindow;
        }

        private void OnDestroy()
        {
			LampsGameController._instance.OnGameStateChange -= ShowDeadWindow;
        }

        private void ShowDeadWindow(bool state)
        {
            if (!state)
			{
				PopupManager.ShowPopup(PopupType.GameOver);
				SceneSoundManager.SoundPlayRandom("Кончились попытки",false);
				HideGUI();
			}
		}

		public void HideGUI()
		{
			LeanTween.value(gameObject, 1, 0, 0.4f)
			         .setEase(LeanTweenType.linear)
			         .setOnUpdate((float scale) => 
			         {
				_GUI.ForEach((a) =>
				             {
					// Only x and y are scaled and each transform keeps its own z, so at 0.5 a
					// transform becomes (0.5, 0.5, z).
					a.localScale = new Vector3(scale, scale, a.localScale.z);
				});
			});
		}
    }
}
