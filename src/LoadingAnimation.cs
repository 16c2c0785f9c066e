/*
 * Shows "Loading" and appends one dot every interval seconds until Stop is called; enabling the
 * object again resets the text and restarts the dots.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour
{
    [SerializeField] private Text text;
    [SerializeField] private float interval = 0.5f;
    private float currentCd;
    private bool stop;

    public void Stop()
    {
        this.stop = true;
    }

    void OnEnable()
    {
        // Reset on every enable, so a reused loader starts from plain "Loading" and a full
        // interval.
        this.currentCd = 0.0f;
        this.text.text = "Loading";
        stop = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!stop)
        {
            // Subtracting the interval keeps any leftover time. With interval 0.5, dots appear
            // near 0.5 s, 1.0 s and so on, and nothing caps their number.
            if(this.currentCd >= this.interval)
            {
                this.currentCd -= interval;
                this.text.text += ".";
            }
            this.currentCd += Time.deltaTime;
        }
    }
}
