using UnityEngine;

/// <summary>
/// Eases a dialog panel in by scaling it from 0 to 1, and out again. DialogViewer shows and hides
/// the panel itself, so this only scales it.
/// </summary>
public class PanelEase : MonoBehaviour
{
    private float easeTime = 0.25f;

    private float scale = 1;
    private float direction = 0;

    public void Open()
    {
        scale = 0;
        direction = 1;
        transform.localScale = Vector3.zero;
    }

    public void Close()
    {
        direction = -1;
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        // With easeTime 0.25 and frames of 0.02 s, the panel takes about 13 frames either way.
        scale = Mathf.Clamp01(scale + direction * Time.deltaTime / easeTime);
        if (scale == 0 || scale == 1)
        {
            direction = 0;
        }
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
