/*
 * Derives the pet's mood from GlobalValues.Energy and switches a finite state machine among the
 * Bolt, Bored and Default states only when that mood changes. Init registers the states and builds
 * the character lookup, and Activate then subscribes to value changes and evaluates once. It also
 * swaps which character object is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tamagochi
{
    public class TamaCharacterStateController : AbstractGameController
    {
        /// <summary>
        /// Ranges are inclusive at both ends, and the first matching entry in list order wins.
        /// </summary>
        [Serializable]
        private struct EnergyValues
        {
            public int MinEnergy;
            public int MaxEnergy;
            public CharacterState CharState;
        }

        [Serializable]
        private struct CharacterObject
        {
            public AvailableCharacters CharacterType;
            public GameObject _char;
        }

        public enum AvailableCharacters
        {
            Nolik,
            Bolt
        }

        public enum CharacterState
        {
            Bolt,
            Bored,
            Default
        }

        [SerializeField] private List<EnergyValues> _energyParams;
        [SerializeField] private List<CharacterObject> _charList;

        private Dictionary<AvailableCharacters, GameObject> _charDictionary;

        private FiniteStateMachine<TamaCharacterStateController, CharacterState> _FSM;

        [SerializeField] private Tamagochi.CharacterStates.BoltState _boltState;
        [SerializeField] private Tamagochi.CharacterStates.BoredState _boredState;
        [SerializeField] private Tamagochi.CharacterStates.DefaultState _defaultState;

        private GameObject _currentCharacterGO;
        private AvailableCharacters _currentCharacterType;
        /// <summary>
        /// Because the field starts at Default, the first evaluation calls ChangeState only if the
        /// mood differs from Default.
        /// </summary>
        private CharacterState _currentState = CharacterState.Default;

        public static TamaCharacterStateController instance;

        protected override void Init()
        {
            instance = this;
            InitFSM();
            InitCharDictionary();
        }

        public void Activate()
        {
            GlobalValues.OnValuesChanged += HandleOnValuesChanged;
            HandleOnValuesChanged();
        }


        private void InitFSM()
        {
            _FSM = new FiniteStateMachine<TamaCharacterStateController, CharacterState>(this);

            _FSM.RegisterState(_boltState);
            _FSM.RegisterState(_boredState);
            _FSM.RegisterState(_defaultState);
        }

        private void InitCharDictionary()
        {
            _charDictionary = new Dictionary<AvailableCharacters, GameObject>();
            foreach (var item in _charList)
            {
                // Dictionary.Add throws on a duplicate CharacterType.
                _charDictionary.Add(item.CharacterType, item._char);
            }

            // Nolik is taken as the initially visible object. If it is absent, Find returns a
            // default struct whose _char is null.
            _currentCharacterGO = _charList.Find(a=>a.CharacterType == AvailableCharacters.Nolik)._char; 
        }

        private void HandleOnValuesChanged()
        {
            CharacterState newState = CheckEnergy();

            if (newState != _currentState)
            {
                _currentState = newState;
                _FSM.ChangeState(_currentState);
            }

        }

        private CharacterState CheckEnergy()
        {
            var currentEnergy = GlobalValues.Energy;
            // With no matching range, Find returns default(EnergyValues), whose CharState is Bolt,
            // the first enum value.
            return _energyParams.Find(a => currentEnergy >= a.MinEnergy && currentEnergy <= a.MaxEnergy).CharState;
        }

        public CharacterState GetCurrentState()
        {
            return _currentState;
        }

        public AvailableCharacters GetCurrentCharacterType()
        {
            return _currentCharacterType;
        }

        public void ChangeCharacter(AvailableCharacters character)
        {
            GameObject newChar = null;
            // An unregistered character leaves the current one unchanged. The old object is hidden
            // before the new one is shown.
            if (_charDictionary.TryGetValue(character, out newChar))
            {
                _currentCharacterType = character;
                _currentCharacterGO.SetActive(false);
                _currentCharacterGO = newChar;
                _currentCharacterGO.SetActive(true);
            }

        }

        void OnDisable()
        {
            GlobalValues.OnValuesChanged -= HandleOnValuesChanged;
        }

        public int GetHeadAnimPulsBorder()
        {
            // Returns the minimum of the last configured range. It reads index Count - 1, so the
            // list must not be empty.
            return _energyParams[_energyParams.Count - 1].MinEnergy;
        }

    }
}
