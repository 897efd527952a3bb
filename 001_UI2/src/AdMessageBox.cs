/*
 * Popup showing elixir and jewel amounts. OnShow activates it and registers OnClose with the
 * back-button controller, and OnClose, reached by the OK button or back, removes that registration
 * before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdMessageBox : MonoBehaviour
{
    [SerializeField] private Button _okButton;
    [SerializeField] private Text _elixirField;
    [SerializeField] private Text _jewelField;
    
    
    void Start()
    {
        _okButton.onClick.AddListener(OnClose);
    }
    public void OnShow(int elixirCont, int jewelCount)
    {
        gameObject.SetActive(true);

        GameManager.Instance.BackButtonController.OnAddBack(OnClose);

        _elixirField.text = elixirCont.ToString();
        _jewelField.text = jewelCount.ToString();
    }

    public void OnClose()
    {
        GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
        gameObject.SetActive(false);
    }
}
