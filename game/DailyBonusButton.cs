/*
 * Spins a daily-bonus drum when clicked. A roll from 0 to 99 picks a bonus zone by its chance
 * range. The arrow is tweened for three seconds to a random angle inside that zone plus extra full
 * turns. On completion the zone's bonus is granted and its colours, icons and amount are shown,
 * and the popup closes two seconds later. The chosen zone is kept in a field so the completion
 * callback can read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LevelChangerFramework;
using UnityEngine;
using Random = UnityEngine.Random;

public class DailyBonusButton : AbstractGUIButton {

    [Serializable]
    private struct BonusZone {
        public DailyBonus Bonus;
        public int MinChance;
        public int MaxChance;
        public float MinAngle;
        public float MaxAngle;
        public Color BonusPlaha1Color;
        public Color BonusPlaha2Color;
        public GameObject Icons;
        public tk2dTextMesh BonusCount;
    }

    [SerializeField]
    private GameObject _drum;
    [SerializeField]
    private GameObject _bonus;

    [SerializeField]
    private GameObject _drumArrow;
    [SerializeField]
    private tk2dSprite BonusPlaha1;
    [SerializeField]
    private tk2dSprite BonusPlaha2;

    [SerializeField]
    private int _turnCount = 14;
    [SerializeField]
    private List<BonusZone> _bonusZones = new List<BonusZone>();

    private BonusZone _bonusZone;

    private void Start() {

    }
    protected override void OnClickHandler() {
        // Disabling the collider stops a second click from starting another spin while this one
        // runs.
        GetComponent<Collider>().enabled = false;
        var chance = Random.Range(0, 100);
        // Ranges are half-open, so zones 0–50 and 50–100 split the roll without overlap; First
        // throws if no zone covers the rolled value.
        _bonusZone = _bonusZones.First(a => chance >= a.MinChance && chance < a.MaxChance);

        // Subtracting full turns adds spin without changing where it stops: with 14 turns and a
        // rolled 40 degrees the target is 40 - 5040 = -5000.
        var angleZ = Random.Range(_bonusZone.MinAngle, _bonusZone.MaxAngle) - (360f * _turnCount);

        LeanTween.rotateZ(_drumArrow, angleZ, 3f).setEase(LeanTweenType.easeOutQuart).
            setOnUpdate(PlayBarrelSound).setOnComplete(GetingBonus);
    }

    private void PlayBarrelSound(float angleZ) {

    }

    private void GetingBonus() {
        BonusPlaha1.color = _bonusZone.BonusPlaha1Color;
        BonusPlaha2.color = _bonusZone.BonusPlaha2Color;

        _bonusZone.Icons.SetActive(true);

        var data = DailyBonusDictionary.GetBonus(_bonusZone.Bonus);
        data.GetBonus();
        _bonusZone.BonusCount.text = string.Format("+{0}", data.BonusValue.ToString());

        LeanTween.scale(_drum, Vector3.zero, 0.2f).setEase(LeanTweenType.linear);
        LeanTween.scale(_bonus, Vector3.one, 0.2f).setEase(LeanTweenType.linear);

        SceneSoundManager.SoundPlayRandom("Ура", 0.5f);

        Invoke("ClosePopup", 2f);
    }

    private void ClosePopup() {
        PopupManager.HidePopup();
    }
}
