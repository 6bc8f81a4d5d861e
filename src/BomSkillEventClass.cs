/*
 * Declares a class with one private HandlerSetStoneMap field and an empty constructor.
 */
using UnityEngine;

public class BomSkillEventClass {

/// <summary>
/// Keeps its default value, because the constructor assigns nothing.
/// </summary>
private HandlerSetStoneMap SetDropMap;

public BomSkillEventClass() {}

}
