/*
 * Fires a chain of bullets one after another: when the current bullet finishes flying, the create
 * callback supplies the next until maxCount runs out. Meanwhile, closeList tracks enemies already
 * used so that later bullets can skip them through CheckEnemyUsed.
 */
using System.Collections.Generic;

public class BulletShootRepeat
{
    public delegate Bullet CreateRepeatBullet(BulletShootRepeat sender);

    public List<EnemyBase> closeList = new List<EnemyBase>();

    public int maxCount = 0;

    public Bullet curBullet = null;

    public CreateRepeatBullet create = null;

    public void CreateBulletEvent(CreateRepeatBullet evt)
    {
        create = evt;
    }

    public bool Update()
    {
        /// close检查
        for (int i = 0; i < closeList.Count; ++i)
        {
            if (closeList[i].CheckDead() || !closeList[i].gameObject.activeSelf)
            {
                // Decrementing i after the removal re-checks the slot the next enemy shifted into,
                // so no entry is skipped.
                closeList.RemoveAt(i--);
            }
        }
 
        if(curBullet.isFlyEnd)
        {
            if (create != null)
            {
                // With maxCount 3, the bullet set beforehand and two created ones fly; when the
                // third one ends, maxCount reaches 0 and nothing more is created.
                if (--maxCount > 0)
                {
                    curBullet = create(this);
                    if (curBullet != null)
                    {
                        curBullet.isEffectHit = false;
                        curBullet.isFlyEnd = false;

                        if (maxCount == 0) create = null;
                    }
                }
            }
        }

        // True means the chain is done: the count is used up, there is no bullet, or the current
        // one has hit.
        return ((maxCount == 0 || curBullet == null) || curBullet.isEffectHit);
    }

    public bool CheckEnemyUsed(EnemyBase enemy)
    {
        for (int i = 0; i < closeList.Count; ++i)
        {
            if (closeList[i] == enemy) return true;
        }

        return false;
    }
}
