/*
 * Drives one guide step. On enable it points the shared zhiDaoPanel.zhiDaoButton at the target
 * button's click event, size and position. If the target has no Button, the guide button instead
 * covers a large area at the centre. It also moves the finger back and forth between two points. A
 * click hides the step and closes the panel. It may then move GameDatas.currentZhiDao ahead, saves
 * it, and at End shows a completion dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreZhiDaoItem : MonoBehaviour
{
    public GameObject clickButtonGo;    //点击按钮
    public Transform shouZhiTransfrom;//手指
    Vector3 shouZhiPosition1;
    Vector3 shouZhiPosition2;
    Vector3 currentTargetPosition;
    float shouZhiMoveSpeed = 80;

    void Awake()
    {
        shouZhiPosition1 = shouZhiTransfrom.localPosition;
        // The second point is 40 units along the finger's own up axis, captured once in Awake so
        // every enable reuses the same pair.
        shouZhiPosition2 = shouZhiPosition1 + shouZhiTransfrom.up * 40;
    }

    void Start()
    {

    }

    void OnEnable()
    {
        Button zhiDaoButton = GameManager.gameManagerInsta.zhiDaoPanel.zhiDaoButton;
        // A fresh event drops the listeners left on the shared button by the previous step.
        zhiDaoButton.onClick = new Button.ButtonClickedEvent();
        Button clickButton = clickButtonGo.GetComponent<Button>();
        if (clickButton != null)
        {
            // This shares the target's event object, so the AddListener below also adds
            // OnButtonClick to the target itself, which OnButtonClick later removes.
            zhiDaoButton.onClick = clickButton.onClick;
            zhiDaoButton.GetComponent<RectTransform>().sizeDelta = clickButton.GetComponent<RectTransform>().sizeDelta;
            StartCoroutine(RefreshZhiDaoButtonPosition());
        }
        else
        {
            // With no Button on the target, the guide button becomes a 1440 by 2400 area at the
            // panel centre, so a tap anywhere in it goes on.
            zhiDaoButton.GetComponent<RectTransform>().sizeDelta = new Vector2(1440, 2400);
            zhiDaoButton.transform.localPosition = Vector3.zero;
        }
        zhiDaoButton.onClick.AddListener(OnButtonClick);
        shouZhiTransfrom.localPosition = shouZhiPosition1;
        currentTargetPosition = shouZhiPosition2;
    }

    void Update()
    {
        shouZhiTransfrom.localPosition = Vector3.MoveTowards(shouZhiTransfrom.localPosition, currentTargetPosition, shouZhiMoveSpeed * Time.deltaTime);
        // Exact equality works because MoveTowards returns the target itself once it is within one
        // step, after which the finger turns back.
        if (shouZhiTransfrom.localPosition == currentTargetPosition)
        {
            if (currentTargetPosition == shouZhiPosition1)
            {
                currentTargetPosition = shouZhiPosition2;
            }
            else
            {
                currentTargetPosition = shouZhiPosition1;
            }
        }
    }
    IEnumerator RefreshZhiDaoButtonPosition()
    {
        while (true)
        {
            //更新位置
            GameManager.gameManagerInsta.zhiDaoPanel.zhiDaoButton.transform.position = clickButtonGo.transform.position;
            // The guide button follows the target every frame until the coroutine stops when this
            // object is disabled.
            yield return new WaitForEndOfFrame();
        }
    }
    public void OnButtonClick()
    {
        Button clickButton = clickButtonGo.GetComponent<Button>();
        if (clickButton != null)
        {
            clickButton.onClick.RemoveListener(OnButtonClick);
        }
        gameObject.SetActive(false);
        GameManager.gameManagerInsta.zhiDaoPanel.OnBackButtonClick();
        // PinYongMianShi goes on to ZhaoPinQueDing only while the current interview list is not
        // empty; any other step is saved as it is.
        if (GameDatas.currentZhiDao == enZhiDao.PinYongMianShi && GameDatas.GetCurrentMianShiYiShengList().Count != 0)
        {
            GameDatas.currentZhiDao = enZhiDao.ZhaoPinQueDing;
        }
        GameDatas.SaveCurrentZhiDao();
        if (GameDatas.currentZhiDao == enZhiDao.End)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "新手指导完成，接下来看你的了！", null,null);
        }
    }
}
