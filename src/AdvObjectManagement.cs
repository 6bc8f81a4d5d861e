/*
 * Serializable int-to-GameObject table and its pair type, built on SerializeDictionary bases.
 */
using UnityEngine;
using SerializeDictionary;

[System.Serializable]
public class AdvObjectManagement : TableBase<int, GameObject, AdvGraphicPair>
{
	
}


[System.Serializable]
public class AdvGraphicPair : KeyAndValue<int, GameObject>
{

}
