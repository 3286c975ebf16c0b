/*
 * Base for labels that mirror FlyGameController values. Start takes the static controller
 * instance, subclasses build _formattedText in Handler, and UpdateView writes the same text to the
 * value mesh and its shadow mesh.
 */
using UnityEngine;

namespace FlyMiniGame.GUI
{
    public abstract class FlyLabel : MonoBehaviour
    {
        [SerializeField] protected tk2dTextMesh _valueMesh;
        [SerializeField] protected tk2dTextMesh _shadowMesh;

        protected FlyGameController _gameController;

        protected string _formattedText;

        protected virtual void Start()
        {
            // Needs the controller's Init to have set instance already, or subclasses subscribe on
            // null.
            _gameController = FlyGameController.instance;
        }

        protected virtual void Handler () {  }

        protected virtual void UpdateView()
        {
            _valueMesh.text = _formattedText;
            _shadowMesh.text = _formattedText;
        }
    }
}
