/*
 * Fades a UIPanel's alpha over time by running a per-frame loop as a BCAdvanced coroutine on
 * BCManager. Each fade goes through BCManager.Begin with the same bcFade field, so starting a fade
 * or setting alpha stops the fade that was running, and only one fade acts on a panel at a time.
 * The loop steps once per WaitForEndOfFrame, moving alpha by deltaTime divided by the fade time.
 * When time is paused, each method sets the final alpha at once instead.
 */
#region
using UnityEngine;
#endregion

public class PanelTween : MonoBehaviour
{
    #region Private Fields

    private const float TRANSITION_SPEED = 0.7f;
    protected UIPanel panel;
    private BCAdvanced bcFade;

    #endregion Private Fields

    #region Public Properties

    public bool IsVisible
    {
        // Any alpha above zero counts as visible, even while a fade-out is still under way.
        get { return panel.alpha > 0; }
    }

    public float Alpha
    {
        get { return panel.alpha; }
        set { panel.alpha = value; }
    }

    #endregion Public Properties

    #region Private Methods

    void Awake()
    {
        panel = GetComponent<UIPanel>();
    }

    #endregion Private Methods

    #region Public Methods

    public void SetAlpha(float alpha)
    {
        // Stopping first keeps a running fade from overwriting the alpha set here on its next
        // frame.
        if (bcFade != null)
        {
            bcFade.Stop();
        }
        panel.alpha = alpha;
    }

    public void FadePanelToAlpha(float targetAlpha, float time = TRANSITION_SPEED)
    {
        // With timeScale at 0, deltaTime is 0, so a stepped fade would never move; the target is
        // applied directly.
        if (Time.timeScale == 0)
        {
            SetAlpha(targetAlpha);
            return;
        }

        // Seconds become a rate per second: 0.7 gives about 1.43, so a full 0 to 1 change takes
        // 0.7 seconds.
        time = 1 / time;
        BCManager.Begin(ref bcFade, BC.CR_DoWhileCond<WaitForEndOfFrame>(
            () =>
            {
                var diff = targetAlpha - panel.alpha;
                var speed = Time.deltaTime * time;

                if (diff > 0)
                {
                    // The step is clipped to the remaining gap, so alpha lands exactly on the
                    // target and the != test ends the loop.
                    if (diff > speed) { diff = speed; }
                }
                else
                {
                    if (diff < -speed) { diff = -speed; }
                }

                panel.alpha += diff;
            }
        , () =>
            {
                return panel.alpha != targetAlpha;
            }), this, name: "FadeToAlpha: " + targetAlpha);
    }

    public void FadePanelIn(float time = TRANSITION_SPEED)
    {
        if (Time.timeScale == 0)
        {
            SetAlpha(1);
            return;
        }

        time = 1 / time;
        BCManager.Begin(ref bcFade, BC.CR_DoWhileCond<WaitForEndOfFrame>(
        () =>
        {
            panel.alpha += Time.deltaTime * time;
        }
        , () =>
        {
            return panel.alpha < 1;
        }), this, name: "FadeIn");
    }

    public void FadePanelOut(float time = TRANSITION_SPEED)
    {
        if (Time.timeScale == 0)
        {
            SetAlpha(0);
            return;
        }

        time = 1 / time;
        BCManager.Begin(ref bcFade, BC.CR_DoWhileCond<WaitForEndOfFrame>(
        () =>
        {
            panel.alpha -= Time.deltaTime * time;
        }
        , () =>
        {
            return panel.alpha > 0;
        }), this, name: "FadeOut");
    }

    public void FadePanelOutIn()
    {
        SetAlpha(0);
        FadePanelIn(TRANSITION_SPEED);
    }

    #endregion Public Methods

    #region Static Methods

    /// <summary>
    /// Each panel gets its own fade, so all of them run side by side.
    /// </summary>
    public static void FadeInAShitTonne(params PanelTween[] pts)
    {
        foreach (var pt in pts)
        {
            pt.FadePanelIn(TRANSITION_SPEED);
        }
    }

    public static void FadeOutAShitTonne(params PanelTween[] pts)
    {
        foreach (var pt in pts)
        {
            pt.FadePanelOut(TRANSITION_SPEED);
        }
    }

    #endregion Static Methods
}
