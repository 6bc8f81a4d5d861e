/*
 * Exposes one HomeMonsterSortModel reference, assigned in the inspector.
 */
using UnityEngine;

public class HomeSortUnit1ViewModel : MonoBehaviour 
{
    [Tooltip("Monsterソート画面で使用するボタンオブジェクト")]
    public HomeMonsterSortModel SortModel;
}
