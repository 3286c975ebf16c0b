/*
 * Bolt mood state for the character state machine. When the machine changes to
 * CharacterState.Bolt, Enter swaps the shown character to Bolt; Execute and Exit keep the base
 * no-ops.
 */
using System;

namespace Tamagochi.CharacterStates
{
    /// <summary>
    /// Low-energy mood: the Bolt character is shown.
    /// </summary>
    [Serializable]
    public class BoltState : FSMState<TamaCharacterStateController, TamaCharacterStateController.CharacterState>
    {
        public override TamaCharacterStateController.CharacterState StateID
        {
            get { return TamaCharacterStateController.CharacterState.Bolt; }
        }

        public override void Enter()
        {
            entity.ChangeCharacter(TamaCharacterStateController.AvailableCharacters.Bolt);
        }
    }
}
