/*
 * Turns a passive skill ID into an instantiated icon object. The ID is range-checked into a
 * PassiveSkillIconType. That type picks one base sprite name from IconName through
 * PassiveSkillIconGraphic, and one magnitude badge from PowerIcon through PowerIconType. Both are
 * written onto the TypeIconModel of a fresh copy of a prefab loaded from Resources, which is
 * loaded once and kept in IconObj. The enums and name arrays must stay aligned by position,
 * because enum values are cast straight to array indices; the result reaches the caller through
 * Finish before CreatePassiveSkillIcon returns.
 */
using UnityEngine;

public class PassiveSkillIconFactory : AbstractManager<PassiveSkillIconFactory>
{
    public enum PassiveSkillIconField
    {
        HP,
        ATK,
        REC,
        Bomb,
    }

    /// <summary>
    /// アイコンの種類.画像確認用に就く、中身は相性パッシブやそれぞれの追尾強化などが含まれる
    /// </summary>
    public enum PassiveSkillIconType
    {
        /// <summary>
        /// Members are numbered by position from none = 0, and GetIconType casts the passive ID
        /// straight to this enum, so the ID is the position: HP3 is 1, FireHP5 is 5, HP5 is 25,
        /// FireHP10 is 29, Paralysis50 is 49 and DarkATK20 is 54. Inserting or reordering a member
        /// changes which icon every later ID gets.
        /// </summary>
        none,   //アイコン無し

        HP3,    //HPUP3
        ATK3,   //ATKUP3
        REC3,   //回復力UP3
        Bomb3,  //爆弾生成3

        FireHP5,    //ファイアパッシブHP5%アップ
        WaterHP5,   //ウォーターパッシブHP5%アップ
        LeafHP5,    //リーフパッシブHP5%アップ
        ShineHP5,   //シャインパッシブHP5%アップ
        DarkHP5,    //ダークパッシブHP5%アップ

        FireATK5,   //ファイアパッシブATK5%アップ
        WaterATK5,  //ウォーターパッシブATK5%アップ
        LeafATK5,   //リーフパッシブATK5%アップ
        ShineATK5,  //シャインパッシブATK5%アップ
        DarkATK5,   //ダークパッシブATK5%アップ

        FireREC5,   //ファイアパッシブREC5%回復
        WaterREC5,  //ウォーターパッシブREC5%回復
        LeafREC5,   //リーフパッシブREC5%回復
        ShineREC5,  //シャインパッシブREC5%回復
        DarkREC5,   //ダークパッシブREC5%回復

        FireBomb5,  //ファイア属性爆弾生成5
        WaterBomb5, //ウォーター属性爆弾生成5
        LeafBomb5,  //リーフ属性爆弾生成5
        ShineBomb5, //シャイン属性爆弾生成5
        DarkBomb5,  //ダーク属性爆弾生成5

        /// <summary>
        /// HP5 to Bomb5 share the plain HP, ATK, REC and Bomb graphics with HP3 to Bomb3; only the
        /// badge tells them apart.
        /// </summary>
        HP5,        //HPUP5
        ATK5,       //ATKUP5
        REC5,       //回復力UP5
        Bomb5,      //爆弾生成5

        FireHP10,   //ファイアパッシブHP10%アップ
        WaterHP10,  //ウォーターパッシブHP10％アップ
        LeafHP10,   //リーフパッシブHP10％アップ
        ShineHP10,  //シャインパッシブHP10％アップ
        DarkHP10,   //ダークパッシブHP10パーセントアップ

        FireATK10,  //ファイアパッシブATK10％アップ
        WaterATK10, //ウォーターパッシブATK10％アップ
        LeafATK10,  //リーフパッシブATK10％アップ
        ShineATK10, //シャインパッシブATK10％アップ
        DarkATK10,  //ダークパッシブATK10パーセントアップ

        FireREC10,  //ファイアパッシブREC10％回復
        WaterREC10, //ウォーターパッシブREC10％回復
        LeafREC10,  //リーフパッシブREC10％回復
        ShineREC10, //シャインパッシブREC10％回復
        DarkREC10,  //ダークパッシブREC10％回復

        FireBomb10, //ファイア属性爆弾生成10
        WaterBomb10,    //ウォーター属性爆弾生成10
        LeafBomb10, //リーフ属性爆弾生成10
        ShineBomb10,    //シャイン属性爆弾生成10
        DarkBomb10, //ダーク属性爆弾生成10

