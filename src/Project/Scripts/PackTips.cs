/*
 * Fills the attached Text with a tip each time the object is enabled. Player packs step through a
 * stored state counter: state 1 gives a fixed line, state 2 a random line from the second list,
 * and any other state a random line from the third list. Each enable then advances the counter.
 * Equip packs always get a random equip line, and other pack types leave the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackTips : MonoBehaviour 
{
    private Text tips;

    public PackType packType;

    private string[] playerTexts2 = 
    {
        "怎么还不带小伙伴回家呀",
        "是新的小伙伴！",
    };

    private string[] playerTexts3 =
    {
        "要不要在一起啊",
        "带我出去玩吧！",
        "苍茫的天涯是我对你的爱",
        "我们应该很搭哦",
    };

    private string[] equipTexts = 
    {
        "感觉超级适合你哟",
        "这件好棒棒",
        "我喜欢这件，快买吧!",
        "这件超酷！",
    };

    private void Awake()
    {
        tips = GetComponent<Text>();
    }

    private void OnEnable()
    {
        if (packType == PackType.PackTypePlayer)
        {
            if (PreferencesManager.packPlayerState == 1)
            {
                tips.text = "自带复活技能，可以帮助过关";
            } 
            else if (PreferencesManager.packPlayerState == 2)
            {
                // The integer Random.Range excludes its upper bound, so the index always falls
                // inside the array.
                tips.text = playerTexts2[Random.Range(0, playerTexts2.Length)];
            }
            else
            {
                tips.text = playerTexts3[Random.Range(0, playerTexts3.Length)];
            }

            // The counter advances after each player-pack showing, so successive openings move
            // from 1 to 2 and then stay in the third list.
            PreferencesManager.packPlayerState++;
        }
        else if(packType == PackType.PackTypeEquip)
        {
            tips.text = equipTexts[Random.Range(0, equipTexts.Length)];
        }
    }
}
