/*
 * A dialog with one or two buttons that hands the chosen answer back through a delDoSelect
 * callback. Each ShowPanel call replaces the stored callback and selectObject, so only the latest
 * caller is answered. The right button reports true and the left false, each passing selectObject
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPanel : BasePanel
{
	public Text rightButtonText;
	public Text leftButtonText;
	public Text panelText;
	public Transform contentTransfrom;

	public delegate void delDoSelect(object obj, bool isRightButtonClick);
	public delDoSelect doSelect;
	private object selectObject;


	private Vector3 leftButtonPosition;
	private Vector3 rightButtonPosition;
	/// <summary>
	/// Button positions are cached once because the single-button overload moves the right button
	/// to x = 0 and the two-button overload puts both back.
	/// </summary>
	private void Awake()
	{
		leftButtonPosition = leftButtonText.transform.parent.localPosition;
		rightButtonPosition = rightButtonText.transform.parent.localPosition;
	}


	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// 双按钮话语.
	/// </summary>
	public void ShowPanel(string leftButtonTextStr, string rightButtonTextStr, string panelTextStr, delDoSelect doSelect, object selectObject)
	{
		base.ShowPanel();
		// Text longer than 2000 characters is cut to its first 2000.
		if (panelTextStr.Length > 2000)
		{
			panelTextStr = panelTextStr.Substring(0, 2000);

		}

		rightButtonText.text = rightButtonTextStr;
		leftButtonText.text = leftButtonTextStr;
		panelText.text = panelTextStr;
		this.doSelect = doSelect;
		this.selectObject = selectObject;


		// Wrapped text is left-aligned and a single line centered; the content height then follows
		// preferredHeight so the scroll area fits the text.
		if (CommonDefine.GetTextLine(panelText) > 1)
		{
			panelText.alignment = TextAnchor.MiddleLeft;
		}
		else
		{
			panelText.alignment = TextAnchor.MiddleCenter;
		}

		leftButtonText.transform.parent.gameObject.SetActive(true);
		rightButtonText.transform.parent.gameObject.SetActive(true);
		leftButtonText.transform.parent.localPosition = leftButtonPosition;
		rightButtonText.transform.parent.localPosition = rightButtonPosition;
		(contentTransfrom as RectTransform).sizeDelta = new Vector2(0, panelText.preferredHeight);
	}

	/// <summary>
	///  单按钮话语
	/// </summary>
	public void ShowPanel(string buttonTextStr, string panelTextStr, delDoSelect doSelect = null, object selectObject = null)
	{
		// Only the right button is shown, so a callback given here only ever receives true.
		base.ShowPanel();
		if (panelTextStr.Length > 2000)
		{
			panelTextStr = panelTextStr.Substring(0, 2000);

		}

		rightButtonText.text = buttonTextStr;
		panelText.text = panelTextStr;
		this.doSelect = doSelect;
		this.selectObject = selectObject;

		if (CommonDefine.GetTextLine(panelText) > 1)
		{
			panelText.alignment = TextAnchor.MiddleLeft;
		}
		else
		{
			panelText.alignment = TextAnchor.MiddleCenter;
		}

		leftButtonText.transform.parent.gameObject.SetActive(false);
		rightButtonText.transform.parent.localPosition = new Vector3(0, rightButtonText.transform.parent.localPosition.y, 0);
		(contentTransfrom as RectTransform).sizeDelta = new Vector2(0, panelText.preferredHeight);
	}


	public void OnRightButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// OnBackButtonClick runs before the callback, so a callback that calls this panel's
		// ShowPanel again, as several do with an error message, does so after the close.
		OnBackButtonClick();
		if (doSelect != null)
		{
			doSelect(selectObject, true);
		}
	}

	public void OnLeftButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		OnBackButtonClick();
		if (doSelect != null)
		{
			doSelect(selectObject, false);
		}
	}
}
