using UnityEngine;
using PathologicalGames;
using AldaRex;

/// <summary>
/// Spawns the list items of the shop, payment-provider and more-games boxes from the
/// "ObjectPool" pool. The item prefabs are set in the inspector.
/// </summary>
public class PR_SpawnManager : MonoBehaviour
{
    public Transform shopItem;
    public Transform providerItem;
    public Transform moreGameItem;

    protected Transform SpawnItem(Transform prefab, Vector3 pos)
    {
        Transform item = PoolManager.Pools["ObjectPool"].Spawn(prefab, pos, Quaternion.identity);
        item.GetComponent<PoolObject>().Reset();
        return item;
    }

    public ShopItem SpawnShopItem(Vector3 pos)
    {
        return SpawnItem(shopItem, pos).GetComponent<ShopItem>();
    }

    public ProviderItem SpawnProviderItem()
    {
        return SpawnItem(providerItem, Vector3.zero).GetComponent<ProviderItem>();
    }

    public MoreGameItem SpawnMoreGameItem(Transform parent)
    {
        Transform item = SpawnItem(moreGameItem, Vector3.zero);
        item.SetParent(parent, false);
        item.localPosition = Vector3.zero;
        item.localScale = Vector3.one;
        return item.GetComponent<MoreGameItem>();
    }
}
