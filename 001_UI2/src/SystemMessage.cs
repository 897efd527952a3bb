using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short notice made for one message: OnShow sets the text, and after it has stood a moment it
/// fades out and destroys itself.
/// </summary>
public class SystemMessage : MonoBehaviour
{
    [SerializeField]
    private Text _messageField;

    [SerializeField]
    private CanvasGroup _canvasGroup;

    private const float ShowSeconds = 1.5f;
    private const float FadeSeconds = 0.5f;

    public void OnShow(string message)
    {
        _messageField.text = message;
        gameObject.SetActive(true);

        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(ShowSeconds);
        if (_canvasGroup != null)
        {
            sequence.Append(_canvasGroup.DOFade(0f, FadeSeconds));
        }
        sequence.OnComplete(() => Destroy(gameObject));
    }
}
