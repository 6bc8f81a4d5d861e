/*
 * Holds fifteen inspector-set GameObjects, three for each of Fire, Water, Leaf, Shine and Dark,
 * suffixed 0, 5 and _Sub; it has no behaviour.
 */
using UnityEngine;

public class GeneralpurposeElementAttackEffectModel : MonoBehaviour
{
	public GameObject Fire0;

	public GameObject Water0;

	public GameObject Leaf0;

	public GameObject Shine0;

	public GameObject Dark0;

	public GameObject Fire5;

	public GameObject Water5;

	public GameObject Leaf5;

	public GameObject Shine5;

	public GameObject Dark5;

	public GameObject Fire_Sub;

	public GameObject Water_Sub;

	public GameObject Leaf_Sub;

	public GameObject Shine_Sub;

	public GameObject Dark_Sub;
}
