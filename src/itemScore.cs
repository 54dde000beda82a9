/*
 * Writes whole-number scores into two TextMeshPro labels, one for the current total and one for
 * the maximum.
 */
using UnityEngine;
using TMPro;

public class itemScore : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI maxScoreText;

    // update total item count
    public void updateScoreText(int newScore)
    {
        scoreText.text = newScore.ToString();
    }

    public void updateMaxScoreText(int newMaxScore) {
        maxScoreText.text = newMaxScore.ToString();
    }
    
}
