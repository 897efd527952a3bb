/*
 * Shows the flat slingshot arrow as discrete power levels. SetDistance turns the drag distance
 * into a 0-1 rate and a level, and SetShotLevel recolours the arrow, stretches the ground, and
 * shows one mask per level. It may also replace the rate with a table value that GetSpeedRate
 * later returns. Colours and rates come from StaticInfoManager's ArrowInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DynamicInfo;
using Common.StaticInfo;

namespace Arrows
{
    public class SlingArrow : AbstractArrow
    {
        #region Variable
        public float XScale;
        public float ZOffsetRate;
        public float MaskStartZPosition;
        public float MaskOffsetZPosition;
        public float StartZscale;
        public float OffsetZScale;
        #endregion

        #region Variable: Parent
        public GameObject GroundParent;
        public Renderer Foreground;
        public GameObject MaskParent;
        #endregion

        #region Variable: ETC
        private List<GameObject> _masks;
        private float _speedRate;
        #endregion

        #region Override Function
        public override bool Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = false;
            }
        }
        #endregion

        #region UnityEvent
        /// <summary>
        /// Collects the direct children of MaskParent in order; SetShotLevel indexes them, so the
        /// level must not exceed this count.
        /// </summary>
        private void Awake()
        {
            _masks = new List<GameObject>();
            for (int i = 0; i < MaskParent.transform.childCount; i++)
                _masks.Add(MaskParent.transform.GetChild(i).gameObject);
        }
        #endregion

        #region Function
        public override void SetDistance(float dist, float min, float max)
        {
            _speedRate = (dist - min) / (max - min);
            _speedRate = Mathf.Clamp(_speedRate, 0.0f, 1.0f);

            if (StaticInfoManager.Instance.ArrowInfo.ForceMaxShotRate)
            {
                _speedRate = 1f;
            }

            // Example: a rate of 0.6 with MaxShotRateLevel 5 truncates to level 3, and a rate
            // below 0.2 gives 0, which SetShotLevel raises to 1. ForceMaxShotRate always yields
            // the top level.
            SetShotLevel((int)(_speedRate * StaticInfoManager.Instance.ArrowInfo.MaxShotRateLevel));
        }

        public override float GetSpeedRate()
        {
            if (StaticInfoManager.Instance.ArrowInfo.ForceMaxShotRate)
            {
                return 1f;
            }
            return _speedRate;
        }
        #endregion

        #region ArrowControl
        private void SetShotLevel(int level)
        {
            if(level < 1)
            {
                level = 1;
            }

            Foreground.material.color = GetArrowColor(level);
            // When the table has an entry for this level, the speed rate becomes that entry, not
            // the raw distance ratio.
            if (StaticInfoManager.Instance.ArrowInfo.ShotRates.Count >= level)
                _speedRate = StaticInfoManager.Instance.ArrowInfo.ShotRates[level - 1];

            for (int i = 0; i < _masks.Count; i++)
                _masks[i].SetActive(false);

            // Example: at level 3 the ground scale on z is 2*OffsetZScale + StartZscale and it
            // shifts 3*ZOffsetRate forward. Masks 0..2 sit at MaskStartZPosition plus 0, 1 and 2
            // MaskOffsetZPosition.
            float zOffset = level * ZOffsetRate;

            GroundParent.transform.localScale = new Vector3(XScale, 1.0f, (level - 1) * OffsetZScale + StartZscale);
            GroundParent.transform.localPosition = new Vector3(0.0f, 0.0f, zOffset);

            for (int i = 0; i < level; i++)
            {
                _masks[i].SetActive(true);
                _masks[i].transform.localPosition = new Vector3(0.0f, 0.0f, i * MaskOffsetZPosition + MaskStartZPosition);
            }
        }
        #endregion
        
        #region Color
        /// <summary>
        /// Maps level 1 to the first colour and clamps higher levels to the last one. An empty
        /// table gives green.
        /// </summary>
        private Color GetArrowColor(int level)
        {
            if (StaticInfoManager.Instance.ArrowInfo.ShotRateColors.Count == 0)
            {
                return Color.green;
            }

            level--;
            if(level < 0)
            {
                level = 0;
            }

            if(level >= StaticInfoManager.Instance.ArrowInfo.ShotRateColors.Count)
            {
                level = StaticInfoManager.Instance.ArrowInfo.ShotRateColors.Count - 1;
            }

            return ToColor(StaticInfoManager.Instance.ArrowInfo.ShotRateColors[level]);
        }

        /// <summary>
        /// Reads the first six characters as RR, GG and BB hex pairs with full alpha, so the string
        /// needs at least six hex digits and nothing ahead of them.
        /// </summary>
        public Color ToColor(string hex)
        {
            byte r = System.Byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = System.Byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = System.Byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

            return new Color32(r, g, b, 255); ;
        }
        #endregion
    }
}
