/// <summary>
/// A message shown as the device's native alert; its buttons only close it.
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

    public void Show()
    {
        NativeDialog.Show(_title, _message, _buttons, null);
    }
}
