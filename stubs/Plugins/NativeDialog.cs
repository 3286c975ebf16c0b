// Stand-in for the device's native alert dialog: writes each dialog to the log and takes the pressed button from the host.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dialogs stack as on the device: the host answers the last one shown with Press, by button index
/// or label. The pressed button is passed to the dialog's callback.
/// </summary>
public static class NativeDialog
{
    private class Dialog
    {
        public string Title;
        public string Message;
        public string[] Buttons;
        public Action<int> OnPress;
    }

    private static readonly List<Dialog> _shown = new List<Dialog>();

    static NativeDialog()
    {
        Host.Resetting += () => _shown.Clear();
    }

    public static void Show(string title, string message, string[] buttons, Action<int> onPress)
    {
        _shown.Add(new Dialog { Title = title, Message = message, Buttons = buttons, OnPress = onPress });
        Host.Note(string.Format("Native dialog \"{0}\": {1} [{2}]", title, message, string.Join(" | ", buttons)));
    }

    public static bool IsShowing
    {
        get { return _shown.Count > 0; }
    }

    public static string Title
    {
        get { return Top.Title; }
    }

    public static string Message
    {
        get { return Top.Message; }
    }

    public static string[] Buttons
    {
        get { return (string[])Top.Buttons.Clone(); }
    }

    private static Dialog Top
    {
        get
        {
            if (_shown.Count == 0)
                throw new InvalidOperationException("No native dialog is showing.");
            return _shown[_shown.Count - 1];
        }
    }

    public static void Press(int index)
    {
        Dialog dialog = Top;
        if (index < 0 || index >= dialog.Buttons.Length)
            throw new ArgumentOutOfRangeException("index", "The dialog has no button " + index + ".");

        _shown.Remove(dialog);
        Host.Note(string.Format("Native dialog \"{0}\": pressed {1}", dialog.Title, dialog.Buttons[index]));
        if (dialog.OnPress != null)
            dialog.OnPress(index);
    }

    public static void Press(string label)
    {
        int index = Array.IndexOf(Top.Buttons, label);
        if (index < 0)
            throw new ArgumentException("The dialog has no button \"" + label + "\".", "label");
        Press(index);
    }
}
