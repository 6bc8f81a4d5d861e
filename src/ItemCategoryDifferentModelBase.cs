/*
 * Base class for item categories. It holds a category type, a graphic ID, a type master ID, and a
 * dictionary of item info keyed by master ID. The constructor seeds key 0 with a placeholder item
 * built from the dummy name and graphic ID, and GetItemInfo falls back to that entry for unknown
 * IDs.
 */
using System;
using System.Collections.Generic;

public class ItemCategoryDifferentModelBase {

    protected ItemDefineManager.ItemCategoryType categoryType;
    protected Dictionary<int, ItemInfoModelBase> ItemDict;
    protected int graphicID;
    protected int typeMasterID;

    /// <summary>
    /// Starts with category none and both IDs at -1 for derived classes to overwrite. A later Add
    /// of master ID 0 collides with the placeholder, because Dictionary.Add throws on a duplicate
    /// key.
    /// </summary>
    public ItemCategoryDifferentModelBase( string DummyName, int DummyGraphicID ) {

        categoryType = ItemDefineManager.ItemCategoryType.none;
        graphicID = -1;
        typeMasterID = -1;

        ItemDict = new Dictionary<int, ItemInfoModelBase>();
        ItemInfoModelBase Data = new ItemInfoModelBase(); 

        Data.MasterID = 0;
        Data.GraphicID = DummyGraphicID;
        Data.Rarity = 0;
        Data.Name = DummyName;
        Data.Description = String.Empty;
        ItemDict.Add( 0, Data );
    }

    /// <summary>
    /// カテゴリー種別
    /// </summary>
    public ItemDefineManager.ItemCategoryType CategoryType {
        get {
            return categoryType;
        }
    }

    /// <summary>
    /// 指定したアイテムをMasterDataから取得する
    /// </summary>
    /// <param name="MasterID">マスターＩＤ</param>
    /// <returns></returns>
    public ItemInfoModelBase GetItemInfo( int MasterID ) {
        // An unknown ID returns the key-0 entry; for example, GetItemInfo(5) with no key 5 gives
        // the dummy item. If key 0 has been removed, the fallback throws KeyNotFoundException.
        if( ItemDict.ContainsKey( MasterID ) ) {
            return ItemDict[ MasterID ];
        } else {
            return ItemDict[0];
        }
    }

    /// <summary>
    /// 倍率計算用TypeMasterID
    /// </summary>
    public int TypeMasterID {
        // Stays -1 unless a derived class sets it; the rod material category sets it to 7.
        get {
            return typeMasterID;
        }
    }

}
