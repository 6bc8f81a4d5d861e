/*
 * Declares two serializable Unity holders of scene references: a button with its on and off
 * objects, and a dropped item's root, anchor and bag.
 */
using System.IO.Compression;
using System.Xml.Serialization;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[Serializable]
public class ElementButton
{
    public tk2dButton AttrButton;
    public GameObject AttrButtonOn;
    public GameObject AttrButtonOff;
}

[Serializable]
public class DropItemObject
{
    public GameObject Root;
    public GameObject ItemAnchor;
    public ElementChengeModel ItemBag;
}
