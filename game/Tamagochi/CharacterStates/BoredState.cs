/*
 * Bored mood state: on entering CharacterState.Bored it shows Nolik, the same character
 * DefaultState shows, so only the state id tells them apart.
 */
using System;

namespace Tamagochi.CharacterStates
{
    /// <summary>
    /// Bored mood: Nolik is shown.
    /// </summary>
    [Serializable]
    public class BoredState : FSMState<TamaCharacterStateController, TamaCharacterStateController.CharacterState>
    {
        public override TamaCharacterStateController.CharacterState StateID
        {
            get { return TamaCharacterStateController.CharacterState.Bored; }
        }

        public override void Enter()
        {
            entity.ChangeCharacter(TamaCharacterStateController.AvailableCharacters.Nolik);
        }
    }
}
