/*
 * Runs a cut-in: a coroutine gets a cut screen from the factory, loads its model, plays its 3D cut
 * animation and then calls Finish. CutInDestroy tears down the screen and stops the coroutine.
 * Both paths share the screen and coroutine fields.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Stage3DCutInManager : AbstractManager<Stage3DCutInManager>
{
    private const int stage3DCutLayer = 14;
    private const int stage2DCutLayer = 15;

    public int Stage3DCutLayer { get { return stage3DCutLayer; } }
    public int Stage2DCutLayer { get { return stage2DCutLayer; } }
    GameObject CutScreen = null;
    Coroutine CutInCoroutine = null;

    void Awake()
    {
        CutInCoroutine = null;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns false without starting when a coroutine is already stored. Only CutInDestroy clears
    /// that field.
    /// </summary>
    public bool CutInStart(Stage3DCutController.CutAnimationType type, Handler Finish, Handler LoadFinish = null)
    {
        if (CutInCoroutine == null)
        {
            CutInCoroutine = StartCoroutine(StartCutInCoroutine(type, Finish, LoadFinish));

            return true;
        }
        return false;
    }

    private IEnumerator StartCutInCoroutine(Stage3DCutController.CutAnimationType type, Handler Finish, Handler LoadFinish)
    {
        // Set false by the animation-complete callback. The loop below waits one frame per pass
        // until then.
        bool loop = true;

        AbstractManager<Stage3DCutScreenFactory>.GetInstance().CreateCutScreen(new HandlerObject((GameObject obj) =>
        {
            CutScreen = obj;

            CutScreen.GetComponent<Stage3DCutController>().ModelLoad(type, new Handler(() =>
            {
                // LoadFinish is optional, so it is null-checked, whereas Finish is called without
                // a check.
                if (LoadFinish != null)
                {
                    LoadFinish();
                }
                CutScreen.GetComponent<Stage3DCutController>().Start3DCutAnimation(type, new Handler(() =>
                {
                    loop = false;
                }));
            }));
        }));

        while (loop)
        {
            yield return 0;
        }

        Finish();
    }

    public void CutInDestroy()
    {
        if (CutScreen != null)
        {
            GameObject.Destroy(CutScreen);
            CutScreen = null;
        }
        if (CutInCoroutine != null)
        {
            // Stopping the coroutine keeps Finish from being called for a torn-down cut-in.
            StopCoroutine(CutInCoroutine);
            CutInCoroutine = null;
        }
    }

}
