/*
 * Undoable spawn. Do takes an instance of the prefab at path from the object pool, places and
 * rotates it, and registers it with the battlefield manager. UnDo unregisters that same instance
 * and returns it to the pool, so it relies on an earlier Do having set bullet.
 */
using UnityEngine;

public class CreateCommand : ICommand
{
    private EntityBase bullet;

    private Vector3 position;
    
    private string path;

    /// <summary>
    /// Stays at zero, meaning no rotation, when the constructor without euler is used.
    /// </summary>
    private Vector3 euler;

    public CreateCommand(Vector3 pos, string path = "Bullet/NormalBullet")
    {
        this.position = pos;
        this.path = path;
    }

    public CreateCommand(Vector3 pos, Vector3 euler, string path) : this(pos, path)
    {
        this.euler = euler;
    }

    protected override void Do(object obj)
    {
        var trans = GameObjectPool.Instance.SpawnImmediately(path);
        bullet = trans.GetComponent<EntityBase>();
        trans.gameObject.SetActive(true);
        trans.position = position;
        trans.eulerAngles = euler;
        SingletonBehaviour<BattleFieldManager>.instance.AddEntity(bullet);
    }
    
    protected override void UnDo(object obj)
    {
        SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(bullet);
        GameObjectPool.Instance.Despawn(bullet.trans);
    }
}
