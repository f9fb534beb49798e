/*
 * Counts start_time down by each frame's time, clamped at zero so the exact zero test can hold. It
 * writes the rest to txt as seconds:milliseconds and ends the round through easy.me.finish at
 * zero; once the round is over it stops changing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down while the round runs and finishes it at zero.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
    public float start_time = 60;
    public Text txt;
    public int m_seconds;
    public float m_miliseconds;
    float left;

    void Start()
    {
        left = start_time;
    }

    void Update()
    {
        if (easy.me.isfinish)
        {
            return;
        }
        left = Mathf.Max(0, left - Time.deltaTime);
        m_seconds = (int)left;
        m_miliseconds = (left - m_seconds) * 1000;
        // 7.25 s left reads 7:250; milliseconds are not padded, so 7.0625 s reads 7:62.
        txt.text = string.Format("{0}:{1}", m_seconds, (int)m_miliseconds);
        if (left == 0)
        {
            easy.me.finish("time up");
        }
    }
}