        /// <summary>
        /// The only type drawn with the paralysis graphic, and the only one given the Power50
        /// badge.
        /// </summary>
        Paralysis50,    //麻痺50％

        /// <summary>
        /// The ATK20 types reuse the per-element ATK graphics of the ATK5 and ATK10 types and
        /// differ only by the Power20 badge.
        /// </summary>
        FireATK20,  //ファイアパッシブATKUP20
        WaterATK20, //ウォーターパッシブATKUP20
        LeafATK20,  //リーフパッシブATKUP20
        ShineATK20, //シャインパッシブATKUP20
        DarkATK20,  //ダークパッシブATKUP20

        /// <summary>
        /// Equals 55, one past DarkATK20; GetIconType uses it as the exclusive upper bound, so it
        /// has to remain the last member or new types would be turned into none.
        /// </summary>
        PassiveSkillIconTypeMax
    }

    // アイコン画像。IconNameの添字として使われる
    public enum PassiveSkillIconGraphic
    {
        /// <summary>
        /// Each member's value is an index into IconName, from none = 0 to paralysis = 25, so the
        /// 26 members need exactly the 26 names below in the same order.
        /// </summary>
        none,

        HP,
        ATK,
        REC,
        Bomb,

        FireHP,
        WaterHP,
        LeafHP,
        ShineHP,
        DarkHP,

        FireATK,
        WaterATK,
        LeafATK,
        ShineATK,
        DarkATK,

        FireREC,
        WaterREC,
        LeafREC,
        ShineREC,
        DarkREC,

        FireBomb,
        WaterBomb,
        LeafBomb,
        ShineBomb,
        DarkBomb,

        paralysis,
    }
    //画像
    private string[] IconName = new string[]
    {
        "psi000",
        "psi001",
        "psi002",
        "psi003",
        "psi004",
        "psi005",
        "psi006",
        "psi007",
        "psi008",
        "psi009",

        "psi010",
        "psi011",
        "psi012",
        "psi013",
        "psi014",

        "psi015",
        "psi016",
        "psi017",
        "psi018",
        "psi019",

        "psi020",
        "psi021",
        "psi022",
        "psi023",
        "psi024",
    
        "psi025",
    };

    /// <summary>
    /// none = -1 marks "no badge" and is checked in SetTypeIcon before any indexing, since -1 is
    /// not a valid PowerIcon index; Power3 to Power50 are 0 to 4.
    /// </summary>
    public enum PowerIconType
    {
        none = -1,
        Power3,
        Power5,
        Power10,
        Power20,
        Power50,
    }

    /// <summary>
    /// One badge sprite name per PowerIconType member, Power3 at 0 through Power50 at 4; a new
    /// member needs a matching entry at the same position.
    /// </summary>
    private string[] PowerIcon = new string[]
    {
        "Num3",
        "Num5",
        "Num10",
        "Num20",
        "Num50",
    };

    /// <summary>
    /// Joined with PassiveSkillIconName to form the Resources path of the icon prefab,
    /// "PassiveIcon/TypeIconRoot" with these values.
    /// </summary>
    public string PassiveSkillIconPath = "PassiveIcon/";
    public string PassiveSkillIconName = "TypeIconRoot";
    /// <summary>
    /// Cached prefab shared by every call; it stays null until the first CreatePassiveSkillIcon.
    /// </summary>
    private GameObject IconObj;

    /// <summary>
    /// 指定された相性パッシブスキルIDのアイコンを作成する
    /// </summary>
    /// <param name="PassiveID">MST_Skill.idの相性パッシブ版</param>
    /// <param name="Finish"></param>
    /// <param name="Error"></param>
    public void CreatePassiveSkillIcon( int PassiveID, HandlerObject Finish, Handler Error )
    {
        // Loaded lazily; a failed load leaves IconObj null, so the next call tries the load again.
        if( IconObj == null )
        {
            IconObj = Resources.Load(PassiveSkillIconPath + PassiveSkillIconName) as GameObject;
        }

        GameObject RtnObj = null;
        // When the prefab cannot be loaded no icon is built and Finish receives null, so callers
        // must handle a null object.
        if( IconObj != null )
        {
            RtnObj = Instantiate(IconObj) as GameObject;
            // IDs outside 1 to 54 still produce an icon, drawn with the none sprite and with the
            // badge hidden.
            SetTypeIcon( GetIconType( PassiveID ), RtnObj );
        }
        Finish( RtnObj );
    }       //CreatePassiveSkillIcon

