/*
 * Shows a box with an agree button. Pressing it raises OnAgree and then destroys the box's whole
 * game object, so it answers only once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AgreeMessageBox : MonoBehaviour
{
    [SerializeField]
    private Button _agreeButton;

    public UnityEvent OnAgree = new UnityEvent();

    private void Start()
    {
        _agreeButton.onClick.AddListener(() =>
        {
            OnAgree.Invoke();
            Destroy(gameObject);
        });
    }
}
