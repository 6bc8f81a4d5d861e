public class RodViewManager : AbstractManager<RodViewManager> {
    RodBoxInfo viewRodInfo;
    RodBoxInfo evolutionRodInfo;
    bool strengtheningButtonEnable;

    public bool StrengtheningButtonEnable
    {
        get { return strengtheningButtonEnable; }
    }

    public void Awake()
    {
        // The view starts with no rod selected and the strengthening button enabled.
        viewRodInfo = null;
        evolutionRodInfo = null;
        strengtheningButtonEnable = true;
    }

    /// <summary>
    /// Sets the view rod info.
    /// </summary>
    /// <param name="Info">Info.</param>
    public void SetViewRodInfo(RodBoxInfo Info)
    {
        viewRodInfo = Info;
    }

    /// <summary>
    /// Gets the view Rod info.
    /// </summary>
    /// <returns>The view rod info.</returns>
    public RodBoxInfo GetViewRodInfo()
    {
        return viewRodInfo;
    }

    /// <summary>
    /// Sets the evol rod info.
    /// </summary>
    /// <param name="Info">After Evolution Rod Info.</param>
    public void SetEvolRodInfo(RodBoxInfo Info)
    {
        evolutionRodInfo = Info;
    }

    /// <summary>
    /// Gets the evol rod info.
    /// </summary>
    /// <returns>The evol rod info.</returns>
    public RodBoxInfo GetEvolRodInfo()
    {
        return evolutionRodInfo;
    }

    /// <summary>
    /// Sets the strengthening button enable.
    /// </summary>
    /// <param name="Enable">Enable.</param>
    public void SetStrengtheningButtonEnable(bool Enable)
    {
        strengtheningButtonEnable = Enable;
    }
}
