/// <summary>
/// One state of a FiniteStateMachine. The machine sets entity to its owner when the state is
/// registered.
/// </summary>
public abstract class FSMState<TEntity, TState>
{
    public TEntity entity { get; set; }

    public abstract TState StateID { get; }

    public virtual void Enter()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {
    }
}
