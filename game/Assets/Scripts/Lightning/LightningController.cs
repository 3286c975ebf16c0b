/*
 * Draws lightning from _from to each strike target using a fixed pool of LineRenderer bolts. Every
 * frame Update adds time; when the random cooldown expires, a new cooldown is drawn and each
 * target claims a free bolt with a random flash count. UpdateLineRenderers runs on its own
 * interval. It builds bolts that are flagged for a rebuild with a fresh random zigzag, fades each
 * active bolt's tint toward black and moves its points with the current ends. When a bolt's
 * brightness drops below a random threshold, it goes dark and is flagged for another flash if it
 * has any left. The pool is filled in Awake; a missing prefab, LineRenderer or material logs an
 * error and stops filling it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Lightning.data;
using Assets.Scripts.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Lightning
{
    public class LightningController : MonoBehaviour
    {
        [SerializeField] private List<Transform> _strikeTargets = new List<Transform>();
        [SerializeField] private int _maxBoltsCount = 32;
        [SerializeField] private MinMaxPairInt _boltsOnTargetPair = new MinMaxPairInt { Min = 1, Max = 1 };
        [SerializeField] private Color _lightningTintColor = new Color(0.5f, 0.75f, 1.0f);
        [SerializeField] private GameObject _lightningBoltPrefab;
        [SerializeField] private Material _lightningBoltMaterial;
        [SerializeField] private Transform _from;
        [SerializeField] private Transform _parent;
        [SerializeField] private float _stepLength = 1f;
        [SerializeField] private float _zigZagValue = 3f;
        [SerializeField] private float _segmentSpreadCoeff = 0.65f;
        [SerializeField] private MinMaxPairFloat _strikeCooldownPair = new MinMaxPairFloat { Min = 0.0f, Max = 0.5f };

        [SerializeField] private float _rendererUpdateInterval = 0.020f;

        private float _strikeCooldown;
        private float _strikeElapsedTime;

        private float _updateCooldown;
        private float _updateElapsedTime;

        private LightningBolt[] _bolts;
        private Vector3[] _segments;
        private int _segmentCount;

        /// <summary>
        /// Pooled bolt. IsActive means it is drawn and fading, IsRebuild asks the next renderer
        /// tick for a new shape, and Count is how many flashes remain.
        /// </summary>
        private class LightningBolt
        {
            public Transform BoltTransform;
            public Transform From;

            public Transform To;
            public int Count;

            public LineRenderer LineRenderer;
            public Vector3[] Segments;
            public Vector2 Width;

            public Color Tint;

            public float RebuildCoeff;
            public bool IsRebuild;
            public bool IsActive;
        }

        private void Awake()
        {
            RefreshStrikeCooldown();
            CreateLightningPool();

            if(_from == null)
            {
                Debug.LogError("From target is not assigned");
            }
        }

        private void Start()
        {
            // Shape and fade updates run every _rendererUpdateInterval seconds instead of every
            // frame.
            InvokeRepeating("UpdateLineRenderers", 0.0f, _rendererUpdateInterval);
        }

        private void Update()
        {
            UpdateLightningStrikes();
        }

        private void UpdateLightningStrikes()
        {

            _strikeElapsedTime += Time.deltaTime;
            if (_strikeElapsedTime >= _strikeCooldown)
            {                
                RefreshStrikeCooldown();
                foreach(var target in _strikeTargets)
                {
                    // The int Random.Range excludes its max, so the default pair 1,1 gives 1
                    // flash, and Min 1 with Max 3 gives 1 or 2.
                    InitBolt(_from, target, Random.Range(_boltsOnTargetPair.Min, _boltsOnTargetPair.Max));
                }
            }
        }

        private void UpdateLineRenderers()
        {
            foreach (var bolt in _bolts)
            {
                // A bolt flagged here is rebuilt and made active again on the same tick.
                if (bolt.IsRebuild)
                {
                    BuildBolt(bolt);
                }
                if (bolt.IsActive)
                {
                    // Moves the tint toward black, keeping the configured alpha. The step is 6 *
                    // Time.deltaTime, the frame time rather than the tick interval; with deltaTime
                    // 0.02 it covers 12% of the remaining way each tick.
                    bolt.Tint = Vector4.Lerp(bolt.Tint, Color.black.WithA(_lightningTintColor.a), 6.0f*Time.deltaTime);
                    bolt.LineRenderer.material.SetColor("_TintColor", bolt.Tint);
                    // The RGB length is compared to half of RebuildCoeff, a random value from 0 to
                    // 1 chosen at build. For example, with 0.4 the bolt goes dark once that length
                    // falls under 0.2.
                    if (bolt.Tint.GetVector3().magnitude < bolt.RebuildCoeff/2.0f)
                    {
                        // Count was already decremented in BuildBolt, so InitBolt with count 2
                        // gives exactly two flashes, and count 0 or less still gives one.
                        if (bolt.Count > 0)
                        {
                            bolt.IsRebuild = true;
                        }
                        bolt.IsActive = false;
                        bolt.LineRenderer.enabled = false;
                    }


                    // Moves the points with the current From–To line so the bolt follows moving
                    // ends and keeps its zigzag.
                    UpdateBoltsPositions(bolt.Segments, bolt.From, bolt.To, _zigZagValue);
                    for (int i = 0; i < bolt.Segments.Length; i++)
                    {
                        bolt.LineRenderer.SetPosition(i, bolt.Segments[i]);
                    }
                }
            }
        }

        private void CreateLightningPool()
        {
            // Holder for the pooled bolts, named after this object and parented to _parent.
            var holderGO = new GameObject("Lightning bolts pool " + name);
            holderGO.transform.parent = _parent;
            _bolts = new LightningBolt[_maxBoltsCount];
            for(var i = 0; i < _maxBoltsCount; ++i)
            {
                if (_lightningBoltPrefab == null)
                {
                    Debug.LogError("Lightning bolt prefab is not assigned");
                    break;
                }

                var tempBoltGo = Instantiate(_lightningBoltPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                var tempBolt = new LightningBolt();
                tempBolt.BoltTransform = tempBoltGo.transform;
                tempBolt.BoltTransform.name = "bolt_" + i + "_" + name;
                tempBolt.BoltTransform.parent = holderGO.transform;
                tempBolt.IsRebuild = false;
                tempBolt.IsActive = false;

                tempBolt.LineRenderer = tempBolt.BoltTransform.GetComponent<LineRenderer>();
                if (tempBolt.LineRenderer == null)
                {
                    Debug.LogError("Lightning bolt prefab doesn't contains LineRenderer");
                    break;
                }
                tempBolt.LineRenderer.enabled = false;

                if (_lightningBoltMaterial == null)
                {
                    Debug.LogError("Lightning bolt material is not assigned");
                    break;
                }

                // Reading .material later gives each renderer its own material instance, so tint
                // and texture offset changes stay per bolt.
                tempBolt.LineRenderer.material = _lightningBoltMaterial;

                _bolts[i] = tempBolt;
            }
        }

        /// <summary>
        /// Takes the first bolt that is not active; if every bolt is active, the strike on this
        /// target is dropped. A bolt that is dark between flashes also counts as free, and claiming
        /// it replaces its ends and count.
        /// </summary>
        private void InitBolt(Transform vFrom, Transform vTo, int count)
        {
            foreach (var bolt in _bolts)
            {
                if (!bolt.IsActive)
                {
                    bolt.From = vFrom;
                    bolt.To = vTo;
                    bolt.Count = count;
                    bolt.IsActive = true;
                    bolt.IsRebuild = true;
                    break;
                }
            }
        }

        private void BuildBolt(LightningBolt bolt)
        {
            bolt.IsRebuild = false;
            bolt.Count--;
            bolt.RebuildCoeff = Random.value;
            bolt.LineRenderer.material.mainTextureOffset = new Vector2(Random.value, 0f);

            // The point count is the distance divided by _stepLength, plus 1, clamped to 3..32 and
            // truncated. For example, distance 10 with step 1 gives 11 points, and distance 50
            // gives 32.
            _segmentCount = (int)Mathf.Clamp(Vector3.Distance(bolt.From.position, bolt.To.position) / _stepLength + 1f, 3, 32);
            // The texture repeats once per four points, and the random x offset varies its look on
            // each flash.
            bolt.LineRenderer.material.mainTextureScale = new Vector2(_segmentCount * 0.25f, 1f);
            // Each build gets a new array; the _segments and _segmentCount fields only hold the
            // most recent build.
            _segments = new Vector3[_segmentCount];
            bolt.Segments = _segments;

            GetBoltsPositions(_segments, bolt.From, bolt.To, _zigZagValue);
            // The vertex count has to be set before SetPosition, which writes by index.
            bolt.LineRenderer.SetVertexCount(_segments.Length);
            for (int i = 0; i < _segments.Length; i++)
            {
                bolt.LineRenderer.SetPosition(i, _segments[i]);
            }
            // The tint is reset to the configured color, so SetColor affects a bolt from its next
            // build.
            bolt.Tint = _lightningTintColor;
            bolt.IsActive = true;
            bolt.LineRenderer.enabled = true;
        }

        /// <summary>
        /// Places the points evenly from from to to and leaves both ends without offset. Each inner
        /// point gets a random 2D offset scaled by 0.1 * min(length, zigzag), plus the previous
        /// offset's direction times halfPath * _segmentSpreadCoeff. halfPath rises from the ends
        /// toward the middle: with 11 points, midpoint 5.5, i=1 gives 1/5.5 ≈ 0.18 and i=5 gives
        /// 5/5.5 ≈ 0.91.
        /// </summary>
        private void GetBoltsPositions(Vector3[] segments, Transform from, Transform to, float zigzag)
        {
            float minSegmentPos = segments.Length / 2.0f;
            var stepDirection = (to.position - from.position) / (segments.Length - 1);
            Vector3 zigzagOffset;
            Vector3 cpos = Vector3.zero;
            segments[segments.Length - 1] = to.position;
            Vector3 offset;

            // The offsets are built in the XY plane and then rotated by this rotation, which turns
            // forward onto the bolt direction, so they stand across the bolt.
            Quaternion stepRotation = Quaternion.FromToRotation(Vector3.forward, stepDirection);
            for (int i = 0; i < segments.Length; ++i)
            {
                if (i == 0 || i == segments.Length - 1)
                {
                    zigzagOffset = Vector3.zero;
                }
                else
                {
                    float halfPath = (minSegmentPos - Mathf.Abs(minSegmentPos - i)) / minSegmentPos;
                    offset = Random.insideUnitCircle * 0.1f * Mathf.Min((to.position - from.position).magnitude, zigzag);
                    // On the first inner point cpos is zero, and normalizing zero gives zero, so
                    // only the random part applies.
                    cpos = cpos.normalized * halfPath * _segmentSpreadCoeff;
                    offset += cpos;
                    cpos = offset;
                    zigzagOffset = stepRotation * offset;
                }
                segments[i] = from.position + (((stepDirection * i) + zigzagOffset));
            }
        }

        /// <summary>
        /// Each point keeps its offset from the line between the bolt's old ends. The zigzag
        /// argument is not used.
        /// </summary>
        private void UpdateBoltsPositions(Vector3[] segments, Transform from, Transform to, float zigzag)
        {
            var stepDirection = (to.position - from.position) / (segments.Length - 1);
            Quaternion stepRotation = Quaternion.FromToRotation(Vector3.forward, stepDirection);
            var oldFrom = segments[0];
            var oldStepDirection = (segments[segments.Length - 1] - oldFrom) / (segments.Length - 1);
            for (int i = 0; i < segments.Length; ++i)
            {
                // A point's kept offset is its old position minus the old start and the old step
                // times i. For the first and last point this offset is zero, so the ends snap onto
                // the current from and to. The offsets are not rotated when the bolt changes
                // direction.
                segments[i] = from.position + ((stepDirection * i)) + (segments[i] - oldFrom - oldStepDirection * i);
            }
        }

        private void RefreshStrikeCooldown()
        {
            _strikeElapsedTime = 0f;
            // The float Random.Range includes both ends; a cooldown of 0 strikes again on the next
            // frame.
            _strikeCooldown = Random.Range(_strikeCooldownPair.Min, _strikeCooldownPair.Max);
        }

        public void AddTarget(Transform targetTransform)
        {
            // Duplicates are allowed, and each entry gets its own strike.
            _strikeTargets.Add(targetTransform);
        }

        public void RemoveTarget(int id)
        {
            // Ids at or past Count are ignored; a negative id makes RemoveAt throw.
            if(id < _strikeTargets.Count)
            {
                _strikeTargets.RemoveAt(id);
            }
        }
        public void RemoveTarget(Transform targetTransform)
        {
            if(_strikeTargets.Any())
            {
                // Removes only the first matching entry.
                _strikeTargets.Remove(targetTransform);
            }
        }

        public List<Transform> GetTargets()
        {
            // Returns the live list, so changes made through it change which targets are struck.
            return _strikeTargets;
        } 

        public void SetBoltsOnTarget(int min, int max)
        {
            // Takes effect from the next strike; Max is exclusive for the int Random.Range.
            _boltsOnTargetPair.Min = min;
            _boltsOnTargetPair.Max = max;
        }

        public MinMaxPairInt GetBoltsOnTarget()
        {
            return _boltsOnTargetPair;
        }

        public Color GetColor()
        {
            return _lightningTintColor;
        }

        public void SetColor(Color color)
        {
            // Changes the fade target's alpha right away; bolts already drawn keep their tint
            // until they are rebuilt.
            _lightningTintColor = color;
        }

        public float GetBoltStepLenght()
        {
            return _stepLength;
        }

        public void SetBoltStepLenght(float newLenght)
        {
            _stepLength = newLenght;
        }

        public float GetZigZagValue()
        {
            return _zigZagValue;
        }

        public void SetZigZagValue(float newValue)
        {
            _zigZagValue = newValue;
        }

        public float GetSegmentSpreadCoeff()
        {
            return _segmentSpreadCoeff;
        }

        public void SetSegmentSpreadCoeff(float newValue)
        {
            _segmentSpreadCoeff = newValue;
        }

        public void SetStrikeCooldownPair(float min, float max)
        {
            _strikeCooldownPair.Min = min;
            _strikeCooldownPair.Max = max;
        }

        public MinMaxPairFloat GetStrikeCooldownPair()
        {
            return _strikeCooldownPair;
        }
    }
}
