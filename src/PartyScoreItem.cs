/*
 * One score bar in the results popup: Awake reads its category's score from PartyData, and
 * PlayScore animates it up from zero after DelayTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyScoreItem : MonoBehaviour 
{
    [SerializeField]
    private PartyScoreCategory m_Category;
    [SerializeField]
    private Image m_Preogress;
    [SerializeField]
    private Text m_ScoreText;

    private int m_Score;
    private int m_MaxScore = 100;

    [SerializeField]
    private float DelayTime;

    void Awake()
    {
        m_Preogress.fillAmount = 0;
        m_ScoreText.text = "0";
        m_Score = PartyData.Instance.GetCategoryScore(m_Category);
    }

    public void PlayScore()
    {
        // With a maximum of 100, a score of 70 gives percent 0.7, and the bar fills to 70% over
        // 0.7 s.
        float percent = (float)m_Score / m_MaxScore;
        float ScoreTime = percent * 1;
        // The text rounds the tweened value up and clamps it to the real score, so it ends exactly
        // at m_Score.
        LeanTween.value(gameObject,
                        (float value) => { m_Preogress.fillAmount = value; m_ScoreText.text = Mathf.Clamp(Mathf.CeilToInt(value * m_MaxScore), 0, m_Score).ToString(); },
                        0,
                        percent,
                        ScoreTime).setDelay(DelayTime);
    }
}
