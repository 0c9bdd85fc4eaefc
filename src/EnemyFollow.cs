/*
 * Each frame it has the assigned EnemyAnimSc play its animations; the object's transform is cached
 * at Start.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyFollow : MonoBehaviour
{
    #region 属性参数

    /// <summary>
    /// 怪物位置
    /// </summary>
     Transform Self;

    /// <summary>
    /// 人的状态
    /// </summary>
    public humansState EnemyState;
    public EnemyAnimSc enemyAnim;

    #endregion
    void Start ()
    {
        Self = this.transform;
    }
	
	void Update ()
    {
        enemyAnim.PlayAnims();
	}
}
