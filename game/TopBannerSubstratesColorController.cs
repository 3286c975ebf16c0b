/*
 * Tints the top banner's arrow and background sprites once, on Awake, with a color pair chosen by
 * the current scene.
 */
using LevelChangerFramework;
using System;
using UnityEngine;


    public class TopBannerSubstratesColorController : MonoBehaviour
    {
        [SerializeField]
        private tk2dSprite _arrowSprite;
        [SerializeField]
        private tk2dSprite _bgSprite;

        /// <summary>
        /// Serializable so each scene's pair can be set in the inspector.
        /// </summary>
        [Serializable]
        private struct SubstratesColors
        {
            public Color ArrowsColor;
            public Color BackgroundColor;
        }

        [SerializeField]
        private SubstratesColors _tableColors;
        [SerializeField]
        private SubstratesColors _shipColors;
        [SerializeField]
        private SubstratesColors _deviceColors;

        void Awake()
        {
            // The scene name is mapped to a LevelID. Main, ship and device scenes get their own
            // pairs; any other scene falls back to the table colors, as the main scene does.
            switch (LevelDictionary.GetIDByName(Application.loadedLevelName))
            {
                case LevelID.MainScene:
                    _arrowSprite.color = _tableColors.ArrowsColor;
                    _bgSprite.color = _tableColors.BackgroundColor;
                    break;
                case LevelID.ShipScene:
                    _arrowSprite.color = _shipColors.ArrowsColor;
                    _bgSprite.color = _shipColors.BackgroundColor;
                    break;
                case LevelID.DeviceScene:
                    _arrowSprite.color = _deviceColors.ArrowsColor;
                    _bgSprite.color = _deviceColors.BackgroundColor;
                    break;
                default:
                    _arrowSprite.color = _tableColors.ArrowsColor;
                    _bgSprite.color = _tableColors.BackgroundColor;
                    break;
            }
        }
    }
