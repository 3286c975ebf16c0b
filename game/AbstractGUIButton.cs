/*
 * Base for tk2d buttons that forwards the tk2dUIItem click to the subclass's OnClickHandler, but
 * only while _isActiveByVoice is true. ExternalClick goes through the same gate as a real click.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem), typeof(BoxCollider))]
public abstract class AbstractGUIButton : GUIElement
{
    [SerializeField] private tk2dUIItem _selfitem;

    private bool _isActiveByVoice = true;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled button from reacting and
    /// stops re-enabling from adding the handler twice; overrides should call the base.
    /// </summary>
    protected virtual void OnEnable()
    {
        _selfitem.OnClick += OnClick;
    }

    protected virtual void OnDisable()
    {
        _selfitem.OnClick -= OnClick;
    }

    protected abstract void OnClickHandler();

    private void SetState(bool playbackState)
    {
        _isActiveByVoice = !playbackState;
    }

    private void OnClick()
    {
        if (_isActiveByVoice)
        {
            OnClickHandler();
        }
    }


    public void ExternalClick()
    {

        OnClick();
    }
}
