/*
 * Builds player models from prefabs under "3DModels/" named by ModelNames and hands them back
 * through a callback from a coroutine. The YORIHIME model also gets sound triggers and the rod of
 * the currently selected unit, and both are wrapped in one container object.
 */
using UnityEngine;
using System.Collections;

public class PlayerModelFactory : AbstractManager<PlayerModelFactory>
{
    public enum PlayerModelType
    {
        YORIHIME,
        BIKUModel,
        Ship,
    }

    /// <summary>
    /// Indexed by the PlayerModelType value, so entries must follow enum order: YORIHIME at 0,
    /// BIKUModel at 1, Ship at 2.
    /// </summary>
    public string[] ModelNames;

    private IEnumerator CreatePlayerCoroutine(PlayerModelType type, HandlerObject Finsih)
    {
        bool loop = false;
        GameObject obj = null;
        obj = Instantiate(Resources.Load("3DModels/" + ModelNames[(int)type])) as GameObject;

        while (loop)
        {
            yield return 0;
        }

        if (type == PlayerModelType.Ship)
        {
            // Instantiate appends "(Clone)" to the name; the Ship instance is renamed to its plain
            // model name.
            obj.name = ModelNames[(int)type];
        }

        Finsih(obj);
    } //CreatePlayerCoroutine

    public void CreatePlayerModel(PlayerModelType type, HandlerObject Finsih)
    {
        if (type == PlayerModelType.YORIHIME)
        {
            StartCoroutine(CreateYORIHIMECoroutine(Finsih));
        }
        else
        {
            StartCoroutine(CreatePlayerCoroutine(type, Finsih));
        }
    }

    private IEnumerator CreateYORIHIMECoroutine(HandlerObject Finsih)
    {
        bool loop = false;
        GameObject obj = null;
        obj = Instantiate(Resources.Load("3DModels/" + ModelNames[(int)PlayerModelType.YORIHIME])) as GameObject;

        while (loop)
        {
            yield return 0;
        }

        if (obj != null)
        {
            AbstractManager<SoundManager>.GetInstance().StartupSoundTriggers(obj);
        }

        int SelectRodID = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo().RodID;
        RodBoxInfo status = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(SelectRodID);

        // Set before the rod request so a callback that fires inside CreateRodModel still ends the
        // wait below; either the success or the error callback clears it.
        loop = true;
        GameObject rodObj = null;

        // With no box info for the selected rod ID, no rod is requested and the container holds
        // only the model.
        if (status != null)
        {
            AbstractManager<RodFactory>.GetInstance().CreateRodModel(
                status.BaseStatus.RodGraphicID,
                o =>
                {
                    rodObj = o;
                    loop = false;
                },
                () =>
                {
                    loop = false;
                }
            );
            while (loop)
            {
                yield return 0;
            }
        }

        // The container goes to Finish even if the model or rod failed to load; the
        // YORIHIMEInfoModel fields for a missing part stay unset.
        GameObject ViewObj = new GameObject();
        ViewObj.transform.localPosition = Vector3.zero;

        YORIHIMEInfoModel m = ViewObj.AddComponent<YORIHIMEInfoModel>();
        if (obj != null)
        {
            obj.transform.parent = ViewObj.transform;
            m.YorihimeModel = obj.GetComponent<YORIHIMEModel>();
            m.YorihimeAnima = obj.GetComponent<Animator>();
        }

        if (rodObj != null)
        {
            rodObj.transform.parent = ViewObj.transform;
            m.RodAnima = rodObj.GetComponent<Animator>();
        }

        Finsih(ViewObj);
    }
}
