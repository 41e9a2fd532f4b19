/*
 * Reskins the player from the chosen player type and the equipped decorate, hat and foot items,
 * and with ExecuteInEditMode it does this in the editor too. Each LateUpdate loads sprite sets
 * from Resources by folder path and falls back to the Normal or None folders when a set is empty.
 * It merges the sets into one array and gives each child SpriteRenderer, or else each child Image,
 * the merged sprite that has the same name. The static title and description arrays pair item
 * names with their texts by index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[ExecuteInEditMode]
public class PlayerDress : MonoBehaviour
{
    public GameObject hair1;
    public GameObject hair2;

    /// <summary>
    /// These are static, so every PlayerDress instance shares them; they take their values from
    /// PreferencesManager and are read again in Start.
    /// </summary>
    public static Decorate decorate = PreferencesManager.dressDecorate;
    public static Hat hat = PreferencesManager.dressHat;
    public static Foot foot = PreferencesManager.dressFoot;

    /// <summary>
    /// The array has the same length as decorateDescription, and entry i of one pairs with entry i
    /// of the other; the first entry is empty. footTitle and hatTitle pair the same way with their
    /// description arrays.
    /// </summary>
    public static string[] decorateTitle = new string[]{ string.Empty
    , "四翼羽毛翅膀"
    , "炼金术士背包"
    , "白色领结"
    , "粉红领结"
    , "黄金面具"
    , "恶龙之翅"
    , "俱乐部标志"
    , "天使光翼"
    , "金边眼镜"
    , "镭射眼罩"
    , "游泳圈"
    , "闪亮勋章"
    , "金边呼吸器" };
    public static string[] decorateDescription = new string[]{ string.Empty
    , "只有上级天使才能拥有的四翼 跳跃+1"
    , "装满了装备，宝石与药剂 复活-20%"
    , "南美风的白色领结，适合正式场合"
    , "粉色的可爱小领结"
    , "纯金面具下蕴藏着神秘的力量 复活-10%"
    , "恶龙的翅膀，带有强大的魔力 体力+3"
    , "很多人会这样用油料涂在脸上"
    , "我好像在哪见过类似的 体力+3"
    , "文雅，古典，气质"
    , "科幻酷炫的装饰似乎真的可以发射激光"
    , "黄鸭子造型的游泳圈"
    , "代表着巨大的荣誉"
    , "装饰着华丽金边的呼吸器 货币+10%"};

    public static string[] footTitle = new string[]{ string.Empty
    , "带翅膀的鞋子"
    , "盔甲鞋子"
    , "华丽金靴"};
    public static string[] footDescription = new string[]{ string.Empty
    , "借着翅膀，你能跳的更远 跳跃+1"
    , "能够全方位的保护你的脚"
    , "用黄金制成的华丽鞋子"};

    public static string[] hatTitle = new string[]{ string.Empty
    , "黄金桂叶冠"
    , "羽毛三角帽"
    , "宝石金冠"
    , "龙样头盔"
    , "华丽羽毛尾"
    , "羽毛将军帽"
    , "天使光环"
    , "圆边礼帽"};
    public static string[] hatDescription = new string[]{ string.Empty
    , "象征财富与地位"
    , "据说一些名人曾经带过这种帽子"
    , "华丽的王冠，上面镶着宝石 货币+5%"
    , "模仿恶龙脑袋造型的头盔"
    , "由很多羽毛组成，大酋长总戴着这个"
    , "将军们喜爱的款式，有巨大的红羽 体力+2"
    , "是那种天使脑袋上都会有的小装饰 货币+5%"
    , "文雅，古典，气质"};
    
    void Start()
    {
        decorate = PreferencesManager.dressDecorate;
        hat = PreferencesManager.dressHat;
        foot = PreferencesManager.dressFoot;
    }

    void LateUpdate()
    {
        PlayerType type = PreferencesManager.playerType;
        // Hair is shown only for the Normal type and only when the Robin hat is not worn.
        hair1.SetActive(type == PlayerType.Normal && hat != Hat.Robin);
        hair2.SetActive(type == PlayerType.Normal && hat != Hat.Robin);
        Sprite[] sBody = Resources.LoadAll<Sprite>("Player/Body/" + type);
        Sprite[] sEye = Resources.LoadAll<Sprite>("Player/Eye/" + type);
        Sprite[] sEar = Resources.LoadAll<Sprite>("Player/Ear/" + type);
        Sprite[] sDeath = Resources.LoadAll<Sprite>("Player/Death/" + type);
        // A type with no eye or ear sprites of its own reuses the Normal set; the body and death
        // sets have no fallback.
        if (sEye == null || sEye.Length <= 0)
        {
            sEye = Resources.LoadAll<Sprite>("Player/Eye/" + PlayerType.Normal);
        } 
        if (sEar == null || sEar.Length <= 0)
        {
            sEar = Resources.LoadAll<Sprite>("Player/Ear/" + PlayerType.Normal);
        } 
        Sprite[] sHeadFront = Resources.LoadAll<Sprite>("Equip/Decorate/" + decorate + "/Front/");
        Sprite[] sHeadBack = Resources.LoadAll<Sprite>("Equip/Decorate/" + decorate + "/Back/");
        Sprite[] sHat = Resources.LoadAll<Sprite>("Equip/Hat/" + hat);
        Sprite[] sFoot;
        // Without equipped shoes, the bare feet of the current player type are used.
        if (foot == Foot.None)
        {
            sFoot = Resources.LoadAll<Sprite>("Player/Foot/" + type);
        }
        else
        {
            sFoot = Resources.LoadAll<Sprite>("Equip/Foot/" + foot);
        }
        // A decorate with no sprites in its Front or Back folder falls back to the None decorate
        // folder.
        if (sHeadFront == null || sHeadFront.Length <= 0)
        {
            sHeadFront = Resources.LoadAll<Sprite>("Equip/Decorate/" + Decorate.None + "/Front/");
        }
        if (sHeadBack == null || sHeadBack.Length <= 0)
        {
            sHeadBack = Resources.LoadAll<Sprite>("Equip/Decorate/" + Decorate.None + "/Back/");
        }
        
        // Joins the sets in this order: body, eye, ear, death, head front, head back, hat, foot.
        // Each offset is the sum of the lengths before it; with 5 body, 2 eye and 2 ear sprites,
        // for example, death starts at index 9. FindSprite takes the first match, so an earlier
        // set wins when names collide.
        Sprite[] sprites = new Sprite[sBody.Length + sEye.Length + sEar.Length + sDeath.Length + sHeadFront.Length + sHeadBack.Length + sHat.Length + sFoot.Length];
        sBody.CopyTo(sprites, 0);
        sEye.CopyTo(sprites, sBody.Length);
        sEar.CopyTo(sprites, sBody.Length + sEye.Length);
        sDeath.CopyTo(sprites, sBody.Length + sEye.Length + sEar.Length);
        sHeadFront.CopyTo(sprites, sBody.Length + sEye.Length + sEar.Length + sDeath.Length);
        sHeadBack.CopyTo(sprites, sBody.Length + sEye.Length + sEar.Length + sDeath.Length + sHeadFront.Length);
        sHat.CopyTo(sprites, sBody.Length + sEye.Length + sEar.Length + sDeath.Length + sHeadFront.Length + sHeadBack.Length);
        sFoot.CopyTo(sprites, sBody.Length + sEye.Length + sEar.Length + sDeath.Length + sHeadFront.Length + sHeadBack.Length + sHat.Length);
        UpdateSprites(sprites);
    }

    /// <summary>
    /// Sprites are swapped by name rather than by slot. Images are touched only when there are no
    /// SpriteRenderers, and each one is resized to its new sprite's native size.
    /// </summary>
    private void UpdateSprites(Sprite[] sprites)
    {
        SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();
        Image[] images = GetComponentsInChildren<Image>();
        if (srs.Length > 0)
        {
            foreach (SpriteRenderer sr in srs)
            {
                // Renderers with no sprite have no name to match and are skipped; when no match is
                // found, the current sprite stays.
                if (sr.sprite)
                {
                    Sprite sprite = FindSprite(sprites, sr.sprite.name);
                    if (sprite)
                    {
                        sr.sprite = sprite;
                    }
                }
            }
        }
        else if (images.Length > 0)
        {
            foreach (Image i in images)
            {
                if (i.sprite)
                {
                    Sprite sprite = FindSprite(sprites, i.sprite.name);
                    if (sprite)
                    {
                        i.sprite = sprite;
                        i.SetNativeSize();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks for an exact name match first. Failing that, for a name containing an underscore, it
    /// replaces only the last character with 0 and tries again, so Hat_3 becomes Hat_0 and Hat_12
    /// becomes Hat_10. It returns null if both lookups fail.
    /// </summary>
    private Sprite FindSprite(Sprite[] sprites, string name)
    {
        Sprite sprite = Array.Find(sprites, (Sprite item) => 
        {
            return item.name == name;
        });
        if (!sprite && name.Contains("_"))
        {
            name = name.Substring(0, name.Length - 1) + "0";
            sprite = Array.Find(sprites, (Sprite item) => 
            {
                return item.name == name;
            });
        }
        return sprite;
    }
}
