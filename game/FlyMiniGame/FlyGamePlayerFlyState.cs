/*
 * Default state of the player machine: it permits movement while active by setting CanMove true on
 * entry and false on exit.
 */
namespace FlyMiniGame
{
    public class FlyGamePlayerFlyState : FSMState<FlyGamePlayer, FlyGamePlayer.States>
    {
        public override FlyGamePlayer.States StateID{get{return FlyGamePlayer.States.Fly;}}

        public override void Enter()
        {
            entity.SetMoveStatus(true);
        }

        public override void Exit()
        {
            entity.SetMoveStatus(false);
        }
    }
}
