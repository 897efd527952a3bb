/*
 * Stores a value and a maximum and shows their ratio on a filled UI image. Images of other fill
 * types are left unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
    public class ProgressBar : MonoBehaviour
    {
        [SerializeField] protected Image _progressBar;

        private int _max;
        private int _value;

        public int Max
        {
            get { return _max; }
        }

        public int Value
        {
            get { return _value; }
        }

        public void SetMax(int max)
        {
            _max = max;
        }

        public void OnChangeValue(int value)
        {
            _value = value;
            OnSetProgressBar(_progressBar);
        }

        public void OnChangeValue(int value, int max)
        {
            _value = value;
            _max = max;
            OnSetProgressBar(_progressBar);
        }

        protected virtual void OnSetProgressBar(Image bar)
        {
            if (bar.type == Image.Type.Filled)
            {
                // For value 30 and max 120 the fill becomes 0.25. SetMax alone does not redraw,
                // and a max of 0 makes the float division give infinity or NaN.
                bar.fillAmount = (float) _value / (float) _max;
            }
        }
    }
}
