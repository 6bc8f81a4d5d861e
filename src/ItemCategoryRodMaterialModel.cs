/*
 * Rod material category built from an array of RodMaterialMasters. It drops the base placeholder
 * entry, sets the type master ID to 7, and stores one ItemRodMaterialInfoModel per master, keyed
 * by that master's Id. CategoryType keeps the value the base constructor gave it.
 */
using System;

public class ItemCategoryRodMaterialModel : ItemCategoryDifferentModelBase {
    public ItemCategoryRodMaterialModel( RodMaterialMasters[] MaterialMaster ,string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
            // Removes the key-0 dummy added by the base constructor, so GetItemInfo on an unknown
            // ID has a fallback only if some master has Id 0.
            if( ItemDict != null ) {
                ItemDict.Clear();
            }
            typeMasterID = 7;

            //---MasterからItemInfoModel形式に変換してDictionaryに格納する---
            for( int i = 0; i < MaterialMaster.Length; i++ ) {
                ItemRodMaterialInfoModel Info = new ItemRodMaterialInfoModel();

                Info.Name = MaterialMaster[i].Name;
                Info.MasterID = MaterialMaster[i].Id;
                // A GraphicNo of 0 is replaced by 70001; a master with GraphicNo 123 keeps 123.
                if( MaterialMaster[i].GraphicNo == 0 ) {
                    Info.GraphicID = 70001;
                } else {
                    Info.GraphicID = MaterialMaster[i].GraphicNo;
                }
                
                Info.Description = MaterialMaster[i].IngameText;
                Info.DetailText = MaterialMaster[i].DetailText;
                Info.Attribute = MaterialMaster[i].AttributeTypeMastersId;
                Info.Rarity = MaterialMaster[i].RodMaterialRarityMastersId;

                // Add throws if two masters share an Id.
                ItemDict.Add( MaterialMaster[i].Id, Info );
            }
        }
}

/// <summary>
/// Itemモデル基礎クラスを継承したレア素材情報用モデル
/// </summary>
public class ItemRodMaterialInfoModel : ItemInfoModelBase {
    public int Attribute;
}
