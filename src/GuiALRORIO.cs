/*
 * Gives each GUI singleton a PanelTween for fading, adding one beside the UIPanel when absent, and
 * starts every such panel fully hidden.
 */
using UnityEngine;

public class GuiALRORIO<T> : ALRORIOSingleton<T> where T : class
{


    public PanelTween PT { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        PT = GetComponent<PanelTween>();
        if (PT == null)
        {
            var panel = GetComponent<UIPanel>();
            if (panel == null) Debug.Log(name);
            PT = panel.gameObject.AddComponent<PanelTween>();
        }

        // AddComponent runs PanelTween.Awake at once, so its panel reference is already set when
        // this alpha is written.
        PT.SetAlpha(0);
    }
}
