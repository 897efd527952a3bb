/*
 * Shows a remote page, or a page bundled in StreamingAssets, in a WebViewObject placed over
 * ContentTransform's area, with an optional button that opens a link in the system browser. Open
 * hides that button and runs OpenProcess on the given behaviour. OpenProcess destroys any earlier
 * web view, creates a new one, turns ContentTransform's offsets into pixel margins and loads the
 * page. SetVisibility and Close expect a web view created by an earlier Open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class WebViewController : MonoBehaviour
{
	public RectTransform ContentTransform;

	public UIButton FullLinkButton;

	private WebViewObject webViewObject;

	public void Open(string url, bool visibility, MonoBehaviour routineBahaviour)
	{
		FullLinkButton.gameObject.SetActive(false);
		// The coroutine is started on routineBahaviour rather than on this component.
		routineBahaviour.StartCoroutine(this.OpenProcess(url, visibility));
	}

	public void AddFullLinkButton(string url, string text)
	{
		FullLinkButton.gameObject.SetActive(true);
		FullLinkButton.onClick.RemoveAllListeners();
		FullLinkButton.onClick.AddListener(() => 
		{
			Application.OpenURL(url);
		});

		FullLinkButton.GetComponentInChildren<Text>().text = text;
	}

	public void SetVisibility(bool value)
	{
		webViewObject.SetVisibility(value);
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
		this.SetVisibility(false);
	}

	private void OnDestroy()
	{
		if (webViewObject != null)
			Destroy(webViewObject.gameObject);
	}

	IEnumerator OpenProcess(string url, bool visibility)
	{
		if (webViewObject != null)
			Destroy(webViewObject.gameObject);
		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		webViewObject.Init(
			(msg) =>
			{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			},
			false,
			string.Empty,
			(msg) =>
			{
				Debug.Log(string.Format("CallOnError[{0}]", msg));
			},
			null,
			(msg) =>
			{
				Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
				webViewObject.EvaluateJS("Unity.call('ua=' + navigator.userAgent)");
			},
			true,
			(msg) =>
			{
				Debug.Log(string.Format("CallOnStarted[{0}]", msg));
			});

		// This expects the Canvas to sit on ContentTransform's grandparent.
		Canvas canvas = ContentTransform.parent.parent.GetComponent<Canvas>(); 
		float ratio = GameManager.Instance.UserConfig.ResolutionRatio;
		float factor = canvas.scaleFactor;

		Debug.Log($"Canvas Factor : {canvas.scaleFactor}, ResolutionRatio : {ratio}, Screen : {Screen.width}:{Screen.height}");

		// The offsets are multiplied by the canvas scale factor and divided by ResolutionRatio.
		// For example, offsetMax.y -100 with factor 2 and ratio 1 gives top = 200, and the
		// negation turns inward offsets into positive margins.
		int left = (int)(ContentTransform.offsetMin.x * factor / ratio);
		int top = -(int)(ContentTransform.offsetMax.y * factor / ratio);
		int right = -(int)(ContentTransform.offsetMax.x * factor / ratio);
		int bottom = (int)(ContentTransform.offsetMin.y * factor / ratio);

		webViewObject.SetMargins(left, top, right, bottom);
		webViewObject.SetVisibility(visibility);

		if (url.StartsWith("http"))
		{
			// Only spaces are escaped; every other character is passed through unchanged.
			webViewObject.LoadURL(url.Replace(" ", "%20"));
		}
		else
		{
			string[] exts = { ".jpg", ".js", ".html" };

			foreach (var ext in exts)
			{
				// The .jpg and .js files with the same base name are copied to persistentDataPath
				// before the .html, which is then loaded from there. For example, page.html also
				// copies page.jpg and page.js.
				string replaced = url.Replace(".html", ext);
				string src = System.IO.Path.Combine(Application.streamingAssetsPath, replaced);
				string dst = System.IO.Path.Combine(Application.persistentDataPath, replaced);
				byte[] result = null;

				// A source path containing :// cannot be read with File.ReadAllBytes, so it is
				// fetched through WWW instead.
				if (src.Contains("://"))
				{ 
					// for Android
					var www = new WWW(src);
					yield return www;
					result = www.bytes;
				}
				else
				{
					result = System.IO.File.ReadAllBytes(src);
				}

				System.IO.File.WriteAllBytes(dst, result);

				if (ext == ".html")
				{
					webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
					break;
				}
			}
		}

		yield break;
	}
}
