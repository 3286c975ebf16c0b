/*
 * Default mood state: on entering CharacterState.Default it shows Nolik. As in BoredState, Execute
 * and Exit keep the base no-ops.
 */
using System;

namespace Tamagochi.CharacterStates
{
    /// <summary>
    /// Default mood: Nolik is shown.
    /// </summary>
    [Serializable]
    public class DefaultState : FSMState<TamaCharacterStateController, TamaCharacterStateController.CharacterState>
    {
        public override TamaCharacterStateController.CharacterState StateID
        {
            get { return TamaCharacterStateController.CharacterState.Default; }
        }

        public override void Enter()
        {
            entity.ChangeCharacter(TamaCharacterStateController.AvailableCharacters.Nolik);
        }
    }
}
