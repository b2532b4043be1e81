// Stands in for the Unity scene: creates the objects, components and field links that the scene file would hold.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    static readonly Type[] panelTypes =
    {
        typeof(MainPanel), typeof(CunDangPanel), typeof(SelectPanel), typeof(PromptPanel), typeof(KeShiPanel),
        typeof(RenYuanPanel), typeof(MianShiPanel), typeof(ZhaoPinTypePanel), typeof(SelectKeShiPanel),
        typeof(TongJiPanel), typeof(TongGuanPanel), typeof(JiHuoPanel), typeof(ZhiDaoPanel)
    };

    // Component types a public field is filled with (a child object of the field's name holding one).
    static readonly Type[] fieldTypes =
    {
        typeof(Text), typeof(Image), typeof(Button), typeof(InputField), typeof(ScrollRect), typeof(GridLayoutGroup),
        typeof(KeShiYeQianManager)
    };

    // "Class.member" -> path of the parent under the component's object, where the field's or handler's object is nested.
    static readonly Dictionary<string, string> places = new Dictionary<string, string>
    {
        { "MainPanel.zhaoPinTiShiText", "zhaoPinTiShiGo" },
        { "MainPanel.yaLiTiShiText", "yaLiTiShiGo" },
        { "MainPanel.jiaSuButtonGo1", "bottomGo/OnJiaSuButtonClick" },
        { "MainPanel.jiaSuButtonGo2", "bottomGo/OnJiaSuButtonClick" },
        { "MainPanel.OnZhaoPinClick", "bottomGo" },
        { "MainPanel.OnRenYuanClick", "bottomGo" },
        { "MainPanel.OnKeShiClick", "bottomGo" },
        { "MainPanel.OnMuBiaoButtonClick", "bottomGo" },
        { "MainPanel.OnBaoBiaoButtonClick", "bottomGo" },
        { "MainPanel.OnShuJuClick", "bottomGo" },
        { "MainPanel.OnJiaSuButtonClick", "bottomGo" },
        { "CunDangPanel.OnSetClick", "cunDangGridGo" },
        { "CunDangPanel.OnRemoveAdClick", "cunDangGridGo" },
        { "CunDangPanel.yiYuanNameInputField", "shuRuYiYuanNameGo" },
        { "CunDangPanel.OnQueDingShuRuYiYuanNameClick", "shuRuYiYuanNameGo" },
        { "CunDangPanel.OnQuXiaoShuRuYiYuanNameClick", "shuRuYiYuanNameGo" },
        { "CunDangPanel.xiangQingYiYuanName", "cunDangXiangQingGo" },
        { "CunDangPanel.yiYuanShiJianXianText", "cunDangXiangQingGo" },
        { "CunDangPanel.OnShanChuCunDangClick", "cunDangXiangQingGo" },
        { "CunDangPanel.OnJinRuCunDangClick", "cunDangXiangQingGo" },
        { "CunDangPanel.OnBackButtonClick", "cunDangXiangQingGo" },
        { "CunDangPanel.soundButtonText", "setPanelGo/OnSoundButtonClick" },
        { "CunDangPanel.OnSoundButtonClick", "setPanelGo" },
        { "CunDangPanel.OnRestoreClick", "setPanelGo" },
        { "CunDangPanel.tuiChuButtonGo", "setPanelGo" },
        { "CunDangPanel.OnTuiChuYouXiClick", "setPanelGo/tuiChuButtonGo" },
        { "CunDangPanel.OnSetBackClick", "setPanelGo" },
        { "PreCunDangItem.yiYuanNameText", "yiYouCunDangGo" },
        { "PreCunDangItem.yiYuanDengJiText", "yiYouCunDangGo" },
        { "PreCunDangItem.jingYingShiChangText", "yiYouCunDangGo" },
        { "PreCunDangItem.poChanFlgGo", "yiYouCunDangGo" },
        { "SelectPanel.panelText", "contentTransfrom" },
        { "SelectPanel.leftButtonText", "OnLeftButtonClick" },
        { "SelectPanel.rightButtonText", "OnRightButtonClick" },
        { "PromptPanel.promptText", "maskTransfrom" },
        { "KeShiPanel.gridLayoutGroup", "scrollView" },
        { "KeShiPanel.keShiText", "xiangQingBk" },
        { "KeShiPanel.keYanButtonText", "xiangQingBk/OnKeYanButtonClick" },
        { "KeShiPanel.ceLueButtonText", "xiangQingBk/OnJieZhenCeLueButtonClick" },
        { "KeShiPanel.OnKeYanButtonClick", "xiangQingBk" },
        { "KeShiPanel.OnKuoJianClick", "xiangQingBk" },
        { "KeShiPanel.OnJieZhenCeLueButtonClick", "xiangQingBk" },
        { "RenYuanPanel.gridLayoutGroup", "scrollView" },
        { "RenYuanPanel.bingRenShuLiangText", "xiangQingBk" },
        { "RenYuanPanel.zhiYuLvText", "xiangQingBk" },
        { "RenYuanPanel.jieZhenButtonText", "xiangQingBk/OnJieZhenButtonClick" },
        { "RenYuanPanel.OnJieGuButtonClick", "xiangQingBk" },
        { "RenYuanPanel.OnJieZhenButtonClick", "xiangQingBk" },
        { "RenYuanPanel.OnPeiYangButtonClick", "xiangQingBk" },
        { "MianShiPanel.gridLayoutGroup", "mingDanScrollView" },
        { "MianShiPanel.zhiYuLvText", "xiangQingBk" },
        { "MianShiPanel.OnPinYongClick", "xiangQingBk" },
        { "MianShiPanel.OnXieJueClick", "xiangQingBk" },
    };

    // Children created first, so that the screen reads in layout order.
    static readonly Dictionary<string, string[]> firsts = new Dictionary<string, string[]>
    {
        { "SelectPanel", new[] { "contentTransfrom", "OnLeftButtonClick", "OnRightButtonClick" } },
    };

    // "Class/path" of objects the scene holds inactive.
    static readonly string[] hiddens =
    {
        "MainPanel/zhaoPinTiShiGo", "MainPanel/yaLiTiShiGo", "CunDangPanel/setPanelGo", "CunDangPanel/shuRuYiYuanNameGo",
        "CunDangPanel/cunDangXiangQingGo", "PromptPanel/maskTransfrom/promptText", "KeShiPanel/xiangQingBk",
        "RenYuanPanel/xiangQingBk", "MianShiPanel/xiangQingBk", "PreKeShiYeQianItem/yeQianImageGo"
    };

    static readonly Dictionary<string, Vector2> sizes = new Dictionary<string, Vector2>
    {
        { "PromptPanel.maskTransfrom", new Vector2(1000, 60) },
        { "SelectPanel.panelText", new Vector2(900, 0) },
    };

    static readonly Dictionary<string, Vector3> positions = new Dictionary<string, Vector3>
    {
        { "SelectPanel.leftButtonText", new Vector3(-200, -300, 0) },
        { "SelectPanel.rightButtonText", new Vector3(200, -300, 0) },
    };

    static readonly Dictionary<string, Type> prefabTypes = new Dictionary<string, Type>
    {
        { "KeShiPanel.preKeShiItem", typeof(PreKeShiItem) },
        { "RenYuanPanel.preRenYuanItem", typeof(PreRenYuanItem) },
        { "MianShiPanel.preMianShiRenYuanItem", typeof(PreMianShiRenYuanItem) },
        { "MainPanel.preZiJinChangeGo", typeof(PreZiJinChangeItem) },
        { "KeShiYeQianManager.preKeShiYeQianItem", typeof(PreKeShiYeQianItem) },
    };

    // Values the buttons of an int handler pass.
    static readonly Dictionary<string, int[]> intValues = new Dictionary<string, int[]>
    {
        { "ZhaoPinTypePanel.OnZhaoPinButtonClick", new[] { 1, 2, 3 } },
        { "SelectKeShiPanel.OnKeShiButtonClick", new[] { 1, 2, 3, 4, 5, 6, 7 } },
    };

    // Public handlers that no button of the layout calls.
    static readonly HashSet<string> noButtons = new HashSet<string>
    {
        "PreZhiDaoItem.OnButtonClick", "SelectPanel.OnBackButtonClick", "ZhiDaoPanel.OnBackButtonClick"
    };

    static readonly HashSet<string> messages = new HashSet<string>
    {
        "Awake", "OnEnable", "OnDisable", "Start", "Update", "OnApplicationPause", "OnApplicationQuit", "OnDestroy"
    };

    // The guide's targets, one a step from enZhiDao 1; null where a panel sets it.
    static readonly string[] zhiDaoTargets =
    {
        "MainPanel/bottomGo/OnZhaoPinClick", "ZhaoPinTypePanel/jieShao1", "ZhaoPinTypePanel/jieShao2",
        "ZhaoPinTypePanel/jieShao3", "ZhaoPinTypePanel/OnZhaoPinButtonClick1", "SelectPanel/OnRightButtonClick", null,
        "MianShiPanel/xiangQingBk/OnPinYongClick", "MainPanel/bottomGo/OnRenYuanClick", null,
        "RenYuanPanel/OnBackButtonClick", "MainPanel/bottomGo/OnMuBiaoButtonClick", "SelectPanel/OnRightButtonClick",
        "MainPanel/bottomGo/OnKeShiClick", null, "KeShiPanel/xiangQingBk/OnKeYanButtonClick",
        "SelectPanel/OnRightButtonClick", "KeShiPanel/dongJieTiShi", "KeShiPanel/OnBackButtonClick"
    };

    static GameObject prefabRoot;
    static Dictionary<string, GameObject> prefabs;

    public static GameManager Build()
    {
        EngineLoop.Reset();
        prefabs = new Dictionary<string, GameObject>();
        Dictionary<Type, Component> components = new Dictionary<Type, Component>();

        GameObject gameManagerGo = NewRoot("GameManager");
        GameManager gameManager = gameManagerGo.AddComponent<GameManager>();
        components[typeof(YiYuanShiJianManager)] = gameManagerGo.AddComponent<YiYuanShiJianManager>();
        SoundManager soundManager = gameManagerGo.AddComponent<SoundManager>();
        components[typeof(SoundManager)] = soundManager;
        soundManager.audioSource = gameManagerGo.AddComponent<AudioSource>();
        components[typeof(GameCenterController)] = gameManagerGo.AddComponent<GameCenterController>();
        gameManagerGo.AddComponent<UmengAndroidLifeCycleCallBack>();

        List<GameObject> panelGos = new List<GameObject>();
        foreach (Type type in panelTypes)
        {
            GameObject go = NewRoot(type.Name);
            panelGos.Add(go);
            components[type] = go.AddComponent(type);
        }
        prefabRoot = NewRoot("Prefabs");

        foreach (Type type in panelTypes)
        {
            Component panel = components[type];
            Fill(panel);
            if (panel is CunDangPanel cunDangPanel)
            {
                for (int i = 0; i < 4; i++)
                {
                    PreCunDangItem slot = Child(cunDangPanel.cunDangGridGo.transform, i.ToString()).AddComponent<PreCunDangItem>();
                    Fill(slot);
                    AddButtons(slot, false);
                }
            }
            else if (panel is SelectKeShiPanel selectKeShiPanel)
            {
                foreach (int ks in intValues["SelectKeShiPanel.OnKeShiButtonClick"])
                {
                    GameObject textGo = Child(panel.transform, "OnKeShiButtonClick" + ks + "/keShiButtonText");
                    selectKeShiPanel.keShiButtonTextList.Add(textGo.AddComponent<Text>());
                }
            }
            else if (panel is ZhaoPinTypePanel)
            {
                for (int i = 1; i <= 3; i++)
                {
                    Child(panel.transform, "jieShao" + i);
                }
            }
            else if (panel is KeShiPanel)
            {
                Child(panel.transform, "dongJieTiShi");
            }
            AddButtons(panel, false);
            Hide(panel);
        }

        ZhiDaoPanel zhiDaoPanel = (ZhiDaoPanel)components[typeof(ZhiDaoPanel)];
        for (int i = 0; i < zhiDaoTargets.Length; i++)
        {
            GameObject itemGo = Child(zhiDaoPanel.transform, ((enZhiDao)(i + 1)).ToString());
            itemGo.SetActive(false);
            PreZhiDaoItem item = itemGo.AddComponent<PreZhiDaoItem>();
            item.shouZhiTransfrom = Child(itemGo.transform, "shouZhiTransfrom").transform;
            item.clickButtonGo = zhiDaoTargets[i] == null ? null : Existing(zhiDaoTargets[i]);
            zhiDaoPanel.zhiDaoItemList.Add(item);
        }

        foreach (FieldInfo field in typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (components.TryGetValue(field.FieldType, out Component component))
            {
                field.SetValue(gameManager, component);
            }
        }

        gameManagerGo.SetActive(true);
        gameManager.cunDangPanel.gameObject.SetActive(true);
        return gameManager;
    }

    static GameObject NewRoot(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Finds or creates the object at path under parent.
    static GameObject Child(Transform parent, string path)
    {
        foreach (string name in path.Split('/'))
        {
            Transform found = FindChild(parent, name);
            if (found == null)
            {
                found = new GameObject(name).transform;
                found.SetParent(parent);
            }
            parent = found;
        }
        return parent.gameObject;
    }

    static Transform FindChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.name == name)
            {
                return parent.GetChild(i);
            }
        }
        return null;
    }

    static GameObject Existing(string path)
    {
        string[] names = path.Split('/');
        Transform found = null;
        foreach (GameObject root in EngineLoop.Roots)
        {
            if (root.name == names[0])
            {
                found = root.transform;
            }
        }
        for (int i = 1; i < names.Length && found != null; i++)
        {
            found = FindChild(found, names[i]);
        }
        if (found == null)
        {
            throw new InvalidOperationException("scene has no " + path);
        }
        return found.gameObject;
    }

    static Component Get(GameObject go, Type type)
    {
        foreach (Component component in go.GetComponents())
        {
            if (type.IsInstanceOfType(component))
            {
                return component;
            }
        }
        return go.AddComponent(type);
    }

    static GameObject Place(Component owner, string name)
    {
        string key = owner.GetType().Name + "." + name;
        return Child(owner.transform, places.TryGetValue(key, out string parent) ? parent + "/" + name : name);
    }

    static void Fill(Component owner)
    {
        Type type = owner.GetType();
        if (firsts.TryGetValue(type.Name, out string[] first))
        {
            foreach (string path in first)
            {
                Child(owner.transform, path);
            }
        }
        // Only public instance fields are filled here. A Unity scene also fills private fields
        // marked [SerializeField], and those stay at their defaults in this stub.
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Unity still stores and restores a [HideInInspector] field from the scene file, since
            // the attribute only hides it in the Inspector. Here such a field is never set and
            // keeps its initializer value.
            if (field.IsDefined(typeof(HideInInspector), true))
            {
                continue;
            }
            string key = type.Name + "." + field.Name;
            object value;
            GameObject go = null;
            if (prefabTypes.TryGetValue(key, out Type prefabType))
            {
                value = Prefab(field.Name, prefabType);
            }
            else if (field.FieldType == typeof(GameObject))
            {
                value = go = Place(owner, field.Name);
            }
            else if (field.FieldType == typeof(Transform) || field.FieldType == typeof(RectTransform))
            {
                go = Place(owner, field.Name);
                value = go.transform;
            }
            else if (Array.IndexOf(fieldTypes, field.FieldType) >= 0)
            {
                go = Place(owner, field.Name);
                Component component = Get(go, field.FieldType);
                value = component;
                if (component is Image image)
                {
                    image.sprite = new Sprite { name = "" };
                }
                else if (component is GridLayoutGroup grid)
                {
                    grid.cellSize = new Vector2(1000, 200);
                    grid.spacing = new Vector2(0, 10);
                }
                else if (component is KeShiYeQianManager manager)
                {
                    Fill(manager);
                }
            }
            else
            {
                // Fields of any other type, such as numbers, strings or lists, keep the values
                // their class gives them. A Unity scene file would instead restore the values
                // saved from the Inspector.
                continue;
            }
            if (go != null && sizes.TryGetValue(key, out Vector2 size))
            {
                ((RectTransform)go.transform).sizeDelta = size;
            }
            if (go != null && positions.TryGetValue(key, out Vector3 position))
            {
                go.transform.parent.localPosition = position;
            }
            field.SetValue(owner, value);
        }
    }

    // A prefab: an active object under the inactive holder, so its scripts never run but its copies do.
    static GameObject Prefab(string name, Type type)
    {
        if (!prefabs.TryGetValue(name, out GameObject go))
        {
            go = Child(prefabRoot.transform, name);
            Component row = Get(go, type);
            Fill(row);
            AddButtons(row, true);
            Hide(row);
            prefabs[name] = go;
        }
        return go;
    }

    // A Button for each public handler: a child named after it, or on a row's own object.
    static void AddButtons(Component owner, bool isRow)
    {
        Type type = owner.GetType();
        // Every public void handler of the game's own classes that matches the name pattern gets a
        // Button here, except those in noButtons and the engine messages. In a Unity scene, a
        // button calls only the listeners saved on it.
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
        {
            string key = type.Name + "." + method.Name;
            bool isHandler = method.Name.StartsWith("On") || (method.Name.StartsWith("Do") && method.Name.EndsWith("Click"));
            if (!isHandler || method.DeclaringType.Assembly != typeof(GameManager).Assembly || method.ReturnType != typeof(void)
                || noButtons.Contains(key) || messages.Contains(method.Name))
            {
                continue;
            }
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 0)
            {
                GameObject go = isRow ? owner.gameObject : Place(owner, method.Name);
                // A delegate on the component (no lambda), so that an Instantiate copy's listener calls the copy.
                ((Button)Get(go, typeof(Button))).onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), owner, method));
            }
            else if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int) && intValues.TryGetValue(key, out int[] values))
            {
                Action<int> handler = (Action<int>)Delegate.CreateDelegate(typeof(Action<int>), owner, method);
                foreach (int value in values)
                {
                    int v = value;
                    ((Button)Get(Place(owner, method.Name + v), typeof(Button))).onClick.AddListener(() => handler(v));
                }
            }
        }
    }

    static void Hide(Component owner)
    {
        string prefix = owner.GetType().Name + "/";
        foreach (string path in hiddens)
        {
            if (path.StartsWith(prefix))
            {
                Child(owner.transform, path.Substring(prefix.Length)).SetActive(false);
            }
        }
    }
}
