/*
 * Shows one stat row that counts up from a base value to base plus gain, then reveals a "+gain"
 * label after the number. OnSetData fills the row and stores the values, and OnPlayMotion turns on
 * the row and its optional group panel and runs a timed count-up. OnSkipMotion finishes it at
 * once. In either case the sequence's completion shows the total and raises OnCompletMotion, which
 * callers use to chain rows.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelUpStateElement : MonoBehaviour
{
    [SerializeField] private Text _titleField;
    [SerializeField] private Text _valueField;
    [SerializeField] private Text _addValueField;
    [SerializeField] private Image _icon;

    /// <summary>
    /// Starting number; _totalCount is the end value and _addCount the gain between them.
    /// </summary>
    private float _value;
    private float _addCount;
    private float _totalCount;
    private Sequence _motion;
    /// <summary>
    /// Optional group panel that is switched on when this row plays; it can only be set through
    /// Container.
    /// </summary>
    private GameObject _container;

    public OnCompletMotionEvent OnCompletMotion = new OnCompletMotionEvent();
    string _numberForamt = string.Empty;

    public GameObject Container
    {
        set
        {
            _container = value;
        }
    }

    public void OnSetData(
        string title, 
        float value, 
        float addValue,
        string iconSpriteName,
        string numberForamt = "")
    {
        _value = value;
        _addCount = addValue;
        _totalCount = value + addValue;
        // Turns literal backslash-n sequences in the title into real line breaks.
        _titleField.text = title.Replace("\\n", System.Environment.NewLine);
        _icon.sprite = LoadAllSprite.Instance.GetCardAtlas(iconSpriteName);
        _numberForamt = numberForamt;
        _valueField.text = value.ToString(_numberForamt);
        // The gain label stays hidden until the motion completes, and it is left empty when the
        // gain is 0.
        _addValueField.gameObject.SetActive(false);
        _addValueField.text = _addCount == 0 ? string.Empty : string.Format("+{0}", _addCount.ToString(_numberForamt));
    }

    ///<summary>
    /// 表示演出再生
    ///</summary>
    public void OnPlayMotion()
    {
        if (_container != null)
        {
            _container.SetActive(true);
        }
        gameObject.SetActive(true);
        float time = 0.8f;
        // Increase per frame at 60 frames per second, which picks the motion's length. For
        // example, a gain of 30 over 0.8 s gives 30 / 48 = 0.625, which keeps 0.8 s. A gain of 10
        // gives about 0.21, so time drops to 0.4 and the step becomes about 0.42.
        float durationPerCountPiece = _addCount / (60.0f * time);
        if (durationPerCountPiece < 0.5f)
        {
            time = 0.4f;
            durationPerCountPiece = _addCount / (60.0f * time);
        }
        float motionValue = _value;
        // The sequence holds only an interval; its OnUpdate adds gain * deltaTime / time per
        // frame, so the whole gain is spread across the interval, shown rounded up.
        _motion = DOTween.Sequence();
        _motion.AppendInterval(time);
        _motion.OnUpdate(() =>
        {
            motionValue += _addCount * Time.deltaTime / time;
            _valueField.text = Mathf.CeilToInt(motionValue).ToString(_numberForamt);
        });
        _motion.OnComplete(
            () =>
            {
                _valueField.text = _totalCount.ToString();
                // Shifts the gain label right by the value text's preferred width so "+N" follows
                // the number; the shift adds to the current position each time it runs.
                _addValueField.gameObject.transform.localPosition += new Vector3(_valueField.preferredWidth, 0, 0);
                _addValueField.gameObject.SetActive(true);
                OnCompletMotion.Invoke();
            }
        );
    }

    ///<summary>
    /// 表示演出スキップ
    ///</summary>
	public void OnSkipMotion()
	{
		// Kill with complete runs OnComplete, so a skip still shows the total and raises
		// OnCompletMotion; _motion is null until OnPlayMotion has run.
		_motion.Kill(true);
	}

    public class OnCompletMotionEvent : UnityEvent {}
}
