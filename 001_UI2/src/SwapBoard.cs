/*
 * Overlay that lets the player choose which element trades places with a given element. OnSetData
 * shows the board, lifts each candidate above it with its own sorting canvas and listens for
 * button-up on each one. The first released candidate reports the choice through OnSwapPosition
 * when the given element is itself a candidate, or through OnSwap otherwise. A release on the
 * board itself also closes it. Closing unsubscribes, strips the added canvases and hides the
 * board.
 */
using System;
using System.Collections.Generic;
using UI2.Lobby.Deck.View;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwapBoard : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private Element _element;
    private List<Element> _replaceableElements;
    private Transform _elementParent;
    private Transform _replaceableElementParent;
    private Element _replaceElement;
    private int _replaceId;

    public Action<int, int> OnSwap;
    public Action<Element, Element> OnSwapPosition;

    public void OnSetData(Element element, List<Element> replaceableElements, bool isSummoner = false)
    {
        gameObject.SetActive(true);

        _element = element;
        _element.enabled = false;
        _replaceableElements = replaceableElements;
        
        for (int i = 0; i < replaceableElements.Count; i++)
        {
            OnAddCanvas(replaceableElements[i].gameObject);
            replaceableElements[i].OnButtonUp += OnSetSwapId;
        }
    }

    /// <summary>
    /// Skips the board and immediately calls OnSwap with index 1 for the element's id; OnSwap must
    /// be assigned.
    /// </summary>
    public void OnSetData(Element element, int replaceId)
    {
        _element = element;
        _element.enabled = false;
        _replaceId = replaceId;

        OnSwap(1, _element.Id);
    }

    /// <summary>
    /// Sort order 102 keeps candidates above the board, and the raycaster lets their buttons still
    /// be hit through the new canvas.
    /// </summary>
    private void OnAddCanvas(GameObject obj)
    {
        if (obj.GetComponent<Canvas>() == null)
        {
            Canvas element = obj.AddComponent<Canvas>();
            element.overrideSorting = true;
            element.sortingOrder = 102;
            obj.AddComponent<GraphicRaycaster>();
        }
    }

    private void OnRemoveCanvas(GameObject obj)
    {
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }
    
    public void OnSetSwapId(int id)
    {
        _replaceElement = _replaceableElements.Find(x => x.Id == id);
        _replaceId = id;
        
        if (_replaceableElements.Contains(_element))
        {
            OnSwapPosition(_replaceElement, _element);
        }
        else
        {
            OnSwap(_replaceElement.Index, _element.Id);
        }
        
        OnClose();
    }

    /// <summary>
    /// Left empty on purpose: Unity sends OnPointerUp only to objects that also handle pointer
    /// down.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnClose();
    }

    private void OnClose()
    {
        for (int i = 0; i < _replaceableElements.Count; i++)
        {
            OnRemoveCanvas(_replaceableElements[i].gameObject);
            _replaceableElements[i].OnButtonUp -= OnSetSwapId;
        }

        // This is the caller's list reference, so clearing it also empties the list passed to
        // OnSetData.
        _replaceableElements.Clear();

        if (_element != null)
        {
            OnRemoveCanvas(_element.gameObject);
        }
        
        gameObject.SetActive(false);
    }
}
