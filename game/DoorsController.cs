/// <summary>
/// Static facade for a persistent gate effect. OpenGate and CloseGate create the controller object
/// when no instance is registered and, on first use, instantiate the "Com/GateCamera" resource,
/// keep it across scene loads and hand its Doors script the ChangeDoorsState callback. Each call
/// then tells Doors to open or close and raises the matching start event. When Doors reports a
/// finished move, the callback stores IsClosed and raises the complete-open or complete-close
/// event. Init keeps the first instance and destroys later ones, and every level load opens the
/// gate.
/// </summary>
public class DoorsController : AbstractGameController
{
	private static DoorsController instance;
	private static UnityEngine.GameObject _gate;
	private static Doors _cachedGateScript;
	public static bool IsClosed { get; private set; }
	public static bool IsInited { get { return instance != null; } }

	public static event System.Action OnDoorsStartOpen;
	public static event System.Action OnDoorsCompleteOpen;
	public static event System.Action OnDoorsStartClose;
	public static event System.Action OnDoorsCompleteClose;

	protected override void Init()
	{
		if (instance != null) { UnityEngine.Object.Destroy(gameObject); return; }
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	private static void InitGameObject()
	{
		new UnityEngine.GameObject("~DoorsController", typeof(DoorsController));
	}
	
	public static void OpenGate()
	{
		if (instance == null) InitGameObject();
		if (_gate == null) CreateGate();
		_cachedGateScript.Open();
		if (OnDoorsStartOpen != null) OnDoorsStartOpen();
	}

	public static void CloseGate()
	{
		if (instance == null) InitGameObject();
		if (_gate == null) CreateGate();
		_cachedGateScript.Close();
		if (OnDoorsStartClose != null) OnDoorsStartClose();
	}
	
	private static void CreateGate()
	{
		var gateObj = UnityEngine.Resources.Load("Com/GateCamera") as UnityEngine.GameObject; 
		
		_gate = UnityEngine.Object.Instantiate(gateObj);
		UnityEngine.Object.DontDestroyOnLoad(_gate);
		_cachedGateScript = _gate.GetComponent<Doors>();
		_cachedGateScript.SetCallback(ChangeDoorsState);
	}

	private static void ChangeDoorsState(bool newState)
	{
		IsClosed = newState;
		if (IsClosed)
		{
			if (OnDoorsCompleteClose != null) OnDoorsCompleteClose();
		}
		else
		{
			if (OnDoorsCompleteOpen != null) OnDoorsCompleteOpen();
		}
	}

	void OnLevelWasLoaded(int lvl)
	{
		OpenGate();
	}
}
