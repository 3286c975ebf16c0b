/// <summary>
/// A sound group name that an animation step plays after Delay seconds.
/// </summary>
[System.Serializable]
public class TamaAnimSoundContainer
{
    public string SoundName;
    public float Delay;
}
