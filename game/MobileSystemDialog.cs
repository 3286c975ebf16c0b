using System;

/// <summary>
/// A yes/no question shown as the device's native alert. The message is formatted with the
/// arguments given to Show.
/// </summary>
public class MobileSystemDialog
{
    private readonly string _title;
    private readonly string _message;
    private readonly string _yes;
    private readonly string _no;

    public MobileSystemDialog(string title, string message, string yes, string no)
    {
        _title = title;
        _message = message;
        _yes = yes;
        _no = no;
    }

    /// <summary>
    /// onYes or onNo runs when its button is pressed; either may be null.
    /// </summary>
    public void Show(Action onYes, Action onNo, params string[] args)
    {
        NativeDialog.Show(_title, string.Format(_message, args), new[] { _yes, _no }, pressed =>
        {
            Action action = pressed == 0 ? onYes : onNo;
            if (action != null)
                action();
        });
    }
}