    /// <summary>
    /// Zero, negatives and anything at or above PassiveSkillIconTypeMax map to none. Example: 31
    /// returns LeafHP10, while 55 returns none.
    /// </summary>
    private PassiveSkillIconType GetIconType( int PassiveID )
    {
        if( 0 < PassiveID && PassiveID < (int)PassiveSkillIconType.PassiveSkillIconTypeMax )
        {
            return (PassiveSkillIconType)PassiveID;
        }
        return PassiveSkillIconType.none;
    }       //GetIconType

    /// <summary>
    /// obj must carry a TypeIconModel whose TypeIconSprite and TypeIconMagSprite are set, since all
    /// three are used directly. Two separate switches derive the graphic and the badge from the
    /// same type.
    /// </summary>
    private void SetTypeIcon( PassiveSkillIconType type, GameObject obj )
    {
        TypeIconModel model = obj.GetComponent<TypeIconModel>();

        // Defaults for the case no switch arm matches, which happens only for none: the index-0
        // sprite name and no badge.
        string IconSpriteName = IconName[(int)PassiveSkillIconGraphic.none];
        PowerIconType MagType = PowerIconType.none;
        // The graphic depends on element and stat but not on magnitude, so 3 and 5, 5 and 10, or
        // 5, 10 and 20 variants share one graphic. Example: LeafHP10 (31) selects
        // PassiveSkillIconGraphic.LeafHP, index 7, giving IconName[7].
        switch( type )
        {
            case PassiveSkillIconType.HP3:
            case PassiveSkillIconType.HP5:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.HP];
                break;
            case PassiveSkillIconType.ATK3:
            case PassiveSkillIconType.ATK5:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.ATK];
                break;
            case PassiveSkillIconType.REC3:
            case PassiveSkillIconType.REC5:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.REC];
                break;
            case PassiveSkillIconType.Bomb3:
            case PassiveSkillIconType.Bomb5:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.Bomb];
                break;

            case PassiveSkillIconType.FireHP5:
            case PassiveSkillIconType.FireHP10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.FireHP];
                break;
            case PassiveSkillIconType.WaterHP5:
            case PassiveSkillIconType.WaterHP10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.WaterHP];
                break;
            case PassiveSkillIconType.LeafHP5:
            case PassiveSkillIconType.LeafHP10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.LeafHP];
                break;
            case PassiveSkillIconType.ShineHP5:
            case PassiveSkillIconType.ShineHP10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.ShineHP];
                break;
            case PassiveSkillIconType.DarkHP5:
            case PassiveSkillIconType.DarkHP10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.DarkHP];
                break;

            case PassiveSkillIconType.FireATK5:
            case PassiveSkillIconType.FireATK10:
            case PassiveSkillIconType.FireATK20:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.FireATK];
                break;
            case PassiveSkillIconType.WaterATK5:
            case PassiveSkillIconType.WaterATK10:
            case PassiveSkillIconType.WaterATK20:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.WaterATK];
                break;
            case PassiveSkillIconType.LeafATK5:
            case PassiveSkillIconType.LeafATK10:
            case PassiveSkillIconType.LeafATK20:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.LeafATK];
                break;
            case PassiveSkillIconType.ShineATK5:
            case PassiveSkillIconType.ShineATK10:
            case PassiveSkillIconType.ShineATK20:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.ShineATK];
                break;
            case PassiveSkillIconType.DarkATK5:
            case PassiveSkillIconType.DarkATK10:
            case PassiveSkillIconType.DarkATK20:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.DarkATK];
                break;

            case PassiveSkillIconType.FireREC5:
            case PassiveSkillIconType.FireREC10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.FireREC];
                break;
            case PassiveSkillIconType.WaterREC5:
            case PassiveSkillIconType.WaterREC10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.WaterREC];
                break;
            case PassiveSkillIconType.LeafREC5:
            case PassiveSkillIconType.LeafREC10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.LeafREC];
                break;
            case PassiveSkillIconType.ShineREC5:
            case PassiveSkillIconType.ShineREC10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.ShineREC];
                break;
            case PassiveSkillIconType.DarkREC5:
            case PassiveSkillIconType.DarkREC10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.DarkREC];
                break;

            case PassiveSkillIconType.FireBomb5:
            case PassiveSkillIconType.FireBomb10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.FireBomb];
                break;
            case PassiveSkillIconType.WaterBomb5:
            case PassiveSkillIconType.WaterBomb10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.WaterBomb];
                break;
            case PassiveSkillIconType.LeafBomb5:
            case PassiveSkillIconType.LeafBomb10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.LeafBomb];
                break;
            case PassiveSkillIconType.ShineBomb5:
            case PassiveSkillIconType.ShineBomb10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.ShineBomb];
                break;
            case PassiveSkillIconType.DarkBomb5:
            case PassiveSkillIconType.DarkBomb10:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.DarkBomb];
                break;

            case PassiveSkillIconType.Paralysis50:
                IconSpriteName = IconName[(int)PassiveSkillIconGraphic.paralysis];
                break;
        }
        // The badge depends on magnitude alone, and every type except none hits an arm here.
        // LeafHP10 gets Power10, which is index 2 in PowerIcon.
        switch( type )
        {
            case PassiveSkillIconType.HP3:
            case PassiveSkillIconType.ATK3:
            case PassiveSkillIconType.REC3:
            case PassiveSkillIconType.Bomb3:
                MagType = PowerIconType.Power3;
                break;

            case PassiveSkillIconType.FireHP5:
            case PassiveSkillIconType.WaterHP5:
            case PassiveSkillIconType.LeafHP5:
            case PassiveSkillIconType.ShineHP5:
            case PassiveSkillIconType.DarkHP5:
            case PassiveSkillIconType.FireATK5:
            case PassiveSkillIconType.WaterATK5:
            case PassiveSkillIconType.LeafATK5:
            case PassiveSkillIconType.ShineATK5:
            case PassiveSkillIconType.DarkATK5:
            case PassiveSkillIconType.FireREC5:
            case PassiveSkillIconType.WaterREC5:
            case PassiveSkillIconType.LeafREC5:
            case PassiveSkillIconType.ShineREC5:
            case PassiveSkillIconType.DarkREC5:
            case PassiveSkillIconType.FireBomb5:
            case PassiveSkillIconType.WaterBomb5:
            case PassiveSkillIconType.LeafBomb5:
            case PassiveSkillIconType.ShineBomb5:
            case PassiveSkillIconType.DarkBomb5:
            case PassiveSkillIconType.HP5:
            case PassiveSkillIconType.ATK5:
            case PassiveSkillIconType.REC5:
            case PassiveSkillIconType.Bomb5:
                MagType = PowerIconType.Power5;
                break;

            case PassiveSkillIconType.FireHP10:
            case PassiveSkillIconType.WaterHP10:
            case PassiveSkillIconType.LeafHP10:
            case PassiveSkillIconType.ShineHP10:
            case PassiveSkillIconType.DarkHP10:
            case PassiveSkillIconType.FireATK10:
            case PassiveSkillIconType.WaterATK10:
            case PassiveSkillIconType.LeafATK10:
            case PassiveSkillIconType.ShineATK10:
            case PassiveSkillIconType.DarkATK10:
            case PassiveSkillIconType.FireREC10:
            case PassiveSkillIconType.WaterREC10:
            case PassiveSkillIconType.LeafREC10:
            case PassiveSkillIconType.ShineREC10:
            case PassiveSkillIconType.DarkREC10:
            case PassiveSkillIconType.FireBomb10:
            case PassiveSkillIconType.WaterBomb10:
            case PassiveSkillIconType.LeafBomb10:
            case PassiveSkillIconType.ShineBomb10:
            case PassiveSkillIconType.DarkBomb10:
                MagType = PowerIconType.Power10;
                break;
            case PassiveSkillIconType.Paralysis50:
                MagType = PowerIconType.Power50;
                break;
            case PassiveSkillIconType.FireATK20:
            case PassiveSkillIconType.WaterATK20:
            case PassiveSkillIconType.LeafATK20:
            case PassiveSkillIconType.ShineATK20:
            case PassiveSkillIconType.DarkATK20:
                MagType = PowerIconType.Power20;
                break;
        }

        model.TypeIconSprite.SetSprite(IconSpriteName);
        // The badge object is switched on or off explicitly each time, so the result does not
        // depend on whether the prefab stores it active or inactive.
        if( MagType == PowerIconType.none )
        {
            model.TypeIconMagSprite.gameObject.SetActive(false);
        }
        else
        {
            model.TypeIconMagSprite.gameObject.SetActive(true);
            model.TypeIconMagSprite.SetSprite(PowerIcon[(int)MagType]);
        }
    }       //SetTypeIcon

    /// <summary>
    /// Start and Update do nothing; all work happens inside CreatePassiveSkillIcon.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {
    }

}
