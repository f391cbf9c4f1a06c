/*
 * Shows a frames-per-second reading on FPSLabel, in debug builds only. Each frame adds to running
 * totals, and every updateInterval seconds the average is written to the label and the totals
 * reset.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public UILabel FPSLabel;
    public float updateInterval = 0.5f;

    private float accum = 0f;
    private int frames = 0;
    private float timeleft;

    void Start()
    {
        if (!Debug.isDebugBuild) {
            this.gameObject.SetActive(false);
        }
        timeleft = updateInterval;
    }

    void Update()
    {

        timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale. At deltaTime 0.02 and timeScale 1 this adds
        // 50, so the label shows the mean of per-frame rates rather than frames divided by elapsed
        // time.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            FPSLabel.text = System.String.Format("{0:F2}", fps) + " fps";
            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
