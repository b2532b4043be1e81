/*
 * Shows one save slot. When enabled, it takes the slot number from the GameObject's name, points
 * the shared GameDatas at that slot and reads the slot's hospital data. It then shows either the
 * filled view (name, grade, time survived, bankruptcy flag) or the empty view. A click opens
 * either the slot's details or the name-entry panel, depending on which view is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreCunDangItem : MonoBehaviour {
    public Text yiYuanNameText;
    public Text yiYuanDengJiText;
    public Text jingYingShiChangText;
    public GameObject poChanFlgGo;
    public GameObject yiYouCunDangGo;
    public GameObject meiYouCunDangGo;

    private int cunDangIndex;

    // Use this for initialization
    void Start () {
		
	}

    private void OnEnable() {
        // The GameObject must be named with a plain integer such as "0" or "2"; any other name
        // makes int.Parse throw.
        this.cunDangIndex = int.Parse(this.gameObject.name);
        // The index and a fresh SaveKeys must be set before ReadYiYuanData reads the slot. They
        // stay set to this slot afterwards, so the last item enabled decides GameDatas' current
        // slot.
        GameDatas.currentCunDangIndex = this.cunDangIndex;
        GameDatas.saveKeys = new SaveKeys();
        GameDatas.ReadYiYuanData();
        if (GameDatas.yiYuan == null) {
            this.yiYouCunDangGo.SetActive(false);
            this.meiYouCunDangGo.SetActive(true);
        } else {
            this.yiYouCunDangGo.SetActive(true);
            this.meiYouCunDangGo.SetActive(false);
            this.yiYuanNameText.text = GameDatas.yiYuan.yiYuanName;
            this.yiYuanDengJiText.text = GameDatas.yiYuan.yiYuanDengJi.GetEnumDescription();
            YiYuanShiJian yiYuanShiJian = GameDatas.yiYuan.GetYiYuanCunHuoShiJian(this.cunDangIndex);
            this.jingYingShiChangText.text = yiYuanShiJian.ShiJianToString();
            this.poChanFlgGo.SetActive(GameDatas.yiYuan.isPoChan);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void OnCunDangClick() {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // The view chosen in OnEnable decides the click: a filled slot opens its details with the
        // shown name, and an empty one asks for a new hospital name.
        if (this.yiYouCunDangGo.activeSelf == true) {
            GameManager.gameManagerInsta.cunDangPanel.ShowCunDangXiangQing(this.cunDangIndex, this.yiYuanNameText.text);
        } else {
            GameManager.gameManagerInsta.cunDangPanel.ShowYiYuanNameShuRuPanel(this.cunDangIndex);
        }
    }
}
