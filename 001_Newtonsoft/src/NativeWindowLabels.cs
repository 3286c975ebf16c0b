/// <summary>
/// A message shown as the device's native alert; its buttons only close it. The message is
/// formatted with the arguments given to Show.
/// </summary>
public class NativeWindowLabels
{
    private readonly string _title;
    private readonly string _message;
    private readonly string[] _buttons;

    public NativeWindowLabels(string title, string message, string[] buttons)
    {
        _title = title;
        _message = message;
        _buttons = buttons;
    }

    public void Show(params string[] args)
    {
        NativeDialog.Show(_title, string.Format(_message, args), _buttons, null);
    }
}
