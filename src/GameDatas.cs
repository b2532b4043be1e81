/*
 * Holds the game's shared static tables and the state of the loaded save slot, and converts each
 * part of a slot to and from PlayerPrefs strings. LoadGameDatas fills the static tables once from
 * comma-separated resource texts. InitGameDatas then builds saveKeys and reads the current slot's
 * yiYuan, tongJi, departments, doctors and tongGuanTongJi into the static fields. Most SaveX
 * methods flatten a structure into splitChar-joined fields, and the matching ReadX splits it back
 * by a fixed stride or by name/value pairs, so field order must stay identical on both sides.
 * Methods that switch slot set currentCunDangIndex before creating a new SaveKeys, and event
 * schedules, interview lists and several counters are also kept in PlayerPrefs and read back on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// All members are static, so every caller shares one set of tables and one loaded slot at a time.
/// </summary>
public class GameDatas
{
    /// <summary>
    /// Index of the save slot in use. DeleteCunDang, SaveYiYuanName and GetYiYuanShiJianXian (when
    /// given an index) overwrite it, and each then creates a new SaveKeys.
    /// </summary>
    public static int currentCunDangIndex = 42;
    const int maxCunDangShuLiang = 4;
    /// <summary>
    /// These four keys are plain constants rather than saveKeys members, so the sound, JiaSu and
    /// random-code settings are shared by every save slot.
    /// </summary>
    const string SoundKey = "SoundKey";
    const string JiaSuKey = "JiaSuKey";
    const string RemoveAdSuiJiMaKey = "RemoveAdSuiJiMaKey";
    const string JiaSuSuiJiMaKey = "JiaSuSuiJiMaKey";

    /// <summary>
    /// Separator for every field of the serialized records in this class and of the resource
    /// tables, so a saved text value containing a comma would shift every field read after it.
    /// </summary>
    public const string splitChar = ",";
    /// <summary>
    /// Separates whole records in SaveYiYuanZhuangTaiData, because each record already uses
    /// splitChar between its own fields.
    /// </summary>
    public const string lineChar = "\r\n";

    /// <summary>
    /// Row stride of the ZhiYuLv and JiBingDengJiDatas tables: every 10 rows start a new
    /// enLinChuangZhiCheng or enYiYuanDengJi, and the row within the block gives the level 1 to 10.
    /// </summary>
    public const int maxJiBingDengJi = 10;
    /// <summary>
    /// Row stride of the KeYanChengGongLv table, used the same way per enJiaoXueZhiCheng.
    /// </summary>
    public const int maxKeYanDengJi = 10;

    /// <summary>
    /// Also the value GetZiRanZaiHaiAddGongZuoQiangDu returns for enZiRanZaiHaiJiBie.Da.
    /// </summary>
    public const int BaseGongZuoQiangDu = 20;
    public const int GongZiJieSuanRi = 1;
    public const int TongJiRi = 15;

    /// <summary>
    /// The days in this group are kept as slash-separated text. LoadPromptText replaces the slash
    /// in ZhiChengKaoShiBaoMingRi, so "2/10" is shown as 2月10日.
    /// </summary>
    public const string HouQinYuSuanRi = "1/10";
    public const string ZhiChengKaoShiBaoMingRi = "2/10";
    public const string ZhiChengKaoShiRi = "5/20";
    /// <summary>
    /// Defined as ZhiChengKaoShiRi itself, so the two always name the same day.
    /// </summary>
    public const string baoMingJiezhiTime = ZhiChengKaoShiRi;
    public const string ZhiChengKaoShiJieGuoRi = "6/20";
    public const string YiYuanDengJiPingDingRi = "12/20";
    public const string KaiFaZheZiJinRi = "8/10";


    public const float keShiKeYanZhiYuLvJiaCheng = 0.3f;
    public const float peiYangZhuRenZhiYuLvJiaCheng = 0.3f;

    /// <summary>
    /// Starting money. SaveYiYuanName credits it through GameManager when a slot is created, and
    /// HouQinYuSuans reuses it for ErJiJiaDeng.
    /// </summary>
    public const long ChuShiYiYuanZiJin = 500000;
    public const float PeiYangGongZiBiLi = 0.8f;
    public const float LieTouPlayerYiShengXinZiRate = 1.5f;
    public const float JiaoXueShiBaiAddGaiLv = 0.5f;
    public const float JiaoShouJiaoXueAddKeYanChengGongLv = 0.3f;
    public const float LieTouZhaoPinHuaFei = 5;
    public const int maxPeiYangCiShu = 10;
    public const float YiNaoZhiYuLv = 0.6f;
    public const float RandomShiJianGaiLv = 0.01f;
    public const float YiLiaoShiGuBingRenBiLi = 0.5f;
    public const float LingDaoShiChaBingRenBiLi = 0.5f;
    public const int MianFeiZhiLiaoGongZuoQiangDu = 1;
    public const int JiaoXueGongZuoQiangDu = 5;
    public const int ZhuanJiaHuiZhenGongZuoQiangDu = 3;
    public const int PeiYangGongZuoQiangDu = 5;
    public const int ZhuanJiaHuiZhenShouYiBeiLv = 100;

    /// <summary>
    /// Ranks from which these features open. LoadPromptText shows their enum descriptions in
    /// generated tips, so changing a rank here also changes the tip text.
    /// </summary>
    public const enYiYuanDengJi keShiCeLueStartYiYuanDengJi = enYiYuanDengJi.YiJiYiDeng;
    public const enYiYuanDengJi peiYangStartYiYuanDengJi = enYiYuanDengJi.YiJiJiaDeng;

    /// <summary>
    /// 医生ID，医生数据
    /// </summary>
    public static Dictionary<int, YiSheng> yiShengs = new Dictionary<int, YiSheng>();

    /// <summary>
    /// Filled by LoadGameDatas from GameDatas/ZhiYuLv. The outer key is the clinical title of the
    /// row block, the inner key runs 1 to 10, and the value is the file's number divided by 100.
    /// </summary>
    public static Dictionary<enLinChuangZhiCheng, Dictionary<int, float>> jiBingZhiYuLvs = new Dictionary<enLinChuangZhiCheng, Dictionary<int, float>>();

    /// <summary>
    /// Filled from GameDatas/KeYanChengGongLv the same way, except the outer enJiaoXueZhiCheng
    /// starts at value 0 for the first block of 10 rows and the inner key is the keYan level 1 to
    /// 10.
    /// </summary>
    public static Dictionary<enJiaoXueZhiCheng, Dictionary<int, float>> keYanChengGongLvs = new Dictionary<enJiaoXueZhiCheng, Dictionary<int, float>>();

    /// <summary>
    /// 医院等级，医院等级数据
    /// </summary>
    public static Dictionary<enYiYuanDengJi, YiYuanDengJiData> yiYuanDengJiDatas = new Dictionary<enYiYuanDengJi, YiYuanDengJiData>();
    /// <summary>
    /// 医院等级，病人等级概率
    /// </summary>
    static Dictionary<enYiYuanDengJi, List<double>> jiBingDengJiRates = new Dictionary<enYiYuanDengJi, List<double>>();
    /// <summary>
    /// Department tier expected at each hospital rank. GetJiBingDengJiGaiLvs compares a keShi's own
    /// tier against this to decide whether it draws from the next rank's list in jiBingDengJiRates.
    /// </summary>
    static Dictionary<enYiYuanDengJi, enKeShiDengJi> yiYuanDengJiKeShiDengJis = new Dictionary<enYiYuanDengJi, enKeShiDengJi>()
    {
        {enYiYuanDengJi.YiJiBingDeng,enKeShiDengJi.XianJi},
        {enYiYuanDengJi.YiJiYiDeng,enKeShiDengJi.XianJi},
        {enYiYuanDengJi.YiJiJiaDeng,enKeShiDengJi.XianJi},
        {enYiYuanDengJi.ErJiBingDeng,enKeShiDengJi.ShiJi},
        {enYiYuanDengJi.ErJiYiDeng,enKeShiDengJi.ShiJi},
        {enYiYuanDengJi.ErJiJiaDeng,enKeShiDengJi.ShiJi},
        {enYiYuanDengJi.SanJiBingDeng,enKeShiDengJi.ShengJi},
        {enYiYuanDengJi.SanJiYiDeng,enKeShiDengJi.ShengJi},
        {enYiYuanDengJi.SanJiJiaDeng,enKeShiDengJi.GuoJiaJi},
        {enYiYuanDengJi.SanJiTeDeng,enKeShiDengJi.GuoJiaJi},
    };

    /// <summary>
    /// 医生临床体系，学历，临床数据
    /// </summary>
    public static Dictionary<enLinChuangZhiCheng, Dictionary<enXueLi, XueLiLinChuangData>> xueLiLinChuangDatas = new Dictionary<enLinChuangZhiCheng, Dictionary<enXueLi, XueLiLinChuangData>>();

    /// <summary>
    /// 招聘类型，招聘数据
    /// </summary>
    public static Dictionary<enZhaoPinType, ZhaoPinTypeData> zhaoPinTypeDatas = new Dictionary<enZhaoPinType, ZhaoPinTypeData>()
    {
        {enZhaoPinType.SheHuiZhaoPin,new ZhaoPinTypeData(enZhaoPinType.SheHuiZhaoPin, 60,10000, 4, 0.1f) },
        {enZhaoPinType.XiaoYuanZhaoPin,new ZhaoPinTypeData(enZhaoPinType.XiaoYuanZhaoPin, 90,50000, 2, 0.1f)},
        {enZhaoPinType.LieTouZhaoPin,new ZhaoPinTypeData(enZhaoPinType.LieTouZhaoPin, 30,0, 1, 0.2f)},
    };

    /// <summary>
    /// 医生临床体系，薪资
    /// </summary>
    public static Dictionary<enLinChuangZhiCheng, long> yiShengLinChuangZhiChengXinZis = new Dictionary<enLinChuangZhiCheng, long>()
    {
        { enLinChuangZhiCheng.ZhuYuanYiShi,5000},
        { enLinChuangZhiCheng.ZhuZhiYiShi,10000},
        { enLinChuangZhiCheng.FuZhuRenYiShi,30000},
        { enLinChuangZhiCheng.ZhuRenYiShi,100000},
    };
    /// <summary>
    /// 医生教学职称，薪资
    /// </summary>
    public static Dictionary<enJiaoXueZhiCheng, long> yiShengJiaoXueZhiChengXinZis = new Dictionary<enJiaoXueZhiCheng, long>()
    {
        { enJiaoXueZhiCheng.NULL,0},
        { enJiaoXueZhiCheng.JiangShi,1000},
        { enJiaoXueZhiCheng.FuJiaoShou,4000},
        { enJiaoXueZhiCheng.JiaoShou,10000},
    };
    /// <summary>
    /// 医生学历，薪资
    /// </summary>
    public static Dictionary<enXueLi, long> yiShengXueLiXinZis = new Dictionary<enXueLi, long>()
    {
        { enXueLi.NULL,0},
        { enXueLi.ZhongZhuan,1000},
        { enXueLi.DaZhuan,2000},
        { enXueLi.BenKe,3000},
        { enXueLi.ShuoShi,5000},
        { enXueLi.BoShi,10000},
    };
    /// <summary>
    /// 临床体系，优先疾病等级
    /// </summary>
    public static Dictionary<enLinChuangZhiCheng, List<int>> linChuangYouXianJiBingDengJis = new Dictionary<enLinChuangZhiCheng, List<int>>()
    {
        { enLinChuangZhiCheng.ZhuYuanYiShi,new List<int>(){ 1,2,3} },
        { enLinChuangZhiCheng.ZhuZhiYiShi,new List<int>(){ 4,5,6} },
        { enLinChuangZhiCheng.FuZhuRenYiShi,new List<int>(){ 7,8} },
        { enLinChuangZhiCheng.ZhuRenYiShi,new List<int>(){ 9,10} },
    };

    /// <summary>
    /// 医院等级，教学职称晋升概率
    /// </summary>
    public static Dictionary<enYiYuanDengJi, Dictionary<enJiaoXueZhiCheng, float>> jiaoXueZhiChengShengJiGaiLvs = new Dictionary<enYiYuanDengJi, Dictionary<enJiaoXueZhiCheng, float>>();

    /// <summary>
    /// Filled from GameDatas/ZhiYuShouYi. The key is the row number starting at 1, and the value is
    /// the row's first integer.
    /// </summary>
    public static Dictionary<int, int> zhiYuShouYis = new Dictionary<int, int>();

    /// <summary>
    /// Rebuilt by LoadPromptText: the resource rows come first, followed by six generated tips.
    /// </summary>
    public static List<string> promptTextList = new List<string>();

    /// <summary>
    /// Colors per prompt level 1 to 3. Each channel is divided by 255 to give Unity's 0 to 1 range,
    /// so 200/255f is about 0.78.
    /// </summary>
    public static Dictionary<byte, Color> promptLevelColors = new Dictionary<byte, Color>()
    {
        {1, new Color(255/255f,200/255f,0/255f) },
        {2, new Color(255/255f,100/255f,0/255f) },
        {3, new Color(255/255f,0/255f,0/255f) },
    };

    /// <summary>
    /// Per-event scheduling rules. GetNextShiJianDateTime reads startYiYuanDengJi and
    /// endYiYuanDengJi as an inclusive rank window, and RandomShiJianDateTime reads timeSpace and
    /// timeSpaceType to pick the date.
    /// </summary>
    public static Dictionary<enShiJianType, ShiJianData> RandomShiJianDatas = new Dictionary<enShiJianType, ShiJianData>()
    {
        { enShiJianType.WuDuanYiNao,new ShiJianData(enYiYuanDengJi.YiJiBingDeng,enYiYuanDengJi.SanJiTeDeng,90,enShiJianTimeSpaceType.ZuiDuanShiJian,60)},
        { enShiJianType.YiLiaoShiGu,new ShiJianData(enYiYuanDengJi.YiJiBingDeng,enYiYuanDengJi.SanJiTeDeng,365,enShiJianTimeSpaceType.JianGeShiJian)},
        { enShiJianType.KuoJianShiJiKeShi,new ShiJianData(enYiYuanDengJi.YiJiJiaDeng,enYiYuanDengJi.YiJiJiaDeng,30,enShiJianTimeSpaceType.JianGeShiJian)},
        { enShiJianType.KuoJianShengJiKeShi,new ShiJianData(enYiYuanDengJi.ErJiJiaDeng,enYiYuanDengJi.SanJiBingDeng,30,enShiJianTimeSpaceType.JianGeShiJian)},
        { enShiJianType.KuoJianGuoJiaJiKeShi,new ShiJianData(enYiYuanDengJi.SanJiYiDeng,enYiYuanDengJi.SanJiYiDeng,30,enShiJianTimeSpaceType.JianGeShiJian)},
        { enShiJianType.KuoJianShiJieJiKeShi,new ShiJianData(enYiYuanDengJi.SanJiJiaDeng,enYiYuanDengJi.SanJiJiaDeng,30,enShiJianTimeSpaceType.JianGeShiJian)},
        { enShiJianType.JiaoXueRenWu,new ShiJianData(enYiYuanDengJi.ErJiBingDeng,enYiYuanDengJi.SanJiJiaDeng,180,enShiJianTimeSpaceType.JianGeShiJian,90)},
        { enShiJianType.MianFeiZhiLiao,new ShiJianData(enYiYuanDengJi.YiJiBingDeng,enYiYuanDengJi.YiJiJiaDeng,365,enShiJianTimeSpaceType.JianGeShiJian,30)},
        { enShiJianType.ZiRanZaiHai,new ShiJianData(enYiYuanDengJi.ErJiBingDeng,enYiYuanDengJi.SanJiJiaDeng,365,enShiJianTimeSpaceType.JianGeShiJian,60)},
        { enShiJianType.ZhuanJiaHuiZhen,new ShiJianData(enYiYuanDengJi.SanJiBingDeng,enYiYuanDengJi.SanJiTeDeng,365,enShiJianTimeSpaceType.JianGeShiJian,60)},
        { enShiJianType.LingDaoShiCha,new ShiJianData(enYiYuanDengJi.YiJiBingDeng,enYiYuanDengJi.SanJiTeDeng,365,enShiJianTimeSpaceType.JianGeShiJian,90)},
        { enShiJianType.YiShengTuiXiu,new ShiJianData(enYiYuanDengJi.YiJiBingDeng,enYiYuanDengJi.SanJiTeDeng,180,enShiJianTimeSpaceType.JianGeShiJian)},
    };

    /// <summary>
    /// Thresholds for the four KuoJian events. DoShiJia leaves such an event unscheduled while
    /// yiYuan.shanLiangDianShu is below the entry's shanLiangDianShu.
    /// </summary>
    public static Dictionary<enShiJianType, ShiJianKuoJianData> ShiJianShanLiangDianShus = new Dictionary<enShiJianType, ShiJianKuoJianData>()
    {
        { enShiJianType.KuoJianShiJiKeShi,new ShiJianKuoJianData(3,enKeShiDengJi.ShiJi)},
        { enShiJianType.KuoJianShengJiKeShi,new ShiJianKuoJianData(10,enKeShiDengJi.ShengJi)},
        { enShiJianType.KuoJianGuoJiaJiKeShi,new ShiJianKuoJianData(21,enKeShiDengJi.GuoJiaJi)},
        { enShiJianType.KuoJianShiJieJiKeShi,new ShiJianKuoJianData(60,enKeShiDengJi.ShiJieJi)},
    };

    /// <summary>
    /// One amount per rank. ErJiJiaDeng and SanJiTeDeng reuse ChuShiYiYuanZiJin and
    /// SanJiTeDengLiRun, which, being constants, can be named before their declaration.
    /// </summary>
    public static Dictionary<enYiYuanDengJi, long> HouQinYuSuans = new Dictionary<enYiYuanDengJi, long>()
    {
        { enYiYuanDengJi.YiJiBingDeng,10000},
        { enYiYuanDengJi.YiJiYiDeng,30000},
        { enYiYuanDengJi.YiJiJiaDeng,50000},
        { enYiYuanDengJi.ErJiBingDeng,100000},
        { enYiYuanDengJi.ErJiYiDeng,300000},
        { enYiYuanDengJi.ErJiJiaDeng, ChuShiYiYuanZiJin},
        { enYiYuanDengJi.SanJiBingDeng,1000000},
        { enYiYuanDengJi.SanJiYiDeng,3000000},
        { enYiYuanDengJi.SanJiJiaDeng,5000000},
        { enYiYuanDengJi.SanJiTeDeng, SanJiTeDengLiRun},
    };

    /// <summary>
    /// CheckSanJiTeDengLiRun counts calls in a row that reach SanJiTeDengLiRun, and it stops
    /// counting once SanJiTeDengLiRunChiXuShiJian, 3, is reached.
    /// </summary>
    public const long SanJiTeDengLiRun = 10000000;
    public const long SanJiTeDengLiRunChiXuShiJian = 3;
    /// <summary>
    /// Key set for the current slot. It is recreated whenever currentCunDangIndex changes, and it
    /// must exist before any Read or Save method here runs.
    /// </summary>
    public static SaveKeys saveKeys;

    /// <summary>
    /// Set to null when the slot has no saved yiYuanDataKey; most methods below dereference it
    /// without checking.
    /// </summary>
    public static YiYuan yiYuan;

    /// <summary>
    /// Current guide step, which SaveCurrentZhiDao advances one enum value at a time. While it
    /// equals XuanZeMianShi, GetMianShiYiShengList widens the candidate count.
    /// </summary>
    public static enZhiDao currentZhiDao;

    /// <summary>
    /// InitGameDatas creates this before ReadTongJi, which only adds into its nested dictionaries.
    /// </summary>
    public static TongJi tongJi;
    /// <summary>
    /// InitGameDatas sets this to the slot's current game date.
    /// </summary>
    public static DateTime lastPromptTextDate = DateTime.MinValue;
    /// <summary>
    /// Next scheduled date per event type. It stays null until ReadNextShiJianDateTime runs from
    /// ReadYiYuanData, and GetNextShiJianDateTime and DoShiJia need it set.
    /// </summary>
    static Dictionary<enShiJianType, DateTime> nextShiJianDateTimes = null;
    public static TongGuanTongJi tongGuanTongJi = null;


    /// <summary>
    /// Fills the static tables from resource texts and ends by reading the ad and JiaSu purchase
    /// flags. The dictionaries are added to without being cleared, so a second call would throw on
    /// the first duplicate key.
    /// </summary>
    public static void LoadGameDatas()
    {
        List<List<string>> list_jiBingZhiYuLvs = CommonDefine.ReadResourcesText("GameDatas/ZhiYuLv", splitChar);
        for (int i = 0; i < list_jiBingZhiYuLvs.Count; i++)
        {
            // Ten rows per clinical title: row index 13 gives title value 13 / 10 + 1 = 2 and id
            // 13 % 10 + 1 = 4. The values are percentages, so 85 becomes 0.85.
            enLinChuangZhiCheng level = (enLinChuangZhiCheng)(i / maxJiBingDengJi + 1);
            int id = i % maxJiBingDengJi + 1;
            float gaiLv = float.Parse(list_jiBingZhiYuLvs[i][0]) / 100f;
            if (jiBingZhiYuLvs.ContainsKey(level))
            {
                jiBingZhiYuLvs[level].Add(id, gaiLv);
            }
            else
            {
                jiBingZhiYuLvs.Add(level, new Dictionary<int, float>() { [id] = gaiLv });
            }
        }

        List<List<string>> list_zhiYuShouYi = CommonDefine.ReadResourcesText("GameDatas/ZhiYuShouYi", splitChar);
        for (int i = 0; i < list_zhiYuShouYi.Count; i++)
        {
            zhiYuShouYis.Add(i + 1, int.Parse(list_zhiYuShouYi[i][0]));
        }

        List<List<string>> list_KeYanChengGongLv = CommonDefine.ReadResourcesText("GameDatas/KeYanChengGongLv", splitChar);
        for (int i = 0; i < list_KeYanChengGongLv.Count; i++)
        {
            // Unlike the ZhiYuLv block there is no + 1 here, so rows 0 to 9 go to
            // enJiaoXueZhiCheng value 0 and rows 10 to 19 to value 1.
            enJiaoXueZhiCheng level = (enJiaoXueZhiCheng)(i / maxKeYanDengJi);
            int keYanDengJi = i % maxKeYanDengJi + 1;
            float gaiLv = float.Parse(list_KeYanChengGongLv[i][0]) / 100f;
            if (keYanChengGongLvs.ContainsKey(level))
            {
                keYanChengGongLvs[level].Add(keYanDengJi, gaiLv);
            }
            else
            {
                keYanChengGongLvs.Add(level, new Dictionary<int, float>() { [keYanDengJi] = gaiLv });
            }
        }

        // Doctor ids are assigned 0, 1, 2 in row order. An id saved in a slot therefore names the
        // same template only while the YiShengDatas rows keep their order.
        int yiShengId = 0;
        List<List<string>> list_yiShengDatas = CommonDefine.ReadResourcesText("GameDatas/YiShengDatas", splitChar);
        for (int i = 0; i < list_yiShengDatas.Count; i++)
        {
            // Columns are read in a fixed order: the name, then enXueLi, enLinChuangZhiCheng,
            // enJiaoXueZhiCheng and enKeShi as integer enum values, then the age.
            int col = 0;
            string renYuanName = list_yiShengDatas[i][col++];
            enXueLi xueLi = (enXueLi)int.Parse(list_yiShengDatas[i][col++]);
            enLinChuangZhiCheng linChuangZhiCheng = (enLinChuangZhiCheng)int.Parse(list_yiShengDatas[i][col++]);
            enJiaoXueZhiCheng jiaoXueZhiCheng = (enJiaoXueZhiCheng)int.Parse(list_yiShengDatas[i][col++]);
            enKeShi eKeShi = (enKeShi)int.Parse(list_yiShengDatas[i][col++]);
            int renYuanAge = int.Parse(list_yiShengDatas[i][col++]);

            YiSheng yiSheng = new YiSheng(yiShengId++, renYuanName, xueLi, linChuangZhiCheng, jiaoXueZhiCheng, eKeShi, renYuanAge);

            yiShengs.Add(yiSheng.ysId, yiSheng);
        }

        List<List<string>> list_jiBingDengJiRates = CommonDefine.ReadResourcesText("GameDatas/JiBingDengJiDatas", splitChar);
        for (int i = 0; i < list_jiBingDengJiRates.Count; i++)
        {
            // Each enYiYuanDengJi gets one list built from 10 consecutive rows in file order.
            // GetJiBingDengJiGaiLvs later returns these lists by rank value.
            enYiYuanDengJi yiYuanDengJi = (enYiYuanDengJi)(i / maxJiBingDengJi + 1);
            double rate = double.Parse(list_jiBingDengJiRates[i][0]) / 100f;
            if (jiBingDengJiRates.ContainsKey(yiYuanDengJi))
            {
                jiBingDengJiRates[yiYuanDengJi].Add(rate);
            }
            else
            {
                jiBingDengJiRates.Add(yiYuanDengJi, new List<double>() { rate });
            }
        }

        List<List<string>> list_yiYuanDengJiDatas = CommonDefine.ReadResourcesText("GameDatas/YiYuanDengJiDatas", splitChar);
        for (int i = 0; i < list_yiYuanDengJiDatas.Count; i++)
        {
            // One row per rank, so row 0 becomes rank value 1.
            enYiYuanDengJi yiYuanDengJi = (enYiYuanDengJi)(i + 1);
            int col = 0;
            enKeShiDengJi keShiDengJi = (enKeShiDengJi)int.Parse(list_yiYuanDengJiDatas[i][col++]);
            int keShiMaxKeYan = int.Parse(list_yiYuanDengJiDatas[i][col++]);
            int gongShiCunHuoDay = int.Parse(list_yiYuanDengJiDatas[i][col++]);
            enLinChuangZhiCheng maxLinChuangZhiCheng = (enLinChuangZhiCheng)int.Parse(list_yiYuanDengJiDatas[i][col++]);
            enLinChuangZhiCheng strongLinChuangZhiCheng = (enLinChuangZhiCheng)int.Parse(list_yiYuanDengJiDatas[i][col++]);

            YiYuanDengJiData yiYuanDengJiData = new YiYuanDengJiData(keShiDengJi, keShiMaxKeYan, gongShiCunHuoDay, maxLinChuangZhiCheng, strongLinChuangZhiCheng);
            yiYuanDengJiDatas.Add(yiYuanDengJi, yiYuanDengJiData);
        }

        List<List<string>> list_xueLiLinChuangDatas = CommonDefine.ReadResourcesText("GameDatas/XueLiLinChuangDatas", splitChar);
        foreach (var item in list_xueLiLinChuangDatas)
        {
            int col = 0;
            XueLiLinChuangData xueLiLinChuangData = new XueLiLinChuangData();
            // This table names its enums by text rather than by number, so Enum.Parse needs the
            // exact member names.
            enLinChuangZhiCheng eLinChuangZhiCheng = (enLinChuangZhiCheng)Enum.Parse(typeof(enLinChuangZhiCheng), item[col++]);
            enXueLi eXueLi = (enXueLi)Enum.Parse(typeof(enXueLi), item[col++]);
            xueLiLinChuangData.peiYangAddShengJiGaiLv = double.Parse(item[col++]) / 100f;
            xueLiLinChuangData.zhiWuNianXian = int.Parse(item[col++]);
            xueLiLinChuangData.shengJiGaiLv = double.Parse(item[col++]) / 100f;
            if (xueLiLinChuangDatas.ContainsKey(eLinChuangZhiCheng))
            {
                xueLiLinChuangDatas[eLinChuangZhiCheng].Add(eXueLi, xueLiLinChuangData);
            }
            else
            {
                xueLiLinChuangDatas.Add(eLinChuangZhiCheng, new Dictionary<enXueLi, XueLiLinChuangData>() { { eXueLi, xueLiLinChuangData } });
            }
        }

        List<List<string>> list_jiaoXueZhiChengShengJi = CommonDefine.ReadResourcesText("GameDatas/JiaoXueZhiChengShengJi", splitChar);
        for (int i = 0; i < list_jiaoXueZhiChengShengJi.Count; i++)
        {
            // The rows carry their own rank and teaching-title numbers in the first two columns,
            // so row order does not matter here, but a repeated pair would throw in Add.
            enYiYuanDengJi yiYuanDengJi = (enYiYuanDengJi)int.Parse(list_jiaoXueZhiChengShengJi[i][0]);
            enJiaoXueZhiCheng jiaoXueZhiChengShengJi = (enJiaoXueZhiCheng)int.Parse(list_jiaoXueZhiChengShengJi[i][1]);
            float gaiLv = float.Parse(list_jiaoXueZhiChengShengJi[i][2]) / 100f;
            if (jiaoXueZhiChengShengJiGaiLvs.ContainsKey(yiYuanDengJi))
            {
                jiaoXueZhiChengShengJiGaiLvs[yiYuanDengJi].Add(jiaoXueZhiChengShengJi, gaiLv);
            }
            else
            {
                jiaoXueZhiChengShengJiGaiLvs.Add(yiYuanDengJi, new Dictionary<enJiaoXueZhiCheng, float>() { { jiaoXueZhiChengShengJi, gaiLv } });
            }
        }

        // Only key presence is tested. Ads show until isShowAdKey exists, and isBuyJiaSu becomes
        // true once isBuyJiaSuKey exists, whatever value either key holds.
        CommonDefine.isShowAd = !PlayerPrefs.HasKey("isShowAdKey");
        CommonDefine.isBuyJiaSu = PlayerPrefs.HasKey("isBuyJiaSuKey");
    }

    /// <summary>
    /// Loads the slot chosen by currentCunDangIndex, so saveKeys is rebuilt first. tongJi is
    /// created before ReadTongJi fills it. ReadYiYuanData runs before the other reads because they
    /// fill yiYuan's collections and the end of this method reads its date, so the slot is expected
    /// to hold a saved yiYuan.
    /// </summary>
    public static void InitGameDatas()
    {
        saveKeys = new SaveKeys();
        tongJi = new TongJi();

        currentZhiDao = GetCurrentZhiDao();
        ReadYiYuanData();
        ReadTongJi();
        ReadPlayerKeShiData();
        ReadPlayerYiShengData();
        ReadTongGuanTongJiData();

        lastPromptTextDate = yiYuan.yiYuanDateTimeNow;
        LoadPromptText();
    }

    /// <summary>
    /// Clearing first lets this run again without duplicating tips. The generated tips are built
    /// from the constants and from the RandomShiJianDatas start ranks, so they follow any change to
    /// those values.
    /// </summary>
    public static void LoadPromptText()
    {
        promptTextList.Clear();
        List<List<string>> list_promptText = CommonDefine.ReadResourcesText("GameDatas/PromptText", splitChar);
        for (int i = 0; i < list_promptText.Count; i++)
        {
            promptTextList.Add(list_promptText[i][0]);
        }

        promptTextList.Add($"每年{ZhiChengKaoShiBaoMingRi.Replace("/", "月")}日为职称考试报名日，满足职务年限要求的医生皆可参加");
        promptTextList.Add($"{CommonDefine.GetEnumDescription(keShiCeLueStartYiYuanDengJi)}后可以研发科室策略，研发成功后可提升医生接诊效率");
        promptTextList.Add($"{CommonDefine.GetEnumDescription(RandomShiJianDatas[enShiJianType.JiaoXueRenWu].startYiYuanDengJi)}后可以接受教学任务，教学任务可提升医生的教学职称");
        promptTextList.Add($"{CommonDefine.GetEnumDescription(peiYangStartYiYuanDengJi)}后可对医生进行专项培养，培养可提升医生通过临床职称考试的概率或对疾病的治愈率");
        promptTextList.Add($"{CommonDefine.GetEnumDescription(RandomShiJianDatas[enShiJianType.ZiRanZaiHai].startYiYuanDengJi)}后参与本市自然灾害的救援工作");
        promptTextList.Add($"{CommonDefine.GetEnumDescription(RandomShiJianDatas[enShiJianType.ZhuanJiaHuiZhen].startYiYuanDengJi)}后可派遣专家会诊，通过专家会诊可获取大量收益");
    }

    /// <summary>
    /// 删除存档
    /// </summary>
    /// <param name="cunDangIndex"></param>
    public static void DeleteCunDang(int cunDangIndex)
    {
        // Switches currentCunDangIndex to the slot being deleted and leaves it there. It then
        // deletes the PlayerPrefs key held by each public property of a new SaveKeys, using each
        // property value's ToString() as the key.
        currentCunDangIndex = cunDangIndex;
        saveKeys = new SaveKeys();
        foreach (var item in typeof(SaveKeys).GetProperties())
        {
            string propKey = item.GetValue(saveKeys, null).ToString();
            PlayerPrefs.DeleteKey(propKey);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取医院事件线记录
    /// </summary>
    /// <returns></returns>
    public static List<string> GetYiYuanShiJianXian(int cunDangIndex = int.MinValue)
    {
        // int.MinValue marks that no slot was given: the current slot is kept, but saveKeys is
        // still rebuilt.
        if (cunDangIndex != int.MinValue)
        {
            currentCunDangIndex = cunDangIndex;
        }
        saveKeys = new SaveKeys();
        List<string> shiJianXian = new List<string>();
        // Starts with one 未达成 placeholder per non-NULL rank, then overwrites from the front with
        // the saved entries. A slot with 3 saved entries shows those 3 followed by placeholders.
        foreach (enYiYuanDengJi item in Enum.GetValues(typeof(enYiYuanDengJi)))
        {
            if (item == enYiYuanDengJi.NULL)
            {
                continue;
            }
            shiJianXian.Add("未达成");
        }
        if (PlayerPrefs.HasKey(saveKeys.YiYuanShiJianXianKey))
        {
            string[] tmpShiJianXians = PlayerPrefs.GetString(saveKeys.YiYuanShiJianXianKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
            for (int i = 0; i < tmpShiJianXians.Length; i++)
            {
                shiJianXian[i] = tmpShiJianXians[i];
            }
        }

        return shiJianXian;
    }

    /// <summary>
    /// 保存医院事件线记录
    /// </summary>
    /// <returns></returns>
    public static void SaveYiYuanShiJianXian(YiYuanShiJian yiYuanShiJian)
    {
        // Re-joins the stored entries unchanged and appends the new ShiJianToString text after one
        // splitChar, so each call adds one entry at the end; SaveYiYuanName writes the first.
        // Reading splits on splitChar, so text containing commas would fill several entries.
        string shiJianXian = string.Empty;
        if (PlayerPrefs.HasKey(saveKeys.YiYuanShiJianXianKey))
        {
            string[] tmpShiJianXians = PlayerPrefs.GetString(saveKeys.YiYuanShiJianXianKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
            for (int i = 0; i < tmpShiJianXians.Length; i++)
            {
                if (shiJianXian != string.Empty)
                {
                    shiJianXian += GameDatas.splitChar;
                }
                shiJianXian += tmpShiJianXians[i];
            }
        }
        if (shiJianXian != string.Empty)
        {
            shiJianXian += GameDatas.splitChar;
        }
        shiJianXian += yiYuanShiJian.ShiJianToString();
        PlayerPrefs.SetString(saveKeys.YiYuanShiJianXianKey, shiJianXian);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Falls back to DianJiZhaoPinAnNiu when the slot has no stored step. The stored value is the
    /// enum member name, so a renamed member would no longer parse from older saves.
    /// </summary>
    static enZhiDao GetCurrentZhiDao()
    {
        if (PlayerPrefs.HasKey(saveKeys.currentZhiDaoKey))
        {
            return (enZhiDao)Enum.Parse(typeof(enZhiDao), PlayerPrefs.GetString(saveKeys.currentZhiDaoKey));
        }
        return enZhiDao.DianJiZhaoPinAnNiu;
    }

    public static void SaveCurrentZhiDao()
    {
        // Advances to the next enum value by number and stores its name, so the guide steps follow
        // the numeric order of enZhiDao.
        currentZhiDao++;
        PlayerPrefs.SetString(saveKeys.currentZhiDaoKey, currentZhiDao.ToString());
        PlayerPrefs.Save();
    }

    public static void SaveYiYuanData()
    {
        // Writes name/value pairs that ReadYiYuanData matches by name, so their order is free.
        // Bools and enums are written through ToString, and no value may contain splitChar.
        string data = "yiYuanName," + GameDatas.yiYuan.yiYuanName + ",yiYuanDengJi," + GameDatas.yiYuan.yiYuanDengJi + ",yiYuanZiJin," + GameDatas.yiYuan.yiYuanZiJin
            + ",createYiYuanDateTimeYear," + GameDatas.yiYuan.createYiYuanDateTimeYear + ",yiYuanCunHuoDay," + GameDatas.yiYuan.yiYuanCunHuoDay + ",daiChuLiShiJian,"
            + GameDatas.yiYuan.daiChuLiShiJian + ",shanLiangDianShu," + GameDatas.yiYuan.shanLiangDianShu + ",isHouQin," + GameDatas.yiYuan.isHouQin + ",isPoChan,"
            + GameDatas.yiYuan.isPoChan;
        if (data == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.yiYuanDataKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.yiYuanDataKey, data);
        }
        PlayerPrefs.Save();
    }

    public static void ReadYiYuanData()
    {
        if (!PlayerPrefs.HasKey(saveKeys.yiYuanDataKey))
        {
            yiYuan = null;
            return;
        }
        yiYuan = new YiYuan();
        string[] datas = PlayerPrefs.GetString(saveKeys.yiYuanDataKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
        // Reads the string as name/value pairs. A name the switch does not know is skipped, and a
        // missing name leaves the YiYuan default.
        for (int i = 0; i < datas.Length; i += 2)
        {
            string key = datas[i];
            string val = datas[i + 1];
            switch (key)
            {
                case "yiYuanName":
                    yiYuan.yiYuanName = val;
                    break;
                case "yiYuanDengJi":
                    yiYuan.yiYuanDengJi = (enYiYuanDengJi)Enum.Parse(typeof(enYiYuanDengJi), val);
                    break;
                case "yiYuanZiJin":
                    yiYuan.yiYuanZiJin = long.Parse(val);
                    break;
                case "createYiYuanDateTimeYear":
                    yiYuan.createYiYuanDateTimeYear = int.Parse(val);
                    break;
                case "yiYuanCunHuoDay":
                    yiYuan.yiYuanCunHuoDay = int.Parse(val);
                    break;
                case "daiChuLiShiJian":
                    yiYuan.daiChuLiShiJian = (enDaiChuLiShiJian)Enum.Parse(typeof(enDaiChuLiShiJian), val);
                    break;
                case "shanLiangDianShu":
                    yiYuan.shanLiangDianShu = int.Parse(val);
                    break;
                case "isHouQin":
                    yiYuan.isHouQin = bool.Parse(val);
                    break;
                case "isPoChan":
                    yiYuan.isPoChan = bool.Parse(val);
                    break;
            }
        }
        // Runs before the event and state reads. ReadYiYuanZhuangTaiData writes into
        // GameDatas.yiYuan, so it has to follow the assignment above.
        yiYuan.GetYiYuanDateTimeNow();

        ReadNextShiJianDateTime();
        ReadYiYuanZhuangTaiData();
    }

    /// <summary>
    /// 保存创建医院存档
    /// </summary>
    /// <param name="cunDangIndex"></param>
    /// <param name="yynm"></param>
    public static void SaveYiYuanName(int cunDangIndex, string yynm)
    {
        // Creates a slot: it switches to the slot, saves a new YiYuan with the given name, writes
        // the first event-line entry, loads or resets tongGuanTongJi, and then credits
        // ChuShiYiYuanZiJin through GameManager tagged as kaiFaZheZiJin. This method does not
        // itself read tongJi, departments or doctors.
        currentCunDangIndex = cunDangIndex;
        saveKeys = new SaveKeys();
        yiYuan = new YiYuan(yynm);
        SaveYiYuanData();

        SaveYiYuanShiJianXian(new YiYuanShiJian());

        ReadTongGuanTongJiData();

        GameManager.gameManagerInsta.DoChangeYiYuanZiJin(ChuShiYiYuanZiJin, enTongGuanTongJiZiJinType.kaiFaZheZiJin);
    }

    public static void SaveTongJi(bool isShangYue)
    {
        // isShangYue selects TongJiMonthKey2 instead of TongJiMonthKey.
        string key = string.Empty;
        if (isShangYue)
        {
            key = saveKeys.TongJiMonthKey2;
        }
        else
        {
            key = saveKeys.TongJiMonthKey;
        }

        string keShiTongJis = string.Empty;

        // Flattens the three nested levels into four fields per entry, the stride ReadTongJi reads
        // back. An empty tongJi_Month deletes the key instead of storing an empty string.
        foreach (var item in tongJi.tongJi_Month)
        {
            foreach (var item1 in item.Value)
            {
                foreach (var item2 in item1.Value)
                {
                    if (keShiTongJis != string.Empty)
                    {
                        keShiTongJis += GameDatas.splitChar;
                    }
                    keShiTongJis += item.Key + GameDatas.splitChar + item1.Key + GameDatas.splitChar + item2.Key + GameDatas.splitChar + item2.Value;

                }
            }
        }

        if (keShiTongJis == string.Empty)
        {
            PlayerPrefs.DeleteKey(key);
        }
        else
        {
            PlayerPrefs.SetString(key, keShiTongJis);
        }
        PlayerPrefs.Save();
    }

    static void ReadTongJi()
    {
        // Pass 0 fills tongJi_ShangYue from TongJiMonthKey2 and pass 1 fills tongJi_Month from
        // TongJiMonthKey. SaveTongJi(true) writes the second of these keys but still serializes
        // tongJi_Month.
        for (int i = 0; i < 2; i++)
        {
            string key = string.Empty;
            Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> tongJi_Month;
            if (i == 0)
            {
                key = saveKeys.TongJiMonthKey2;
                tongJi_Month = tongJi.tongJi_ShangYue;
            }
            else
            {
                key = saveKeys.TongJiMonthKey;
                tongJi_Month = tongJi.tongJi_Month;
            }

            if (!PlayerPrefs.HasKey(key))
            {
                continue;
            }
            string[] keShiTongJis = PlayerPrefs.GetString(key).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
            // Each statistics record has four fields: department, statistic type, disease level, count.
            for (int t = 0; t < keShiTongJis.Length; t += 4)
            {
                int col = 0;
                enKeShi ks = (enKeShi)Enum.Parse(typeof(enKeShi), keShiTongJis[t + col++]);
                enTongJiType tongJiType = (enTongJiType)Enum.Parse(typeof(enTongJiType), keShiTongJis[t + col++]);
                int jiBingDengJi = int.Parse(keShiTongJis[t + col++]);
                int val = int.Parse(keShiTongJis[t + col++]);

                // The nested dictionaries for each department and statistic type must already
                // exist in TongJi, and Add throws if a disease level appears twice.
                tongJi_Month[ks][tongJiType].Add(jiBingDengJi, val);
            }
        }
    }

    /// <summary>
    /// Grows with the cube of the rank's numeric value: a value of 2 gives 10000 × 8 = 80000, and a
    /// value of 10 gives 10,000,000.
    /// </summary>
    public static long GetYiNaoPeiChangJinE()
    {
        return (long)(10000f * Math.Pow((int)GameDatas.yiYuan.yiYuanDengJi, 3));
    }

    static void SaveNextShiJianDateTime()
    {
        // Writes pairs of event type name and DateTime text. An empty dictionary deletes the key,
        // so ReadNextShiJianDateTime then starts empty.
        string nextShiJianDateTimesString = string.Empty;

        foreach (var item in nextShiJianDateTimes)
        {
            if (nextShiJianDateTimesString != string.Empty)
            {
                nextShiJianDateTimesString += splitChar;
            }
            nextShiJianDateTimesString += item.Key + splitChar + item.Value;
        }

        if (nextShiJianDateTimesString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.NextShiJianDateTimeKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.NextShiJianDateTimeKey, nextShiJianDateTimesString);
        }
        PlayerPrefs.Save();
    }

    static void ReadNextShiJianDateTime()
    {
        // The dictionary is always replaced, so events missing from the save are scheduled again
        // lazily by GetNextShiJianDateTime.
        nextShiJianDateTimes = new Dictionary<enShiJianType, DateTime>();
        if (!PlayerPrefs.HasKey(saveKeys.NextShiJianDateTimeKey))
        {
            return;
        }
        string[] shiJianDatas = PlayerPrefs.GetString(saveKeys.NextShiJianDateTimeKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);

        for (int i = 0; i < shiJianDatas.Length; i += 2)
        {
            enShiJianType shiJianType = (enShiJianType)Enum.Parse(typeof(enShiJianType), shiJianDatas[i]);
            DateTime dateTime = DateTime.Parse(shiJianDatas[i + 1]);
            nextShiJianDateTimes.Add(shiJianType, dateTime);
        }
    }

    /// <summary>
    /// Returns DateTime.MaxValue, the latest possible date, when the current rank lies outside the
    /// event's inclusive window. An event with no date yet is rolled by DoShiJia on first request.
    /// If DoShiJia leaves it out, as it does for a KuoJian event without enough shanLiangDianShu,
    /// MaxValue is returned again and the next call retries.
    /// </summary>
    public static DateTime GetNextShiJianDateTime(enShiJianType shiJianType)
    {
        ShiJianData shiJianData = GameDatas.RandomShiJianDatas[shiJianType];

        if (GameDatas.yiYuan.yiYuanDengJi < shiJianData.startYiYuanDengJi || GameDatas.yiYuan.yiYuanDengJi > shiJianData.endYiYuanDengJi)
        {
            return DateTime.MaxValue;
        }

        if (!nextShiJianDateTimes.ContainsKey(shiJianType))
        {
            DoShiJia(shiJianType);
        }

        if (!nextShiJianDateTimes.ContainsKey(shiJianType))
        {
            return DateTime.MaxValue;
        }
        return nextShiJianDateTimes[shiJianType];
    }

    public static void DoShiJia(enShiJianType shiJianType)
    {
        // For the four KuoJian events, a yiYuan.shanLiangDianShu below the threshold in
        // ShiJianShanLiangDianShus removes any scheduled date. KuoJianShengJiKeShi needs 10, for
        // example, so 9 points leave it unscheduled. Otherwise a new date replaces any old one,
        // and both paths save the whole dictionary.
        if (shiJianType == enShiJianType.KuoJianShiJiKeShi
            || shiJianType == enShiJianType.KuoJianShengJiKeShi
            || shiJianType == enShiJianType.KuoJianGuoJiaJiKeShi
            || shiJianType == enShiJianType.KuoJianShiJieJiKeShi)
        {
            if (GameDatas.yiYuan.shanLiangDianShu < ShiJianShanLiangDianShus[shiJianType].shanLiangDianShu)
            {
                nextShiJianDateTimes.Remove(shiJianType);
                SaveNextShiJianDateTime();
                return;
            }
        }

        nextShiJianDateTimes[shiJianType] = RandomShiJianDateTime(shiJianType);
        SaveNextShiJianDateTime();
    }

    /// <summary>
    /// ZuiDuanShiJian events fall a fixed timeSpace days after the current game date. Other events
    /// fall in the next whole period of timeSpace days, counted from the first day of the creation
    /// year.
    /// </summary>
    static DateTime RandomShiJianDateTime(enShiJianType shiJianType)
    {
        ShiJianData shiJianData = GameDatas.RandomShiJianDatas[shiJianType];
        if (shiJianData.timeSpaceType == enShiJianTimeSpaceType.ZuiDuanShiJian)
        {
            return GameDatas.yiYuan.yiYuanDateTimeNow.AddDays(shiJianData.timeSpace);
        }

        // With yiYuanCunHuoDay 100 and timeSpace 30: 100 / 30 = 3 and (3 + 1) × 30 = 120, so the
        // window starts 120 days after the year's first day and ends 29 days later. Integer
        // division keeps the window after the current period even on a boundary day, since day 90
        // also gives 120.
        int minDay = (GameDatas.yiYuan.yiYuanCunHuoDay / shiJianData.timeSpace + 1) * shiJianData.timeSpace;
        // Builds the first day of the creation year from the stored year and the text /01/01.
        DateTime createDateTime = DateTime.Parse(GameDatas.yiYuan.createYiYuanDateTimeYear + "/" + "01/01");

        DateTime startDateTime = createDateTime.AddDays(minDay);
        DateTime endDateTime = startDateTime.AddDays(shiJianData.timeSpace - 1);

        // By construction this is timeSpace - 1, which is 29 for a 30-day period, and
        // CommonDefine.RandomInt picks the offset from 0 up to that bound.
        int intervalDay = (int)(endDateTime - startDateTime).TotalDays;

        int randomDay = CommonDefine.RandomInt(0, intervalDay);

        DateTime nextDate = startDateTime.AddDays(randomDay);
        return nextDate;
    }

    /// <summary>
    /// Each state becomes one lineChar-separated record of name/value pairs, with one canShu pair
    /// per parameter in list order. A null canShuList writes none, and an empty state list deletes
    /// the key.
    /// </summary>
    public static void SaveYiYuanZhuangTaiData()
    {
        string data = string.Empty;
        foreach (var item in GameDatas.yiYuan.yiYuanZhuangTaiList)
        {
            if (data != string.Empty)
            {
                data += lineChar;
            }
            data += "yiYuanZhuangTai," + item.yiYuanZhuangTai + ",shiJianType," + item.shiJianType + ",zhuangTaiStartDateTime," + item.zhuangTaiStartDateTime;
            if (item.canShuList != null)
            {
                foreach (var canShu in item.canShuList)
                {
                    data += ",canShu," + canShu;
                }
            }
        }

        if (data == string.Empty)
        {
            PlayerPrefs.DeleteKey(GameDatas.saveKeys.YiYuanZhuangTaiStartDateTimeKey);
        }
        else
        {
            PlayerPrefs.SetString(GameDatas.saveKeys.YiYuanZhuangTaiStartDateTimeKey, data);
        }
        PlayerPrefs.Save();
    }

    public static void ReadYiYuanZhuangTaiData()
    {
        GameDatas.yiYuan.yiYuanZhuangTaiList = new List<YiYuanZhuangTaiData>();
        if (!PlayerPrefs.HasKey(GameDatas.saveKeys.YiYuanZhuangTaiStartDateTimeKey))
        {
            return;
        }
        // Records are split on lineChar first and their fields on splitChar second, so a canShu
        // value containing a comma would shift the pairs after it.
        string[] datas0 = PlayerPrefs.GetString(GameDatas.saveKeys.YiYuanZhuangTaiStartDateTimeKey).Split(new string[] { lineChar }, StringSplitOptions.None);

        foreach (string item in datas0)
        {
            string[] datas = item.Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
            // A field absent from a record keeps NULL, NULL or DateTime.MinValue, and canShu
            // values keep their stored order.
            enYiYuanZhuangTai eYiYuanZhuangTai = enYiYuanZhuangTai.NULL;
            enShiJianType eShiJianType = enShiJianType.NULL;
            DateTime zhuangTaiStartDateTime = DateTime.MinValue;
            List<string> canshu = new List<string>();
            for (int i = 0; i < datas.Length; i += 2)
            {
                if (datas[i] == "yiYuanZhuangTai")
                {
                    eYiYuanZhuangTai = (enYiYuanZhuangTai)Enum.Parse(typeof(enYiYuanZhuangTai), datas[i + 1]);
                }
                if (datas[i] == "shiJianType")
                {
                    eShiJianType = (enShiJianType)Enum.Parse(typeof(enShiJianType), datas[i + 1]);
                }
                else if (datas[i] == "zhuangTaiStartDateTime")
                {
                    zhuangTaiStartDateTime = DateTime.Parse(datas[i + 1]);
                }
                else if (datas[i] == "canShu")
                {
                    canshu.Add(datas[i + 1]);
                }
            }
            GameDatas.yiYuan.yiYuanZhuangTaiList.Add(new YiYuanZhuangTaiData(eYiYuanZhuangTai, eShiJianType, zhuangTaiStartDateTime, canshu));
        }
    }

    /// <summary>
    /// Xiao gives 4, Zhong 8, Da 20 through BaseGongZuoQiangDu and TeDa 40; any other value adds 0.
    /// </summary>
    public static int GetZiRanZaiHaiAddGongZuoQiangDu(enZiRanZaiHaiJiBie ziRanZaiHaiJiBie)
    {
        switch (ziRanZaiHaiJiBie)
        {
            case enZiRanZaiHaiJiBie.Xiao:
                return 4;
            case enZiRanZaiHaiJiBie.Zhong:
                return 8;
            case enZiRanZaiHaiJiBie.Da:
                return BaseGongZuoQiangDu;
            case enZiRanZaiHaiJiBie.TeDa:
                return 40;
        }
        return 0;
    }

    public static void SaveTongGuanTongJiData()
    {
        string datas = string.Empty;
        // Each public property of TongGuanTongJi is found by reflection and stored as a name/value
        // pair, so a newly added property is saved without changes here.
        foreach (var p in typeof(TongGuanTongJi).GetProperties())
        {
            string propVal = p.GetValue(tongGuanTongJi, null).ToString();

            if (datas != string.Empty)
            {
                datas += GameDatas.splitChar;
            }
            datas += p.Name + GameDatas.splitChar + propVal;
        }

        if (datas == string.Empty)
        {
            PlayerPrefs.DeleteKey(GameDatas.saveKeys.TongGuanTongJiKey);
        }
        else
        {
            PlayerPrefs.SetString(GameDatas.saveKeys.TongGuanTongJiKey, datas);
        }
        PlayerPrefs.Save();
    }

    public static void ReadTongGuanTongJiData()
    {
        // Always starts from a new TongGuanTongJi, so a slot without the key gets the constructor
        // defaults; SaveYiYuanName relies on this to reset the object for a new slot.
        tongGuanTongJi = new TongGuanTongJi();
        if (!PlayerPrefs.HasKey(saveKeys.TongGuanTongJiKey))
        {
            return;
        }
        string[] datas = PlayerPrefs.GetString(saveKeys.TongGuanTongJiKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
        for (int i = 0; i < datas.Length; i += 2)
        {
            string key = datas[i];
            string val = datas[i + 1];

            // The stored text is passed straight to SetValue. This works only for string-typed
            // properties, and every stored name must still match a public property.
            typeof(TongGuanTongJi).GetProperty(key).SetValue(tongGuanTongJi, val, null);
        }
    }

    /// <summary>
    /// A fixed amount per rank, rising from 100000 at YiJiBingDeng to 4000000 at SanJiTeDeng. NULL
    /// or any rank not listed gives 0.
    /// </summary>
    public static int GetKaiFaZheZiJin()
    {
        switch (GameDatas.yiYuan.yiYuanDengJi)
        {
            case enYiYuanDengJi.YiJiBingDeng:
                return 100000;
            case enYiYuanDengJi.YiJiYiDeng:
                return 150000;
            case enYiYuanDengJi.YiJiJiaDeng:
                return 200000;
            case enYiYuanDengJi.ErJiBingDeng:
                return 400000;
            case enYiYuanDengJi.ErJiYiDeng:
                return 500000;
            case enYiYuanDengJi.ErJiJiaDeng:
                return 600000;
            case enYiYuanDengJi.SanJiBingDeng:
                return 1000000;
            case enYiYuanDengJi.SanJiYiDeng:
                return 1500000;
            case enYiYuanDengJi.SanJiJiaDeng:
                return 2000000;
            case enYiYuanDengJi.SanJiTeDeng:
                return 4000000;
        }
        return 0;
    }

    /// <summary>
    /// Counts calls in a row whose liRun is at or above SanJiTeDengLiRun: a call below it deletes
    /// the counter back to 0, and one at or above adds 1. Once the count reaches 3 the method
    /// returns at once, so that result is kept. For example, 12,000,000 and then 11,000,000 give 2,
    /// and 9,000,000 then resets to 0.
    /// </summary>
    public static void CheckSanJiTeDengLiRun(long liRun)
    {
        int chiXuShiJian = GetSanJiTeDengLiRunChiXuShiJian();
        if (chiXuShiJian >= SanJiTeDengLiRunChiXuShiJian)
        {
            return;
        }
        if (liRun < GameDatas.SanJiTeDengLiRun)
        {
            PlayerPrefs.DeleteKey(saveKeys.SanJiTeDengLiRunKey);
        }
        else
        {
            PlayerPrefs.SetInt(saveKeys.SanJiTeDengLiRunKey, GetSanJiTeDengLiRunChiXuShiJian() + 1);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing key reads as 0, which is also the state a reset by CheckSanJiTeDengLiRun leaves.
    /// </summary>
    public static int GetSanJiTeDengLiRunChiXuShiJian()
    {
        if (PlayerPrefs.HasKey(saveKeys.SanJiTeDengLiRunKey))
        {
            return PlayerPrefs.GetInt(saveKeys.SanJiTeDengLiRunKey);
        }
        return 0;
    }

    /// <summary>
    /// Hires the template with id ysId by storing the CopyYiShengData result under that id, so
    /// hiring the same id twice throws in Add. The work start is the current game date, and the
    /// birth date is that date minus renYuanAge years. Only the doctor records are saved here.
    /// </summary>
    public static void AddPlayerYiSheng(int ysId, enZhaoPinType zhaoPinType)
    {
        YiSheng yiSheng = GameDatas.yiShengs[ysId].CopyYiShengData();
        GameDatas.yiYuan.playerYiShengs.Add(ysId, yiSheng);
        KeShi keShi = GameDatas.yiYuan.playerkeShis[yiSheng.ekeShi];
        yiSheng.isZuoZhen = true;
        yiSheng.zhiWuGongZuoStartTime = GameDatas.yiYuan.yiYuanDateTimeNow;
        yiSheng.chuShengShiJian = GameDatas.yiYuan.yiYuanDateTimeNow.AddYears(-yiSheng.renYuanAge);
        yiSheng.isLieTouZhaoPin = zhaoPinType == enZhaoPinType.LieTouZhaoPin;
        yiSheng.RefreshZhiYuLvs();

        SavePlayerYiShengData();
    }

    public static void RemovePlayerYiSheng(YiSheng yiSheng)
    {
        // SaveBingRenDatas rebuilds its data from the remaining doctors, which drops the removed
        // doctor's records from the save.
        GameDatas.yiYuan.playerYiShengs.Remove(yiSheng.ysId);
        SavePlayerYiShengData();

        SaveBingRenDatas();
    }

    public static void SavePlayerYiShengData()
    {
        string data = string.Empty;
        foreach (var item in GameDatas.yiYuan.playerYiShengs)
        {
            if (data != string.Empty)
            {
                data += GameDatas.splitChar;
            }
            // Ten fields per doctor, in the fixed order that ReadPlayerYiShengData reads with
            // stride 10. Adding a field means changing both this order and that stride.
            data += item.Key + GameDatas.splitChar + item.Value.linChuangZhiCheng + GameDatas.splitChar + item.Value.jiaoXueZhiCheng
                + GameDatas.splitChar + item.Value.isZuoZhen + GameDatas.splitChar + item.Value.chuShengShiJian + GameDatas.splitChar
                + item.Value.zhiWuGongZuoStartTime + GameDatas.splitChar + item.Value.isBaoMing + GameDatas.splitChar + item.Value.isLieTouZhaoPin
                + GameDatas.splitChar + item.Value.peiYangStartTime + GameDatas.splitChar + item.Value.peiYangCiShu;
        }
        if (data == string.Empty)
        {
            PlayerPrefs.DeleteKey(GameDatas.saveKeys.playerYiShengDataKey);
        }
        else
        {
            PlayerPrefs.SetString(GameDatas.saveKeys.playerYiShengDataKey, data);
        }
        PlayerPrefs.Save();
    }

    static void ReadPlayerYiShengData()
    {
        GameDatas.yiYuan.playerYiShengs = new Dictionary<int, YiSheng>();
        if (!PlayerPrefs.HasKey(GameDatas.saveKeys.playerYiShengDataKey))
        {
            return;
        }
        string[] datas = PlayerPrefs.GetString(GameDatas.saveKeys.playerYiShengDataKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
        for (int i = 0; i < datas.Length; i += 10)
        {
            int col = 0;
            int ysId = int.Parse(datas[i + col++]);
            // Fields not written below keep what CopyYiShengData returns for the template, and the
            // saved fields overwrite the rest.
            YiSheng yiSheng = GameDatas.yiShengs[ysId].CopyYiShengData();
            yiSheng.linChuangZhiCheng = (enLinChuangZhiCheng)Enum.Parse(typeof(enLinChuangZhiCheng), datas[i + col++]);
            yiSheng.jiaoXueZhiCheng = (enJiaoXueZhiCheng)Enum.Parse(typeof(enJiaoXueZhiCheng), datas[i + col++]);
            yiSheng.isZuoZhen = bool.Parse(datas[i + col++]);
            yiSheng.chuShengShiJian = DateTime.Parse(datas[i + col++]);
            yiSheng.zhiWuGongZuoStartTime = DateTime.Parse(datas[i + col++]);
            yiSheng.isBaoMing = bool.Parse(datas[i + col++]);
            yiSheng.isLieTouZhaoPin = bool.Parse(datas[i + col++]);
            yiSheng.peiYangStartTime = DateTime.Parse(datas[i + col++]);
            yiSheng.peiYangCiShu = int.Parse(datas[i + col++]);
            GameDatas.yiYuan.playerYiShengs.Add(ysId, yiSheng);
        }
        // Patient records are read only after every doctor exists, because ReadBingRenDatas looks
        // each one up by id. InitGongZuoQiangDu runs last, after that data is in place.
        ReadBingRenDatas();
        foreach (var item in GameDatas.yiYuan.playerYiShengs)
        {
            item.Value.InitGongZuoQiangDu();
        }
    }

    public static void PromoteYiShengJiaoXueZhiCheng(YiSheng yiSheng)
    {
        // Moves to the next enJiaoXueZhiCheng value by number, with no upper bound check here, and
        // then saves all doctors.
        yiSheng.jiaoXueZhiCheng++;
        SavePlayerYiShengData();
    }

    public static void SaveBingRenDatas()
    {
        string data = string.Empty;
        foreach (var item in GameDatas.yiYuan.playerYiShengs)
        {
            foreach (var item2 in item.Value.zhiLiaoBingRenDatas)
            {
                if (data != string.Empty)
                {
                    data += GameDatas.splitChar;
                }
                // Three fields per entry, doctor id, level key and count, matching the stride of
                // ReadBingRenDatas.
                data += item.Key + GameDatas.splitChar + item2.Key + GameDatas.splitChar + item2.Value;
            }
        }
        if (data == string.Empty)
        {
            PlayerPrefs.DeleteKey(GameDatas.saveKeys.YiShengBingRenDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(GameDatas.saveKeys.YiShengBingRenDatasKey, data);
        }
        PlayerPrefs.Save();
    }

    public static void ReadBingRenDatas()
    {
        if (!PlayerPrefs.HasKey(GameDatas.saveKeys.YiShengBingRenDatasKey))
        {
            return;
        }
        string[] datas = PlayerPrefs.GetString(GameDatas.saveKeys.YiShengBingRenDatasKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
        for (int i = 0; i < datas.Length; i += 3)
        {
            int col = 0;
            int ysId = int.Parse(datas[i + col++]);
            int bingRenDengJi = int.Parse(datas[i + col++]);
            int zhiLiaoBingRenSuoYouShu = int.Parse(datas[i + col++]);
            // Every stored id must belong to a hired doctor, and each level may appear once per
            // doctor, because the lookup and Add throw otherwise. Entries are added to the
            // existing zhiLiaoBingRenDatas without clearing it.
            GameDatas.yiYuan.playerYiShengs[ysId].zhiLiaoBingRenDatas.Add(bingRenDengJi, zhiLiaoBingRenSuoYouShu);
        }
    }

    public static void SavePlayerKeShiData()
    {
        string data = string.Empty;
        foreach (var item in GameDatas.yiYuan.playerkeShis)
        {
            if (data != string.Empty)
            {
                data += GameDatas.splitChar;
            }
            // Six fields per department, which ReadPlayerKeShiData reads back with stride 6.
            data += item.Key + GameDatas.splitChar + item.Value.keShiDengJi + GameDatas.splitChar + item.Value.keYanDengJi + GameDatas.splitChar
                + item.Value.keShiShengWang + GameDatas.splitChar + item.Value.keYanStartDateTime + GameDatas.splitChar + item.Value.isCeLue;
        }

        if (data == string.Empty)
        {
            PlayerPrefs.DeleteKey(GameDatas.saveKeys.playerKeShiDataKey);
        }
        else
        {
            PlayerPrefs.SetString(GameDatas.saveKeys.playerKeShiDataKey, data);
        }
        PlayerPrefs.Save();
    }

    static void ReadPlayerKeShiData()
    {
        GameDatas.yiYuan.playerkeShis = new Dictionary<enKeShi, KeShi>();
        // Creates a default KeShi for every non-NULL enKeShi first. The dictionary is then
        // complete even without a save, and stored records only overwrite fields of existing
        // entries.
        foreach (enKeShi item in Enum.GetValues(typeof(enKeShi)))
        {
            if (item == enKeShi.NULL)
            {
                continue;
            }
            KeShi k = new KeShi();
            k.eKeShi = item;
            GameDatas.yiYuan.playerkeShis.Add(k.eKeShi, k);
        }
        if (PlayerPrefs.HasKey(GameDatas.saveKeys.playerKeShiDataKey))
        {
            string[] datas = PlayerPrefs.GetString(GameDatas.saveKeys.playerKeShiDataKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None);
            for (int i = 0; i < datas.Length; i += 6)
            {
                int col = 0;
                enKeShi eKeShi = (enKeShi)Enum.Parse(typeof(enKeShi), datas[i + col++]);
                KeShi keShi = GameDatas.yiYuan.playerkeShis[eKeShi];
                keShi.keShiDengJi = (enKeShiDengJi)Enum.Parse(typeof(enKeShiDengJi), datas[i + col++]);
                keShi.keYanDengJi = int.Parse(datas[i + col++]);
                keShi.keShiShengWang = int.Parse(datas[i + col++]);
                keShi.keYanStartDateTime = DateTime.Parse(datas[i + col++]);
                keShi.isCeLue = bool.Parse(datas[i + col++]);
            }
        }
    }

    public static void AddKeShiShengWang(KeShi keShi, int addShengWang)
    {
        // Adds to keShiShengWang and then saves every department, not only this one.
        keShi.keShiShengWang += addShengWang;
        SavePlayerKeShiData();
    }

    /// <summary>
    /// Returns the list for the hospital's rank, or for the rank one value higher when the keShi's
    /// tier exceeds the tier yiYuanDengJiKeShiDengJis gives that rank and the rank value is below
    /// 10. At YiJiJiaDeng, mapped to XianJi, a ShiJi department uses the list of the next rank
    /// value. The list returned is the one held in jiBingDengJiRates, not a new one.
    /// </summary>
    public static List<double> GetJiBingDengJiGaiLvs(KeShi keShi)
    {
        List<double> yiYuanJiBingGaiLvs = new List<double>();

        int yiYuanDengJi = (int)GameDatas.yiYuan.yiYuanDengJi;
        if ((byte)GameDatas.yiYuan.yiYuanDengJi < GameDatas.maxJiBingDengJi && keShi.keShiDengJi > yiYuanDengJiKeShiDengJis[GameDatas.yiYuan.yiYuanDengJi])
        {
            yiYuanDengJi++;
        }

        return jiBingDengJiRates[(enYiYuanDengJi)yiYuanDengJi];
    }

    public static long GetYanFaCeLueHuaFei()
    {
        int val = 0;
        foreach (var item in GameDatas.yiYuan.playerkeShis)
        {
            if (item.Value.isCeLue)
            {
                val++;
            }
        }
        // 200000 plus 200000 for each department already holding isCeLue, so with 2 such
        // departments the cost is 600000.
        return 200000 + val * 200000;
    }

    public static DateTime GetZhaoPinStartDateTime()
    {
        // DateTime.MinValue means no recruitment is running, and ZhaoPinOver deletes only this
        // key.
        if (PlayerPrefs.HasKey(saveKeys.ZhaoPinStartDateTimeKey))
        {
            return DateTime.Parse(PlayerPrefs.GetString(saveKeys.ZhaoPinStartDateTimeKey));
        }
        return DateTime.MinValue;
    }

    public static void SaveZhaoPinStartDateTime(enZhaoPinType zhaoPinType, enKeShi zhaoPinKeShi)
    {
        // Records the start date, type and department of a recruitment together. GetZhaoPinType
        // and GetZhaoPinKeShi read back the last two, which stay stored after ZhaoPinOver.
        PlayerPrefs.SetString(saveKeys.ZhaoPinStartDateTimeKey, yiYuan.yiYuanDateTimeNow.ToString());
        PlayerPrefs.SetString(saveKeys.ZhaoPinTypeKey, zhaoPinType.ToString());
        PlayerPrefs.SetString(saveKeys.ZhaoPinKeShiKey, zhaoPinKeShi.ToString());
        PlayerPrefs.Save();
    }

    public static enKeShi GetZhaoPinKeShi()
    {
        if (PlayerPrefs.HasKey(saveKeys.ZhaoPinKeShiKey))
        {
            return (enKeShi)Enum.Parse(typeof(enKeShi), PlayerPrefs.GetString(saveKeys.ZhaoPinKeShiKey));
        }
        return enKeShi.NULL;
    }

    public static void ZhaoPinOver()
    {
        PlayerPrefs.DeleteKey(saveKeys.ZhaoPinStartDateTimeKey);
        PlayerPrefs.Save();
    }

    public static enZhaoPinType GetZhaoPinType()
    {
        // There is no default here, so ZhaoPinTypeKey must already have been written by
        // SaveZhaoPinStartDateTime.
        return (enZhaoPinType)Enum.Parse(typeof(enZhaoPinType), PlayerPrefs.GetString(saveKeys.ZhaoPinTypeKey));
    }

    /// <summary>
    /// Draws candidates from template doctors not yet hired, optionally limited to one enKeShi,
    /// after the type-specific filters below. Survivors are grouped by department and at most one
    /// is taken per department, so a call with a specific eKeShi returns at most one doctor. The
    /// returned objects are the GameDatas.yiShengs entries themselves, and isLieTouZhaoPin is set
    /// on those entries.
    /// </summary>
    static List<YiSheng> GetMianShiYiShengList(enZhaoPinType zhaoPinType, enKeShi eKeShi)
    {
        List<YiSheng> yiShengs = new List<YiSheng>();
        Dictionary<enKeShi, List<YiSheng>> keShiYiShengs = new Dictionary<enKeShi, List<YiSheng>>();
        foreach (var item in GameDatas.yiShengs)
        {
            if (yiYuan.playerYiShengs.ContainsKey(item.Key))
            {
                continue;
            }
            if (eKeShi != enKeShi.NULL)
            {
                if (item.Value.ekeShi != eKeShi)
                {
                    continue;
                }
            }
            switch (zhaoPinType)
            {
                case enZhaoPinType.SheHuiZhaoPin:
                    // Social recruitment filters by hospital rank. Below ErJiBingDeng it excludes
                    // BenKe or higher education, FuZhuRenYiShi or higher clinical title and FuJiaoShou or
                    // higher teaching title. Up to SanJiBingDeng the teaching limit rises to
                    // JiaoShou, and from there on only the education and clinical limits remain.
                    if (GameDatas.yiYuan.yiYuanDengJi < enYiYuanDengJi.ErJiBingDeng)
                    {
                        if (item.Value.xueLi >= enXueLi.BenKe || item.Value.linChuangZhiCheng >= enLinChuangZhiCheng.FuZhuRenYiShi || item.Value.jiaoXueZhiCheng >= enJiaoXueZhiCheng.FuJiaoShou)
                        {
                            continue;
                        }
                    }
                    else if (GameDatas.yiYuan.yiYuanDengJi < enYiYuanDengJi.SanJiBingDeng)
                    {
                        if (item.Value.xueLi >= enXueLi.BenKe || item.Value.linChuangZhiCheng >= enLinChuangZhiCheng.FuZhuRenYiShi || item.Value.jiaoXueZhiCheng >= enJiaoXueZhiCheng.JiaoShou)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (item.Value.xueLi >= enXueLi.BenKe || item.Value.linChuangZhiCheng >= enLinChuangZhiCheng.FuZhuRenYiShi)
                        {
                            continue;
                        }
                    }

                    // Beyond the hard limits, ZhuZhiYiShi candidates are thinned at the two lowest
                    // ranks, skipped when RandomHit(0.8f) or RandomHit(0.5f) hits. From
                    // ErJiBingDeng on, any doctor below FuJiaoShou is skipped when RandomHit(0.8f)
                    // hits.
                    if (item.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuZhiYiShi)
                    {
                        if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.YiJiBingDeng && CommonDefine.RandomHit(0.8f))
                        {
                            continue;
                        }
                        if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.YiJiYiDeng && CommonDefine.RandomHit(0.5f))
                        {
                            continue;
                        }
                    }
                    if (GameDatas.yiYuan.yiYuanDengJi >= enYiYuanDengJi.ErJiBingDeng && item.Value.jiaoXueZhiCheng < enJiaoXueZhiCheng.FuJiaoShou)
                    {
                        if (CommonDefine.RandomHit(0.8f))
                        {
                            continue;
                        }
                    }

                    item.Value.isLieTouZhaoPin = false;
                    break;
                case enZhaoPinType.XiaoYuanZhaoPin:
                    // Below ErJiBingDeng, XiaoYuanZhaoPin keeps enXueLi from DaZhuan up to below
                    // ShuoShi and excludes FuJiaoShou or higher and FuZhuRenYiShi or higher. At
                    // ErJi ranks the education floor stays, the teaching limit rises to below
                    // JiaoShou and the clinical limit to below ZhuRenYiShi. From SanJiBingDeng on,
                    // only BenKe candidates are thinned, skipped when RandomHit(0.5f) hits.
                    if (GameDatas.yiYuan.yiYuanDengJi < enYiYuanDengJi.ErJiBingDeng)
                    {
                        if (item.Value.xueLi < enXueLi.DaZhuan)
                        {
                            continue;
                        }
                        if (item.Value.xueLi >= enXueLi.ShuoShi || item.Value.jiaoXueZhiCheng >= enJiaoXueZhiCheng.FuJiaoShou || item.Value.linChuangZhiCheng >= enLinChuangZhiCheng.FuZhuRenYiShi)
                        {
                            continue;
                        }
                    }
                    else if (GameDatas.yiYuan.yiYuanDengJi < enYiYuanDengJi.SanJiBingDeng)
                    {
                        if (item.Value.xueLi < enXueLi.DaZhuan)
                        {
                            continue;
                        }
                        if (item.Value.jiaoXueZhiCheng >= enJiaoXueZhiCheng.JiaoShou || item.Value.linChuangZhiCheng >= enLinChuangZhiCheng.ZhuRenYiShi)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (item.Value.xueLi == enXueLi.BenKe && CommonDefine.RandomHit(0.5f))
                        {
                            continue;
                        }
                    }
                    item.Value.isLieTouZhaoPin = false;
                    break;
                case enZhaoPinType.LieTouZhaoPin:
                    // LieTouZhaoPin never offers titles below ZhuZhiYiShi. Below ErJiBingDeng it
                    // also stops at ZhuZhiYiShi, so only that title remains there.
                    if (item.Value.linChuangZhiCheng < enLinChuangZhiCheng.ZhuZhiYiShi)
                    {
                        continue;
                    }
                    if (GameDatas.yiYuan.yiYuanDengJi < enYiYuanDengJi.ErJiBingDeng)
                    {
                        if (item.Value.linChuangZhiCheng >= enLinChuangZhiCheng.FuZhuRenYiShi)
                        {
                            continue;
                        }
                    }
                    else if (GameDatas.yiYuan.yiYuanDengJi < enYiYuanDengJi.SanJiBingDeng)
                    {
                        if (item.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuZhiYiShi)
                        {
                            // The skip chance rises with the hospital's rank: 0, 1/3 and 2/3 for
                            // ErJiBingDeng, ErJiYiDeng and ErJiJiaDeng.
                            float rate = ((int)GameDatas.yiYuan.yiYuanDengJi - (int)enYiYuanDengJi.ErJiBingDeng) / 3f;
                            if (CommonDefine.RandomHit(rate))
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        if (item.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuZhiYiShi)
                        {
                            // At SanJi ranks and above, a ZhuZhiYiShi is skipped two times in
                            // three, so most headhunted candidates hold FuZhuRenYiShi or ZhuRenYiShi.
                            float rate = 2 / 3f;
                            if (CommonDefine.RandomHit(rate))
                            {
                                continue;
                            }
                        }
                    }
                    item.Value.isLieTouZhaoPin = true;
                    break;
            }

            if (keShiYiShengs.ContainsKey(item.Value.ekeShi))
            {
                keShiYiShengs[item.Value.ekeShi].Add(item.Value);
            }
            else
            {
                keShiYiShengs.Add(item.Value.ekeShi, new List<YiSheng>() { item.Value });
            }
        }
        List<enKeShi> keShis = new List<enKeShi>();
        foreach (var item in keShiYiShengs)
        {
            keShis.Add(item.Key);
        }

        // The count comes from zhaoPinTypeDatas. While the guide step is XuanZeMianShi it becomes
        // the number of enKeShi values minus NULL, enough for one candidate per department.
        int mianShiYiShengRenShu = GameDatas.zhaoPinTypeDatas[zhaoPinType].mianShiRenShu;
        if (GameDatas.currentZhiDao == enZhiDao.XuanZeMianShi)
        {
            mianShiYiShengRenShu = (Enum.GetValues(typeof(enKeShi)).Length - 1);
        }
        // Each pass picks a random department among those left and a random doctor in it, then
        // removes that department from both collections so they stay in step. The loop ends early
        // when departments run out, so fewer candidates than requested is a normal result.
        while (yiShengs.Count < mianShiYiShengRenShu)
        {
            if (keShiYiShengs.Count == 0)
            {
                break;
            }

            enKeShi keShi = keShis[CommonDefine.RandomInt(0, keShis.Count - 1)];
            int yiShengIndex = CommonDefine.RandomInt(0, keShiYiShengs[keShi].Count - 1);
            yiShengs.Add(keShiYiShengs[keShi][yiShengIndex]);
            keShiYiShengs.Remove(keShi);
            keShis.Remove(keShi);
        }

        return yiShengs;
    }

    public static void DoAddMianShiYiShengList(enZhaoPinType zhaoPinType, enKeShi eKeShi)
    {
        // Appends the newly drawn candidates after the ones already saved, then rewrites the whole
        // id list.
        List<YiSheng> addList = GetMianShiYiShengList(zhaoPinType, eKeShi);
        List<YiSheng> yiShengs = GetCurrentMianShiYiShengList();

        yiShengs.AddRange(addList);

        string mianShiYiShengIdList = string.Empty;
        foreach (var item in yiShengs)
        {
            if (mianShiYiShengIdList != string.Empty)
            {
                mianShiYiShengIdList += splitChar;
            }
            mianShiYiShengIdList += item.ysId;
        }

        // A round that finds nobody leaves no list, as DoRemoveMianShiYiSheng does.
        if (mianShiYiShengIdList == string.Empty)
        {
            ClearCurrentMianShiYiShengList();
            return;
        }
        PlayerPrefs.SetString(saveKeys.CurrentMianShiYiShengIdListKey, mianShiYiShengIdList);
        PlayerPrefs.Save();
    }

    public static List<YiSheng> GetCurrentMianShiYiShengList()
    {
        // Rebuilds the list from the stored ids by looking up the template doctors, and sets
        // isLieTouZhaoPin on each from the stored recruitment type. An id missing from yiShengs
        // throws.
        List<YiSheng> yiShengs = new List<YiSheng>();

        if (PlayerPrefs.HasKey(saveKeys.CurrentMianShiYiShengIdListKey))
        {
            string[] yiShengIds = PlayerPrefs.GetString(saveKeys.CurrentMianShiYiShengIdListKey).Split(new string[] { splitChar }, StringSplitOptions.None);
            for (int i = 0; i < yiShengIds.Length; i++)
            {
                YiSheng yiSheng = GameDatas.yiShengs[int.Parse(yiShengIds[i])];
                yiSheng.isLieTouZhaoPin = GetZhaoPinType() == enZhaoPinType.LieTouZhaoPin;
                yiShengs.Add(yiSheng);
            }
        }

        return yiShengs;
    }

    public static void ClearCurrentMianShiYiShengList()
    {
        PlayerPrefs.DeleteKey(saveKeys.CurrentMianShiYiShengIdListKey);
        PlayerPrefs.Save();
    }

    public static void DoRemoveMianShiYiSheng(YiSheng xieJueYiSheng)
    {
        List<YiSheng> yiShengs = GetCurrentMianShiYiShengList();
        // Removes the first entry equal to xieJueYiSheng. The list holds GameDatas.yiShengs
        // objects, so passing one of those objects matches it, and an emptied list deletes the
        // key.
        yiShengs.Remove(xieJueYiSheng);

        string mianShiYiShengIdList = string.Empty;
        foreach (var item in yiShengs)
        {
            if (mianShiYiShengIdList != string.Empty)
            {
                mianShiYiShengIdList += splitChar;
            }
            mianShiYiShengIdList += item.ysId;
        }

        if (mianShiYiShengIdList == string.Empty)
        {
            ClearCurrentMianShiYiShengList();
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.CurrentMianShiYiShengIdListKey, mianShiYiShengIdList);
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Keeps one department,count pair per department. The stored pairs are rewritten in order with
    /// ks's count raised by one, so 2 becomes 3, and a department not yet stored is appended with
    /// 1.
    /// </summary>
    public static void AddKeShiJiaoXueShiBaiCiShu(enKeShi ks)
    {
        string datas = string.Empty;

        bool tianJiaSuccessed = false;
        if (PlayerPrefs.HasKey(saveKeys.KeShiJiaoXueShiBaiCiShuKey))
        {
            List<string> keShiCiShus = new List<string>(PlayerPrefs.GetString(saveKeys.KeShiJiaoXueShiBaiCiShuKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None));
            for (int i = 0; i < keShiCiShus.Count; i += 2)
            {
                enKeShi ks2 = (enKeShi)Enum.Parse(typeof(enKeShi), keShiCiShus[i]);
                int shiBaiCiShu = int.Parse(keShiCiShus[i + 1]);
                if (ks == ks2)
                {
                    tianJiaSuccessed = true;
                    shiBaiCiShu++;
                }
                if (datas != string.Empty)
                {
                    datas += GameDatas.splitChar;
                }
                datas += ks2 + GameDatas.splitChar + shiBaiCiShu;
            }
        }
        if (!tianJiaSuccessed)
        {
            if (datas != string.Empty)
            {
                datas += GameDatas.splitChar;
            }
            datas += ks + GameDatas.splitChar + 1;
        }
        if (datas == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.KeShiJiaoXueShiBaiCiShuKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.KeShiJiaoXueShiBaiCiShuKey, datas);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the stored count for ks, or 0 when the key or the pair is absent.
    /// </summary>
    public static int GetKeShiJiaoXueShiBaiCiShu(enKeShi ks)
    {
        if (!PlayerPrefs.HasKey(saveKeys.KeShiJiaoXueShiBaiCiShuKey))
        {
            return 0;
        }
        List<string> keShiCiShus = new List<string>(PlayerPrefs.GetString(saveKeys.KeShiJiaoXueShiBaiCiShuKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None));
        for (int i = 0; i < keShiCiShus.Count; i += 2)
        {
            enKeShi ks2 = (enKeShi)Enum.Parse(typeof(enKeShi), keShiCiShus[i]);
            int shiBaiCiShu = int.Parse(keShiCiShus[i + 1]);
            if (ks == ks2)
            {
                return shiBaiCiShu;
            }
        }
        return 0;
    }

    /// <summary>
    /// Rewrites the pairs without ks and deletes the key when none remain, after which
    /// GetKeShiJiaoXueShiBaiCiShu returns 0 for every department.
    /// </summary>
    public static void ClearKeShiJiaoXueShiBaiCiShu(enKeShi ks)
    {
        if (!PlayerPrefs.HasKey(saveKeys.KeShiJiaoXueShiBaiCiShuKey))
        {
            return;
        }
        string datas = string.Empty;
        List<string> keShiCiShus = new List<string>(PlayerPrefs.GetString(saveKeys.KeShiJiaoXueShiBaiCiShuKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None));
        for (int i = 0; i < keShiCiShus.Count; i += 2)
        {
            enKeShi ks2 = (enKeShi)Enum.Parse(typeof(enKeShi), keShiCiShus[i]);
            int shiBaiCiShu = int.Parse(keShiCiShus[i + 1]);
            if (ks == ks2)
            {
                continue;
            }
            if (datas != string.Empty)
            {
                datas += GameDatas.splitChar;
            }
            datas += ks2 + GameDatas.splitChar + shiBaiCiShu;
        }

        if (datas == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.KeShiJiaoXueShiBaiCiShuKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.KeShiJiaoXueShiBaiCiShuKey, datas);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Uses the same pair format and counting as AddKeShiJiaoXueShiBaiCiShu, kept under
    /// JiaoShouJiaoXueCiShuKey.
    /// </summary>
    public static void AddJiaoShouJiaoXueCiShu(enKeShi ks)
    {
        string datas = string.Empty;

        bool tianJiaSuccessed = false;
        if (PlayerPrefs.HasKey(saveKeys.JiaoShouJiaoXueCiShuKey))
        {
            List<string> keShiCiShus = new List<string>(PlayerPrefs.GetString(saveKeys.JiaoShouJiaoXueCiShuKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None));
            for (int i = 0; i < keShiCiShus.Count; i += 2)
            {
                enKeShi ks2 = (enKeShi)Enum.Parse(typeof(enKeShi), keShiCiShus[i]);
                int jiaoXueCiShu = int.Parse(keShiCiShus[i + 1]);
                if (ks == ks2)
                {
                    tianJiaSuccessed = true;
                    jiaoXueCiShu++;
                }
                if (datas != string.Empty)
                {
                    datas += GameDatas.splitChar;
                }
                datas += ks2 + GameDatas.splitChar + jiaoXueCiShu;
            }
        }
        if (!tianJiaSuccessed)
        {
            if (datas != string.Empty)
            {
                datas += GameDatas.splitChar;
            }
            datas += ks + GameDatas.splitChar + 1;
        }
        if (datas == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.JiaoShouJiaoXueCiShuKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.JiaoShouJiaoXueCiShuKey, datas);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 when the key or the ks pair is missing.
    /// </summary>
    public static int GetJiaoShouJiaoXueCiShu(enKeShi ks)
    {
        if (!PlayerPrefs.HasKey(saveKeys.JiaoShouJiaoXueCiShuKey))
        {
            return 0;
        }
        List<string> keShiCiShus = new List<string>(PlayerPrefs.GetString(saveKeys.JiaoShouJiaoXueCiShuKey).Split(new string[] { GameDatas.splitChar }, StringSplitOptions.None));
        for (int i = 0; i < keShiCiShus.Count; i += 2)
        {
            enKeShi ks2 = (enKeShi)Enum.Parse(typeof(enKeShi), keShiCiShus[i]);
            int jiaoXueCiShu = int.Parse(keShiCiShus[i + 1]);
            if (ks == ks2)
            {
                return jiaoXueCiShu;
            }
        }
        return 0;
    }

    /// <summary>
    /// An inverted flag: sound is on while SoundKey is absent. SaveSound(false) creates the key
    /// with an empty value, since only its presence is read.
    /// </summary>
    public static bool IsOpenSound()
    {
        return !PlayerPrefs.HasKey(SoundKey);
    }

    public static void SaveSound(bool isOpenSound)
    {
        if (isOpenSound)
        {
            PlayerPrefs.DeleteKey(SoundKey);
        }
        else
        {
            PlayerPrefs.SetString(SoundKey, string.Empty);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// JiaSu is on while JiaSuKey exists, and the stored value is never read.
    /// </summary>
    public static bool IsJiaSu()
    {
        return PlayerPrefs.HasKey(JiaSuKey);
    }

    public static void SaveJiaSu(bool isJiaSu)
    {
        if (isJiaSu)
        {
            PlayerPrefs.SetString(JiaSuKey, string.Empty);
        }
        else
        {
            PlayerPrefs.DeleteKey(JiaSuKey);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The code is created once with CommonDefine.RandomInt(100000, 999999) and saved, so later
    /// calls return the same text. Being stored under a constant key, it is shared by all slots.
    /// </summary>
    public static string GetRemoveAdSuiJiMa()
    {
        if (!PlayerPrefs.HasKey(RemoveAdSuiJiMaKey))
        {
            PlayerPrefs.SetInt(RemoveAdSuiJiMaKey, CommonDefine.RandomInt(100000, 999999));
            PlayerPrefs.Save();
        }

        return PlayerPrefs.GetInt(RemoveAdSuiJiMaKey).ToString();
    }

    /// <summary>
    /// Uses the same scheme as GetRemoveAdSuiJiMa under its own key, so the two codes are drawn
    /// independently.
    /// </summary>
    public static string GetJiaSuSuiJiMa()
    {
        if (!PlayerPrefs.HasKey(JiaSuSuiJiMaKey))
        {
            PlayerPrefs.SetInt(JiaSuSuiJiMaKey, CommonDefine.RandomInt(100000, 999999));
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetInt(JiaSuSuiJiMaKey).ToString();
    }
}
