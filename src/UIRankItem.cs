/*
 * Fills one leaderboard row. Awake caches the row's child widgets by name, and InitItem sets the
 * rank badge, player name, score label and a highlight background. Ranks 1 to 3 get dedicated
 * sprites and no visible number; later ranks set the trophy sprite name and show a bold number.
 * Type 3 rows get a percent sign. A rankValue of 0 or less only hides the background.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 排行榜单条记录属性组织
/// </summary>
public class UIRankItem : MonoBehaviour
{
    UISprite rankSp;
    UILabel lblRank;
    UISprite headImg;
    UITexture headTexture;
    UILabel lblPlayerName;
    UILabel lblScore;
    UILabel lblScoreName;
    GameObject bg;
    int icon=0;
    string iconUrl;
    bool isNeedLoadHead;

    string typeName = "等级 ：";


    void Awake()
    {
        rankSp = GameUtility.FindDeepChild<UISprite>(gameObject, "RankSp");
        lblRank = GameUtility.FindDeepChild<UILabel>(gameObject, "lblRank");
        headImg = GameUtility.FindDeepChild<UISprite>(gameObject, "HeadImg");
        headTexture = GameUtility.FindDeepChild<UITexture>(gameObject, "HeadTexture");
        lblPlayerName = GameUtility.FindDeepChild<UILabel>(gameObject, "PlayerName");
        lblScore = GameUtility.FindDeepChild<UILabel>(gameObject, "Score");
        lblScoreName = GameUtility.FindDeepChild<UILabel>(gameObject, "ScoreName");
        bg = GameUtility.FindDeepChild(gameObject, "BG").gameObject;
    }

    public void InitItem(int rankValue, string playerName, int scoreValue, QuerryType querryType, int rankNumber=0,string _iconUrl="valnonia")
    {
        // The background is hidden at the start of every call, so a reused row loses an earlier
        // highlight; it reappears only when rankNumber is non-zero.
        bg.SetActive(false);
        icon = rankNumber;
        iconUrl = _iconUrl;
        if (rankValue > 0)
        {
            // For ranks 1 to 3 the number is written and then hidden, leaving the medal sprite set
            // below as the only marker; [b] is the label's bold markup.
            if (rankValue<=3)
            {
                rankSp.spriteName = "icon_trophy";
                lblRank.gameObject.SetActive(true);
                lblRank.text = "[b]"+rankValue.ToString();
                lblRank.gameObject.SetActive(false);
            }
            else
            {
                rankSp.spriteName = "icon_trophy";
                lblRank.gameObject.SetActive(true);
                lblRank.text = "[b]" + rankValue.ToString();
            }

            // These override the trophy sprite name chosen above; for example, rankValue 2 ends
            // with "dierming" and its sprite object active.
            if (rankValue == 1)
            {
                rankSp.gameObject.SetActive(true);
                rankSp.spriteName = "diyiming";
            }
            else if (rankValue == 2)
            {
                rankSp.gameObject.SetActive(true);
                rankSp.spriteName = "dierming";
            }
            else if (rankValue == 3)
            {
                rankSp.gameObject.SetActive(true);
                rankSp.spriteName = "disanming";
            }
            if (rankNumber != 0)
            {
                bg.SetActive(true);
            }
           

            // Unknown type codes fall back to the grade caption; typeName keeps the last caption
            // chosen between calls.
            switch (querryType.type)
            {
                case 0:
                    typeName = "等级 ：";
                    break;
                case 1:
                    typeName = "金币 ：";
                    break;
                case 2:
                    typeName = "获胜次数 ：";
                    break;
                case 3:
                    typeName = "胜率 ：";
                    break;
                case 4:
                    typeName = "对战次数 ：";
                    break;
                default:
                    typeName = "等级 ：";
                    break;
            }
            lblPlayerName.text = playerName;
            lblScoreName.text = typeName;
            // Type 3 scores get a trailing percent sign, so 57 becomes "57%".
            if (querryType.type == 3)
            {
                lblScore.text = scoreValue.ToString() + "%";
            }
            else
            {
                lblScore.text = scoreValue.ToString();
            }
        }
    }
}
