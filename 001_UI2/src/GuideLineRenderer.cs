/*
 * Draws an aiming guide as a chain of pooled line segments and hit-point markers, ending in either
 * an arrow head or a circle effect, in a default or a hint style. Create builds the object, and
 * Init preloads ten lines and ten markers and then hides everything. SetPosition lays segments
 * between consecutive hit points and records the shown renderers in _activedElements, the list
 * that Active, WaitAndDisable and MoveColor work on. Active(true) starts MoveColor, which sweeps a
 * _Progress value across the shown elements one by one. SetLocked switches every pooled renderer
 * between two tints and gives haptic feedback, and WaitAndDisable fades the shown elements out in
 * two timed phases.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticInfo;
using Effect;
using UnityEngine;

public class GuideLineRenderer : MonoBehaviour
{
    private GuideLineType _type;

    /// <summary>
    /// Size of both pools. SetPosition needs at most ten hit points when drawing the head circle
    /// and at most eleven otherwise, or its indexing runs past the pools.
    /// </summary>
    private static readonly int _maxGuideLineCount = 10;

    private List<LineRenderer> _guildeLines = null;
    private List<Renderer> _bounds;
    private GameObject _head;
    private Renderer _headRenderer;
    /// <summary>
    /// The renderers currently shown. SetPosition and Active rebuild it, and MoveColor and
    /// WaitAndDisable read it.
    /// </summary>
    private List<Renderer> _activedElements = new List<Renderer>();

    #region Circle Effect

    private GameObject guideLine;
    private GameObject _circleEffectParent;
    private EffectController _circleEffect;

    #endregion

    /// <summary>
    /// Height at which segments are drawn: 0.5 for the default style, 0.2 for hints and 0 for any
    /// other type.
    /// </summary>
    private float GuideYPosition
    {
        get
        {
            switch (_type)
            {
                case GuideLineType.Default:
                    return 0.5f;
                case GuideLineType.Hint:
                    return 0.2f;
            }

            return 0;
        }
    }

    public bool IsActivated { get; private set; }

    /// <summary>
    /// _type must be set before Init, because Init picks its prefabs by type.
    /// </summary>
    public static GuideLineRenderer Create(GuideLineType type)
    {
        var instance = new GameObject("GuideLineRenderer").AddComponent<GuideLineRenderer>();
        instance._type = type;
        instance.Init();
        return instance;
    }

    private void Init()
    {
        GameObject circlePrefab = null;
        GameObject lineResource = null, resource = null;

        // Only Default and Hint load prefabs; for any other type the prefab references stay null.
        switch (_type)
        {
            case GuideLineType.Default:
            {
                lineResource = BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/GuideLine");
                circlePrefab = BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/Guide_HitPoint");
                resource = BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/Guide_Head");
                break;
            }
            case GuideLineType.Hint:
            {
                lineResource = BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/GuideLine_Hint");
                circlePrefab = BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/Guide_HitPoint_Hint");
                resource = BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/Guide_Head_Hint");
                break;
            }
        }

        //guide line
        guideLine = new GameObject("GuideLine");
        guideLine.transform.SetParent(this.transform);
        guideLine.transform.position =
            new Vector3(guideLine.transform.position.x, GuideYPosition, guideLine.transform.position.z);

        //circle effect
        _circleEffectParent = new GameObject("CircleEffect");
        _circleEffectParent.transform.SetParent(this.transform);

        // The circle effect is attached once and reused, and it stays hidden until SetPosition
        // draws a head circle.
        int effectId = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(_circleEffectParent,
            StaticInfoManager.Instance.EffectInfo.SlingShotGuideLineHeaderEffectPath?.GetValue());
        _circleEffect = Utility.SingletonMonoBehaviour<EffectManager>.Instance.GetController<EffectController>(effectId);
        _circleEffectParent.SetActive(false);

        _bounds = new List<Renderer>();
        for (int i = 0; i < _maxGuideLineCount; ++i)
        {
            var go = Object.Instantiate(circlePrefab);
            go.SetActive(false);
            go.transform.SetParent(guideLine.transform);
            var ren = go.GetComponent<Renderer>();

            // Reading Renderer.material gives each copy its own material instance, so the mask
            // width here and the later colour and progress changes affect one element at a time.
            // Only the default style takes the mask width from static data.
            if (_type == GuideLineType.Default)
            {
                ren.material.SetFloat("_MaskWidth", StaticInfoManager.Instance.ArrowInfo.GuideLine.MoveWidth);
            }

            _bounds.Add(ren);
        }

        _head = Object.Instantiate(resource);
        _head.SetActive(false);
        _head.transform.SetParent(guideLine.transform);
        _headRenderer = _head.GetComponentInChildren<Renderer>();

        if (_type == GuideLineType.Default)
        {
            _headRenderer.material.SetFloat("_MaskWidth", StaticInfoManager.Instance.ArrowInfo.GuideLine.MoveWidth);
        }

        _guildeLines = new List<LineRenderer>();
        for (int i = 0; i < _maxGuideLineCount; ++i)
        {
            var go = Object.Instantiate(lineResource);
            go.SetActive(false);
            go.transform.SetParent(this.transform);
            var ren = go.GetComponent<LineRenderer>();

            if (_type == GuideLineType.Default)
            {
                ren.material.SetFloat("_MaskWidth", StaticInfoManager.Instance.ArrowInfo.GuideLine.MoveWidth);
            }

            _guildeLines.Add(ren);
        }

        // Forced to true so that the equality check in Active(false) below does not return early,
        // and the call really hides everything.
        IsActivated = true;

        Active(false);
    }

    public void SetPosition(List<Vector3> hitPoints, float circleSize, bool isHeadCircle)
    {
        var guidCount = Mathf.Max(0, hitPoints.Count - 1);

        // Previously shown elements are hidden first, so segments left over from a longer path
        // disappear.
        _activedElements.ForEach(e => e.gameObject.SetActive(false));
        _activedElements.Clear();

        Vector3 lastLinePos = Vector3.zero;
        Vector3 lastBoundPos = Vector3.zero;

        for (int i = 0; i < guidCount; i++)
        {
            if (_type == GuideLineType.Default)
            {
                _activedElements.Add(_bounds[i]);
                _bounds[i].transform.position = hitPoints[i] + (Vector3.up * 1);
            }

            _activedElements.Add(_guildeLines[i]);

            var startPos = hitPoints[i];
            startPos.y = GuideYPosition;

            var endPos = hitPoints[i + 1];
            endPos.y = GuideYPosition;

            var dir = (endPos - startPos).normalized;

            // Markers are scaled in both styles, even though hint markers are never added to the
            // shown list. For example, a circleSize of 5 gives a scale of 0.5.
            _bounds[i].transform.localScale = Vector3.one * circleSize * 0.1f;

            _guildeLines[i].SetPosition(0, startPos);
            _guildeLines[i].SetPosition(1, endPos);

            // This holds the last segment's direction, not a position; the head is rotated to face
            // along it.
            lastLinePos = dir;
            lastBoundPos = endPos;
        }

        if (guidCount > 0)
        {
            if (isHeadCircle)
            {
                _activedElements.Add(_bounds[guidCount]);
                _bounds[guidCount].transform.position = lastBoundPos + (Vector3.up * 1);
                _bounds[guidCount].transform.localScale = Vector3.one * circleSize * 0.1f;

                _circleEffectParent.SetActive(true);
                _circleEffectParent.transform.position = _bounds[guidCount].transform.position;
            }
            else
            {
                _activedElements.Add(_headRenderer);
                _head.transform.position = lastBoundPos;
                _head.transform.rotation = Quaternion.LookRotation(lastLinePos);

                _circleEffectParent.SetActive(false);
            }
        }

        _activedElements.ForEach(e => e.gameObject.SetActive(true));
    }

    /// <summary>
    /// The early return keeps repeated calls from restarting the sweep. Turning the guide on shows
    /// only the head until the next SetPosition.
    /// </summary>
    public void Active(bool value)
    {
        if (IsActivated == value)
        {
            return;
        }

        IsActivated = value;

        // The running sweep is stopped on every state change, so turning the guide on restarts it
        // from the first element.
        CoroutineManager.StopCoroutine(_moveColor);

        if (!value)
        {
            _activedElements.ForEach(e => e.gameObject.SetActive(false));
            _activedElements.Clear();

            _circleEffectParent.SetActive(false);
        }
        else
        {
            _activedElements.Clear();
            _activedElements.Add(_headRenderer);
            _head.gameObject.SetActive(true);

            _moveColor =
                CoroutineManager.StartCoroutine(MoveColor(StaticInfoManager.Instance.ArrowInfo.GuideLine.MoveDelayTime));
        }
    }

    /// <summary>
    /// Nothing happens while the guide is inactive or the lock state is unchanged, so the haptic
    /// pulse fires once per change and only on the player's turn.
    /// </summary>
    public void SetLocked(bool isLock, bool isMyTurn)
    {
        if (!IsActivated)
        {
            return;
        }

        if (_isLocked == isLock)
        {
            return;
        }

        _isLocked = isLock;

        Color selectedGuideLineColor = new Color(0.8156863f, 0.0f, 0.0f);
        Color selectedCircleEffectColor = new Color(0.8156863f, 0.0f, 0.0f);

        if (isLock)
        {
            if (isMyTurn)
            {
                TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Heavy);
            }
        }
        else
        {
            selectedGuideLineColor = new Color(0.8156863f, 0.5254902f, 0.0f);
            selectedCircleEffectColor = new Color(0.8156863f, 0.5254902f, 0.0f);

            if (isMyTurn)
            {
                TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
            }
        }

        // The tint goes to every pooled marker and line and to the head, shown or not, so elements
        // picked up later by SetPosition already have the right colour.
        var op = new System.Action<Renderer>((e) =>
        {
            if (isLock)
            {
                e.material.SetColor("_TintColor", selectedGuideLineColor);
            }
            else
            {
                e.material.SetColor("_TintColor", selectedGuideLineColor);
            }
        });


        _bounds.ForEach(op);
        _guildeLines.ForEach(op);
        op(_headRenderer);

        // Attach may have produced no controller; in that case only the renderers are tinted.
        if (_circleEffect == null)
        {
            return;
        }

        _circleEffect.ApplyColor(selectedCircleEffectColor, true);
    }

    /// <summary>
    /// Must be run as a coroutine. _Impact rises over waitTime, then _Opacity falls over
    /// completeTime. Because t can pass the limit on the last frame, rates can exceed the range:
    /// with waitTime 0.5 and frames of 0.2, _Impact gets 0.4, 0.8 and 1.2. A time of 0 skips its
    /// phase.
    /// </summary>
    public IEnumerator WaitAndDisable(float waitTime, float completeTime)
    {
        var t = 0f;

        _circleEffectParent.SetActive(false);

        while (t < waitTime)
        {
            t += Time.deltaTime;
            var rate = t / waitTime;
            _activedElements.ForEach(e => { e.material.SetFloat("_Impact", rate); });

            yield return null;
        }

        t = 0f;

        while (t < completeTime)
        {
            t += Time.deltaTime;
            var rate = 1 - (t / completeTime);

            _activedElements.ForEach(e => { e.material.SetFloat("_Opacity", rate); });

            yield return null;
        }

        // Setting the flag directly, rather than through Active, leaves MoveColor to notice it and
        // exit on its next step.
        IsActivated = false;

        // The shader values are reset before the elements are hidden, so pooled elements look
        // fresh when SetPosition shows them again.
        _activedElements.ForEach(e =>
        {
            e.material.SetFloat("_Progress", 0);
            e.material.SetFloat("_Impact", 0);
            e.material.SetFloat("_Opacity", 1);

            e.gameObject.SetActive(false);
        });

        _activedElements.Clear();
    }

    /// <summary>
    /// Runs only for the default style. The sweep length is the segment length times the texture's
    /// x tiling for a line, and 1 times the tiling for a marker or the head. For example, a 4-unit
    /// line with tiling 0.5 gives 2; with a MovedCount of 0.5, _Progress becomes 0.5, 1, 1.5, 2 and
    /// a clamped 2, then resets to 0 and the sweep moves on to the next element.
    /// </summary>
    private IEnumerator MoveColor(float delayTime)
    {
        if (_type != GuideLineType.Default)
        {
            yield break;
        }

        // Read once from the first line's material, so later tiling changes are not seen by this
        // sweep.
        float tillingX = _guildeLines[0].material.GetTextureScale("_MainTex").x;

        int currentIndex = 0;
        float progress = 0;

        while (true)
        {
            if (!IsActivated)
            {
                break;
            }

            // Wraps around, also when SetPosition shrinks the list mid-sweep; an empty list waits
            // a frame until it is filled again.
            if (currentIndex >= _activedElements.Count)
            {
                currentIndex = 0;
            }

            if (_activedElements.Count == 0)
            {
                progress = 0;
                yield return null;
                continue;
            }

            var distance = 1f;
            var element = _activedElements[currentIndex];

            if (element is LineRenderer)
            {
                var line = element as LineRenderer;
                Vector3 start = line.GetPosition(0);
                Vector3 end = line.GetPosition(1);

                distance = Vector3.Distance(end, start);
            }

            distance = distance * tillingX;

            if (progress > distance)
            {
                progress = 0;
                element.material.SetFloat("_Progress", 0);

                currentIndex += 1;

                continue;
            }

            progress += StaticInfoManager.Instance.ArrowInfo.GuideLine.MovedCount;
            element.material.SetFloat("_Progress", Mathf.Min(progress, distance));

            yield return new WaitForSeconds(delayTime);
        }
    }

    private bool _isLocked;

    private YieldInstruction _moveColor;
}
