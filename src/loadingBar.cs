/*
 * Shows progress on a slider and as a percentage in the third child's text; setupSlider sets the
 * maximum first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class loadingBar : MonoBehaviour
{
    public Slider slider;

    public void setupSlider(float max)
    {
        slider.maxValue = max;
        slider.value = 0;

        TextMeshProUGUI percentage = transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        percentage.text = $"0%";
    }

    public void updateSlider(float cur)
    {
        slider.value = cur;

        TextMeshProUGUI percentage = transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        // The ratio is clamped then truncated: max 200 with cur 50 gives 25%, and cur 250 gives
        // 100%.
        int value = (int)(Mathf.Clamp01(cur / slider.maxValue) * 100);
        percentage.text = $"{value}%";
    }
}
