using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Responsible for holding BCoroutines (which can be paused etc)
/// </summary>
public class BCManager : MonoBehaviour
{
    #region Static

    /// <summary>
    /// There is only one instance. Later copies destroy themselves in Awake, and this one survives
    /// scene loads.
    /// </summary>
    public static BCManager I;

    public static GameObject ThisGo { get; private set; }

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
        ThisGo = gameObject;

        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Initializes a coroutine, by assigning 'bc' to the new BC
    /// </summary>
    /// <param name="bc">The desired coroutine to initialize</param>
    /// <param name="f">The enumerator</param>
    /// <param name="source"></param>
    /// <param name="name"></param>
    public static void Begin(ref BC bc, IEnumerator f, MonoBehaviour source, string name = "??")
    {
        // A previous coroutine held in the same reference is stopped first, so one reference
        // drives at most one coroutine.
        if (bc != null)
        {
            bc.Stop();
            bc = null;
        }

        bc = new BC
        {
            IE = f
        };

        StartBc(bc);
    }

    public static void Begin(ref BCAdvanced bca, IEnumerator f, MonoBehaviour source, Action onComplete = null, Action onFail = null, string name = "??")
    {
        if (bca != null)
        {
            bca.Stop();
            bca = null;
        }

        bca = new BCAdvanced
        {
            IE = f,
            OnComplete = onComplete,
            OnFail = onFail
        };

        StartBc(bca);
    }

    static void StartBc(BC bc)
    {
        CreateAndStartBCMB(bc);
    }

    /// <summary>
    /// Each run gets its own BCMB host. Pausing destroys the host, which halts its coroutines but
    /// leaves IE where it stopped, so Continue resumes it on a fresh host.
    /// </summary>
    static void CreateAndStartBCMB(BC bc)
    {
        bc.Bcmb = ThisGo.AddComponent<BCMB>(); // Add a new, temporary MB to BC manager
        bc.Bcmb.StartCoroutine(bc.CR_YieldCoroutine(bc.Bcmb, bc.IE)); // Start manager coroutine with the new MB
    }

    public static void Continue(BC bc)
    {
        CreateAndStartBCMB(bc);
    }

    #endregion
}

/// <summary>
/// Empty host component; its lifetime is the lifetime of one coroutine run.
/// </summary>
public class BCMB : MonoBehaviour { }

/// <summary>
/// Basic implementation of a static MB. If you don't need anything fancy, use static methods in this class.
/// Otherwise, use BC to log /pause / complete / fail etc
/// </summary>
public class BC
{
    static GameObject go;

    public IEnumerator IE { get; set; }
    public BCMB Bcmb { get; set; }
    public bool IsRunning { get { return Bcmb != null; } }

    /// <summary>
    /// Stop(true) is reached only if f finishes on its own. Destroying the host also ends this
    /// wrapper, so a paused or stopped run never gets here.
    /// </summary>
    public IEnumerator CR_YieldCoroutine(BCMB bcmb, IEnumerator f)
    {
        yield return bcmb.StartCoroutine(f);
        Stop(true);
    }

    public void Pause()
    {
        // Pause needs a running coroutine, and Resume needs one that is paused with its enumerator
        // kept.
        if (IE == null || Bcmb == null)
            throw new Exception("BC never started but you are trying to pause! This message can occur if you've manually adjusted the run settings of the coroutine.");
        DestroyMB();
    }

    public void Resume()
    {
        if (IE == null || Bcmb != null)
            throw new Exception("BC either not created, or not paused! This message can occur if you've manually adjusted the run settings of the coroutine.");
        BCManager.Continue(this);
    }

    public virtual void Stop(bool completed = false)
    {
        DestroyMB();
        IE = null;
    }

    protected void DestroyMB()
    {
        if (Bcmb != null) UnityEngine.Object.Destroy(Bcmb);
    }

    #region WaitUntil

    public delegate bool Predicate();
    /// <summary>
    /// The condition is checked before each action, so a condition that is already false runs
    /// nothing.
    /// </summary>
    public static IEnumerator CR_DoWhileCond<T>(Action action, Predicate cond) where T : YieldInstruction, new()
    {
        while (cond())
        {
            action();
            yield return new T();
        }
    }

    #endregion
}

/// <summary>
/// Extends BC with callbacks for complete / fail
/// </summary>
public class BCAdvanced : BC
{
    public Action OnComplete { get; set; }
    public Action OnFail { get; set; }

    /// <summary>
    /// Stop() without an argument, as called by Begin when replacing a run and by SetAlpha, counts
    /// as a failure and fires OnFail. A run that has already ended fires nothing more.
    /// </summary>
    public override void Stop(bool completed = false)
    {
        if (IE == null) return;
        if (completed)
        {
            if (OnComplete != null) OnComplete();
        }
        else
        {
            if (OnFail != null) OnFail();
        }
        base.Stop(completed);

    }
}
